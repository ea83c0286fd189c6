/*
 * Animates speed, handling and braking bars for the car saved under "car": enabling drops the bars
 * to 0.1, UpdateStats sets targets from the car's base values plus bought upgrades, and each frame
 * eases the bars toward them.
 */
using UnityEngine;

public class PanelUpgrade : SingletonBehaviour<PanelUpgrade>
{
	public UILabel nukes;
	public UILabel nitros;
	public UILabel score;

	public UISprite braking;
	public UISprite handling;
	public UISprite speed;
	public UISprite brakingU;
	public UISprite handlingU;
	public UISprite speedU;

	int currentCar ;
	float speed_;
	float handling_;
	float braking_;
	
	void OnEnable()
	{
		currentCar = PlayerPrefs.GetInt("car",0);
		UpdateStats();
		speed.fillAmount =0.1f;
		handling.fillAmount =0.1f;
		braking.fillAmount =0.1f;
	}
	void Update()
	{
		// Lerp clamps its factor to 1, so a frame of 0.1 s or longer snaps the bar to its target.
		speed.fillAmount = Mathf.Lerp(speed.fillAmount,speed_,Time.deltaTime*10);
		handling.fillAmount = Mathf.Lerp(handling.fillAmount,handling_,Time.deltaTime*10);
		braking.fillAmount = Mathf.Lerp(braking.fillAmount,braking_,Time.deltaTime*10);
	}
	public void UpdateStats()
	{

		// Cars outside 0 to 3 keep the previous targets.
		if(currentCar == 0){
			speed_ = 0.3f;
			handling_ = 0.25f;
			braking_ = 0.4f;
		}
		else if(currentCar == 1){
			speed_ = 0.5f;
			handling_ = 0.43f;
			braking_ = 0.52f;
			
		}
		else if(currentCar == 2){
			speed_ = 0.7f;
			handling_ = 0.61f;
			braking_ = 0.7f;
			
		}
		else if(currentCar == 3){
			speed_ = 0.8f;
			handling_ = 0.75f;
			braking_ = 0.8f;

		}

		// The U bars sit 0.2 above base, set before upgrades; car 1 with two speed upgrades
		// targets 0.6 under 0.7.
		speedU.fillAmount = speed_ + 0.2f;
		handlingU.fillAmount = handling_ + 0.2f;
		brakingU.fillAmount = braking_ + 0.2f;
		
		speed_+= 0.05f* PlayerPrefs.GetInt("c_us"+ currentCar,0);
		handling_+= 0.05f* PlayerPrefs.GetInt("c_uh"+ currentCar,0);
		braking_+= 0.05f* PlayerPrefs.GetInt("c_ub"+ currentCar,0);
	}
	
}
