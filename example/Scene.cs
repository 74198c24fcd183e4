// The example host's "game" scene: the objects, components and references that Unity would load
// from the scene file, and the prefabs that Resources.Load and GameController ask for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scene
{
	/// <summary>
	/// Creates a plain object under parent, or at the root when parent is null, at the given local
	/// position. The active flag is set last.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent == null ? null : parent.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Like Obj, but with a RectTransform and no position set.
	/// </summary>
	static GameObject Ui(string name, GameObject parent, bool active = true)
	{
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.SetParent(parent == null ? null : parent.transform);
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent)
	{
		return Ui(name, parent).AddComponent<Text>();
	}

	/// <summary>
	/// Makes count inactive UI siblings numbered from 1, e.g. Many("Mission", canvas, 6) gives
	/// Mission1 to Mission6.
	/// </summary>
	static GameObject[] Many(string name, GameObject parent, int count)
	{
		return Enumerable.Range(1, count).Select(i => Ui(name + i, parent, false)).ToArray();
	}

	/// <summary>
	/// The box is a trigger unless told otherwise; the stub's physics reports a touching pair only
	/// when at least one of the two boxes is a trigger.
	/// </summary>
	static BoxCollider Box(GameObject g, Vector3 size, bool trigger = true)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static BoxCollider Box(GameObject g, float size)
	{
		return Box(g, new Vector3(size, size, size));
	}

	/// <summary>
	/// With a path, the object is also entered in Engine.resources under that name. Engine.Prefab
	/// then takes it and its children out of the scene, so it never wakes or updates itself.
	/// </summary>
	static GameObject Prefab(GameObject g, string path = null)
	{
		if (path != null)
		{
			Engine.resources[path] = g;
		}
		return Engine.Prefab(g);
	}

	/// <summary>
	/// Tagged Animal, which Arrow and WGranade check before dealing damage. Its one-unit box is
	/// solid, so it registers touches only with trigger boxes such as shots.
	/// </summary>
	static GameObject Animal(string name, BotType type, float x, float y, float z)
	{
		GameObject g = Obj(name, null, x, y, z);
		g.tag = "Animal";
		Box(g, new Vector3(1, 1, 1), false);
		g.AddComponent<AnimalBotController>().botType = type;
		return g;
	}

	/// <summary>
	/// At the root, loot goes to (x, 1, -10); under a parent, it sits at local (x, 0, 0).
	/// </summary>
	static GameObject Loot(ItemType type, GameObject parent, float x, bool eventTrigger = false, bool active = true)
	{
		GameObject g = Obj(type.ToString(), parent, x, parent == null ? 1 : 0, parent == null ? -10 : 0, active);
		g.tag = "Loot";
		Box(g, 1);
		LootItem item = g.AddComponent<LootItem>();
		item.type = type;
		item.isEventTrigger = eventTrigger;
		return g;
	}

	static StatBar Bar(string name, GameObject parent, bool active = true)
	{
		GameObject g = Ui(name, parent, active);
		StatBar bar = g.AddComponent<StatBar>();
		bar.BarIndicator = Ui(name + "Indicator", g);
		bar.BarIndicator.AddComponent<Image>();
		return bar;
	}

	/// <summary>
	/// Each weapon is a child 0.3 above the player with a hidden model child. magSize goes to
	/// bulletsMagSize and mags to bulletsMag; the shoot and recharge delays are fixed at 0.3 and 1.
	/// </summary>
	static Weapon Gun(GameObject player, string name, WeaponType type, float reach, int damage, int magSize, int mags)
	{
		GameObject g = Obj(name, player, 0, 0.3f, 0);
		Weapon w = g.AddComponent<Weapon>();
		w.weaponType = type;
		w.attackDistance = reach;
		w.damage = damage;
		w.bulletsMagSize = magSize;
		w.bulletsMag = mags;
		w.shootDelay = 0.3f;
		w.rechargeDelay = 1f;
		w.weaponObject = Obj(name + "Model", g, 0, 0, 0, false);
		return w;
	}

	// Ends the scene there is and loads "game" afresh: built, wired, woken, then its first frame.
	public static void Build()
	{
		// Clearing first destroys the previous scene and resets levelToLoad, so Program can call
		// Build again whenever "game" is asked for.
		Engine.Clear();
		// The solid ground box is centred at y -0.5, so its top is at y 0.
		Box(Obj("Ground", null, 0, -0.5f, 0), new Vector3(1000, 1, 1000), false);
		// Fishing reacts to a collider named Water. With its centre moved 5 down, this 20×10×20
		// trigger spans x and z 50 to 70 and y -10 to 0.
		Box(Obj("Water", null, 60, 0, 60), new Vector3(20, 10, 20)).center = new Vector3(0, -5, 0);

		// The shell is the bulletPrefab of the grenade, the turret and the helicopter. Components
		// added after Prefab still land on it, because Engine.Prefab returns the same object.
		GameObject shell = Prefab(Obj("Shell", null, 0, 0, 0));
		shell.AddComponent<Rigidbody>();
		Box(shell, 0.3f);
		shell.AddComponent<WGranade>();
		// The arrow prefab stays kinematic until Arrow.Shoot releases it.
		GameObject arrow = Prefab(Obj("Arrow", null, 0, 0, 0), "Prefabs/ArrowPrefab");
		arrow.AddComponent<Rigidbody>().isKinematic = true;
		Box(arrow, new Vector3(0.2f, 0.2f, 0.5f));
		arrow.AddComponent<Arrow>();
		GameObject fireplace = Prefab(Obj("Fireplace", null, 0, 0, 0));
		Box(fireplace, 3);
		// A placed fireplace starts with FireLightScript disabled, so standing at it allows
		// kindling but not cooking until the script is enabled.
		fireplace.AddComponent<FireLightScript>().enabled = false;
		Prefab(Animal("BotBoar", BotType.Boar, 0, 0, 0), "Bots/BotBoar");
		Prefab(Animal("BotWolf", BotType.Wolf, 0, 0, 0), "Bots/BotWolf");
		Prefab(Animal("BotFish", BotType.Fish, 0, 0, 0), "Bots/BotFish");

		GameObject canvas = Ui("Canvas", null);
		GameObject gcObject = Obj("GameController", null, 0, 0, 0);
		GameController gc = gcObject.AddComponent<GameController>();
		PlayerData pd = gcObject.GetComponent<PlayerData>();
		gc.sound = gc.frySound = gcObject.AddComponent<AudioSource>();
		gc.botsInRange = new List<Collider>();
		gc.lootsInRange = new List<Collider>();
		gc.itemsList = new List<LootItem>();
		gc.doMakeBots = true;

		// The player, its camera, melee box and nine weapons.
		GameObject player = Obj("FPSController", null, 0, 1, 0);
		// Tagged Player, which FireLightScript and WGranade check. The player has a solid 1×2×1
		// box and a kinematic body.
		player.tag = "Player";
		PlayerController pc = player.AddComponent<PlayerController>();
		WeaponController wc = player.AddComponent<WeaponController>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		Box(player, new Vector3(1, 2, 1));
		pc.missionText = Label("MissionProgress", canvas);
		GameObject cam = Obj("MainCamera", player, 0, 0.8f, 0);
		cam.AddComponent<Camera>();
		UnderwaterCamera underwater = cam.AddComponent<UnderwaterCamera>();
		underwater.waterLevel = 0;
		GameObject melee = Obj("MeleeTrigger", player, 0, 0, 0.5f);
		// The melee box starts disabled, and the physics step skips disabled boxes, so it touches
		// nothing until switched on.
		wc.meleeTrigger = Box(melee, 1);
		wc.meleeTrigger.enabled = false;
		melee.AddComponent<WeaponTrigger>();
		wc.gameController = gc;
		wc.weaponsPanel = Ui("WeaponsPanel", canvas, false);
		wc.btnWeapon = Ui("WeaponButton", canvas);
		wc.btnWeaponHide = Ui("WeaponHideButton", canvas, false);
		wc.btnPause = Ui("PauseButton", canvas);
		wc.btnFire = Ui("FireButton", canvas);
		wc.btnJump = Ui("JumpButton", canvas);
		wc.imgBtnFire = wc.btnFire.AddComponent<Image>();
		wc.textWeapon = Label("AmmoText", canvas);
		wc.arm = wc.armRotator = Obj("Arm", player, 0, 0.5f, 0).transform;

		Weapon bow = Gun(player, "Bow", WeaponType.Bow, 100, 25, 1, 10);
		bow.arrowPlace = Obj("ArrowPlace", bow.gameObject, 0, 0, 0.5f).transform;
		Weapon rod = Gun(player, "FishingRod", WeaponType.FishingRod, 5, 0, 0, 0);
		// With the player unrotated at (60, 1, 56), the tip sits at world (60, -0.7, 60), inside
		// the Water trigger. Its box starts disabled, and Fishing ignores water while it is.
		GameObject tip = Obj("RodTip", rod.gameObject, 0, -2, 4);
		Box(tip, 0.2f).enabled = false;
		rod.fishing = tip.AddComponent<Fishing>();
		Weapon grenade = Gun(player, "Grenade", WeaponType.Grenade, 20, 30, 3, 2);
		grenade.bulletsInMag = 3;
		grenade.bulletPrefab = shell;
		grenade.weaponGranade_force = 1000;
		wc.wSvd = Gun(player, "SVDW", WeaponType.Gun, 100, 50, 20, 2);
		wc.wPistol = Gun(player, "PistolW", WeaponType.Gun, 100, 20, 12, 3);
		wc.wPistol.bulletsInMag = 12;
		// Shop saves and loads bulletsMag for indices 0 to 6 (Fists to SVDW) as w1 to w7, so
		// reordering changes which weapon each key belongs to. The Axe here is WeaponType.Melee.
		wc.weapons = new[]
		{
			Gun(player, "Fists", WeaponType.Melee, 1.5f, 10, 0, 0), Gun(player, "Club", WeaponType.Melee, 2.5f, 20, 0, 0),
			bow, rod, Gun(player, "FlareGun", WeaponType.Gun, 100, 10, 1, 5), Gun(player, "Axe", WeaponType.Melee, 3, 15, 0, 0),
			wc.wSvd, grenade, wc.wPistol
		};
		GameObject botGun = Obj("BotGun", null, 0, 1.5f, -20);
		Weapon bot = Gun(botGun, "BotWeapon", WeaponType.Gun, 100, 10, 100, 1);
		// Gun placed the weapon 0.3 up; zeroing it puts the weapon exactly at BotGun's (0, 1.5,
		// -20).
		bot.transform.localPosition = Vector3.zero;
		bot.isBot = bot.isActive = true;
		bot.bulletsInMag = 100;

		// The interface the game controller and player data drive.
		GameObject inventory = Ui("Inventory", canvas);
		gc.inventoryStart = (RectTransform)Ui("InventoryStart", inventory).transform;
		gc.inventoryStart.anchoredPosition = new Vector2(-300, -200);
		gc.inventoryStart.rect = new Rect(0, 0, 60, 60);
		// There is one hidden icon per ItemType name, each with a Count label, in the order
		// Enum.GetNames returns them.
		gc.inventoryGUI = Enum.GetNames(typeof(ItemType)).Select(n =>
		{
			GameObject icon = Ui(n + "Icon", inventory, false);
			Label("Count", icon);
			return (RectTransform)icon.transform;
		}).ToArray();
		gc.historyMessages = Enum.GetNames(typeof(ItemType)).Select(n => Ui(n + "Phrase", canvas, false)).ToArray();
		gc.LootButton = Ui("LootButton", canvas, false);
		gc.CookButton = Ui("CookButton", canvas, false);
		gc.missions = Many("Mission", canvas, 6);
		gc.ScreenWin = Ui("ScreenWin", canvas, false);
		gc.ScreenLose = Ui("ScreenLose", canvas, false);
		gc.MissionInfo = Label("MissionInfo", canvas);
		gc.miss = Ui("MissionDetails", canvas);
		gc.miss1 = Label("MissionText1", gc.miss);
		gc.miss2 = Label("MissionText2", gc.miss);
		gc.tutor = Ui("Tutor", canvas, false);
		gc.GAME = Ui("GAME", canvas);
		gc.SHOP = Ui("ShopPanel", canvas, false);
		gc.joy2 = Ui("Joystick", canvas, false);
		gc.joy2.AddComponent<Canvas>();
		GameObject stick = Ui("Stick", gc.joy2);
		gc.joystickImage = stick.AddComponent<Image>();
		gc.minimapCamera = Obj("MinimapCamera", null, 0, 50, 0, false);
		gc.glasses = Ui("Glasses", canvas, false);
		gc.bornPeriodicallyTexts = Many("BornHelp", canvas, 2);
		gc.townSignPeriodicallyTexts = Many("TownSignHelp", canvas, 2);
		gc.newspaperPeriodicallyTexts = Many("NewspaperHelp", canvas, 2);
		gc.radioPeriodicallyTexts = Many("RadioHelp", canvas, 2);
		gc.fireplacePrefab = fireplace;
		gc.playerTrf = player.transform;
		gc.playerController = pc;
		gc.playerWeapons = wc;
		pd.underwaterCamera = underwater;
		pd.redEffectAnimator = Ui("RedEffect", canvas).AddComponent<Animator>();
		pd.healthMax = pd.energyMax = pd.fulnessMax = pd.oxygenMax = pd.waterMax = 100;
		pd.barHealth = Bar("HealthBar", canvas);
		pd.barEnergy = Bar("EnergyBar", canvas);
		pd.barFulness = Bar("FulnessBar", canvas);
		pd.barWater = Bar("WaterBar", canvas);
		pd.barOxygen = Bar("OxygenBar", canvas, false);
		underwater.barOxygenObjects = new[] { pd.barOxygen.gameObject };

		// Loot: a row at z = -10 from x = -5 on, 3 apart; one raw meat that SpawnItems brings back.
		ItemType[] row = { ItemType.Pistol, ItemType.Rifle, ItemType.HealthPack, ItemType.Wood, ItemType.Stone, ItemType.Matches,
			ItemType.Fish, ItemType.Sunglasses, ItemType.TownSign, ItemType.Newspaper, ItemType.Radio, ItemType.AntiRadSuit, ItemType.Portal, ItemType.Cave };
		// Items go at x = -5 - 3i, so Pistol is at -5, Rifle at -8 and Cave, the fourteenth, at
		// -44.
		for (int i = 0; i < row.Length; i++)
		{
			// eventTrigger follows ItemType's numeric order: every type from Wood onward except
			// Matches and Fish. Newspaper and Radio start inactive.
			GameObject item = Loot(row[i], null, -5 - 3 * i, row[i] >= ItemType.Wood && row[i] != ItemType.Matches && row[i] != ItemType.Fish,
				row[i] != ItemType.Newspaper && row[i] != ItemType.Radio);
			// Each ternary keeps the earlier value, so after the loop each of the three fields
			// holds its one matching item.
			gc.newspaperObject = row[i] == ItemType.Newspaper ? item : gc.newspaperObject;
			gc.radioObject = row[i] == ItemType.Radio ? item : gc.radioObject;
			gc.antiradObject = row[i] == ItemType.AntiRadSuit ? item : gc.antiradObject;
		}
		GameObject spawnItems = Obj("SpawnItems", null, -5, 1, -14);
		SpawnItems respawn = spawnItems.AddComponent<SpawnItems>();
		// The raw meat child sits at SpawnItems' origin, world (-5, 1, -14).
		respawn.itemGO = Loot(ItemType.RawMeat, spawnItems, 0);
		respawn.respawnTimerBase = 5;
		respawn.randomModifier = 1;
		// These are five out-of-scene LootItem prefabs, and their order pairs each resWEAPONn with
		// WEAPONn of the same type.
		ItemType[] saved = { ItemType.HealthPack, ItemType.Matches, ItemType.Sunglasses, ItemType.Pistol, ItemType.Rifle };
		GameObject[] res = saved.Select(t =>
		{
			GameObject g = Prefab(Obj(t.ToString(), null, 0, 0, 0));
			g.AddComponent<LootItem>().type = t;
			return g;
		}).ToArray();
		// Indexing inventoryGUI by (int)type finds that type's icon only while ItemType's values
		// run 0, 1, 2 … in the order Enum.GetNames lists them.
		gc.WEAPON1 = gc.inventoryGUI[(int)saved[0]].gameObject;
		gc.WEAPON2 = gc.inventoryGUI[(int)saved[1]].gameObject;
		gc.WEAPON3 = gc.inventoryGUI[(int)saved[2]].gameObject;
		gc.WEAPON4 = gc.inventoryGUI[(int)saved[3]].gameObject;
		gc.WEAPON5 = gc.inventoryGUI[(int)saved[4]].gameObject;
		gc.resWEAPON1 = res[0];
		gc.resWEAPON2 = res[1];
		gc.resWEAPON3 = res[2];
		gc.resWEAPON4 = res[3];
		gc.resWEAPON5 = res[4];

		// The loading story, the intro and the small scene scripts.
		GameObject story = Ui("TutorialStoryLoading", canvas);
		GameObject textLoad = Ui("TextLoad", story);
		textLoad.AddComponent<Text>();
		Loading loading = textLoad.AddComponent<Loading>();
		loading.imgs = Many("Story", story, 5);
		loading.tutorstory = story;
		loading.gm = gc;
		GameObject fader = Ui("BackFader", story);
		fader.AddComponent<Image>();
		loading.bfader = fader.AddComponent<backImgFader>();
		loading.bfader.stick = stick;
		loading.bfader.goTutors = Ui("Tutors", canvas, false);
		Ui("TutorPhrases", canvas);
		gc.intro = Ui("Intro", canvas);
		gc.intro.AddComponent<Animator>();
		IntroAndSkip intro = gc.intro.AddComponent<IntroAndSkip>();
		intro.objectsToSkip = Many("Slide", gc.intro, 3);
		intro.gameController = gc;
		GameObject introCamera = Obj("IntroCamera", null, 0, 5, -5);
		introCamera.AddComponent<BlurOptimized>();
		introCamera.AddComponent<Animator>();
		intro.playIntro = introCamera.AddComponent<PlayIntro>();
		Obj("Shop", null, 0, 0, 0).AddComponent<Shop>();
		Obj("GlobalFire", null, 0, 0, 0);
		Obj("TutorStart", null, 0, 0, 0).AddComponent<TutorStart>();
		ShowHideUrls urls = Obj("Urls", null, 0, 0, 0).AddComponent<ShowHideUrls>();
		urls.menu = new[] { gc.ScreenWin, gc.ScreenLose };
		urls.btn1 = Ui("UrlButton1", canvas, false);
		urls.btn2 = Ui("UrlButton2", canvas, false);
		Obj("InitScene", null, 0, 0, 0).AddComponent<InitScene>().prefabs = new UnityEngine.Object[] { Prefab(Obj("Sky", null, 0, 100, 0)) };
		Obj("Halo", null, 0, 3, 0).AddComponent<PulseHalo>();
		Obj("Pickup", null, 10, 1, -20).AddComponent<rotate>();

		// The world: an animal, a tree, a spawn point, radiation, the portal, a turret and a helicopter.
		GameObject animal = Animal("Animal", BotType.Boar, 0, 1, 40);
		Obj("PLC", null, 0, 0, 0).AddComponent<PLC>().animals = new[] { animal };
		GameObject tree = Obj("Tree", null, 20, 0, 20);
		tree.AddComponent<TreeController>();
		GameObject trunk = Obj("Trunk", tree, 0, 2, 0);
		trunk.tag = "Tree";
		Box(trunk, new Vector3(1, 4, 1), false);
		Obj("SpawnPoint", null, 0, 1, 100).AddComponent<SpawnAnimalBot>().randomRange = 3;
		GameObject zone = Obj("RadiationZone", null, -40, 1, 40);
		// The 10-unit trigger centred at (-40, 1, 40) covers x -45 to -35 and z 35 to 45.
		Box(zone, 10);
		RadiationZone radiation = zone.AddComponent<RadiationZone>();
		radiation.greenScreen = Ui("GreenScreen", canvas, false);
		radiation.mult = 10;
		// The portal starts inactive, so Load does not wake its Portal script; Engine.Activated
		// wakes it when the portal is switched on.
		gc.portal = Obj("PortalGate", null, -20, 1, 20, false);
		Box(gc.portal, 2);
		gc.portal.AddComponent<Portal>().playerController = pc;

		GameObject turretBase = Obj("TurretBase", null, 40, 1, -40);
		turretBase.AddComponent<Rigidbody>().isKinematic = true;
		turretBase.AddComponent<rotateTurrel>().isActive = true;
		GameObject turret = Obj("Turret", turretBase, 0, 0, 0);
		// The turret's 30-unit trigger reaches 15 units each way around (40, 1, -40).
		Box(turret, 30);
		fireturrel turretFire = turret.AddComponent<fireturrel>();
		turretFire.isActive = true;
		turretFire.bulletPrefab = shell;
		turretFire.weaponGranade_force = 1000;
		turretFire.firepoint = Obj("TurretFirePoint", turret, 0, 0, 0).transform;
		// Turned 180 degrees about y, the fire point faces along the turret's -z axis.
		turretFire.firepoint.localRotation = Quaternion.Euler(0, 180, 0);

		GameObject heli = Obj("Helicopter", null, -40, 15, -40);
		heli.AddComponent<Rigidbody>();
		Box(heli, new Vector3(20, 40, 20));
		heli.AddComponent<helicmove>().isActive = true;
		helicfire heliFire = heli.AddComponent<helicfire>();
		heliFire.bulletPrefab = shell;
		heliFire.firepoint = Obj("HeliFirePoint", heli, 0, 0, 0).transform;
		heliFire.firepoint.localRotation = Quaternion.Euler(-90, 0, 0);
		Obj("Rotor", heli, 0, 2, 0).AddComponent<rotateHelic>();
		foreach (Vector3 p in new[] { new Vector3(-40, 15, -80), new Vector3(-80, 15, -40) })
		{
			// These are two trigger waypoints tagged WP at height 15, which no component here
			// references.
			Box(Obj("WP", null, p.x, p.y, p.z), 1).gameObject.tag = "WP";
		}

		// Wake does nothing before Load sets loaded, so Awake and OnEnable run only now, with
		// every reference set. Objects built inactive wake later, when they are activated.
		Engine.Load();
		// A 0.02 s frame equals the fixed step, so this first frame runs every Start, one
		// FixedUpdate with a physics step, then Update.
		Engine.Frame(0.02f);
	}
}
