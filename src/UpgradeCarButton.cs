/*
 * On press-down, switches to the upgrade panel.
 */
using UnityEngine;

public class UpgradeCarButton : MonoBehaviour 
{

    void OnPress(bool isDown)
    {
        if(isDown)
        {
            PanelSwitcher.instance.ShowPanel("upgrade");
        }
    }
}
