using UnityEngine;

/// <summary>
/// The scene builders: each scene gets the objects its scripts find by name or hold in public fields,
/// with their components, as the Unity scene files would hold them. GUITextures are laid out at the
/// 1280x800 reference: transform.position in viewport units, pixelInset (0, 0, width, height). An
/// element that a script slides in with iTween starts off screen on that axis; the other axis is
/// chosen so that no two tappable GUITextures of a scene overlap once the tweens end.
/// </summary>
public static class Scenes
{
	/// <summary>Road section length in world units (10 units are a meter).</summary>
	public const float SectionLength = 500;

	static Material skybox;

	/// <summary>Fresh shared assets for a new run of the game (the skybox material scripts tint).</summary>
	public static void NewAssets ()
	{
		skybox = new Material ("Skybox");
	}

	/// <summary>Engine.BuildScene: builds the named scene; an unknown scene builds nothing.</summary>
	public static void Build (string scene)
	{
		switch (scene) {
		case "Loading": Loading (); break;
		case "Story": Obj ("MessageRead").AddComponent<MessageRead> (); break;
		case "MainMenu":
		case "NewMenu":
			Obj ("BGSoundController").AddComponent<BGSoundController> ();
			Obj ("SoundController").AddComponent<SoundController> ();
			break;
		case "Upgrade": Upgrade (); break;
		case "SelectCar": SelectCar (); break;
		case "Store": Store (); break;
		case "InGame": InGame (); break;
		}
	}

	// ---- helpers ----

	static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static GUITexture Gui (string name, float x, float y, float w, float h, Transform parent = null)
	{
		GUITexture t = Obj (name, parent, x, y).AddComponent<GUITexture> ();
		t.texture = new Texture2D (name);
		t.pixelInset = new Rect (0, 0, w, h);
		return t;
	}

	static GUIText Text (string name, float x, float y, string text, Transform parent = null)
	{
		GUIText t = Obj (name, parent, x, y).AddComponent<GUIText> ();
		t.text = text;
		return t;
	}

	static BoxCollider Box (GameObject go, float w, float h, float d)
	{
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.size = new Vector3 (w, h, d);
		return box;
	}

	static Camera MainCamera (float x, float y, float z)
	{
		GameObject go = Obj ("MainCamera", null, x, y, z);
		go.tag = "MainCamera";
		return go.AddComponent<Camera> ();
	}

	static Texture2D[] Textures (params string[] names)
	{
		var textures = new Texture2D[names.Length];
		for (int i = 0; i < names.Length; i++)
			textures [i] = new Texture2D (names [i]);
		return textures;
	}

	// ---- scenes ----

	static void Loading ()
	{
		MainCamera (0, 0, -10);
		GameObject back = Obj ("Background");
		back.AddComponent<SpriteRenderer> ().sprite = new Sprite (new Vector3 (10.24f, 6.4f, 0));
		back.AddComponent<SpriteScaleController> ();
		GameObject wheel = Obj ("LoadingWheel", null, 6, -3.5f);
		wheel.AddComponent<SpriteRenderer> ().sprite = new Sprite (new Vector3 (1, 1, 0));
		TextMesh text = Obj ("loadingTxt", null, 3.5f, -3.5f).AddComponent<TextMesh> ();
		loadRotater rotater = Obj ("loadRotater", null, 6, -3.5f).AddComponent<loadRotater> ();
		rotater.bg = wheel;
		rotater.loadingTxt = text;
	}

