/*
 * Shows the steering and sound toggles from PlayerPrefs each time the menu opens.
 */
using UnityEngine;

public class PanelMenu : SingletonBehaviour<PanelMenu> {

	public GameObject accelOn;
	public GameObject buttonOn;
	public GameObject accelOff;
	public GameObject buttonOff;
	public GameObject soundOn;

	void Start()
	{
	}

	void OnEnable()
	{
		UpdateButtons();
		// Marks upgrade key c_u0 as 1 each time the menu opens.
		PlayerPrefs.SetInt("c_u0",1);
	}

	public void UpdateButtons()
	{
		var steering = PlayerPrefs.GetInt("steering",1);
		// Writing back the value read ensures the key exists, defaulting to button steering.
		PlayerPrefs.SetInt("steering",steering);
		bool sound = PlayerPrefs.GetInt("sound",1) == 1;
		accelOn.SetActive(false);
		buttonOn.SetActive(false);
		// 0 means accelerometer and 1 means buttons; any other value lights neither marker.
		if(steering == 0)
		{
			accelOn.SetActive(true);
		}
		else if(steering == 1)
		{
			buttonOn.SetActive(true);
		}
		soundOn.SetActive(sound);
	}
}
