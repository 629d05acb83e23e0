/*
 * Moves one player's rigidbody across the floor plane from that player's left stick and runs a
 * fall-and-respawn cycle. Each frame Update zeroes velocity and stops while movement is locked;
 * otherwise it reads the stick, then sinks a falling player, holds a respawning player at the last
 * safe spot until the camera arrives, or applies movement. Triggers set this state: doors move the
 * camera and may record a safe position, Drop starts a fall, and Next locks the player and passes
 * the level exit on. The NodeManager and camera references must be assigned.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{
	public PlayerNumber number = PlayerNumber.Player1;

	public CameraController camController;
	public NodeManager nodeManager;

	//
	// PRIVATE VARIABLES
	//

	private float moveX_mod = 15.0f;
	private float moveY_mod = 15.0f;
	private float moveX = 0.0f;
	private float moveY = 0.0f;
	private float LS_X = 0.0f;
	private float LS_Y = 0.0f;

	private bool death = false;
	private bool stopMoving = true;
	private bool respawned = true;

	private Rigidbody mRigidbody = null;

	private Vector3 startPosition = Vector3.zero;
	private Vector3 mLastSafePosition = Vector3.zero;

	private Vector3 LastSafePosition
	{
		get
		{
			// A zero vector means no safe position has been recorded, so the start position is
			// used.
			return (mLastSafePosition == Vector3.zero) ? startPosition : mLastSafePosition;
		}
	}

	//
	// UNITY EVENTS
	//

	void Start()
	{
		startPosition = transform.localPosition;
		mRigidbody = GetComponent<Rigidbody>();
	}

	public void AllowMovement(bool state)
	{
		stopMoving = !state;
	}

	void Update()
	{
		if (stopMoving)
		{
			mRigidbody.velocity = Vector3.zero;
			return;
		}

		if (ControlsManager.Instance != null)
		{
			switch (number)
			{
				case PlayerNumber.Player1:
					LS_X = ControlsManager.Instance.player1.LS_X();
					LS_Y = ControlsManager.Instance.player1.LS_Y();
					break;
				case PlayerNumber.Player2:
					LS_X = ControlsManager.Instance.player2.LS_X();
					LS_Y = ControlsManager.Instance.player2.LS_Y();
					break;
			}
		}

		if (death)
		{
			DoDrop();
			return;
		}
		else if (!respawned)
		{
			Reset();
			return;
		}
		else
		{
			// Handle Updates once Player Movement is unlocked
			CheckPosition();
		}
	}

	//
	// PRIVATE METHODS
	//

	void CheckPosition()
	{
		// Input within 0.2 of zero on both axes counts as rest; otherwise velocity is 15 times the
		// stick, so LS_X 0.5 gives (7.5, 0, 0), with stick Y driving world Z.
		if ((LS_Y > 0.2f || LS_Y < -0.2f) || (LS_X >= 0.2f || LS_X <= -0.2f))
		{
			moveX = LS_X * moveX_mod;
			moveY = LS_Y * moveY_mod;

			mRigidbody.velocity = new Vector3(moveX, 0, moveY);
		}
		else 
		{
			mRigidbody.velocity = Vector3.zero;
			return;
		}
	}

	void DoDrop()
	{
		// The player sinks 0.25 units a frame; once below -30 the camera heads for the respawn
		// node and Reset takes over from the next frame.
		if (transform.localPosition.y < -30)
		{
			death = false;
			respawned = false;
			nodeManager.MoveToAppropriateNode(nodeManager.RespawnNode);
		}
		else
		{
			mRigidbody.velocity = Vector3.zero;
			transform.localPosition += new Vector3(0, -.25f, 0);
		}
	}

	void Reset()
	{
		transform.localPosition = LastSafePosition;

		if (!camController.IsDoneMoving())
			return;

		respawned = true;
	}

	void OnTriggerEnter(Collider hit)
	{
		if (hit.enabled && hit.tag == "BoardDoor")
		{
			IntParameter parameter = hit.gameObject.GetComponent<IntParameter>();
			if (parameter.number == -1)
				return;

			Node node = nodeManager.GetNode("Node" + parameter.number.ToString());
			if (node != null && node.safeNode)
			{
				nodeManager.LastSafeNode = node.name;

				Vector3 doorParentPosition = node.transform.parent.localPosition;
				// Player1 lands one unit past the door's parent on +Z and Player2 one unit on -Z,
				// both at the starting height.
				Vector3 newPosition = new Vector3(doorParentPosition.x, startPosition.y, number == PlayerNumber.Player1 ? doorParentPosition.z + 1 : doorParentPosition.z - 1);

				mLastSafePosition = newPosition;
			}

			nodeManager.MoveToAppropriateNode(parameter.number);
		}

		if (hit.tag == "Unlock")
		{
			UnlockDoor unlockDoor = hit.gameObject.GetComponent<UnlockDoor>();
			if (unlockDoor != null)
			{
				unlockDoor.Unlock(nodeManager);
			}
		}

		if (hit.tag == "Drop")
		{
			death = true;
		}

		if (hit.tag == "Next")
		{
			GetComponent<BoxCollider>().enabled = false;
			stopMoving = true;

			LoadNextLevel nextLevel = hit.gameObject.GetComponent<LoadNextLevel>();
			GameManager.Instance.level.SetNextLevel(nextLevel, number);

			CloseDoor[] closeDoors = hit.gameObject.GetComponents<CloseDoor>();
			for (int i = 0; i < closeDoors.Length; i ++)
			{
				if (closeDoors[i] != null)
				{
					closeDoors[i].Close();
				}
			}
		}
	}

	void OnTriggerStay(Collider hit)
	{
		if(hit.tag == "Drop")
		{
			death = true;
		}
	}
}
