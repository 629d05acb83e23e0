/*
 * Drives the example's scenes end to end: each test resets the static engine, holds keys for
 * counted frames and checks positions, node names, door child counts, playing clips and the active
 * scene. The frame counts rest on numbers the tests pin down: player 1 starts at z 1 and player 2
 * at z -1, pieces move 0.25 a frame, and boards sit 27 apart in x and 20 apart in -z.
 */
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, through the example's scenes.
public class JobTests
{
	/// <summary>
	/// Board3 is row 1, column 1, hence (27, 0, -20). Each expected door number is the neighbouring
	/// node's index, or -1 where there is none: Node0 has the grid edge above and to its left,
	/// Node2 below and Node1 to its right.
	/// </summary>
	[Fact]
	public void BoardLayoutNamesPlacesAndWiresTheBoards()
	{
		Play.Load("Level1");
		BoardPlacement placement = Play.Find<BoardPlacement>();
		GameObject board3 = placement.boards[1].settings[1].GeneratedBoard;

		Assert.Equal("Board3", board3.name);
		Assert.Equal(new Vector3(27f, 0f, -20f), board3.transform.position);
		Assert.Equal(new[] { "Node0", "Node1", "Node2", "Node3" }, Play.Level.Nodes);
		Node start = Play.GetNode("Node0");
		Assert.Equal(new[] { -1, -1, 2, 1 }, new[] { Node.DoorSide.Top, Node.DoorSide.Left, Node.DoorSide.Bottom, Node.DoorSide.Right }.Select(side => Play.DoorNumber(start, side)));
		Assert.Equal(2, Play.DoorNumber(Play.GetNode("Node3"), Node.DoorSide.Left));
		Assert.Equal(new[] { true, false, false, true }, Play.Level.mNodes.Select(node => node.safeNode));
		Assert.Equal(2, placement.MaxCount);
	}

	/// <summary>
	/// Each player must hold the camera and node manager of its own index; four frames of W then
	/// move player 1 from z 1 to 2.
	/// </summary>
	[Fact]
	public void LevelStartPutsCamerasOverTheStartAndFreesThePlayers()
	{
		Play.Load("Level1");
		LevelController level = Play.Level;
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal("Node0", level.camControllers[i].CurrentNode.name);
			Assert.Equal(new Vector3(0f, 26f, 0f), level.camControllers[i].transform.position);
			Assert.Same(level.camControllers[i], level.playerControllers[i].camController);
			Assert.Same(level.nodeManagers[i], level.playerControllers[i].nodeManager);
		}

