using UnityEngine;
using System.Collections.Generic;

public class PanelManager : MonoBehaviour
{
	public List<GameObject> panels = new List<GameObject>();

	//
	// PUBLIC METHODS
	//

	/// <summary>
	/// Shows the panel of that name and hides the others.
	/// </summary>
	public void BringIn(string panelName)
	{
		for (int i = 0; i < panels.Count; i++)
		{
			if (panels[i] != null)
			{
				panels[i].SetActive(panels[i].name == panelName);
			}
		}
	}
}
