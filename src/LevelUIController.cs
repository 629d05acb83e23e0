using UnityEngine;

public class LevelUIController : MonoBehaviour
{
	public PanelManager panelManager;
	public GameObject player1End;
	public GameObject player2End;

	//
	// PUBLIC METHODS
	//

	/// <summary>
	/// Shows the marker of the player who has reached the end.
	/// </summary>
	public void SetPlayerEnd(PlayerNumber player)
	{
		switch (player)
		{
			case PlayerNumber.Player1:
				ObjectManager.SetActive(player1End, true);
				break;
			case PlayerNumber.Player2:
				ObjectManager.SetActive(player2End, true);
				break;
		}
	}
}
