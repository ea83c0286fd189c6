/*
 * Each frame, shows the stored lives, nitros and total from PlayerPrefs.
 */
using UnityEngine;

public class PanelPowerup : SingletonBehaviour<PanelPowerup> {

	public UILabel lifes, nitros, score;
	
	private int currentCar;
	
	void Update()
	{
		lifes.text = PlayerPrefs.GetInt ("li",0).ToString ();
		nitros.text = PlayerPrefs.GetInt ("ni",0).ToString ();
		score.text = PlayerPrefs.GetInt ("tg",0).ToString ();
	}
}
