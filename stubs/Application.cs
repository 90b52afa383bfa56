// Stand-in for the Unity engine's services (not the engine): time, scene loads, preferences,
// screen, input, GUI and resources, holding the values that the host sets. Only the members
// that the game's scripts and the example call.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static int levelCount;
		/// <summary>
		/// The last address given to OpenURL.
		/// </summary>
		public static string openedURL;

		/// <summary>
		/// Empties the scene but for the objects kept with DontDestroyOnLoad, which are told
		/// OnLevelWasLoaded. The host then builds the named scene.
		/// </summary>
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Engine.scene.RemoveAll (o => !o.kept);
			foreach (var kept in Engine.scene.ToArray ()) {
				kept.SendMessage ("OnLevelWasLoaded", 0);
			}
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			LoadLevel (name);
			return new AsyncOperation ();
		}

		public static void OpenURL (string url)
		{
			openedURL = url;
		}
	}

	/// <summary>
	/// Kept in memory. A key read as another type than it was stored gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key) { return values.GetValueOrDefault (key) is int value ? value : 0; }
		public static float GetFloat (string key) { return values.GetValueOrDefault (key) is float value ? value : 0; }
		public static string GetString (string key) { return values.GetValueOrDefault (key) as string ?? ""; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static void SetString (string key, string value) { values [key] = value; }
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		LandscapeLeft
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width, height, sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Desktop
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 acceleration;
		public static bool anyKey;

		public static float GetAxis (string axisName)
		{
			return axes.GetValueOrDefault (axisName);
		}
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads the size of the PNG of that name in the Resources folder beside the program;
		/// null when there is none.
		/// </summary>
		public static Object Load (string path, Type systemTypeInstance)
		{
			var file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists (file)) {
				return null;
			}
			var png = File.ReadAllBytes (file);
			return new Texture2D { width = BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (16)), height = BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (20)) };
		}
	}

	/// <summary>
	/// Nothing is drawn.
	/// </summary>
	public static class GUI
	{
		public static int depth;
		public static Color color = new Color (1, 1, 1, 1);

		public static void DrawTexture (Rect position, Texture2D image)
		{
		}
	}

	/// <summary>
	/// Nothing is drawn.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size)
		{
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("Warning: " + message);
		}
	}
}
