using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraController : MonoBehaviour {

	/* Directions the camera can go */
	private enum Direction {
		None,
		North,
		East,
		South,
		West
	}

	private enum MovingState {
		Moving,
		Done
	}

	private Camera cam;							// The camera attached to a player
	private GameObject mCurrentNode;			// The current node the camera is at
	private GameObject mNextNode;				// Where to go
	private Direction mDirection;				// Direction camera is moving				
	private float moveX;						// X Position
	private float moveZ;						// Z Position
	private float cameraPosY;					// Original Y position (height) of the camera
	private List<GameObject> mNodes = new List<GameObject>(); 
												// Nodes available to move to		
	private float magX;							// Magnitude of X
	private float magZ;							// Magnitude of Z
	private MovingState mMovingState = MovingState.Done;
												// What state is the camera in? Is it done or moving?
	private bool checkedMag = false;			// Have the values of the magnitude been retrieved?
	private Vector3 startPos = Vector3.zero;	// Starting point of the node
	private Vector3 endPos = Vector3.zero;		// Ending point of the node

	/***
	*	Use this method for initialization 
	*/
	public void Awake() {
		cam = gameObject.GetComponent<Camera>();
	}

	void Start() {
		cameraPosY = CamY;
	}

	public bool IsDoneMoving() { return mMovingState == MovingState.Done; }

	#region properties

	public GameObject CurrentNode {
		get { return mCurrentNode; }
		set { mCurrentNode = value; }
	}

	/// <summary>
	/// Reads the local Y (height). Start stores it in cameraPosY and DoMove reuses it, so the
	/// height stays fixed while gliding.
	/// </summary>
	public float CamY { get { return cam.transform.localPosition.y; } }

	#endregion

	private bool IsNorth() { return mDirection == Direction.North; }
	private bool IsSouth() { return mDirection == Direction.South; }
	private bool IsEast() { return mDirection == Direction.East; }
	private bool IsWest() { return mDirection == Direction.West; }

	/***
	*	Main update function
	*/
	void Update() {
		/* Figure out direction for next point */
		switch ( mDirection ) {
			case Direction.None:
				break;

			case Direction.North:
				moveZ += 1f;
		    	break;
		    case Direction.South:
	            moveZ -= 1f;
	            break;
	        case Direction.East:
	            moveX += 1f;
	            break;
	        case Direction.West:
	            moveX -= 1f;
	            break;
		}

		switch ( mMovingState ) {
			case MovingState.Done:
				break;

			case MovingState.Moving:
				DoMove();
				break;
		}
	}

	public void AddNode( GameObject node ) {
		mNodes.Add( node );
	}

	/***
	*	Moves from one tile to another
	*/
	public void MoveToNode(string node) {
		// Same node, don't do anything
		if ( node == mCurrentNode.name ) {
			return;
		}

		// Move to specified node
		for( int i = 0; i < mNodes.Count; i++) {
			if ( mNodes[i] != null && mNodes[i].name == node ) {
				mNextNode = mNodes[i];
			}
		}

		mMovingState = MovingState.Moving;
	}

	/***
	*	Booleans for moving on x and z parts of the transform
	* 	Used to control the next movement.
	*/
	private bool GreaterX() { return cam.transform.localPosition.x >= endPos.x; }
	private bool LessX() { return cam.transform.localPosition.x <= endPos.x; }
	private bool GreaterZ() { return cam.transform.localPosition.z >= endPos.z; }
	private bool LessZ() { return cam.transform.localPosition.z <= endPos.z; }

	/// <summary>
	/// Compares only the axis of travel against endPos. With Direction.None it is always false.
	/// </summary>
	private bool StopCamera() {
		return ( IsSouth() && LessZ() )		||
			   ( IsNorth() && GreaterZ() )	||
			   ( IsEast() && GreaterX() )	||
			   ( IsWest() && LessX() );
	}

	/***
	*	Main moving function. Used to keep the camera moving where it needs to go.
	*/
	private void DoMove() {
		// Captured once per move. checkedMag is cleared on arrival so the next move reads fresh
		// positions.
		bool newMove = !checkedMag;
		if ( !checkedMag ) {
			startPos = mCurrentNode.transform.position;
			endPos = mNextNode.transform.position;

			moveX = startPos.x;
			moveZ = startPos.z;

			magX = endPos.x - startPos.x;
			magZ = endPos.z - startPos.z;

			checkedMag = true;
		}

		// Set X and Z Position to where the destination node is at
		if ( StopCamera() ) {
			moveX = endPos.x;
			moveZ = endPos.z;

			mDirection = Direction.None;
			mMovingState = MovingState.Done;
			mCurrentNode = mNextNode;
			checkedMag = false;
			cam.transform.localPosition = new Vector3( moveX, cameraPosY, moveZ );	
			return;
		} 
		
		// Set the magnitude of the direction, once per move: a diagonal move's coroutine then
		// turns it from one leg to the next.
		if ( newMove && magX != 0 ) {
			if ( magX > 0 ) {
				mDirection = Direction.East;
			} else {
				mDirection = Direction.West;
			}
		}

		// Checked after magX, so the vertical direction wins when both differ.
		if ( newMove && magZ != 0 ) {
			if ( magZ > 0 ) {
				mDirection = Direction.North;
			} else {
				mDirection = Direction.South;
			}
		}

		if ( newMove && magX != 0 && magZ != 0 ) {
			if ( magX > 0 && magZ > 0 ) {
				StartCoroutine( MoveSquareDiagonal( Direction.North, Direction.East ) );
			} else if ( magX < 0 && magZ > 0 ) {
				StartCoroutine( MoveSquareDiagonal( Direction.North, Direction.West ) );
			} else if ( magX > 0 && magZ < 0 ) {
				StartCoroutine( MoveSquareDiagonal( Direction.South, Direction.East ) );
			} else if ( magX < 0 && magZ < 0 ) {
				StartCoroutine( MoveSquareDiagonal( Direction.South, Direction.West ) );
			}
		}

		// Update position in scene
		cam.transform.localPosition = new Vector3( moveX, cameraPosY, moveZ );	
	}

	/***
	*	Move the camera diagonally 
	*/
	private IEnumerator MoveSquareDiagonal( Direction dir1, Direction dir2 ) {
		// Vertical leg first, then horizontal. The direction is cleared only once DoMove reports
		// Done.
		mDirection = dir1;

		if ( IsNorth() ) {
			while ( !(GreaterZ()) ) {
				yield return null;
			}
		} else if ( IsSouth() ) {
			while ( !(LessZ()) ) {
				yield return null;
			}
		}

		mDirection = dir2;

		if ( IsEast() ) {
			while ( !(GreaterX()) ) {
				yield return null;
			}
		} else if ( IsWest() ) {
			while ( !(LessX()) ) {
				yield return null;
			}
		}

		while ( !IsDoneMoving() ) {
			yield return null;
		}

		mDirection = Direction.None;
	}

	public void MoveImmediately( Vector3 pos ) {
		// Moves this transform, not cam's, and uses a fixed height instead of cameraPosY.
		this.transform.localPosition = new Vector3( pos.x, 26, pos.z - 0.5f );	
	}
}
