/*
 * Drives one game level through the test engine: StartLevel builds it, the tests set PlayerPrefs,
 * input axes and the static rotateSteer.wheelRow, then advance time with Run or Engine.Frame and
 * assert on the plane's transform, panels, sounds and prefs. PlayerPrefs keys such as "playIt",
 * "PlaneIs", "up" and "released" are flags shared with the game code, so they are set before the
 * frames that should see them. Touch and Drag feed the steering wheel by setting
 * UICamera.lastTouchPosition and then sending the message.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlaneTests : GameTest
{
	[Fact]
	public void Reset_puts_the_plane_back_held_for_a_second_and_zeroes_its_angles ()
	{
		var level = StartLevel ();
		var plane = level.controller.plane.transform;
		PlayerPrefs.SetInt ("playIt", 1);
		PlayerPrefs.SetInt ("PlaneIs", 1);
		// With "playIt" on, the horizontal axis steers the plane for 0.1 s, so the reset has a
		// moved and turned plane to put back.
		Input.axes ["Horizontal"] = 1;
		Run (0.1f);
		Input.axes ["Horizontal"] = 0;
		level.controller.ResetClicked ();
		// The exact start pose the reset must restore.
		var start = new Vector3 (4271.53F, 71.7f, 4269.81f);
		Assert.Equal (start, plane.position);
		Assert.Equal (Quaternion.identity, plane.rotation);
		Assert.Equal (0, PlayerPrefs.GetInt ("PlaneIs"));
		// The plane is still held at the start after 0.9 s. The next 0.2 s step takes it past one
		// second, and then it moves.
		Run (0.9f);
		Assert.Equal (start, plane.position);
		Assert.Equal (0, plane.rotation.y);
		Assert.Equal (0, PlayerPrefs.GetInt ("reset"));
		Run (0.2f);
		Assert.NotEqual (start, plane.position);
	}

	[Fact]
	public void A_crash_by_an_obstacle_removes_the_plane ()
	{
		var level = StartLevel ();
		var plane = level.controller.plane;
		// The obstacle gets the collision naming the plane. The plane leaves the scene at once,
		// but the crash panel only shows after one more frame.
		level.obstacle.SendMessage ("OnCollisionEnter", new Collision { gameObject = plane });
		Assert.DoesNotContain (plane, Engine.scene);
		Engine.Frame (Step);
		Assert.True (level.controller.crashPanel.activeSelf);
	}

	[Theory]
	[InlineData ("Finish")]
	[InlineData ("Destory")]
	public void A_crash_shows_the_crash_panel_and_sounds (string tag)
	{
		PlayerPrefs.SetInt ("music", 1);
		var level = StartLevel ();
		var c = level.controller;
		// The plane collides with a fresh object tagged by the case. Only "Finish" spawns an
		// explosion, and both tags end the game.
		c.plane.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Ground") { tag = tag } });
		Assert.Equal (tag == "Finish", Engine.scene.Any (o => o.name == "Explosion(Clone)"));
		// Music was switched on before the level started, so the silent musicBg shows the crash
		// stopped it. A timeScale of 0 shows play is paused.
		Run (2 * Step);
		Assert.True (c.crashPanel.activeSelf && c.GameOverPanel.activeSelf && Sound (c.gameOver));
		Assert.False (c.radarpanel.activeSelf || Sound (c.musicBg) || PlayerControlers.dead);
		Assert.Equal (0, Time.timeScale);
	}

	[Theory]
	[InlineData (DeviceType.Desktop, "", "axis", 1, true)]
	[InlineData (DeviceType.Desktop, "", "wheel", 1, true)]
	[InlineData (DeviceType.Handheld, "wheel", "wheel", 1, true)]
	[InlineData (DeviceType.Handheld, "accel", "accel", 1, true)]
	[InlineData (DeviceType.Handheld, "", "wheel", 1, false)]
	[InlineData (DeviceType.Desktop, "", "axis", 0, false)]
	public void Steering_follows_the_device_and_the_choice (DeviceType device, string choose, string input, int playIt, bool turns)
	{
		SystemInfo.deviceType = device;
		PlayerPrefs.SetString ("choose", choose);
		var level = StartLevel ();
		// The on-screen wheel is hidden only when "accel" is chosen.
		Assert.Equal (choose != "accel", level.wheel.gameObject.activeSelf);
		PlayerPrefs.SetInt ("playIt", playIt);
		// Only the source named by the case is set to 1 and the others to 0, so a turn proves that
		// source was read.
		Input.axes ["Horizontal"] = input == "axis" ? 1 : 0;
		rotateSteer.wheelRow = input == "wheel" ? 1 : 0;
		Input.acceleration = new Vector3 (input == "accel" ? 1 : 0, 0, 0);
		Run (0.1f);
		Assert.Equal (turns, level.player.transform.rotation.y > 0);
	}

	[Fact]
	public void Pitch_waits_for_the_Now_trigger_and_thrust_pushes_each_step ()
	{
		var level = StartLevel ();
		var plane = level.player.transform;
		PlayerPrefs.SetInt ("playIt", 1);
		// Pitch is requested and thrust set to 1. Pitch stays at 0 until the plane enters the
		// "now" trigger, while thrust moves it about 2 units forward in z over 0.2 s.
		PlayerPrefs.SetInt ("up", 1);
		PlayerPrefs.SetFloat ("values", 1);
		var z = plane.position.z;
		Run (0.2f);
		Assert.Equal (0, plane.rotation.x);
		Assert.Equal (z + 2, plane.position.z, 0.01);
		level.player.gameObject.SendMessage ("OnTriggerEnter", level.now.GetComponent<Collider> ());
		Run (0.1f);
		Assert.True (plane.rotation.x < 0);
		// Raising "released" makes the next frame clear "values" to 0.
		PlayerPrefs.SetInt ("released", 1);
		Engine.Frame (Step);
		Assert.Equal (0, PlayerPrefs.GetFloat ("values"));
	}

	[Fact]
	public void Altitude_is_the_height_above_the_surface_below_else_the_world_height ()
	{
		var level = StartLevel ();
		// At the start the altitude equals the plane's y of 71.7. Raising the landing surface to
		// 40 gives 71.7 - 40 = 31.7, and moving the plane to -20, under it, gives back the raw y
		// of -20.
		Assert.Equal (71.7, level.player.Altitude, 0.001);
		level.landing.transform.position = new Vector3 (0, 40, 0);
		Engine.Frame (Step);
		Assert.Equal (31.7, level.player.Altitude, 0.001);
		level.player.transform.position = new Vector3 (0, -20, 0);
		Engine.Frame (Step);
		Assert.Equal (-20, level.player.Altitude);
	}

	[Fact]
	public void Take_off_plays_the_animation_and_sets_the_engine_sound_once ()
	{
		// Sound starts off and the take-off animation starts. Turning "snd" on afterwards still
		// leaves the engine silent, since the sound is set only once. off() clears "anima".
		var level = StartLevel (snd: 0);
		PlayerPrefs.SetInt ("anima", 1);
		Engine.Frame (Step);
		Assert.True (level.player.animation.IsPlaying ("airplane_animation"));
		Assert.False (Sound (level.player.engineSound));
		PlayerPrefs.SetInt ("snd", 1);
		Engine.Frame (Step);
		Assert.False (Sound (level.player.engineSound));
		level.player.off ();
		Assert.Equal (0, PlayerPrefs.GetInt ("anima"));
	}

	[Fact]
	public void Brakes_follow_the_landing_strip ()
	{
		var level = StartLevel ();
		var strip = level.landing.GetComponent<Collider> ();
		var plane = level.player.gameObject;
		// Enter shows the brakes, exit hides them and stay shows them again, each without a frame
		// in between.
		plane.SendMessage ("OnTriggerEnter", strip);
		Assert.True (level.player.breaks.activeSelf);
		plane.SendMessage ("OnTriggerExit", strip);
		Assert.False (level.player.breaks.activeSelf);
		plane.SendMessage ("OnTriggerStay", strip);
		Assert.True (level.player.breaks.activeSelf);
	}

	[Fact]
	public void The_screen_turns_by_horizontalOrientation ()
	{
		StartLevel ();
		Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
		// The plane is built inactive so horizontalOrientation is already false when activation
		// applies it, which turns the screen to Portrait.
		var plane = new GameObject ("Plane");
		plane.SetActive (false);
		plane.AddComponent<PlayerControlers> ().horizontalOrientation = false;
		plane.SetActive (true);
		Assert.Equal (ScreenOrientation.Portrait, Screen.orientation);
	}

	static void Touch (rotateSteer wheel, string message, object value, float x, float y)
	{
		UICamera.lastTouchPosition = new Vector2 (x, y);
		wheel.gameObject.SendMessage (message, value);
	}

	static void Drag (rotateSteer wheel, params (float x, float y)[] path)
	{
		foreach (var (x, y) in path) {
			Touch (wheel, "OnDrag", new Vector2 (), x, y);
		}
	}

	[Fact]
	public void The_wheel_turns_with_a_drag_and_springs_back ()
	{
		// The press and drag points lie around (150, 150). A quarter turn clockwise from top to
		// right gives wheelRow 0.18 and a z rotation of -90.
		var wheel = StartLevel ().wheel;
		Touch (wheel, "OnPress", true, 150, 250);
		Drag (wheel, (250, 150));
		Assert.Equal (0.18, rotateSteer.wheelRow, 0.0001);
		Assert.Equal (Quaternion.Euler (0, 0, -90), wheel.transform.rotation);
		// After the release, 0.2 s is enough for the wheel to spring back to zero.
		Touch (wheel, "OnPress", false, 250, 150);
		Run (0.2f);
		Assert.Equal (0, rotateSteer.wheelRow);
		Assert.Equal (Quaternion.identity, wheel.transform.rotation);
	}

	[Fact]
	public void The_wheel_clamps_ignores_its_centre_and_resets ()
	{
		var wheel = StartLevel ().wheel;
		Touch (wheel, "OnPress", true, 150, 250);
		// The path circles about (150, 150) well past the limit, and wheelRow clamps at 1.
		Drag (wheel, (250, 150), (160, 50), (50, 150), (140, 250), (250, 150), (160, 50));
		Assert.Equal (1, rotateSteer.wheelRow);
		// reset zeroes wheelRow at once, but the rotation only returns after a frame.
		wheel.reset ();
		Assert.Equal (0, rotateSteer.wheelRow);
		Engine.Frame (Step);
		Assert.Equal (Quaternion.identity, wheel.transform.rotation);
		Touch (wheel, "OnPress", true, 150, 250);
		// After a point 2 units from the centre, the drag out to (250, 150) leaves wheelRow at 0.
		Drag (wheel, (152, 150), (250, 150));
		Assert.Equal (0, rotateSteer.wheelRow);
	}
}
