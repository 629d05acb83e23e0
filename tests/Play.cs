using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as the host does: load, hold keys, run frames.
static class Play
{
	public static void Load(string scene)
	{
		Engine.Reset();
		Program.AddScenes();
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static void Hold(int frames, params KeyCode[] keys)
	{
		keys.ToList().ForEach(Engine.Press);
		Frames(frames);
		keys.ToList().ForEach(Engine.Release);
	}

	// Player 1 goes down over Node2's pad and right to the exit; then player 2 alike.
	public static void ToExit(params KeyCode[] keys)
	{
		Hold(84, keys[0]);
		Hold(100, keys[1]);
	}

	public static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }
	public static LevelController Level { get { return Find<LevelController>(); } }
	public static string Scene { get { return SceneManager.GetActiveScene().name; } }
	public static Node GetNode(string name) { return Level.nodeManagers[0].GetNode(name); }
	public static int DoorNumber(Node node, Node.DoorSide side) { return node.GetDoor(side).GetComponent<IntParameter>().number; }
	public static int Closed(string node, Node.DoorSide side) { return GetNode(node).GetDoor(side).transform.childCount; }

	public static List<AudioSource> Sources()
	{
		return Find<SoundManager>().gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying).ToList();
	}

	public static List<string> Clips() { return Sources().Select(s => s.clip.name).ToList(); }
}
