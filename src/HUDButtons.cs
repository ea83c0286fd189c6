/*
 * Turns NGUI presses into game commands, with each instance set to one Action in the inspector. A
 * press runs that action through GameManager, BonusManager, PlayerInput or scene loading. A
 * release clears the steering direction and the gas and brake flags.
 */
using UnityEngine;

public class HUDButtons : MonoBehaviour
{
	public Action action;

	public enum Action
	{
		nitro,
		shoot,
		nuke,
		revive,
		pause,
		home,
		resume,
		restart,
		left,
		right,
		gas,
		brake
	}

	void Start () 
	{
	}
	
	/// <summary>
	/// Gas and brake sit outside the else-if chain, so they are tested on every press. Nitro and
	/// nuke do nothing while paused.
	/// </summary>
	void OnPress (bool isDown)
	{
		if(isDown)
		{
			if(action == Action.shoot)
			{		
				GameManager.instance.playerCarBehaviour.Shoot ();
			}
			else if(action == Action.nitro)
			{		
				UseNitro();
			}
			else if(action == Action.nuke)
			{
				if(!GameManager.instance.pause)
				{
					BonusManager.instance.UseNuke();
				}
			}
			else if(action == Action.revive)
			{		
				if(GameManager.instance.playerHP <= 0)
				{
					BonusManager.instance.UseLife();
				}
			}
			else if(action == Action.pause)
			{		
				GameManager.instance.pause = true;
				HUD.instance.pause.gameObject.SetActive(true);
			}
			else if(action == Action.resume)
			{	
				// The pause panel closes even when the player is dead, but the game stays paused.
				if(GameManager.instance.playerHP > 0)
				{
					GameManager.instance.pause = false;
				}
				HUD.instance.pause.gameObject.SetActive(false);
				HUD.instance.hud.gameObject.SetActive(true);
			}
			else if(action == Action.restart)
			{	
				Application.LoadLevel(Application.loadedLevelName);
			}
			else if(action == Action.home)
			{	
				PluginControler.instance.showOnStartAds();
				Application.LoadLevel("main menu");
			}
			else if(action == Action.left)
			{		
				PlayerInput.instance.buttonDirection = -1;
			}
			else if(action == Action.right)
			{		
				PlayerInput.instance.buttonDirection = 1;
			}

			if(action == Action.gas)
			{		
				GameManager.instance.gassIsPressed = true;
			}
			if(action == Action.brake)
			{		
				GameManager.instance.brakeIsPressed = true;
			}
		}
		else
		{
			// This runs on release for every action, so releasing any button, not only left or
			// right, stops button steering.
			PlayerInput.instance.buttonDirection = 0;
			if(action == Action.gas)
			{		
				GameManager.instance.gassIsPressed = false;
			}
			if(action == Action.brake)
			{		
				GameManager.instance.brakeIsPressed = false;
			} 
		}
	}

	void OnHover (bool isOver)
	{
	}

	public void UseNitro()
	{
		if(!GameManager.instance.pause)
		{
			BonusManager.instance.UseNitro();
		}
	}
}
