/*
 * Checks the loading screen, the typed story text and the menu music and sound switches by running
 * host commands and reading texts, transforms, labels, AudioSource state and PlayerPrefs. Count
 * tallies literal occurrences of a printed line, escaped so its characters match as text.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LoadingStoryMusicTests : GameTest
{
	static int Count (string output, string line)
	{
		return Regex.Matches (output, Regex.Escape (line)).Count;
	}

	[Fact]
	public void LoadingScreenAnimatesThenLoadsTheNextScene ()
	{
		Boot ();
		Screen.width = 1920;
		Screen.height = 1080;
		// At 1920x1080 the dots read three at 1.6 s and one 0.5 s later, while the rotator turns
		// -90 degrees in that half second.
		Run ("load Loading", "wait 1.6");
		Assert.Equal ("Loading...", Get<TextMesh> ("loadingTxt").text);
		float turn = Obj ("loadRotater").transform.eulerAngles.z;
		Run ("wait 0.5");
		Assert.Equal ("Loading.", Get<TextMesh> ("loadingTxt").text);
		Assert.Equal (turn - 90, Obj ("loadRotater").transform.eulerAngles.z, 3);
		Vector3 size = Get<SpriteRenderer> ("Background").sprite.bounds.size;
		float height = Camera.main.orthographicSize * 2;
		Vector3 scale = Obj ("Background").transform.localScale;
		// The background fills the camera: scale.x is twice orthographicSize times 1920/1080 over
		// the sprite width, scale.y that height over the sprite height.
		Assert.Equal (height * 1920 / 1080 / size.x, scale.x, 3);
		Assert.Equal (height / size.y, scale.y, 3);

		GameManager.SharedInstance.NextScene = "MainMenu";
		Run ("load Loading", "wait 1");
		// With NextScene set, Loading still shows at 1 s and gives way to MainMenu by 2.5 s.
		Assert.Equal ("Loading", Application.loadedLevelName);
		Run ("wait 1.5");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoryTypesACharacterAFrameWithTheTypeClip ()
	{
		Boot ();
		string output = Run ("load Story", "wait 2");
		string label = Engine.Labels.Single ();
		Assert.StartsWith ("Welcome to the world of the undead.\nHere", label);
		// One TYPE play per character shown; 0.1 s later the label has grown and keeps its start.
		Assert.Equal (label.Length, Count (output, "play MessageRead: TYPE once"));
		Run ("wait 0.1");
		Assert.StartsWith (label, Engine.Labels.Single ());
		Assert.True (Engine.Labels.Single ().Length > label.Length);
	}

	[Fact]
	public void MenuMusicLoopsAndSoundSettingsSilenceAndRestorePlays ()
	{
		Boot ();
		Run ("load MainMenu");
		AudioSource music = Get<AudioSource> ("BGSoundController");
		Assert.True (music.isPlaying && music.loop);
		Assert.Equal ("MENU_BG", music.clip.name);
		Assert.Equal (0.5f, music.volume);
		// Sound 5 plays BUTTON_CLICK; sound 3 plays nothing.
		Assert.Contains ("play SoundController: BUTTON_CLICK once", Run ("send SoundController playSound 5"));
		Assert.DoesNotContain ("play ", Run ("send SoundController playSound 3"));

		Run ("send GameManager setSoundMode False");
		// The flags are stored inverted: turning sound off saves soundON=1 and mutes the listener,
		// turning it on saves 0; music works the same.
		Assert.Equal (1, PlayerPrefs.GetInt ("soundON"));
		Assert.Equal (0, AudioListener.volume);
		Assert.DoesNotContain ("play ", Run ("send SoundController playSound 5"));
		Run ("send GameManager setSoundMode True");
		Assert.Equal (0, PlayerPrefs.GetInt ("soundON"));
		Assert.Equal (1, AudioListener.volume);
		Assert.Contains ("play SoundController: BUTTON_CLICK once", Run ("send SoundController playSound 5"));
		Run ("send GameManager setMusicMode False");
		Assert.Equal (1, PlayerPrefs.GetInt ("musicON"));
		Run ("send GameManager setMusicMode True");
		Assert.Equal (0, PlayerPrefs.GetInt ("musicON"));

		SoundManager.stopSound (SOUND_CLIP.MENU_BG, music.transform);
		Run ("wait 0.1");
		Assert.False (music.isPlaying);
		Assert.Null (music.clip);
		AudioSource bg = null;
		foreach (SOUND_CLIP clip in new[] { SOUND_CLIP.MENU_BG, SOUND_CLIP.INGAME_BG }) {
			// Each pass replaces the other clip with this one, which loops on the GameManager's
			// source.
			SoundManager.playReplaceSound (clip == SOUND_CLIP.MENU_BG ? SOUND_CLIP.INGAME_BG : SOUND_CLIP.MENU_BG, clip, 1);
			Run ("wait 0.1");
			bg = GameManager.SharedInstance.BGSoundTransform.audio;
			Assert.True (bg.isPlaying && bg.loop);
			Assert.Equal (clip.ToString (), bg.clip.name);
		}
		Assert.Equal (GameManager.SharedInstance.transform, bg.transform);
	}

	[Fact]
	public void SavedSoundOffIsReadInvertedAndKeepsTheMenuSilent ()
	{
		Boot ("soundON=1", "musicON=1");
		// A saved 1 reads as off, so the menu plays nothing.
		Assert.False (SoundManager.SharedInstance.soundON);
		Assert.False (SoundManager.SharedInstance.musicON);
		Assert.DoesNotContain ("play ", Run ("load MainMenu", "send SoundController playSound 5"));
	}
}
