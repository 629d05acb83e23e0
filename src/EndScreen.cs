/*
 * Shows the result of a finished level, taking the players and end state from the current level of
 * the game manager. On start it writes which player won, hides the next button if the next level
 * is the menu, and swaps the game music for the win sound. Each frame, A select moves on to the
 * next level unless there is none, and B select goes back to the menu.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[AddComponentMenu("Ixrebex/UI/EndScreen")]
public class EndScreen : MonoBehaviour
{
    public Text messageText;
    public BetterButton nextButton;

	PlayerNumber mFirstPlayer   = PlayerNumber.Player1;
	PlayerNumber mSecondPlayer  = PlayerNumber.Player2;
	LevelEndState mEndState     = LevelEndState.WinnerWins;

	bool bNoNextLevel	        = false;
	
	void Start ()
	{
		mFirstPlayer   = GameManager.Instance.level.FirstPlayer;
		mSecondPlayer  = GameManager.Instance.level.SecondPlayer;
		mEndState      = GameManager.Instance.level.EndState;
		
		string winnerMessage = string.Empty;
		// WinnerLoses credits the second player and WinnerWins the first; any other end state
		// leaves the message empty.
		switch (mEndState)
		{
			case LevelEndState.WinnerLoses:
				winnerMessage = PlayerNumberText (mSecondPlayer) + " WINS!";
				break;
			case LevelEndState.WinnerWins:
				winnerMessage = PlayerNumberText (mFirstPlayer) + " WINS!";
				break;
		}
		
		messageText.text = winnerMessage;
		
		// The flag also blocks A select in Update, because hiding the button does not stop
		// controller input.
		if (GameManager.Instance.level.NextLevel.levelToLoad == GMBase.MENU)
		{
			nextButton.IsInteractable = false;
			ObjectManager.SetActive(nextButton.gameObject, false);
			bNoNextLevel = true;
		}
		
		SoundManager.Instance.Stop("GameMusic");
		SoundManager.Instance.Play("Win");
	}
	
	/// <summary>
	/// Any player number other than the two handled returns an empty string.
	/// </summary>
	string PlayerNumberText(PlayerNumber number)
	{
		string playerName = string.Empty;
		switch(number)
		{
			case PlayerNumber.Player1:
				playerName = "Player 1";
				break;
			case PlayerNumber.Player2:
				playerName = "Player 2";
				break;
		}
		
		return playerName;
	}
	
	void Update()
	{
		if (!bNoNextLevel && ControlsManager.Instance.GetA_Select())
		{
			OkNext();
		}

		if (ControlsManager.Instance.GetB_Select())
		{
			Dismiss ();
		}		
	}
    
    public void OkNext()
    {
        SoundManager.Instance.PlayWithVolume("GameMusic", 0.7f, true);
        GameManager.Instance.level.LoadNextLevel();
    }

    public void Dismiss()
    {
        SoundManager.Instance.ClearAllSources();
        // Sets skipMenuIntro before the menu load is requested.
        GameManager.Instance.skipMenuIntro = true;
        GameManager.Instance.LoadAndDelete(GMBase.MENU, GameManager.Instance.CurrentScene);
    }
}
