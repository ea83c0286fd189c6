/*
 * On enable, shows the PlayerPrefs ints "ni" and "tg" (0 if unset) in its two labels.
 */
using UnityEngine;

public class PanelCash : SingletonBehaviour<PanelCash> {
	public UILabel nitros, score;

	void OnEnable() {
		UpdateStats();
	}

	public void UpdateStats() {
		nitros.text = PlayerPrefs.GetInt("ni", 0).ToString();
		score.text = PlayerPrefs.GetInt("tg", 0).ToString();
	}
}
