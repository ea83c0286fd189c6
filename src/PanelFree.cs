/*
 * Each frame, shows the stored nitro count and stored total from PlayerPrefs.
 */
using UnityEngine;

public class PanelFree : MonoBehaviour 
{

	public UILabel nukes, nitros, score;

	public UIButton facebook;
	public UIButton video;

	void OnEnable () 
	{

	}
	
	void Update()
	{
		nitros.text = PlayerPrefs.GetInt ("ni",0).ToString ();
		score.text = PlayerPrefs.GetInt ("tg",0).ToString ();
	}
}