	static void Upgrade ()
	{
		RenderSettings.skybox = skybox;
		Transform ui = Obj ("UpgradeUI").transform;
		Gui ("TEX_UPGRADEBG", 0, 0, 1280, 800, ui);
		Gui ("TEX_MENU_FRAME", 0.02f, 0.15f, 860, 520, ui);
		Gui ("TEX_LOADING", 0.4f, 0.45f, 256, 64, ui);
		Gui ("TEX_UPGRADE", 0.35f, 1.5f, 380, 90, ui);            // -> y 0.85
		Gui ("TEX_LOCKED", 0.45f, 0.42f, 100, 100, ui);
		for (int i = 1; i <= 5; i++)
			Gui ("TEX_VEHICLE_" + i, 0.3f, 0.3f, 420, 240, ui);
		Gui ("TEX_VEHICLE_1_GRAPH", 1.5f, 0.35f, 160, 160, ui);   // -> x 0.85
		for (int i = 2; i <= 5; i++)
			Gui ("TEX_VEHICLE_" + i + "_GRAPH", 0.85f, 0.35f, 160, 160, ui);
		Gui ("TEX_VEHICLE_DETAILS", 1.5f, 0.35f, 160, 160, ui);   // -> x 0.72
		Gui ("TEX_COIN_SELF", 1.5f, 0.62f, 48, 48, ui);           // -> x 0.72
		Text ("TEXT_YOURS_COINS", 1.5f, 0.66f, "0", ui);          // -> x 0.84
		Gui ("TEX_COIN", 0.4f, -2, 48, 48, ui);                   // -> y 0.16 (priced vehicles)
		Text ("COINS1", 0.45f, -1, "", ui);                       // -> y 0.195
		Text ("VEHICLE_NAME", 0.4f, 1.5f, "Devil's Dodge", ui);   // -> y 0.78
		// Tappable, final rects in pixels noted.
		Gui ("BTN_LEFT", -0.5f, 0.45f, 100, 100, ui);             // x 0.2:   256..356 x 360..460
		Gui ("BTN_RIGHT", 1.5f, 0.45f, 100, 100, ui);             // x 0.73:  934..1034 x 360..460
		Gui ("BTN_PLAY", 0.415f, -1, 218, 90, ui);                // y 0.04:  531..749 x 32..122
		Gui ("BTN_BUY", 1.5f, -1, 218, 90, ui);                   // x 0.415, y -1 or 0.04 (in Play's place)
		Gui ("BTN_HOME", 0.02f, -1, 100, 100, ui);                // y 0.02:  26..126 x 16..116
		Gui ("BTN_MORE_GAME", 0.12f, -1, 100, 100, ui);           // y 0.02:  154..254 x 16..116
		Gui ("BTN_STORE", 1.5f, 0.04f, 200, 90, ui);              // x 0.75:  960..1160 x 32..122
		Gui ("UNLOCK_ALL_VEHICLES", -1, 0.7f, 220, 80, ui);       // x 0.04:  51..271 x 560..640
		for (int i = 2; i <= 5; i++) {
			Gui ("lock" + i, 0.22f + 0.1f * i, 0.6f, 64, 64, ui);
			Text ("text" + i, 0.22f + 0.1f * i, 0.58f, "LOCKED", ui);
		}

		GameObject vehicles = Obj ("SelectedVehicle");
		var cars = new GameObject[5];
		for (int i = 0; i < 5; i++)
			cars [i] = Obj ("ZombieCar0" + (i + 1), vehicles.transform);
		vehicles.AddComponent<SelectedVehicle> ().ZombieCars = cars;
		Obj ("Player");
		GameObject target = Obj ("Target");
		Camera camera = MainCamera (0, 38, -85);
		camera.name = "UpgradeCamera";
		camera.gameObject.AddComponent<UpgradeCamera> ().Target = target.transform;
		GameObject truck = Obj ("RotateTruck");
		truck.AddComponent<RotateTruck> ();
		Obj ("RotateGun", null, 0, 4).AddComponent<RotateGun> ().parent = truck.transform;
		Obj ("UpgardeController").AddComponent<UpgardeController> ().UpgradeUI = ui.gameObject;
	}

	static void SelectCar ()
	{
		MainCamera (0, 0, -10);
		GameObject bikes = Obj ("Bikes");
		for (int i = 0; i < 5; i++)
			Obj ("Bike" + (i + 1), bikes.transform, 30 * i);
		// 3D arrows: on screen at (1120, 200) and (160, 200), clear of the OnGUI arrow buttons.
		Box (Obj ("nxt", null, 6, -2.5f), 2, 2, 2);
		Box (Obj ("prev", null, -6, -2.5f), 2, 2, 2);
		Gui ("Title_Upgrade", 0.35f, 0.85f, 380, 90).color = new Color (1, 1, 1, 0);   // fades in
		Gui ("Btn_Back", -0.5f, 0.85f, 150, 80);                  // x 0.01:  13..163 x 680..760
		Gui ("Store", 1.5f, -0.5f, 200, 80);                      // (0.79, 0.01): 1011..1211 x 8..88
		Obj ("SelectCar").AddComponent<SelectCar> ().Bikes = bikes;
	}

