/*
 * Builds the list of camera nodes for a level, registers each one with the camera, and places the
 * camera over the starting node, then tracks which node is current as players pass through doors.
 * Begin must run first: it takes the node list and start name from a LevelController, or falls
 * back to every object tagged Node, and Setup uses the camera for every node it adds. Callers move
 * the camera by node name or number, and a recorded last safe node name decides where a respawn
 * goes.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeManager : MonoBehaviour 
{
	//
	// PRIVATE VARIABLES
	//

	private Node mCurrentNode = null;
	
	private LevelController levelController = null;
	private CameraController camController = null;

	//
	// PUBLIC VARIABLES
	//

	public List<Node> mNodes = new List<Node>();

	private string mStartingNode = "Node0";
	private string mLastSafeNode = string.Empty;

	//
	// PROPERTIES
	//

	public Node CurrentNode
	{
		get
		{
			return mCurrentNode;
		}
	}

	public string StartNode
	{
		get
		{
			return mStartingNode;
		}
	}

	public string LastSafeNode
	{
		get
		{
			return mLastSafeNode;
		}
		set
		{
			mLastSafeNode = value;
		}
	}

	public string RespawnNode
	{
		get
		{
			// An empty safe-node name means none has been recorded yet, so respawn uses the start
			// node, which is Node0 unless Begin read another name.
			return (mLastSafeNode == string.Empty) ? mStartingNode : mLastSafeNode;
		}
	}

	//
	// PUBLIC METHODS
	//

	public void Begin(LevelController controller, CameraController camera)
	{
		if (controller != null)
		{
			levelController = controller;
			mStartingNode = levelController.startingNode;
		}

		if (camera != null)
		{
			camController = camera;
		}

		Setup();
	}

	//
	// PRIVATE METHODS
	//

	private void Setup()
	{
		mNodes.Clear();

		if (levelController != null)
		{
			for (int i = 0; i < levelController.mNodes.Count; i++)
			{
				if (levelController.mNodes[i] != null)
				{
					AddNodes(levelController.mNodes[i].gameObject, levelController.mNodes[i]);
				}
			}
		}
		else
		{
			GameObject[] objectsWithTag = GameObject.FindGameObjectsWithTag("Node");
			for (int i = 0; i < objectsWithTag.Length; i++)
			{
				if (objectsWithTag[i] != null)
				{
					AddNodes(objectsWithTag[i], objectsWithTag[i].GetComponent<Node>());
				}
			}
		}
		
		// The start node must be among the collected nodes and camController must be set, because
		// both are used straight after.
		mCurrentNode = GetNode(mStartingNode);
		camController.CurrentNode = mCurrentNode.gameObject;

		Vector3 startCamPosition = mCurrentNode.transform.position;
		// The camera keeps its own CamY as y and takes only the node's x and z.
		camController.transform.localPosition = new Vector3(startCamPosition.x, camController.CamY, startCamPosition.z);
	}

	private void AddNodes(GameObject nodeObject, Node node)
	{
		mNodes.Add(node);
		camController.AddNode(nodeObject);
	}

	public Node GetNode(string node)
	{
		Node result = null;
		
		// The loop does not stop at a match, so if names are duplicated the last one in the list
		// wins.
		for (int i = 0; i < mNodes.Count; i++)
		{
			if (mNodes[i] != null && node == mNodes[i].gameObject.name)
			{
				result = mNodes[i];
			}
		}

		return result;
	}

	private int GetNodeIndex(string node)
	{
		int result = -1;
		
		for (int i = 0; i < mNodes.Count; i++)
		{
			if (mNodes[i] != null && node == mNodes[i].gameObject.name)
			{
				result = i;
			}
		}

		return result;
	}

	public void MoveToAppropriateNode(string node)
	{
		// The name becomes its list index and then "Node" plus that index, so Node3 at index 3
		// moves to Node3; a missing name gives -1 and the string "Node-1".
		MoveToAppropriateNode(GetNodeIndex(node));
	}
	
	public void MoveToAppropriateNode(int num)
	{
		string nodeString = "Node" + num.ToString();
		camController.MoveToNode(nodeString);
		mCurrentNode = GetNode(nodeString);
	}

	void OnDestroy()
	{
		mNodes.Clear();
		mCurrentNode = null;
	}
}
