// Stand-in for the Unity engine's components and physics (not the engine): no rendering, no
// sound and no real physics, only the members that the game's scripts and the example call.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;

		/// <summary>
		/// The enabled camera tagged "MainCamera" on an active object.
		/// </summary>
		public static Camera main {
			get { return Engine.scene.Where (o => o.activeSelf && o.tag == "MainCamera").Select (o => o.camera).FirstOrDefault (c => c != null && c.enabled); }
		}

		/// <summary>
		/// World units are pixels here.
		/// </summary>
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			return position;
		}
	}

	public class AudioSource : Behaviour
	{
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class GUILayer : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		string playing;

		public void Play (string animation)
		{
			playing = animation;
		}

		public bool IsPlaying (string name)
		{
			return playing == name;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;

		/// <summary>
		/// The force, turned by the body's rotation, moves the body once per physics step that
		/// adds it, unless the body is kinematic.
		/// </summary>
		public void AddRelativeForce (float x, float y, float z)
		{
			if (!isKinematic) {
				transform.position += transform.rotation * new Vector3 (x, y, z);
			}
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// Raycast takes every ray as downward, so the direction is not kept.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// Downward rays only: each active object with a Collider below the ray's origin is a
		/// flat surface at its height, and the nearest one is hit.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			var heights = Engine.scene.Where (o => o.activeSelf && o.GetComponent<Collider> () != null && o.transform.position.y <= ray.origin.y)
				.Select (o => o.transform.position.y).ToList ();
			hitInfo = new RaycastHit { distance = heights.Count == 0 ? 0 : ray.origin.y - heights.Max () };
			return heights.Count > 0;
		}
	}
}
