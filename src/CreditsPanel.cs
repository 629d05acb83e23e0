/*
 * Credits screen that hides its back button, clears the select handler and points the back handler
 * at Back, shows the version with a "v" prefix when a Text is assigned, and goes to the main menu
 * whenever GetB_Select is true.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Ixrebex/UI/CreditsPanel")]
public class CreditsPanel : MonoBehaviour 
{
	public Text version;
	public GameObject backButton;

	//
	// UNITY EVENTS
	//

	void Start()
	{
		ObjectManager.SetActive(backButton, false);

		GameManager.Instance.controller.SetSelectButtonMethod(null, string.Empty);
		GameManager.Instance.controller.SetBackButtonMethod(this, "Back");

		if (version != null)
		{
			version.text = "v" + GameManager.Instance.Version;
		}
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
