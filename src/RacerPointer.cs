using UnityEngine;

/// <summary>
/// Keeps this marker at a fixed height directly above its target, following only the target's x and
/// z.
/// </summary>
public class RacerPointer : MonoBehaviour
{
	public Transform target;
	private float wantedHeight;
	public float height = 25f;

	private void Start()
	{
		// Calculated once from this object's starting height, so later changes to the target's
		// height do not move the marker up or down.
		this.wantedHeight = base.transform.position.y + this.height;
	}

	private void Update()
	{
		base.transform.position = new Vector3(this.target.position.x, this.wantedHeight, this.target.position.z);
	}
}
