/*
 * Drives the Menu scene's MenuManager and checks which panels are shown, how the level buttons
 * read their numbers and lock state, and what progress is stored in PlayerPrefs. OpenMenu loads
 * the scene and runs one frame before looking up the manager. AssertOnly requires that, of the
 * three panels, only the given one is active.
 */
using Assets.FreewayRacingGTR.Source.Menu;
using Assets.Sdk.Source;
using Assets.TurboRaceFury.Source.Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class MenuTests : Play
	{
		private MenuManager OpenMenu()
		{
			SceneManager.LoadScene("Menu");
			Run(1);
			return Find<MenuManager>();
		}

		private static void AssertOnly(GameObject open, MenuManager menu)
		{
			foreach (GameObject panel in new[] { menu.MainMenu, menu.LevelsSelection, menu.CarSelectionMenu })
			{
				// Unity object equality, so for each panel the active flag must be true exactly
				// when it is the one expected.
				Assert.Equal(panel == open, panel.activeSelf);
			}
		}

		[Fact]
		public void FirstLaunchSeedsLevelOneAndShowsTheMainMenuWithTheUnlockButton()
		{
			MenuManager menu = OpenMenu();

			// With the prefs emptied by Play, opening the menu is expected to seed unlocked_level
			// with 1.
			Assert.Equal(1, PlayerPrefs.GetInt("unlocked_level"));
			AssertOnly(menu.MainMenu, menu);
			Assert.True(menu.UnlockLevelsButton.activeSelf);
		}

		[Fact]
		public void LaterLaunchKeepsProgressAndHidesTheUnlockButtonOnceUnlocked()
		{
			// Progress and the unlock are set before the scene loads, so the menu must keep the 5
			// rather than seed 1.
			PlayerPrefs.SetInt("unlocked_level", 5);
			GlobalAppSettings.Instance.UnlockLevels();

			MenuManager menu = OpenMenu();

			Assert.Equal(5, PlayerPrefs.GetInt("unlocked_level"));
			Assert.False(menu.UnlockLevelsButton.activeSelf);
		}

		[Fact]
		public void EachPanelOpensAlone()
		{
			MenuManager menu = OpenMenu();

			menu.OpenLevelsSelection();
			AssertOnly(menu.LevelsSelection, menu);
			menu.OpenCarSelection();
			AssertOnly(menu.CarSelectionMenu, menu);
			menu.OpenMainMenu();
			AssertOnly(menu.MainMenu, menu);
		}

		[Fact]
		public void LevelButtonsTakeTheirNumberFromTheNameAndShowTheLock()
		{
			MenuManager menu = OpenMenu();
			menu.OpenLevelsSelection();
			// One frame after opening the panel lets the buttons set up their text and lock.
			Run(1);
			LevelButton level3 = menu.LevelsButtons[2];

			// The twelfth button reports 12, a number taken from its object's name.
			Assert.Equal(12, menu.LevelsButtons[11].LevelNumber);
			Assert.Equal("3", level3.LevelText.text);
			Assert.True(menu.LevelsButtons[0].LevelText.gameObject.activeSelf);
			// With only level 1 unlocked, level 3 shows its lock image in place of its number.
			Assert.True(level3.LockImage.gameObject.activeSelf);
			Assert.False(level3.LevelText.gameObject.activeSelf);

			PlayerPrefs.SetInt("unlocked_level", 3);
			// The button is refreshed by calling UpdateLocked after the pref changes.
			level3.UpdateLocked();
			Assert.False(level3.LockImage.gameObject.activeSelf);
			Assert.True(level3.LevelText.gameObject.activeSelf);
		}

		[Fact]
		public void ChoosingALevelIgnoresLockedButtonsAndOpensCarSelection()
		{
			MenuManager menu = OpenMenu();
			menu.OpenLevelsSelection();
			Run(1);

			// Button 2 is locked, so no current_level is stored and the level panel stays open.
			menu.LoadLevel(menu.LevelsButtons[1]);
			Assert.False(PlayerPrefs.HasKey("current_level"));
			AssertOnly(menu.LevelsSelection, menu);

			menu.LoadLevel(menu.LevelsButtons[0]);
			Assert.Equal(1, PlayerPrefs.GetInt("current_level"));
			AssertOnly(menu.CarSelectionMenu, menu);

			// The overload that takes a number stores 7 even though level 7 is locked.
			menu.LoadLevel(7);
			Assert.Equal(7, PlayerPrefs.GetInt("current_level"));
		}

		[Fact]
		public void QuitCallsApplicationQuit()
		{
			OpenMenu().QuitGame();

			Assert.Equal(1, Logged("Application.Quit"));
		}
	}
}
