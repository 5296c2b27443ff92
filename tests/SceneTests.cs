/*
 * Checks a Scene by feeding it text commands and matching what it prints. The constructor first
 * puts away the previous test's scene. It then redirects the console and builds a fresh scene on
 * one shared PromoServer. Events keeps only the non-status lines, joined by commas.
 */
using System;
using System.IO;
using System.Linq;
using EasyMobile;
using UnityEngine;
using Xunit;

// The stand-ins keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
	/// <summary>
	/// Port 8751 keeps this shared server apart from Main's 8750 and the theory's 8752.
	/// </summary>
	private static readonly PromoServer _server = new PromoServer(Path.Combine(AppContext.BaseDirectory, "stubs", "promo"), 8751);
	private readonly StringWriter _out = new StringWriter();
	private readonly Scene _scene;

	public SceneTests()
	{
		// Puts away the scene of the test before, with the answers it waits for.
		foreach (var behaviour in MonoBehaviour.All)
			behaviour.gameObject.SetActive(false);
		// No script runs in this frame, but it waits for the async calls still under way before
		// All is cleared.
		MonoBehaviour.RunFrame(0);
		MonoBehaviour.All.Clear();
		// Clears any ad the previous test left on screen, so a "watch" in this test cannot end it.
		Advertising.EndAd(false);
		Advertising.HasAds = true;
		Console.SetOut(_out);
		_scene = new Scene(_server.Url);
	}

	private string Run(params string[] commands)
	{
		_out.GetStringBuilder().Clear();
		foreach (var command in commands)
			_scene.Run(command);
		return _out.ToString();
	}

	// Ads on screen, events tracked and callbacks.
	private string Events(params string[] commands) => string.Join(",", Run(commands).Split('\n').Where(line => !line.StartsWith("camera")));

	[Fact]
	public void CameraEasesTowardTheTargetPlusTheOffset()
	{
		Assert.Contains("camera (0.00, 2.82, -1.26)", Run("wait 1"));
		Assert.Contains("camera (0.00, 2.50, -7.00)", Run("target 0 0 3", "wait 10"));
	}

	[Fact]
	public void AdsRunTheCallbackOfHowTheAdEnded()
	{
		Assert.Equal("rewarded ad on screen,track show_rewarded 1,success ran,rewarded ad on screen,track show_rewarded 1,fail ran,"
			+ "track show_interstitial 1,interstitial ad on screen,interstitial action ran,banner ad at Bottom,",
			Events("rewarded", "watch", "rewarded", "skip", "interstitial", "watch", "banner"));
	}

	[Fact]
	public void AdsShowNothingNotReadyAndDisabledGetNoEvents()
	{
		Assert.Equal("fail ran,", Events("noads", "rewarded", "interstitial", "watch", "skip"));
		Advertising.HasAds = true;
		_scene.Run("rewarded");
		_scene.Ads.gameObject.SetActive(false);
		// Ending the ad after Ads is deactivated must run neither callback.
		Assert.Equal("", Events("watch"));
	}

	[Fact]
	public void MoreGamesShowsTheOtherGamesInTurnAndOpensTheShownOne()
	{
		// The regex ties the size on the wait's status line to the URL on the very next line, so
		// the game opened is the one shown.
		Assert.Matches("up 64x32.*\nopen url: .*tower\n", Run("wait 1", "open"));
		Assert.Matches("up 128x64.*\nopen url: .*puzzle\n", Run("wait 3", "open"));
		Assert.Matches("up 64x32.*\nopen url: .*tower\n", Run("wait 3", "open"));
		Assert.Contains("animator plays donghua_", Run("wait 15"));
	}

	[Theory]
	[InlineData("{\"time\":\"5\",\"ads\":[]}")]
	[InlineData("{\"ads\":[{\"image\":\"a.png\",\"ads\":\"b\"}]}")]
	public void MoreGamesStaysHiddenWithoutAdsOrTime(string catalogue)
	{
		var folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "catalogue.json"), catalogue);
		var server = new PromoServer(folder, 8752);
		new Scene(server.Url).Run("wait 6");
		// Closing the listener frees port 8752 for the next case of this theory, which listens on
		// it again.
		server.Stop();
		Assert.Contains("more games hidden", _out.ToString());
	}

	[Fact]
	public void CountdownRevivesWhenTheVideoIsWatched()
	{
		// After 2 of the 5 countdown seconds, the fill reads 0.60.
		Assert.Contains("countdown 0.60 | lost up", Run("wait 2"));
		Assert.Contains("rewarded ad on screen", Run("video"));
		Assert.Contains("countdown closed | lost closed | game over hidden", Run("watch"));
	}

	[Theory]
	[InlineData("reject")]
	[InlineData("wait 6")]
	[InlineData("video", "skip")]
	[InlineData("noads", "video")]
	public void CountdownEndsInGameOverWithoutAWatchedVideo(params string[] commands)
	{
		Assert.Contains("lost closed | game over up", Run(commands));
	}
}
