// Stand-in for the Unity engine (not Unity): UI components and events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEventBase {
		internal List<Delegate> calls = new ();
		internal UnityEventBase Remap (Dictionary<Object, Object> map) {
			var e = (UnityEventBase)MemberwiseClone ();
			e.calls = calls.Select (d => d.Target is Object o && map.TryGetValue (o, out var n) ? Delegate.CreateDelegate (d.GetType (), n, d.Method) : d).ToList ();
			return e;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener (UnityAction call) => calls.Add (call);
		public void Invoke () { foreach (UnityAction call in calls.ToList ()) call (); }
	}

	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener (UnityAction<T0> call) => calls.Add (call);
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> call in calls.ToList ()) call (arg0); }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Canvas : Behaviour { }
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}
	public class Image : Graphic {
		public float fillAmount = 1;
		public Sprite sprite;
	}
	public class Text : Graphic {
		public string text = "";
	}
	public class Button : Behaviour {
		public UnityEvent onClick = new ();
	}
	public class Slider : Behaviour {
		float current;
		public UnityEvent<float> onValueChanged = new ();
		public float value {
			get => current;
			// Any value is stored unclamped, unlike Unity, which clamps it to the slider's minimum
			// and maximum, 0 and 1 by default.
			set { if (current == value) return; current = value; onValueChanged.Invoke (value); }
		}
	}
}
