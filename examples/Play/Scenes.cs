using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameType = SceneVehicleSpawner.GameType;
using DayType = SceneVehicleSpawner.DayType;

/// <summary>
/// The project settings, prefabs and scenes, built in code as Unity would load them (art is blank
/// placeholders): scene 0 is the main menu, then the levels named as its SelectScene buttons name
/// them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Scene names for build indexes 1 to 4, in the order Register adds them. Each main-menu level
	/// button stores one of these as its sceneName, so a button reaches its level only while these
	/// names match the registered ones.
	/// </summary>
	public static readonly string[] Levels = { "Level 1", "Level 2", "Level 3", "Level 4" };
	/// <summary>
	/// One line per level, picked by index into each level button's hidden HowTo label. It needs at
	/// least as many entries as Levels.
	/// </summary>
	static readonly string[] HowTo = {
		"Collect every coin or pass every ring before the time runs out.",
		"Night: collect the coin before the battery runs flat.",
		"Highway: near misses pay, traffic ends the run.",
		"Arena: find the magic box." };
	/// <summary>
	/// Sprites for zero to three stars, indexed by the count. They are made once in Register and
	/// shared by the menu's level list and by every level's star bars.
	/// </summary>
	static Sprite[] stars;
	/// <summary>
	/// Set by MainMenu and Level as each scene is built. Panel parents to canvas, and Level1 puts
	/// its parking timer under hud, so both must refer to the scene being built.
	/// </summary>
	static Transform canvas, hud;

	public static void Register()
	{
		// Layer indexes used below: Car puts its whole hierarchy on 1 (Vehicle), and TrafficCar
		// puts its hierarchy on 2 (TrafficCar).
		Engine.Layers = new[] { "Default", "Vehicle", "TrafficCar" };
		stars = new[] { "no stars", "1 star", "2 stars", "3 stars" }.Select(Sprite).ToArray();
		// Prefabs are built here once while Engine marks them as assets, so they stay out of every
		// scene and their scripts never wake; Resources.Load hands them out later by these paths.
		// The two player cars differ only in starting health, 100 and 150.
		Engine.Prefab("PlayerVehicles/MonsterTruckHummer", () => Car("MonsterTruckHummer", 100));
		Engine.Prefab("PlayerVehicles/MonsterTruckMers", () => Car("MonsterTruckMers", 150));
		Engine.Prefab("Taken Points", () => Make("Taken Points", null, typeof(RectTransform), typeof(Text), typeof(SelfDestroy)));
		Engine.Prefab("LightShaft", () => Make("LightShaft"));
		Engine.Prefab("Explosion", () => Make("Explosion", null, typeof(SelfDestroy)));
		Engine.Prefab("TrafficCar", TrafficCar);
		Engine.Prefab("AICar", () => Make("AICar", null, typeof(Rigidbody), typeof(BoxCollider)));
		// Only the build methods are stored here. Each one runs when Engine loads that scene, and
		// its position in this order is the scene's build index, with Main Menu at 0.
		Engine.AddScene("Main Menu", MainMenu);
		Engine.AddScene(Levels[0], Level1);
		Engine.AddScene(Levels[1], Level2);
		Engine.AddScene(Levels[2], Highway);
		Engine.AddScene(Levels[3], Arena);
	}

	static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		var g = new GameObject(name, components);
		if (parent) g.transform.SetParent(parent);
		return g;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();
	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

	/// <summary>
	/// Sets the world position and returns the transform so that calls can chain, as Box and the
	/// ring and road builders do.
	/// </summary>
	static Transform Place(GameObject g, Vector3 position)
	{
		g.transform.position = position;
		return g.transform;
	}
	static Sprite Sprite(string name) => new Sprite { name = name };
	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static Text Label(string name, Transform parent, string text = "")
	{
		var t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Panels go under the current scene's Canvas and start inactive unless asked otherwise.
	/// Host.Show lists a panel only while it is active.
	/// </summary>
	static GameObject Panel(string name, bool active = false)
	{
		GameObject g = Make(name, canvas, typeof(RectTransform));
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Pick-ups and hazards are triggers by default; pass trigger false for solid blocks such as
	/// walls. The position is in world space, and the size is the collider's own size.
	/// </summary>
	static BoxCollider Box(string name, Transform parent, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = true)
	{
		var c = Place(Make(name, parent, typeof(BoxCollider)), position).GetComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		c.tag = tag;
		return c;
	}

	/// <summary>
	/// Every soundtrack clip gets a length of 90 seconds. The AudioSource is returned so the main
	/// menu can store it as its music source.
	/// </summary>
	static AudioSource Music(params string[] clips)
	{
		GameObject g = Make("Music", null, typeof(AudioSource), typeof(Soundtracks));
		g.GetComponent<Soundtracks>().clips = clips.Select(c => Clip(c, 90f)).ToArray();
		return g.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Passing true includes inactive children, so every object in the hierarchy gets the layer,
	/// whether or not it is switched on.
	/// </summary>
	static void Layer(GameObject root, int layer)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
	}

	/// <summary>
	/// Makes a player car tagged Player, which Host.Goto finds by that tag. The chassis child is
	/// tagged Chasis, the four wheels sit at x ±0.9 and z ±1.3 below the body, and the whole car
	/// goes on layer 1.
	/// </summary>
	static GameObject Car(string name, float health)
	{
		GameObject car = Make(name, null, typeof(Rigidbody), typeof(RCCCarControllerV2), typeof(AudioSource), typeof(PlayerHealth), typeof(VehicleCameraConfig), typeof(SetCOM));
		car.tag = "Player";
		car.GetComponent<AudioSource>().clip = Clip("Engine", 2f);
		car.GetComponent<PlayerHealth>().currentHealth = health;
		car.GetComponent<PlayerHealth>().damagePerHit = 25;
		car.GetComponent<VehicleCameraConfig>().distance = 8f;
		car.GetComponent<VehicleCameraConfig>().height = 4f;
		// SetCOM gets a child transform placed 0.3 below the car's origin.
		car.GetComponent<SetCOM>().COM = Make("COM", car.transform).transform;
		car.GetComponent<SetCOM>().COM.localPosition = V(0, -0.3f, 0);
		MeshCollider chassis = Add<MeshCollider>("Chasis", car.transform);
		chassis.size = V(2f, 1.5f, 4f);
		chassis.tag = "Chasis";
		foreach (float z in new[] { -1.3f, 1.3f })
			foreach (float x in new[] { -0.9f, 0.9f })
				Make("Wheel", car.transform, typeof(WheelCollider), typeof(RCCWheelSkidmarks)).transform.localPosition = V(x, -0.5f, z);
		foreach (float x in new[] { -0.7f, 0.7f })
		{
			var headLight = Add<Light>("Head light", car.transform);
			(headLight.intensity, headLight.transform.localPosition) = (0.5f, V(x, 0.3f, 2f));
		}
		Add<TrailRenderer>("Trail", car.transform);
		Add<ProjectorRotation>("Projector", car.transform);
		Layer(car, 1);
		return car;
	}

	/// <summary>
	/// The traffic car has a solid box 4 long inside a trigger child 4.4 long, and its whole
	/// hierarchy goes on layer 2.
	/// </summary>
	static GameObject TrafficCar()
	{
		GameObject car = Make("TrafficCar", null, typeof(Rigidbody), typeof(BoxCollider), typeof(TrafficCarController));
		car.GetComponent<BoxCollider>().size = V(2f, 1.5f, 4f);
		var traffic = car.GetComponent<TrafficCarController>();
		traffic.CoM = Make("CoM", car.transform).transform;
		// A mask of layers 1 and 2: (1 << 1) | (1 << 2) is 2 + 4 = 6, covering both the Vehicle
		// and TrafficCar layers.
		traffic.layer = (1 << 1) | (1 << 2);
		Box("Trigger", car.transform, Vector3.zero, V(2f, 1.5f, 4.4f));
		Make("Brake Light", car.transform, typeof(Light), typeof(TrailRenderer));
		Add<Light>("Signal Light", car.transform);
		Add<WheelCollider>("Wheel", car.transform);
		Layer(car, 2);
		return car;
	}

	/// <summary>
	/// Builds scene 0. Only Entrance, Logo and TopBar start active; the other panels stay off until
	/// a script switches them on.
	/// </summary>
	static void MainMenu()
	{
		canvas = Make("Canvas").transform;
		var menu = Add<MenuHandlerMainMenu>("MainMenu");
		menu.backgroundMenu = Panel("Background");
		menu.entranceMenu = Panel("Entrance", true);
		menu.optionsMenu = Panel("Options");
		menu.exitMenu = Panel("Exit");
		menu.graphicsMenu = Panel("Graphics");
		menu.gameTypeMenu = Panel("GameType");
		menu.selectVehicleMenu = Panel("SelectVehicle");
		menu.showroom = Panel("Showroom");
		menu.freeRideStagesMenu = Panel("FreeRideStages");
		menu.parkingStagesMenu = Panel("ParkingStages");
		menu.getCoinsMenu = Panel("GetCoins");
		menu.loadingMenu = Panel("Loading");
		menu.achievementsMenu = Panel("Achievements");
		menu.logoTitle = Panel("Logo", true);
		Transform bar = Panel("TopBar", true).transform;
		menu.coinsLabel = Label("CoinsLabel", bar);
		menu.soundSprite = Add<Image>("SoundButton", bar);
		menu.soundsONSprite = Sprite("sound on");
		menu.soundsOFFSprite = Sprite("sound off");
		menu.musicSource = Music("Menu Theme", "Garage Theme");
		Add<VehicleList>("VehicleList");

		GameObject garage = Make("Garage", null, typeof(Showroom), typeof(ShowroomHandler));
		garage.GetComponent<Showroom>().spawnTransform = Make("CarSpot", garage.transform).transform;
		var shop = garage.GetComponent<ShowroomHandler>();
		// Prices and forbidden lists go by car index. Car 0 is free, and car 1 costs 1000 and is
		// forbidden in both the arena and the highway.
		shop.vehiclePrices = new[] { 0, 1000 };
		shop.arenaForbiddenCarIDs = new[] { 1 };
		shop.highwayForbiddenCarIDs = new[] { 1 };
		Transform room = menu.showroom.transform;
		Make("CarInfo", room, typeof(Text), typeof(MenuHeliInfo));
		shop.selectButton = Make("SelectButton", room, typeof(SelectCar));
		shop.cantSelectThisVehicle = Label("CantSelect", room, "Not allowed in this game type").gameObject;
		shop.buyThisVehicle = Make("BuyButton", room);
		shop.priceLabel = Label("Price", shop.buyThisVehicle.transform);
		shop.notEnoughCoins = Make("NotEnoughCoins", room);
		Label("NotEnoughText", shop.notEnoughCoins.transform);

		// The free-ride stage panel also serves as the level list. Its MenuLevelManager gets the
		// star sprites and one button for each entry of Levels.
		GameObject list = menu.freeRideStagesMenu;
		var levels = list.AddComponent<MenuLevelManager>();
		levels.defaultState = stars[0];
		levels.oneState = stars[1];
		levels.twoState = stars[2];
		levels.threeState = stars[3];
		levels.menuLevels = Levels.Select((scene, i) => LevelButton(i, list.transform)).ToArray();
		var info = Add<LevelHowTO>("LevelInfo", list.transform);
		info.levelThumb = Make("Thumb", info.transform);
		info.howTo = Label("HowToText", info.transform).gameObject;

		var push = Add<OneSignalHandler>("OneSignal");
		push.oneSignalKey = "game-app-id";
		push.googleProjectID = "0";
	}

	/// <summary>
	/// Button i is named by its number, so the first is "1", and it loads Levels[i]. Every level
	/// gets the same star thresholds.
	/// </summary>
	static GameObject LevelButton(int i, Transform list)
	{
		string number = (i + 1).ToString();
		GameObject level = Make(number, list, typeof(Button), typeof(SelectScene), typeof(StarsManager));
		level.GetComponent<SelectScene>().sceneName = Levels[i];
		var data = level.GetComponent<StarsManager>();
		(data.oneStarTime, data.twoStarsTime, data.threeStarsTime) = (120, 90, 60);
		(data.oneStarScore, data.twoStarsScore, data.threeStarsScore) = (500, 750, 1000);
		data.starsPlaceholder = Add<Image>("Stars " + number, level.transform).gameObject;
		Make("LevelNum " + number, level.transform, typeof(Text), typeof(LevelNum));
		// The how-to text starts inactive, so Host.Show leaves it out until something turns it on.
		Label("HowTo", level.transform, HowTo[i]).gameObject.SetActive(false);
		return level;
	}

	/// <summary>What every level holds: managers, spawner, cameras, music and the gameplay menus.</summary>
	static GameManager Level(GameType type, DayType day, float energy, float timeLimit, bool coins, bool rings)
	{
		canvas = Make("Canvas").transform;
		// GameManager, SimulatorManager and AdManager share one object. The BMBSingleton-based
		// scripts find them by type with FindObjectOfType, not by this name.
		GameObject managers = Make("GameManagers", null, typeof(GameManager), typeof(SimulatorManager), typeof(AdManager));
		var gm = managers.GetComponent<GameManager>();
		gm.globalTimeScale = 1f;
		(gm.coinObjectString, gm.energyObjectString, gm.ringObjectString) = ("Coin", "Battery", "Ring");
		(gm.collectCoinsForWin, gm.passRingsForWin, gm.totalEnergy) = (coins, rings, energy);
		(gm.maxImpactSpeed, gm.startingScore, gm.impactPenalty) = (100f, 1000, 250);
		// Resources.Load returns the Explosion prefab that Register made, so Register must run
		// before any level loads.
		gm.detonationPrefab = (GameObject)Resources.Load("Explosion");
		gm.collectableObjects = Add<CollectableObjets>("Collectables");
		gm.passableRings = Add<PassableRings>("Rings");
		(gm.passableRings.ringBigName, gm.passableRings.ringMediumName, gm.passableRings.ringSmallName) = ("Ring Big", "Ring Medium", "Ring Small");
		managers.GetComponent<AdManager>().interstitialOnWin = true;
		Add<TimeManager>("TimeManager").timeToComplete = timeLimit;
		Add<VehicleList>("VehicleList");
		var spawner = Add<SceneVehicleSpawner>("Spawner");
		(spawner._gameType, spawner._dayType, spawner.startingPosition) = (type, day, spawner.transform);
		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(VehicleCamera));
		cam.tag = "MainCamera";
		Music("Level Theme", "Chase Theme");

		var menu = Add<MenuHandlerGameplay>("GameplayMenu");
		menu.gameplayCanvas = Panel("Gameplay", true);
		menu.gameplayCanvas.AddComponent<CanvasElements>();
		((RectTransform)menu.gameplayCanvas.transform).sizeDelta = new Vector2(1280, 720);
		// hud keeps this value until the next scene is built; Level1's parking timer is placed
		// under it.
		hud = menu.gameplayCanvas.transform;
		menu.gameoverCanvas = Panel("GameOver");
		menu.gamewinCanvas = Panel("GameWin");
		menu.loadingCanvas = Panel("Loading");
		menu.exitMenu = Panel("ExitMenu");
		menu.optionsMenu = Panel("Options");
		menu.totalEnergyBar = Add<Slider>("EnergyBar", hud);
		menu.totalHPBar = Add<Slider>("HealthBar", hud);
		menu.totalPointsLabel = Label("Points", hud);
		menu.overSpeedBar = Add<Animator>("OverSpeedBar", hud);
		Label("OverSpeedCoins", menu.overSpeedBar.transform);
		menu.coinsNumberLabel = Label("CoinsCount", Make("Coins Counter", hud).transform);
		menu.ringsNumberLabel = Label("RingsCount", Make("Rings Counter", hud).transform);
		(menu.batterySFX, menu.coinsSFX, menu.lowBatterySFX) = (Clip("Battery", 1f), Clip("Coin", 0.5f), Clip("Low Battery", 3f));
		menu.soundSprite = Add<Image>("SoundButton", hud);
		(menu.soundsONSprite, menu.soundsOFFSprite) = (Sprite("sound on"), Sprite("sound off"));

		Label("TimerText", Add<TimerUI>("Timer", hud).transform);
		GameObject score = Make("Score", hud, typeof(UIBarScript), typeof(ScoreUI));
		score.GetComponent<UIBarScript>().PercentTxtAlt = Label("ScoreText", score.transform).gameObject;
		var starBar = Make("StarBar", hud, typeof(Image), typeof(StarBar)).GetComponent<StarBar>();
		(starBar.nostars, starBar.onestar, starBar.twostars, starBar.threestars) = (stars[0], stars[1], stars[2], stars[3]);
		Make("CarInfo", hud, typeof(Text), typeof(MenuHeliInfo));
		Make("CarMarker", hud, typeof(RectTransform), typeof(Viewport));
		var presets = Add<NextCamPosition>("CamButton", hud);
		presets.playerCam = cam.GetComponent<VehicleCamera>();
		// Three camera presets as (distance, height), each wrapped in one-element arrays. The
		// first, 8 and 4, matches the car's VehicleCameraConfig; the others are 6.5/7.5 and 12/6.
		presets.camPos = new[] { (8f, 4f), (6.5f, 7.5f), (12f, 6f) }.Select(p => new CamPositions { camDistance = new[] { p.Item1 }, camHeight = new[] { p.Item2 } }).ToArray();
		// The win panel shows the same star sprites. Both totals use DisplayTotal, whose Display
		// writes the number into the Text.
		var shown = Make("WinStars", menu.gamewinCanvas.transform, typeof(Image), typeof(MenuShowStars)).GetComponent<MenuShowStars>();
		(shown.nostars, shown.onestar, shown.twostars, shown.threestars) = (stars[0], stars[1], stars[2], stars[3]);
		Make("WinTotal", menu.gamewinCanvas.transform, typeof(Text), typeof(DisplayTotal));
		Make("GameOverTotal", menu.gameoverCanvas.transform, typeof(Text), typeof(DisplayTotal));
		return gm;
	}

	/// <summary>
	/// Makes a 1 m trigger cube tagged MagicBox. Its prize label sits on an active Prize panel, so
	/// this must run after Level has set canvas. The Animator starts disabled, and
	/// MagicBox.AnimateBox turns it on.
	/// </summary>
	static GameObject MagicBox(Vector3 position)
	{
		GameObject box = Box("MagicBox", null, position, Vector3.one, "MagicBox").gameObject;
		box.AddComponent<MagicBox>().scoreLabel = Label("MagicBoxScore", Panel("Prize", true).transform);
		box.AddComponent<Animator>().enabled = false;
		return box;
	}

	/// <summary>
	/// Pick-ups are 1 m trigger cubes centred half a metre up, tagged by kind, for example
	/// HundredCoins.
	/// </summary>
	static void Pickup(Transform parent, string name, string tag, float x, float z) => Box(name, parent, V(x, 0.5f, z), Vector3.one, tag);

	/// <summary>Free roam by day: coins and rings to win against the clock, and every prop.</summary>
	static void Level1()
	{
		// A day free-roam level with 100 energy and 90 seconds, needing both the coins and the
		// rings.
		GameManager gm = Level(GameType.freeRoamMode, DayType.day, 100f, 90f, true, true);
		Transform items = gm.collectableObjects.transform;
		// Four coins with different tags along z = 30, spaced 30 m apart, with the battery at x =
		// -60.
		Pickup(items, "Coin 25", "TwentyFiveCoins", -30, 30);
		Pickup(items, "Coin 50", "FiftyCoins", 0, 30);
		Pickup(items, "Coin 100", "HundredCoins", 30, 30);
		Pickup(items, "Coin 500", "FiveHundredCoins", 60, 30);
		Pickup(items, "Battery", "Battery", -60, 30);
		// Each ring is an empty object named as Level configured (Ring Big, Ring Medium, Ring
		// Small) at z = 60. It has a 3 × 3 × 0.5 trigger child at the same world position, tagged
		// for example RingBigPassCollider.
		foreach (var (size, x) in new[] { ("Big", -30f), ("Medium", 0f), ("Small", 30f) })
		{
			Transform ring = Place(Make("Ring " + size, gm.passableRings.transform), V(x, 0, 60));
			Box("Pass " + size, ring, V(x, 0.5f, 60), V(3, 3, 0.5f), "Ring" + size + "PassCollider");
		}
		// Hazards and blocks stand along z = -30, spaced 30 m apart. Wall and Border are solid;
		// the others are triggers.
		Box("Water", null, V(-30, 0.5f, -30), V(3, 1, 3), "Water");
		Box("DeadZone", null, V(0, 0.5f, -30), V(3, 1, 3), "DeadZone");
		GameObject box = MagicBox(V(30, 0.5f, -30));
		Box("Oil", null, V(60, 0.5f, -30), V(3, 1, 3)).gameObject.AddComponent<Oil>();
		Box("Wall", null, V(-60, 1, -30), V(2, 2, 2), "Untagged", false);
		Box("Border", null, V(-90, 1, -30), V(2, 2, 2), "MapBorder", false);
		// The parking spot's timer label goes on the HUD that Level has just set.
		Box("ParkingSpot", null, V(90, 0.5f, 30), V(12, 3, 5)).gameObject.AddComponent<ParkingSpot>().timerText = Label("ParkingTimer", hud);
		var rotator = Add<RotatorOpenClose>("Rotator");
		(rotator.topPause, rotator.bottomPause) = (1, 1);
		var arm = Add<HingeJoint>("Arm", rotator.transform);
		(arm.useLimits, arm.limits) = (true, new JointLimits { min = 0, max = 90 });
		var ambient = Add<SFXAmbient>("Ambient");
		ambient.wolf = Add<AudioSource>("Wolf", ambient.transform);
		ambient.wolf.clip = Clip("Wolf", 4f);
		ambient.owl = Add<AudioSource>("Owl", ambient.transform);
		ambient.owl.clip = Clip("Owl", 3f);
		// The gate's collider starts disabled and carries Unity5ColliderBug.
		BoxCollider gate = Box("Gate", null, V(90, 1, -30), V(6, 2, 1), "Untagged", false);
		gate.enabled = false;
		gate.gameObject.AddComponent<Unity5ColliderBug>();
		Add<TouchO>("Touch");
		// The orbit camera aims at this level's magic box.
		Add<OrbitCamera>("Orbit Camera").target = box.transform;
	}

	/// <summary>Free roam at night with explosions: one coin to win on a small battery.</summary>
	static void Level2()
	{
		// A night level with only 10 energy; coins are needed but rings are not, and explosions
		// are on.
		GameManager gm = Level(GameType.freeRoamMode, DayType.night, 10f, 0f, true, false);
		gm.useExplosions = true;
		Pickup(gm.collectableObjects.transform, "Coin 100", "HundredCoins", 0, 30);
		Pickup(gm.collectableObjects.transform, "Battery", "Battery", 30, 30);
		Box("Wall", null, V(-30, 1, 30), V(2, 2, 2), "Untagged", false);
	}

	static void Highway()
	{
		// The highway needs neither coins nor rings to win.
		Level(GameType.highwayMode, DayType.day, 100f, 0f, false, false);
		var roads = Add<RoadPooling>("Roads");
		roads.distance = 100f;
		// Three road pieces spaced 241.4 / 3 apart, at z = 0, about 80.47 and about 160.93.
		roads.road = Enumerable.Range(0, 3).Select(i => Place(Make("Road " + (i + 1), roads.transform), V(0, 0, i * 241.4f / 3))).ToArray();
		var traffic = Add<TrafficPooling>("Traffic");
		traffic.distance = 600f;
		// The same TrafficCar prefab fills all four slots.
		traffic.trafficCars = Enumerable.Repeat((GameObject)Resources.Load("TrafficCar"), 4).ToArray();
		// Lanes at x = -2.2, 0 and 2.2, named Lane 1 to Lane 3.
		traffic.trafficCarsSpawnLines = new[] { -2.2f, 0f, 2.2f }.Select((x, i) => Place(Make("Lane " + (i + 1), traffic.transform), V(x, 0, 0))).ToArray();
		var coins = Add<CoinsPooling>("HighwayCoins");
		// Three FiftyCoins triggers start at the origin. CoinsPooling moves them ahead of the
		// player.
		coins.coins = Enumerable.Range(1, 3).Select(i => Box("Highway Coin " + i, coins.transform, V(0, 0.5f, 0), Vector3.one, "FiftyCoins").gameObject).ToArray();
		var highway = Add<HighwayHandler>("Highway");
		highway.nearMissClips = new[] { Clip("Whoosh 1", 1f), Clip("Whoosh 2", 1f) };
		// The mask 1 << 2 = 4 covers only the TrafficCar layer, which TrafficCar puts its
		// hierarchy on.
		highway.trafficCarsLayer = 1 << 2;
	}

	static void Arena()
	{
		Level(GameType.arenaMode, DayType.day, 100f, 0f, false, false);
		var arena = Add<ArenaHandler>("Arena");
		// One AI prefab serves two spawn points: ArenaHandler.SpawnAI picks aiCars[i % 1], so both
		// spawn points get AICar.
		arena.aiCars = new[] { (GameObject)Resources.Load("AICar") };
		arena.spawnPoints = new[] { -20f, 20f }.Select(x => Place(Make("AI Spawn", arena.transform), V(x, 0.5f, 60))).ToArray();
		Make("Intro Camera", null, typeof(Camera), typeof(Animator)).GetComponent<Animator>().enabled = false;
		// The arena's magic box sits at z = 30, between the origin and the AI spawn points at z =
		// 60.
		MagicBox(V(0, 0.5f, 30));
	}
}
