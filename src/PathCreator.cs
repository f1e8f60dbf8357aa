/*
 * Editor and runtime helper that treats every child transform of this object as a path node. Each
 * frame, Update collects the transforms, draws lines between consecutive nodes in a closed loop,
 * and renames the nodes "000", "001" and so on in hierarchy order. OnDrawGizmos draws a yellow
 * sphere one unit above each node.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathCreator : MonoBehaviour
{
	[HideInInspector]
	public Transform[] nodes;
	private Color pathColor = new Color(1f, 1f, 1f, 0.2f);
	private Color nodeColor = Color.yellow;

	private void OnDrawGizmos()
	{
		Gizmos.color = nodeColor;
		if (nodes.Length > 0)
		{
			// Starts at 1 because GetComponentsInChildren returns this object's own transform
			// first.
			for (int i = 1; i < this.nodes.Length; i++)
			{
				Gizmos.DrawSphere(new Vector3(this.nodes[i].position.x, this.nodes[i].position.y + 1f, this.nodes[i].position.z), 0.75f);
			}
		}
	}

	private void Update()
	{
		Transform[] componentsInChildren = GetComponentsInChildren<Transform>();
		nodes = new Transform[componentsInChildren.Length];
		for (int i = 0; i < this.nodes.Length; i++)
		{
			nodes[i] = componentsInChildren[i];
		}
		// With 4 entries (the container and 3 nodes), j = 1 links to 2, j = 2 links to 3, and j =
		// 3 links to 3 % 3 + 1 = 1.
		for (int j = 1; j < this.nodes.Length; j++)
		{
			// Subtracting Vector3.down lifts the line one unit; the modulo links the last child
			// node back to the first, leaving out entry 0.
			Debug.DrawLine(this.nodes[j].position - Vector3.down, this.nodes[j % (this.nodes.Length - 1) + 1].position - Vector3.down, pathColor);
		}
		int nodeIndex = 0;
		foreach (Transform node in componentsInChildren)
		{
			// Deeper descendants are included and numbered too; only the container itself keeps
			// its name.
			if (node != base.transform)
			{
				node.name = nodeIndex.ToString("000");
				nodeIndex++;
			}
		}
	}
}
