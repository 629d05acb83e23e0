using UnityEngine;

public class MenuController : MonoBehaviour
{
	public PanelManager panelManager;

	//
	// PRIVATE VARIABLES
	//

	private MonoBehaviour mSelectTarget = null;
	private string mSelectMethod = string.Empty;
	private MonoBehaviour mBackTarget = null;
	private string mBackMethod = string.Empty;

	//
	// UNITY EVENTS
	//

	void Awake()
	{
		GameManager.Instance.controller = this;
	}

	void Update()
	{
		// The open panel names the methods; they are sent by name, like an on-screen button.
		if (ControlsManager.Instance.GetA_Select())
		{
			Send(mSelectTarget, mSelectMethod);
		}

		if (ControlsManager.Instance.GetB_Select())
		{
			Send(mBackTarget, mBackMethod);
		}
	}

	//
	// PUBLIC METHODS
	//

	public void SetSelectButtonMethod(MonoBehaviour target, string method)
	{
		mSelectTarget = target;
		mSelectMethod = method;
	}

	public void SetBackButtonMethod(MonoBehaviour target, string method)
	{
		mBackTarget = target;
		mBackMethod = method;
	}

	public void TransitionToMainMenu()
	{
		panelManager.BringIn("MainMenu");
	}

	//
	// PRIVATE METHODS
	//

	void Send(MonoBehaviour target, string method)
	{
		if (target != null && method != string.Empty)
		{
			target.gameObject.SendMessage(method);
		}
	}
}
