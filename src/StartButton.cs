/*
 * On press-down, opens panel 7 and removes the banner.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

	void OnPress(bool isDown)
	{
		if(isDown)
		{
			PanelSwitcher.instance.ShowPanel(7);
			PluginControler.instance.removeBanner();

		}
	}

}
