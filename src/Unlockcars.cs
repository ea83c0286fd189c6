/*
 * Car selection panel. ChangeCar sets the current car, resets the three stat bars, and shows
 * either the unlock button or the select button. Update then eases the bars toward their targets.
 * UnlockCar spends carPrize from the PlayerPrefs "tg" balance and records the car under "c_u" plus
 * its index.
 */
using UnityEngine;

public class Unlockcars : MonoBehaviour {
	public UISprite braking;
	public UISprite handling;
	public UISprite speed;
	public UISprite brakingU;
	public UISprite handlingU;
	public UISprite speedU;
	public GameObject unlockButton;
	public GameObject selectButton;
	
	public int currentCar;
	
	public int carPrize;

	float speed_ = 0;
	float handling_ = 0;
	float braking_ = 0;



	// Use this for initialization
	void OnEnable () {
		// Refreshes stats and buttons for whatever currentCar holds each time the panel is shown.
		ChangeCar (currentCar);

	}



	public void UnlockCar(){
		// The balance must cover carPrize; otherwise the no-cash panel opens and nothing is
		// changed.
		if (PlayerPrefs.GetInt ("tg") >= carPrize) {
			PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg") - carPrize);
			PlayerPrefs.SetInt("c_u"+currentCar.ToString (), 1);
			ChangeCar(currentCar);
			OnEnable();
		}
		else{
			PanelSwitcher.instance.noCashPanel.SetActive(true);
		}
	}

	
	public void ChangeCar(int n){
		currentCar = n;
		

		UpdateStats ();
		if (UnibillScript.modeBuyed (currentCar)) {
			// Only a car that UnibillScript.modeBuyed reports true for is saved as the "car"
			// preference.
			PlayerPrefs.SetInt ("car", currentCar);
			unlockButton.SetActive(false);
			selectButton.SetActive(true);
		} else {
			unlockButton.SetActive(true);
			selectButton.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame moves the bar by Time.deltaTime*10 of the remaining gap, so at 60 fps it
		// closes about 17% of the gap per frame.
		speed.fillAmount = Mathf.Lerp (speed.fillAmount, speed_, Time.deltaTime * 10);
		handling.fillAmount = Mathf.Lerp (handling.fillAmount, handling_, Time.deltaTime * 10);
		braking.fillAmount = Mathf.Lerp (braking.fillAmount, braking_, Time.deltaTime * 10);


		if (currentCar == 1 && UnibillScript.sergeantModeBuyed ()) {
			unlockButton.SetActive(false);
			selectButton.SetActive(true); 
		}
		if (currentCar == 2 && UnibillScript.detectiveModeBuyed ()) {
			unlockButton.SetActive(false);
			selectButton.SetActive(true); 
		}
		if (currentCar == 3 && UnibillScript.captainModeBuyed ()) {
			unlockButton.SetActive(false);
			selectButton.SetActive(true); 
		}
	}



	void UpdateStats(){
		speed.fillAmount = 0.1f;
		handling.fillAmount = 0.1f;
		braking.fillAmount = 0.1f;
		if (currentCar == 0) {
			speed_ = 0.3f;
			handling_ = 0.25f;
			braking_ = 0.4f;
		} else if(currentCar == 1){
			speed_ = 0.5f;
			handling_ = 0.43f;
			braking_ = 0.52f;
		} else if(currentCar == 2){
			speed_ = 0.7f;
			handling_ = 0.61f;
			braking_ = 0.7f;
		} else if(currentCar == 3){
			speed_ = 0.8f;
			handling_ = 0.75f;
			braking_ = 0.8f;
		}
		speedU.fillAmount = speed_ + 0.2f;
		handlingU.fillAmount = handling_ + 0.2f;
		brakingU.fillAmount = braking_ + 0.2f;

		// Each stored upgrade level adds 0.05 to the target bar. For example, car 1 with "c_us1"
		// at 2 gives speed_ 0.5 + 0.1 = 0.6, while speedU stays at 0.7.
		speed_ += 0.05f * PlayerPrefs.GetInt ("c_us" + currentCar, 0);
		handling_ += 0.05f * PlayerPrefs.GetInt ("c_uh" + currentCar, 0);
		braking_ += 0.05f * PlayerPrefs.GetInt ("c_ub" + currentCar, 0);

	}
}
