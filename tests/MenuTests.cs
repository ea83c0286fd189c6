/*
 * Checks the menu scene that GameTest loads: its panels and markers, the sound switch, car
 * browsing, unlocking, upgrading, the shop, the game over panel, free cash and video rewards,
 * purchases, map selection and the moving scenery. Tests tap named buttons and then read
 * PlayerPrefs keys, label texts, sprite fills and the printed log. Because GameTest clears
 * PlayerPrefs first, each test starts with no cash and only what it sets or buys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void M1_MenuOpensWithMarkersAndMusicThatPlaysOnceAcrossLevels() {
		Assert.True(Shown("Menu"));
		Assert.False(Shown("GameOver"));
		Assert.True(Shown("ButtonsOn"));
		Assert.False(Shown("AccelOn"));
		Assert.True(Shown("SoundOn"));
		// The prefs were just cleared, so this 1 is written by the menu itself on startup.
		Assert.Equal(1, Pref("c_u0"));
		Race();
		Tap("Pause");
		Tap("Home");
		Assert.True(Shown("Menu"));
		// The cast works because FindObjectsOfType builds an array of the asked type; Single then
		// shows the music object came back to the menu without a second copy.
		MusicManager[] music = (MusicManager[])Object.FindObjectsOfType(typeof(MusicManager));
		Assert.Single(music);
		AudioSource source = music[0].GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.Equal(0.5f, source.volume);
	}

	[Fact]
	public void M2_PanelButtonsSwitchPanelsAndCloseTheNoCashPopup() {
		Tap("Cars");
		Assert.True(Shown("Start"));
		Assert.False(Shown("Menu"));
		Tap("UpgradeCar");
		Assert.True(Shown("Upgrade"));
		Tap("Home");
		Assert.True(Shown("Menu"));
		Assert.Contains("interstitial shown at Startup", Log);
		Tap("Cars");
		Tap("StartButton");
		Assert.True(Shown("Unlock"));
		// EndsWith proves that hiding the banner was the last thing printed.
		Assert.EndsWith("Tapjoy: banner hidden\n", Log);
		Tap("Car3Unlock");
		Assert.True(Shown("NoCash"));
		PlayerPrefs.SetInt("car", 2);
		// The car pref was set to 2, and selecting Car0 must write it back to 0.
		Tap("Car0Select");
		Assert.True(Shown("Start"));
		Assert.False(Shown("NoCash"));
		Assert.Equal(0, Pref("car"));
	}

	[Fact]
	public void M3_SoundButtonFlipsSoundClickVolumesMarkerAndMusic() {
		Tap("Sound");
		Assert.Equal(0, Pref("sound"));
		Assert.False(Shown("SoundOn"));
		// includeInactive is true, so click sounds on hidden panels are checked too.
		Assert.All(Find("UIRoot").GetComponentsInChildren<UIPlaySound>(true), s => Assert.Equal(0, s.volume));
		Assert.Equal(0, One<MusicManager>().GetComponent<AudioSource>().volume);
		Tap("Sound");
		Assert.Equal(1, Pref("sound"));
		Assert.True(Shown("SoundOn"));
		Assert.All(Find("UIRoot").GetComponentsInChildren<UIPlaySound>(true), s => Assert.Equal(1, s.volume));
		Assert.Equal(0.5f, One<MusicManager>().GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void M4_CarBrowserWrapsAndShowsStatsHeartsAndBuyOrStart() {
		PlayerPrefs.SetInt("c_us0", 2);
		Tap("Cars");
		Wait(1);
		Assert.Equal(0.4f, Fill("Speed"), 2);
		// With c_us0 at 2, the base Speed bar fills 0.4 and the upgraded bar fills 0.5.
		Assert.Equal(0.5f, Fill("SpeedUpgraded"), 2);
		Assert.True(Shown("Heart2"));
		Assert.False(Shown("Heart3"));
		Assert.True(Shown("StartButton"));
		Assert.True(Find("UpgradeCar").GetComponent<UIButton>().isEnabled);
		Tap("NextCar");
		Assert.True(Shown("Heart3"));
		Assert.True(Shown("CarPreview1"));
		Assert.True(Shown("BuyCar"));
		Assert.False(Shown("StartButton"));
		Assert.False(Find("UpgradeCar").GetComponent<UIButton>().isEnabled);
		Assert.Equal(0, Pref("car"));
		Tap("BuyCar");
		Assert.Contains("Purchase failed: " + UnibillScript.sergeantCar, Log);
		Tap("PrevCar");
		Tap("PrevCar");
		// From car 1, two steps back land on car 3, which shows the browser wraps past the first
		// car.
		Assert.True(Shown("CarPreview3"));
		Assert.True(Shown("Heart5"));
	}

	[Fact]
	public void M5_UnlockPanelPaysFromCashOrShowsThePopup() {
		PlayerPrefs.SetInt("tg", 1500);
		Tap("Cars");
		Tap("StartButton");
		Wait(1);
		Assert.Equal(0.52f, Fill("Car1Braking"), 2);
		Assert.True(Shown("Car0Select"));
		Assert.False(Shown("Car0Unlock"));
		Assert.True(Shown("Car1Unlock"));
		Tap("Car1Unlock");
		// Unlocking car 1 takes the cash from 1500 to 500; car 2 is then refused and the 500
		// stays.
		Assert.Equal(500, Pref("tg"));
		Assert.Equal(1, Pref("c_u1"));
		Assert.False(Shown("NoCash"));
		Tap("Car2Unlock");
		Assert.Equal(500, Pref("tg"));
		Assert.True(Shown("NoCash"));
		Tap("Car2Pack");
		Assert.Contains("Purchase failed: " + UnibillScript.detectiveMode, Log);
		Assert.Equal(0, Pref(UnibillScript.detectiveMode));
	}

	[Fact]
	public void M6_UpgradePanelShowsTheSavedCarsBars() {
		UnibillScript.OnBuy(UnibillScript.detectiveCar);
		PlayerPrefs.SetInt("c_uh2", 2);
		Tap("Cars");
		Tap("UpgradeCar");
		Wait(1);
		Assert.Equal(0.71f, Fill("UpgradeHandling"), 2);
		Assert.Equal(0.81f, Fill("UpgradeHandlingUpgraded"), 2);
		Assert.Equal(0.7f, Fill("UpgradeSpeed"), 2);
	}

	[Fact]
	public void M7_ShopPreviewsAcceptsBuysAndSavesPowerups() {
		Assert.False(Shown("ShopPanel"));
		Tap("Shop");
		Assert.True(Shown("Car0Selected"));
		Assert.False(Shown("ShopMain"));
		Tap("Car1");
		Assert.True(Shown("Car1Selected"));
		Assert.True(Shown("ShopBuy"));
		// A second tap on the already selected Car1 opens the shop panel.
		Tap("Car1");
		Assert.True(Shown("ShopPanel"));
		Assert.Equal(0, Pref("car"));
		Tap("ShopBuy");
		Assert.Equal(1, Pref("c_u1"));
		Assert.False(Shown("ShopBuy"));
		Tap("Shield");
		Assert.True(Find("Shield").transform.Find("ON").gameObject.activeSelf);
		Assert.False(Find("Boost").transform.Find("ON").gameObject.activeSelf);
		Tap("SavePowerup");
		Assert.Equal(1, Pref("p"));
		Tap("Car1");
		Assert.Equal(1, Pref("car"));
		Assert.False(Shown("ShopPanel"));
		Assert.True(Shown("ShopMain"));
		Tap("Play");
		Assert.Equal(1, Application.loadedLevel);
		Tap("Pause");
		Tap("Home");
		Do("key P");
		// Key P puts the car choice and the car 1 unlock back to 0.
		Assert.Equal(0, Pref("car"));
		Assert.Equal(0, Pref("c_u1"));
		Tap("Shop");
		Tap("Boost");
		Tap("ShopBuy");
		Assert.Equal(1, Pref("b_u"));
		Assert.False(Shown("ShopBuy"));
	}

	[Fact]
	public void M8_GameOverPanelShowsScoresAndCountsGames() {
		Tap("Sound");
		Race();
		Game.AddScore(120);
		Game.coins = 7;
		string score = Game.score.ToString();
		Do("send GameManager GoToMenu");
		Wait(0.1f);
		Assert.True(Shown("GameOver"));
		Assert.Equal(score, Text("HighScore"));
		Assert.Equal(score, Text("LastScore"));
		Assert.Equal("7", Text("LastCash"));
		Assert.Equal(0, Pref("gamenumber"));
		Assert.All(Find("UIRoot").GetComponentsInChildren<UIPlaySound>(true), s => Assert.Equal(0, s.volume));
		Tap("Home");
		Race();
		string second = Game.score.ToString();
		Do("send GameManager GoToMenu");
		Wait(0.1f);
		// The first game, raised by 120, stays the high score, while the last score shows the
		// second game.
		Assert.Equal(score, Text("HighScore"));
		Assert.Equal(second, Text("LastScore"));
		Assert.Equal(1, Pref("gamenumber"));
	}

	[Fact]
	public void M9_CounterPanelsShowNitrosLivesAndCash() {
		PlayerPrefs.SetInt("ni", 3);
		PlayerPrefs.SetInt("li", 2);
		PlayerPrefs.SetInt("tg", 700);
		Tap("FreeStuff");
		Assert.Equal("3", Text("FreeNitros"));
		Assert.Equal("700", Text("FreeTotal"));
		Assert.Equal("2", Text("Revives"));
		Tap("Home");
		Tap("Powerups");
		Assert.Equal("2", Text("PowerupLives"));
		Assert.Equal("3", Text("PowerupNitros"));
		Tap("Home");
		Tap("CashShop");
		Assert.Equal("3", Text("CashNitros"));
		Assert.Equal("700", Text("CashTotal"));
	}

	[Fact]
	public void M10_FreeCashAndVideoAdsPayOnceEach() {
		Tap("FreeStuff");
		Tap("FreeCash");
		Assert.Equal(500, Pref("tg"));
		Assert.False(Shown("FreeCash"));
		Tap("Vungle");
		// Free cash pays 500 and the first video pays 500 more; the second video pays nothing.
		Assert.Equal(1000, Pref("tg"));
		Assert.Contains("Vungle: video ad shown", Log);
		Assert.NotEqual("", PlayerPrefs.GetString("lastvid"));
		Tap("Vungle");
		Assert.Equal(1000, Pref("tg"));
		Tap("Facebook");
		Assert.Contains("AdColony: video ad shown in zone " + PluginsConfig.adColonyZoneId, Log);
		Assert.NotEqual("", PlayerPrefs.GetString("lastfb"));
		Assert.False(Find("Facebook").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void M11_PurchasesEndUnpaidAndRemoveAdsRefreshesTheCashPanel() {
		Assert.Equal(9, Unibiller.AllPurchasableItems.Length);
		Tap("CashShop");
		PlayerPrefs.SetInt("tg", 300);
		Tap("RemoveAds");
		Assert.Contains("Purchase failed: " + UnibillScript.removeAds, Log);
		Assert.Equal("300", Text("CashTotal"));
		Assert.True(Shown("RemoveAds"));
		Tap("Restore");
		Assert.Contains("Transactions restored.", Log);
		// Restore leaves this pref at 0, so only OnBuy hides the button, and that shows after a
		// short wait.
		Assert.Equal(0, Pref(UnibillScript.removeAds));
		UnibillScript.OnBuy(UnibillScript.removeAds);
		Wait(0.1f);
		Assert.False(Shown("RemoveAds"));
		Assert.EndsWith("Tapjoy: banner hidden\n", Log);
	}

	[Fact]
	public void M12_MapSelectLoadsOwnedMapsAndSellsTheOthers() {
		Tap("Roads");
		Assert.True(Shown("DesertLock"));
		Assert.False(Shown("DesertUnlock"));
		Assert.EndsWith("Tapjoy: banner hidden\n", Log);
		Tap("Desert");
		Assert.Contains("Purchase failed: " + UnibillScript.desert, Log);
		// A failed purchase leaves level 0 loaded.
		Assert.Equal(0, Application.loadedLevel);
		UnibillScript.OnBuy(UnibillScript.desert);
		Wait(0.1f);
		Assert.True(Shown("DesertUnlock"));
		Assert.False(Shown("DesertLock"));
		Tap("Desert");
		Assert.Equal("Desert", Application.loadedLevelName);
	}

	[Fact]
	public void M13_MoreGamesOpensThePublishersPage() {
		Tap("MoreGames");
		Assert.Contains("Open URL: http://publisher.example/more-apps/index.php?id=android", Log);
	}

	[Fact]
	public void M14_SceneryLoopsBendsStandsUpAndFitsTheCarCamera() {
		Transform road = Find("MenuRoad").transform;
		Material bent = Find("MenuRoad").GetComponent<Renderer>().sharedMaterial;
		float z = road.position.z;
		Transform figure = Find("Figure").transform;
		Wait(3);
		Assert.NotEqual(z, road.position.z);
		Assert.NotEqual(0, bent.GetVector("_QOffset").x);
		Assert.False(figure.GetComponent<Animation>().IsPlaying("death"));
		Wait(1.5f);
		// The death animation starts somewhere between 3 and 4.5 s, and the figure then moves on
		// along z.
		Assert.True(figure.GetComponent<Animation>().IsPlaying("death"));
		float standing = figure.position.z;
		Wait(1.5f);
		Assert.True(figure.position.z > standing + 1);
		Tap("Cars");
		Wait(0.1f);
		Rect rect = Find("CarCamera").GetComponent<Camera>().rect;
		// 10 * 0.5773503 * 800 / 480 is about 9.6225; 2 divided by that is about 0.2078, and half
		// of it is about 0.1039, so rect.x should be about 0.3961.
		Assert.Equal(0.5f - 2 / (10 * 0.5773503f * 800 / 480f) / 2, rect.x, 3);
		Assert.True(rect.height > 0 && rect.width > 0);
	}
}
