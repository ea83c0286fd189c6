/*
 * Runs a three-light siren that cross-fades red to white, white to blue and blue to red. Each
 * phase lasts speed seconds; the first lasts one second because time starts at 1.0. The pause
 * flag, set by start() and stop(), only turns the renderers off, and the timer and colours keep
 * running.
 */
using UnityEngine;

public class Siren : MonoBehaviour {

    public GameObject BlueLight;
    public GameObject RedLight;
    public GameObject WhiteLight;

    /// <summary>
    /// Phase number: 0 fades red out and white in, 1 fades white out and blue in, 2 fades blue out
    /// and red in.
    /// </summary>
    private int index;
    private float time = 1.0F;
    private float speed = 0.3F;

    public bool pause = true;

    void Start()
    {
    }

    public void start()
    {
        pause = false;
    }

    public void stop()
    {
        pause = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (pause)
        {
            BlueLight.renderer.enabled = false;
            RedLight.renderer.enabled = false;
            WhiteLight.renderer.enabled = false;
        }
        else
        {
            BlueLight.renderer.enabled = true;
            RedLight.renderer.enabled = true;
            WhiteLight.renderer.enabled = true;
        }
          
        // time counts down each frame; when it drops below zero, it is reset to speed and the
        // phase advances 0 → 1 → 2 → 0.
        time -= Time.deltaTime;
        if ( time < 0)
        {
            time = speed;
            if(index == 0) {index = 1;}
            else if (index == 1) { index = 2; }
            else if (index == 2) { index = 0; }
        }
        // The tint factors use time and speed - time, so within a phase one light fades out while
        // the next fades in. Example in phase 0 with time 0.15: red is scaled by 0.3 and white by
        // 0.225.
        if (index == 0)
            showRed();
        else if (index == 1)
            showWhite();
        else
            showBlue();
    }

    private void showBlue()
    {
        // Blue fades out from 0.6 toward 0, and red fades in toward 0.6.
        BlueLight.renderer.material.SetColor("_TintColor", Color.blue * (time) * 2);
        WhiteLight.renderer.material.SetColor("_TintColor", Color.white * 0);
        RedLight.renderer.material.SetColor("_TintColor", Color.red * (speed - time) * 2);
    }


    private void showWhite()
    {
        BlueLight.renderer.material.SetColor("_TintColor", Color.blue * (speed - time) * 2);
        WhiteLight.renderer.material.SetColor("_TintColor", Color.white * (time) * 1.5F);
        RedLight.renderer.material.SetColor("_TintColor", Color.red * 0);
    }

    private void showRed()
    {
        BlueLight.renderer.material.SetColor("_TintColor", Color.blue * 0);
        WhiteLight.renderer.material.SetColor("_TintColor", Color.white * (speed - time) * 1.5F);
        RedLight.renderer.material.SetColor("_TintColor", Color.red * (time) * 2);
    }
}
