/*
 * Checks the rules the scene tests rest on: how BoardPlacement turns rows of settings into nodes,
 * doors and floors, how start flags, kept boards, Clear and DeleteAll interact, and the camera
 * path, respawn choice, door edge cases, node lists and end messages. Every test but the first
 * loads Level1; the first builds a level by hand.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths the jobs rest on.
public class RuleTests
{
	/// <summary>
	/// Row 0 has two cells and row 1 has one, but only two nodes come out, so the second cell of
	/// row 0 makes none. Node0's right door is therefore -1, its top is -1 at the grid edge and its
	/// bottom leads to Node1; Node1's right is -1 past its one-cell row.
	/// </summary>
	[Fact]
	public void DoorsSkipNoneCellsAndTheGridEdgeFloorsSwapAndBoardObjectsCarryOver()
	{
		Engine.Reset();
		LevelController level = new GameObject("Level").AddComponent<LevelController>();
		BoardPlacement placement = new GameObject("Boards").AddComponent<BoardPlacement>();
		placement.levelController = level;
		placement.boards.Add(new BoardPlacement.Boards(2));
		placement.boards.Add(new BoardPlacement.Boards(1));
		placement.boards[0].settings[0].boardType = BoardPlacement.BoardID.Board1_Bottom;
		placement.boards[1].settings[0].boardType = BoardPlacement.BoardID.Board1_Top;
		placement.boards[1].settings[0].floor = BoardPlacement.FloorType.Floor_Cross;
		placement.Generate();

		Node top = level.mNodes[0];
		Node bottom = level.mNodes[1];
		Assert.Equal(new[] { "Node0", "Node1" }, level.Nodes);
		Assert.Equal(new[] { -1, -1, 1 }, new[] { Node.DoorSide.Right, Node.DoorSide.Top, Node.DoorSide.Bottom }.Select(side => Play.DoorNumber(top, side)));
		Assert.Equal(new[] { 0, -1 }, new[] { Node.DoorSide.Top, Node.DoorSide.Right }.Select(side => Play.DoorNumber(bottom, side)));
		// The Floor_Cross board gets a new Floor child set 0.2 lower, while the default floor
		// stays at y 0.
		Board swapped = level.mBoards[1];
		Assert.Same(swapped.floor.transform, swapped.transform.Find("Floor"));
		Assert.Equal(-0.2f, swapped.floor.transform.localPosition.y);
		Assert.Equal(0f, level.mBoards[0].floor.transform.localPosition.y);

		// After a second Generate the pad sits under the new board's BoardObjects, and the node
		// count stays at 2 instead of doubling.
		GameObject pad = new GameObject("Pad");
		pad.transform.parent = placement.boards[0].settings[0].GeneratedBoard.transform.Find("BoardObjects");
		placement.Generate();
		Assert.Same(placement.boards[0].settings[0].GeneratedBoard.transform.Find("BoardObjects"), pad.transform.parent);
		Assert.Equal(2, level.mNodes.Count);
	}

	[Fact]
	public void OneStartStaysClearKeepsKeptBoardsAndDeleteAllRemovesAll()
	{
		Play.Load("Level1");
		BoardPlacement placement = Play.Find<BoardPlacement>();
		LevelController level = Play.Level;

		// Only one start flag is kept at a time. Node3 becomes the start, and player 2 is placed
		// at Node3's (27, 0, -20) plus its start offset (0, 0.5, -1); the flags stay single even
		// with no level controller linked.
		placement.boards[1].settings[1].setAsStart = true;
		placement.UpdateSetStart(1, 1);
		Assert.False(placement.boards[0].settings[0].setAsStart);
		Assert.Equal("Node3", level.startingNode);
		Assert.Equal(new Vector3(27f, 0.5f, -21f), level.playerControllers[1].transform.position);
		placement.levelController = null;
		placement.boards[0].settings[0].setAsStart = true;
		placement.UpdateSetStart(0, 0);
		Assert.False(placement.boards[1].settings[1].setAsStart);
		placement.levelController = level;

		// Clear destroys every board but the kept one, Node1, and Generate reuses it with the
		// piece still under it. kept != null rests on destroyed objects comparing equal to null.
		GameObject kept = placement.boards[0].settings[1].GeneratedBoard;
		Transform piece = new GameObject("Piece").transform;
		piece.parent = kept.transform.Find("BoardObjects");
		placement.boards[0].settings[1].keep = true;
		placement.Clear();
		Assert.True(kept != null);
		Assert.True(placement.boards[0].settings[0].GeneratedBoard == null);
		Assert.Equal(new[] { "Node1" }, level.Nodes);
		Assert.Single(level.mBoards);
		placement.Generate();
		Assert.Same(kept.transform, piece.parent.parent);
		Assert.Equal(new[] { "Node0", "Node1", "Node2", "Node3" }, level.Nodes);
		Assert.Equal(level.Nodes, level.mNodes.Select(node => node.name));

		// DeleteAll ignores keep and empties all three level lists.
		placement.DeleteAll();
		Assert.True(kept == null);
		Assert.Empty(level.Nodes);
		Assert.Empty(level.mNodes);
		Assert.Empty(level.mBoards);
	}

	[Fact]
	public void CameraGlidesDiagonallyVerticalLegFirst()
	{
		Play.Load("Level1");
		CameraController cam = Play.Level.camControllers[0];
		// Reads Engine's private sCoroutines by reflection, so renaming that field breaks this
		// test. The vertical leg runs first: 21 frames reach (0, 26, -20) with one more coroutine
		// running. Then the camera moves about a unit a frame, reaching x 10 after 10 frames and
		// 27 within 20 more.
		System.Collections.ICollection routines = (System.Collections.ICollection)typeof(Engine)
			.GetField("sCoroutines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		int before = routines.Count;
		Play.Level.nodeManagers[0].MoveToAppropriateNode("Node3");

		Play.Frames(21);
		Assert.Equal(new Vector3(0f, 26f, -20f), cam.transform.position);
		Assert.Equal(before + 1, routines.Count);
		Play.Frames(10);
		Assert.Equal(new Vector3(10f, 26f, -20f), cam.transform.position);
		Play.Frames(20);
		Assert.True(cam.IsDoneMoving());
		Assert.Equal(new Vector3(27f, 26f, -20f), cam.transform.position);
		Assert.Equal("Node3", cam.CurrentNode.name);
	}

	[Fact]
	public void RespawnIsTheLastSafeBoardCrossedOrElseTheStart()
	{
		Play.Load("Level1");
		LevelController level = Play.Level;
		Transform one = level.playerControllers[0].transform;
		Transform two = level.playerControllers[1].transform;
		Play.Hold(84, KeyCode.S);
		Play.Hold(56, KeyCode.D);

		// Player 1 has crossed into Node3, player 2 no board; both are set down in the drop zone.
		one.position = new Vector3(27f, 0.5f, 1f);
		two.position = new Vector3(27f, 0.5f, -1f);
		// After 130 frames each player respawns at its respawn node plus its start offset. Player
		// 1 lands at Node3's (27, 0, -20) plus (0, 0.5, 1); player 2 crossed no safe board, so it
		// returns to its start on Node0.
		Play.Frames(130);
		Assert.Equal(new[] { "Node3", "Node0" }, level.nodeManagers.Select(manager => manager.RespawnNode));
		Assert.Equal(new Vector3(27f, 0.5f, -19f), one.position);
		Assert.Equal(new Vector3(0f, 0.5f, -1f), two.position);
	}

	[Fact]
	public void DoorsCloseOnlyWhereThereIsASideAndNodesComeFromTheList()
	{
		Play.Load("Level1");
		LevelController level = Play.Level;
		int closed = level.mNodes.Sum(node => node.doors.Sum(door => door.transform.childCount));

		// Side None and a null node change nothing. Closing Node0's top, the grid edge, adds one
		// closed door in all, not one on each side.
		level.CloseDoor(Play.GetNode("Node0"), Node.DoorSide.None);
		level.CloseDoor(null, Node.DoorSide.Right);
		level.CloseDoor(Play.GetNode("Node0"), Node.DoorSide.Top);
		Assert.Equal(closed + 1, level.mNodes.Sum(node => node.doors.Sum(door => door.transform.childCount)));
		level.OpenDoor(Play.GetNode("Node0"), Node.DoorSide.Top);
		Play.Frames(1);
		Assert.Equal(0, Play.Closed("Node0", Node.DoorSide.Top));

		// Both components are set the same way and must give the same node name for each
		// nodesIndex after UpdateNode.
		CloseDoor closer = Play.Find<CloseDoor>();
		UnlockDoor unlock = Play.Find<UnlockDoor>();
		closer.nodes.Add("Node1");
		unlock.nodes.Add("Node1");
		closer.nodesIndex = unlock.nodesIndex = 1;
		closer.UpdateNode();
		unlock.UpdateNode();
		Assert.Equal(new[] { "Node2", "Node2" }, new[] { closer.node, unlock.node });
		closer.nodesIndex = unlock.nodesIndex = 0;
		closer.UpdateNode();
		unlock.UpdateNode();
		Assert.Equal(new[] { "Node1", "Node1" }, new[] { closer.node, unlock.node });
	}

	[Fact]
	public void EndScreenNamesTheFirstOrSecondArrivalByTheEndState()
	{
		// EndState varies between loads, so Level1 is reloaded up to 40 times until both values
		// are seen. With player 2 arriving first, one arrival shows no end screen, and WinnerWins
		// names player 2.
		HashSet<LevelEndState> seen = new HashSet<LevelEndState>();
		for (int i = 0; i < 40 && seen.Count < 2; i++)
		{
			Play.Load("Level1");
			LoadNextLevel exit = Play.Find<LoadNextLevel>();
			Play.Level.SetNextLevel(exit, PlayerNumber.Player2);
			Assert.Null(GameObject.Find("EndScreen"));
			Play.Level.SetNextLevel(exit, PlayerNumber.Player1);
			Play.Frames(1);
			string winner = (Play.Level.EndState == LevelEndState.WinnerWins) ? "Player 2 WINS!" : "Player 1 WINS!";
			Assert.Equal(winner, GameObject.Find("Message").GetComponent<Text>().text);
			seen.Add(Play.Level.EndState);
		}
		Assert.Equal(2, seen.Count);

		// An exit that names no level loads nothing.
		Play.Find<LoadNextLevel>().levelToLoad = string.Empty;
		Play.Hold(1, KeyCode.Return);
		Assert.Equal("Level1", Play.Scene);
	}
}
