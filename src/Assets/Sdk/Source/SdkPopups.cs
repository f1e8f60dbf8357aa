/*
 * Shows a message by setting InfoText and then activating InfoPopup; both must be assigned first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Sdk.Source
{
	public class SdkPopups : MonoBehaviour
	{
		public GameObject InfoPopup;

		public Text InfoText;

		public void ShowInfo(string message)
		{
			InfoText.text = message;
			InfoPopup.SetActive(true);
		}
	}
}
