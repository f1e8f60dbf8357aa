// Stands in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api), with only the members that
// the ad wrappers call. Nothing goes to a network: a load answers at once, failing when the ad unit
// id is empty, and a full-screen ad plays to its end as soon as it is shown.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public AdSize(int width, int height)
		{
		}
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	/// <summary>
	/// What the three kinds of ad share here: loading and closing.
	/// </summary>
	public abstract class StandInAd
	{
		protected bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public event EventHandler<EventArgs> OnAdClosed;

		public bool IsLoaded()
		{
			return loaded;
		}

		protected void Request(string adUnitId)
		{
			if (string.IsNullOrEmpty(adUnitId))
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id: no ad to load" });
				return;
			}
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		protected void Close()
		{
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : StandInAd
	{
		private readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public bool IsShown { get; private set; }

		/// <summary>
		/// A loaded banner shows itself.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Request(adUnitId);
			IsShown = loaded;
		}

		public void Show()
		{
			IsShown = true;
		}

		public void Hide()
		{
			IsShown = false;
		}

		public void Destroy()
		{
			IsShown = loaded = false;
		}
	}

	public class InterstitialAd : StandInAd
	{
		private readonly string adUnitId;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Request(adUnitId);
		}

		public void Show()
		{
			Close();
		}

		public void Destroy()
		{
			loaded = false;
		}
	}

	public class RewardBasedVideoAd : StandInAd
	{
		private RewardBasedVideoAd()
		{
		}

		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Request(adUnitId);
		}

		/// <summary>
		/// The video is watched to its end: the reward comes, then the ad closes.
		/// </summary>
		public void Show()
		{
			OnAdRewarded?.Invoke(this, EventArgs.Empty);
			Close();
		}
	}
}
