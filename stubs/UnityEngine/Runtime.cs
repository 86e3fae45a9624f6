// Stand-in for the Unity engine (not Unity): time, input, camera, raycasts, PlayerPrefs, scenes, components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// A fixed 0.02 s per frame here, unlike Unity, where deltaTime is the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime => Engine.frameTime;
		/// The game clock, advanced by the frames.
		public static float realtimeSinceStartup => (float)(Engine.frame * (double)Engine.frameTime);
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static Vector3 acceleration; // set by the host
		internal static bool up;
		public static bool GetMouseButtonUp (int button) => button == 0 && up;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Log (message);
	}

	/// Written to the host's file at each change.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new ();
		static string file;

		internal static void Open (string path) {
			file = path;
			values.Clear ();
			if (path != null && File.Exists (path))
				foreach (var p in File.ReadAllLines (path).Select (l => l.Split (' ')).Where (p => p.Length == 3))
					values[p[0]] = p[1] == "int" ? (object)int.Parse (p[2]) : float.Parse (p[2], CultureInfo.InvariantCulture);
		}

		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => values.TryGetValue (key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetFloat (string key, float value) => Set (key, value);
		public static void DeleteAll () { values.Clear (); Save (); }
		static void Set (string key, object value) { values[key] = value; Save (); }

		public static void Save () {
			if (file == null) return;
			Directory.CreateDirectory (Path.GetDirectoryName (file));
			File.WriteAllLines (file, values.OrderBy (p => p.Key)
				.Select (p => $"{p.Key} {(p.Value is int ? "int" : "float")} {Convert.ToString (p.Value, CultureInfo.InvariantCulture)}"));
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>
		/// The screen size is fixed at 800 by 600 here, while in Unity it follows the real display.
		/// </summary>
		public int pixelWidth = 800, pixelHeight = 600;
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
		float TanY => MathF.Tan (fieldOfView * MathF.PI / 360);
		float TanX => TanY * pixelWidth / pixelHeight;

		public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position, transform.rotation *
			new Vector3 ((2 * position.x / pixelWidth - 1) * TanX, (2 * position.y / pixelHeight - 1) * TanY, 1));

		public Vector3 WorldToScreenPoint (Vector3 position) {
			var v = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 ((v.x / v.z / TanX + 1) * pixelWidth / 2, (v.y / v.z / TanY + 1) * pixelHeight / 2, v.z);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = Vector3.Of (System.Numerics.Vector3.Normalize (direction.V));
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Collider : Behaviour { }
	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public static class Physics {
		/// <summary>
		/// Only enabled SphereColliders can be hit; every other collider type is ignored, unlike
		/// Unity's Raycast.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = default;
			float nearest = float.MaxValue;
			foreach (var c in Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<SphereCollider> ()).Where (c => c.enabled)) {
				var o = ray.origin - c.transform.position;
				float b = Vector3.Dot (o, ray.direction), d = b * b - Vector3.Dot (o, o) + c.radius * c.radius;
				if (d < 0) continue;
				float t = -b - MathF.Sqrt (d);
				if (t >= 0 && t < nearest) { nearest = t; hitInfo.collider = c; }
			}
			return hitInfo.collider != null;
		}
	}

	public class Texture : Object { }
	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}
	public class Renderer : Component {
		public Material material = new ();
	}

	public class Animator : Behaviour {
		public List<string> triggers;
		public Dictionary<string, bool> bools;
		/// <summary>
		/// Triggers are only recorded and are never consumed, unlike Unity, where a transition that
		/// uses a trigger resets it.
		/// </summary>
		public void SetTrigger (string name) { triggers ??= new (); if (!triggers.Contains (name)) triggers.Add (name); }
		public void SetBool (string name, bool value) => (bools ??= new ())[name] = value;
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1;
		public int plays;
		public AudioClip lastShot;
		public void Play () => plays++;
		public void PlayOneShot (AudioClip clip) { plays++; lastShot = clip; }
	}

	/// Alive for duration seconds after it is laid out.
	public class ParticleSystem : Component {
		public float duration = 1;
		readonly float start = Time.realtimeSinceStartup;
		public bool IsAlive (bool withChildren = true) => Time.realtimeSinceStartup < start + duration ||
			withChildren && transform.children.Any (t => t.gameObject.GetComponent<ParticleSystem> ()?.IsAlive (true) == true);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// Takes effect at the end of the frame.
		public static void LoadScene (string sceneName) => Engine.next = sceneName;
	}
}
