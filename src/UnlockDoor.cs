/*
 * Opens a door side on the node named in node, looked up through the NodeManager; UpdateNode
 * copies the entry at nodesIndex into node and does nothing for an empty list or an out-of-range
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockDoor : MonoBehaviour 
{
	public List<string> nodes = new List<string>();
	public int nodesIndex = 0;
	public string node = string.Empty;
	public Node.DoorSide doorSide;

	public void Unlock(NodeManager manager)
	{
		Node nodeObject = manager.GetNode(node);
		if (nodeObject != null)
		{
			GameManager.Instance.level.OpenDoor(nodeObject, doorSide);
		}
	}

	// Prepares doors for next node
	public void UpdateNode()
	{
		if (nodes.Count == 0)
		{
			return;
		}

		if (nodesIndex >= nodes.Count)
		{
			return;
		}

		node = nodes[nodesIndex];
	}
}
