using UnityEngine;
using InControl;
using System.Collections.Generic;

/// <summary>
/// Holds one keyboard device per profile, Keyboard1 to Keyboard4. player1 reads Keyboard1 and
/// player2 Keyboard2; the select inputs listen to every device.
/// </summary>
public class ControlsBase : Singleton<ControlsBase>
{
	public PlayerControls player1;
	public PlayerControls player2;

	private List<InputDevice> mDevices = new List<InputDevice>();

	//
	// PUBLIC METHODS
	//

	public static void Begin()
	{
		if (FindObjectOfType(typeof(ControlsBase)) == null)
		{
			new GameObject("_ControlsBase").AddComponent<ControlsManager>();
		}
	}

	/// <summary>
	/// Unity calls it and LevelController calls it again, so a second call changes nothing.
	/// </summary>
	public void Awake()
	{
		DontDestroyOnLoad(gameObject);

		if (mDevices.Count == 0)
		{
			mDevices.Add(new InputDevice(new Keyboard1Profile()));
			mDevices.Add(new InputDevice(new Keyboard2Profile()));
			mDevices.Add(new InputDevice(new Keyboard3Profile()));
			mDevices.Add(new InputDevice(new Keyboard4Profile()));
		}

		if (player1 == null)
		{
			player1 = gameObject.AddComponent<PlayerControls>();
		}
		if (player2 == null)
		{
			player2 = gameObject.AddComponent<PlayerControls>();
		}
		player1.device = mDevices[0];
		player2.device = mDevices[1];
	}

	// Enter and Escape are mapped in every profile, so anyone can confirm or go back.
	public bool GetA_Select()
	{
		return WasPressed(InputControlType.Action1, InputControlType.Button0);
	}

	public bool GetB_Select()
	{
		return WasPressed(InputControlType.Action2, InputControlType.Button1);
	}

	//
	// PRIVATE METHODS
	//

	bool WasPressed(InputControlType action, InputControlType button)
	{
		for (int i = 0; i < mDevices.Count; i++)
		{
			if (mDevices[i].GetControl(action).WasPressed || mDevices[i].GetControl(button).WasPressed)
			{
				return true;
			}
		}
		return false;
	}
}
