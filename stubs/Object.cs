// Stand-in for the Unity engine (not the engine): its objects, the scene, the frame loop and
// coroutines, with only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj)
		{
			if (obj is GameObject gameObject) {
				Engine.scene.Remove (gameObject);
			} else if (obj is Component component) {
				component.gameObject.components.Remove (component);
			}
		}

		/// <summary>
		/// A component keeps its whole object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.GetComponent<Animation> (); } }

		public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		// No parents here, so local and world positions are the same.
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Run (this, null, routine);
		}

		public void StartCoroutine (string methodName)
		{
			Engine.Run (this, methodName, (IEnumerator)Engine.Call (this, methodName));
		}

		public void StopCoroutine (string methodName)
		{
			foreach (var routine in Engine.routines.Where (r => r.owner == this && r.name == methodName)) {
				routine.stopped = true;
			}
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal bool kept;
		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// The new object is in the scene at once.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		/// <summary>
		/// As in the engine, a behaviour added to an inactive object wakes when the object is
		/// first activated, so its fields can be set before Awake.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value) {
				components.ForEach (Engine.Awake);
			}
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (activeSelf) {
				Engine.Awake (component);
			}
			return component;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each behaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (behaviour, methodName, value);
			}
		}
	}

	/// <summary>
	/// The host's side of the stand-in: the scene, the frame loop and the coroutines.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float resumeAt;
			public bool stopped;
		}

		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		// Kept in double, as the engine does, so that long runs don't drift.
		static double clock;

		/// <summary>
		/// Starts the engine afresh: an empty scene, time 0, timeScale 1, no PlayerPrefs and no input.
		/// </summary>
		public static void Restart ()
		{
			scene.Clear ();
			routines.Clear ();
			PlayerPrefs.values.Clear ();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			clock = 0;
			AudioListener.volume = 1;
			Application.loadedLevelName = Application.openedURL = null;
			Input.axes.Clear ();
			Input.acceleration = new Vector3 ();
			Input.anyKey = false;
			SystemInfo.deviceType = DeviceType.Desktop;
		}

		/// <summary>
		/// One frame of step seconds: FixedUpdate (unless time is stopped), Update, coroutines, then OnGUI.
		/// </summary>
		public static void Frame (float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time = (float)(clock += Time.deltaTime);
			if (Time.timeScale > 0) {
				Each ("FixedUpdate");
			}
			Each ("Update");
			foreach (var routine in routines.ToList ()) {
				if (!Alive (routine.owner)) {
					routines.Remove (routine);
				} else if (Time.time >= routine.resumeAt) {
					Step (routine);
				}
			}
			Each ("OnGUI");
		}

		static bool Alive (MonoBehaviour behaviour)
		{
			return scene.Contains (behaviour.gameObject) && behaviour.gameObject.components.Contains (behaviour);
		}

		static void Each (string methodName)
		{
			var behaviours = scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var behaviour in behaviours) {
				if (!Alive (behaviour) || !behaviour.enabled || !behaviour.gameObject.activeSelf) {
					continue;
				}
				if (!behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
				Call (behaviour, methodName);
			}
		}

		internal static void Awake (Component component)
		{
			if (component is MonoBehaviour behaviour && !behaviour.awake) {
				behaviour.awake = true;
				Call (behaviour, "Awake");
			}
		}

		internal static object Call (object target, string methodName, params object[] args)
		{
			var method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
		}

		internal static void Run (MonoBehaviour owner, string name, IEnumerator body)
		{
			var routine = new Routine { owner = owner, name = name, body = body };
			routines.Add (routine);
			Step (routine);
		}

		/// <summary>
		/// Runs a coroutine to its next yield. WaitForSeconds waits in scaled time; anything else
		/// resumes on the next frame.
		/// </summary>
		static void Step (Routine routine)
		{
			if (routine.stopped || !routine.body.MoveNext () || routine.stopped) {
				routines.Remove (routine);
			} else {
				routine.resumeAt = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			}
		}
	}
}
