/*
 * Defines four InControl keyboard profiles so several players can share one keyboard, each profile
 * turning its own key group into a virtual gamepad. Every profile maps Return to Button0 and
 * Escape to Button1, four keys to Action1 through Action4, and direction keys to the four
 * half-axes of the left stick. Because Return and Escape appear in all four, one press of either
 * reaches every device built from these profiles at once. Apart from those two keys, no key is
 * used by more than one profile, so the groups can be held down side by side without crossing
 * over.
 */
using UnityEngine;
using InControl;

// Namespace not needed since we're without them

public class Keyboard1Profile : CustomInputDeviceProfile
{
	/// <summary>
	/// Keyboard1 takes Q, E, Z, C and Space for actions, with Space and Q both feeding Action1, and
	/// both the WASD keys and the arrow keys for movement.
	/// </summary>
	public Keyboard1Profile ()
	{
		// Name is what separates the profiles; the other three use Keyboard2 to Keyboard4, so each
		// one is distinct.
		Name = "Keyboard1";
		Meta = "A simple keyboard profile appropriate for platformers and such.";

		// Only desktop platforms are listed, so the profile is not offered on any other platform.
		IncludePlatforms = new[] {
			"Windows", "Mac", "Linux"
		};

		// Keys are on/off sources, so a sensitivity of 1 and no lower dead zone let a pressed key
		// drive its target at full value with no threshold to cross.
		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;

		// Bumpers, start, back, etc
		ButtonMappings = new [] {
			new InputControlMapping {
				// Return and Escape give Button0 and Button1 the same keys in every profile, so
				// these two buttons are shared by all keyboard players.
				Handle = "Enter",
				Target = InputControlType.Button0,
				Source = KeyCodeButton( KeyCode.Return )
			},
			new InputControlMapping {
				Handle = "Escape",
				Target = InputControlType.Button1,
				Source = KeyCodeButton( KeyCode.Escape )
			},
			new InputControlMapping {
				Handle = "Q Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.Q )
			},
			new InputControlMapping {
				Handle = "E Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.E )
			},
			new InputControlMapping {
				Handle = "Z Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.Z )
			},
			new InputControlMapping {
				Handle = "C Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.C )
			},
			new InputControlMapping
			{
				Handle = "Space",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.Space )
			}
		};

		// Each half-axis has its own mapping, so left and right, or up and down, come from
		// separate keys rather than one signed axis.
		AnalogMappings = new [] {
			new InputControlMapping {
				// These handles read Arrow Key while the sources are A, D, W and S; the real arrow
				// keys follow with the same handles and targets, giving each direction two keys.
				Handle = "Arrow Key X Left",
				Target = InputControlType.LeftStickLeft,
				Source = KeyCodeButton( KeyCode.A )
			},
			new InputControlMapping {
				Handle = "Arrow Key X Right",
				Target = InputControlType.LeftStickRight,
				Source = KeyCodeButton( KeyCode.D )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Up",
				Target = InputControlType.LeftStickUp,
				Source = KeyCodeButton( KeyCode.W )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Down",
				Target = InputControlType.LeftStickDown,
				Source = KeyCodeButton( KeyCode.S )
			},
			new InputControlMapping {
				Handle = "Arrow Key X Left",
				Target = InputControlType.LeftStickLeft,
				Source = KeyCodeButton( KeyCode.LeftArrow )
			},
			new InputControlMapping {
				Handle = "Arrow Key X Right",
				Target = InputControlType.LeftStickRight,
				Source = KeyCodeButton( KeyCode.RightArrow )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Up",
				Target = InputControlType.LeftStickUp,
				Source = KeyCodeButton( KeyCode.UpArrow )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Down",
				Target = InputControlType.LeftStickDown,
				Source = KeyCodeButton( KeyCode.DownArrow )
			},
		};
	}
}

