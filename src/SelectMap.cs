/*
 * Drives one map-select button for City, Desert or Country. Each frame, Update shows the Unlock
 * object once the matching product is owned, as reported by UnibillScript. On a press, an owned or
 * free map loads its scene and an unowned one starts a purchase.
 */
using UnityEngine;

public class SelectMap : MonoBehaviour {

    /// <summary>
    /// Chooses which map this button stands for, and with it the ownership check, the purchase and
    /// the scene.
    /// </summary>
    public WatButton watButton;
    public GameObject Lock;
    public GameObject Unlock;
    
    public enum WatButton
    {
        City = 0,
        Desert = 1,
        Country = 2   
    }

	void Start () {
	}
	
	void Update () {

        if (watButton == WatButton.Desert)
        {
            // When owned, the lock is hidden and the unlock shown. When not owned, only Unlock is
            // hidden, so Lock keeps whatever state it has.
            if (UnibillScript.desertBuyed())
            {
                Lock.gameObject.SetActive(false);
                Unlock.gameObject.SetActive(true);
            }
            else
            {
                Unlock.gameObject.SetActive(false);
               
            }
        }


        // City has no ownership check, so its Lock and Unlock objects are never touched here.
        if (watButton == WatButton.Country)
        {
            if (UnibillScript.countryBuyed())
            {
                Lock.gameObject.SetActive(false);
                Unlock.gameObject.SetActive(true);
            }
            else
            {
                Unlock.gameObject.SetActive(false);
                
            }
        }
        // Runs every frame for every SelectMap instance, whatever the button type.
        PluginControler.instance.removeBanner();
	}

    void OnPress(bool isDown)
    {
        // Only the press-down call acts; the release call with isDown false is ignored.
        if (isDown)
        {
            switch (watButton)
            {
                case WatButton.City:
                    City();
                    break;
                case WatButton.Desert:
                    if (UnibillScript.desertBuyed())
                    {
                        Desert();
                    }
                    else
                    {
                        // An unowned map starts a purchase instead of loading; the scene loads
                        // only on a later press once ownership is reported.
                        UnibillScript.Buy(UnibillScript.desert);
                    }
                    break;
                case WatButton.Country:
                    if (UnibillScript.countryBuyed())
                    {
                        Country();
                    }
                    else
                    {
                        UnibillScript.Buy(UnibillScript.country);
                    }
                    break;
            }
        }
    }

    private void City()
    {
        // Scenes are loaded by build index: 1 for City, 2 for Desert, 3 for Country.
        Application.LoadLevel(1);
    }

    private void Desert()
    {
        Application.LoadLevel(2);
    }

    private void Country()
    {
        Application.LoadLevel(3);
    }
}
