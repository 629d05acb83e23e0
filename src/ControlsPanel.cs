/*
 * Controls screen that hides its back button, clears the controller's select handler, points its
 * back handler at Back, and returns to the main menu whenever GetB_Select reports true.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/UI/ControlsPanel")]
public class ControlsPanel : MonoBehaviour 
{
	public GameObject backButton;

	//
	// UNITY EVENTS
	//

	void Start()
	{
		ObjectManager.SetActive(backButton, false);

		GameManager.Instance.controller.SetSelectButtonMethod(null, string.Empty);
		GameManager.Instance.controller.SetBackButtonMethod(this, "Back");
	}

	void Update () 
	{
		if (ControlsManager.Instance.GetB_Select())
		{
			Back();
		}
	}

	//
	// Private Methods
	//

	void Back()
	{
		GameManager.Instance.controller.TransitionToMainMenu();
	}
}
