/*
 * Drives the main menu's three panels, the level unlock purchase and the choice of which level to
 * play, all through PlayerPrefs. "unlocked_level" holds the highest playable level, which
 * LevelButton compares against its own number; "current_level" is where the chosen level is stored
 * for LevelsHandler to read when the race scene wakes. The Open methods switch panels, and the two
 * LoadLevel overloads record a level and then move to car selection.
 */
using Assets.Sdk.Source;
using Assets.TurboRaceFury.Source.Menu;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.FreewayRacingGTR.Source.Menu
{
	public class MenuManager : MonoBehaviour
	{
		public GameObject MainMenu;

		public GameObject LevelsSelection;

		public GameObject CarSelectionMenu;

		public GameObject UnlockLevelsButton;

		public List<LevelButton> LevelsButtons;

		/// <summary>
		/// Seeds "unlocked_level" with 1 only when the key is missing, so a first run can play
		/// level 1 and an earlier unlock is never reset.
		/// </summary>
		public void Awake()
		{
			if (!PlayerPrefs.HasKey("unlocked_level"))
			{
				PlayerPrefs.SetInt("unlocked_level", 1);
			}
		}

		public void Start()
		{
			OpenMainMenu();
			// The unlock button is shown only while the global settings report levels as locked.
			UnlockLevelsButton.SetActive(GlobalAppSettings.Instance.LevelsLocked);
		}

		public void TriggerUnlockLevels()
		{
			// Only starts a purchase of the "unlockLevels" product; this method changes no unlock
			// state itself.
			SdkManager.Instance.UnityIAPManager.Buy("unlockLevels");
		}

		public void UnlockAllLevels()
		{
			if (GlobalAppSettings.Instance.LevelsLocked)
			{
				GlobalAppSettings.Instance.UnlockLevels();
				// Writing 12 makes every button with LevelNumber up to 12 report unlocked, because
				// LevelButton.IsUnlocked checks "unlocked_level" >= its number.
				PlayerPrefs.SetInt("unlocked_level", 12);
				UnlockLevelsButton.SetActive(false);
				// Buttons cache their shown state, so each one is refreshed here to swap its lock
				// image for its number.
				LevelsButtons.ForEach(l => l.UpdateLocked());
				SdkManager.Instance.SdkPopups.ShowInfo("All levels were unlocked");
			}
			else
			{
				Debug.Log("All levels are already unlocked");
			}
		}

		/// <summary>
		/// Each Open method turns the other two panels off before turning its own on, so exactly
		/// one panel is visible afterwards.
		/// </summary>
		public void OpenMainMenu()
		{
			LevelsSelection.gameObject.SetActive(false);
			CarSelectionMenu.gameObject.SetActive(false);
			MainMenu.gameObject.SetActive(true);
		}

		public void OpenLevelsSelection()
		{
			MainMenu.gameObject.SetActive(false);
			CarSelectionMenu.gameObject.SetActive(false);
			LevelsSelection.gameObject.SetActive(true);
		}

		public void OpenCarSelection()
		{
			MainMenu.gameObject.SetActive(false);
			LevelsSelection.gameObject.SetActive(false);
			CarSelectionMenu.gameObject.SetActive(true);
		}

		/// <summary>
		/// Stores the number without checking it against "unlocked_level", unlike the LevelButton
		/// overload.
		/// </summary>
		public void LoadLevel(int levelNumber)
		{
			PlayerPrefs.SetInt("current_level", levelNumber);
			OpenCarSelection();
		}

		public void LoadLevel(LevelButton levelButton)
		{
			// A locked button is ignored: nothing is stored and the panel stays as it is.
			if (!levelButton.IsUnlocked)
			{
				return;
			}
			PlayerPrefs.SetInt("current_level", levelButton.LevelNumber);
			OpenCarSelection();
		}

		public void QuitGame()
		{
			Application.Quit();
		}
	}
}
