/*
 * Drives the race scene through the test harness and checks the extras around a race: the pause
 * menu, the first-run help, achievement banners, pop-up messages and fog. Each test calls Boot,
 * whose key=value arguments set the starting saved preferences such as isFirstTime. It then feeds
 * Run commands such as load, wait, tap and tilt in order, and asserts on scene objects looked up
 * by name. The Y and X helpers read world positions, used here to tell whether a GUI texture sits
 * on screen (0 to 1) or is parked off it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceExtrasTests : GameTest
{
	/// <summary>
	/// Reads the singleton on each access, so it follows the race controller after a scene reload.
	/// </summary>
	static InGameController Game { get { return InGameController.SharedInstance; } }

	static float Y (string name) { return Obj (name).transform.position.y; }

	static float X (string name) { return Obj (name).transform.position.x; }

	[Fact]
	public void PauseMenuStopsTimeTogglesSoundAndResumes ()
	{
		// isFirstTime=1 skips the first-run help, so the HUD is already in place after the intro;
		// FirstRunHelpShowsTwiceThenHandsOverToTheHud boots without it.
		Boot ("isFirstTime=1");
		Run ("load InGame", "wait 3.2");
		Assert.Equal (0.9f, Y ("BTN_PAUSE"), 3);
		Assert.Equal (0.925f, Y ("TEX_HUD"), 3);
		// Once the HUD is up, the help text is parked at -1, below the screen.
		Assert.Equal (-1f, Y ("TEX_HELP_TEXT_2"));
		Run ("tap BTN_PAUSE");
		Assert.True (Obj ("PauseUI").activeSelf);
		// The distance read next is the baseline that must not grow while timeScale is 0.
		Assert.Equal (0f, Time.timeScale);
		int meters = CarControlScript1.SharedInstance.distCovered;
		AudioSource music = GameManager.SharedInstance.audio;

		// The sound button toggles: the first tap mutes and swaps to the OFF texture, and the
		// second restarts the race track and swaps back.
		Run ("tap BTN_SOUND");
		Assert.True (GameManager.SharedInstance.isSoundPause);
		Assert.False (music.isPlaying);
		Assert.Equal ("BTN_SOUND_OFF", Get<GUITexture> ("BTN_SOUND").texture.name);
		Run ("tap BTN_SOUND");
		Assert.False (GameManager.SharedInstance.isSoundPause);
		Assert.True (music.isPlaying);
		Assert.Equal ("INGAME_BG", music.clip.name);
		Assert.Equal ("BTN_SOUND_ON", Get<GUITexture> ("BTN_SOUND").texture.name);
		Assert.Contains ("more games", Run ("tap BTN_P_MORE_GAME"));
		// A second of harness time with timeScale 0 must leave distCovered unchanged.
		Run ("wait 1");
		Assert.Equal (meters, CarControlScript1.SharedInstance.distCovered);

		// Half a second after resuming at timeScale 1 is enough for the distance to pass the
		// paused value.
		Run ("tap BTN_PAUSE_RESUME", "wait 0.5");
		Assert.False (Obj ("PauseUI").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (CarControlScript1.SharedInstance.distCovered > meters);
	}

	/// <summary>
	/// Both exits must restore timeScale 1: Reset reloads the race with the distance back at 0 and
	/// the race music playing, and Home goes to MainMenu with MENU_BG playing.
	/// </summary>
	[Theory]
	[InlineData ("BTN_RESET", "InGame", false)]
	[InlineData ("BTN_P_HOME", "MainMenu", true)]
	public void LeavingThePauseMenuRunsTimeAgain (string button, string scene, bool menuMusic)
	{
		Boot ("isFirstTime=1");
		Run ("load InGame", "wait 3.5", "tap BTN_PAUSE", "tap " + button, "wait 0.5");
		Assert.Equal (scene, Application.loadedLevelName);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (menuMusic, GameManager.SharedInstance.audio.clip.name == "MENU_BG");
		// The distance is checked only when the race itself was reloaded.
		if (!menuMusic)
			Assert.Equal (0, CarControlScript1.SharedInstance.distCovered);
	}

	[Fact]
	public void AfterGameOverPauseIsIgnoredAndThePanelShares ()
	{
		Boot ("isFirstTime=1");
		// Full right tilt ends the race within two seconds of the start.
		Run ("load InGame", "wait 3.5", "tilt 1", "wait 2");
		Assert.True (Game.isGameOver);
		// After game over, the pause button must neither open the panel nor stop time.
		Run ("wait 2", "tap BTN_PAUSE");
		Assert.False (Obj ("PauseUI").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.Contains ("share", Run ("tap BTN_FACEBOOK"));
	}

	[Fact]
	public void FirstRunHelpShowsTwiceThenHandsOverToTheHud ()
	{
		// With no preferences set, isFirstTime is unset and the two-step help runs.
		Boot ();
		Run ("load InGame", "wait 2.1");
		// The first help card is at y 0.3 with OK just below it, while the pause button waits
		// above the screen at 1.5.
		Assert.Equal (0.3f, Y ("TEX_HELP_TEXT_2"), 3);
		Assert.Equal (0.27f, Y ("BTN_OK"), 3);
		Assert.Equal (1.5f, Y ("BTN_PAUSE"));
		// The first OK keeps the button up, shows the second card, keeps time frozen and already
		// stores isFirstTime as 1.
		Run ("tap BTN_OK", "wait 1");
		Assert.True (Obj ("BTN_OK").activeSelf);
		Assert.True (Obj ("TEX_HELP_TEXT_3").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (1, PlayerPrefs.GetInt ("isFirstTime"));

		// The second OK hides both, restarts time, moves the help text to -2 and brings the pause
		// button and the HUD down to their race positions.
		Run ("tap BTN_OK", "wait 1.5");
		Assert.False (Obj ("TEX_HELP_TEXT_3").activeSelf);
		Assert.False (Obj ("BTN_OK").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (-2f, Y ("TEX_HELP_TEXT_2"), 3);
		Assert.Equal (0.9f, Y ("BTN_PAUSE"), 3);
		Assert.Equal (0.925f, Y ("TEX_HUD"), 3);
	}

	[Fact]
	public void FifthVehicleBoughtInTheGarageEarnsItsBannerOnce ()
	{
		// Gives enough coins for the fifth vehicle and presets the first and fourth achievement
		// flags, so those banners are already earned.
		Boot ("TotalCoins=450000", "isFirstTime=1", "isFirstAchievments=1", "isfourthAchievments=1");
		// Four right steps go from the first vehicle to the fifth, and Buy stores Car5=1.
		Run ("load Upgrade", "wait 1.5", "tap BTN_RIGHT", "tap BTN_RIGHT", "tap BTN_RIGHT", "tap BTN_RIGHT", "wait 0.7", "tap BTN_BUY");
		Assert.Equal (1, PlayerPrefs.GetInt ("Car5"));
		Run ("load InGame", "wait 1.5");
		// The banner slides in to x 0, and its flag is saved in the same moment.
		Assert.Equal (0f, X ("TEX_ACHIVEMENT9"), 3);
		Assert.Equal (1, PlayerPrefs.GetInt ("isnineAchievments"));
		// 3.4 s later the banner is back at -1, and a second race leaves it there because the flag
		// is already set.
		Run ("wait 3.4");
		Assert.Equal (-1f, X ("TEX_ACHIVEMENT9"), 3);
		Run ("load InGame", "wait 1.5");
		Assert.Equal (-1f, X ("TEX_ACHIVEMENT9"), 3);
	}

	[Fact]
	public void FirstKillAndTenthMeterEachSlideInTheirBanner ()
	{
		// By 4.8 s the first kill has set its flag and slid banner 1 to x 0, and 0.6 s later
		// banner 4 follows.
		Boot ("isFirstTime=1");
		Run ("load InGame", "wait 4.8");
		Assert.Equal (1, PlayerPrefs.GetInt ("isFirstAchievments"));
		Assert.Equal (0f, X ("TEX_ACHIVEMENT1"), 3);
		Run ("wait 0.6");
		Assert.Equal (1, PlayerPrefs.GetInt ("isfourthAchievments"));
		Assert.Equal (0f, X ("TEX_ACHIVEMENT4"), 3);
	}

	[Fact]
	public void MessagePopsUpOnEvenMetersAndFadesOutAfterTheRace ()
	{
		Boot ("isFirstTime=1");
		// Right tilt crashes the car, so the frame loop below also covers the end of the race.
		Run ("load InGame", "wait 3.1", "tilt 1");
		GUITexture message = Get<GUITexture> ("TEX_MASSAGE");
		// The names of the textures the controller can show; any other name except the placeholder
		// TEX_MASSAGE fails.
		string[] six = Get<MassageController> ("MassageController").MASSAGE.Select (t => t.name).ToArray ();
		// scale keeps the largest x+y scale seen, alphaIn the lowest alpha while a message shows,
		// and alpha the last one.
		float scale = 0, alphaIn = 1, alpha = 0;
		// 90 frames of about 1/60 s each cover roughly 1.5 s.
		for (int i = 0; i < 90; i++) {
			Run ("wait 0.0167");
			// Frames that still show the placeholder are skipped, so the tracked values come only
			// from real messages.
			if (message.texture.name == "TEX_MASSAGE")
				continue;
			Assert.Contains (message.texture.name, six);
			scale = System.Math.Max (scale, message.transform.localScale.x + message.transform.localScale.y);
			alphaIn = System.Math.Min (alphaIn, message.color.a);
			alpha = message.color.a;
		}
		// The summed scale peaks at 0.2, and alpha starts below 0.2 and ends above 0.99, so each
		// message fades in.
		Assert.Equal (0.2f, scale, 3);
		Assert.True (alphaIn < 0.2f && alpha > 0.99f, alphaIn + " rose to " + alpha);
		// Two more seconds end the race, and after that the message is fully transparent.
		Run ("wait 2");
		Assert.True (Game.isGameOver);
		Assert.Equal (0f, message.color.a);
	}

	[Fact]
	public void FogModeSetsExponentialSquaredFog ()
	{
		// Fog stays off on load until setFogMode runs; it then sets density and also start and end
		// distances, which Unity's exponential-squared mode does not use.
		Boot ("isFirstTime=1");
		Run ("load InGame");
		Assert.False (RenderSettings.fog);
		Run ("send PatternManager setFogMode");
		Assert.True (RenderSettings.fog);
		Assert.Equal (FogMode.ExponentialSquared, RenderSettings.fogMode);
		Assert.Equal (0.01f, RenderSettings.fogDensity);
		Assert.Equal (5f, RenderSettings.fogStartDistance);
		Assert.Equal (200f, RenderSettings.fogEndDistance);
	}
}
