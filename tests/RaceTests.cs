/*
 * Checks the core race loop: the chosen vehicle and the camera intro, the three moods, how road
 * sections are chained and recycled, and the game-over panel with its reward, best score, ad and
 * rating prompt. GameOver is the shared driver. It loads the race with the tilt centred and steps
 * in 0.02 s frames until the car has covered 31 m. It then steers left until isGameOver is set. It
 * returns all harness output gathered on the way, which tests search for ad and log lines.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	static InGameController Game { get { return InGameController.SharedInstance; } }

	static Vector3 At (string name)
	{
		return Obj (name).transform.position;
	}

	// Loads the race, drives straight over two zombies, then steers left into a wreck (about 37 m).
	static string GameOver ()
	{
		string output = Run ("tilt 0", "load InGame");
		// The 900-frame cap (18 s) ends the loop even if 31 m is never reached, and the later
		// isGameOver assertion then fails.
		for (int f = 0; f < 900 && CarControlScript1.SharedInstance.distCovered < 31; f++)
			output += Run ("wait 0.02");
		output += Run ("tilt -1");
		// Allows at most 300 more frames, 6 s, for the crash to register.
		for (int f = 0; f < 300 && !Game.isGameOver; f++)
			output += Run ("wait 0.02");
		Assert.True (Game.isGameOver);
		return output;
	}

	[Fact]
	public void TheChosenCarDrivesAndSteersAfterTheCameraIntro ()
	{
		// InGameVehicleId=3 picks the third of the five cars, so only index 2 of Game.Cars is
		// active and the camera targets Truck3.
		Boot ("isFirstTime=1", "InGameVehicleId=3");
		// Menu music is started first so the test can see the race replace it with its own looping
		// track.
		SoundManager.playSound (SOUND_CLIP.MENU_BG, GameManager.SharedInstance.BGSoundTransform, 0.5f, true);
		Run ("load InGame", "wait 2.5");
		Assert.Equal (new[] { false, false, true, false, false }, Game.Cars.Select (car => car.activeSelf));
		Assert.Same (Obj ("Truck3"), CameraMove.SharedInstance.Target);
		AudioSource music = GameManager.SharedInstance.audio;
		Assert.True (music.isPlaying && music.loop);
		Assert.NotEqual ("MENU_BG", music.clip.name);
		// At 2.5 s the intro is still running and the car waits at z 20.
		Assert.False (Game.isStartGame);
		Assert.Equal (20, At ("Car").z);
		string output = Run ("wait 0.7");   // the intro ends at 3 s
		Assert.True (Game.isStartGame);
		Assert.Equal ("2 M", Text ("DISTANCE"));
		Assert.Equal ("KILLED : 0", Text ("KILLED"));
		Assert.Contains ("play InGameController: CAR_MOVING loop", output);
		// 0.8 s of full right tilt puts the car at x 95, and the camera follows at the same x, 38
		// up and 85 behind.
		Run ("tilt 1", "wait 0.8");
		Vector3 car = At ("Car");
		Assert.Equal (95, car.x);
		Assert.Equal (new Vector3 (95, 38, car.z - 85), At ("MainCamera"));
	}

	[Fact]
	public void EachMoodSetsItsLightSkyAndMusic ()
	{
		// Twelve seeds must reach each of the three moods at least once, or the final check fails.
		var seen = new bool[3];
		for (int seed = 0; seed < 12; seed++) {
			Boot ("isFirstTime=1");
			// Seeding Random before the load makes bgNumber repeatable for each seed.
			Random.seed = seed;
			Run ("load InGame");
			int mood = Game.bgNumber;
			seen [mood] = true;
			// The arrays are indexed by mood: light intensity 3, 1.2 or 1.9, plus a matching
			// skybox red tint; mood 2 plays the night ambience and the others the race track.
			Assert.Equal (new[] { 3, 1.2f, 1.9f } [mood], Game.myLight.intensity);
			Assert.Equal (new[] { 0.61960787f, 0.219f, 0.003921569f } [mood], RenderSettings.skybox.GetColor ("_Tint").r);
			Assert.Equal (mood == 2 ? "NIGHT_AMBIENCE" : "INGAME_BG", GameManager.SharedInstance.audio.clip.name);
		}
		Assert.All (seen, Assert.True);
	}

	[Fact]
	public void CrossingTheRoadPlacesTheNextSectionAndClearsThePassedOne ()
	{
		Boot ("isFirstTime=1");
		Run ("load InGame", "wait 5.5");   // the car crosses pattern01's trigger at 5.2 s
		// Patterns are the road sections, and the ObstaclePattern objects are groups that get
		// parented to a section.
		Transform[] sections = PatternManager.SharedInstance.Patterns.Select (p => p.transform).ToArray ();
		Transform first = Obj ("ObstaclePattern").transform, second = Obj ("ObstaclePattern01").transform;
		Transform group6 = Obj ("ObstaclePattern06").transform, group4 = Obj ("ObstaclePattern04").transform;
		Assert.True (sections [1].gameObject.activeSelf);
		// The second section is placed at the first section's head, and group 6 becomes its child
		// at the same position.
		Assert.Equal (sections [0].GetComponent<PatternScript> ().head.position, sections [1].position);
		Assert.Same (sections [1], group6.parent);
		Assert.Equal (sections [1].position, group6.position);
		Run ("wait 2.5");   // past pattern01's end
		// Once the car passes the second section's end, the first group is destroyed; Unity's
		// overloaded == reports a destroyed object as null.
		Assert.True (first == null);
		Run ("wait 2.5");   // pattern02's trigger
		Assert.True (sections [2].gameObject.activeSelf);
		// The third section lands two section lengths along z from the origin and takes group 4.
		Assert.Equal (new Vector3 (0, 0, 2 * Scenes.SectionLength), sections [2].position);
		Assert.Same (sections [2], group4.parent);
		// Section 0 is still active here; setPreviousPatternOff hides it and leaves section 1
		// active.
		Assert.True (sections [0].gameObject.activeSelf);
		Run ("send PatternManager setPreviousPatternOff");
		Assert.False (sections [0].gameObject.activeSelf);
		Assert.True (sections [1].gameObject.activeSelf);
		Run ("wait 2.5");   // past pattern02's end
		Assert.True (second == null);
		// The second group is destroyed, while group 6 survives detached from any parent.
		Assert.True (group6 != null && group6.parent == null);
	}

	[Fact]
	public void SectionsComeInOrderThenRandomlyNeverTwiceAndCarryTheNextGroup ()
	{
		Boot ("isFirstTime=1");
		// With seed 1 the first three steps go 1, 2, 0; later steps are random but never repeat
		// the current section.
		Random.seed = 1;
		Run ("load InGame");
		PatternManager road = PatternManager.SharedInstance;
		var picks = new System.Collections.Generic.List<int> ();
		for (int i = 0; i < 30; i++) {
			int previous = road.currentPatternId;
			Run ("send PatternManager setNextPattern");
			int next = road.currentPatternId;
			// Each step must place the new section at the previous one's head and move the current
			// obstacle group onto it.
			Transform section = road.Patterns [next].transform, group = road.ObstaclePatterns [road.currentObstacleId];
			Assert.NotEqual (previous, next);
			Assert.True (section.gameObject.activeSelf);
			Assert.Equal (road.Patterns [previous].head.position, section.position);
			Assert.Same (section, group.parent);
			Assert.Equal (section.position, group.position);
			picks.Add (next);
		}
		Assert.Equal (new[] { 1, 2, 0 }, picks.Take (3));
		// The 27 random picks still use all three sections.
		Assert.Equal (3, picks.Skip (3).Distinct ().Count ());
	}

	[Fact]
	public void ACrashShowsTheScoreAndHomeBanksTheReward ()
	{
		// TotalCoins=100 is the starting balance that the reward is added to.
		Boot ("isFirstTime=1", "TotalCoins=100");
		string output = GameOver ();
		int meters = CarControlScript1.SharedInstance.distCovered, kills = Game.ZombieHitCount;
		int reward = int.Parse (Text ("TEXT_REWARD_COINS"));
		Assert.True (Obj ("TryAgainUI").activeSelf);
		Assert.False (Obj ("RateMeUI").activeSelf);
		Assert.All (new[] { "TEX_HUD", "DISTANCE", "KILLED" }, name => Assert.False (Obj (name).activeSelf));
		Assert.Equal (meters + " M", Text ("TEXT_DISTANCE"));
		// GameOver drives over two zombies before the crash, so two kills are shown.
		Assert.Equal ("2", Text ("TEXT_ZOMBIE_KILLED"));
		// With no stored best, this run's distance becomes the best and is saved as a float.
		Assert.Equal (meters + " M", Text ("BEST_SCORE"));
		Assert.Equal (meters, PlayerPrefs.GetFloat ("BestScore"));
		// The reward is the meters plus the same bonus of 10 to 19 per kill; for example, 37 m and
		// 2 kills at 15 each give 67.
		Assert.Equal (0, (reward - meters) % kills);
		Assert.InRange ((reward - meters) / kills, 10, 19);
		// The LevelFail ad shows between 1.4 and 1.6 s after game over, and the whole run logs
		// "Level Fail" exactly once.
		output += Run ("wait 1.4");
		Assert.DoesNotContain ("ad: LevelFail", output);
		output += Run ("wait 0.2");
		Assert.Contains ("ad: LevelFail", output);
		// Home banks the reward in memory and in prefs, then goes through Loading and reaches
		// MainMenu 2.5 s later.
		output += Run ("wait 1", "tap BTN_HOME", "wait 0.5");
		Assert.Single (Regex.Matches (output, "Level Fail"));
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.Equal (100 + reward, GameManager.SharedInstance.TotalCoins);
		Assert.Equal (100 + reward, PlayerPrefs.GetInt ("TotalCoins"));
		Run ("wait 2.5");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RetryKeepsAnUnbeatenBestAndBanksTheRewardIntoTheGarage ()
	{
		// A stored best of 500 beats any GameOver run, so it is kept.
		Boot ("isFirstTime=1", "TotalCoins=100", "BestScore=500");
		GameOver ();
		Assert.Equal ("500 M", Text ("BEST_SCORE"));
		Assert.Equal (500, PlayerPrefs.GetFloat ("BestScore"));
		int coins = 100 + int.Parse (Text ("TEXT_REWARD_COINS"));
		// Retry leads to the garage (Upgrade) with the reward already banked.
		Run ("wait 2", "tap BTN_RETRY", "wait 0.5");
		Assert.Equal ("Upgrade", Application.loadedLevelName);
		Assert.Equal (coins, GameManager.SharedInstance.TotalCoins);
		Assert.Equal (coins, PlayerPrefs.GetInt ("TotalCoins"));
	}

	[Fact]
	public void EveryThirdGameOverAsksForARatingUntilRated ()
	{
		Boot ("isFirstTime=1");
		// Nine game overs in one session: the rating panel replaces the try-again panel on runs 3
		// and 6, and after OK on run 6 RateMeShow=1 keeps it away on run 9.
		for (int run = 1; run <= 9; run++) {
			GameOver ();
			bool ask = run == 3 || run == 6;
			Assert.Equal (ask, Obj ("RateMeUI").activeSelf);
			Assert.Equal (!ask, Obj ("TryAgainUI").activeSelf);
			if (run == 3) {
				// Closing the prompt opens no URL, while OK opens a Play Store page.
				Run ("wait 4.5", "tap BTN_RATEMECLOSE");
				Assert.Null (Application.lastURL);
			}
			if (run == 6) {
				Run ("wait 1.5", "tap BTN_RATEMEOK");
				Assert.Contains ("play.google.com/store/apps/details?id=", Application.lastURL);
				Assert.Equal (1, PlayerPrefs.GetInt ("RateMeShow"));
			}
			// Whichever rating button is pressed, the try-again panel is showing afterwards.
			Assert.True (Obj ("TryAgainUI").activeSelf);
		}
	}
}
