/*
 * xUnit tests of the level controller, each starting from GameTest's fresh engine and a scene
 * built by StartLevel, which has already run one 0.02 s frame. They drive the controller either
 * through its public button methods or by name through OnButtonClk, and then run frames. The
 * assertions read the state the controller leaves behind: panel activity, AudioSource enabled
 * flags, AudioListener.volume, Time.timeScale, PlayerPrefs, and Application's level name and
 * opened URL. The last test shows that the by-name path does not always match the direct methods.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// SendMessage reaches OnButtonClk on every behaviour of the controller object, passing the
	/// button's object.
	/// </summary>
	static void Click (Level level, string button)
	{
		level.controller.gameObject.SendMessage ("OnButtonClk", level.buttons [button]);
	}

	[Theory]
	[InlineData (0, 1, 1, "149")]
	[InlineData (3, 0, 0, "199")]
	public void The_level_starts_with_its_sound_music_object_and_countdown (int clicked, int snd, int music, string timer)
	{
		menupage1.levelClicked = clicked;
		PlayerPrefs.SetInt ("music", music);
		var c = StartLevel (snd).controller;
		// A levelClicked of 0 is expected to show level 1, so levelss [0] should be the active
		// object.
		int shown = Math.Max (clicked, 1);
		Assert.Equal ("Level " + shown, c.levels.text);
		Assert.Equal (timer, c.Timer.text);
		Assert.True (c.levelss [shown - 1].activeSelf);
		Assert.Equal (snd, AudioListener.volume);
		Assert.Equal (snd == 1, c.soundonBtn.activeSelf);
		Assert.Equal (snd == 0, c.soundoffBtn.activeSelf);
		Assert.Equal (music == 1, Sound (c.musicBg));
	}

	[Fact]
	public void The_countdown_ticks_each_second_and_times_out_at_zero ()
	{
		PlayerPrefs.SetInt ("music", 1);
		var c = StartLevel ().controller;
		// 55 frames (1.1 / 0.02) after the first, so one second has passed and 149 becomes 148.
		Run (1.1f);
		Assert.Equal ("148", c.Timer.text);
		// RoundToInt (149.02 / 0.02) gives 7451 frames; with the earlier 56 that makes 150.14 s,
		// past the 150 s countdown.
		Run (149 + Step);
		Assert.Equal ("0", c.Timer.text);
		Assert.True (c.TimeOutPanel.activeSelf && c.GameOverPanel.activeSelf && Sound (c.gameOver));
		Assert.False (c.radarpanel.activeSelf || Sound (c.musicBg));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void No_time_out_after_a_crash ()
	{
		var c = StartLevel ().controller;
		PlayerControlers.dead = true;
		Engine.Frame (Step);
		// Play sets timeScale back to 1 (as the pause test checks), so the countdown can run to 0
		// during the 151 s.
		c.PlayBtnClicked ();
		Run (151);
		Assert.Equal ("0", c.Timer.text);
		Assert.False (c.TimeOutPanel.activeSelf);
	}

	[Fact]
	public void Pause_stops_time_and_play_resumes_it_with_the_volume_only_when_sound_is_on ()
	{
		var c = StartLevel ().controller;
		var plane = c.plane.transform;
		c.PauseBtnClicked ();
		var z = plane.position.z;
		// At timeScale 0 Engine.Frame gives a deltaTime of 0 and skips FixedUpdate, so neither the
		// timer nor the plane moves.
		Run (2);
		Assert.Equal ("149", c.Timer.text);
		Assert.Equal (z, plane.position.z);
		Assert.True (c.PlayBtn.activeSelf && c.pauseCollider.activeSelf);
		Assert.False (c.pauseBtn.activeSelf);
		Assert.Equal (0, AudioListener.volume);
		c.PlayBtnClicked ();
		Run (1.1f);
		Assert.Equal ("148", c.Timer.text);
		Assert.False (c.PlayBtn.activeSelf || c.pauseCollider.activeSelf);
		Assert.True (c.pauseBtn.activeSelf);
		Assert.Equal (1, AudioListener.volume);
		// Sound is turned off first (volume 0, per the sound test), and the play button must then
		// leave the volume at 0.
		c.SoundOnClicked ();
		c.PauseBtnClicked ();
		c.PlayBtnClicked ();
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void The_camera_button_switches_cameras ()
	{
		var c = StartLevel ().controller;
		c.CameraBtnClicked ();
		Assert.True (c.Cameras2.enabled && c.txtInside.activeSelf);
		Assert.False (c.Cameras1.enabled);
		c.CameraBtnClicked ();
		Assert.True (c.Cameras1.enabled);
		Assert.False (c.Cameras2.enabled || c.txtInside.activeSelf);
	}

	[Fact]
	public void Sound_buttons_set_the_volume_and_store_snd ()
	{
		var c = StartLevel ().controller;
		c.SoundOnClicked ();
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("snd"));
		Assert.True (c.soundoffBtn.activeSelf && !c.soundonBtn.activeSelf);
		c.SoundOffClicked ();
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("snd"));
		Assert.True (c.soundonBtn.activeSelf && !c.soundoffBtn.activeSelf);
	}

	[Fact]
	public void Main_menu_clears_the_run_restores_time_and_loads_mainMenu ()
	{
		var c = StartLevel ().controller;
		// Set beforehand so the test can see the button clear it.
		PlayerPrefs.SetInt ("playIt", 1);
		// Pausing first sets timeScale to 0, so the test shows that the button restores it to 1.
		c.PauseBtnClicked ();
		c.MainMenuBtnClicked ();
		Assert.Equal (0, PlayerPrefs.GetInt ("playIt"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// levelClicked starts at 0, yet reload expects 1 and next expects 2, so starting the level is
	/// expected to leave it at 1.
	/// </summary>
	[Theory]
	[InlineData (true, 2)]
	[InlineData (false, 1)]
	public void Next_and_reload_show_the_loading_page_and_load_it (bool next, int levelAfter)
	{
		var c = StartLevel ().controller;
		PlayerPrefs.SetInt ("playIt", 1);
		c.PauseBtnClicked ();
		if (next) {
			c.NextBtnClicked ();
		} else {
			c.ReloadBtnClicked ();
		}
		Assert.True (c.loadingPage.activeSelf);
		Assert.Equal (levelAfter, menupage1.levelClicked);
		Assert.Equal (0, PlayerPrefs.GetInt ("playIt"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("loadingPage", Application.loadedLevelName);
	}

	[Fact]
	public void More_games_opens_the_store_page ()
	{
		StartLevel ().controller.MoreButtonClicked ();
		// Checks only the prefix; the id that follows is not compared.
		Assert.StartsWith ("https://play.google.com/store/apps/developer?id=", Application.openedURL);
	}

	[Fact]
	public void Landing_completes_the_level_once ()
	{
		var level = StartLevel ();
		var c = level.controller;
		var strip = level.landing.GetComponent<Collider> ();
		// The landing trigger raises LevelGen.comp, and the controller acts on it in the next
		// frame.
		level.player.gameObject.SendMessage ("OnTriggerStay", strip);
		Engine.Frame (Step);
		Assert.True (c.finishPanel.activeSelf && c.GameOverPanel.activeSelf && Sound (c.levelComp));
		Assert.False (c.radarpanel.activeSelf || Sound (c.musicBg) || Sound (c.engineSound) || LevelGen.comp);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
		// Nine slots joined by eight pipes; level 1 earns 3 stars, since only about 0.04 s have
		// passed.
		Assert.Equal ("3||||||||", PlayerPrefs.GetString ("starData"));
		// A second landing after completion must not raise comp again.
		level.player.gameObject.SendMessage ("OnTriggerStay", strip);
		Assert.False (LevelGen.comp);
		// Forcing comp again with level reset to 0 must not rewrite level, so completion is
		// handled only once.
		LevelGen.comp = true;
		PlayerPrefs.SetInt ("level", 0);
		Engine.Frame (Step);
		Assert.Equal (0, PlayerPrefs.GetInt ("level"));
	}

	[Theory]
	[InlineData (60, "", "2||||||||")]
	[InlineData (110, "", "1||||||||")]
	[InlineData (0, "1|1|1", "3|1|1")]
	public void Stars_rate_the_time_left_and_merge_into_starData (float seconds, string stored, string expected)
	{
		PlayerPrefs.SetString ("starData", stored);
		StartLevel ();
		// Starting from 150 s, about 89 s are left after 60 s (2 stars) and about 39 s after 110 s
		// (1 star).
		Run (seconds);
		LevelGen.comp = true;
		Engine.Frame (Step);
		Assert.Equal (expected, PlayerPrefs.GetString ("starData"));
	}

	[Fact]
	public void Buttons_by_name_reach_the_same_jobs ()
	{
		var level = StartLevel ();
		var c = level.controller;
		Click (level, "CameraBtn");
		Assert.True (c.Cameras2.enabled);
		Click (level, "SoundOn");
		Assert.Equal (0, PlayerPrefs.GetInt ("snd"));
		Click (level, "SoundOff");
		Assert.Equal (1, PlayerPrefs.GetInt ("snd"));
		Click (level, "PauseBtn");
		Click (level, "PlayBtn");
		Assert.Equal (1, Time.timeScale);
		Click (level, "MoreGBtn");
		Assert.NotNull (Application.openedURL);
		Click (level, "reloadBtn");
		Assert.Equal ("loadingPage", Application.loadedLevelName);
		Click (level, "mainmenuBtn");
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// By name, reset keeps PlaneIs but makes the plane kinematic, pause leaves the collider
	/// hidden, and next sets reload and loads loadingPage without showing the page.
	/// </summary>
	[Fact]
	public void Buttons_by_name_differ_where_reset_keeps_PlaneIs_pause_keeps_the_collider_and_next_keeps_reload ()
	{
		var level = StartLevel ();
		var c = level.controller;
		PlayerPrefs.SetInt ("PlaneIs", 1);
		Click (level, "reset");
		Assert.Equal (1, PlayerPrefs.GetInt ("PlaneIs"));
		Assert.True (c.plane.rigidbody.isKinematic);
		Click (level, "PauseBtn");
		Assert.Equal (0, Time.timeScale);
		Assert.False (c.pauseCollider.activeSelf);
		Click (level, "nextBtn");
		Assert.False (c.loadingPage.activeSelf);
		Assert.Equal (2, menupage1.levelClicked);
		Assert.Equal (1, PlayerPrefs.GetInt ("reload"));
		Assert.Equal ("loadingPage", Application.loadedLevelName);
	}
}
