using UnityEngine;
using UnityEngine.SceneManagement;

public class GMBase : Singleton<GameManager>
{
	public const string MENU = "Menu";

	public string CurrentScene
	{
		get
		{
			return SceneManager.GetActiveScene().name;
		}
	}

	//
	// UNITY EVENTS
	//

	void Awake()
	{
		// The manager outlives the scenes it loads.
		DontDestroyOnLoad(gameObject);
	}

	//
	// PUBLIC METHODS
	//

	public void LoadAndDelete(string sceneToLoad, string sceneToDelete)
	{
		SceneManager.LoadScene(sceneToLoad, LoadSceneMode.Additive);
		SceneManager.UnloadSceneAsync(sceneToDelete);
	}

	public void ReloadScene(string scene)
	{
		SceneManager.LoadScene(scene);
	}
}
