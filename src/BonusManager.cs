/*
 * Keeps counts of three consumable bonuses (lives, nukes, nitros), spends them through the Use
 * methods and copies each count the instance changes into PlayerPrefs, so Start can reload them
 * later. When bonusPowerCharge reaches 1, Update grants one of the current bonus and picks the
 * next one. The static helpers read and change the stored counts and cash in PlayerPrefs directly,
 * without touching the instance fields.
 */
using UnityEngine;

public class BonusManager : SingletonBehaviour<BonusManager>
{
	public enum Bonuses { Lives, Nukes, Nitro }

	public int nukesNumber;
	public int livesNumber;
	public int nitrosNumber;
	
	/// <summary>
	/// Filled elsewhere; Update treats 1.0 or more as full and resets it to 0, so a charge of 1.3
	/// loses the extra 0.3.
	/// </summary>
	public float bonusPowerCharge;

	/// <summary>
	/// Holds a Bonuses value cast to int; any value other than Lives or Nukes falls into the Nitro
	/// branch in Update.
	/// </summary>
	public int currentBonus;
	
	public void UseNuke(){
		if(nukesNumber > 0)
		{
			nukesNumber--;
			MobBehaviour.NukeMobs();
            PlayerPrefs.SetInt("nu", nukesNumber);
		}
	}
	
	public void UseLife(){
		// A life is spent only once GameManager reports a respawn is ready; earlier calls leave
		// the count unchanged.
		if(livesNumber > 0 && GameManager.instance.respawnReady){
			livesNumber--;
			GameManager.instance.Respawn();
            PlayerPrefs.SetInt("li", livesNumber);
		}
	}
	
	public void UseNitro(){
		// Nitro is refused when the player's speed multiplier is above 2, when the ragdoll is
		// enabled or when nitro is already active; the count drops only after every check passes.
		if(nitrosNumber > 0 && GameManager.instance.playerCarBehaviour.speedMultipler <= 2f){
			
			if(ragdolldude.instance.isEnabled || GameManager.instance.isNitroActive){return;}
			nitrosNumber--;
			
			GameManager.instance.startNitro();
            PlayerPrefs.SetInt("ni", nitrosNumber);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bonusPowerCharge >= 1.0f){
			bonusPowerCharge = 0;
			
			if(currentBonus == (int)Bonuses.Lives){
				livesNumber++;
                PlayerPrefs.SetInt("li", livesNumber);
			}
			else if(currentBonus == (int)Bonuses.Nukes){
				nukesNumber++;
                PlayerPrefs.SetInt("nu", nukesNumber);
			}
			else{
				nitrosNumber++;
                PlayerPrefs.SetInt("ni", nitrosNumber);

			}
			
			int t = GnatMisc.random.Next(6);

			t = 3;

			if(t == 0){
				currentBonus  = (int)Bonuses.Lives;
			}else
			if(t < 3){
				currentBonus  = (int)Bonuses.Nukes;
			}else{
				currentBonus  = (int)Bonuses.Nitro;
			}

            HUD.instance.UpdatePowerupIcon();
		}
	}
	
	void Awake()
	{
		currentBonus = GnatMisc.random.Next(3);
		currentBonus = (int)Bonuses.Nitro;
	}

	// Use this for initialization
	void Start () {
		livesNumber =  PlayerPrefs.GetInt("li", 0);
		nitrosNumber =  PlayerPrefs.GetInt("ni", 0);
		nukesNumber =  PlayerPrefs.GetInt("nu", 0);
	}

	/// <summary>
	/// Writes PlayerPrefs only: a running manager keeps the values it read in Start, and its next
	/// write stores its own field over this sum.
	/// </summary>
	public static void addNitros(int nitrosNumber)
	{
		PlayerPrefs.SetInt("ni", getNitros() + nitrosNumber);
	}

	public static int getNitros()
	{
		// With no default given, Unity returns 0 when the key is absent.
		return PlayerPrefs.GetInt("ni");
	}

	public static void addRevives(int revivesNumber)
	{
		PlayerPrefs.SetInt("li", getRevives() + revivesNumber);
	}

	public static int getRevives()
	{
		return PlayerPrefs.GetInt("li");
	}

	public static void addCash(int cashNumber)
	{
		PlayerPrefs.SetInt("tg", getCash() + cashNumber);
	}

	/// <summary>
	/// Has no lower bound, so paying 30 from a stored 20 leaves -10.
	/// </summary>
	public static void payWithCash(int cashNumber)
	{
		PlayerPrefs.SetInt("tg", getCash() - cashNumber);
	}

	public static int getCash()
	{
		return PlayerPrefs.GetInt("tg", 0);
	}
}
