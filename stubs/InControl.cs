// Stand-in for the InControl input library: only what Keyboard1.cs sets and ControlsBase and
// PlayerControlsBase read. A device made from a profile reads its mapped keys through the
// stand-in Input.
using System.Linq;
using UnityEngine;

namespace InControl
{
	public enum InputControlType
	{
		LeftStickLeft, LeftStickRight, LeftStickUp, LeftStickDown,
		Action1, Action2, Action3, Action4, Button0, Button1
	}

	public class KeyCodeSource
	{
		public KeyCode[] keys;
	}

	public class InputControlMapping
	{
		public string Handle;
		public InputControlType Target;
		public KeyCodeSource Source;
	}

	public class CustomInputDeviceProfile
	{
		public string Name;
		public string Meta;
		public string[] IncludePlatforms;
		public float Sensitivity;
		public float LowerDeadZone;
		public InputControlMapping[] ButtonMappings;
		public InputControlMapping[] AnalogMappings;

		protected static KeyCodeSource KeyCodeButton(params KeyCode[] keyCodes)
		{
			return new KeyCodeSource { keys = keyCodes };
		}
	}

	public class InputControl
	{
		public bool IsPressed;
		public bool WasPressed;
	}

	public class InputDevice
	{
		private CustomInputDeviceProfile mProfile;

		public InputDevice(CustomInputDeviceProfile profile) { mProfile = profile; }

		public float LeftStickX { get { return Axis(InputControlType.LeftStickRight, InputControlType.LeftStickLeft); } }
		public float LeftStickY { get { return Axis(InputControlType.LeftStickUp, InputControlType.LeftStickDown); } }

		// Pressed while any key mapped to the target is held; WasPressed in the frame one went down.
		public InputControl GetControl(InputControlType target)
		{
			KeyCode[] keys = mProfile.ButtonMappings.Concat(mProfile.AnalogMappings)
				.Where(m => m.Target == target).SelectMany(m => m.Source.keys).ToArray();
			return new InputControl { IsPressed = keys.Any(Input.GetKey), WasPressed = keys.Any(Input.GetKeyDown) };
		}

		private float Axis(InputControlType positive, InputControlType negative)
		{
			return (GetControl(positive).IsPressed ? 1f : 0f) - (GetControl(negative).IsPressed ? 1f : 0f);
		}
	}
}