	static void Store ()
	{
		Transform ui = Obj ("StoreUI").transform;
		Gui ("TEX_MENU_BG", 0, 0, 1280, 800, ui);
		Gui ("TEX_MENU_FRAME", 0.05f, 0.12f, 1152, 620, ui);
		Gui ("TEX_COMMON_FRAME", 0.1f, 0.2f, 1024, 440, ui);
		Gui ("TEX_STORE", 0.38f, 0.86f, 320, 90, ui);
		string[] packs = { "TEX_NOADS", "TEX_COINPACK_1", "TEX_COINPACK_2", "TEX_COINPACK_3", "TEX_COINPACK_4", "TEX_COINPACK_5" };
		foreach (string pack in packs)
			Gui (pack, 0.35f, 0.3f, 394, 326, ui);
		Gui ("BTN_RESET", 0.02f, 0.88f, 80, 80, ui);              // 26..106 x 704..784
		Gui ("BTN_HELP", 0.92f, 0.88f, 80, 80, ui);               // 1178..1258 x 704..784
		Gui ("BTN_LEFT", 0.01f, 0.45f, 80, 80, ui);               // 13..93 x 360..440
		Gui ("BTN_RIGHT", 0.93f, 0.45f, 80, 80, ui);              // 1190..1270 x 360..440
		Gui ("BTN_BUY", 0.45f, 0.16f, 138, 55, ui);               // 576..714 x 128..183
		Gui ("BTN_HOME", 0.02f, -1, 120, 90, ui);                 // y 0.045: 26..146 x 36..126
		Gui ("BTN_MORE_GAME", 0.88f, -1, 120, 90, ui);            // y 0.045: 1126..1246 x 36..126
		Obj ("StoreUIController").AddComponent<StoreUIController> ().StoreUI = ui.gameObject;

		// Six cards 330 GUI pixels apart: the buy button of the card at x is at screen
		// (241 + x .. 379 + x) x (218..273); cards 0..2 are in view at first.
		GameObject swipe = Obj ("SwipeManager");
		var cards = new Transform[6];
		for (int i = 0; i < 6; i++) {
			cards [i] = Obj (i.ToString (), swipe.transform, 330 * i).transform;
			cards [i].gameObject.AddComponent<SwipeGUIManager> ();
		}
		SwipeManager manager = swipe.AddComponent<SwipeManager> ();
		manager.obj = cards;
		manager.StoreImages = Textures ("STORE_NOADS", "STORE_COINPACK_1", "STORE_COINPACK_2", "STORE_COINPACK_3", "STORE_COINPACK_4", "STORE_COINPACK_5");
		manager.minXPos = 0;
		manager.maxXPos = 990;
		Obj ("SwipeControl").AddComponent<SwipeControl> ();
		Obj ("LevelController").AddComponent<LevelController> ();
	}

	static void InGame ()
	{
		RenderSettings.skybox = skybox;
		Light light = Obj ("Light", null, 0, 200, 0).AddComponent<Light> ();
		GameObject snow = Obj ("SnowEffect", null, 0, 40, 100);

		GameObject car = Obj ("Car", null, 0, 0, 20);
		car.tag = "Player";
		Box (car, 10, 10, 20);
		car.AddComponent<CarControlScript1> ();
		var cars = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			cars [i] = Obj ("Truck" + (i + 1), car.transform);
			cars [i].SetActive (i == 0);
		}
		Obj ("LeftFront", car.transform, -8, 0, 8);
		Obj ("LeftRear", car.transform, -8, 0, -8);
		Obj ("RightFront", car.transform, 8, 0, 8);
		Obj ("RightRear", car.transform, 8, 0, -8);
		ShootZombie gun = Obj ("ShootZombie", car.transform, 0, 6, 10).AddComponent<ShootZombie> ();
		gun.MuzzleLeft = Obj ("MuzzleLeft", gun.transform, -4, 0, 2);
		gun.MuzzleRight = Obj ("MuzzleRight", gun.transform, 4, 0, 2);

		Camera camera = MainCamera (0, 38, -65);
		camera.gameObject.AddComponent<Animator> ().SetClip (3, "StartRace");   // the intro
		camera.gameObject.AddComponent<CameraMove> ().Target = cars [0];
		camera.gameObject.AddComponent<StopCameraAnimation> ();

		Obj ("ZombieLeft", null, -150);
		Obj ("ZombieRight", null, 150);
		Road (snow);