		Play.Hold(4, KeyCode.W);
		Assert.Equal(2f, level.playerControllers[0].transform.position.z, 3);
	}

	/// <summary>
	/// Player 1 reads the arrows as well as W A S D, and player 2 reads T F G H; four frames move
	/// player 1 from x 0 to -1 and player 2 from z -1 to 0.
	/// </summary>
	[Fact]
	public void HeldKeysSteerEachPlayerOnItsOwnKeyboard()
	{
		Play.Load("Level1");
		Transform one = Play.Level.playerControllers[0].transform;
		Transform two = Play.Level.playerControllers[1].transform;

		Play.Hold(4, KeyCode.LeftArrow, KeyCode.T);
		Assert.Equal(new Vector3(-1f, 1f, 0f), new Vector3(one.position.x, one.position.z, two.position.z));

		// Opposite keys leave the stick at 0, inside the dead zone.
		Play.Hold(4, KeyCode.A, KeyCode.D, KeyCode.F, KeyCode.H);
		Assert.Equal(-1f, one.position.x, 3);
		Assert.Equal(0f, two.position.x, 3);

		// Return and Escape stay held, and every keyboard profile must report Button0 and Button1
		// pressed; the profile's name is the failure message.
		Engine.Press(KeyCode.Return);
		Engine.Press(KeyCode.Escape);
		foreach (CustomInputDeviceProfile profile in new CustomInputDeviceProfile[] { new Keyboard1Profile(), new Keyboard2Profile(), new Keyboard3Profile(), new Keyboard4Profile() })
		{
			InputDevice device = new InputDevice(profile);
			Assert.True(device.GetControl(InputControlType.Button0).IsPressed && device.GetControl(InputControlType.Button1).IsPressed, profile.Name);
		}
	}

	/// <summary>
	/// After 45 frames the camera is still gliding toward the Node2 row. At 84 frames the piece has
	/// gone from z 1 to -20 and the glide is over; player 2's camera stays on Node0.
	/// </summary>
	[Fact]
	public void CameraGlidesToTheBoardEnteredAndASafeBoardBecomesTheRespawn()
	{
		Play.Load("Level1");
		CameraController cam = Play.Level.camControllers[0];

		Play.Hold(45, KeyCode.S);
		Assert.False(cam.IsDoneMoving());
		Assert.InRange(cam.transform.position.z, -19f, -1f);

		Play.Hold(39, KeyCode.S);
		Assert.True(cam.IsDoneMoving());
		Assert.Equal(new Vector3(0f, 26f, -20f), cam.transform.position);
		Assert.Equal("Node2", cam.CurrentNode.name);
		Assert.Equal("Node0", Play.Level.camControllers[1].CurrentNode.name);

		Play.Hold(100, KeyCode.D);
		Assert.Equal("Node3", cam.CurrentNode.name);
		Assert.Equal("Node3", Play.Level.nodeManagers[0].RespawnNode);
	}

	/// <summary>
	/// 100 frames of D reach x 25, in Node1, which is not a safe node, and the piece sinks below y
	/// 0; once the camera is back, D moves it from x 0 to 1.
	/// </summary>
	[Fact]
	public void DropZoneSinksThePieceAndRespawnsItOnceTheCameraIsBack()
	{
		Play.Load("Level1");
		Transform piece = Play.Level.playerControllers[0].transform;
		CameraController cam = Play.Level.camControllers[0];

		Play.Hold(100, KeyCode.D);
		Assert.Equal("Node1", cam.CurrentNode.name);
		Assert.True(piece.position.y < 0f);

		// Held at the last safe position while the camera glides back.
		Play.Hold(140, KeyCode.D);
		Assert.False(cam.IsDoneMoving());
		Assert.Equal(new Vector3(0f, 0.5f, 1f), piece.position);

		Play.Frames(20);
		Assert.Equal("Node0", cam.CurrentNode.name);
		Play.Hold(4, KeyCode.D);
		Assert.Equal(1f, piece.position.x, 3);
	}

	/// <summary>
	/// Closed counts a door's children, 1 for closed and 0 for open. Crossing Node2's pad opens the
	/// Node2 to Node3 door on both sides, and reaching Node3 at x 25 closes the Node1 to Node3 door
	/// on both.
	/// </summary>
	[Fact]
	public void DoorsCloseOnBothSidesAndThePadOpensThem()
	{
		Play.Load("Level1");
		Assert.Equal(new[] { 1, 1 }, new[] { Play.Closed("Node2", Node.DoorSide.Right), Play.Closed("Node3", Node.DoorSide.Left) });

		Play.Hold(84, KeyCode.S);
		Play.Hold(30, KeyCode.D);
		Assert.Equal(new[] { 0, 0 }, new[] { Play.Closed("Node2", Node.DoorSide.Right), Play.Closed("Node3", Node.DoorSide.Left) });
		Assert.Equal(0, Play.Closed("Node1", Node.DoorSide.Bottom));

		Play.Hold(70, KeyCode.D);
		Assert.Equal(new[] { 1, 1 }, new[] { Play.Closed("Node1", Node.DoorSide.Bottom), Play.Closed("Node3", Node.DoorSide.Top) });
	}

	/// <summary>
	/// ToExit holds 84 frames of one key and 100 of the other. After one arrival only player 1's
	/// end marker shows and its piece stays at z -20; WinnerWins names player 1, the first arrival.
	/// </summary>
	[Fact]
	public void LevelEndNamesTheWinnerThenLoadsTheNextLevelOrTheMenu()
	{
		Play.Load("Level1");
		Play.ToExit(KeyCode.S, KeyCode.D);
		Assert.NotNull(GameObject.Find("Player1End"));
		Assert.Null(GameObject.Find("EndScreen"));
		Play.Hold(4, KeyCode.W);
		Assert.Equal(-20f, Play.Level.playerControllers[0].transform.position.z, 3);

		Play.ToExit(KeyCode.G, KeyCode.H);
		string winner = (Play.Level.EndState == LevelEndState.WinnerWins) ? "Player 1 WINS!" : "Player 2 WINS!";
		Assert.Equal(winner, GameObject.Find("Message").GetComponent<Text>().text);
		Assert.Equal(new[] { "Win" }, Play.Clips());

		// Level2's end screen has no NextButton, so Return does nothing there and only Escape
		// leaves, to the Menu.
		Play.Hold(1, KeyCode.Return);
		Assert.Equal("Level2", Play.Scene);
		Play.ToExit(KeyCode.S, KeyCode.D);
		Play.ToExit(KeyCode.G, KeyCode.H);
		Assert.NotNull(GameObject.Find("EndScreen"));
		Assert.Null(GameObject.Find("NextButton"));
		Play.Hold(1, KeyCode.Return);
		Assert.Equal("Level2", Play.Scene);
		Play.Hold(1, KeyCode.Escape);
		Assert.Equal("Menu", Play.Scene);
	}

	/// <summary>
	/// Lose plays a frame after the game over screen comes in. Return reloads Level1, so the old
	/// LevelController compares equal to null and the music plays again; Escape goes to the Menu.
	/// </summary>
	[Fact]
	public void GameOverPlaysLoseThenRestartsOrReturnsToTheMenu()
	{
		Play.Load("Level1");
		LevelController first = Play.Level;
		Play.Find<PanelManager>().BringIn("GameOverScreen");
		Play.Frames(1);
		Assert.Equal(new[] { "Lose" }, Play.Clips());

		Play.Hold(1, KeyCode.Return);
		Assert.True(first == null);
		Assert.Equal("Level1", Play.Scene);
		Assert.Contains("GameMusic", Play.Clips());

		Play.Find<PanelManager>().BringIn("GameOverScreen");
		Play.Frames(1);
		Play.Hold(1, KeyCode.Escape);
		Assert.Equal("Menu", Play.Scene);
		Assert.Equal(new[] { "GameMusic" }, Play.Clips());
	}

	/// <summary>
	/// The controls panel shows no BackButton; Escape alone takes it back to the main menu.
	/// </summary>
	[Fact]
	public void ControlsAndCreditsGoBackToTheMainMenu()
	{
		Play.Load("Menu");
		PanelManager panels = Play.Find<PanelManager>();

		panels.BringIn("ControlsPanel");
		Play.Frames(1);
		Assert.Null(GameObject.Find("BackButton"));
		Play.Hold(1, KeyCode.Escape);
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Null(GameObject.Find("ControlsPanel"));

		panels.BringIn("CreditsPanel");
		Play.Frames(1);
		Assert.Equal("v1.0", GameObject.Find("Version").GetComponent<Text>().text);
		// With the panel's own Update off, only the back method the menu controller sends is left.
		Play.Find<CreditsPanel>().enabled = false;
		Play.Hold(1, KeyCode.E);
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Null(GameObject.Find("CreditsPanel"));
	}

	/// <summary>
	/// The menu music, GameMusic at 0.7 and looping, is the first playing source, so Skip(1) leaves
	/// the three clips started here, in order. Stop("Win") stops both Win sources, leaving
	/// GameMusic and Lose.
	/// </summary>
	[Fact]
	public void SoundManagerPlaysAndStopsClips()
	{
		Play.Load("Menu");
		AudioSource music = Play.Sources().Single();
		Assert.Equal(("GameMusic", 0.7f, true), (music.clip.name, music.volume, music.loop));

		SoundManager sound = SoundManager.Instance;
		sound.Play("Win");
		sound.PlayWithVolume("Lose", 0.5f, false);
		sound.PlayFX("Win", 0.2f, true);
		Assert.Equal(new[] { (1f, false), (0.5f, false), (0.2f, true) }, Play.Sources().Skip(1).Select(s => (s.volume, s.loop)));

		sound.Stop("Win");
		Assert.Equal(new[] { "GameMusic", "Lose" }, Play.Clips());
		sound.ClearAllSources();
		Assert.Empty(Play.Clips());
	}

	/// <summary>
	/// Over 240 frames the goat image's z angle swings between about -10 and 10; it reads as signed
	/// because eulerAngles returns plain sums. Level1's Next exit turns 1 degree a frame.
	/// </summary>
	[Fact]
	public void GoatRocksAndResetsAndSpinTurns()
	{
		Play.Load("Menu");
		Goat goat = Play.Find<Goat>();
		Transform image = goat.goatImage.rectTransform;
		float[] rolls = Enumerable.Range(0, 240).Select(i => { Engine.Frame(); return image.eulerAngles.z; }).ToArray();
		Assert.InRange(rolls.Min(), -10.5f, -9.5f);
		Assert.InRange(rolls.Max(), 9.5f, 10.5f);
		goat.ResetGoat();
		Assert.Equal(0f, image.eulerAngles.z);

		Play.Load("Level1");
		Transform exit = GameObject.Find("Next").transform;
		float before = exit.localEulerAngles.z;
		Play.Frames(3);
		Assert.Equal(before + 3f, exit.localEulerAngles.z, 3);
	}

	/// <summary>
	/// A second load returns the cached object and adds no entry. The console is restored before
	/// any assert, so a failure cannot leave it redirected. The missing prefab must be reported
	/// without the Error prefix that Debug.LogError adds.
	/// </summary>
	[Fact]
	public void ResourcesLoadOnceAndSingletonsAreFoundOrMadeOnce()
	{
		Engine.Reset();
		Object win = ObjectManager.LoadResource("Sounds/", "Win");
		int cached = ObjectManager.Resource.Count;
		Assert.Same(win, ObjectManager.LoadResource("Sounds/", "Win"));
		Assert.Equal(cached, ObjectManager.Resource.Count);

		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		Object missing = ObjectManager.LoadResource("Prefabs/", "Nothing");
		ObjectManager.ClearResources();
		System.Console.SetOut(console);
		Assert.True(missing == null);
		Assert.Contains("Unable to load resource with the name Nothing", output.ToString());
		Assert.DoesNotContain("Error", output.ToString());
		Assert.Empty(ObjectManager.Resource);
		Assert.True(win != null);
		Assert.True(ObjectManager.LoadResource("Sounds/", "Win") != null);

		// A GameManager on an existing object becomes Instance and renames that object. After a
		// reset, Instance makes _GameManager once, and it still gives a live object after that
		// object is destroyed.
		GameObject existing = new GameObject("Manager");
		GameManager manager = existing.AddComponent<GameManager>();
		Assert.Same(manager, GameManager.Instance);
		Assert.Equal("_GameManager", existing.name);
		Engine.Reset();
		GameManager made = GameManager.Instance;
		Assert.Same(made, GameManager.Instance);
		Assert.Same(made.gameObject, GameObject.Find("_GameManager"));
		Object.Destroy(made.gameObject);
		Assert.True(GameManager.Instance != null);
	}
}
