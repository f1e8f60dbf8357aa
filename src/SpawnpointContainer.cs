/*
 * Editor and runtime helper that gathers the child transforms as spawn points, renames them "01",
 * "02" and so on in hierarchy order every frame, and draws a sphere at each of them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpawnpointContainer : MonoBehaviour
{
	[HideInInspector]
	public Transform[] spawnpoints;
	public Color spawnpointColor = new Color(1f, 0f, 0f, 0.5f);

	private void OnDrawGizmos()
	{
		Gizmos.color = spawnpointColor;
		if (spawnpoints.Length > 0)
		{
			// Index 0 is the container's own transform, so it gets no sphere.
			for (int i = 1; i < this.spawnpoints.Length; i++)
			{
				Gizmos.DrawSphere(this.spawnpoints[i].position, 0.5f);
			}
		}
	}

	private void Update()
	{
		Transform[] componentsInChildren = GetComponentsInChildren<Transform>();
		spawnpoints = new Transform[componentsInChildren.Length];
		for (int i = 0; i < this.spawnpoints.Length; i++)
		{
			spawnpoints[i] = componentsInChildren[i];
		}
		// Numbering starts at 1, unlike the node names in PathCreator, which start at 0.
		int spawnpointIndex = 1;
		foreach (Transform spawnpoint in componentsInChildren)
		{
			if (spawnpoint != base.transform)
			{
				spawnpoint.name = spawnpointIndex.ToString("00");
				spawnpointIndex++;
			}
		}
	}
}
