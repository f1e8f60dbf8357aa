/*
 * Exercises the in-app purchases that unlock levels and remove ads, through MenuManager,
 * SdkRemoveAdsCanvas and SdkManager. UnityPurchasing.PaidForTests decides which product ids count
 * as paid. Without an entry there, a purchase is expected to fail and change nothing. With one,
 * the unlock or removal takes effect and a second attempt only logs that it is already done.
 */
using Assets.FreewayRacingGTR.Source.Menu;
using Assets.Sdk.Source;
using Assets.Sdk.Source.AdNetworks.Admob;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class SdkTests : Play
	{
		[Fact]
		public void UnpaidUnlockLeavesLevelsLocked()
		{
			SceneManager.LoadScene("Menu");
			MenuManager menu = Find<MenuManager>();
			menu.TriggerUnlockLevels();
			// Before any frame has run, the store is not yet initialized, so the purchase only
			// logs that.
			Assert.Contains("Store is not initialized", Log);
			Run(1);
			SdkManager.Instance.UnityIAPManager.Buy("noSuchProduct");
			Assert.Contains("Unknown product noSuchProduct", Log);

			menu.TriggerUnlockLevels();

			// After a frame, the store answers, but the product is not in PaidForTests, so the
			// purchase fails.
			Assert.Contains("Purchase of " + Scenes.UnlockLevelsProduct + " failed", Log);
			Assert.True(GlobalAppSettings.Instance.LevelsLocked);
			Assert.Equal(1, PlayerPrefs.GetInt("unlocked_level"));
			Assert.True(menu.UnlockLevelsButton.activeSelf);
		}

		[Fact]
		public void PaidUnlockUnlocksEveryLevelOnce()
		{
			SceneManager.LoadScene("Menu");
			MenuManager menu = Find<MenuManager>();
			menu.OpenLevelsSelection();
			Run(1);
			UnityPurchasing.PaidForTests.Add(Scenes.UnlockLevelsProduct);

			menu.TriggerUnlockLevels();

			Assert.False(GlobalAppSettings.Instance.LevelsLocked);
			// Unlocking sets unlocked_level to 12, the last level, and every button then shows its
			// number.
			Assert.Equal(12, PlayerPrefs.GetInt("unlocked_level"));
			Assert.False(menu.UnlockLevelsButton.activeSelf);
			Assert.All(menu.LevelsButtons, b => Assert.True(b.LevelText.gameObject.activeSelf));
			Assert.Equal("All levels were unlocked", SdkManager.Instance.SdkPopups.InfoText.text);
			Assert.True(SdkManager.Instance.SdkPopups.InfoPopup.activeSelf);

			menu.TriggerUnlockLevels();
			Assert.Equal(1, Logged("All levels are already unlocked"));
		}

		[Fact]
		public void UnpaidRemoveAdsKeepsAds()
		{
			SceneManager.LoadScene("Menu");
			Run(1);

			Find<SdkRemoveAdsCanvas>().BuyRemoveAds("removeAds");

			Assert.True(GlobalAppSettings.Instance.AdsEnabled);
			Assert.NotNull(Find<SdkRemoveAdsCanvas>());
			Assert.DoesNotContain("Ads are disabled", Log);
		}

		[Fact]
		public void PaidRemoveAdsDisablesEveryAdOnce()
		{
			SceneManager.LoadScene("Menu");
			Run(1);
			GameObject copy = new GameObject("Copy");
			copy.AddComponent<SdkRemoveAdsCanvas>();
			// A second SdkRemoveAdsCanvas is expected to destroy its own object, which then reads
			// as false.
			Assert.False(copy);
			UnityPurchasing.PaidForTests.Add(Scenes.RemoveAdsProduct);

			Find<SdkRemoveAdsCanvas>().BuyRemoveAds("removeAds");

			Assert.False(GlobalAppSettings.Instance.AdsEnabled);
			// The canvas is gone once the purchase succeeds.
			Assert.Null(Find<SdkRemoveAdsCanvas>());
			Assert.Contains("Banner is reset", Log);
			Assert.Contains("Interstitial is reset", Log);
			Assert.Contains("Reward video is reset", Log);
			Assert.Equal("Ads are disabled!", SdkManager.Instance.SdkPopups.InfoText.text);
			SdkManager.Instance.AdmobManager.Show<AdmobBanner>();
			// Once ads are disabled, Show must not bring the banner view back.
			Assert.DoesNotContain("BannerView is set visible", Log);

			SdkManager.Instance.AdmobManager.DisableAds();
			Assert.Equal(1, Logged("Ads are already disabled"));
		}
	}
}
