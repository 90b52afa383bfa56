using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh, with the game's static flags as at launch.
/// </summary>
public abstract class GameTest
{
	protected const float Step = 0.02f;

	protected GameTest ()
	{
		Engine.Restart ();
		Screen.width = 1280;
		Screen.height = 720;
		Screen.orientation = ScreenOrientation.Unknown;
		menupage1.levelClicked = 0;
		LevelGen.comp = false;
		PlayerControlers.dead = false;
	}

	protected static void Run (float seconds)
	{
		for (int frame = Mathf.RoundToInt (seconds / Step); frame > 0; frame--) {
			Engine.Frame (Step);
		}
	}

	/// <summary>
	/// Builds the level scene and runs its first frame.
	/// </summary>
	protected static Level StartLevel (int snd = 1)
	{
		PlayerPrefs.SetInt ("snd", snd);
		var level = Scenes.Level ();
		Engine.Frame (Step);
		return level;
	}

	protected static bool Sound (GameObject source)
	{
		return source.GetComponent<AudioSource> ().enabled;
	}
}
