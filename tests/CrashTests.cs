/*
 * Drives the race scene through GameTest's commands and checks side hits, head-on crashes,
 * revives, barriers, rockets, pausing, the HUD, debug keys and calls sent by name. Each test
 * enters a race from the menu with Race and mostly calls NoTraffic, so the only cars on the road
 * are the ones it places with Traffic. Time moves only through Wait and Engine.Frame, so every
 * assertion reads the state at those points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CrashTests : GameTest {

	// Races with gas held, so that a head-on hit is a crash, and sends a car at the player.
	static MobBehaviour HeadOn() {
		Race();
		NoTraffic();
		Do("hold Gas");
		Wait(1);
		// A negative speed turns the car 180 degrees, so it starts 12 units ahead in the player's
		// lane and drives back towards the player.
		return Traffic(Player.position.x, 12, -5);
	}

	[Fact]
	public void G8_SideHitPushesTheOtherCarAndLocksSteering() {
		Race();
		NoTraffic();
		Wait(1.5f);
		// The car is placed 0.7 units to the player's right at the same z, so the two cars overlap
		// from the side.
		MobBehaviour mob = Traffic(Player.position.x + 0.7f, 0, 5);
		Engine.Frame();
		Engine.Frame();
		Assert.True(mob.rigidbody.useGravity);
		// The other car is at the larger x, so a push away from the player shows up as a positive
		// x velocity.
		Assert.True(mob.rigidbody.velocity.x > 0);
		Assert.True(Player.GetComponent<AudioSource>().isPlaying);
		Do("hold Right");
		Wait(0.1f);
		// Right has been held for 0.1 s, but the lane is still 10; only after a further 0.3 s does
		// it pass 10.
		Assert.Equal(10, Car.currentTrack);
		Wait(0.3f);
		Do("release Right");
		Assert.True(Car.currentTrack > 10);
		Assert.True(Game.playerHP > 0);
	}

	[Fact]
	public void G9_CrashThrowsTheDriverCountsInjuriesAndEndsTheRace() {
		MobBehaviour mob = HeadOn();
		Wait(1);
		Assert.Equal(0, Game.playerHP);
		Assert.Equal(0, mob.speed);
		Assert.Contains(SoundManager.instance.deathSounds, s => s.isPlaying);
		Assert.True(Player.Find("boom").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(ragdolldude.instance.isEnabled);
		Assert.Equal(0.4f, Time.timeScale);
		Camera crash = Find("CrashCamera").GetComponent<Camera>();
		Assert.Equal(1, crash.depth);
		Assert.Equal(Player.Find("GOAT").Find("GOAT_"), crash.GetComponent<CameraOrbit>().target);
		Assert.Equal(9, ragdolldude.instance.injuriesList.Count);
		Wait(8);
		Assert.True(Count("blood(Clone)") > 0);
		Assert.Contains(Engine.Objects, o => o.name == "injury(Clone)" && o.GetComponent<UILabel>().text.EndsWith("pts"));
		int bones = bonesCounter.bonesScore;
		// The nine injuries counted above bound the bones score between 90 and 180.
		Assert.InRange(bones, 9 * 10, 9 * 20);
		UILabel label = Engine.Objects.Last(o => o.name == "injury(Clone)").GetComponent<UILabel>();
		float y = label.transform.localPosition.y;
		Wait(0.5f);
		Assert.True(label.transform.localPosition.y > y);
		Wait(4);
		Assert.Contains(Engine.Objects, o => o.name == "injury(Clone)" && o.GetComponent<UILabel>().text == "Your injuries earned you " + bones + " Extra points");
		// GameTest cleared PlayerPrefs, so this first race's score plus bones must become the
		// last, high and total score alike.
		int score = Game.score + bones, coins = Game.coins;
		Wait(6);
		Assert.Equal("main menu", Application.loadedLevelName);
		Assert.Contains("Chartboost: interstitial shown at Game Over", Log);
		Assert.Equal(score, Pref("lsc"));
		Assert.Equal(score, Pref("hsc"));
		Assert.Equal(score, Pref("tsc"));
		Assert.Equal(coins, Pref("lg"));
		Assert.Equal(coins, Pref("tg"));
		Assert.True(Shown("GameOver"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ACrashWithSoundSwitchedOffStaysSilent() {
		Tap("Sound");
		HeadOn();
		Wait(1);
		Assert.True(ragdolldude.instance.isEnabled);
		Assert.DoesNotContain(SoundManager.instance.deathSounds.Concat(SoundManager.instance.ragdollSounds), s => s.isPlaying);
	}

	[Fact]
	public void G10_ReviveCountsDownAndReloadsTheRaceKeepingScore() {
		// Buying this pack sets the saved lives to 1, and Revive spends that life back to 0.
		UnibillScript.OnBuy(UnibillScript.sergeantMode);
		Assert.Equal(1, Pref("li"));
		HeadOn();
		Wait(3.1f);
		Assert.True(Shown("Revive"));
		Assert.True(Find("Revive").GetComponent<UIButton>().isEnabled);
		string count = Text("ReviveText");
		Wait(1);
		// The countdown text drops by exactly 1 for each second waited.
		Assert.Equal((int.Parse(count) - 1).ToString(), Text("ReviveText"));
		Game.coins = 5;
		int score = Game.score;
		Tap("Revive");
		Assert.Equal(0, Pref("li"));
		Assert.Equal("City", Application.loadedLevelName);
		Assert.True(Game.playerHP > 0);
		Assert.Equal(5, Game.coins);
		// The score may grow by up to 2 during the reload, but coins must stay at the 5 set just
		// before the tap.
		Assert.InRange(Game.score, score, score + 2);
		Renderer body = Player.GetComponent<MeshRenderer>();
		bool shown = body.enabled;
		Wait(0.1f);
		// The body's renderer flips within 0.1 s, which shows that it blinks after the revive.
		Assert.NotEqual(shown, body.enabled);
	}

	[Fact]
	public void G11_BarrierPushesTheCarBackTwoLanesAndDamagesIt() {
		Race();
		NoTraffic();
		// This waits in 0.25 s steps, for at most 25 s, until the health leaves its starting 0.4.
		for (int i = 0; i < 100 && Game.playerHP == 0.4f; i++) Wait(0.25f);
		Assert.Equal(0.3f, Game.playerHP, 3);
		// The car started in lane 10, where G8 reads it before steering, and two lanes back gives
		// 8.
		Assert.Equal(8, Car.currentTrack);
		Tap("Pause");
		Tap("Restart");
		NoTraffic();
		Game.DamagePlayer(0.3f, true);
		for (int i = 0; i < 100 && Game.playerHP > 0; i++) Wait(0.25f);
		Assert.Equal(0, Game.playerHP);
		Wait(1);
		Assert.True(ragdolldude.instance.isEnabled);
	}

	[Fact]
	public void G12_RocketsDestroyWhatTheyHitAndTurretsHitThePlayer() {
		Race();
		NoTraffic();
		Wait(1);
		MobBehaviour mob = Traffic(Player.position.x, 20, 0);
		Tap("Shoot");
		// The second tap comes at once and makes no new rocket; a tap after 0.5 s makes the second
		// one.
		Tap("Shoot");
		Assert.Equal(1, Count("rocket(Clone)"));
		Wait(0.5f);
		Tap("Shoot");
		Assert.Equal(2, Count("rocket(Clone)"));
		Wait(1.5f);
		Assert.True(mob == null);
		Assert.Equal(0.4f, Game.playerHP);
		GameObject turretRoad = StraightEndlessGenerator.generators[1].segmentPrefabList[1].gameObject;
		Object.Instantiate(turretRoad, Player.position + Vector3.forward * 15, Quaternion.identity);
		Wait(3);
		// The turret road is placed 15 ahead, and within 3 s the health falls from 0.4 to 0.15.
		Assert.Equal(0.15f, Game.playerHP, 3);
	}

	[Fact]
	public void G13_PauseResumeRestartAndHome() {
		Race();
		NoTraffic();
		Tap("Pause");
		Assert.True(Shown("Paused"));
		float z = Player.position.z;
		Wait(1);
		// While paused, the player does not move along z even though a second passes.
		Assert.Equal(z, Player.position.z);
		Tap("Resume");
		Assert.False(Shown("Paused"));
		Wait(1);
		Assert.True(Player.position.z > z);
		GameManager first = Game;
		Tap("Pause");
		Tap("Restart");
		Assert.Equal("City", Application.loadedLevelName);
		Assert.NotSame(first, Game);
		Assert.False(Game.pause);
		Tap("Pause");
		Tap("Home");
		Assert.Equal("main menu", Application.loadedLevelName);
		Assert.True(Shown("Menu"));
		Assert.Contains("interstitial shown at Startup", Log);
	}

	[Fact]
	public void G14_HudShowsScoreCoinsLivesNitrosSpeedAndGauge() {
		PlayerPrefs.SetInt("ni", 2);
		PlayerPrefs.SetInt("li", 1);
		Race();
		NoTraffic();
		Wait(1.5f);
		Tap("Right");
		Wait(1);
		Assert.Equal("2", Text("Nitros"));
		Assert.Equal("1", Text("Lives"));
		Assert.Equal(Game.coins.ToString(), Text("Coins"));
		// The label may lag the live score by up to 2, since the score keeps rising after the
		// label is written.
		Assert.InRange(int.Parse(Text("Score")), Game.score - 2, Game.score);
		float angle = 50 - 270 * Game.speedMultiplier * Game.speed / 90;
		// For example, a speed product of 45 gives 50 - 135 = -85, which (angle + 360) % 360 maps
		// to 275, the range eulerAngles uses.
		Assert.Equal((angle + 360) % 360, Find("SpeedDial").transform.localRotation.eulerAngles.z, 0);
		Assert.Equal(BonusManager.instance.bonusPowerCharge, Fill("BonusGauge"), 1);
		Assert.False(Shown("Revive"));
		Assert.False(Find("UIRoot").GetComponent<HUD>().lifebutton.isEnabled);
	}

	[Fact]
	public void G15_KeyAThrowsTheDriverAndKeyRErasesAndReloads() {
		Race();
		NoTraffic();
		Wait(1);
		Do("key A");
		Wait(0.1f);
		Assert.True(ragdolldude.instance.isEnabled);
		Assert.True(Player.Find("GOAT").Find("GOAT_").GetComponent<Rigidbody>().velocity.magnitude > 1);
		Assert.Equal(0.4f, Time.timeScale);
		PlayerPrefs.SetInt("tg", 100);
		GameManager first = Game;
		Do("key R");
		Assert.Equal(0, Pref("tg"));
		Assert.NotSame(first, Game);
	}

	[Fact]
	public void G16_PublicCallsReachableBySend() {
		Race();
		NoTraffic();
		Wait(1);
		int score = Game.score;
		Do("send GameManager showCrashCopsLabel 3");
		Assert.True(Shown("copCrashLabel"));
		Assert.EndsWith("+ 15", Text("copCrashLabel"));
		Assert.InRange(Game.score - score, 6, 7);
		Wait(2.1f);
		Assert.False(Shown("copCrashLabel"));

		Transform camera = Camera.main.transform;
		float x = camera.position.x;
		Do("send MainCamera Shake");
		Wait(0.05f);
		Assert.NotEqual(x, camera.position.x, 3);

		bool cleared = false;
		// The flag is set only if ClearMobs raises killMobs.
		MobManager.instance.killMobs += () => cleared = true;
		Do("send MobManager ClearMobs");
		Assert.True(cleared);

		Do("send GOAT exitDudesCamera");
		Assert.True(ragdolldude.instance.isEnabled);
		Assert.Equal(-2, Find("CrashCamera").GetComponent<Camera>().depth);

		Traffic(Player.position.x, 3, -5).GetComponent<Rigidbody>();
		Game.speedMultiplier = 1;
		Wait(2);
		Assert.True(TerrainScript.instance.exploding);
		Do("send Terrain reload");
		Assert.False(TerrainScript.instance.exploding);
		// After the reload, the terrain stops exploding and sits back at y -1.
		Assert.Equal(-1, TerrainScript.instance.transform.position.y);

		SoundManager sounds = SoundManager.instance;
		foreach (string call in new[] { "playSlowMoton", "PlayClickSound", "PlayBonesCountSound", "PlayBonesSumSound", "CoinPickUp" })
			Do("send SoundManager " + call);
		Assert.True(sounds.ragdollSounds[3].isPlaying && sounds.clickSound.isPlaying && sounds.bonesCounting.isPlaying && sounds.bonesSum.isPlaying && sounds.coin.isPlaying);
	}
}