public class Keyboard2Profile : CustomInputDeviceProfile
{
	/// <summary>
	/// Keyboard2 uses R, Y, V and N for actions and T, F, G and H as up, left, down and right, one
	/// key per direction.
	/// </summary>
	public Keyboard2Profile ()
	{
		Name = "Keyboard2";
		Meta = "A simple keyboard profile appropriate for platformers and such.";

		IncludePlatforms = new[] {
			"Windows", "Mac", "Linux"
		};

		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;

		// Bumpers, start, back, etc
		ButtonMappings = new [] {
			new InputControlMapping {
				// Return and Escape repeat Keyboard1's bindings, so they act on this device as
				// well.
				Handle = "Enter",
				Target = InputControlType.Button0,
				Source = KeyCodeButton( KeyCode.Return )
			},
			new InputControlMapping {
				Handle = "Escape",
				Target = InputControlType.Button1,
				Source = KeyCodeButton( KeyCode.Escape )
			},
			new InputControlMapping {
				Handle = "R Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.R )
			},
			new InputControlMapping {
				Handle = "Y Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.Y )
			},
			new InputControlMapping {
				Handle = "V Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.V )
			},
			new InputControlMapping {
				Handle = "N Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.N )
			}
		};

		AnalogMappings = new [] {
			new InputControlMapping {
				Handle = "Arrow Key X Left",
				Target = InputControlType.LeftStickLeft,
				Source = KeyCodeButton( KeyCode.F )
			},
			new InputControlMapping {
				Handle = "Arrow Key X Right",
				Target = InputControlType.LeftStickRight,
				Source = KeyCodeButton( KeyCode.H )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Up",
				Target = InputControlType.LeftStickUp,
				Source = KeyCodeButton( KeyCode.T )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Down",
				Target = InputControlType.LeftStickDown,
				Source = KeyCodeButton( KeyCode.G )
			}
		};
	}
}

public class Keyboard3Profile : CustomInputDeviceProfile
{
	/// <summary>
	/// Keyboard3 uses O, U, period and M for actions and I, J, K and L as up, left, down and right.
	/// </summary>
	public Keyboard3Profile ()
	{
		Name = "Keyboard3";
		Meta = "A simple keyboard profile appropriate for platformers and such.";

		IncludePlatforms = new[] {
			"Windows", "Mac", "Linux"
		};

		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;

		// Bumpers, start, back, etc
		ButtonMappings = new [] {
			new InputControlMapping {
				Handle = "Enter",
				Target = InputControlType.Button0,
				Source = KeyCodeButton( KeyCode.Return )
			},
			new InputControlMapping {
				Handle = "Escape",
				Target = InputControlType.Button1,
				Source = KeyCodeButton( KeyCode.Escape )
			},
			new InputControlMapping {
				Handle = "O Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.O )
			},
			new InputControlMapping {
				Handle = "U Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.U )
			},
			new InputControlMapping {
				Handle = ". Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.Period )
			},
			new InputControlMapping {
				Handle = "M Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.M )
			}
		};

		AnalogMappings = new [] {
			new InputControlMapping {
				Handle = "Arrow Key X Left",
				Target = InputControlType.LeftStickLeft,
				Source = KeyCodeButton( KeyCode.J )
			},
			new InputControlMapping {
				Handle = "Arrow Key X Right",
				Target = InputControlType.LeftStickRight,
				Source = KeyCodeButton( KeyCode.L )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Up",
				Target = InputControlType.LeftStickUp,
				Source = KeyCodeButton( KeyCode.I )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Down",
				Target = InputControlType.LeftStickDown,
				Source = KeyCodeButton( KeyCode.K )
			}
		};
	}
}

public class Keyboard4Profile : CustomInputDeviceProfile
{
	/// <summary>
	/// Keyboard4 uses 0, equals, semicolon and quote for actions, and minus, P, left bracket and
	/// right bracket as up, left, down and right.
	/// </summary>
	public Keyboard4Profile ()
	{
		Name = "Keyboard4";
		Meta = "A simple keyboard profile appropriate for platformers and such.";

		IncludePlatforms = new[] {
			"Windows", "Mac", "Linux"
		};

		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;

		// Bumpers, start, back, etc
		ButtonMappings = new [] {
			new InputControlMapping {
				// As in the other profiles, Button0 and Button1 come from Return and Escape.
				Handle = "Enter",
				Target = InputControlType.Button0,
				Source = KeyCodeButton( KeyCode.Return )
			},
			new InputControlMapping {
				Handle = "Escape",
				Target = InputControlType.Button1,
				Source = KeyCodeButton( KeyCode.Escape )
			},
			new InputControlMapping {
				Handle = "0 Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.Alpha0 )
			},
			new InputControlMapping {
				Handle = "Equals Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.Equals )
			},
			new InputControlMapping {
				Handle = "Semicolon Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.Semicolon )
			},
			new InputControlMapping {
				Handle = "Quote Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.Quote )
			}
		};

		AnalogMappings = new [] {
			new InputControlMapping {
				Handle = "Arrow Key X Left",
				Target = InputControlType.LeftStickLeft,
				Source = KeyCodeButton( KeyCode.P )
			},
			new InputControlMapping {
				Handle = "Arrow Key X Right",
				Target = InputControlType.LeftStickRight,
				Source = KeyCodeButton( KeyCode.RightBracket )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Up",
				Target = InputControlType.LeftStickUp,
				Source = KeyCodeButton( KeyCode.Minus )
			},
			new InputControlMapping {
				Handle = "Arrow Key Y Down",
				Target = InputControlType.LeftStickDown,
				Source = KeyCodeButton( KeyCode.LeftBracket )
			}
		};
	}
}
