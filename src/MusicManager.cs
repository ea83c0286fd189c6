/*
 * Keeps one persistent music player across scene loads, destroying later duplicates in Awake. Its
 * volume is set from the "sound" preference, which defaults to 1 (on).
 */
using UnityEngine;

public class MusicManager : SingletonBehaviour<MusicManager> {
	public float volume = 0.5f;
	public bool musicPlaying = false;

	void Awake(){
		if(FindObjectsOfType(GetType()).Length > 1) DestroyImmediate(gameObject);
	}
	
	void Start(){
		DontDestroyOnLoad(gameObject);

		Refresh();
		if(!musicPlaying) {
			GetComponent<AudioSource>().Play();
			musicPlaying = true;
		}
	}

	/// <summary>
	/// Can be called again after the preference changes to mute or restore volume.
	/// </summary>
	public void Refresh () {
		if(PlayerPrefs.GetInt("sound",1) == 1){
			GetComponent<AudioSource>().volume = volume;
		} else {
			GetComponent<AudioSource>().volume = 0;
		}
	}
}
