using UnityEngine;

public class Board : MonoBehaviour
{
	public GameObject floor;
}
