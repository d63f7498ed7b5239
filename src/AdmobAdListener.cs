using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Wraps Google Mobile Ads banner, interstitial and rewarded video; FGAdManager finds it by the
/// "AdManager" tag, so that tag must stay on this object.
/// </summary>
public class AdmobAdListener : MonoBehaviour
{
	//Admob
	public string admobRewardedID = string.Empty;
	public string admobBannerID = string.Empty;
	public string admobInterstitalID = string.Empty;
	private AdRequest interstitalRequest;
	private BannerView bannerView;
	private bool rewardBasedEventHandlersSet;
	private bool firstTimeBannerLoad = false;
	private InterstitialAd interstitial;
	private InterstitialAd interstitialVideo;


	private void Awake()
	{
		// Requested in Awake so an interstitial can be loading before the first ShowInterstital
		// call.
		RequestInterstital();
	}

	private void Start()
	{
		// Kept across scene loads so the banner and loaded interstitial survive LoadLevel calls.
		DontDestroyOnLoad(this);
	}

	//Banner
	public void RequestBannerAd()
	{
		// A new BannerView is made only while bannerView is null; after that ShowBannerAd reuses
		// it.
		bannerView = new BannerView(admobBannerID, AdSize.Banner, AdPosition.Top);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
		bannerView.OnAdLoaded += Banner_OnAdLoaded;
	}

	public void ShowBannerAd()
	{
		if (bannerView != null)
		{
			bannerView.Show();
		}
		else
		{
			// With no banner yet, this call creates and loads one instead of showing anything.
			RequestBannerAd();
		}


	}

	public void HideBannerAd()
	{
		if (bannerView != null)
		{
			bannerView.Hide();
		}
	}

	private void Banner_OnAdLoaded(object sender, EventArgs e)
	{
	}

	private void RequestInterstital()
	{
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(admobInterstitalID);
		interstitial.OnAdClosed += Interstitial_OnAdClosed;
		interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

	public void ShowInterstital()
	{
		// Shows only when loaded; when it is not, the call just starts a new load.
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		// Runs whether or not an ad was shown, destroying the instance and replacing it with a
		// fresh load for the next call.
		RequestInterstital();
	}

	//Interstital
	private void Interstitial_OnAdLoaded(object sender, EventArgs e)
	{
	}

	private void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
	}

	private void Interstitial_OnAdClosed(object sender, EventArgs e)
	{
	}

	private RewardBasedVideoAd rewardBasedVideo;
	private AdRequest request;

	private void RequestAdmobRewardedAd()
	{
		// RewardBasedVideoAd is a shared singleton, so handlers must be attached only once.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		// Create empty ad request.
		request = new AdRequest.Builder().Build();
		// Load the rewarded video ad with the request.
		rewardBasedVideo.LoadAd(request, admobRewardedID);
		// Guards against stacking duplicate handlers on the singleton across repeated requests.
		if (!rewardBasedEventHandlersSet)
		{
			// Called when an ad request has successfully loaded.
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			// Called when an ad request failed to load.
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			// Called when an ad is shown.
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			// Called when the ad starts to play.
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			// Called when the user should be rewarded for watching a video.
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			// Called when the ad is closed.
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedEventHandlersSet = true;
		}
	}

	public void ShowRewardedAd()
	{
		if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			// When not ready, this call only starts loading; the caller must call again to show.
			RequestAdmobRewardedAd();
		}
	}


	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)
	{
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
	}
}
