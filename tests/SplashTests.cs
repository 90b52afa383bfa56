/*
 * Runs the splash scene in the test engine and checks its timeline. Prefs are seeded on the first
 * launch, and "mainMenu" loads between 3.2 and 3.5 s, or between 4.9 and 5.1 s with automatic
 * start off. The splash camera and component are then removed after the fade out. Other cases
 * cover fade-out-then-load waiting for a key, a paused splash started by StartSplash, an empty
 * levelToLoad, and the logo chosen by screen width.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void First_launch_seeds_the_prefs_and_the_timer_loads_the_scene ()
	{
		// Even with automatic start off, the first frame seeds level, snd, music and vib to 1.
		Scenes.Splash ().startAutomatically = false;
		Engine.Frame (Step);
		Assert.Equal (new[] { 1, 1, 1, 1 }, new[] { "level", "snd", "music", "vib" }.Select (PlayerPrefs.GetInt));
		Run (4.9f);
		Assert.Null (Application.loadedLevelName);
		Run (0.2f);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void A_later_launch_keeps_the_prefs ()
	{
		// With "level" already set, nothing is seeded and "snd" keeps its default of 0.
		PlayerPrefs.SetInt ("level", 4);
		Scenes.Splash ();
		Engine.Frame (Step);
		Assert.Equal (4, PlayerPrefs.GetInt ("level"));
		Assert.Equal (0, PlayerPrefs.GetInt ("snd"));
	}

	[Fact]
	public void The_centred_logo_fades_in_loads_the_scene_then_fades_out_over_it ()
	{
		var splash = Scenes.Splash ();
		var camera = Camera.main;
		Run (3.2f);
		// splashLogoPos is private, so it is read by reflection. x 240 and y 120 hold an 800x480
		// logo.
		var position = typeof (SplashScreen).GetField ("splashLogoPos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (splash);
		Assert.Equal (new Rect { x = 240, y = 120, width = 800, height = 480 }, position);
		Assert.Null (Application.loadedLevelName);
		Run (0.3f);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
		// After the load the splash camera survives without its AudioListener. Four more seconds
		// remove it along with the SplashScreen component.
		Assert.Contains (camera.gameObject, Engine.scene);
		Assert.Null (camera.GetComponent (typeof (AudioListener)));
		Run (4);
		Assert.DoesNotContain (camera.gameObject, Engine.scene);
		Assert.Null (splash.gameObject.GetComponent<SplashScreen> ());
	}

	[Fact]
	public void Fade_out_then_load_waits_for_a_key ()
	{
		var splash = Scenes.Splash ();
		splash.splashType = SplashScreen.SplashType.FadeOutThenLoadNextLevel;
		splash.waitForInput = true;
		// Nothing loads during 3 s without a key. Once a key is down, "mainMenu" loads within 1.1
		// s.
		splash.fadeSpeed = 1;
		Run (3);
		Assert.Null (Application.loadedLevelName);
		Input.anyKey = true;
		Run (1.1f);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void A_paused_splash_starts_on_StartSplash ()
	{
		var splash = Scenes.Splash ();
		splash.startAutomatically = false;
		splash.fadeSpeed = 1;
		Run (2);
		Assert.Null (Application.loadedLevelName);
		splash.StartSplash ();
		Run (1.1f);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void An_empty_levelToLoad_is_warned_of_and_not_loaded ()
	{
		// Console output is captured to find the warning.
		var output = new StringWriter ();
		Console.SetOut (output);
		var splash = Scenes.Splash ();
		splash.levelToLoad = string.Empty;
		splash.fadeSpeed = 1;
		Run (3);
		Assert.Contains ("Invalid levelToLoad value.", output.ToString ());
		Assert.Null (Application.loadedLevelName);
	}

	[Theory]
	[InlineData (320, 320)]
	[InlineData (480, 320)]
	[InlineData (800, 480)]
	[InlineData (1280, 800)]
	[InlineData (1910, 1280)]
	[InlineData (2048, 1920)]
	[InlineData (2560, 2048)]
	public void The_logo_is_picked_by_screen_width (int width, int logoWidth)
	{
		Screen.width = width;
		var splash = Scenes.Splash ();
		Engine.Frame (Step);
		Assert.Equal (logoWidth, splash.splashLogo.width);
	}
}
