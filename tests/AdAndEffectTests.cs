/*
 * Drives the menu's ad manager and its decorative effects through the same typed commands a user
 * gives, then reads the printed lines and the moved transforms. Each test begins with Start, which
 * wipes saved progress and rebuilds the engine, so no test depends on another. Field reads a
 * private event's delegate by reflection, which shows which handlers are attached and how many.
 * The effect checks time turns and pulses in whole frames of 0.02 s, comparing to one decimal
 * place.
 */
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdAndEffectTests : Game {

	/// <summary>
	/// Reads the delegate field that backs a field-like event, so a test can count or name the
	/// handlers attached to it.
	/// </summary>
	static Delegate Field (object owner, string name) =>
		(Delegate) owner.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (owner);

	static AdmobAdListener Admob => Find ("AdManager").GetComponent<AdmobAdListener> ();

	[Fact]
	public void TheBannerLoadsOnTheFirstCallAndShowsOrHidesAfter () {
		// The menu's two scripts each ask for it as they start.
		Assert.Equal ("banner loaded\nbanner shown\n", Start ());
		Assert.Equal ("banner shown\nbanner hidden\n", Output (() => {
			FGAdManager.instance.ShowBanner ();
			FGAdManager.instance.HideBanner ();
		}));
	}

	[Fact]
	public void EachInterstitialCallShowsAndLoadsTheNext () {
		Start ();
		Assert.Equal ("interstitial shown\ninterstitial shown\n", Output (() => {
			FGAdManager.instance.ShowInterstatial ();
			FGAdManager.instance.ShowInterstatial ();
		}));
		var interstitial = typeof (AdmobAdListener).GetField ("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (Admob);
		Assert.Equal ("Interstitial_OnAdClosed", Field (interstitial, "OnAdClosed").Method.Name);
	}

	[Fact]
	public void TheRewardedVideoLoadsOnOneCallShowsOnTheNextAndAttachesItsHandlersOnce () {
		Start ();
		// The first call only requests a load and prints nothing, and the second shows the video;
		// the pair repeats because showing clears the loaded flag.
		Assert.Equal ("", Output (Admob.ShowRewardedAd));
		Assert.Equal ("rewarded video shown\n", Output (Admob.ShowRewardedAd));
		Assert.Equal ("", Output (Admob.ShowRewardedAd));
		Assert.Equal ("rewarded video shown\n", Output (Admob.ShowRewardedAd));
		// Even after two loads, one reward handler remains, so handlers are attached only once.
		Assert.Single (Field (RewardBasedVideoAd.Instance, "OnAdRewarded").GetInvocationList ());
	}

	[Fact]
	public void TheUnityVideoShowsWhenReadyAndReportsItsResult () {
		Start ();
		// The ad reports Finished to its callback, which prints the last line; with the ready flag
		// cleared, only the first line appears.
		Assert.Equal ("Unity AD\nUnity ad shown: video\nAd completely seen\n", Output (FGAdManager.instance.ShowUnityAD));
		typeof (UnityEngine.Advertisements.Advertisement).GetField ("ready", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		Assert.Equal ("Unity AD\n", Output (FGAdManager.instance.ShowUnityAD));
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheirStorePages () {
		Start ();
		Assert.StartsWith ("open https://play.google.com/store/apps/details?id=com.sample.carparking\n"
			+ "open https://play.google.com/store/apps/developer?id=Sample+Studio\n", Run ("click RateUs", "click MoreGames"));
	}

	[Fact]
	public void TheEffectsPulseTurnAndFollow () {
		Start ();
		var coin = Find ("CoinIcon").transform;
		var turned = coin.eulerAngles.y;
		Run ("wait 0.5");
		// After half a second the coin is at 1.5 times its size and has turned 22.5 degrees; after
		// a full second it is back to size 1.
		Assert.Equal (1.5f, coin.localScale.x, 1);
		Assert.Equal (turned + 22.5f, coin.eulerAngles.y, 1);
		Run ("wait 0.5");
		Assert.Equal (1f, coin.localScale.x, 1);
		var car = Find ("ShowroomCar").transform;
		turned = car.eulerAngles.y;
		car.position = new Vector3 (3, 1, 4);
		Run ("wait 1");
		Assert.Equal (turned + 30, car.eulerAngles.y, 1);
		// The camera follows at the car's position plus its starting offset: (3, 1, 4) + (0, 2,
		// -6).
		Assert.Equal ("(3, 3, -2)", Find ("MenuCamera").transform.position.ToString ());

		// Level 3 is built with a Hammer, because its index 2 satisfies i % 3 == 2.
		Play (1, 3);
		var hammer = Find ("Hammer").transform;
		turned = hammer.eulerAngles.y;
		Run ("wait 7.5");
		Assert.Equal (turned + 180, hammer.eulerAngles.y, 0);
		Run ("wait 15");
		Assert.Equal (turned + 180, hammer.eulerAngles.y, 0);
	}
}
