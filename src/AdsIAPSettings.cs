/*
 * Wraps EasyMobile advertising behind one persistent object that shows interstitial, rewarded and
 * bottom banner ads. Awake keeps the object across scene loads and publishes it as Instance, and
 * OnEnable and OnDisable attach and detach handlers for the library's completion and skip events.
 * Each show request first checks that an ad is ready, then stores its callbacks in fields that
 * those handlers later invoke.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using EasyMobile;
using AdsWholeDefine;

public class AdsIAPSettings : MonoBehaviour
{
	private readonly float _adInterval = 120f;
	private float _countdown;
	private static AdsIAPSettings _instance;

	public static AdsIAPSettings Instance => _instance;

	private Action _interstitialFinished;
	private Action _rewardedFinished;
	private Action _rewardedSkipped;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// The instance awakened most recently becomes the one returned by Instance.
		_instance = this;
		
		_countdown = _adInterval;
	}

	private void OnEnable()
	{
		Advertising.InterstitialAdCompleted += InterstitialAdCompleteHandler;
		Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
		Advertising.RewardedAdSkipped += RewardedAdSkippedHandler;
    }

    private void OnDisable()
    {
        Advertising.InterstitialAdCompleted -= InterstitialAdCompleteHandler;
        Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
        Advertising.RewardedAdSkipped -= RewardedAdSkippedHandler;

	}

    private void LoadInterstitial()
    {
		if (Advertising.IsInterstitialAdReady())
		{
			Advertising.ShowInterstitialAd();
		}
	}

	private void InterstitialAdCompleteHandler(InterstitialAdNetwork network, AdLocation location)
	{
		_interstitialFinished?.Invoke();
	}

	private void RewardedAdCompletedHandler(RewardedAdNetwork network, AdLocation location)
	{
		_rewardedFinished?.Invoke();
	}

	private void RewardedAdSkippedHandler(RewardedAdNetwork network, AdLocation location)
	{
		// Runs the fail callback stored by the last ShowRewardedAd call.
		_rewardedSkipped?.Invoke();
	}

	private void LoadRewardedAd()
	{
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
	}
	
	public void ShowRewardedAd(Action success = null, Action fail = null)
	{
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
			AFWrapper.TrackEvent("show_rewarded", "1");
		}
		else
		{
			// With no ad ready, fail runs at once and the stored callbacks stay as they were.
			fail?.Invoke();
			return;
		}
		
		// The callbacks replace earlier ones, so only this pair runs on the next complete or skip event.
		_rewardedFinished = success;
		_rewardedSkipped = fail;
			
    }

	private void ResetCountdown()
	{
		_countdown = _adInterval;
	}

    public void ShowInterstitial(Action action = null)
	{
        if (CanShowInterstitial())
        {
            AFWrapper.TrackEvent("show_interstitial", "1");
			Advertising.ShowInterstitialAd();
        }

        // This is stored even when no ad was shown, so the action runs only when a later
        // interstitial completes.
        _interstitialFinished = action;
	}

	public bool CanShowInterstitial()
	{
        return Advertising.IsInterstitialAdReady();
		 
    }

    public bool IsRewardedAdReady()
    {
        return Advertising.IsRewardedAdReady();
    }
	public void ShowBannerAd()
    {
        Advertising.ShowBannerAd(BannerAdPosition.Bottom);
    }
}
