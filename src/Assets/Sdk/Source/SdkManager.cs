using Assets.Sdk.Source.AdNetworks.Admob;
using UnityEngine;

namespace Assets.Sdk.Source
{
	/// <summary>
	/// The SDK object's entry point; the first one is kept across scenes, a later copy destroys
	/// itself.
	/// </summary>
	public class SdkManager : MonoBehaviour
	{
		public static SdkManager Instance;

		public AdmobManager AdmobManager;

		public UnityIAPManager UnityIAPManager;

		public SdkPopups SdkPopups;

		public void Awake()
		{
			if (Instance == null)
			{
				Instance = this;
				DontDestroyOnLoad(gameObject);
				AdmobManager = GetComponent<AdmobManager>();
				UnityIAPManager = GetComponent<UnityIAPManager>();
				SdkPopups = GetComponent<SdkPopups>();
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}
	}
}
