// Stand-in for the Unity engine (not Unity), the host's side: scenes, frames, coroutines and prefab clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new ();
		public static readonly List<GameObject> objects = new ();
		public static string scene;
		public static int loads, frame;
		public static float frameTime = 0.02f;
		internal static readonly List<Object> doomed = new ();
		internal static string next;
		internal static bool loading;
		static readonly List<Routine> routines = new ();
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; }

		/// Restarts the clock; PlayerPrefs come from prefsFile, or with none live in memory only.
		public static void Reset (string prefsFile = null) {
			next = null;
			frame = loads = 0;
			PlayerPrefs.Open (prefsFile);
		}

		public static void Load (string name) {
			objects.Clear (); routines.Clear (); doomed.Clear ();
			scene = name; loads++;
			loading = true;
			scenes[name] ();
			loading = false;
			foreach (var g in objects.ToList ()) if (g.transform.parent == null) Wake (g);
		}

		/// Takes a laid-out object out of the scene as a prefab.
		public static GameObject Prefab (GameObject g) {
			objects.RemoveAll (o => Under (o.transform, g.transform));
			return g;
		}

		public static void Tap (float x, float y) {
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.up = true;
		}

		/// input (a click, as the event system sends it) comes after Start, before Update.
		public static void Frame (Action input = null) {
			foreach (var b in Live ()) if (!b.started) { b.started = true; Call (b, "Start"); }
			input?.Invoke ();
			// Each frame calls only Start and Update; FixedUpdate and LateUpdate never run here,
			// unlike Unity, which calls both every frame.
			foreach (var b in Live ()) if (b.started) Call (b, "Update");
			foreach (var r in routines.ToList ())
				if (routines.Contains (r) && frame > r.frame && Time.realtimeSinceStartup >= r.until && !doomed.Contains (r.owner.gameObject)) Step (r);
			// Only destroyed GameObjects are acted on: destroying a component does nothing here,
			// and OnDestroy is never called, unlike Unity, which removes the component and calls
			// OnDestroy.
			foreach (var g in doomed.OfType<GameObject> ()) {
				Halt (g);
				objects.RemoveAll (o => Under (o.transform, g.transform));
				g.transform.SetParent (null);
			}
			doomed.Clear ();
			frame++;
			Input.up = false;
			var load = next;
			next = null;
			if (load != null) Load (load);
		}

		static List<MonoBehaviour> Live () =>
			objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<MonoBehaviour> ()).Where (b => b.enabled && b.awoken).ToList ();

		internal static object Call (object target, string method) =>
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
				.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static void Awaken (MonoBehaviour b) {
			if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
			if (b.enabled) Call (b, "OnEnable");
		}

		internal static void Wake (GameObject g) {
			if (!g.activeInHierarchy) return;
			foreach (var b in g.GetComponents<MonoBehaviour> ()) Awaken (b);
			foreach (var t in g.transform.children.ToList ()) Wake (t.gameObject);
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r) {
			if (!r.body.MoveNext ()) routines.Remove (r);
			r.frame = frame;
			// Any yield other than WaitForSeconds resumes on the next frame, so WaitForEndOfFrame
			// waits a whole frame, unlike Unity, which resumes it at the end of the same frame.
			r.until = r.body.Current is WaitForSeconds w ? Time.realtimeSinceStartup + w.seconds : 0;
		}

		/// Stops the coroutines of g and everything under it.
		internal static void Halt (GameObject g) => routines.RemoveAll (r => Under (r.owner.transform, g.transform));

		static bool Under (Transform t, Transform root) => t != null && (t == root || Under (t.parent, root));

		internal static GameObject Clone (GameObject original, Transform parent, bool worldPositionStays, Action<Transform> place) {
			var map = new Dictionary<Object, Object> ();
			var g = Copy (original, map);
			foreach (var c in map.Values.OfType<Component> ().ToList ()) Remap (c, map);
			g.name += "(Clone)";
			g.transform.SetParent (parent, worldPositionStays);
			place?.Invoke (g.transform);
			if (!loading) Wake (g);
			return g;
		}

		static GameObject Copy (GameObject src, Dictionary<Object, Object> map) {
			var g = new GameObject (src.name) { tag = src.tag, activeSelf = src.activeSelf };
			map[src] = g;
			g.components.Clear ();
			foreach (var c in src.components) {
				var k = (Component)c.Copy ();
				k.gameObject = g;
				k.awoken = k.started = false;
				g.components.Add (k);
				map[c] = k;
			}
			g.transform = (Transform)map[src.transform];
			g.transform.parent = null;
			g.transform.children = new ();
			foreach (var t in src.transform.children) Copy (t.gameObject, map).transform.SetParent (g.transform, false);
			return g;
		}

		/// Points the clone's references and button listeners into the copied hierarchy; each clone gets its own material.
		static void Remap (Component c, Dictionary<Object, Object> map) {
			for (var t = c.GetType (); t != typeof (Object); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue (c);
					if (v is Object o && map.TryGetValue (o, out var n)) f.SetValue (c, n);
					else if (v is Material m) f.SetValue (c, m.Copy ());
					else if (v is Events.UnityEventBase e) f.SetValue (c, e.Remap (map));
				}
		}
	}
}
