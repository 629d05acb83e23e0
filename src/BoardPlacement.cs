/*
 * Lays out a grid of board prefabs from per-row settings, wires each board's node and doors into
 * the LevelController lists, and tracks which single cell is the player start. Generate first
 * calls Clear, which destroys non-kept boards and parks their "BoardObjects" children, then
 * creates a board for each non-None cell, re-parents the parked objects by matching board names,
 * and finally links neighbouring doors through SetDoors. Board numbering comes from BoardIndex,
 * which counts non-None cells in row-major order, so names, controller list positions and door
 * numbers all share one index. UpdateSetStart is called per cell to keep one start flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoardPlacement : MonoBehaviour {

	public enum BoardID
	{
		None,
		Board1_Top,
		Board1_Bottom,
		Board1_Left,
		Board1_Right,
		Board2_TopBottom,
		Board2_TopLeft,
		Board2_TopRight,
		Board2_BottomLeft,
		Board2_BottomRight,
		Board2_LeftRight,
		Board3_Top,
		Board3_Bottom,
		Board3_Left,
		Board3_Right,
		Board4
	}

	public enum FloorType
	{
		Default,
		Floor_TopBottom,
		Floor_LeftRight,
		Floor_TopLeft,
		Floor_TopRight,
		Floor_BottomLeft,
		Floor_BottomRight,
		Floor_Cross,
		Floor_ZeroDash,
		Floor_ZeroDashVert,
		Floor_Corners,
		Floor_CornersInvert,
		Floor_Path_2,
		Floor_Path_S,
		Floor_U_Top,
		Floor_U_Bottom,
		Floor_U_Left,
		Floor_U_Right
	}

	[System.Serializable]
	public class Boards
	{
		public List<BoardSettings> settings = new List<BoardSettings>();
		public bool foldout = true;

		public Boards(int amount)
		{
			for(int i = 0; i < amount; i++)
			{
				settings.Add(new BoardSettings());
			}
		}
	}

	[System.Serializable]
	public class BoardSettings
	{
		/// <summary>
		/// Only one cell should hold this flag; UpdateSetStart clears an earlier start cell when
		/// another one is set.
		/// </summary>
		public bool setAsStart = false;
		public bool setAsSafe = false;
		/// <summary>
		/// A kept board survives Clear, but Generate still counts it, so the boards after it keep
		/// their numbers.
		/// </summary>
		public bool keep = false;
		public BoardID boardType = BoardID.None;
		public FloorType floor = FloorType.Default;
		public GameObject GeneratedBoard = null;
	}

	public LevelController levelController = null;
	public Transform parentObject = null;
	/// <summary>
	/// Spacing per column (x) and per row (y, applied along negative z); with the default, row 1
	/// column 2 is placed at (54, 0, -20).
	/// </summary>
	public Vector2 offset = new Vector2(27f, 20f);
	public List<Boards> boards = new List<Boards>();
	/// <summary>
	/// Holds the BoardObjects holders that Clear detaches, until Generate moves their children back
	/// and destroys them.
	/// </summary>
	public List<Transform> boardObjects = new List<Transform>();

	private bool bSetStart = false;
	/// <summary>
	/// Row in x and column in y of the recorded start cell; (-1, -1) means none is recorded yet.
	/// </summary>
	private Vector2 setToStart = new Vector2(-1f, -1f);

	/// <summary>
	/// Length of the longest row, or 0 with no rows; the row lengths are sorted ascending and the
	/// last entry is taken.
	/// </summary>
	public int MaxCount
	{
		get
		{
			if(boards.Count == 0)
				return 0;

			List<int> perRow = new List<int>();

			for(int i = 0; i < boards.Count; i++)
			{
				perRow.Add(boards[i].settings.Count);
			}

			perRow.Sort();

			int maxCount = perRow[perRow.Count-1];
			perRow.Clear();

			return maxCount;
		}
	}

	/// <summary>
	/// Only reports a warning when several cells are flagged as start; it changes no flags.
	/// </summary>
	void Start()
	{
		int setStartCount = 0;
		for(int i = 0; i < boards.Count; i++)
		{
			for(int j = 0; j < boards[i].settings.Count; j++)
			{
				if(boards[i].settings[j].setAsStart)
				{
					setStartCount++;
				}
			}
		}
		if(setStartCount > 1)
		{
			Debug.LogWarning("BoardPlacement: more than one board has 'Set As Start' set to true. Things might not be set properly.");
		}
	}

	/// <summary>
	/// If a different cell from the recorded one is now flagged, NewSetStart unflags the old cell
	/// and the new one is recorded below. Unflagging the recorded cell itself only resets
	/// bSetStart.
	/// </summary>
	public void UpdateSetStart(int row, int column)
	{
		if(setToStart.x != -1 && setToStart.y != -1)
		{
			if(row == (int)setToStart.x && column == (int)setToStart.y && !boards[row].settings[column].setAsStart)
			{
				bSetStart = false;
			}
			if(row == (int)setToStart.x && column != (int)setToStart.y && boards[row].settings[column].setAsStart)
			{
				NewSetStart();
			}
			else if(row != (int)setToStart.x && column == (int)setToStart.y && boards[row].settings[column].setAsStart)
			{
				NewSetStart();
			}
			else if(row != (int)setToStart.x && column != (int)setToStart.y && boards[row].settings[column].setAsStart)
			{
				NewSetStart();
			}
		}
		// A start is already recorded and has not changed, so nothing is moved.
		if(bSetStart)
		{
			return;
		}
		if(boards[row].settings[column].setAsStart)
		{
			bSetStart = true;
			setToStart.x = row;
			setToStart.y = column;

			int boardIndex = BoardIndex(row, column);

			if(levelController != null)
			{
				// Matches the "Node"+index name that Generate gives this cell's node.
				levelController.startingNode = "Node"+boardIndex;
			}

			if(levelController != null && boards[row].settings[column].GeneratedBoard != null)
			{
				Vector3 boardPos = boards[row].settings[column].GeneratedBoard.transform.localPosition;

				for(int i = 0; i < levelController.playerControllers.Count; i++)
				{
					// Players are spread one unit either side of the board centre on z: even
					// indices at z+1, odd indices at z-1, all at height 0.5. camControllers is
					// read at the same index, so it needs an entry for each player controller.
					levelController.playerControllers[i].gameObject.transform.localPosition = new Vector3(boardPos.x, 0.5f, i % 2 == 0 ? boardPos.z + 1f : boardPos.z - 1f);
					levelController.camControllers[i].MoveImmediately(boardPos);
				}
			}
		}
	}

	private void NewSetStart()
	{
		int _row = (int)setToStart.x;
		int _col = (int)setToStart.y;
		boards[_row].settings[_col].setAsStart = false;
		bSetStart = false;
	}

	/// <summary>
	/// Counts the non-None cells that come before the target in row-major order. For rows [Board,
	/// None, Board] and [Board], cell (1,0) gives 2. A None cell or a cell outside the grid is
	/// never matched, so the result is the total number of non-None cells.
	/// </summary>
	private int BoardIndex(int row, int column)
	{
		int num = 0;

		bool found = false;
		for(int i = 0; i < boards.Count; i++)
		{
			if(found)
				break;

			for(int j = 0; j < boards[i].settings.Count; j++)
			{
				if(boards[i].settings[j].boardType != BoardID.None)
				{
					if(i == row && j == column)
					{
						found = true;
						break;
					}
					num++;
				}
			}
		}

		return num;
	}

	public void Generate()
	{
		Clear();

		float x = offset.x;
		float z = offset.y;

		string prefabPath = "Prefabs/Boards/";
		string floorPath = "Prefabs/Floors/";

		// Runs over every non-None cell, kept or new, so that it matches BoardIndex for the same
		// cell.
		int countNum = 0;

		for(int i = 0; i < boards.Count; i++)
		{
			z = offset.y * i;
			for(int j = 0; j < boards[i].settings.Count; j++)
			{
				x = offset.x * j;

				if(boards[i].settings[j].boardType != BoardID.None)
				{
					if(boards[i].settings[j].GeneratedBoard == null)
					{
						// The enum value's name is used as the resource name under the boards
						// folder.
						Object boardPrefab = ObjectManager.LoadResource(prefabPath, (boards[i].settings[j].boardType).ToString());
						GameObject newBoard = Instantiate(boardPrefab) as GameObject;

						if(parentObject == null)
							newBoard.transform.parent = this.transform;
						else
							newBoard.transform.parent = parentObject;

						newBoard.transform.localPosition = new Vector3(x, 0f, -z);
						newBoard.name = "Board"+countNum;

						Node node = newBoard.GetComponentInChildren<Node>();
						if(node != null)
						{
							node.name = "Node"+countNum;
							node.safeNode = boards[i].settings[j].setAsSafe;

							// Kept boards are still listed, so a new node goes in at its own
							// index and the lists keep following the names.
							if(levelController != null)
							{
								levelController.Nodes.Insert(countNum, node.name);
								levelController.mNodes.Insert(countNum, node);
							}

							Transform boardDoor = node.transform.Find("boardDoor");
							if(boardDoor != null)
							{
								IntParameter intP = boardDoor.GetComponent<IntParameter>();
								// The board's own door carries its own index.
								intP.number = countNum;
							}
						}

						Board board = newBoard.GetComponent<Board>();
						if(board != null)
						{
							if(levelController != null)
							{
								levelController.mBoards.Insert(countNum, board);
							}

							if(boards[i].settings[j].floor != FloorType.Default)
							{
								// A non-default floor replaces the prefab's floor with one loaded
								// by the FloorType name, lowered 0.2 under the board.
								DestroyImmediate(board.floor);
								Object floorPrefab = ObjectManager.LoadResource(floorPath, (boards[i].settings[j].floor).ToString());
								GameObject newFloor = Instantiate(floorPrefab) as GameObject;
								newFloor.transform.parent = newBoard.transform;
								newFloor.transform.localPosition = new Vector3(0f, -0.2f, 0f);
								newFloor.name = "Floor";
								board.floor = newFloor;
							}
						}

						boards[i].settings[j].GeneratedBoard = newBoard;

						// A holder detached by Clear was renamed to its old board's name, so a
						// match here means the same cell index. Its children are moved into the
						// new board's BoardObjects.
						for(int c = 0; c < boardObjects.Count; c++)
						{
							if(boardObjects[c] != null)
							{
								if(boardObjects[c].name == newBoard.name)
								{
									List<Transform> _transforms = new List<Transform>();
									for(int d = 0; d < boardObjects[c].childCount; d++)
									{
										_transforms.Add(boardObjects[c].GetChild(d));
									}
									Transform boardObjects_transform = newBoard.transform.Find("BoardObjects");
									for(int d = 0; d < _transforms.Count; d++)
									{
										_transforms[d].parent = boardObjects_transform;
									}
									_transforms.Clear();
								}
							}
						}
					}

					countNum++;
				}
			}
		}

		// Doors are linked only after the whole grid exists, because each door needs its
		// neighbour's board.
		SetDoors();

		// The children have already been moved back, so the emptied holders are destroyed.
		for(int i = 0; i < boardObjects.Count; i++)
		{
			if(boardObjects[i] != null)
				DestroyImmediate(boardObjects[i].gameObject);
		}
		boardObjects.Clear();
	}

	private void SetDoors()
	{
		if(levelController == null)
		{
			Debug.LogWarning("Can't automatically set the doors because levelController is null!");
			return;
		}

		for(int i = 0; i < boards.Count; i++)
		{
			for(int j = 0; j < boards[i].settings.Count; j++)
			{
				if(boards[i].settings[j].GeneratedBoard != null)
				{
					Node node = boards[i].settings[j].GeneratedBoard.GetComponentInChildren<Node>();
					if(node != null)
					{
						Door(i, j, node, Node.DoorSide.Top);
						Door(i, j, node, Node.DoorSide.Bottom);
						Door(i, j, node, Node.DoorSide.Left);
						Door(i, j, node, Node.DoorSide.Right);
					}
				}
			}
		}
	}

	/// <summary>
	/// The door on the given side points at the neighbouring cell: row - 1 for Top, row + 1 for
	/// Bottom, col - 1 for Left, col + 1 for Right. The neighbour's facing door, found through
	/// GetAdjacentDoor, gets this board's index. Each shared edge is written from both boards with
	/// the same numbers.
	/// </summary>
	private void Door(int row, int col, Node node, Node.DoorSide doorSide)
	{
		GameObject door = node.GetDoor(doorSide);
		if(door != null)
		{
			int bRow = row;
			int bCol = col;
			if(doorSide == Node.DoorSide.Top)
			{
				bRow--;
			}
			else if(doorSide == Node.DoorSide.Bottom)
			{
				bRow++;
			}
			else if(doorSide == Node.DoorSide.Left)
			{
				bCol--;
			}
			else if(doorSide == Node.DoorSide.Right)
			{
				bCol++;
			}

			int sideBoardIndex = BoardIndex(bRow, bCol);
			// An index that is not below the board count means there is no board on that side, and
			// the door is left unchanged.
			if(sideBoardIndex < levelController.mBoards.Count)
			{
				IntParameter intP = door.GetComponent<IntParameter>();
				intP.number = sideBoardIndex;

				Node sideNode = boards[bRow].settings[bCol].GeneratedBoard.GetComponentInChildren<Node>();
				if(sideNode != null)
				{
					GameObject sideDoor = sideNode.GetDoor(sideNode.GetAdjacentDoor(doorSide));
					if(sideDoor != null)
					{
						IntParameter sideIntP = sideDoor.GetComponent<IntParameter>();
						sideIntP.number = BoardIndex(row, col);
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys every board that is not kept and drops the destroyed entries from the controller
	/// lists.
	/// </summary>
	public void Clear()
	{
		for(int i = 0; i < boards.Count; i++)
		{
			for(int j = 0; j < boards[i].settings.Count; j++)
			{
				if(boards[i].settings[j].GeneratedBoard != null && !boards[i].settings[j].keep)
				{
					// Board objects of a board about to be destroyed are moved out and renamed to
					// their board's name so Generate can put them back.
					Transform boardObjects_trans = boards[i].settings[j].GeneratedBoard.transform.Find("BoardObjects");
					if(boardObjects_trans != null && boardObjects_trans.childCount > 0)
					{
						boardObjects_trans.gameObject.name = boards[i].settings[j].GeneratedBoard.name;
						boardObjects_trans.parent = parentObject;
						boardObjects.Add(boardObjects_trans);
					}
				}

				if(!boards[i].settings[j].keep)
				{
					DestroyImmediate(boards[i].settings[j].GeneratedBoard);
				}
			}
		}

		if(levelController != null)
		{
			// Runs backwards so that RemoveAt does not shift entries that have not been checked
			// yet.
			for(int i = levelController.mBoards.Count - 1; i >= 0; i--)
			{
				if(levelController.mBoards[i] == null)
				{
					levelController.mBoards.RemoveAt(i);
				}
				if(levelController.mNodes[i] == null)
				{
					levelController.mNodes.RemoveAt(i);
					levelController.Nodes.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// Destroys every generated board, kept ones too, and empties all three controller lists. The
	/// GeneratedBoard references are left in place, but Unity's null check treats destroyed objects
	/// as null, so a later Generate builds them again.
	/// </summary>
	public void DeleteAll()
	{
		for(int i = 0; i < boards.Count; i++)
		{
			for(int j = 0; j < boards[i].settings.Count; j++)
			{
				DestroyImmediate(boards[i].settings[j].GeneratedBoard);
			}
		}

		if(levelController != null)
		{
			levelController.Nodes.Clear();
			levelController.mNodes.Clear();
			levelController.mBoards.Clear();
		}
	}
}
