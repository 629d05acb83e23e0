/*
 * Wires each player's camera controller, node manager and player controller together by shared
 * index, opens and closes doors on both sides of a wall, and tracks players reaching the level
 * end. Paired doors are found through the IntParameter number on a door, which names the neighbour
 * as "Node" plus that number, whose door is on the opposite side. SetNextLevel counts arrivals,
 * keeps the first LoadNextLevel and the first two players, and once every player has arrived picks
 * a random end state and shows the end screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {

	public List<CameraController> camControllers = new List<CameraController>();
	public List<NodeManager> nodeManagers = new List<NodeManager>();
	public List<PlayerController> playerControllers = new List<PlayerController>();
	
	public List<string> Nodes = new List<string>();
	public string startingNode = "Node0";
	public LevelUIController uiController;

	public List<Node> mNodes = new List<Node>();
	public List<Board> mBoards = new List<Board>();

	private LoadNextLevel mNextLevel;
	public LoadNextLevel NextLevel {
		get { return mNextLevel; }
	}

	private int iPlayersAtEnd = 0;

	private PlayerNumber mFirstPlayer = PlayerNumber.Neither;
	private PlayerNumber mSecondPlayer = PlayerNumber.Neither;

	public PlayerNumber FirstPlayer {
		get { return mFirstPlayer; }
	}

	public PlayerNumber SecondPlayer {
		get { return mSecondPlayer; }
	}

	private LevelEndState mEndState;
	public LevelEndState EndState {
		get { return mEndState; }
	}

	/// <summary>
	/// The three lists are read by the same index, so nodeManagers and playerControllers need at
	/// least as many entries as camControllers; each camera's Awake is called here so its camera is
	/// set before the controller is handed to Begin.
	/// </summary>
	void Awake () {
		ControlsManager.Instance.Awake();
		GameManager.Instance.level = this;

		for (int i = 0; i < camControllers.Count; i++) {
			camControllers[i].Awake();
			nodeManagers[i].Begin( this, camControllers[i] );
			playerControllers[i].camController = camControllers[i];
			playerControllers[i].nodeManager = nodeManagers[i];
			playerControllers[i].AllowMovement( true );
		}
	}

	public void OpenDoor( Node node, Node.DoorSide doorSide ) {
		if ( node != null ) {
			GameObject door = node.GetDoor( doorSide );
			IntParameter doorParameter = null;
			int number = -1;

			if ( door != null ) {
				doorParameter = door.GetComponent<IntParameter>();
				number = doorParameter.number;
				node.OpenDoor( door );
			}

			// number stays -1 when the node has no door on that side, so no neighbour is looked
			// up.
			if ( number != -1 ) {
				Node adjacent = nodeManagers[0].GetNode( "Node" + number );
				if ( adjacent != null ) {
					GameObject adjoining = adjacent.GetDoor( adjacent.GetAdjacentDoor( doorSide ) );
					if ( adjoining != null ) {
						adjacent.OpenDoor( adjoining );
					}
				}
			}
		}
	}

	public void CloseDoor( Node node, Node.DoorSide doorSide ) {
		IntParameter doorParameter = null;

		if ( node != null ) {
			GameObject door = node.GetDoor( doorSide );
			if ( door != null ) {
				doorParameter = door.GetComponent<IntParameter>();
				node.CloseDoor( door );
			}
		}
		
		if ( doorParameter != null ) {
			Node adjacent = nodeManagers[0].GetNode( "Node" + doorParameter.number );
			if ( adjacent != null ) {
				GameObject adjoining = adjacent.GetDoor( adjacent.GetAdjacentDoor( doorSide ) );
				if ( adjoining != null ) {
					adjacent.CloseDoor( adjoining );
				}
			}
		}
	}

	/// <summary>
	/// The int overload of Random.Range excludes its maximum, so choice runs 1 to 99: the 50 values
	/// 26 to 75 give WinnerLoses, the other 49 give WinnerWins.
	/// </summary>
	private void ChooseRandomEnd() {
		int choice = Random.Range( 1, 100 );
		if ( choice >= 26 && choice <= 75 ) {
			mEndState = LevelEndState.WinnerLoses;
		} else {
			mEndState = LevelEndState.WinnerWins;
		}
	}

	public void SetNextLevel( LoadNextLevel level, PlayerNumber player ) {
		iPlayersAtEnd++;

		if ( mNextLevel == null ) {
			mNextLevel = level;
		}

		// Only two player slots exist; a third arrival still counts toward iPlayersAtEnd but fills
		// neither slot.
		if ( mFirstPlayer == PlayerNumber.Neither) {
			mFirstPlayer = player;
		} else if ( mSecondPlayer == PlayerNumber.Neither) {
			mSecondPlayer = player;
		}

		if ( iPlayersAtEnd == playerControllers.Count ) {
			ChooseRandomEnd();
			uiController.panelManager.BringIn( "EndScreen" );
		} else {
			uiController.SetPlayerEnd( player );
		}
	}

	public void LoadNextLevel() {
		if ( mNextLevel != null ) {
			mNextLevel.LoadNext();
		}
	}
}
