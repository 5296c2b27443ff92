// Stand-in for the EasyMobile ad network: an ad stays on screen until it is watched or skipped.
using System;

namespace EasyMobile
{
	public enum InterstitialAdNetwork { None }

	public enum RewardedAdNetwork { None }

	public enum BannerAdPosition { Bottom }

	public class AdLocation { }

	public static class Advertising
	{
		public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;
		public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted, RewardedAdSkipped;

		// Off when the network has no ad.
		public static bool HasAds = true;
		private static string _onScreen;

		public static bool IsInterstitialAdReady() => HasAds;
		public static bool IsRewardedAdReady() => HasAds;
		public static void ShowInterstitialAd() => Console.WriteLine((_onScreen = "interstitial") + " ad on screen");
		public static void ShowRewardedAd() => Console.WriteLine((_onScreen = "rewarded") + " ad on screen");
		public static void ShowBannerAd(BannerAdPosition position) => Console.WriteLine("banner ad at " + position);

		// The viewer ends the ad on screen; an interstitial only completes, skipped or not.
		public static void EndAd(bool watched)
		{
			if (_onScreen == "interstitial")
				InterstitialAdCompleted?.Invoke(InterstitialAdNetwork.None, null);
			else if (_onScreen == "rewarded")
				(watched ? RewardedAdCompleted : RewardedAdSkipped)?.Invoke(RewardedAdNetwork.None, null);
			_onScreen = null;
		}
	}
}
