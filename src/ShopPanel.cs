/*
 * Holds the shop's selected car and powerup, shows the matching car object and ON/OFF powerup
 * children, and shows the buy button and price tag only for locked cars. Start marks car 0 and
 * powerups 0–2 as unlocked, then hides the panel. Each OnEnable previews the equipped "car".
 * MenuButtons reads and writes the selections through the instance.
 */
using UnityEngine;

public class ShopPanel : SingletonBehaviour<ShopPanel> {

	public GameObject[] carSelection;
	public GameObject buyButton;
	public UILabel priceTag;
	public GameObject[] powerups;
	public int selectedCar;
	/// <summary>
	/// -1 means no powerup is selected.
	/// </summary>
	public int selectedPowerup = -1;

	void Start ()
	{
		PlayerPrefs.SetInt ("c_u0", 1);
		PlayerPrefs.SetInt ("p_u0", 1);
		PlayerPrefs.SetInt ("p_u1", 1);
		PlayerPrefs.SetInt ("p_u2", 1);
		gameObject.SetActive(false);

	}

	void OnEnable ()
	{
		SelectCar (PlayerPrefs.GetInt ("car"));
	}

	public void SelectCar (int n)
	{
		selectedCar = n;
		// Assumes four cars; carSelection needs at least four entries.
		for (int i = 0; i < 4; i++)
			carSelection [i].SetActive (i == n);

		// A missing "c_u" key counts as 0, which means locked.
		if (PlayerPrefs.GetInt ("c_u" + n, 0) == 0) {
			buyButton.SetActive (true);
			priceTag.gameObject.SetActive (true);
		} else {
			buyButton.SetActive (false);
			priceTag.gameObject.SetActive (false);
		}
	}
	
	public void SelectPowerup(int n)
	{
		// Clicking the same powerup twice clears it: SelectPowerup(1) twice ends with every
		// powerup OFF and -1.
		if (selectedPowerup != n) {
			for (int i = 0; i < 3; i++) {
				powerups [i].transform.FindChild ("ON").gameObject.SetActive (n == i);
				powerups [i].transform.FindChild ("OFF").gameObject.SetActive (n != i);
			}
			selectedPowerup = n;
		} else {
			for (int i = 0; i < 3; i++) {
				powerups [i].transform.FindChild ("ON").gameObject.SetActive (false);
				powerups [i].transform.FindChild ("OFF").gameObject.SetActive (true);
			}
			selectedPowerup = -1;
		}
	}

	public void UpdatePowerupSelection ()
	{
		// Stores "p" only for an unlocked powerup. With -1 the key "p_u-1" reads 0, so the display
		// resets.
		if (PlayerPrefs.GetInt ("p_u" + selectedPowerup) == 1) {
			PlayerPrefs.SetInt ("p", selectedPowerup);
		}else{
			for (int i = 0; i < 3; i++) {
				powerups [i].transform.FindChild ("ON").gameObject.SetActive (false);
				powerups [i].transform.FindChild ("OFF").gameObject.SetActive (true);
			}
			selectedPowerup = -1;
		}
	}
	
	void Update()
	{

	}
}