		// HUD. Tappable rects (pixels, once in place) of the whole scene are pairwise apart, since
		// InGameController tests them even while their panel is hidden; the OnGUI fire buttons of
		// ShootZombie take 50..186 and 1100..1236 x 69..205.
		Gui ("TEX_HUD", 0.02f, 1.5f, 360, 60);                    // -> y 0.925
		Text ("DISTANCE", 0.06f, 0.965f, "0 M");
		Text ("KILLED", -0.5f, 0.9f, "KILLED : 0");               // -> x 0.11
		Gui ("BTN_PAUSE", 0.92f, 1.5f, 80, 70);                   // y 0.9:   1178..1258 x 720..790
		Gui ("TEX_COMMON_FRAME", 0.3f, -1, 512, 60);              // -> y 0.1
		Gui ("TEX_HELP_TEXT_2", 0.35f, -1, 450, 250);             // -> y 0.3 (first run)
		Gui ("TEX_HELP_TEXT_3", 0.35f, 0.3f, 450, 250);
		Gui ("BTN_OK", 0.2f, -1, 140, 60);                        // y 0.27:  256..396 x 216..276
		Gui ("TEX_MASSAGE", 0.41f, 0.7f, 0, 0).color = new Color (1, 1, 1, 0);   // faded and scaled in by its script
		var banners = new GUITexture[10];
		for (int i = 0; i < 10; i++)
			banners [i] = Gui ("TEX_ACHIVEMENT" + (i + 1), -1, 0.72f, 360, 80);   // -> x 0, then back to -1

		Transform tryAgain = Obj ("TryAgainUI").transform;
		Gui ("TEX_MENU_BG", 0, 0, 1280, 800, tryAgain);
		Gui ("TEX_MENU_FRAME", 0.2f, 0.02f, 768, 700, tryAgain);
		Gui ("TEX_TRYAGAIN", 0.3f, -1, 512, 420, tryAgain);       // -> y 0.23
		Gui ("TEX_NEWBEST", 0.7f, 0.62f, 160, 100, tryAgain);
		Gui ("BTN_FACEBOOK", 0.25f, -1, 120, 90, tryAgain);       // y 0.04:  320..440 x 32..122
		Gui ("BTN_HOME", 0.42f, -1, 120, 90, tryAgain);           // y 0.04:  538..658 x 32..122
		Gui ("BTN_MORE_GAME", 0.59f, -1, 120, 90, tryAgain);      // y 0.045: 755..875 x 36..126
		Gui ("BTN_RETRY", 0.42f, -1, 200, 80, tryAgain);          // y 0.31:  538..738 x 248..328
		Text ("TEXT_DISTANCE", 1.5f, 0.6f, "", tryAgain);         // -> x 0.55
		Text ("TEXT_ZOMBIE_KILLED", 1.5f, 0.53f, "", tryAgain);   // -> x 0.55
		Text ("BEST_SCORE", 1.5f, 0.46f, "", tryAgain);           // -> x 0.55
		Text ("TEXT_REWARD_COINS", 1.5f, 0.39f, "", tryAgain);    // -> x 0.55
		Gui ("TEX_INGAMECOIN", 1.5f, 0.37f, 40, 40, tryAgain);    // -> x 0.46

		Transform pause = Obj ("PauseUI").transform;
		Gui ("TEX_P_MENU_FRAME", 0.2f, 0.15f, 768, 560, pause);
		Gui ("TEX_GAME_PAUSED", 0.35f, 0.8f, 380, 80, pause);
		Gui ("TEX_PAUSED", 0.4f, 0.72f, 256, 50, pause);
		Gui ("BTN_PAUSE_RESUME", 0.42f, 0.6f, 200, 80, pause);    // 538..738 x 480..560
		Gui ("BTN_RESET", 0.42f, 0.47f, 200, 80, pause);          // 538..738 x 376..456
		Gui ("BTN_P_HOME", 0.25f, 0.47f, 120, 90, pause);         // 320..440 x 376..466
		Gui ("BTN_P_MORE_GAME", 0.65f, 0.47f, 120, 90, pause);    // 832..952 x 376..466
		Gui ("BTN_SOUND", 0.25f, 0.6f, 100, 90, pause);           // 320..420 x 480..570

		Transform rateMe = Obj ("RateMeUI").transform;
		Gui ("TEX_RATEME", 0.25f, -1, 640, 420, rateMe);          // -> y 0.23
		Gui ("BTN_RATEMEOK", 0.62f, -1, 160, 70, rateMe);         // y 0.22:  794..954 x 176..246
		Gui ("BTN_RATEMECLOSE", 0.8f, 2, 80, 80, rateMe);         // y 0.75:  1024..1104 x 600..680

