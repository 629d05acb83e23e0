using UnityEngine;

public class BetterButton : MonoBehaviour
{
	private bool mIsInteractable = true;

	public bool IsInteractable
	{
		get { return mIsInteractable; }
		set { mIsInteractable = value; }
	}
}
