/*
 * Runs the car selection screen. OnEnable restores the saved car through ChangeCar, which shows
 * only the chosen model and resets the hearts and stat targets. Update then eases the three stat
 * bars toward those targets. It also swaps between Buy and Start depending on whether
 * UnibillScript reports the car as owned. The car is saved to PlayerPrefs only while an owned car
 * is shown.
 */
using UnityEngine;

public class PanelStart : SingletonBehaviour<PanelStart> {

	public GameObject[] cars;
	public GameObject carCamera;
	public UISprite braking, handling, speed;
	public UISprite brakingU, handlingU, speedU;
	public UILabel nitros, score;
	public GameObject buyButton;
	public UILabel carPrizeOnButton;
	public UIButton upgradeButton;
	public UIButton startButton;
	
	public int currentCar;
	public GameObject[] hearts;
	public int[] carPrizes;
	private float speed_, handling_, braking_;

	void Start()
	{
	}
	
	void OnEnable()
	{
		currentCar = PlayerPrefs.GetInt ("car", 0);
		
		ChangeCar (currentCar);
		
		nitros.text = PlayerPrefs.GetInt ("ni",0).ToString ();
		score.text = PlayerPrefs.GetInt ("tg",0).ToString ();
	}

	void OnDisable(){
	}
	
	/// <summary>
	/// Only cars 1 to 3 start a purchase, so car 0 does nothing here.
	/// </summary>
	public void UnlockCar()
	{
		if(currentCar == 1)
		{
			UnibillScript.Buy(UnibillScript.sergeantCar);
		}
		
		if(currentCar == 2)
		{
			UnibillScript.Buy(UnibillScript.detectiveCar);
		}
		
		if(currentCar == 3)
		{
			UnibillScript.Buy(UnibillScript.captainCar);
		}
	}
	
	public void ChangeCar(int n)
	{
		// NextCar and PrevCar pass indexes one past either end, and GnatMisc.mod maps them against
		// cars.Length.
		n = GnatMisc.mod(n, cars.Length);
		for(int i = 0; i < cars.Length; i++)
			cars[i].SetActive(n == i);
		
		currentCar = n;
		
		UpdateHearts();
		UpdateStats();
	}
	
	private void UpdateHearts()
	{
		// One heart for each 0.2 of the starting HP, which is (car + 2) * 0.2.
		for(int i = 0; i < hearts.Length; i++)
			hearts[i].SetActive(i < currentCar + 2);
	}
	
	public void NextCar()
	{
		ChangeCar(currentCar + 1);
	}
	public void PrevCar()
	{
		ChangeCar(currentCar - 1);
	}
	
	void Update()
	{
		speed.fillAmount = Mathf.Lerp(speed.fillAmount, speed_, Time.deltaTime * 10);
		handling.fillAmount = Mathf.Lerp(handling.fillAmount, handling_, Time.deltaTime * 10);
		braking.fillAmount = Mathf.Lerp(braking.fillAmount, braking_, Time.deltaTime * 10);
		
		// Either ownership check is enough. Saving inside Update makes the last owned car viewed
		// the one used next time.
		if(UnibillScript.modeBuyed(currentCar) || UnibillScript.carBuyed(currentCar))
		{
			PlayerPrefs.SetInt("car", currentCar);
			buyButton.SetActive(false);
			startButton.gameObject.SetActive(true);
			upgradeButton.isEnabled = true;
		}
		else
		{
			upgradeButton.isEnabled = false;
			buyButton.SetActive(true);
			startButton.gameObject.SetActive(false);
			carPrizeOnButton.text = "Buy";
		}
	}
	
	/// <summary>
	/// Bars drop to 0.1 so they visibly grow back toward the targets. Each upgrade level adds 0.05
	/// to the target. For example, car 1 with two speed upgrades aims its speed bar at 0.6, while
	/// speedU shows 0.7.
	/// </summary>
	private void UpdateStats()
	{
		speed.fillAmount = 0.1f;
		handling.fillAmount = 0.1f;
		braking.fillAmount = 0.1f;
		
		if(currentCar == 0)
		{
			speed_		= 0.3f;
			handling_	= 0.25f;
			braking_	= 0.4f;
		}
		else if(currentCar == 1)
		{
			speed_		= 0.5f;
			handling_	= 0.43f;
			braking_	= 0.52f;
		}
		else if(currentCar == 2)
		{
			speed_		= 0.7f;
			handling_	= 0.61f;
			braking_	= 0.7f;
		}
		else if(currentCar == 3)
		{
			speed_		= 0.8f;
			handling_	= 0.75f;
			braking_	= 0.8f;
		}

		// These outer bars are set before upgrades are added, so they sit 0.2 above the base stat,
		// whatever the upgrade level.
		speedU.fillAmount = speed_ + 0.2f;
		handlingU.fillAmount = handling_ + 0.2f;
		brakingU.fillAmount = braking_ + 0.2f;

		speed_ += 0.05f * PlayerPrefs.GetInt("c_us"+ currentCar,0);
		handling_ += 0.05f * PlayerPrefs.GetInt("c_uh" + currentCar, 0);
		braking_ += 0.05f * PlayerPrefs.GetInt("c_ub" + currentCar, 0);
	}

}