		MassageController messages = Obj ("MassageController").AddComponent<MassageController> ();
		messages.MASSAGE = Textures ("MASSAGE_AWESOME", "MASSAGE_GREAT", "MASSAGE_SUPERB", "MASSAGE_COOL", "MASSAGE_WOW", "MASSAGE_KILLER");
		GameObject coin = Obj ("PointController");
		coin.AddComponent<PointController> ().TEX_doller = new Texture2D ("TEX_doller");
		coin.SetActive (false);

		InGameController game = Obj ("InGameController").AddComponent<InGameController> ();
		game.myLight = light;
		game.carAnimationCamera = camera;
		game.missileSound = Obj ("missileSound");
		game.snowEffect = snow;
		game.coinEffect = coin;
		game.TryAgainUI = tryAgain.gameObject;
		game.PauseUI = pause.gameObject;
		game.RateMeUI = rateMe.gameObject;
		game.pausebtn_TEX = Textures ("BTN_PAUSE", "BTN_PLAY");
		game.Tex_Sound = Textures ("BTN_SOUND_ON", "BTN_SOUND_OFF");
		game.Nil = banners;
		game.Cars = cars;
	}

	/// <summary>
	/// Three road sections end to end along +z. Each has a PatternController trigger halfway (the car
	/// crossing it places the next section ahead) and a PatternOffCollider near its end. Obstacle
	/// groups hold "Obstacle" wrecks at the sides (|x| of 50 and 85) and zombies on the road; a car
	/// driving straight at x = 0 runs over zombies and meets a wreck only in the middle of group
	/// ObstaclePattern05, which comes on the fourth section (about 190 m into the run).
	/// </summary>
	static void Road (GameObject snow)
	{
		PatternManager manager = Obj ("PatternManager").AddComponent<PatternManager> ();
		manager.snowEffect = snow;
		manager.Patterns = new PatternScript[3];
		for (int k = 0; k < 3; k++) {
			GameObject section = Obj ("pattern0" + (k + 1));
			PatternScript pattern = section.AddComponent<PatternScript> ();
			pattern.tail = Obj ("tail", section.transform).transform;
			pattern.head = Obj ("head", section.transform, 0, 0, SectionLength).transform;
			GameObject next = Obj ("PatternController", section.transform, 0, 0, SectionLength / 2);
			Box (next, 240, 40, 2);
			next.AddComponent<PatternController> ();
			GameObject end = Obj ("PatternOffCollider", section.transform, 0, 0, SectionLength - 5);
			Box (end, 240, 40, 2);
			PatternOffCollider off = end.AddComponent<PatternOffCollider> ();
			off.parentGO = section;
			off.snowEffect = snow;
			manager.Patterns [k] = pattern;
		}
		// The first two sections come with their own groups, destroyed once passed; groups 04..06
		// are the ones PatternManager recycles.
		Group ("ObstaclePattern", manager.Patterns [0].transform, 0, 0);
		Group ("ObstaclePattern01", manager.Patterns [1].transform, 0, 1);
		manager.ObstaclePatterns = new Transform[3];
		for (int g = 0; g < 3; g++)
			manager.ObstaclePatterns [g] = Group ("ObstaclePattern0" + (g + 4), null, -2000 * (g + 1), g + 2);
		manager.Patterns [1].gameObject.SetActive (false);
		manager.Patterns [2].gameObject.SetActive (false);
	}

	static Transform Group (string name, Transform parent, float z, int g)
	{
		Transform group = Obj (name, parent, 0, 0, z).transform;
		float side = g % 2 == 0 ? 1 : -1;
		float[] wreckX = { -50, 85, 50, g == 3 ? 0 : -85 }, zombieX = { 0, -12, 12, 0 };
		for (int j = 0; j < 4; j++) {
			GameObject wreck = Obj ("Wreck", group, side * wreckX [j], 0, 110 + 90 * j + 20 * g);
			wreck.tag = "Obstacle";
			Box (wreck, 20, 10, 20);
			Zombie (group, side * zombieX [j], 60 + 90 * j + 20 * g);
		}
		return group;
	}

	static void Zombie (Transform parent, float x, float z)
	{
		GameObject zombie = Obj ("ZombieMale", parent, x, 0, z);
		zombie.AddComponent<Animator> ();
		Box (zombie, 8, 20, 8);
		zombie.AddComponent<AnimController> ();
		zombie.AddComponent<ZombieController> ();
		GameObject body = Obj ("zombi-male_v1", zombie.transform);
		body.AddComponent<Animator> ();
		body.AddComponent<Renderer> ();
	}
}
