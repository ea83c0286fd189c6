/*
 * A car menu button that acts on press-down. With isUnlockButton set, it starts the purchase for
 * car 1, 2 or 3 through UnibillScript. Otherwise it stores currentCar under the car key, which
 * GameManager reads to choose the prefab, and shows the start panel.
 */
using UnityEngine;

public class UnlockMenu : MonoBehaviour 
{
    public int currentCar; // 0 - green car // 1 - sergeant // 2 - detective // 3 - captain //

    public bool isUnlockButton; //Set to true if buttons are States(MorphButton on another GameObject);

    public int Nitros;
    public int Revives;
    public int Cash;
	void Update () 
    {
        if(isUnlockButton)
        {
        }
	}

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            if (isUnlockButton)
            {
                // Car 0, or any other value, starts no purchase.
                if (currentCar == 1)
                {
                    UnibillScript.Buy(UnibillScript.sergeantMode);
                }
                if (currentCar == 2)
                {
                    UnibillScript.Buy(UnibillScript.detectiveMode);
                }
                if (currentCar == 3)
                {
                    UnibillScript.Buy(UnibillScript.captainMode);
                }
            }
            else
            {
                onSelectCar();
            }

        }
    }

    private void onSelectCar()
    {
        PlayerPrefs.SetInt("car", currentCar);
        PanelSwitcher.instance.ShowPanel("start");
    }

    private void onUnlockCar()
    {
        // Sets c_u plus the car number, such as c_u2 for car 2, to 1, then selects the car the
        // same way as a normal press.
        PlayerPrefs.SetInt("c_u" + currentCar.ToString(),1);
        onSelectCar();
    }
}
