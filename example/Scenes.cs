// The start: it does the engine's part. It builds the objects that the game's scene files
// would hold, wires the scripts' public fields, runs frames and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene: the controller and the objects that the engine delivers input and physics
/// events to.
/// </summary>
public class Level
{
	public NewBehaviourScript1 controller;
	public PlayerControlers player;
	public rotateSteer wheel;
	public GameObject obstacle, landing, now;
	public Dictionary<string, GameObject> buttons;
}

public static class Scenes
{
	/// <summary>
	/// Seconds per frame, so 50 frames make one second of game time while timeScale is 1.
	/// </summary>
	const float Step = 0.02f;

	static GameObject Make (string name, bool active = true)
	{
		var made = new GameObject (name);
		made.SetActive (active);
		return made;
	}

	/// <summary>
	/// When the object is active, AddComponent runs T's Awake at once, so fields the caller sets
	/// after this returns are seen only from Start on, which the first Engine.Frame calls.
	/// </summary>
	static T Make<T> (string name, bool active = true) where T : Component, new ()
	{
		return Make (name, active).AddComponent<T> ();
	}

	public static SplashScreen Splash ()
	{
		// The build's scenes: this splash, mainMenu, the level and loadingPage.
		Application.levelCount = 4;
		// Tagged MainCamera so the stub's Camera.main, which picks an enabled camera with that tag
		// on an active object, returns it.
		var camera = Make<Camera> ("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<AudioListener> ();
		camera.gameObject.AddComponent<GUILayer> ();
		var splash = Make<SplashScreen> ("Splash");
		splash.levelToLoad = "mainMenu";
		// The splash and this script are both given mainMenu; Main only waits for
		// Application.loadedLevelName to read mainMenu, whichever script loads it.
		Make<TimedScript> ("Timed").SceneName = "mainMenu";
		return splash;
	}

	public static Level Level ()
	{
		var level = new Level ();
		var c = level.controller = Make<NewBehaviourScript1> ("Controller");
		// Nine inactive objects, Level1 to Level9; index n - 1 holds level n, and the tests expect
		// the chosen one to be active after the first frame.
		c.levelss = Enumerable.Range (1, 9).Select (n => Make ("Level" + n, false)).ToArray ();
		c.Timer = Make<Text> ("Timer");
		c.levels = Make<Text> ("LevelText");
		// Every button starts active except PlayBtn, which the pause test expects to appear only
		// once the game is paused.
		level.buttons = new[] { "PauseBtn", "PlayBtn", "CameraBtn", "SoundOn", "SoundOff", "reset", "mainmenuBtn", "nextBtn", "reloadBtn", "MoreGBtn" }
			.ToDictionary (name => name, name => Make (name, name != "PlayBtn"));
		c.pauseBtn = level.buttons ["PauseBtn"];
		c.PlayBtn = level.buttons ["PlayBtn"];
		c.soundonBtn = level.buttons ["SoundOn"];
		c.soundoffBtn = level.buttons ["SoundOff"];
		c.GameOverPanel = Make ("GameOverPanel", false);
		c.finishPanel = Make ("finishPanel", false);
		c.crashPanel = Make ("crashPanel", false);
		c.TimeOutPanel = Make ("TimeOutPanel", false);
		c.loadingPage = Make ("loadingPage", false);
		c.pauseCollider = Make ("pauseCollider", false);
		c.txtInside = Make ("txtInside", false);
		// Unlike the panels above it, the radar starts visible; the tests expect it hidden when
		// the level ends.
		c.radarpanel = Make ("radarpanel");
		c.Cameras1 = Make<Camera> ("Camera1");
		c.Cameras1.gameObject.tag = "MainCamera";
		// Camera2 starts disabled, so Camera1 is the only enabled MainCamera; the camera button is
		// tested to swap the two.
		c.Cameras2 = Make<Camera> ("Camera2");
		c.Cameras2.enabled = false;
		c.musicBg = Make<AudioSource> ("musicBg").gameObject;
		c.gameOver = Make<AudioSource> ("gameOver").gameObject;
		c.levelComp = Make<AudioSource> ("levelComp").gameObject;
		c.engineSound = Make<AudioSource> ("engineSound").gameObject;
		// The tests read a source's enabled flag as whether it plays, so these two are off until
		// game over or completion.
		c.gameOver.GetComponent<AudioSource> ().enabled = c.levelComp.GetComponent<AudioSource> ().enabled = false;

		level.wheel = Make<rotateSteer> ("Wheel");
		level.wheel.camera = Make<Camera> ("UI Camera");
		// The stub's WorldToScreenPoint returns its argument, so this is also the wheel's screen
		// position in pixels.
		level.wheel.transform.position = new Vector3 (150, 150, 0);

		var plane = c.plane = Make ("Plane");
		plane.tag = "Player";
		plane.transform.position = new Vector3 (4271.53F, 71.7f, 4269.81f);
		plane.AddComponent<Rigidbody> ();
		plane.AddComponent<Animation> ();
		plane.AddComponent<Collider> ();
		// The plane is active, so the player script wakes here, before its fields below are set.
		var player = level.player = plane.AddComponent<PlayerControlers> ();
		player.wheel = level.wheel.gameObject;
		player.engineSound = c.engineSound;
		player.Explosion = Make ("Explosion", false);
		player.breaks = Make ("Breaks", false);

		level.obstacle = Make<deathMake> ("Obstacle").gameObject;
		level.obstacle.AddComponent<Collider> ();
		level.landing = Make<Collider> ("LandingStrip").gameObject;
		level.landing.tag = "landing";
		level.now = Make<Collider> ("NowTrigger").gameObject;
		level.now.tag = "Now";
		return level;
	}

	static void Main ()
	{
		// Engine.Restart does not touch Screen, so this size survives it.
		Screen.width = 1280;
		Screen.height = 720;
		Engine.Restart ();
		var splash = Splash ();
		// The first frame calls each behaviour's Start before anything else, so the logo is read
		// only after that.
		Engine.Frame (Step);
		Console.WriteLine ("Splash: a " + splash.splashLogo.width + "x" + splash.splashLogo.height + " logo fades in");
		// Application.LoadLevel empties the scene but for kept objects, so the splash objects are
		// gone once this ends.
		while (Application.loadedLevelName != "mainMenu") {
			Engine.Frame (Step);
		}
		Console.WriteLine ("Scene loaded: " + Application.loadedLevelName);

		var c = Level ().controller;
		var ends = new[] { c.finishPanel, c.crashPanel, c.TimeOutPanel };
		string shown = null;
		// Runs until the finish, crash or time-out panel shows; with no input, the countdown test
		// expects time-out after 150 s.
		while (ends.All (panel => !panel.activeSelf)) {
			Engine.Frame (Step);
			// For example "Level 1  time 149"; a line is printed only when it changes, so roughly
			// once per second.
			var seen = c.levels.text + "  time " + c.Timer.text + string.Concat (ends.Where (panel => panel.activeSelf).Select (panel => "  panel: " + panel.name));
			if (seen != shown) {
				Console.WriteLine (shown = seen);
			}
		}
	}
}
