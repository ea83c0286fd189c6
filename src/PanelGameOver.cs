/*
 * Each time the panel opens, it counts a finished game, applies the sound setting and shows the
 * saved scores.
 */
using UnityEngine;

public class PanelGameOver : MonoBehaviour 
{
	public UILabel hiscore;
	public UILabel currscore;
	public UILabel cash;

	public UILabel nukes, nitros, score;

	public GameObject watchForCash;

	private UIPlaySound[] uiPlaySounds;

	void OnEnable()
	{
		// The default of -1 makes the first stored count 0.
		PlayerPrefs.SetInt("gamenumber",PlayerPrefs.GetInt ("gamenumber",-1) + 1);

		// The true argument includes inactive objects, so sounds under hidden widgets also get the
		// volume.
		uiPlaySounds = this.transform.root.GetComponentsInChildren<UIPlaySound>(true);
		// Volume is 1 only when the sound setting is 1, and 0 for any other value.
		if(PlayerPrefs.GetInt("sound",1) == 1)
		{
			foreach(UIPlaySound uip in uiPlaySounds)
			{
				uip.volume = 1;
			}
		}
		else
		{
			foreach(UIPlaySound uip in uiPlaySounds)
			{
				uip.volume = 0;
			}
		}

		Debug.Log("UPDATIN STATS AT GAMEOVER");
		hiscore.text = PlayerPrefs.GetInt ("hsc", 0).ToString ();
		currscore.text = PlayerPrefs.GetInt ("lsc",0).ToString ();
		cash.text = PlayerPrefs.GetInt ("lg", 0).ToString ();
	}

	void OnDisable()
	{
	}

	void Update()
	{
	}
}
