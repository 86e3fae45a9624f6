// Stand-in for the Unity engine (not Unity): objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal Object Copy () => (Object)MemberwiseClone ();

		/// Takes effect at the end of the frame, as in Unity.
		public static void Destroy (Object obj) => Engine.doomed.Add (obj);

		/// <summary>
		/// Only a GameObject can be cloned: a component gives Clone null, unlike Unity, which
		/// clones the component's object and returns the copied component.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object => Engine.Clone (original as GameObject, null, true, null) as T;
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object =>
			Engine.Clone (original as GameObject, null, true, t => { t.position = position; t.rotation = rotation; }) as T;
		public static T Instantiate<T> (T original, Transform parent, bool worldPositionStays) where T : Object =>
			Engine.Clone (original as GameObject, parent, worldPositionStays, null) as T;
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform { get; internal set; }
		internal readonly List<Component> components = new ();

		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = (Transform)AddComponent (components.Contains (typeof (RectTransform)) ? typeof (RectTransform) : typeof (Transform));
			Engine.objects.Add (this);
			foreach (var t in components) if (t != typeof (RectTransform)) AddComponent (t);
		}

		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string tag) =>
			Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		/// <summary>
		/// Inactive children are searched too, unlike Unity's GetComponentInChildren, which by
		/// default skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T> () =>
			GetComponent<T> () ?? transform.children.Select (t => t.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (!Engine.loading && c is MonoBehaviour b && activeInHierarchy) Engine.Awaken (b);
			return c;
		}

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			// Deactivating stops the object's coroutines but calls no OnDisable, unlike Unity.
			if (!value) Engine.Halt (this);
			else if (!Engine.loading) Engine.Wake (this);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public bool CompareTag (string tag) => gameObject.tag == tag;
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it calls neither OnEnable nor OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)Engine.Call (this, methodName));
		public static void print (object message) => Debug.Log (message);
	}

	/// A parent carries its children's positions; rotations are kept per object.
	public class Transform : Component {
		public Transform parent { get; internal set; }
		internal List<Transform> children = new ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent (Transform parent, bool worldPositionStays = true) {
			var at = position;
			this.parent?.children.Remove (this);
			this.parent = parent;
			parent?.children.Add (this);
			if (worldPositionStays) position = at;
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) { }
	}

	public class WaitForFixedUpdate { }
	public class WaitForEndOfFrame { }
	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
}
