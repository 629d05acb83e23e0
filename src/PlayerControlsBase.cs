using UnityEngine;
using InControl;

/// <summary>
/// One player's input: the left stick of its device, 0 while it has none.
/// </summary>
public class PlayerControlsBase : MonoBehaviour
{
	public InputDevice device = null;

	public float LS_X()
	{
		return (device != null) ? device.LeftStickX : 0.0f;
	}

	public float LS_Y()
	{
		return (device != null) ? device.LeftStickY : 0.0f;
	}
}
