/*
 * On press-down, asks the PanelSwitcher singleton to show panel panelNum.
 */
using UnityEngine;

public class ShowPanel : MonoBehaviour {

    public int panelNum;

	void OnPress (bool isDown)
    {
        if (isDown)
            SingletonBehaviour<PanelSwitcher>.instance.ShowPanel(panelNum);
        
	}
}
