/*
 * Opens the menu panel on press, then calls the start ads.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour
{
	void OnPress (bool isDown)
	{
		if (isDown) 
		{
			PanelSwitcher.instance.ShowPanel("menu");
			PluginControler.instance.showOnStartAds();
		}
	}
}
