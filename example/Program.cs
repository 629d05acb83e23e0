// The host's part: builds the scenes as the Unity project holds them, loads the menu and runs
// frames from typed commands, printing a status line after each (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	private static List<GameObject> sUI = new List<GameObject>();

	public static void AddScenes()
	{
		Engine.AddScene(GMBase.MENU, BuildMenu);
		Engine.AddScene("Level1", () => BuildLevel("Level2"));
		Engine.AddScene("Level2", () => BuildLevel(GMBase.MENU));
	}

	public static void Main()
	{
		AddScenes();
		SceneManager.LoadScene(GMBase.MENU);
		Console.WriteLine(Status());

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
			{
				Run(words);
				Console.WriteLine(Status());
			}
		}
	}

	//
	// COMMANDS
	//

	private static void Run(string[] words)
	{
		if (words.Length == 2 && words[0] == "click")
		{
			// What an on-screen button wired in the scene does.
			((PanelManager)Object.FindObjectOfType(typeof(PanelManager))).BringIn(words[1]);
			return;
		}
		if (words.Length == 2 && words[0] == "load")
		{
			// The menu's play button.
			GameManager.Instance.LoadAndDelete(words[1], GameManager.Instance.CurrentScene);
			return;
		}

		int frames;
		int keyCount = words.Length;
		if (int.TryParse(words[keyCount - 1], out frames))
			keyCount--;
		else
			frames = 1;

		List<KeyCode> keys = new List<KeyCode>();
		for (int i = 0; i < keyCount; i++)
		{
			KeyCode key;
			if (!Enum.TryParse(words[i], true, out key))
			{
				Console.WriteLine("Unknown key or command: " + words[i]);
				return;
			}
			keys.Add(key);
		}

		keys.ForEach(Engine.Press);
		for (int i = 0; i < frames; i++)
			Engine.Frame();
		keys.ForEach(Engine.Release);
	}

	// The active scene; active UI objects and their texts; each player's x, z and camera node;
	// the clips playing.
	private static string Status()
	{
		List<string> parts = new List<string> { "scene " + SceneManager.GetActiveScene().name };

		sUI.RemoveAll(ui => ui == null);
		List<string> shown = new List<string>();
		foreach (GameObject ui in sUI.Where(ObjectManager.Active))
		{
			Text text = ui.GetComponent<Text>();
			shown.Add((text != null) ? ui.name + " \"" + text.text + "\"" : ui.name);
		}
		if (shown.Count > 0)
			parts.Add("ui " + string.Join(" ", shown));

		LevelController level = (LevelController)Object.FindObjectOfType(typeof(LevelController));
		if (level != null)
		{
			foreach (PlayerController player in level.playerControllers)
			{
				Vector3 at = player.transform.position;
				parts.Add(FormattableString.Invariant($"{player.name} ({at.x:0.##}, {at.z:0.##}) {player.camController.CurrentNode.name}"));
			}
		}

		SoundManager sound = (SoundManager)Object.FindObjectOfType(typeof(SoundManager));
		if (sound != null)
			parts.Add("clips " + string.Join(" ", sound.gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name)));

		return string.Join("; ", parts);
	}

	//
	// SCENES
	//

	private static void BuildMenu()
	{
		GameObject menu = new GameObject("Menu");
		MenuController controller = menu.AddComponent<MenuController>();
		PanelManager panels = controller.panelManager = menu.AddComponent<PanelManager>();

		Goat goat = UI(Panel(panels, "MainMenu"), "Goat").AddComponent<Goat>();
		goat.goatImage = goat.gameObject.AddComponent<Image>();

		ControlsPanel controls = Panel(panels, "ControlsPanel").AddComponent<ControlsPanel>();
		controls.backButton = UI(controls.gameObject, "BackButton");

		CreditsPanel credits = Panel(panels, "CreditsPanel").AddComponent<CreditsPanel>();
		credits.version = UI(credits.gameObject, "Version").AddComponent<Text>();
		credits.backButton = UI(credits.gameObject, "BackButton");
		panels.BringIn("MainMenu");

		PlaySound music = new GameObject("Music").AddComponent<PlaySound>();
		music.clip = "GameMusic";
		music.volume = 0.7f;
		music.loop = true;
	}

	// A 2 x 2 level: Node0 (the start) and Node3 are safe, Node1 holds a drop zone, Node2 a door
	// closed at start and the pad that opens it, Node3 the exit.
	private static void BuildLevel(string nextLevel)
	{
		LevelController level = new GameObject("LevelController").AddComponent<LevelController>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject cam = new GameObject("Camera" + i);
			cam.AddComponent<Camera>();
			cam.transform.localPosition = new Vector3(0f, 26f, 0f);
			level.camControllers.Add(cam.AddComponent<CameraController>());
			level.nodeManagers.Add(new GameObject("NodeManager" + i).AddComponent<NodeManager>());

			GameObject piece = new GameObject("Player" + i);
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<BoxCollider>();
			PlayerController player = piece.AddComponent<PlayerController>();
			player.number = (i == 1) ? PlayerNumber.Player1 : PlayerNumber.Player2;
			level.playerControllers.Add(player);
		}

		GameObject ui = new GameObject("UI");
		LevelUIController uiController = level.uiController = ui.AddComponent<LevelUIController>();
		PanelManager panels = uiController.panelManager = ui.AddComponent<PanelManager>();
		EndScreen endScreen = Panel(panels, "EndScreen").AddComponent<EndScreen>();
		endScreen.messageText = UI(endScreen.gameObject, "Message").AddComponent<Text>();
		endScreen.nextButton = UI(endScreen.gameObject, "NextButton").AddComponent<BetterButton>();
		Panel(panels, "GameOverScreen").AddComponent<GameOverScreen>();
		panels.BringIn(string.Empty);
		uiController.player1End = UI(ui, "Player1End");
		uiController.player2End = UI(ui, "Player2End");
		uiController.player1End.SetActive(false);
		uiController.player2End.SetActive(false);

		BoardPlacement placement = new GameObject("Boards").AddComponent<BoardPlacement>();
		placement.levelController = level;
		BoardPlacement.BoardID[] types = {
			BoardPlacement.BoardID.Board2_BottomRight, BoardPlacement.BoardID.Board2_BottomLeft,
			BoardPlacement.BoardID.Board2_TopRight, BoardPlacement.BoardID.Board2_TopLeft
		};
		for (int row = 0; row < 2; row++)
		{
			placement.boards.Add(new BoardPlacement.Boards(2));
			for (int column = 0; column < 2; column++)
				placement.boards[row].settings[column].boardType = types[row * 2 + column];
		}
		placement.boards[0].settings[0].setAsStart = true;
		placement.boards[0].settings[0].setAsSafe = true;
		placement.boards[1].settings[1].setAsSafe = true;
		placement.Generate();
		placement.UpdateSetStart(0, 0);

		Trigger(placement, 0, 1, "Drop", Vector3.zero, new Vector3(6f, 2f, 6f));

		CloseDoor closer = new GameObject("DoorCloser").AddComponent<CloseDoor>();
		closer.level = level;
		closer.node = "Node2";
		closer.doorSide = Node.DoorSide.Right;

		// Placed on player 1's way across, just clear of player 2's.
		UnlockDoor unlock = Trigger(placement, 1, 0, "Unlock", new Vector3(7f, 0f, 1.5f), new Vector3(2f, 2f, 3f)).AddComponent<UnlockDoor>();
		unlock.node = "Node2";
		unlock.doorSide = Node.DoorSide.Right;

		GameObject exit = Trigger(placement, 1, 1, "Next", Vector3.zero, new Vector3(4f, 2f, 6f));
		exit.AddComponent<LoadNextLevel>().levelToLoad = nextLevel;
		CloseDoor exitCloser = exit.AddComponent<CloseDoor>();
		exitCloser.level = level;
		exitCloser.node = "Node1";
		exitCloser.doorSide = Node.DoorSide.Bottom;
		exitCloser.startAutomatically = false;
		exit.AddComponent<Spin>();
	}

	private static GameObject Panel(PanelManager panels, string name)
	{
		GameObject panel = UI(panels.gameObject, name);
		panels.panels.Add(panel);
		return panel;
	}

	private static GameObject UI(GameObject parent, string name)
	{
		GameObject ui = new GameObject(name);
		ui.transform.parent = parent.transform;
		sUI.Add(ui);
		return ui;
	}

	// A trigger zone among a generated board's objects.
	private static GameObject Trigger(BoardPlacement placement, int row, int column, string tag, Vector3 position, Vector3 size)
	{
		GameObject zone = new GameObject(tag);
		zone.tag = tag;
		zone.transform.parent = placement.boards[row].settings[column].GeneratedBoard.transform.Find("BoardObjects");
		zone.transform.localPosition = position;
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return zone;
	}
}
