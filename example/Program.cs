// The start, doing the host's part: it lays out "Main", runs the frames and turns typed commands into taps,
// clicks and slides; `show` prints what the scene shows.
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Engine.Reset opens this file for PlayerPrefs, so every prefs change is written here, and the
	/// prefs command prints its lines.
	/// </summary>
	public static readonly string PrefsFile = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "unity3d", "game", "prefs");

	public static void Main () {
		Scenes.Register ();
		// Reset comes before Load so that the saved prefs are read before Load wakes the scene's
		// scripts and their Awake methods can ask for them.
		Engine.Reset (PrefsFile);
		Engine.Load ("Main");
		Console.WriteLine ("Scene loaded: Main");
		// One frame runs at once so that every script's Start has happened before the first typed
		// command.
		Frames (1);
		// The loop stops at the end of input (ReadLine gives null) or at "quit"; lines are
		// trimmed, and empty ones are skipped.
		for (string line; (line = Console.ReadLine ()?.Trim ()) != null && line != "quit";)
			if (line.Length > 0) Do (line);
	}

	public static void Do (string line) {
		// The line is trimmed and non-empty, so w[0] always exists; a command typed without its
		// numbers throws when w[1] or w[2] is read.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
		case "show": Show (); break;
		case "prefs": if (File.Exists (PrefsFile)) Console.Write (File.ReadAllText (PrefsFile)); break;
		// Seconds become whole frames: with frameTime 0.02, "wait 1" runs 50 frames and "wait 0.5"
		// runs 25, while a wait under 0.01 s rounds to 0 frames and runs nothing.
		case "wait": Frames ((int)MathF.Round (F (w[1]) / Engine.frameTime)); break;
		// Engine.Frame clears Input.up at the end of the frame, so the tap is seen by the Update
		// calls of exactly one frame.
		case "tap": Engine.Tap (F (w[1]), F (w[2])); Frames (1); break;
		case "tilt": Input.acceleration = new Vector3 (0, 0, F (w[1])); Frames (1); break;
		case "click":
			// Only enabled buttons count, so a click on a disabled button prints the message and
			// runs no frame.
			var button = Find<Button> (w[1]).FirstOrDefault (b => b.enabled);
			if (button == null) Console.WriteLine ("No enabled button " + w[1]);
			else Frames (1, button.onClick.Invoke);
			break;
		case "slide":
			var slider = Find<Slider> (w[1]).FirstOrDefault ();
			if (slider == null) Console.WriteLine ("No slider " + w[1]);
			else Frames (1, () => slider.value = F (w[2]));
			break;
		default: Console.WriteLine ("Unknown command; see README.md"); break;
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same whatever the machine's locale; text that is not
	/// a number throws FormatException.
	/// </summary>
	static float F (string s) => float.Parse (s, System.Globalization.CultureInfo.InvariantCulture);

	static IEnumerable<T> Find<T> (string name) =>
		Engine.objects.Where (g => g.name == name && g.activeInHierarchy).Select (g => g.GetComponent<T> ()).Where (c => c != null);

	/// <summary>
	/// Input goes only to the first frame; a load is detected by a change in Engine.loads, because
	/// a requested scene loads at the end of Frame.
	/// </summary>
	static void Frames (int count, Action input = null) {
		for (int i = 0; i < count; i++) {
			int loads = Engine.loads;
			Engine.Frame (i == 0 ? input : null);
			if (Engine.loads != loads) Console.WriteLine ("Scene loaded: " + Engine.scene);
		}
	}

	static void Show () {
		Console.WriteLine ($"Scene {Engine.scene}, {Time.realtimeSinceStartup:F2} s");
		foreach (var g in Engine.objects.Where (g => g.activeInHierarchy))
			Console.WriteLine (g.name + ": " + string.Join ("; ", g.GetComponents<Component> ().Select (Describe).Where (s => s != null)));
	}

	/// <summary>
	/// Order matters: RectTransform must come before Transform, which it derives from. A
	/// SphereCollider prints the screen point that the tap command needs to hit it, and the game's
	/// own scripts print the fields they declare themselves. Other components give null, which Show
	/// drops.
	/// </summary>
	static string Describe (Component c) => c switch {
		RectTransform r => $"in {r.parent?.gameObject.name} at {r.anchoredPosition}",
		Transform t => $"at {t.position} rotation {t.rotation}",
		Text t => $"text \"{t.text}\"",
		Image i => $"image fill {i.fillAmount:F2} {i.color} sprite {Value (i.sprite)}",
		Button b => "button" + (b.enabled ? "" : " (disabled)"),
		Canvas v => "canvas " + (v.enabled ? "on" : "off"),
		Slider s => "slider " + s.value,
		Animator a => $"animator triggers {Value (a.triggers)} bools {Value (a.bools)}",
		AudioSource s => $"audio volume {s.volume} plays {s.plays} last {Value (s.lastShot)}",
		Renderer r => "material " + r.material.color + (r.material.mainTexture is WebCamTexture w ? " camera playing " + w.isPlaying : ""),
		SphereCollider k when k.enabled && Camera.main.WorldToScreenPoint (k.transform.position) is var p => $"tap {p.x:F0} {p.y:F0}",
		ParticleSystem p => "particles alive " + p.IsAlive (true),
		MonoBehaviour m when m.GetType ().Assembly != typeof (GameObject).Assembly => m.GetType ().Name + " {" + string.Join (", ",
			m.GetType ().GetFields ().Where (f => f.DeclaringType == m.GetType ()).Select (f => f.Name + "=" + Value (f.GetValue (m)))) + "}",
		_ => null
	};

	/// <summary>
	/// Components and other engine objects print as their object's name; any collection except a
	/// string prints its items in brackets, each through Value again.
	/// </summary>
	static string Value (object v) => v switch {
		null => "none",
		Component k => k.gameObject.name,
		UnityEngine.Object o => o.name,
		System.Collections.IEnumerable e and not string => "[" + string.Join (" ", e.Cast<object> ().Select (Value)) + "]",
		_ => v.ToString ()
	};
}
