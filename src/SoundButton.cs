/*
 * Switches the sound key between 1 and 0 (default 1) and applies it by setting the volume of every
 * UIPlaySound under this object's root, inactive ones included. OnEnable collects those components
 * and applies the stored state, and each press flips it. Both then ask PanelMenu and MusicManager
 * to refresh.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
    private UIPlaySound[] uiPlaySounds;
    // Use this for initialization
    void OnEnable()
    {
        // The components are collected on enable, so any added later are not affected until it is
        // enabled again.
        uiPlaySounds = transform.root.GetComponentsInChildren<UIPlaySound>(true);
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            foreach (UIPlaySound ps in uiPlaySounds)
            {
                ps.volume = 1;
            }
        }
        else
        {
            foreach (UIPlaySound ps in uiPlaySounds)
            {
                ps.volume = 0;
            }
        }
        PanelMenu.instance.UpdateButtons();
        MusicManager.instance.Refresh();
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                PlayerPrefs.SetInt("sound", 0);
                foreach (UIPlaySound ps in uiPlaySounds)
                {
                    ps.volume = 0;
                }
            }
            else if (PlayerPrefs.GetInt("sound", 1) == 0)
            {
                PlayerPrefs.SetInt("sound", 1);
                foreach (UIPlaySound ps in uiPlaySounds)
                {
                    ps.volume = 1;
                }
            }
            PanelMenu.instance.UpdateButtons();
            MusicManager.instance.Refresh();
        }
    }
}
