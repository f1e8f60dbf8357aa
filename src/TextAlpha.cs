/*
 * Fades a Text's alpha in and out continuously while the text is enabled and not empty.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextAlpha : MonoBehaviour
{
	private Text text;

	public float fadeSpeed = 2f;

	private void Start()
	{
		this.text = base.GetComponent<Text>();
	}

	private void Update()
	{
		// A skipped text keeps whatever alpha it was last given.
		if (!this.text.enabled || this.text.text == string.Empty)
		{
			return;
		}
		Color color = this.text.color;
		// PingPong goes from 0 to 1 and back; at fadeSpeed 2 a full fade in and out takes 1
		// second.
		color.a = Mathf.PingPong(Time.time * this.fadeSpeed, 1f);
		this.text.color = color;
	}
}
