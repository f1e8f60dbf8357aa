using UnityEngine;

namespace Assets.Sdk.Source
{
	/// <summary>
	/// What has been bought, kept in PlayerPrefs so that a purchase lasts: ads are on and levels
	/// locked until their purchase completes.
	/// </summary>
	public class GlobalAppSettings
	{
		public static readonly GlobalAppSettings Instance = new GlobalAppSettings();

		public bool AdsEnabled
		{
			get { return PlayerPrefs.GetInt("ads_removed") == 0; }
		}

		public bool LevelsLocked
		{
			get { return PlayerPrefs.GetInt("levels_unlocked") == 0; }
		}

		public void DisableAds()
		{
			PlayerPrefs.SetInt("ads_removed", 1);
		}

		public void UnlockLevels()
		{
			PlayerPrefs.SetInt("levels_unlocked", 1);
		}
	}
}
