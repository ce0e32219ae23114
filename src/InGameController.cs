/*
 * Runs the in-game screen of a driving game. Start picks a random lighting preset and the saved
 * vehicle, looks up every GUITexture and GUIText by its scene name, rescales them and queues the
 * tweens that slide the HUD and panels into place. Each frame, Update refreshes the distance and
 * kill readouts from CarControlScript1, drives the first-run help, turns the first game-over into
 * a single showing of the result panel, and tests achievement thresholds. Taps go through
 * TapControl, which hit-tests each button rectangle and mostly acts only while the matching panel
 * is active. Best score, coins, first-run, rate-me and achievement flags persist in PlayerPrefs,
 * while isPaused and RateMeCount are static and survive scene reloads.
 */
using UnityEngine;

public class InGameController : MonoBehaviour
{

	private GameObject CarObj;
	private Transform myTransform;
	public Light myLight;
	/// <summary>
	/// Kills in the current run; read by the KILLED readout, the coin reward and the kill-count
	/// achievements.
	/// </summary>
	public int ZombieHitCount;
	public Camera carAnimationCamera;
	/// <summary>
	/// Set false when the pause button is tapped and true again by the resume button.
	/// </summary>
	public bool isStartGame = false;
	/// <summary>
	/// Once true, the next Update shows the result panel; isLoopOnce then keeps that from repeating
	/// each frame.
	/// </summary>
	public bool isGameOver = false;
	public bool isShowHelpScreen = false;

	public bool isHit = false;
	public bool isLoopOnce = false;

	/// <summary>
	/// Cached result of the scene search in SharedInstance.
	/// </summary>
	private static InGameController _instance = null;

