/*
 * Builds a playable scene in code and drives it with commands read one per line from standard
 * input until the input ends. Run either advances time in frames of 1/30 s or calls the ads, the
 * ad viewer or a script directly. It then prints one status line that the tests read back; an
 * unknown command prints only a message. Main takes the promo URL from its first argument,
 * otherwise from a PromoServer on port 8750.
 */
using System;
using System.IO;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

// The scene as Unity would load it, and commands for time, taps and the viewer of an ad.
public class Scene
{
	public CameraController Camera = new GameObject("Main Camera").AddComponent<CameraController>();
	public AdsIAPSettings Ads = new GameObject("AdsIAPSettings").AddComponent<AdsIAPSettings>();
	public MoreGame MoreGame = new GameObject("MoreGame").AddComponent<MoreGame>();
	public VideoAdsUI Countdown;
	public GameObject Lost = new GameObject("Lost");
	public GameObject GameOver = new GameObject("GameOver");

	public Scene(string requestUrl)
	{
		Camera.transform.position = new Vector3(0, 5, -10);
		Camera.speed = 2;
		Camera.allow = true;

		MoreGame.AdImage = MoreGame.gameObject.AddComponent<Image>();
		MoreGame.AdButton = new GameObject("AdButton").AddComponent<Button>();
		MoreGame.MoreGameAnimator = MoreGame.gameObject.AddComponent<Animator>();
		MoreGame.AppID = "com.example.runner";
		MoreGame.RequestUrl = requestUrl;

		GameOver.SetActive(false);
		var canvas = new GameObject("Canvas").AddComponent<MainCanvas>();
		canvas.lostScript = Lost.AddComponent<LostScript>();
		canvas.lostScript.gameOverScreen = GameOver;

		// It wakes with its fields set, as in the inspector.
		var countdown = new GameObject("Countdown");
		// AddComponent skips OnEnable on an inactive object, so VideoAdsUI's OnEnable runs only at
		// the SetActive(true) below, after Countdown and Progress are set.
		countdown.SetActive(false);
		Countdown = countdown.AddComponent<VideoAdsUI>();
		Countdown.Countdown = 5;
		Countdown.Progress = countdown.AddComponent<Image>();
		countdown.SetActive(true);

		// Unity runs Start and the first Update before anything is shown.
		MonoBehaviour.RunFrame(0);
	}

	public void Run(string command)
	{
		var words = command.Split(' ');
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames at 30 per second: "wait 1" runs 30 frames, while
				// "wait 0.01" rounds 0.3 to no frame and only prints the status.
				for (var frames = Math.Round(float.Parse(words[1]) * 30); frames > 0; frames--)
					MonoBehaviour.RunFrame(1f / 30);
				break;
			case "target": Camera.NewTarget(new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]))); break;
			case "banner": Ads.ShowBannerAd(); break;
			case "interstitial": Ads.ShowInterstitial(() => Console.WriteLine("interstitial action ran")); break;
			case "rewarded": Ads.ShowRewardedAd(() => Console.WriteLine("success ran"), () => Console.WriteLine("fail ran")); break;
			// Both end whichever ad the network has on screen; with none on screen, nothing
			// happens.
			case "watch": Advertising.EndAd(true); break;
			case "skip": Advertising.EndAd(false); break;
			case "noads": Advertising.HasAds = false; break;
			case "open": MoreGame.OnSkipUrl(); break;
			case "video": Countdown.ShowVideo(); break;
			case "reject": Countdown.Reject(); break;
			default:
				Console.WriteLine("unknown command: " + command);
				return;
		}
		// Until a promo image has loaded, the sprite is null, so the size prints as an empty "x".
		var texture = MoreGame.AdImage.sprite?.texture;
		Console.WriteLine($"camera {Camera.transform.position} | more games "
			+ (MoreGame.AdButton.gameObject.activeSelf ? $"up {texture?.width}x{texture?.height}" : "hidden")
			+ " | countdown " + (Countdown.gameObject.activeSelf ? Countdown.Progress.fillAmount.ToString("F2") : "closed")
			+ " | lost " + (Lost.activeSelf ? "up" : "closed") + " | game over " + (GameOver.activeSelf ? "up" : "hidden"));
	}

	public static void Main(string[] args)
	{
		// Without a RequestUrl, the promo stand-in answers.
		var scene = new Scene(args.Length > 0 ? args[0] : new PromoServer(Path.Combine(AppContext.BaseDirectory, "stubs", "promo"), 8750).Url);
		string line;
		while ((line = Console.ReadLine()) != null)
			scene.Run(line);
	}
}
