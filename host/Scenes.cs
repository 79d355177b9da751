/*
 * Builds each scene's object tree on demand: Register maps every scene name to a builder, and
 * loading a scene runs that builder. The builders stack up path-named nodes through Build, and
 * several helpers fill both menus: the shop, the settings page, mist strips, road items and
 * weapons. Many scripts and buttons are created switched off, so the objects exist but do nothing
 * until the game's own code turns them on. The game and tutorial scenes come from one builder that
 * takes a flag.
 */
using UnityEngine;

/// <summary>
/// The five scenes, registered with the engine stand-in. Each holds only what the code can't make
/// itself: its root objects, the scripts on them, and the inspector values and references that the
/// scripts read and no line sets. Every other child is a blank placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Start loads this name first. The builder registered under it also names its root
	/// object the same.
	/// </summary>
	public const string First = "ParentMenuScene";

	public static void Register()
	{
		// Each name maps to a builder. The game and tutorial entries use lambdas to pass the flag,
		// so both build a root named "GameScene".
		Engine.RegisterScene(First, FirstScene);
		Engine.RegisterScene("MainMenu", MainMenuScene);
		Engine.RegisterScene("LoadingScene", LoadingScene);
		Engine.RegisterScene("GameScene", () => GameScene(false));
		Engine.RegisterScene("TutorialScene", () => GameScene(true));
	}

	/// <summary>
	/// Each key becomes both a SoundBox key and the name of a blank clip made from it.
	/// </summary>
	static readonly string[] s_SoundEffects = {
		"button-pressed", "BullRage", "CoinCollected", "HumanHit", "PickUpCollected", "WeaponHit", "crate-smashed",
		"fell-in-hole", "person-hit-1", "person-hit-2", "weapon-appear", "StabbyManScream", "horse-shoe-hit",
		"golden-hoof", "horse-in-it", "load-a-bull", "stomping-time", "the-horn", "extra-life", "time-challenge" };
	static readonly string[] s_Music = { "normal", "time-challenge" };

	#region First scene
	/// <summary>The splash screen, and the managers that live across scenes.</summary>
	static void FirstScene()
	{
		GameObject parent = Build.Root("ParentMenuScene");
		GameObject splash = Build.Node(parent.transform, "SplashScreen", typeof(tk2dSprite), typeof(SplashScreen));
		Build.Sprite(splash.transform, "BG");

		Build.Root("GameManager", typeof(GameManager));
		Build.Root("Ads", typeof(Ads));

		GameObject sound = Build.Root("SoundManager", typeof(AudioSource), typeof(SoundManager), typeof(SoundBox));
		foreach (string source in new[] { "BullRunningSound", "BackgroundDrumRoll", "BackgroundWind", "BackgroundSoundEffect" })
			Build.Node<AudioSource>(sound.transform, source);
		// Keys and clips are added in pairs, so index i of the key list and of the value list
		// always refer to the same sound.
		SoundBox box = sound.GetComponent<SoundBox>();
		foreach (string key in s_SoundEffects)
		{
			box.soundEffectKeys.Add(key);
			box.soundEffectVals.Add(Build.Clip(key));
		}
		foreach (string key in s_Music)
		{
			box.musicKeys.Add(key);
			box.musicVals.Add(Build.Clip(key));
		}

		GameObject edge = Build.Root("ScreenEdge", typeof(ScreenEdge));
		ScreenEdge screenEdge = edge.GetComponent<ScreenEdge>();
		// The two sides are bare child transforms; ScreenEdge gets only their references.
		screenEdge.leftSide = Build.Node(edge.transform, "LeftSide").transform;
		screenEdge.rightSide = Build.Node(edge.transform, "RightSide").transform;

		GameObject social = Build.Root("SocialManager", typeof(SocialManager));
		social.GetComponent<SocialManager>().leaderboardIDs = new TextAsset("");
		social.GetComponent<SocialManager>().achievementIDs = new TextAsset("");
		// Both buttons send their message to the SocialManager object that holds them.
		Build.Button(social.transform, "Achievements", social, "AchievementsPressed");
		Build.Button(social.transform, "Leaderboards", social, "LeaderboardsPressed");

		GameObject network = Build.Root("SocialNetwork");
		SocialNetwork socialNetwork = network.AddComponent<SocialNetwork>();
		socialNetwork.facebookUsernameText = Build.Text(network.transform, "FacebookUsername");
		socialNetwork.twitterUsernameText = Build.Text(network.transform, "TwitterUsername");

		GameObject spinnerObject = Build.Root("Spinner");
		Spinner spinner = spinnerObject.AddComponent<Spinner>();
		spinner.spinner = Build.Sprite(spinnerObject.transform, "Spinner");
		spinner.spinnerText = Build.Text(spinnerObject.transform, "SpinnerText");
		spinner.whiteFade = Build.Node<tk2dSlicedSprite>(spinnerObject.transform, "WhiteFade");

		GameObject alertObject = Build.Root("Alert");
		Alert alert = alertObject.AddComponent<Alert>();
		alert.fade = Build.Node<FourVertexGradient>(alertObject.transform, "Fade");
		// The backing is made under Fade, so the button sits inside the fade. Pressing it sends
		// DismissAlert to the Alert object.
		alert.alertBacking = Build.Button(alert.fade.transform, "AlertBacking", alertObject, "DismissAlert");
		alert.alertText = Build.Text(alert.fade.transform, "AlertText");

		GameObject dialogObject = Build.Root("GameDialog");
		GameDialog dialog = dialogObject.AddComponent<GameDialog>();
		dialog.fade = Build.Node<FourVertexGradient>(dialogObject.transform, "Fade");
		dialog.dialogBacking = Build.Sprite(dialogObject.transform, "DialogBacking");
		dialog.dialogText = Build.Text(dialogObject.transform, "DialogText");
		// Yes and No are built with no target and an empty message.
		dialog.dialogYesButton = Build.Button(dialogObject.transform, "Yes", null, "");
		dialog.dialogNoButton = Build.Button(dialogObject.transform, "No", null, "");
		// Node finds the existing "Yes" child and puts the sprite under it, so each sprite is a
		// child of its button.
		dialog.yesSprite = Build.Sprite(dialogObject.transform, "Yes/Sprite");
		dialog.noSprite = Build.Sprite(dialogObject.transform, "No/Sprite");
	}
	#endregion

	#region Main menu
	static void MainMenuScene()
	{
		GameObject root = Build.Root("MainMenu");
		MainMenu menu = root.AddComponent<MainMenu>();
		// 768 equals the orthographic size of the menu camera set below.
		menu.yPos = 768.0f;
		root.AddComponent<ExternalLinks>();
		Transform t = root.transform;

		GameObject cam = Build.Node(t, "MenuCamera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.GetComponent<Camera>().orthographic = true;
		cam.GetComponent<Camera>().orthographicSize = 768.0f;
		// At z -1000 the camera stands in front of the menu content, which stays at z 0.
		cam.transform.localPosition = new Vector3(0.0f, 0.0f, -1000.0f);

		MenuContent(t, root);
	}

	/// <summary>
	/// Each entry holds a display name, which becomes the object's name under IAP, then the item
	/// type and the price in coins.
	/// </summary>
	static readonly (string name, ItemType type, int price)[] s_ShopItems = {
		("Revive 3 pack", ItemType.Revive3x, 10000), ("Revive 5 pack", ItemType.Revive5x, 15000),
		("Revive 10 pack", ItemType.Revive10x, 27500), ("Revive 20 pack", ItemType.Revive20x, 50000),
		("Rage 15", ItemType.Rage15, 5000), ("Rage 30", ItemType.Rage30, 9000), ("Rage 60", ItemType.Rage60, 15000),
		("Steak and Chips", ItemType.SteakAndChips, 2500), ("Double Up", ItemType.DoubleUp, 12500),
		("Dress Up", ItemType.DressUp, 20000), ("Full On", ItemType.FullOn, 7500), ("Vile", ItemType.Vile, 30000),
		("Skip Objective", ItemType.SkipCurrentObjective, 60000) };

	/// <summary>
	/// These strings are used as object names, commas included.
	/// </summary>
	static readonly string[] s_CoinPacks = { "20,000", "50,000", "100,000", "250,000", "500,000", "750,000", "1,000,000" };

	/// <summary>
	/// The shop's items (type and price), its dialog, feedback and coin counter, and the buttons
	/// whose messages the scene sets: shared by the main menu and the in-game shop, each sending
	/// to its own screen script. The buttons start switched off: the code switches them on when
	/// their page shows.
	/// </summary>
	static void ShopContent(Transform locker, Transform dialogs, GameObject target, string coinsMessage)
	{
		// Each item gets its own node under IAP, with a Background button that sends ItemPressed
		// and an Amount text.
		foreach (var item in s_ShopItems)
		{
			GameObject entry = Build.Node(locker, "IAP/" + item.name, typeof(ShopItems));
			entry.GetComponent<ShopItems>().itemType = item.type;
			entry.GetComponent<ShopItems>().price = item.price;
			Build.Button(entry.transform, "Background", target, "ItemPressed");
			Build.Text(entry.transform, "Background/Amount");
		}
		foreach (string pack in s_CoinPacks)
			Build.Button(locker, "IAPCoins/" + pack + "/Button", target, "CoinPackPressed");
		// The dialog and feedback backgrounds are buttons with an empty message.
		Build.Button(dialogs, "ShopDialog/Background", target, "");
		Build.Text(dialogs, "ShopDialog/Background/TextMesh");
		Build.Button(dialogs, "ShopDialog/Yes", target, "ConfirmBuy");
		Build.Text(dialogs, "ShopDialog/Yes/TextMesh");
		Build.Button(dialogs, "ShopDialog/No", target, "CancelBuy");
		Build.Text(dialogs, "ShopDialog/No/TextMesh");
		Build.Button(dialogs, "IAPFeedback/Background", target, "");
		Build.Text(dialogs, "IAPFeedback/TextMesh");
		// The coin counter's message is the only one that differs between the two shops:
		// BuyMoreCoinsMainMenu in the menu and BuyMoreCoins in game.
		Build.Button(locker, "CurrentCoins/Background", target, coinsMessage);
		Build.Text(locker, "CurrentCoins/Amount");
		// This runs after every button under these paths exists, because SwitchedOff only reaches
		// buttons that are present when it is called.
		SwitchedOff(locker, "IAP", "IAPCoins", "CurrentCoins");
		SwitchedOff(dialogs, "ShopDialog", "IAPFeedback");
	}

	/// <summary>Switches off the buttons under each path.</summary>
	static void SwitchedOff(Transform parent, params string[] paths)
	{
		// GetComponentsInChildren includes the object itself, so a path such as
		// "TopRight/Fence/SoundButton" switches off the button it names as well as any under it.
		foreach (string path in paths)
			foreach (tk2dButton button in parent.FindChild(path).GetComponentsInChildren<tk2dButton>())
				button.enabled = false;
	}

	/// <summary>The settings page's toggles, their texts and the two volume sliders.</summary>
	static void SettingsContent(Transform settings, GameObject target)
	{
		// Each toggle's button is a child, and its text goes onto the parent node: Build.Text
		// finds the existing "BloodSetting" and adds the text mesh there.
		Build.Button(settings, "BloodSetting/Button", target, "BloodPressed");
		Build.Button(settings, "VibrateSetting/Button", target, "VibratePressed");
		Build.Button(settings, "Controls/Button", target, "ToggleControls");
		foreach (string text in new[] { "BloodSetting", "VibrateSetting", "Controls" })
			Build.Text(settings, text);
		// Each slider is a sprite plus tk2dSlider; the slide input looks these paths up by name.
		Build.Node(settings, "MusicVolumeLevel", typeof(tk2dSprite), typeof(tk2dSlider));
		Build.Node(settings, "EffectsVolumeLevel", typeof(tk2dSprite), typeof(tk2dSlider));
	}

	static void MenuContent(Transform t, GameObject menu)
	{
		Transform sprites = t.FindChild("MenuSprites");
		// SettingsMenu is added first, so the later "Settings/..." paths reuse this node instead
		// of making another.
		Build.Node(sprites, "Settings", typeof(SettingsMenu));
		Build.Button(sprites, "CornerStuff/UpperLeftTrans/BackButton", menu, "BackPressed");
		SettingsContent(sprites.FindChild("Settings"), menu);
		// The path holds a space; a tap input reaches it because HostInput joins its arguments
		// again with spaces.
		Build.Button(sprites, "Settings/Replay Video/Button", menu, "PlayTrailer");

		Build.Button(sprites, "CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/FacebookButton", menu, "FacebookLogin");
		Build.Text(sprites, "CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/FacebookButton/Status");
		Build.Button(sprites, "CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/TwitterButton", menu, "TwitterLogin");
		Build.Text(sprites, "CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/TwitterButton/Status");
		Build.Button(sprites, "Share/FacebookButton", menu, "FacebookShare");
		Build.Button(sprites, "Share/TwitterButton", menu, "TwitterShare");
		Build.Button(sprites, "Share/EmailButton", menu, "EmailPressed");
		Build.Button(sprites, "SocialFeedback/Background", menu, "");
		Build.Text(sprites, "SocialFeedback/Background/Feedback");
		Build.Button(sprites, "RemoveAds/Button", menu, "RemoveAds");

		Transform locker = Build.Node(sprites, "MeatLockerEntered").transform;
		Tiler hooks = Build.Node<Tiler>(locker, "Hooks");
		// Eleven hooks, spaced 230 apart from -1150: hook 1 is at -1150, hook 6 at 0 and hook 11
		// at 1150, centred on the rack.
		hooks.m_ObjectToTile = new System.Collections.Generic.List<GameObject>();
		for (int i = 1; i <= 11; i++)
		{
			tk2dSprite hook = Build.Sprite(hooks.transform, "Hook " + i);
			hook.transform.localPosition = new Vector3(-1150.0f + 230.0f * (i - 1), 0.0f, 0.0f);
			hooks.m_ObjectToTile.Add(hook.gameObject);
		}
		Mist(locker, "MetalBottom", 3);
		// In the main menu the locker holds both the items and the shop's dialogs.
		ShopContent(locker, locker, menu, "BuyMoreCoinsMainMenu");
		Build.Button(locker, "Achievements/SideMenu/StatsBackground", menu, "coStatsPressed");
	}
	#endregion

	#region Loading scene
	static void LoadingScene()
	{
		GameObject root = Build.Root("LoadingScene");
		// The clip's name matches the "normal" music key in SoundBox.
		root.AddComponent<LoadingScene>().clip = Build.Clip("normal");
		tk2dSprite background = Build.Sprite(root.transform, "Background");
		Build.Text(background.transform, "TipBackground/DYK/Tip");

		GameObject cam = Build.Root("Main Camera", typeof(Camera));
		cam.GetComponent<Camera>().orthographic = true;
		cam.GetComponent<Camera>().orthographicSize = 768.0f;
		// This camera starts disabled, at z -2000.
		cam.GetComponent<Camera>().enabled = false;
		cam.transform.localPosition = new Vector3(0.0f, 0.0f, -2000.0f);
	}
	#endregion

	#region Game scene
	/// <summary>
	/// The game scene and the tutorial scene share their layout, both rooted at "GameScene"; the
	/// tutorial's bull carries TutorialBull.
	/// </summary>
	static void GameScene(bool tutorial)
	{
		GameObject root = Build.Root("GameScene");
		GameMaster master = root.AddComponent<GameMaster>();
		// The master gets a single material, named "CurvedWorld".
		master.mats = new Material[] { new Material { name = "CurvedWorld" } };
		Transform t = root.transform;

		Camera ortho = Build.Node<Camera>(t, "Cameras/Orthographic");
		ortho.orthographic = true;
		ortho.orthographicSize = 768.0f;
		// Both world cameras start disabled; only the UI camera is tagged MainCamera.
		ortho.enabled = false;
		Camera persp = Build.Node<Camera>(t, "Cameras/Perspective");
		persp.fieldOfView = 83.0f;
		persp.transform.localPosition = new Vector3(0.0f, -140.0f, -1000.0f);
		persp.enabled = false;
		Camera ui = Build.Node<Camera>(t, "Cameras/UICamera");
		ui.orthographic = true;
		ui.orthographicSize = 768.0f;
		ui.tag = "MainCamera";

		// The parallax layers: tiles named "<prefix>nd<k>" show sprites "<prefix>nds<k>", three to a
		// layer, enough for the screen.
		TiledLevelController level = Build.Node<TiledLevelController>(t, "2DStuff/Background/Level");
		// Each layer gets three tiles at x -1024, 0 and 1024.
		level.m_Background = Tiles(level.transform, "Background");
		level.m_HillOne = Tiles(level.transform, "HillOneGround");
		level.m_HillTwo = Tiles(level.transform, "HillTwoGround");
		level.m_HillThree = Tiles(level.transform, "HillThreeGround");
		level.m_HillFour = Tiles(level.transform, "HillFourGround");
		level.m_Foreground = Tiles(level.transform, "Foreground");
		level.enabled = false;

		// The road that moves the world towards the bull.
		CloudTiler road = Build.Node<CloudTiler>(t, "3DStuff/Road");
		// Four segments are tiled along z, 2000 apart. The road moves at -800 and changes by -10,
		// with -2000 as its minimum value.
		road.repeatAxis = CloudTiler.RepeatAxis.Z;
		road.distanceBetweenObjects = 2000.0f;
		road.moveSpeed = -800.0f;
		road.increaseSpeedBy = -10.0f;
		road.minimumValue = -2000.0f;
		road.transform.localPosition = new Vector3(0.0f, -490.0f, 0.0f);
		road.objectsToTile = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			road.objectsToTile[i] = Build.Node(road.transform, "Road" + (i + 1)).transform;
			// The segments sit at z 0, 2000, 4000 and 6000.
			road.objectsToTile[i].localPosition = new Vector3(0.0f, 0.0f, 2000.0f * i);
			// The x scale of 1100 widens each segment; RoadItem's groups use a scale of 1/1100 to
			// undo it for the items they hold.
			road.objectsToTile[i].localScale = new Vector3(1100.0f, 1.0f, 1.0f);
		}
		road.enabled = false;

		GameObject gui = Build.Node(t, "2DStuff/CustomGUI");
		CustomGUI customGUI = gui.AddComponent<CustomGUI>();
		customGUI.gameMaster = master;
		customGUI.levelController = level;
		customGUI.perspCam = persp;
		customGUI.enabled = false;
		// The GUI and the master refer to each other, so the references are set in both
		// directions.
		master.customGUI = customGUI;
		Build.Node<FourVertexGradient>(t, "2DStuff/BigFade1");
		Build.Sprite(t, "2DStuff/BigFade1/BeginText");

		// The bull is a kinematic trigger at the road's height of -490, 300 in front of the road's
		// origin on z.
		GameObject bull = Build.Node(t, "3DStuff/Bull", typeof(BoxCollider), typeof(Rigidbody));
		bull.GetComponent<BoxCollider>().isTrigger = true;
		bull.GetComponent<BoxCollider>().size = new Vector3(250.0f, 200.0f, 200.0f);
		bull.GetComponent<Rigidbody>().isKinematic = true;
		bull.transform.localPosition = new Vector3(0.0f, -490.0f, -300.0f);
		// The horn is made here with no target; GameGui later puts the three pickup buttons under
		// its path.
		tk2dButton horn = Build.Button(gui.transform, "BottomLeft/Fence/BullHornBacking/BullHorn", null, "");
		tk2dButton rage = Build.Button(gui.transform, "TopCenter/Fence/ScoreBacking/RageGauge/RageButton", null, "");
		rage.enabled = false;
		Build.Sprite(rage.transform, "Glow");
		Build.Node<tk2dSlicedSprite>(gui.transform, "TopCenter/Fence/ScoreBacking/RageGauge/Rage").dimensions = new Vector2(279.0f, 40.0f);
		// TutorialBull and TestBullMover take the same inspector fields.
		dynamic mover = tutorial ? (MonoBehaviour)bull.AddComponent<TutorialBull>() : bull.AddComponent<TestBullMover>();
		// With dynamic, the same assignments work for either bull script. A field that the chosen
		// script lacks fails at run time, not at compile time.
		mover.level = level;
		mover.tileMover = road;
		mover.hornButton = horn;
		mover.rageBull = rage;
		mover.bloodEffect = Build.Emitter(bull.transform, "BloodEffect");
		mover.trampledEffect = Build.Emitter(bull.transform, "TrampledEffect");
		mover.jumpEffect = Build.Emitter(bull.transform, "JumpEffect");
		mover.sparksEffect = Build.Emitter(bull.transform, "SparksEffect");
		mover.stompingMat = new Material { name = "stomping" };
		mover.coinCollected = new Material { name = "coinCollected" };
		mover.normal = new Material { name = "normal" };
		mover.normal2 = new Material { name = "normal2" };
		mover.crate = new Material { name = "crate" };
		mover.crate2 = new Material { name = "crate2" };
		// Only the tutorial gives this feedback button a message. The game scene builds the same
		// path in GameGui with an empty message and switches it off.
		if (tutorial) Build.Button<tk2dSlicedSprite>(gui.transform, "Feedback/Background", bull, "BeginTutorial");

		// This call must come after the horn exists, since GameGui places the pickup buttons under
		// it.
		GameGui(gui, bull, tutorial);

		// The attack zone's collider stands in for the bull's at the zone weapons' depth.
		GameObject zoneBull = Build.Node(bull.transform, "AttackZoneBull", typeof(BoxCollider));
		// The +300 offset cancels the bull's z of -300 relative to their shared parent, so the box
		// sits at depth 0, level with the attack-zone weapons.
		zoneBull.transform.localPosition = new Vector3(0.0f, 0.0f, 300.0f);
		BoxCollider zoneBox = zoneBull.GetComponent<BoxCollider>();
		zoneBox.isTrigger = true;
		// The zone box copies the bull's 250 by 200 by 200 size.
		zoneBox.size = bull.GetComponent<BoxCollider>().size;
		zoneBox.enabled = false;
		zoneBull.AddComponent<AttackZoneBull>().bullMover = mover as TestBullMover;
		zoneBull.GetComponent<AttackZoneBull>().enabled = false;

		// Pools comes after the road is set up, because it hangs food and road items on the road's
		// segment transforms.
		Pools(t, road, tutorial);
		Build.Sprite(t, "2DStuff/ScoreFlash/ScoreSprite");

		// The time challenge's scrolling background and its counters.
		TiledAttackZoneController zone = Build.Node<TiledAttackZoneController>(t, "AttackZone");
		zone.m_Background = Tiles(zone.transform, "ZoneBackground");
		// The zone scrolls three background tiles and starts disabled.
		zone.enabled = false;
		Build.Text(zone.transform, "Countdown");
		Build.Text(zone.transform, "Avoided");
		Build.Text(zone.transform, "Avoided/Count");
		Build.Text(zone.transform, "Hit");
		Build.Text(zone.transform, "Hit/Count");
		Build.Node<ScreenBorders>(t, "2DStuff/ScreenBorders").enabled = false;
	}
	#endregion

	/// <summary>
	/// The pools a run needs: humans on their lane, food, skull coins, pickups and holes on the road
	/// segments, weapons at the bull's depth, and the attack zone's weapons. Humans, food and
	/// weapons wait, disabled, until the run begins; the tutorial, which starts no run, has its
	/// humans walking from the start.
	/// </summary>
	static void Pools(Transform t, CloudTiler road, bool tutorial)
	{
		// The types and values line up by index: Human1 is Normal and worth 100, and Human5 is
		// Small and worth 1000.
		HumanType[] types = { HumanType.Normal, HumanType.African, HumanType.Trucker, HumanType.Fat, HumanType.Small };
		int[] values = { 100, 300, 500, 800, 1000 };
		Transform humans = Build.Node(t, "3DStuff/Humans").transform;
		humans.localPosition = new Vector3(0.0f, -170.0f, 0.0f);
		for (int i = 0; i < types.Length; i++)
		{
			GameObject go = Build.Node(humans, "Human" + (i + 1), typeof(tk2dSprite), typeof(BoxCollider));
			go.GetComponent<BoxCollider>().size = new Vector3(120.0f, 250.0f, 40.0f);
			Build.Sprite(go.transform, "Body");
			Build.Sprite(go.transform, "Body/Shadow");
			// The horseshoe sprite is named after its human, for example "Human1HorseShoe", and is
			// parked at y 10000.
			Build.Sprite(go.transform, go.name + "HorseShoe").transform.localPosition = new Vector3(0.0f, 10000.0f, 0.0f);
			Human human = go.AddComponent<Human>();
			human.bloodEffect = Build.Emitter(go.transform, "Blood");
			HumanController controller = go.AddComponent<HumanController>();
			controller.humanType = types[i];
			controller.val = values[i];
			controller.emitter = Build.Emitter(go.transform, "Emitter");
			// The scripts are switched on only in the tutorial.
			human.enabled = controller.enabled = tutorial;
			// The five humans stand 100 apart, at x -200, -100, 0, 100 and 200.
			go.transform.localPosition = new Vector3(-200.0f + 100.0f * i, -320.0f, 30.0f);
		}

		for (int i = 0; i < road.objectsToTile.Length; i++)
		{
			Transform segment = road.objectsToTile[i];
			Transform foodGroup = Build.Node(segment, "Food").transform;
			GameObject food = Build.Node(foodGroup, "Burger", typeof(tk2dSprite), typeof(BoxCollider));
			// The sprite is linked to the collider on its own object.
			food.GetComponent<tk2dSprite>().boxCollider = food.GetComponent<BoxCollider>();
			FoodController f = food.AddComponent<FoodController>();
			f.emitter = Build.Emitter(food.transform, "Emitter");
			f.effect1 = Build.Emitter(food.transform, "Effect1");
			f.effect2 = Build.Emitter(food.transform, "Effect2");
			f.shadow = Build.Sprite(food.transform, "Shadow");
			f.enabled = false;

			// The names are indexed by segment, so the four names match the road's four segments:
			// segment 0 carries "golden-hoof" and segment 3 carries "stomping-time".
			string[] names = { "golden-hoof", "horse-in-it", "load-a-bull", "stomping-time" };
			// On each segment the skull row sits at z 700 and the pickup row at z 1300.
			RoadItem<SkullController>(segment, "Skulls", 700.0f, "Skull", new Vector3(120.0f, 120.0f, 40.0f), true);
			// PickUpController places a pickup at x 930 to 1600 in its row: the row puts that band across the road.
			RoadItem<PickUpController>(segment, "PickUps", 1300.0f, names[i], new Vector3(150.0f, 150.0f, 40.0f), true)
				.transform.parent.localPosition = new Vector3(-1265.0f, 0.0f, 0.0f);
			// Only the fourth segment gets a hole, at z 1000. Its group's 1/1100 scale cancels the
			// segment's 1100, so the x of 250 keeps its size.
			if (i == 3)
			{
				HoleController hole = RoadItem<HoleController>(segment, "Holes", 1000.0f, "Hole", new Vector3(200.0f, 100.0f, 40.0f), false);
				hole.transform.localPosition = new Vector3(250.0f, 0.0f, 0.0f);
				hole.size = 1.0f;
			}
		}

		for (int i = 1; i <= 2; i++)
		{
			WeaponController weapon = Weapon<WeaponController, WeaponPointer>(t, "3DStuff/Weapons/Weapon" + i, "2DStuff/Pointers/Pointer" + i);
			// The box is almost flat in z, at 0.001.
			weapon.GetComponent<BoxCollider>().size = new Vector3(430.0f, 180.0f, 0.001f);
			// At the bull's depth: a weapon keeps its z when it respawns.
			weapon.transform.localPosition = new Vector3(0.0f, 0.0f, -300.0f);
		}
		// The six attack-zone weapons keep the default position that Node gives them.
		for (int i = 1; i <= 6; i++)
			Weapon<ATWeaponController, ATWeaponPointer>(t, "AttackZone/Weapons/ATWeapon" + i, "AttackZone/Pointers/Pointer" + i);
	}

	/// <summary>
	/// The in-game GUI's buttons and the messages the scene gives them: pause menu, its pages and
	/// shop, game over, continue offer, pickup slots and hat choice.
	/// </summary>
	static void GameGui(GameObject gui, GameObject bull, bool tutorial)
	{
		Transform g = gui.transform;
		Build.Button(g, "TopRight/Fence/PauseButton", gui, "PausePressed");
		Build.Button(g, "TopRight/Fence/SoundButton", gui, "");
		Build.Button(g, "PauseMenu/Buttons/Resume", gui, "ResumePressed");
		Build.Button(g, "PauseMenu/Buttons/Quit", gui, "QuitPressed");
		Build.Button(g, "PauseMenu/Buttons/HighScore", gui, "HighscorePressed");
		Build.Button(g, "PauseMenu/Buttons/Settings", gui, "SettingsPressed");
		Build.Button(g, "PauseMenu/Buttons/Achievements", gui, "AchievmentsPressed");
		Build.Button(g, "PauseMenu/Buttons/ShopButton", gui, "OpenShop");
		Build.Button(g, "PauseMenu/Buttons/Back", gui, "BackPressed");
		// The pause menu reuses the settings page, with its messages sent to the GUI script.
		SettingsContent(g.FindChild("PauseMenu/Settings"), gui);
		Build.Button(g, "PauseMenu/Achievements/SideMenu/StatsBackground", gui, "coStatsPressed");
		Build.Button(g, "GameOverMenu/GameOver/Quit", gui, "QuitPressed");
		Build.Button(g, "GameOverMenu/GameOver/PlayAgain", gui, "PlayAgain");
		Build.Button(g, "GameOverMenu/GameOver/DoubleUpButton", gui, "DoubleUpPressed");
		Build.Button(g, "GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton", gui, "");
		if (!tutorial) Build.Button<tk2dSlicedSprite>(g, "Feedback/Background", gui, "").enabled = false;
		Build.Text(g, "Feedback/Background/TextMesh");
		Mist(g, "GeneralAssets/Mist", 3);
		// In game the locker is a new node under the GUI, and the shop's dialogs go directly on
		// the GUI.
		ShopContent(Build.Node(g, "MeatLockerEntered").transform, g, gui, "BuyMoreCoins");
		// This second coin counter sits on the GUI itself, apart from the locker's counter.
		Build.Button(g, "CurrentCoins/Background", gui, "BuyMoreCoins");
		Build.Text(g, "CurrentCoins/Amount");
		for (int i = 1; i <= 3; i++)
			Build.Button(g, "BottomLeft/Fence/BullHornBacking/BullHorn/Pickup" + i, bull, "coPickupPressed");
		for (int i = 1; i <= 4; i++)
		{
			// The hats go under the GUI's parent, beside CustomGUI rather than inside it, and they
			// send HatSelected to the bull.
			tk2dButton hat = Build.Button(g.parent, "HatSelection/Hat" + i, bull, "HatSelected");
			tk2dSprite hatSprite = Build.Sprite(hat.transform, "Hat");
			// Each hat sprite is looked up by its number as a name, "1" to "4".
			hatSprite.spriteId = hatSprite.GetSpriteIdByName(i.ToString());
		}
		Build.Button(g.parent, "HatSelection/Random", bull, "RandomiseHatSelection");
		// The pages' buttons start switched off: the code switches them on when their page shows.
		SwitchedOff(g, "TopRight/Fence/SoundButton", "PauseMenu", "GameOverMenu", "CurrentCoins");
		// This runs after the hat and Random buttons exist, so all five start switched off.
		SwitchedOff(g.parent, "HatSelection");
	}

	/// <summary>A strip of count sprites that a CloudTiler scrolls along x.</summary>
	static CloudTiler Mist(Transform parent, string path, int count)
	{
		// The strip's sprites are named after the path's last part: "GeneralAssets/Mist" gives
		// Mist1 to Mist3, and "MetalBottom", which has no slash, gives MetalBottom1 to
		// MetalBottom3.
		CloudTiler tiler = Build.Node(parent, path, typeof(tk2dSprite), typeof(CloudTiler)).GetComponent<CloudTiler>();
		tiler.repeatAxis = CloudTiler.RepeatAxis.X;
		tiler.distanceBetweenObjects = 1024.0f;
		// The sprites are spaced 1024 apart and move at -100, with -2048 as the minimum value.
		tiler.minimumValue = -2048.0f;
		tiler.moveSpeed = -100.0f;
		tiler.objectsToTile = new Transform[count];
		for (int i = 0; i < count; i++)
			tiler.objectsToTile[i] = Build.Sprite(tiler.transform, path.Substring(path.LastIndexOf('/') + 1) + (i + 1)).transform;
		// The strip starts disabled, like the other tilers.
		tiler.enabled = false;
		return tiler;
	}

	/// <summary>
	/// A weapon of a pool, disabled until its run or attack zone begins, and the screen-edge pointer
	/// that warns of it.
	/// </summary>
	static TWeapon Weapon<TWeapon, TPointer>(Transform t, string path, string pointerPath) where TWeapon : MonoBehaviour where TPointer : Component
	{
		GameObject go = Build.Node(t, path, typeof(tk2dSprite), typeof(BoxCollider));
		// The sprite is linked to the collider on the weapon's own object.
		go.GetComponent<tk2dSprite>().boxCollider = go.GetComponent<BoxCollider>();
		// Both weapon kinds take these inspector fields, with no base that declares them.
		dynamic weapon = go.AddComponent<TWeapon>();
		weapon.emitter = Build.Emitter(go.transform, "Emitter");
		// The pointer is built at its own path, not under the weapon.
		dynamic pointer = Build.Node(t, pointerPath, typeof(tk2dSprite), typeof(TPointer)).GetComponent<TPointer>();
		pointer.target = go.transform;
		// The weapon and its pointer refer to each other: the pointer's target is the weapon's
		// transform, and the weapon holds the pointer.
		weapon.weaponPointer = pointer;
		weapon.enabled = false;
		// The cast turns the dynamic value back into the requested type for the caller.
		return (TWeapon)weapon;
	}

	/// <summary>
	/// An item carried by a road segment, in a row of a group that undoes the segment's x scale,
	/// with its collider, sprite and particles.
	/// </summary>
	static T RoadItem<T>(Transform segment, string group, float z, string name, Vector3 size, bool effects) where T : Component
	{
		Transform rows = Build.Node(segment, group).transform;
		// The segment's x scale of 1100 times this 1/1100 gives an overall x scale of 1 for the
		// items in the group.
		rows.localScale = new Vector3(1.0f / 1100.0f, 1.0f, 1.0f);
		rows.localPosition = new Vector3(0.0f, 0.0f, z);
		GameObject go = Build.Node(rows, "Row/" + name, typeof(tk2dSprite), typeof(BoxCollider));
		go.GetComponent<BoxCollider>().size = size;
		go.GetComponent<tk2dSprite>().boxCollider = go.GetComponent<BoxCollider>();
		// The controllers share these inspector fields but no base that declares them.
		dynamic item = go.AddComponent<T>();
		item.emitter = Build.Emitter(go.transform, "Emitter");
		// Only holes are built without the two extra effects.
		if (effects)
		{
			item.effect1 = Build.Emitter(go.transform, "Effect1");
			item.effect2 = Build.Emitter(go.transform, "Effect2");
		}
		return (T)item;
	}

	static System.Collections.Generic.List<GameObject> Tiles(Transform parent, string name)
	{
		var tiles = new System.Collections.Generic.List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			tk2dSprite tile = Build.Sprite(parent, name + i);
			// Each tile's sprite is the tile name with "s" before the number, so tile
			// "HillOneGround2" shows sprite "HillOneGrounds2".
			tile.spriteId = tile.GetSpriteIdByName(name + "s" + i);
			// The three tiles sit at x -1024, 0 and 1024, so tile 2 is centred.
			tile.transform.localPosition = new Vector3((i - 2) * 1024.0f, 0.0f, 0.0f);
			tiles.Add(tile.gameObject);
		}
		return tiles;
	}
}
