/*
 * Represents a room tile whose doors are colliders recognised by local position: x equal to
 * DOOR_LEFT or DOOR_RIGHT, z equal to DOOR_TOP or DOOR_BOTTOM. Opening destroys the opening's
 * first child; closing instantiates a ClosedDoor prefab under it. GetAdjacentDoor gives the side a
 * neighbouring node uses for the same wall.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Node : MonoBehaviour {

	public enum DoorSide {
		Top,
		Left,
		Bottom,
		Right,
		None
	}

	public bool safeNode = false;
	public List<Collider> doors = new List<Collider>();

	public static float DOOR_LEFT 	= -13f;
	public static float DOOR_RIGHT 	= 13f;
	public static float DOOR_TOP 	= 10f;
	public static float DOOR_BOTTOM = -9f;

	public void EnableDoors( bool state ) {
		for ( int i = 0; i < doors.Count; i++ ) {
			if ( doors[i] != null ) {
				doors[i].enabled = state;
			}
		}
	}

	/// <summary>
	/// Matching uses exact float equality, so a door must sit exactly on the constant; when several
	/// doors match, the last one in the list is returned, and null when none does.
	/// </summary>
	public GameObject GetDoor( DoorSide doorSide ) {
		GameObject opening = null;
		for ( int i = 0; i < doors.Count; i++ ) {			
			if ( doors[i] != null ) {
				if ( doorSide == DoorSide.Left ) {
					if ( doors[i].transform.localPosition.x == DOOR_LEFT ) {
						opening = doors[i].gameObject;
						continue;
					}
				}
				if ( doorSide == DoorSide.Right ) {
					if ( doors[i].transform.localPosition.x == DOOR_RIGHT ) {
						opening = doors[i].gameObject;
						continue;
					}
				}
				if ( doorSide == DoorSide.Bottom ) {
					if ( doors[i].transform.localPosition.z == DOOR_BOTTOM ) {
						opening = doors[i].gameObject;
						continue;
					}
				}
				if ( doorSide == DoorSide.Top ) {
					if ( doors[i].transform.localPosition.z == DOOR_TOP ) {
						opening = doors[i].gameObject;
						continue;
					}
				}
			}
		}

		return opening;
	}

	/// <summary>
	/// None maps to None.
	/// </summary>
	public DoorSide GetAdjacentDoor( DoorSide doorSide ) {
		DoorSide side = DoorSide.None;
		switch ( doorSide ) {
			case DoorSide.Top:
				side = DoorSide.Bottom;
				break;

			case DoorSide.Bottom:
				side = DoorSide.Top;
				break;

			case DoorSide.Left:
				side = DoorSide.Right;
				break;

			case DoorSide.Right:
				side = DoorSide.Left;
				break;
		}

		return side;
	}

	/* Destroy the door of the opening game object */
	public void OpenDoor( GameObject opening ) {
		if ( opening == null ) {
			Debug.LogWarning( "Opening does not exist" );
			return;
		}
		// Only the opening's first child is removed, and Destroy takes effect after the current
		// frame's update.
		GameObject door = opening.transform.GetChild(0).gameObject;
		if ( door != null ) {
			GameObject.Destroy( door );
		}
	}

	/* Close the door of the opening game object */
	public void CloseDoor( GameObject opening ) {
		CreateDoor( opening, "ClosedDoor" );
	}

	private void CreateDoor( GameObject opening, string prefab ) {
		if ( opening == null ) {
			Debug.LogWarning( "Opening does not exist" );
			return;
		}
		
		// The prefab is parented to the opening and reset to zero local position and rotation, so
		// it sits exactly on the opening.
		GameObject closed = (GameObject)UnityEngine.Object.Instantiate( ObjectManager.LoadResource( "Prefabs/Board Objects/", prefab ) ); 
		closed.transform.parent = opening.transform;
		closed.transform.localPosition = Vector3.zero;
		closed.transform.localEulerAngles = Vector3.zero;
	}
}
