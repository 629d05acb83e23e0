/*
 * Loads the scene named in levelToLoad through the game manager, passing the current scene along;
 * an empty name only logs a warning.
 */
using UnityEngine;

public class LoadNextLevel : MonoBehaviour {

	public string levelToLoad = string.Empty;
	private string currentLevel = string.Empty;
	
	public void LoadNext() {
		if ( levelToLoad == string.Empty ) {
			Debug.LogWarning( "The level to load is empty!" );
			return;
		}

		currentLevel = GameManager.Instance.CurrentScene;
		GameManager.Instance.LoadAndDelete( levelToLoad, currentLevel );
	}
}
