/*
 * Exposes the shared ControlsBase singleton as a ControlsManager, calling Begin before each
 * access.
 */
using UnityEngine;
 
[AddComponentMenu("Ixrebex/Input/ControlsManager")]
public class ControlsManager : ControlsBase 
{
	public static ControlsManager Instance
	{
		get 
		{
			Begin();
			return (ControlsManager)Singleton<ControlsBase>.Instance;
		}
	}
}
