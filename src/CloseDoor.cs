/*
 * Closes one door of the node named in node through the level's first node manager, on Start when
 * startAutomatically is set; UpdateNode can first pick that name from nodes by nodesIndex and
 * leaves it unchanged when the list is empty or the index is past its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloseDoor : MonoBehaviour {

	public LevelController level;
	public Node.DoorSide doorSide;
	public string node = string.Empty;
	public List<string> nodes = new List<string>();
	public int nodesIndex = 0;
	public bool startAutomatically = true;

	void Start () {
		if ( startAutomatically ) {
			Close();
		}
	}

	public void Close() {
		Node n = level.nodeManagers[0].GetNode( node );
		level.CloseDoor( n, doorSide );
	}

	public void UpdateNode() {
		if ( nodes.Count == 0 ) {
			return;
		}
		if ( nodesIndex >= nodes.Count ) {
			return;
		}

		node = nodes[nodesIndex];
	}
}
