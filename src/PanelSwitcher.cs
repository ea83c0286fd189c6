/*
 * Keeps at most one UI panel from the inspector-assigned array active, opening on the menu or,
 * once the game has ended, on game over; names map to fixed indices.
 */
using UnityEngine;

public class PanelSwitcher : SingletonBehaviour<PanelSwitcher>
{

	public GameObject[] panels;
	public GameObject noCashPanel;
	public GameObject bottomPanel;

	void Start()
	{
		if (!GameManager.gameEnded)
			ShowPanel("menu");
		else
			ShowPanel("gameover");

	}
	public void ShowPanel(int n)
	{
		// Activating only the matching index hides the rest, so an index past the array hides
		// every panel.
		for (int i = 0; i < panels.Length; i++)
			panels[i].SetActive(i == n);

		noCashPanel.SetActive(false);

	}
	public void ShowPanel(string name)
	{
		// Unknown names match no case and change nothing.
		switch(name)
		{
		case "cash":
			ShowPanel(0);
			break;
		case "free":
			ShowPanel(1);
			break;
		case "gameover":
			ShowPanel(2);
			break;
		case "menu":
			ShowPanel(3);
			break;
		case "powerup":
			ShowPanel(4);
			break;
		case "start":
			ShowPanel(5);
			break;
		case "upgrade":
			ShowPanel(6);
			break;
		case "roads":
			ShowPanel(9);
			break;

		}

	}
}
