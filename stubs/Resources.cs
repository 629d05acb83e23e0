// Stand-in for the Unity project's Resources folder (prefabs, sounds), which is not among these
// sources: blank placeholder assets with just the children and components the scripts look up,
// and silent clips. Any other path loads nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		private static Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		// An asset is made once and kept; one that was destroyed is made afresh.
		public static Object Load(string path)
		{
			Object asset;
			if (!sAssets.TryGetValue(path, out asset) || asset == null)
			{
				Engine.sBuildingAsset = true;
				asset = Make(path);
				Engine.sBuildingAsset = false;
				sAssets[path] = asset;
			}
			return asset;
		}

		// Forgets every loaded asset, so the ones that nothing holds are freed and a later load
		// makes each afresh.
		public static void UnloadUnusedAssets() { sAssets.Clear(); }

		private static Object Make(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			string folder = path.Substring(0, path.Length - name.Length);

			if (folder == "Prefabs/Boards/" && name != "None" && Enum.IsDefined(typeof(BoardPlacement.BoardID), name))
				return MakeBoard(name);
			if (folder == "Prefabs/Floors/" && name != "Default" && Enum.IsDefined(typeof(BoardPlacement.FloorType), name))
				return new GameObject(name);
			if (path == "Prefabs/Board Objects/ClosedDoor")
			{
				GameObject closedDoor = new GameObject(name);
				closedDoor.AddComponent<BoxCollider>();
				return closedDoor;
			}
			if (path == "Sounds/GameMusic" || path == "Sounds/Win" || path == "Sounds/Lose")
				return new AudioClip { name = name };
			return null;
		}

		// One shape for every board: a floor, a node with four open doorways and a board door, and
		// a holder for board objects.
		private static GameObject MakeBoard(string name)
		{
			GameObject root = new GameObject(name);
			root.AddComponent<Board>().floor = Child(root, "Floor");
			GameObject nodeObject = Child(root, "Node");
			nodeObject.tag = "Node";
			Node node = nodeObject.AddComponent<Node>();
			Opening(node, "Top", new Vector3(0f, 0f, Node.DOOR_TOP), new Vector3(0f, 0f, 1f), new Vector3(4f, 2f, 1f));
			Opening(node, "Left", new Vector3(Node.DOOR_LEFT, 0f, 0f), new Vector3(-1f, 0f, 0f), new Vector3(1f, 2f, 4f));
			Opening(node, "Bottom", new Vector3(0f, 0f, Node.DOOR_BOTTOM), new Vector3(0f, 0f, -1f), new Vector3(4f, 2f, 1f));
			Opening(node, "Right", new Vector3(Node.DOOR_RIGHT, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(1f, 2f, 4f));
			Child(nodeObject, "boardDoor").AddComponent<IntParameter>();
			Child(root, "BoardObjects");
			return root;
		}

		// A doorway's trigger lies one unit outwards, so a piece meets the facing doorway of the
		// board it enters first, then this one.
		private static void Opening(Node node, string name, Vector3 position, Vector3 outwards, Vector3 size)
		{
			GameObject opening = Child(node.gameObject, name);
			opening.tag = "BoardDoor";
			opening.transform.localPosition = position;
			opening.AddComponent<IntParameter>();
			BoxCollider trigger = opening.AddComponent<BoxCollider>();
			trigger.isTrigger = true;
			trigger.center = outwards;
			trigger.size = size;
			node.doors.Add(trigger);
		}

		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}
	}
}
