/*
 * On press-down, starts the purchase through UnibillScript and refreshes PanelCash if one exists.
 * The button destroys itself whenever removeAdsBuyed reports true, checked in Start and every
 * frame, so a purchase that completes later also removes it.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour
{
    // Use this for initialization
    public void Start()
    {
        if (UnibillScript.removeAdsBuyed())
        {
            Destroy(gameObject);
        }
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            UnibillScript.Buy(UnibillScript.removeAds);
            if (PanelCash.instance != null)
            {
                PanelCash.instance.UpdateStats();
            }
        }
    }

    void Update()
    {
        if (UnibillScript.removeAdsBuyed())
        {
            Destroy(gameObject);
        }
    }
}
