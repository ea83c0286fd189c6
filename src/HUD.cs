/*
 * Drives the in-game HUD from GameManager and BonusManager state. Update spreads its work over
 * five frames by cycling the pass counter, so each group of widgets refreshes once every fifth
 * frame. The bonus power slider eases toward the current charge every frame, except while
 * PowerupIconBlow flashes it. UpdatePowerupIcon starts that flash, which sets powerupResetting so
 * the easing leaves the full bar alone until the flash ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD : SingletonBehaviour<HUD>
{
	public UIButton lifebutton;
	public UIButton nitrobutton;
	public UIPanel hud;
	public UIPanel pause;
	public GameObject doublePoints;
	public UILabel gold;
	public UISprite speedArrow;
	public UILabel score;
	public UILabel time;
	public UILabel nitros;
	public UILabel lives;
	public UIButton turbo;
	public UISprite bonusPowerSlider;
	public UILabel reviveText;
	public GameObject reviveButton;
	public UISprite nitro;
	bool powerupResetting;
	public UIPlaySound[] uiPlaySounds;

	/// <summary>
	/// Maps 0..1 onto the needle's z angle: 0 gives 50 degrees, 0.5 gives -85 and 1 gives -220.
	/// Values above 1 turn the needle further.
	/// </summary>
	void SetSpeed (float normalizedSpeed) 
	{
		Vector3 normAng = speedArrow.transform.localRotation.eulerAngles;
		float speedAng = -270 * (normalizedSpeed) + 50;
		normAng.z = speedAng;
		speedArrow.transform.localRotation = Quaternion.Euler(normAng);
	}

	void Start()
	{
	}

	void OnDisable()
	{
	}

	int pass = 0;

	public void UpdatePowerupIcon()
	{
		StartCoroutine (PowerupIconBlow());
	}

	/// <summary>
	/// Fills the slider and alternates its colour ten times at 0.1 s steps, so the flash lasts
	/// about one second. After a further 0.185 s it shows the nitro icon, but only if Nitro is
	/// still the current bonus.
	/// </summary>
	IEnumerator PowerupIconBlow()
	{
		bonusPowerSlider.fillAmount = 1;
		powerupResetting = true;
		for (int i = 0; i < 10; i++) 
		{
			Color col;
			if(i % 2 == 0)
			{
				col = new Color(0, 255, 0);
			}
			else
			{
				col = new Color(255, 255, 255);
			}

			bonusPowerSlider.color = col;
			yield return (new WaitForSeconds(0.1f));
		}

		// Clearing the flag hands the slider back to the easing in Update.
		powerupResetting = false; 

		yield return(new WaitForSeconds (0.185f));
		if(BonusManager.instance.currentBonus == (int)BonusManager.Bonuses.Nitro)
		{
			nitro.gameObject.SetActive(true);
		}
	}

	void Update()
	{
		// Only one branch runs per frame, and pass 4 resets to 0.
		if (pass == 0)
		{
			if(GameManager.instance.oppositeLane && GameManager.instance.playerHP > 0)
			{
				doublePoints.SetActive(true);
			}
			else
			{
				doublePoints.SetActive(false);
			}
			pass = 1;
		}
		else if (pass == 1)
		{
			// A speed times multiplier of 90 reaches full scale, so 45 puts the needle at -85
			// degrees.
			SetSpeed (GameManager.instance.speedMultiplier * GameManager.instance.speed / 90);

			pass = 2;
		}
		else if (pass == 2)
		{
			nitros.text = BonusManager.instance.nitrosNumber.ToString ();
			score.text = GameManager.instance.score.ToString ();
			pass = 3;
		}
		else if (pass == 3)
		{
			// The life button is enabled only when a spare life exists and the player is dead.
			lifebutton.isEnabled = BonusManager.instance.livesNumber > 0 && GameManager.instance.playerHP <= 0.0f;
			pass = 4;
		}
		else if (pass == 4)
		{
			gold.text = GameManager.instance.coins.ToString ();
			lives.text = GameManager.instance.livesCount.ToString ();
			pass = 0;
		}

		if(!powerupResetting)
		{
			bonusPowerSlider.fillAmount = Mathf.Lerp(bonusPowerSlider.fillAmount, BonusManager.instance.bonusPowerCharge, Time.deltaTime * 10);
		}
	}

}
