/*
 * Checks single game rules in isolation: lane mapping and limits, nitro refusal, turning charge
 * into nitro, the revive timeout, injury scoring, panel switching, purchases, random helpers and
 * damage. Several tests call game methods directly, such as Car.ChangeTrack, Game.DamagePlayer and
 * UnibillScript.OnBuy, to pin exact values. The two GnatMisc tests draw 300 times and require
 * every possible outcome to appear.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {

	[Fact]
	public void LanesMapToXAndBackAndChangeOneAtATimeWithinTheRoad() {
		// TrackX and XTrack must undo each other for every lane; lane 0 sits at x = -3.1.
		for (int track = 0; track < StraightEndlessGenerator.numberOfTracks; track++)
			Assert.Equal(track, StraightEndlessGenerator.XTrack(StraightEndlessGenerator.TrackX(track)));
		Assert.Equal(-3.1f, StraightEndlessGenerator.TrackX(0), 4);
		Race();
		NoTraffic();
		Car.ChangeTrack(1);
		Assert.Equal(10, Car.currentTrack);
		// Even a forced step of 5 moves only one lane, from 10 to 11.
		Car.ChangeTrack(5, true);
		Assert.Equal(11, Car.currentTrack);
		Wait(1);
		Car.ChangeTrack(0);
		Assert.Equal(11, Car.currentTrack);
		Do("hold Left");
		Wait(3);
		Do("release Left");
		Assert.Equal(0, Car.currentTrack);
		// At lane 0 a negative step leaves the car in lane 0, on the road.
		Car.ChangeTrack(-3);
		Assert.Equal(0, Car.currentTrack);
	}

	[Fact]
	public void NitroIsRefusedWithNoneOrWithTheRagdollOut() {
		Race();
		NoTraffic();
		Tap("Nitro");
		Assert.False(Game.isNitroActive);
		// Even with two nitros set, pressing A first brings the ragdoll out, and nitro is then
		// refused without spending one.
		BonusManager.instance.nitrosNumber = 2;
		Do("key A");
		Tap("Nitro");
		Assert.False(Game.isNitroActive);
		Assert.Equal(2, BonusManager.instance.nitrosNumber);
	}

	[Fact]
	public void AFullChargeBecomesANitroDroppingTheExcessAndFlashesTheGauge() {
		Race();
		NoTraffic();
		// A charge of 1.03 is past full: one frame turns it into one nitro and sets the charge to
		// 0, dropping the extra 0.03.
		BonusManager.instance.bonusPowerCharge = 1.03f;
		Engine.Frame();
		Assert.Equal(0, BonusManager.instance.bonusPowerCharge);
		Assert.Equal(1, Pref("ni"));
		Assert.Equal(1, Fill("BonusGauge"));
		// The gauge flashes green, then red within 0.15 s; the nitro icon shows only about 1.35 s
		// later, with the gauge drained below 0.1.
		Assert.Equal(255, Find("BonusGauge").GetComponent<UISprite>().color.g);
		Assert.False(Shown("NitroIcon"));
		Wait(0.15f);
		Assert.Equal(255, Find("BonusGauge").GetComponent<UISprite>().color.r);
		Wait(1.2f);
		Assert.True(Shown("NitroIcon"));
		Assert.True(Fill("BonusGauge") < 0.1f);
	}

	[Fact]
	public void WithoutAPressTheReviveCountdownEndsTheRaceKeepingTheLife() {
		UnibillScript.OnBuy(UnibillScript.sergeantMode);
		Race();
		NoTraffic();
		Do("send BonusManager UseLife");
		Assert.Equal(1, Pref("li"));
		Do("hold Gas");
		Wait(1);
		// A mob placed 12 ahead in the player's lane causes the crash; with no press the Revive
		// prompt is gone by 8 s, and by 18 s the main menu has loaded with li still 1.
		Traffic(Player.position.x, 12, -5);
		Wait(8);
		Assert.False(Shown("Revive"));
		Wait(10);
		Assert.Equal("main menu", Application.loadedLevelName);
		Assert.Equal(1, Pref("li"));
	}

	[Fact]
	public void InjuryPointsAreTheNumberBeforePts() {
		Race();
		// The two seeded injuries are worth 15 + 10 = 25 points.
		ragdolldude.instance.injuriesList = new List<string> { "6 broken ribs  +15 pts", "Broken nose  +10 pts" };
		ragdolldude.injurePlayer();
		Assert.StartsWith("+ NEW ", ragdolldude.instance.injuriesList[2]);
		// The new entry's points are read with the same number-before-pts pattern, so the total
		// must be 25 plus that number.
		int added = int.Parse(System.Text.RegularExpressions.Regex.Match(ragdolldude.instance.injuriesList[2], @"(\d+) pts").Groups[1].Value);
		bonesCounter.getBonesTotalScore();
		Assert.Equal(25 + added, bonesCounter.bonesScore);
		// 18 more injuries take the list from 3 to 21 entries, all distinct.
		ragdolldude.instance.injure(18);
		Assert.Equal(21, ragdolldude.instance.injuriesList.Count);
		Assert.Equal(21, ragdolldude.instance.injuriesList.Distinct().Count());
	}

	[Fact]
	public void PanelSwitcherNamesAndNumbers() {
		string[] panels = { "Cash", "Free", "GameOver", "Menu", "Powerup", "Start", "Upgrade", "Unlock", "Panel8", "RoadsPanel" };
		string[] names = { "cash", "free", "gameover", "menu", "powerup", "start", "upgrade", "roads" };
		// Maps each name to a panel index; "roads" goes to 9, RoadsPanel, passing over Unlock and
		// Panel8.
		int[] expected = { 0, 1, 2, 3, 4, 5, 6, 9 };
		for (int i = 0; i < names.Length; i++) {
			// NoCash is switched on before each switch to check that ShowPanel hides it.
			PanelSwitcher.instance.noCashPanel.SetActive(true);
			Do("send UIRoot ShowPanel " + names[i]);
			Assert.Equal(new[] { panels[expected[i]] }, panels.Where(Shown));
			Assert.False(Shown("NoCash"));
		}
		// "shop" also opens RoadsPanel, while 12 matches no panel and hides them all.
		Do("send UIRoot ShowPanel shop");
		Assert.Equal(new[] { "RoadsPanel" }, panels.Where(Shown));
		Do("send UIRoot ShowPanel 12");
		Assert.Empty(panels.Where(Shown));
	}

	[Fact]
	public void PurchasesAreUnpaidAndOnBuyGrantsEachItemOnce() {
		// Buy never pays here: each item logs a failure and its pref stays 0.
		foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
			UnibillScript.Buy(item.Id);
			Assert.Contains("Purchase failed: " + item.Id, Log);
			Assert.Equal(0, Pref(item.Id));
		}
		Assert.True(new[] { "tg", "ni", "li", "car", "c_u1", "c_u2", "c_u3" }.All(k => Pref(k) == 0));
		UnibillScript.OnBuy(UnibillScript.sergeantMode);
		Assert.Equal(new[] { 1, 1, 500, 1, 1, 1 }, new[] { "ni", "li", "tg", "c_u1", "car", UnibillScript.desert }.Select(Pref));
		UnibillScript.OnBuy(UnibillScript.detectiveMode);
		UnibillScript.OnBuy(UnibillScript.detectiveMode);
		// Bought twice, detectiveMode is applied once: from 1, 1, 500, 1 the values become 3, 4,
		// 1500, 2, that is +2 nitros, +3 lives, +1000 tg and +1 car.
		Assert.Equal(new[] { 3, 4, 1500, 1, 2, 1 }, new[] { "ni", "li", "tg", "c_u2", "car", UnibillScript.country }.Select(Pref));
		UnibillScript.OnBuy(UnibillScript.captainCar);
		// captainCar raises car to 3 and leaves tg at 1500.
		Assert.Equal(new[] { 1, 3, 1500 }, new[] { "c_u3", "car", "tg" }.Select(Pref));
		// In test mode removeAds goes through, hides the banner, and no interstitial shows on
		// Home.
		UnibillScript.test = true;
		UnibillScript.Buy(UnibillScript.removeAds);
		Assert.True(UnibillScript.removeAdsBuyed());
		Assert.EndsWith("Tapjoy: banner hidden\n", Log);
		Tap("Home");
		Assert.DoesNotContain("interstitial", Log);
	}

	[Fact]
	public void TheSegmentShuffleKeepsEveryItemAndCanLeaveOneInPlace() {
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 300; i++) {
			// Three items have 6 orders; all must appear, including ones that leave an item where
			// it was, and each draw must hold the same three items.
			int[] shuffled = GnatMisc.RandomPermutation(new[] { 0, 1, 2 }).ToArray();
			Assert.Equal(new[] { 0, 1, 2 }, shuffled.OrderBy(x => x));
			seen.Add(string.Join(",", shuffled));
		}
		Assert.Equal(6, seen.Count);
	}

	[Fact]
	public void ANewLaneSkipsTheTakenLanesAndCanBeTheLast() {
		HashSet<int> seen = new HashSet<int>();
		for (int i = 0; i < 300; i++)
			seen.Add(GnatMisc.NextExcluding(GnatMisc.random, 4, new[] { 1 }));
		Assert.Equal(new[] { 0, 2, 3 }, seen.OrderBy(x => x));
	}

	[Fact]
	public void DamageHasACooldownAndHitsFromAheadAtLowSpeedAreSideHits() {
		Race();
		NoTraffic();
		Wait(1.5f);
		Game.DamagePlayer(0.1f, true);
		Game.DamagePlayer(0.1f, true);
		// The second hit came inside the cooldown, and HP is 0.3.
		Assert.Equal(0.3f, Game.playerHP, 3);
		Game.shield = true;
		Wait(0.2f);
		Game.DamagePlayer(0.1f, true);
		// With the shield on, the next hit after the cooldown takes HP from 0.3 to just 0.25.
		Assert.Equal(0.25f, Game.playerHP, 3);
		// At this low speed a mob hitting from ahead counts as a side hit: it is pushed sideways,
		// HP stays 0.25, and the terrain does not explode.
		MobBehaviour mob = Traffic(Player.position.x, 3, -3);
		for (int i = 0; i < 60 && !mob.rigidbody.useGravity; i++) Engine.Frame();
		Assert.Equal(0.25f, Game.playerHP, 3);
		Assert.NotEqual(0, mob.rigidbody.velocity.x);
		Assert.False(TerrainScript.instance.exploding);
	}
}