	/// <summary>
	/// Lazy lookup: the first access searches the scene and caches the component; if none exists it
	/// returns null and searches again on the next access.
	/// </summary>
	public static InGameController SharedInstance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(InGameController)) as InGameController;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Static, so the value is shared by every instance and is kept when the scene reloads.
	/// </summary>
	public static bool isPaused;
	
	public GameObject missileSound;
	public GameObject snowEffect;
	public GameObject coinEffect;
	public Vector3 pointPosition;
	
	public GameObject TryAgainUI;
	public GameObject PauseUI;
	public GameObject RateMeUI;

	/// <summary>
	/// All of these are filled by GetFromHierachy in Start; nothing may read them before Start has
	/// run.
	/// </summary>
	private GUITexture TEX_MENU_BG, TEX_STORE, TEX_HELP, TEX_MENU_FRAME, TEX_P_MENU_FRAME, TEX_TRYAGAIN, TEX_NEWBEST, TEX_INGAME_HELP, TEX_HELP_TEXT_2, TEX_PAUSE, TEX_COMMON_FRAME, TEX_GAME_PAUSED , TEX_PAUSED, TEX_HUD,TEX_HELP_TEXT_3;
	private GUITexture BTN_P_HOME, TEX_RATEMEBOARD, BTN_RATEMEOK, BTN_RATEMECLOSE,BTN_HELP, BTN_MORE_GAME, BTN_P_MORE_GAME, BTN_BACK, BTN_HOME, BTN_WHATSAPP, BTN_FACEBOOK, BTN_RETRY, BTN_PAUSE, BTN_RESUME, BTN_OK, BTN_RESET, BTN_PAUSE_RESUME;
	private GUITexture BTN_LEFT_FIRE, BTN_RIGHT_FIRE, TEX_INGAMECOIN;
	public Texture2D[] pausebtn_TEX;

	private GUITexture TEX_ACHIVEMENT1, TEX_ACHIVEMENT2, TEX_ACHIVEMENT3, TEX_ACHIVEMENT4, TEX_ACHIVEMENT5, TEX_ACHIVEMENT6, TEX_ACHIVEMENT7, TEX_ACHIVEMENT8, TEX_ACHIVEMENT9, TEX_ACHIVEMENT10;

	public GUIStyle scoreStyle;
	public GUIText BEST_SCORE, TEXT_DISTANCE, TEXT_ZOMBIE_KILLED, DISTANCE , TEXT_REWARD_COINS , KILLED, TEXT_ACHIVEMENT;

	/// <summary>
	/// Index 0 is the sound-on icon and index 1 the muted icon, chosen from GameManager's
	/// isSoundPause.
	/// </summary>
	public Texture2D[] Tex_Sound;
	[HideInInspector]public GUITexture BTN_SOUND;

	/// <summary>
	/// Static counter of game-overs seen while the rate-me prompt is not yet answered; it survives
	/// InGame reloads, so every third game-over in a session shows the prompt.
	/// </summary>
	public static int RateMeCount = 0;

	void Start ()
	{
		// The Unity null check means the in-game page actions run only when a gameConfigs instance
		// exists.
		if(gameConfigs.mee)
		{
			gameConfigs.mee.runActions(gameConfigs.INGAME_page);
		}
		CarObj = GameObject.Find ("Car");
		myTransform = transform;
		// Must run before the sound choice below, because it sets bgNumber.
		changeBackground ();
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The order matters: GetFromHierachy must fill the GUI fields before SetToAudioListener
		// reads BTN_SOUND, SetToiTweenEffect tweens the panels and the next lines use
		// TEX_HELP_TEXT_3.
		getSelectedCar ();
		GetFromHierachy ();
		SetToAudioListener ();
		// Tweens are queued before the try-again and pause panels are deactivated, so their
		// targets are already set.
		SetToiTweenEffect ();
		SetToDeactiveTryAgainUI ();
		SetToDeactivPauseUI ();
		RateMeUI.SetActive (false);
		TEX_HELP_TEXT_3.gameObject.SetActive (false);

		snowEffect.SetActive (false);

		SoundManager.stopSound (SOUND_CLIP.MENU_BG, GameManager.SharedInstance.BGSoundTransform);
		// Preset 2 from changeBackground gets the night ambience loop; presets 0 and 1 get the
		// normal in-game loop.
		if (bgNumber == 2) {
			SoundManager.playSound (SOUND_CLIP.NIGHT_AMBIENCE, GameManager.SharedInstance.BGSoundTransform, 0.5f, true);
		}else {
			SoundManager.playSound (SOUND_CLIP.INGAME_BG, GameManager.SharedInstance.BGSoundTransform, 0.5f, true);
		}
	
	}

	/// <summary>
	/// GameObject.Find returns null for a missing name, so every name below must exist and be
	/// active in the scene, or the following .guiTexture or .guiText access throws.
	/// </summary>
	void GetFromHierachy()
	{
		TEX_MENU_BG = GameObject.Find ("TEX_MENU_BG").guiTexture;
		SetToScaleController (TEX_MENU_BG);

		TEX_MENU_FRAME = GameObject.Find ("TEX_MENU_FRAME").guiTexture;
		SetToScaleController (TEX_MENU_FRAME);

		TEX_P_MENU_FRAME = GameObject.Find ("TEX_P_MENU_FRAME").guiTexture;
		SetToScaleController (TEX_P_MENU_FRAME);

		BTN_P_HOME = GameObject.Find ("BTN_P_HOME").guiTexture;
		SetToScaleController (BTN_P_HOME);

		BTN_HOME = GameObject.Find ("BTN_HOME").guiTexture;
		SetToScaleController (BTN_HOME);

		BTN_P_MORE_GAME = GameObject.Find ("BTN_P_MORE_GAME").guiTexture;
		SetToScaleController (BTN_P_MORE_GAME);

		BTN_MORE_GAME = GameObject.Find ("BTN_MORE_GAME").guiTexture;
		SetToScaleController (BTN_MORE_GAME);

		BTN_RETRY = GameObject.Find ("BTN_RETRY").guiTexture;
		SetToScaleController (BTN_RETRY);

		TEX_TRYAGAIN = GameObject.Find ("TEX_TRYAGAIN").guiTexture;
		SetToScaleController (TEX_TRYAGAIN);

		TEX_NEWBEST = GameObject.Find ("TEX_NEWBEST").guiTexture;
		SetToScaleController (TEX_NEWBEST);

		BTN_FACEBOOK = GameObject.Find ("BTN_FACEBOOK").guiTexture;
		SetToScaleController (BTN_FACEBOOK);

		BTN_PAUSE = GameObject.Find ("BTN_PAUSE").guiTexture;
		SetToScaleController (BTN_PAUSE);

		TEX_HELP_TEXT_2 = GameObject.Find ("TEX_HELP_TEXT_2").guiTexture;
		SetToScaleController (TEX_HELP_TEXT_2);

		TEX_HELP_TEXT_3 = GameObject.Find ("TEX_HELP_TEXT_3").guiTexture;
		SetToScaleController (TEX_HELP_TEXT_3);

		BTN_OK = GameObject.Find ("BTN_OK").guiTexture;
		SetToScaleController (BTN_OK);

		BTN_RESET = GameObject.Find ("BTN_RESET").guiTexture;
		SetToScaleController (BTN_RESET);

		TEX_HUD = GameObject.Find ("TEX_HUD").guiTexture;
		SetToScaleController (TEX_HUD);

		TEX_COMMON_FRAME = GameObject.Find ("TEX_COMMON_FRAME").guiTexture;
		SetToScaleController (TEX_COMMON_FRAME);

		TEX_GAME_PAUSED = GameObject.Find ("TEX_GAME_PAUSED").guiTexture;
		SetToScaleController (TEX_GAME_PAUSED);

		TEX_PAUSED = GameObject.Find ("TEX_PAUSED").guiTexture;
		SetToScaleController (TEX_PAUSED);

		TEX_INGAMECOIN = GameObject.Find ("TEX_INGAMECOIN").guiTexture;
		SetToScaleController (TEX_INGAMECOIN);

		BTN_SOUND = GameObject.Find ("BTN_SOUND").guiTexture;
		SetToScaleController (BTN_SOUND);

		BTN_PAUSE_RESUME = GameObject.Find ("BTN_PAUSE_RESUME").guiTexture;
		SetToScaleController (BTN_PAUSE_RESUME);
		

		BEST_SCORE = GameObject.Find ("BEST_SCORE").guiText;
		// Font sizes follow screen width: 3% for headings and 2% for the live readouts; at 1280
		// pixels, 0.03 gives 38.4, which rounds to 38, and 0.02 gives 25.6, which rounds to 26.
		BEST_SCORE.fontSize = Mathf.RoundToInt (0.03f * Screen.width);

		TEXT_DISTANCE = GameObject.Find ("TEXT_DISTANCE").guiText;
		TEXT_DISTANCE.fontSize = Mathf.RoundToInt (0.03f * Screen.width);

		TEXT_ZOMBIE_KILLED = GameObject.Find ("TEXT_ZOMBIE_KILLED").guiText;
		TEXT_ZOMBIE_KILLED.fontSize = Mathf.RoundToInt (0.03f * Screen.width);

		DISTANCE = GameObject.Find ("DISTANCE").guiText;
		DISTANCE.fontSize = Mathf.RoundToInt (0.02f * Screen.width);

		KILLED = GameObject.Find ("KILLED").guiText;
		KILLED.fontSize = Mathf.RoundToInt (0.02f * Screen.width);

		TEXT_REWARD_COINS = GameObject.Find ("TEXT_REWARD_COINS").guiText;
		TEXT_REWARD_COINS.fontSize = Mathf.RoundToInt (0.03f * Screen.width);

		TEX_ACHIVEMENT1 = GameObject.Find ("TEX_ACHIVEMENT1").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT1);

		TEX_ACHIVEMENT2 = GameObject.Find ("TEX_ACHIVEMENT2").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT2);

		TEX_ACHIVEMENT3 = GameObject.Find ("TEX_ACHIVEMENT3").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT3);

		TEX_ACHIVEMENT4 = GameObject.Find ("TEX_ACHIVEMENT4").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT4);

		TEX_ACHIVEMENT5 = GameObject.Find ("TEX_ACHIVEMENT5").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT5);

		TEX_ACHIVEMENT6 = GameObject.Find ("TEX_ACHIVEMENT6").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT6);

		TEX_ACHIVEMENT7 = GameObject.Find ("TEX_ACHIVEMENT7").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT7);

		TEX_ACHIVEMENT8 = GameObject.Find ("TEX_ACHIVEMENT8").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT8);

		TEX_ACHIVEMENT9 = GameObject.Find ("TEX_ACHIVEMENT9").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT9);

		TEX_ACHIVEMENT10 = GameObject.Find ("TEX_ACHIVEMENT10").guiTexture;
		SetToScaleController (TEX_ACHIVEMENT10);

		TEX_RATEMEBOARD = GameObject.Find ("TEX_RATEME").guiTexture;
		SetToScaleController (TEX_RATEMEBOARD);

		BTN_RATEMEOK = GameObject.Find ("BTN_RATEMEOK").guiTexture;
		SetToScaleController (BTN_RATEMEOK);

		BTN_RATEMECLOSE = GameObject.Find ("BTN_RATEMECLOSE").guiTexture;
		SetToScaleController (BTN_RATEMECLOSE);
	}

	/// <summary>
	/// Replaces the inset with ScaleController.scaledRect for origin (0,0) and the current width
	/// and height, so each texture must be passed only once; a second call would feed the
	/// already-returned size back in.
	/// </summary>
	void SetToScaleController (GUITexture guiObject)
	{
		guiObject.pixelInset = ScaleController.scaledRect (0, 0, guiObject.gameObject.guiTexture.pixelInset.width, guiObject.gameObject.guiTexture.pixelInset.height);
	}

	/// <summary>
	/// Uses the global listener volume as a mute (0 or 1), starts the in-game loop when sound is
	/// on, and syncs the sound button icon.
	/// </summary>
	public void SetToAudioListener ()
	{
		AudioListener.volume = GameManager.SharedInstance.isSoundPause ? 0 : 1;
		if (!GameManager.SharedInstance.isSoundPause)
			SoundManager.playSound (SOUND_CLIP.INGAME_BG, GameManager.SharedInstance.BGSoundTransform, 0.5f, true);
		BTN_SOUND.gameObject.guiTexture.texture = GameManager.SharedInstance.isSoundPause ? Tex_Sound [1] : Tex_Sound [0];
	}

	/// <summary>
	/// Uses iTween to slide panels to their resting positions, with staggered delays so the
	/// elements arrive one after another; -2 or 2 on y elsewhere moves an element off the screen.
	/// </summary>
	void SetToiTweenEffect ()
	{
		iTween.MoveTo (TEX_TRYAGAIN.gameObject, iTween.Hash ("y", 0.23, "time", 0.35, "delay", 0.7, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (BTN_FACEBOOK.gameObject, iTween.Hash ("y", 0.04, "time", 0.35, "delay", 0.9, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (BTN_HOME.gameObject, iTween.Hash ("y", 0.04, "time", 0.35, "delay", 1.3, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (BTN_RETRY.gameObject, iTween.Hash ("y", 0.31, "time", 0.35, "delay", 1.5, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (BTN_MORE_GAME.gameObject, iTween.Hash ("y", 0.045, "time", 0.35, "delay", 1.7, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (TEXT_DISTANCE.gameObject, iTween.Hash ("x", 0.55f, "time", 0.8f, "delay", 1.3f, "easeType", "easeInElastic"));
		iTween.MoveTo (KILLED.gameObject, iTween.Hash ("x", 0.11f, "time", 0.8f, "delay", 1.3f, "easeType", "easeInElastic"));
		iTween.MoveTo (TEXT_ZOMBIE_KILLED.gameObject, iTween.Hash ("x", 0.55f, "time", 0.8f, "delay", 1.5f, "easeType", "easeInElastic"));
		iTween.MoveTo (BEST_SCORE.gameObject, iTween.Hash ("x", 0.55f, "time", 0.8f, "delay", 1.55f, "easeType", "easeInElastic"));
		iTween.MoveTo (TEXT_REWARD_COINS.gameObject, iTween.Hash ("x", 0.55f, "time", 0.8f, "delay", 1.55f, "easeType", "easeInElastic"));
		iTween.MoveTo (TEX_INGAMECOIN.gameObject, iTween.Hash ("x", 0.46f, "time", 0.7f, "delay", 1.55f, "easeType", "easeInElastic"));

		// A stored 0 (also returned when the key is missing) means a first run: the help text and
		// OK button come in, and the pause button and HUD stay hidden until OK is tapped.
		if (PlayerPrefs.GetInt ("isFirstTime") == 0) {
			iTween.MoveTo (TEX_HELP_TEXT_2.gameObject, iTween.Hash ("y", 0.3f, "time", 0.8f, "delay", 0.8f, "easeType", "easeOutExpo"));
			iTween.MoveTo (BTN_OK.gameObject, iTween.Hash ("y", 0.27f, "time", 1.0f, "delay", 1.0f, "easeType", "easeOutExpo"));
			BTN_OK.gameObject.SetActive (true);
		} else {
			iTween.MoveTo (BTN_PAUSE.gameObject, iTween.Hash ("y", 0.9, "time", 0.5, "delay", 1.0, "volume", 1, "easeType", "easeOutExpo"));
			iTween.MoveTo (TEX_HUD.gameObject, iTween.Hash ("y", 0.925f, "time", 0.8f, "delay", 0.8f, "easeType", "easeOutExpo"));
		}
		iTween.MoveTo (TEX_COMMON_FRAME.gameObject, iTween.Hash ("y", 0.1f, "time", 0.8f, "delay", 0.8f, "easeType", "easeOutExpo"));

		// Runs the best-score check once at scene start as well as at game over.
		BestScore ();

		iTween.MoveTo (TEX_RATEMEBOARD.gameObject, iTween.Hash ("y", 0.23, "time", 0.35, "delay", 0.7, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (BTN_RATEMEOK.gameObject, iTween.Hash ("y", 0.22, "time", 0.35, "delay", 0.9, "volume", 1, "easeType", "easeOutExpo"));
		// The close button of the rate-me board arrives 4 seconds later than the board.
		iTween.MoveTo (BTN_RATEMECLOSE.gameObject, iTween.Hash ("y", 0.75, "time", 0.35, "delay", 4, "volume", 1, "easeType", "easeOutExpo"));
	}

	void Update ()
	{
		// Readouts and the engine loop update only after the car has moved; the sound is started
		// or stopped every frame to follow the mute setting.
		if (CarControlScript1.SharedInstance.distCovered > 0) {
			DISTANCE.text = CarControlScript1.SharedInstance.distCovered.ToString () + " M";
			KILLED.text = "KILLED : " + ZombieHitCount.ToString ();
			if (GameManager.SharedInstance.isSoundPause) {
				SoundManager.stopSound (SOUND_CLIP.CAR_MOVING, SharedInstance.transform);
			} else {
				SoundManager.playSound (SOUND_CLIP.CAR_MOVING, SharedInstance.transform, 0.8f, true);
			}
		}
		
		// Fires on every frame whose distance is even and positive, not just once per step of 2,
		// and stops after game over.
		if (CarControlScript1.SharedInstance.distCovered % 2 == 0 && CarControlScript1.SharedInstance.distCovered > 0 && !isGameOver) {
			MassageController.SharedInstance.SetToiTwwenEffect ();
		}

		// distCovered is assigned to an int field in RewardCoins, so it is integral and this holds
		// first at 1. The flag is set to 1 here, so this runs once and freezes time until OK is
		// tapped.
		if (PlayerPrefs.GetInt ("isFirstTime") == 0 && CarControlScript1.SharedInstance.distCovered >= 0.5) {
			TEX_HELP_TEXT_3.gameObject.SetActive (true);
			BTN_OK.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("isFirstTime", 1);
			Time.timeScale = 0f;
		}

		if (Input.GetMouseButtonDown (0)) {
			TapControl (Input.mousePosition);
		}
		// One-shot transition: the result UI is built and the engine sound stopped on the first
		// frame after game over only.
		if (isGameOver && !isLoopOnce) {
			SetToActiveTryAgainUI ();
			SoundManager.stopSound (SOUND_CLIP.CAR_MOVING, SharedInstance.transform);
			isLoopOnce = true;
		}

		// At most one achievement fires per frame because of the else-if chain; its flag is saved
		// at once, so the next frame can reach the next one.
		CheckAchievments ();
	}

	void continueGamePlay ()
	{
		isPaused = true;
	}

	/// <summary>
	/// Each button is tested on its own, so a tap inside overlapping rectangles triggers each of
	/// them in the order written; a tap on the pause button after game over returns early and skips
	/// every check below it.
	/// </summary>
	void TapControl (Vector2 mPosition)
	{
		if (BTN_HOME.GetScreenRect ().Contains (mPosition)) {
			// Home and retry bank rewardCoins into the saved total before leaving; rewardCoins
			// stays 0 until RewardCoins has run at game over.
			if (PauseUI.activeInHierarchy || TryAgainUI.activeInHierarchy) {
				GameManager.SharedInstance.NextScene = "MainMenu";
				GameManager.SharedInstance.TotalCoins += rewardCoins;
				PlayerPrefs.SetInt ("TotalCoins", GameManager.SharedInstance.TotalCoins);
				GameManager.SharedInstance.SetToActiveButton (BTN_HOME.gameObject, "Loading");

			}
		}
		if (BTN_RETRY.GetScreenRect ().Contains (mPosition)) {
			if (PauseUI.activeInHierarchy || TryAgainUI.activeInHierarchy) {
				GameManager.SharedInstance.TotalCoins += rewardCoins;
				PlayerPrefs.SetInt ("TotalCoins", GameManager.SharedInstance.TotalCoins);
				GameManager.SharedInstance.SetToActiveButton (BTN_RETRY.gameObject, "Upgrade");
			}
		}
		if (BTN_P_MORE_GAME.GetScreenRect ().Contains (mPosition)) {
			if (PauseUI.activeInHierarchy || TryAgainUI.activeInHierarchy) {
				GameConfigs2015.moreGames ();
			}
		}
		if (BTN_MORE_GAME.GetScreenRect ().Contains (mPosition)) {
			if (PauseUI.activeInHierarchy || TryAgainUI.activeInHierarchy) {
				GameConfigs2015.moreGames ();
			}
		}
		if (BTN_FACEBOOK.GetScreenRect ().Contains (mPosition)) {
			if (PauseUI.activeInHierarchy || TryAgainUI.activeInHierarchy) {
				GameConfigs2015.shareNew ();
			}
		}
		// The pause-menu home button acts only while paused; it restores time scale and swaps the
		// background loop, and unlike BTN_HOME it adds no coins.
		if (BTN_P_HOME.GetScreenRect ().Contains (mPosition)) {
			if (PauseUI.activeInHierarchy || TryAgainUI.activeInHierarchy) {
				if (PauseUI.activeInHierarchy) {
					
					Time.timeScale = 1f;
					SoundManager.playReplaceSound (SOUND_CLIP.INGAME_BG, SOUND_CLIP.MENU_BG, 0.5f);
					GameManager.SharedInstance.SetToActiveButton (BTN_P_HOME.gameObject, "MainMenu");
					
				}
			}
		}
		// The mute toggle works only from the pause panel, but the icon sync after this block runs
		// on every tap.
		if (BTN_SOUND.GetScreenRect ().Contains (mPosition)) {
			if (PauseUI.activeInHierarchy) {
				GameManager.SharedInstance.isSoundPause = !GameManager.SharedInstance.isSoundPause;
				Debug.Log (GameManager.SharedInstance.isSoundPause);
				if (GameManager.SharedInstance.isSoundPause) {
					SoundManager.stopSound (SOUND_CLIP.INGAME_BG, GameManager.SharedInstance.BGSoundTransform);
					
				} else {
					
					Debug.Log ("1");
					SoundManager.playSound (SOUND_CLIP.INGAME_BG, GameManager.SharedInstance.BGSoundTransform, 1.0f, true);
				}
			}
		}
		BTN_SOUND.gameObject.guiTexture.texture = GameManager.SharedInstance.isSoundPause ? Tex_Sound [1] : Tex_Sound [0];

		if (BTN_PAUSE.GetScreenRect ().Contains (mPosition)) {
			if (isGameOver) {
				return;
			}
			// isPaused is set only when the result panel is not showing; time still freezes and
			// the pause panel still opens.
			if (!TryAgainUI.activeInHierarchy) {
				isPaused = true;
			}
			isStartGame = false;
			Time.timeScale = 0;
			SetToActivePauseUI ();
		}
		if (BTN_OK.GetScreenRect ().Contains (mPosition)) {
			// Flag still 0 means the first-run help is still up before driving: the help slides
			// away, the pause button and HUD slide in and the MainCamera Animator is enabled.
			// After Update has set the flag, OK closes the second help text and unfreezes time.
			if (PlayerPrefs.GetInt ("isFirstTime") == 0) {

					iTween.MoveTo (TEX_HELP_TEXT_2.gameObject, iTween.Hash ("y", -2, "time", 0.7, "delay", 0.2, "volume", 1, "easeType", "easeOutExpo"));
					iTween.MoveTo (BTN_PAUSE.gameObject, iTween.Hash ("y", 0.9, "time", 0.5, "delay", 1.0, "volume", 1, "easeType", "easeOutExpo"));
					iTween.MoveTo (TEX_HUD.gameObject, iTween.Hash ("y", 0.925f, "time", 0.8f, "delay", 0.8f, "easeType", "easeOutExpo"));
					BTN_OK.gameObject.SetActive (false);
					GameObject.Find ("MainCamera").GetComponent<Animator> ().enabled = true;
			} else {
					TEX_HELP_TEXT_3.gameObject.SetActive (false);
					BTN_OK.gameObject.SetActive (false);
					Time.timeScale = 1;
			}
		}
		if (BTN_RESET.GetScreenRect ().Contains (mPosition)) {
			if (PauseUI.activeInHierarchy || TryAgainUI.activeInHierarchy) {
				if (PauseUI.activeInHierarchy) {
					// Time.timeScale is global and kept across scene loads, so it must be reset
					// before reloading InGame or the new run would start frozen.
					Time.timeScale = 1f;
					Application.LoadLevel ("InGame");
				}
			}
		}
		// Resume works without checking that the pause panel is showing; it clears the pause flags
		// and restores normal time.
		if (BTN_PAUSE_RESUME.GetScreenRect ().Contains (mPosition)) {
			isPaused = false;
			isStartGame = true;
			Time.timeScale = 1.0f;
			SetToDeactivPauseUI ();
		}
		if (BTN_RATEMEOK.GetScreenRect ().Contains (mPosition)) {
			// The rate-me buttons answer only while their panel is shown.
			if (RateMeUI.activeInHierarchy) {
					
				print ("Rate me Ok");
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.zombieroad3d&hl=en");
				// Storing 1 keeps SetToActiveTryAgainUI from counting towards the prompt again, in
				// this and later sessions.
				PlayerPrefs.SetInt ("RateMeShow", 1);
				// Slides the board off the screen without deactivating RateMeUI, then shows the
				// result panel that the prompt replaced.
				SetToDeActiveRateMeUI ();	
				TryAgainUI.gameObject.SetActive (true);
					
			}
		}
		if (BTN_RATEMECLOSE.GetScreenRect ().Contains (mPosition)) {
			if (RateMeUI.activeInHierarchy) {
					
				print ("Rate me Close");
				SetToDeActiveRateMeUI ();
				TryAgainUI.gameObject.SetActive (true);

			}
		}
	}

	public float bestScore;
	public bool is3rdVehicleUnlock;
	public bool is5thVehicleUnlock;
	public GUITexture[] Nil;
	
	/// <summary>
	/// Compares this run's distance with the stored best (0 when no key exists); a higher value is
	/// saved and the new-best badge is animated in after 1.9 seconds.
	/// </summary>
	public void BestScore ()
	{
		bestScore = CarControlScript1.SharedInstance.distCovered;
		if (bestScore > PlayerPrefs.GetFloat ("BestScore")) {
			PlayerPrefs.SetFloat ("BestScore", bestScore);
			iTween.FadeTo (TEX_NEWBEST.gameObject, iTween.Hash ("alpha", 0.8, "time", 0.1, "delay", 1.9, "easetype", "easeOutQuint"));
			iTween.ScaleTo (TEX_NEWBEST.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.2, "delay", 1.9, "volume", 1, "easetype", "easeOutQuint"));
		}
	}

	public bool isOnce;
	public int distanceCoins, zombieKilledCoins, rewardCoins;
	public int bgNumber;
	private int carNo;
	public GameObject[] Cars;
	public int XPos, counter;
	
	/// <summary>
	/// One random rate of 10 to 19 coins per kill is used for all kills, as the int Range excludes
	/// 20; e.g. 120 m, 5 kills and a rate of 13 give 120 + 65 = 185 coins.
	/// </summary>
	public void RewardCoins ()
	{
		distanceCoins = CarControlScript1.SharedInstance.distCovered;
		int perHitCoins = UnityEngine.Random.Range (10, 20);

		zombieKilledCoins = ZombieHitCount * perHitCoins;
		
		rewardCoins = distanceCoins + zombieKilledCoins;

	}

	public void SetToDeactiveTryAgainUI ()
	{
		TryAgainUI.gameObject.SetActive (false);
	}

	
	public void SetToDeactivPauseUI ()
	{
		PauseUI.gameObject.SetActive (false);
	}

	public void SetToActivePauseUI ()
	{
		PauseUI.gameObject.SetActive (true);
	}
	
	public void SetToActiveRateMeUI ()
	{
		RateMeUI.gameObject.SetActive (true);
	}

	/// <summary>
	/// Only moves the three rate-me elements off the screen; RateMeUI itself stays active.
	/// </summary>
	public void SetToDeActiveRateMeUI ()
	{
		iTween.MoveTo (TEX_RATEMEBOARD.gameObject, iTween.Hash ("y", -2, "time", 0.35, "delay", 0, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (BTN_RATEMEOK.gameObject, iTween.Hash ("y", -2, "time", 0.35, "delay", 0, "volume", 1, "easeType", "easeOutExpo"));
		iTween.MoveTo (BTN_RATEMECLOSE.gameObject, iTween.Hash ("y", 2, "time", 0.35, "delay", 0, "volume", 1, "easeType", "easeOutExpo"));
	}
	
	/// <summary>
	/// Every third call while RateMeShow is 0 shows the rate-me prompt instead of the result panel;
	/// otherwise the result panel appears at once.
	/// </summary>
	public void SetToActiveTryAgainUI ()
	{
		print ("Level Fail");
		if (PlayerPrefs.GetInt ("RateMeShow") == 0) {
			RateMeCount++;
			if (RateMeCount == 3) {
				RateMeCount = 0;
				Debug.Log ("Rate Me Popup");
				SetToActiveRateMeUI ();
			} else {
				TryAgainUI.gameObject.SetActive (true);
			}			
		} else {
			TryAgainUI.gameObject.SetActive (true);
		}

		// The live HUD readouts are hidden so only the result panel's texts show.
		KILLED.gameObject.SetActive (false);
		DISTANCE.gameObject.SetActive (false);
		TEX_HUD.gameObject.SetActive (false);
		BestScore ();
		// isOnce keeps the random per-kill rate from being rolled again if this runs more than
		// once.
		if (!isOnce) {
			RewardCoins ();
			isOnce = true;
		}
		
		TEXT_DISTANCE.text = CarControlScript1.SharedInstance.distCovered.ToString () + " M";
		TEXT_ZOMBIE_KILLED.text = ZombieHitCount.ToString ();
		
		BEST_SCORE.text = PlayerPrefs.GetFloat ("BestScore").ToString () + " M";
		TEXT_REWARD_COINS.text = rewardCoins.ToString ();

		// The level-fail page actions wait 1.5 seconds, on scaled time, so the result panel can
		// animate in first.
		Invoke ("levelFailAds",1.5f);
	}

	void levelFailAds()
	{
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page);
		}
	}

	/// <summary>
	/// Saved ids 1 to 5 show Cars[id-1] only and make it the camera target; any other id, including
	/// 0 from a missing key, changes nothing. Cars needs at least five entries.
	/// </summary>
	public void getSelectedCar ()
	{
		switch (PlayerPrefs.GetInt ("InGameVehicleId")) {

		case 1:
			
			Cars [0].gameObject.SetActive (true);
			Cars [1].gameObject.SetActive (false);
			Cars [2].gameObject.SetActive (false);
			Cars [3].gameObject.SetActive (false);
			Cars [4].gameObject.SetActive (false);
			CameraMove.SharedInstance.Target = Cars [0];
			break;
		case 2:
			
			Cars [1].gameObject.SetActive (true);
			Cars [0].gameObject.SetActive (false);
			Cars [2].gameObject.SetActive (false);
			Cars [3].gameObject.SetActive (false);
			Cars [4].gameObject.SetActive (false);
			CameraMove.SharedInstance.Target = Cars [1];
			break;
		case 3:
			
			Cars [2].gameObject.SetActive (true);
			Cars [1].gameObject.SetActive (false);
			Cars [0].gameObject.SetActive (false);
			Cars [3].gameObject.SetActive (false);
			Cars [4].gameObject.SetActive (false);
			CameraMove.SharedInstance.Target = Cars [2];
			break;
		case 4:

			Cars [3].gameObject.SetActive (true);
			Cars [1].gameObject.SetActive (false);
			Cars [2].gameObject.SetActive (false);
			Cars [0].gameObject.SetActive (false);
			Cars [4].gameObject.SetActive (false);
			CameraMove.SharedInstance.Target = Cars [3];
			break;
		case 5:
			
			Cars [4].gameObject.SetActive (true);
			Cars [1].gameObject.SetActive (false);
			Cars [2].gameObject.SetActive (false);
			Cars [3].gameObject.SetActive (false);
			Cars [0].gameObject.SetActive (false);
			CameraMove.SharedInstance.Target = Cars [4];
			break;
		}
	}

	void changeBackground ()
	{
		// The int overload excludes the upper bound, so bgNumber is 0, 1 or 2, each with its own
		// light intensity, light colour and skybox tint.
		bgNumber = UnityEngine.Random.Range (0, 3);
		switch (bgNumber) {
		
		case 0: 
			myLight.intensity = 3f;
			myLight.color = new Color (0.9647059f, 0.7411765f, 0.45490196f, 1); 
			// Writes the tint on the shared skybox material from RenderSettings, not on a
			// per-scene copy.
			RenderSettings.skybox.SetColor ("_Tint", new Color (0.61960787f, 0.39607844f, 0.16078432f, 0.501f)); 
			break;
	
		case 1:
			myLight.intensity = 1.2f;
			myLight.color = new Color (0.807f, 0.427f, 0f, 1f);
			RenderSettings.skybox.SetColor ("_Tint", new Color (0.219f, 0.125f, 0.054f, 0.501f));
			break;
		
		case 2:
			myLight.intensity = 1.9f;
			myLight.color = new Color (0.11764706f, 0.14901961f, 0.26666668f, 1); 
			RenderSettings.skybox.SetColor ("_Tint", new Color (0.003921569f, 0.003921569f, 0.023529412f, 0.501f)); 
			break;
		}
	}


	/// <summary>
	/// Thresholds compare with ==, so kill and distance achievements fire only on a frame where the
	/// count is exactly that value. Each one slides its banner in, stores its PlayerPrefs flag so
	/// it never shows again, and schedules checkIt.
	/// </summary>
	public void CheckAchievments ()
	{
		if (ZombieHitCount == 1 && PlayerPrefs.GetInt ("isFirstAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT1.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("isFirstAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (ZombieHitCount == 10 && PlayerPrefs.GetInt ("isSecondAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT2.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("isSecondAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (ZombieHitCount == 50 && PlayerPrefs.GetInt ("isThirdAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT3.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("isThirdAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (CarControlScript1.SharedInstance.distCovered == 10 && PlayerPrefs.GetInt ("isfourthAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT4.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("isfourthAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (CarControlScript1.SharedInstance.distCovered == 50 && PlayerPrefs.GetInt ("isfifthAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT5.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("isfifthAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (ZombieHitCount == 75 && PlayerPrefs.GetInt ("issixthAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT6.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("issixthAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (ZombieHitCount == 100 && PlayerPrefs.GetInt ("isseventhAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT7.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("isseventhAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (GameManager.SharedInstance.is3rdVehicleUnlock && PlayerPrefs.GetInt ("iseightAchievments") == 0) {

			iTween.MoveTo (TEX_ACHIVEMENT8.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("iseightAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (GameManager.SharedInstance.is5thVehicleUnlock && PlayerPrefs.GetInt ("isnineAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT9.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("isnineAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} else if (GameManager.SharedInstance.TotalCoins >= 100000 && PlayerPrefs.GetInt ("istenAchievments") == 0) {
			iTween.MoveTo (TEX_ACHIVEMENT10.gameObject, iTween.Hash ("x", 0f, "time", 0.8f, "delay", 0.5f, "easeType", "easeOutExpo"));
			PlayerPrefs.SetInt ("istenAchievments", 1);
			Invoke ("checkIt", 2.5f);
			
		} 
	}
	
	/// <summary>
	/// Slides the first ten Nil textures off to the left after a 1.2 second delay; Nil needs at
	/// least ten entries or indexing throws.
	/// </summary>
	void checkIt ()
	{
		for (int i = 0; i < 10; i++) {
			iTween.MoveTo (Nil [i].gameObject, iTween.Hash ("x", -1f, "time", 1f, "delay", 1.2f, "easeType", "easeOutExpo"));
		}
	}	
}
