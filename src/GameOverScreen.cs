/*
 * Stops the game music and plays the lose sound on start. Each frame, A select restarts the music
 * and reloads the current scene, while B select clears all sound sources and loads the menu in its
 * place.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
	void Start ()
	{
		SoundManager.Instance.Stop("GameMusic");
		SoundManager.Instance.Play("Lose");
	}

	void Update()
	{
		if (ControlsManager.Instance.GetA_Select())
		{
			Restart();
		}
		
		if (ControlsManager.Instance.GetB_Select())
		{
			Dismiss();
		}		
	}

    public void Restart()
    {
        SoundManager.Instance.PlayWithVolume("GameMusic", 0.7f, true);
        GameManager.Instance.ReloadScene(GameManager.Instance.CurrentScene);
    }

    public void Dismiss()
    {
        SoundManager.Instance.ClearAllSources();
        GameManager.Instance.skipMenuIntro = true;
        GameManager.Instance.LoadAndDelete(GMBase.MENU, GameManager.Instance.CurrentScene);
    }
}
