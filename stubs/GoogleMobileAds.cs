// Stand-in for AdMob (GoogleMobileAds.Api), an ad service: ads load at once, a rewarded video with
// no unit ID fails to load, and each Show and Hide prints one line.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class Reward : EventArgs { }

	public class BannerView {
		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView (string adUnitId, AdSize size, AdPosition position) { }

		public void LoadAd (AdRequest request) {
			Console.WriteLine ("banner loaded");
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Show () { Console.WriteLine ("banner shown"); }
		public void Hide () { Console.WriteLine ("banner hidden"); }
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool loaded;

		public InterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request) {
			loaded = true;
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public bool IsLoaded () => loaded;

		public void Destroy () { loaded = false; }

		public void Show () {
			Console.WriteLine ("interstitial shown");
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class RewardBasedVideoAd {
		public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd ();
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;

		public void LoadAd (AdRequest request, string adUnitId) {
			if (adUnitId == "") {
				OnAdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs ());
				return;
			}
			loaded = true;
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public bool IsLoaded () => loaded;

		/// <summary>
		/// Raises opening, started, rewarded and closed at once inside Show, so every video counts
		/// as watched; the AdMob SDK raises these later, as the video plays and is closed.
		/// </summary>
		public void Show () {
			Console.WriteLine ("rewarded video shown");
			loaded = false;
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdStarted?.Invoke (this, EventArgs.Empty);
			OnAdRewarded?.Invoke (this, new Reward ());
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
