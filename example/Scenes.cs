// The game's scenes, which Unity keeps outside the scripts: each builder makes a level's objects from the game's
// own classes, with the fields and wiring that the scripts use. Art is a blank placeholder: renderers without
// meshes, materials with only their shader's name.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Levels 1 to 3 share one builder, Race, and differ here only in their number and name.
	/// </summary>
	public static void Register() {
		Engine.RegisterLevel(0, "main menu", Menu);
		Engine.RegisterLevel(1, "City", Race);
		Engine.RegisterLevel(2, "Desert", Race);
		Engine.RegisterLevel(3, "Country", Race);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, or world
	/// coordinates when there is none.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
	static UILabel Label(string name, GameObject parent, string text = "") {
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}
	static UISprite Sprite(string name, GameObject parent) { return Obj(name, parent).AddComponent<UISprite>(); }
	/// <summary>
	/// Always six sprites, three plain then three upgraded, each in the order Braking, Handling,
	/// Speed; prefix "Car2" gives Car2Braking up to Car2SpeedUpgraded. Callers take indices 0 to 2
	/// for the base bars and 3 to 5 for the fields ending in U.
	/// </summary>
	static UISprite[] Bars(string prefix, GameObject parent) {
		string[] names = { "Braking", "Handling", "Speed" };
		UISprite[] bars = new UISprite[6];
		for (int i = 0; i < 6; i++) bars[i] = Sprite(prefix + names[i % 3] + (i < 3 ? "" : "Upgraded"), parent);
		return bars;
	}
	/// <summary>
	/// Every button gets a UIButton and a UIPlaySound before the T component; T is what comes back,
	/// so callers that need the UIButton fetch it with GetComponent.
	/// </summary>
	static T Button<T>(string name, GameObject parent) where T : Component, new() {
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>();
		go.AddComponent<UIPlaySound>();
		return go.AddComponent<T>();
	}
	/// <summary>
	/// The callback joins the button's onClick list, which UICamera.Release runs after sending
	/// OnClick.
	/// </summary>
	static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick) {
		UIButton button = Button<UIPlaySound>(name, parent).GetComponent<UIButton>();
		EventDelegate.Add(button.onClick, onClick);
		return button;
	}
	/// <summary>
	/// Only the centre's height is offset: with height 0.6 and centreY 0.3 the box spans 0 to 0.6,
	/// resting on the object's origin.
	/// </summary>
	static BoxCollider Box(GameObject go, float width, float height, float length, float centreY = 0) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, length);
		box.center = new Vector3(0, centreY, 0);
		return box;
	}
	/// <summary>
	/// Gravity is off by default; the rider's body in Race is the only one that turns it back on.
	/// </summary>
	static Rigidbody Body(GameObject go, bool kinematic = false) {
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = kinematic;
		return body;
	}
	/// <summary>
	/// Each call makes a fresh Material, so no two renderers built here share one.
	/// </summary>
	static MeshRenderer Mesh(GameObject go, string shader = "Diffuse") {
		MeshRenderer mesh = go.AddComponent<MeshRenderer>();
		mesh.sharedMaterial = new Material(Shader.Find(shader));
		return mesh;
	}
	static ParticleSystem Particles(string name, GameObject parent) { return Obj(name, parent).AddComponent<ParticleSystem>(); }

	// ---- level 0 ----
	static void Menu() {
		// The MainCamera tag is what Camera.main looks for.
		GameObject camera = Obj("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject root = Obj("UIRoot");
		PanelSwitcher switcher = root.AddComponent<PanelSwitcher>();
		// All ten panels start hidden; their order sets the indices of switcher.panels and of the
		// panelNum values below.
		string[] panelNames = { "Cash", "Free", "GameOver", "Menu", "Powerup", "Start", "Upgrade", "Unlock", "Panel8", "RoadsPanel" };
		GameObject[] panels = new GameObject[10];
		for (int i = 0; i < 10; i++) panels[i] = Hidden(Obj(panelNames[i], root));
		switcher.panels = panels;
		switcher.noCashPanel = Hidden(Label("NoCash", root, "Not enough cash").gameObject);
		// Bottom is left active, unlike the panels, so Home and Revives are active from the start.
		switcher.bottomPanel = Obj("Bottom", root);
		Button<HomeButton>("Home", switcher.bottomPanel);
		UILabel revives = Label("Revives", switcher.bottomPanel);
		revives.gameObject.AddComponent<RevivesHuehue>().text = revives;

		// Unibill is built before the Restore button below, which takes its Restore method as the
		// click callback.
		UnibillScript unibill = Obj("Unibill").AddComponent<UnibillScript>();

		// PanelCash fills these labels from PlayerPrefs each time its panel is enabled; while the
		// panel stays hidden they keep their empty text.
		PanelCash cash = panels[0].AddComponent<PanelCash>();
		cash.nitros = Label("CashNitros", panels[0]);
		cash.score = Label("CashTotal", panels[0]);
		Button<RemoveAdsButton>("RemoveAds", panels[0]);
		Button("Restore", panels[0], unibill.Restore);

		PanelFree free = panels[1].AddComponent<PanelFree>();
		free.nitros = Label("FreeNitros", panels[1]);
		free.score = Label("FreeTotal", panels[1]);
		free.facebook = Button<SocialButtons>("Facebook", panels[1]).GetComponent<UIButton>();
		free.video = Button<SocialButtons>("Vungle", panels[1]).GetComponent<UIButton>();
		// Only the video button's watButton is set; the Facebook one keeps the enum's default, its
		// first value.
		free.video.GetComponent<SocialButtons>().watButton = SocialButtons.WatButton.Vungle;
		Button<HideMeAfterClick>("FreeCash", panels[1]);

		PanelGameOver gameOver = panels[2].AddComponent<PanelGameOver>();
		gameOver.hiscore = Label("HighScore", panels[2]);
		gameOver.currscore = Label("LastScore", panels[2]);
		gameOver.cash = Label("LastCash", panels[2]);

		PanelMenu menu = panels[3].AddComponent<PanelMenu>();
		menu.accelOn = Sprite("AccelOn", panels[3]).gameObject;
		menu.buttonOn = Sprite("ButtonsOn", panels[3]).gameObject;
		menu.accelOff = Sprite("AccelOff", panels[3]).gameObject;
		menu.buttonOff = Sprite("ButtonsOff", panels[3]).gameObject;
		menu.soundOn = Sprite("SoundOn", panels[3]).gameObject;
		Button<SoundButton>("Sound", panels[3]);
		string[] showNames = { "CashShop", "FreeStuff", "Cars", "Powerups", "Roads" };
		// Indices into panels: CashShop gets 0 (Cash), FreeStuff 1 (Free), Cars 5 (Start),
		// Powerups 4 (Powerup) and Roads 9 (RoadsPanel).
		int[] showPanels = { 0, 1, 5, 4, 9 };
		for (int i = 0; i < showNames.Length; i++) Button<ShowPanel>(showNames[i], panels[3]).panelNum = showPanels[i];
		Button<OpenLink>("MoreGames", panels[3]);
		// ShopMain must exist before the shopButton helper runs, since every MenuButtons gets it
		// as main.
		GameObject shopMain = Obj("ShopMain", panels[3]);

		PanelPowerup powerup = panels[4].AddComponent<PanelPowerup>();
		powerup.lifes = Label("PowerupLives", panels[4]);
		powerup.nitros = Label("PowerupNitros", panels[4]);
		powerup.score = Label("PowerupTotal", panels[4]);

		PanelStart start = panels[5].AddComponent<PanelStart>();
		start.cars = new GameObject[4];
		// The four previews sit at z 10, the same depth as the viewport corners, which span x -2
		// to 2 and y 1 to -1.5.
		for (int i = 0; i < 4; i++) start.cars[i] = Obj("CarPreview" + i, panels[5], 0, 0, 10);
		start.carCamera = Obj("CarCamera", panels[5]);
		UIViewport viewport = start.carCamera.AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Obj("ViewTopLeft", panels[5], -2, 1, 10).transform;
		viewport.bottomRight = Obj("ViewBottomRight", panels[5], 2, -1.5f, 10).transform;
		UISprite[] bars = Bars("", panels[5]);
		start.braking = bars[0]; start.handling = bars[1]; start.speed = bars[2];
		start.brakingU = bars[3]; start.handlingU = bars[4]; start.speedU = bars[5];
		start.nitros = Label("StartNitros", panels[5]);
		start.score = Label("StartTotal", panels[5]);
		start.buyButton = Button("BuyCar", panels[5], start.UnlockCar).gameObject;
		// The price label is a child of the buy button, not of the panel.
		start.carPrizeOnButton = Label("BuyCarLabel", start.buyButton);
		start.upgradeButton = Button<UpgradeCarButton>("UpgradeCar", panels[5]).GetComponent<UIButton>();
		start.startButton = Button<StartButton>("StartButton", panels[5]).GetComponent<UIButton>();
		Button("NextCar", panels[5], start.NextCar);
		Button("PrevCar", panels[5], start.PrevCar);
		start.hearts = new GameObject[5];
		for (int i = 0; i < 5; i++) start.hearts[i] = Sprite("Heart" + (i + 1), panels[5]).gameObject;
		// Prices match the unlock cards below, where car n costs n * 1000: car 3 is 3000 in both.
		start.carPrizes = new[] { 0, 1000, 2000, 3000 };

		PanelUpgrade upgrade = panels[6].AddComponent<PanelUpgrade>();
		bars = Bars("Upgrade", panels[6]);
		upgrade.braking = bars[0]; upgrade.handling = bars[1]; upgrade.speed = bars[2];
		upgrade.brakingU = bars[3]; upgrade.handlingU = bars[4]; upgrade.speedU = bars[5];

		for (int n = 0; n < 4; n++) {
			GameObject card = Obj("Car" + n + "Card", panels[7]);
			Unlockcars unlock = card.AddComponent<Unlockcars>();
			unlock.currentCar = n;
			unlock.carPrize = n * 1000;
			bars = Bars("Car" + n, card);
			unlock.braking = bars[0]; unlock.handling = bars[1]; unlock.speed = bars[2];
			unlock.brakingU = bars[3]; unlock.handlingU = bars[4]; unlock.speedU = bars[5];
			unlock.unlockButton = Button("Car" + n + "Unlock", card, unlock.UnlockCar).gameObject;
			unlock.selectButton = Button<UnlockMenu>("Car" + n + "Select", card).gameObject;
			unlock.selectButton.GetComponent<UnlockMenu>().currentCar = n;
			// Car 0 gets no Pack button; cars 1 to 3 each get one marked as an unlock button.
			if (n == 0) continue;
			UnlockMenu pack = Button<UnlockMenu>("Car" + n + "Pack", card);
			pack.currentCar = n;
			pack.isUnlockButton = true;
		}

		string[] maps = { "City", "Desert", "Country" };
		for (int i = 0; i < 3; i++) {
			SelectMap map = Button<SelectMap>(maps[i], panels[9]);
			// The enum value is the loop index, so values 0, 1 and 2 go to the City, Desert and
			// Country buttons in that order.
			map.watButton = (SelectMap.WatButton)i;
			map.Lock = Sprite(maps[i] + "Lock", map.gameObject).gameObject;
			map.Unlock = Sprite(maps[i] + "Unlock", map.gameObject).gameObject;
		}

		GameObject shop = Obj("ShopPanel", root);
		ShopPanel shopPanel = shop.AddComponent<ShopPanel>();
		shopPanel.carSelection = new GameObject[4];
		// Every button made this way gets links to both the shop panel and ShopMain.
		System.Func<string, GameObject, MenuButtons.ButtonType, MenuButtons> shopButton = (name, parent, type) => {
			MenuButtons b = Button<MenuButtons>(name, parent);
			b.buttonType = type;
			b.shop = shop;
			b.main = shopMain;
			return b;
		};
		shopButton("Shop", shopMain, MenuButtons.ButtonType.shop);
		shopButton("Play", shopMain, MenuButtons.ButtonType.play);
		// ButtonType.car0 + i needs car0 to car3 to be consecutive enum values; each car button
		// carries a CarNSelected sprite, kept in carSelection.
		for (int i = 0; i < 4; i++)
			shopPanel.carSelection[i] = Sprite("Car" + i + "Selected", shopButton("Car" + i, shop, MenuButtons.ButtonType.car0 + i).gameObject).gameObject;
		string[] powerups = { "DoubleScore", "Shield", "Boost" };
		MenuButtons.ButtonType[] powerupTypes = { MenuButtons.ButtonType.doublescore, MenuButtons.ButtonType.shield, MenuButtons.ButtonType.boost };
		shopPanel.powerups = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject p = shopButton(powerups[i], shop, powerupTypes[i]).gameObject;
			// ON and OFF repeat under all three powerups, which is why show prints them as
			// DoubleScore/ON and so on.
			Sprite("ON", p);
			Sprite("OFF", p);
			shopPanel.powerups[i] = p;
		}
		shopPanel.buyButton = shopButton("ShopBuy", shop, MenuButtons.ButtonType.buy).gameObject;
		// The price tag starts at "500" until a script changes it.
		shopPanel.priceTag = Label("PriceTag", shop, "500");
		Button("SavePowerup", shop, shopPanel.UpdatePowerupSelection);

		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>();
		GameObject ads = Obj("Ads");
		ads.AddComponent<PluginControler>();
		ads.AddComponent<ADColonyController>();

		GameObject road = Obj("MenuRoad", null, 0, -1, 0);
		Mesh(road, "Custom/bend spec");
		// MenuTrack gets the road, 1 unit below the origin, as its loopObject.
		Obj("MenuTrack", null, 0, 0.5f, 8).AddComponent<LoopTrack>().loopObject = road.transform;
		Obj("MenuCurvature").AddComponent<CurvatureManagerMenu>().Parameters = new CurvatureManagerMenu.CurveParameters();
		GameObject figure = Obj("Figure", null, 2, 0, 12);
		Animation animation = figure.AddComponent<Animation>();
		// Clip lengths are 1.5 s for death and 1 s for run; the Animation class here stops a clip
		// once its time passes that length.
		animation.AddClip(new AnimationClip { length = 1.5f }, "death");
		animation.AddClip(new AnimationClip { length = 1 }, "run");
		figure.AddComponent<anim>();
		Obj("GOAT_", figure, 0.5f, 0, 0.5f);
	}

	// ---- levels 1 to 3 ----
	static void Race() {
		// Everything under Prefabs is a template, inactive in the hierarchy through its hidden
		// parent, so show never lists it.
		GameObject prefabs = Hidden(Obj("Prefabs"));

		GameObject coin = Obj("coin", prefabs);
		coin.AddComponent<CoinBehaviour>();
		// The coin's collider is a trigger, so it reports overlaps without blocking anything.
		Box(coin, 0.3f, 0.3f, 0.3f).isTrigger = true;
		Mesh(Obj("monetka", coin), "Custom/bend spec");
		Particles("particle", coin);

		GameObject explosion = Obj("explosion", prefabs);
		explosion.AddComponent<ParticleSystem>();

		GameObject rocket = Obj("rocket", prefabs);
		// The rocket's body is kinematic, so forces and collisions do not move it.
		Body(rocket, true);
		Box(rocket, 0.2f, 0.2f, 0.2f);
		rocket.AddComponent<RocketBehaviour>();
		Mesh(rocket);
		Particles("boom", rocket);

		GameObject blood = Obj("blood", prefabs);
		Mesh(blood);

		GameObject injury = Obj("injury", prefabs);
		injury.AddComponent<UILabel>();
		injury.AddComponent<TimeText>();

		MobManager.Mob[] mobs = new MobManager.Mob[2];
		string[] mobNames = { "trafficCar", "trafficTruck" };
		for (int i = 0; i < 2; i++) {
			GameObject mob = Obj(mobNames[i], prefabs);
			mob.tag = "Obstacle";
			Body(mob);
			Box(mob, 0.8f, 0.6f, 1.6f + i, 0.3f);
			mob.AddComponent<CarCollisions>();
			mob.AddComponent<AudioSource>();
			Mesh(mob, "Custom/bend spec");
			// Length follows the box: i = 0 gives a car 1.6 long with weight 0.7, i = 1 a truck
			// 2.6 long with weight 0.3.
			mobs[i] = new MobManager.Mob { mobPrefab = mob, length = 1.6f + i, probabilityWeight = 0.7f - 0.4f * i };
		}

		GameObject[] cars = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GameObject car = cars[i] = Obj("car" + i, prefabs);
			// Each car weighs 5 while its rider below weighs 50.
			Body(car).mass = 5;
			Box(car, 0.8f, 0.6f, 1.6f, 0.3f);
			car.AddComponent<AudioSource>();
			Mesh(car, "Custom/bend spec");
			CarBehaviour behaviour = car.AddComponent<CarBehaviour>();
			behaviour.rocket = rocket;
			GameObject goat = Obj("GOAT", car);
			goat.AddComponent<ragdolldude>();
			// The rider sits 0.5 up and 0.2 back from the car's GOAT object and is the only body
			// here with gravity on.
			GameObject dude = Obj("GOAT_", goat, 0, 0.5f, -0.2f);
			Rigidbody dudeBody = Body(dude);
			dudeBody.useGravity = true;
			dudeBody.mass = 50;
			Box(dude, 0.3f, 0.3f, 0.3f);
			dude.AddComponent<BloodPaint>().bloodOnGround = blood.transform;
			dude.AddComponent<SkinnedMeshRenderer>();
			Particles("boom", car);
			behaviour.shadow = Obj("shadow_plane", car).transform;
			Mesh(behaviour.shadow.gameObject);
			for (int w = 0; w < 4; w++) {
				// Wheel w sits at x -0.35 when even and 0.35 when odd, at z 0.5 for w 0 and 1 and
				// -0.5 for 2 and 3.
				GameObject wheel = Obj("wheel" + w, car, w % 2 == 0 ? -0.35f : 0.35f, 0.15f, w < 2 ? 0.5f : -0.5f);
				wheel.AddComponent<WheelBehaviour>();
				Mesh(wheel);
			}
			GameObject siren = Obj("siren", car, 0, 0.65f, 0);
			Siren lights = siren.AddComponent<Siren>();
			lights.BlueLight = Obj("BlueLight", siren);
			lights.RedLight = Obj("RedLight", siren);
			lights.WhiteLight = Obj("WhiteLight", siren);
			foreach (GameObject light in new[] { lights.BlueLight, lights.RedLight, lights.WhiteLight }) Mesh(light, "Particles/Additive");
		}

		GameObject segmentHolder = Obj("segments", prefabs);
		string[] kinds = { "road", "roadBarrier", "roadTurret" };
		StraightEndlessGenerator.Segment[] segments = new StraightEndlessGenerator.Segment[3];
		for (int k = 0; k < 3; k++) {
			GameObject segment = Obj(kinds[k], segmentHolder);
			Mesh(segment, "Custom/Curved lightmapped");
			GenerateMobs coins = segment.AddComponent<GenerateMobs>();
			coins.coinPrefab = coin;
			coins.coinGenerationPresets = new Transform[2];
			// Preset p puts its four spots at TrackX(10 + 12p), that is TrackX(10) or TrackX(22),
			// at z 4, 7, 10 and 13.
			for (int p = 0; p < 2; p++) {
				GameObject preset = Obj("coins" + p, segment);
				coins.coinGenerationPresets[p] = preset.transform;
				for (int c = 0; c < 4; c++)
					Obj("spot" + c, preset, StraightEndlessGenerator.TrackX(10 + 12 * p), 0, 4 + 3 * c);
			}
			// Only kind 1, roadBarrier, gets a barrier (0.3 right of TrackX(10), at z 16), and
			// only kind 2, roadTurret, a turret firing the rocket template.
			if (k == 1) {
				GameObject barrier = Obj("barrier", segment, StraightEndlessGenerator.TrackX(10) + 0.3f, 0, 16);
				barrier.AddComponent<RoadBarrierBehaviour>();
				Box(barrier, 0.4f, 0.6f, 0.4f, 0.3f);
			}
			if (k == 2) {
				GameObject turret = Obj("turret", segment, StraightEndlessGenerator.TrackX(10), 0.3f, 10);
				turret.AddComponent<TurretBehaviour>().rocket = rocket;
				Box(turret, 0.4f, 0.4f, 0.4f);
			}
			segments[k] = new StraightEndlessGenerator.Segment(segment, 20);
		}

		GameObject camera = Obj("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<StraightEndlessCamera>();
		GameObject crashCamera = Obj("CrashCamera");
		// Depth -2 is below the main camera's default of 0; CameraOrbit gets no target here, so
		// its LateUpdate does nothing until one is set.
		crashCamera.AddComponent<Camera>().depth = -2;
		crashCamera.AddComponent<CameraOrbit>();

		GameObject terrain = Obj("Terrain", null, 0, -1, 0);
		terrain.AddComponent<TerrainScript>();
		// The object sits at y -1 and its box, 10 high with its centre 5 lower, spans world y -11
		// to -1, so the top is level with the object.
		Box(terrain, 400, 10, 100000, -5);

		GameManager manager = Obj("GameManager").AddComponent<GameManager>();
		manager.carPrefabs = cars;
		manager.speed = 8;
		Obj("BonusManager").AddComponent<BonusManager>();
		MobManager mobManager = Obj("MobManager").AddComponent<MobManager>();
		mobManager.explosion = explosion;
		mobManager.coinPrefab = coin;
		mobManager.mobs = mobs;
		mobManager.ratios = new[] { 0.6f, 0.5f, 0.4f, 0.3f };
		mobManager.generationSpaceStep = 12;

		string[] generatorNames = { "generatorA", "generatorB", "generatorC" };
		for (int g = 0; g < 3; g++) {
			StraightEndlessGenerator generator = Obj(generatorNames[g]).AddComponent<StraightEndlessGenerator>();
			generator.generatorName = generatorNames[g];
			generator.isStartingGenerator = g == 0;
			// Only generatorA is the starting one; A lists road, roadBarrier, road, B road and
			// roadTurret, C all three, and all share the same segment templates.
			generator.segmentPrefabList = g == 0 ? new[] { segments[0], segments[1], segments[0] } : g == 1 ? new[] { segments[0], segments[2] } : new[] { segments[0], segments[1], segments[2] };
		}

		SoundManager sounds = Obj("SoundManager").AddComponent<SoundManager>();
		GameObject soundHolder = sounds.gameObject;
		// Every source sits on the SoundManager object itself; the counts below add up to 16
		// AudioSources: 1+2+2+7+1+1+1+1.
		System.Func<int, AudioSource[]> sources = n => {
			AudioSource[] list = new AudioSource[n];
			for (int i = 0; i < n; i++) list[i] = soundHolder.AddComponent<AudioSource>();
			return list;
		};
		sounds.coin = sources(1)[0];
		sounds.deathSounds = sources(2);
		sounds.hitSounds = sources(2);
		sounds.ragdollSounds = sources(7);
		sounds.turboSound = sources(1)[0];
		sounds.bonesCounting = sources(1)[0];
		sounds.bonesSum = sources(1)[0];
		sounds.clickSound = sources(1)[0];

		Obj("CurvatureManager").AddComponent<CurvatureManager>().Parameters = new CurvatureManager.CurveParameters();
		Obj("Ads").AddComponent<PluginControler>();
		Obj("CarLight").AddComponent<follow>();
		Obj("TouchSteering").AddComponent<TouchSteering>();

		GameObject root = Obj("UIRoot");
		HUD hud = root.AddComponent<HUD>();
		hud.hud = Obj("HUD", root).AddComponent<UIPanel>();
		GameObject panel = hud.hud.gameObject;
		hud.score = Label("Score", panel, "0");
		hud.gold = Label("Coins", panel, "0");
		hud.time = Label("Time", panel);
		hud.lives = Label("Lives", panel, "0");
		hud.nitros = Label("Nitros", panel, "0");
		hud.speedArrow = Sprite("SpeedDial", panel);
		hud.bonusPowerSlider = Sprite("BonusGauge", panel);
		// The gauge starts empty, while a new UISprite starts full at 1.
		hud.bonusPowerSlider.fillAmount = 0;
		// Hidden returns the GameObject, so the sprite is fetched again for the field.
		hud.nitro = Hidden(Sprite("NitroIcon", panel).gameObject).GetComponent<UISprite>();
		hud.doublePoints = Hidden(Sprite("DoublePoints", panel).gameObject);
		// actions and actionNames must keep the same length and order; the code below picks
		// buttons by index: 0 Nitro, 4 Gas, 6 Left, 7 Right, 8 Revive.
		HUDButtons.Action[] actions = {
			HUDButtons.Action.nitro, HUDButtons.Action.shoot, HUDButtons.Action.nuke, HUDButtons.Action.pause,
			HUDButtons.Action.gas, HUDButtons.Action.brake, HUDButtons.Action.left, HUDButtons.Action.right, HUDButtons.Action.revive };
		string[] actionNames = { "Nitro", "Shoot", "Nuke", "Pause", "Gas", "Brake", "Left", "Right", "Revive" };
		GameObject[] buttons = new GameObject[actions.Length];
		for (int i = 0; i < actions.Length; i++) {
			buttons[i] = Button<HUDButtons>(actionNames[i], panel).gameObject;
			buttons[i].GetComponent<HUDButtons>().action = actions[i];
		}
		// nitrobutton and turbo are the same UIButton.
		hud.nitrobutton = hud.turbo = buttons[0].GetComponent<UIButton>();
		buttons[4].AddComponent<MouseOverGui>();
		// Revive starts hidden; lifebutton and reviveText both belong to that same object.
		hud.reviveButton = Hidden(buttons[8]);
		hud.lifebutton = buttons[8].GetComponent<UIButton>();
		hud.reviveText = Label("ReviveText", buttons[8]);
		// Left and Right start hidden and go to PlayerInput as its arrows.
		Obj("PlayerInput").AddComponent<PlayerInput>().arrows = new[] { Hidden(buttons[6]), Hidden(buttons[7]) };
		Label("copCrashLabel", panel);
		Obj("Injuries", panel).AddComponent<bonesCounter>().prefab = injury.transform;

		// The pause panel starts hidden; its three buttons use HUDButtons with the resume, restart
		// and home actions.
		hud.pause = Hidden(Obj("Paused", root)).AddComponent<UIPanel>();
		HUDButtons.Action[] pauseActions = { HUDButtons.Action.resume, HUDButtons.Action.restart, HUDButtons.Action.home };
		string[] pauseNames = { "Resume", "Restart", "Home" };
		for (int i = 0; i < 3; i++) Button<HUDButtons>(pauseNames[i], hud.pause.gameObject).action = pauseActions[i];
	}
}
