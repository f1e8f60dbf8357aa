/*
 * Spins a UI image clockwise at rotationSpeed degrees per second as a loading indicator; at the
 * default 30 one full turn takes 12 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.TurboRaceFury.Source.Tools
{
	public class LoadingSpinner : MonoBehaviour
	{
		public Image LoadingSpinnerImage;
		public float rotationSpeed = 30f;

		public void Update()
		{
			updateIndicator();
		}

		private void updateIndicator()
		{
			// Scaling by deltaTime keeps the speed the same at any frame rate, and the negative z
			// angle turns the image clockwise.
			LoadingSpinnerImage.rectTransform.Rotate(new Vector3(0f, 0f, -rotationSpeed * Time.deltaTime), Space.Self);
		}
	}
}
