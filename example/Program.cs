// The start: plays the host's part. It lays out "Main", runs the frames and turns typed commands into
// taps, clicks and slides; `show` prints what the scene shows. No game rule here.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public static readonly string PrefsFile = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "unity3d", "game", "prefs");

	public static void Main () {
		Scenes.Register ();
		Engine.Reset (PrefsFile);
		Engine.Load ("Main");
		Console.WriteLine ("Scene loaded: Main");
		Frames (1);
		for (string line; (line = Console.ReadLine ()?.Trim ()) != null && line != "quit";)
			if (line.Length > 0) Do (line);
	}

	/// Runs one typed command.
	public static void Do (string line) {
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
		case "show": Show (); break;
		case "prefs": if (File.Exists (PrefsFile)) Console.WriteLine (File.ReadAllText (PrefsFile).TrimEnd ()); break;
		case "wait": Frames ((int)MathF.Round (F (w[1]) / Engine.frameTime)); break;
		case "tap": Engine.Tap (F (w[1]), F (w[2])); Frames (1); break;
		case "tilt": Input.acceleration = new Vector3 (0, 0, F (w[1])); Frames (1); break;
		case "click":
			var button = Find<Button> (w[1]).FirstOrDefault (b => b.enabled);
			if (button == null) Console.WriteLine ("No active, enabled button " + w[1]);
			else { button.onClick.Invoke (); Frames (1); }
			break;
		case "slide":
			var slider = Find<Slider> (w[1]).FirstOrDefault ();
			if (slider == null) Console.WriteLine ("No active slider " + w[1]);
			else { slider.value = F (w[2]); Frames (1); }
			break;
		default: Console.WriteLine ("Commands: show, tap X Y, click NAME, slide NAME VALUE, tilt Z, wait SECONDS, prefs, quit"); break;
		}
	}

	static float F (string s) => float.Parse (s, System.Globalization.CultureInfo.InvariantCulture);

	static System.Collections.Generic.IEnumerable<T> Find<T> (string name) =>
		Engine.objects.Where (g => g.name == name && g.activeInHierarchy).Select (g => g.GetComponent<T> ()).Where (c => c != null);

	static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			int loads = Engine.loads;
			Engine.Frame ();
			if (Engine.loads != loads) Console.WriteLine ("Scene loaded: " + Engine.scene);
		}
	}

	static void Show () {
		Console.WriteLine ($"Scene {Engine.scene}, {Time.realtimeSinceStartup:F2} s");
		foreach (var g in Engine.objects.Where (g => g.activeInHierarchy))
			Console.WriteLine ($"{g.name}: " + string.Join ("; ", g.GetComponents<Component> ().Select (Describe).Where (s => s != null)));
	}

	static string Describe (Component c) => c switch {
		RectTransform r => "at " + r.anchoredPosition,
		Transform t => "at " + t.position + (t.rotation.ToString () == Quaternion.identity.ToString () ? "" : " rotation " + t.rotation),
		Text t => $"text \"{t.text}\"",
		Image i => $"image fill {i.fillAmount:F2} {i.color}" + (i.sprite == null ? "" : " sprite " + i.sprite.name),
		Button b => b.enabled ? "button" : "button (disabled)",
		Canvas v => v.enabled ? "canvas on" : "canvas off",
		Slider s => "slider " + s.value,
		Animator a => "animator" + (a.triggers == null ? "" : " triggers " + string.Join (",", a.triggers))
			+ (a.bools == null ? "" : " " + string.Join (",", a.bools.Select (p => p.Key + "=" + p.Value))),
		AudioSource s => $"audio volume {s.volume} plays {s.plays}" + (s.lastShot == null ? "" : " last " + s.lastShot.name),
		Renderer r => "material " + r.material.color + (r.material.mainTexture is WebCamTexture w ? (w.isPlaying ? " camera playing" : " camera stopped") : ""),
		SphereCollider k when k.enabled => $"tap {Camera.main.WorldToScreenPoint (k.transform.position).x:F0} {Camera.main.WorldToScreenPoint (k.transform.position).y:F0}",
		ParticleSystem p => p.IsAlive (true) ? "particles alive" : "particles done",
		MonoBehaviour m when m.GetType ().Assembly != typeof (GameObject).Assembly => m.GetType ().Name + " {" + string.Join (", ",
			m.GetType ().GetFields (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly).Select (f => f.Name + "=" + Value (f.GetValue (m)))) + "}",
		_ => null
	};

	static string Value (object v) => v switch {
		null => "none",
		Component k => k.gameObject.name,
		UnityEngine.Object o => o.name,
		System.Collections.IEnumerable e and not string => "[" + string.Join (" ", e.Cast<object> ().Select (Value)) + "]",
		_ => v.ToString ()
	};
}
