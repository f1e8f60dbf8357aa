/*
 * Loads the "SmartAssets/PersistentData" resource as SmartAssets when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataHolder : MonoBehaviour
{
	public Text text;

	public void Start()
	{
		SmartAssets smartAssets = (SmartAssets)Resources.Load("SmartAssets/PersistentData");
	}
}
