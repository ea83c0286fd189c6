/*
 * On release, hides its own object and adds 500 to the stored tg value.
 */
using UnityEngine;

public class HideMeAfterClick : MonoBehaviour 
{

	void OnPress (bool isDown) 
    {
        if(!isDown)
        {
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 500);
        }
	}
}
