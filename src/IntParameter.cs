using UnityEngine;

/// <summary>
/// A number carried by an object. On a door it is the room behind it; -1 means there is none.
/// </summary>
public class IntParameter : MonoBehaviour
{
	public int number = -1;
}
