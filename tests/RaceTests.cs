/*
 * Drives whole races through the GameTest helpers and checks what the player would see: spawning,
 * lane changes, speed control, nitro, traffic, the nuke and coins. Each test starts a race with
 * Race() and mostly calls NoTraffic() so that collisions cannot disturb the values it measures. It
 * then alternates simulated input (Do, Tap) with Wait and asserts on static game state such as
 * Game, Car and MobBehaviour.activeMobs. Preferences are set before Race() so the race starts with
 * them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest {

	[Fact]
	public void G1_RaceSpawnsTheSavedCarAndBuildsTheRoadAhead() {
		// The start-of-race assertions below expect this purchase to be in effect.
		UnibillScript.OnBuy(UnibillScript.detectiveCar);
		Race();
		NoTraffic();
		Assert.Equal("player", Player.name);
		Assert.Equal(0.8f, Game.playerHP, 3);
		Assert.True(Game.speed > 10 && Game.speed < 11);
		Transform camera = Camera.main.transform;
		// Camera height, wheel angle and road material are sampled before the wait so the later
		// checks can show that each one changed while driving.
		float high = camera.position.y;
		Assert.True(Count("coin(Clone)") > 0);
		// Six children in generatorA at the start, fewer after eight seconds, and some in
		// generatorC, show the road is built ahead and dropped behind.
		Assert.Equal(6, Find("generatorA").transform.childCount);
		float wheel = Player.Find("wheel0").localRotation.eulerAngles.x;
		Material road = Find("generatorA").transform.Cast<Transform>().First().GetComponent<Renderer>().sharedMaterial;
		Wait(8);
		Assert.True(camera.position.y < high);
		Assert.InRange(camera.position.z, Player.position.z - 3, Player.position.z);
		// The car must end up more than 40 units past z = -4950, proving it moved forward.
		Assert.True(Player.position.z > -4950 + 40);
		Assert.True(StraightEndlessGenerator.lastGeneratedSegment.gameObject.transform.position.z > Player.position.z);
		Assert.True(Find("generatorA").transform.childCount < 6);
		Assert.True(Find("generatorC").transform.childCount > 0);
		Assert.NotEqual(wheel, Player.Find("wheel0").localRotation.eulerAngles.x);
		// The light must sit exactly on the player, with no lag.
		Assert.Equal(Player.position, Find("CarLight").transform.position);
		Assert.NotEqual(0, road.GetVector("_QOffset").x);
	}
}

public class DrivingTests : GameTest {

	[Fact]
	public void G2_ButtonsTiltAndTouchChangeLaneOnceTheStartLockEnds() {
		Race();
		NoTraffic();
		// A visible Left button means button steering is active in this first race.
		Assert.True(Shown("Left"));
		Do("hold Right");
		Wait(0.5f);
		Do("release Right");
		// The first short hold stops in lane 10, while the longer hold below reaches the last
		// lane, so holding keeps stepping lanes until the edge of the road.
		Assert.Equal(10, Car.currentTrack);
		Wait(0.5f);
		Do("hold Right");
		Wait(3);
		Do("release Right");
		Assert.Equal(StraightEndlessGenerator.numberOfTracks - 1, Car.currentTrack);
		Assert.Equal(StraightEndlessGenerator.TrackX(31), Player.position.x, 2);

		Tap("Pause");
		Tap("Home");
		// After key P the next race hides the Left button, so steering is no longer by buttons.
		Do("key P");
		Race();
		NoTraffic();
		Assert.False(Shown("Left"));
		Wait(1);
		// A one-second tilt must move the car past lane 10, and a level second afterwards must
		// leave the lane unchanged.
		Do("tilt 0.5 0 0");
		Wait(1);
		Do("tilt 0 0 0");
		int track = Car.currentTrack;
		Assert.True(track > 10);
		Wait(1);
		Assert.Equal(track, Car.currentTrack);

		// Steering mode 2 is written straight to prefs and picked up on Restart; a touch at x 700
		// moves right and one at 100 moves left.
		PlayerPrefs.SetInt("steering", 2);
		Tap("Pause");
		Tap("Restart");
		NoTraffic();
		Wait(1.5f);
		Do("touch 700");
		Wait(0.5f);
		// A touch with no position ends the touch.
		Do("touch");
		track = Car.currentTrack;
		Assert.True(track > 10);
		Wait(1);
		Assert.Equal(track, Car.currentTrack);
		Do("touch 100");
		Wait(0.5f);
		Do("touch");
		Assert.True(Car.currentTrack < track);
	}

	[Fact]
	public void G3_GasAndBrakeMoveTheSpeedMultiplierWithinItsRange() {
		Race();
		NoTraffic();
		Wait(1);
		// 0.675 is the multiplier with no pedal; gas raises it into [1, 2], brake lowers it into
		// [0.1, 0.4], and it returns near 0.675 within three seconds of release.
		Assert.Equal(0.675f, Game.speedMultiplier, 2);
		Do("hold Gas");
		Wait(2);
		Assert.InRange(Game.speedMultiplier, 1, 2);
		Do("release Gas");
		Wait(3);
		Assert.Equal(0.675f, Game.speedMultiplier, 1);
		Do("hold Brake");
		Wait(2);
		Assert.InRange(Game.speedMultiplier, 0.1f, 0.4f);
		Do("release Brake");
		Wait(3);
		Do("hold Gas");
		// Hovering Gas while it is held logs the current Time.time, and the held press must still
		// count, reaching at least 1.3.
		Do("hover Gas");
		Engine.Frame();
		Assert.EndsWith(Time.time + "\n", Log);
		Wait(2);
		Assert.InRange(Game.speedMultiplier, 1.3f, 2);
	}

	[Fact]
	public void G4_NitroSpendsOneForSixSecondsWithSirensAndTurbo() {
		// With two nitros the first tap spends one, and a second tap while nitro runs spends
		// nothing.
		PlayerPrefs.SetInt("ni", 2);
		Race();
		NoTraffic();
		Wait(1);
		Tap("Nitro");
		Assert.True(Game.isNitroActive);
		Assert.Equal(1, Pref("ni"));
		Assert.True(SoundManager.instance.turboSound.isPlaying);
		Wait(0.1f);
		// Sirens run during nitro and pause again once it ends about six seconds later.
		Assert.All(Player.GetComponentsInChildren<Siren>(), s => Assert.False(s.pause));
		Assert.True(Player.Find("siren").Find("BlueLight").GetComponent<Renderer>().enabled);
		Tap("Nitro");
		Assert.Equal(1, Pref("ni"));
		Wait(2);
		Assert.True(Game.speedMultiplier > 1.2f);
		Wait(4);
		Assert.False(Game.isNitroActive);
		Assert.False(SoundManager.instance.turboSound.isPlaying);
		Assert.All(Player.GetComponentsInChildren<Siren>(), s => Assert.True(s.pause));
	}

	[Fact]
	public void G5_TrafficComesDownItsLaneAndIsRemovedBehind() {
		Race();
		Wait(6);
		Assert.NotEmpty(MobBehaviour.activeMobs);
		foreach (GameObject mob in MobBehaviour.activeMobs) {
			float speed = mob.GetComponent<MobBehaviour>().speed;
			// A moving mob's speed sign must match its side of the road: negative speed only where
			// x is negative.
			Assert.True(speed == 0 || (mob.transform.position.x < 0) == (speed < 0));
			// No mob may linger more than 36 units behind the player, and at least one must be
			// over 50 ahead.
			Assert.True(mob.transform.position.z > Player.position.z - 36);
		}
		Assert.Contains(MobBehaviour.activeMobs, m => m.transform.position.z > Player.position.z + 50);
	}

	[Fact]
	public void G6_NukeBlowsUpTrafficAheadNearestFirstAndHoldsTraffic() {
		PlayerPrefs.SetInt("nu", 1);
		Race();
		// The near mob must be disabled within 0.3 s while the far one is still active, and the
		// far one by 1 s, so the blasts go nearest first.
		MobBehaviour near = Traffic(2, 10, 0), far = Traffic(2, 40, 0);
		Wait(0.1f);
		Tap("Nuke");
		Assert.Equal(0, Pref("nu"));
		Wait(0.3f);
		Assert.False(near.enabled);
		Assert.True(far.enabled);
		Assert.True(near.transform.Find("exp").GetComponent<ParticleSystem>().isPlaying);
		Wait(0.7f);
		Assert.False(far.enabled);
		Assert.False(far.GetComponent<Collider>().enabled);
		Wait(6);
		// Unity's overloaded == makes destroyed objects equal null, so both mobs have been
		// destroyed.
		Assert.True(near == null && far == null);
		Assert.Empty(MobBehaviour.activeMobs);
	}

	[Fact]
	public void G7_CoinsScoreDoubleOnTheOppositeSideAndFlyToTheHud() {
		Race();
		NoTraffic();
		Wait(1);
		// Coins score 18–19 here with DoublePoints shown, and 9–10 after moving right to the other
		// side, half as much.
		Assert.True(Shown("DoublePoints"));
		int score = Game.score;
		GameObject prefab = MobManager.instance.coinPrefab;
		GameObject coin = (GameObject)Object.Instantiate(prefab, Player.position + Vector3.forward, Quaternion.identity);
		Wait(0.1f);
		Assert.InRange(Game.score - score, 18, 19);
		// The collected coin is reparented to the main camera so it can fly to the HUD.
		Assert.Equal(Camera.main.transform, coin.transform.parent);
		Wait(1.5f);
		Assert.True(Game.coins >= 1);
		// Each coin adds 0.04 to the charge, so 25 coins fill it to 1.
		Assert.Equal(0.04f * Game.coins, BonusManager.instance.bonusPowerCharge, 3);
		Assert.Equal(Game.coins.ToString(), Text("Coins"));
		// The coin's monetka child is switched off once its flight ends.
		Assert.False(coin.transform.Find("monetka").gameObject.activeSelf);
		Do("hold Right");
		Wait(0.6f);
		Do("release Right");
		Wait(1);
		Assert.False(Shown("DoublePoints"));
		score = Game.score;
		Object.Instantiate(prefab, Player.position + Vector3.forward, Quaternion.identity);
		Wait(0.1f);
		Assert.InRange(Game.score - score, 9, 10);
	}
}
