/*
 * Level selection button that reads its level number from its GameObject name and shows either the
 * number or a lock image, depending on the stored "unlocked_level".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.TurboRaceFury.Source.Menu
{
	public class LevelButton : MonoBehaviour
	{
		public int LevelNumber;
		public Text LevelText;
		public Image LockImage;
		[SerializeField]
		private bool isUnlocked;

		public bool IsUnlocked
		{
			get
			{
				// Reads PlayerPrefs on every access, so an unlock appears as soon as UpdateLocked
				// runs again; the serialized field only mirrors the last result.
				isUnlocked = PlayerPrefs.GetInt("unlocked_level") >= LevelNumber;
				return isUnlocked;
			}
		}

		public void Start()
		{
			// TrimStart removes any leading characters from the set in "Level_", so "Level_7"
			// becomes "7"; a name that leaves non-digits behind makes the conversion throw.
			LevelNumber = System.Convert.ToInt32(gameObject.name.TrimStart("Level_".ToCharArray()));
			UpdateLocked();
			LevelText.text = LevelNumber.ToString();
		}

		public void UpdateLocked()
		{
			LevelText.gameObject.SetActive(IsUnlocked);
			LockImage.gameObject.SetActive(!IsUnlocked);
		}
	}
}
