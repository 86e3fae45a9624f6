// Lays out the scenes through the example's own layout and drives them with the example's commands.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {
	/// A start with these PlayerPrefs saved, and its first frame.
	public static void Launch (params (string key, object value)[] prefs) {
		Scenes.Register ();
		Engine.Reset ();
		foreach (var (key, value) in prefs)
			if (value is float f) PlayerPrefs.SetFloat (key, f); else PlayerPrefs.SetInt (key, (int)value);
		Engine.Load ("Main");
		Host.Do ("wait 0.02");
	}

	public static T Get<T> (string name) => Engine.objects.First (g => g.name == name).GetComponent<T> ();
	public static bool Shown (string name) => Engine.objects.Any (g => g.name == name && g.activeInHierarchy);

	public static string Stops () => string.Join (", ", GameObject.FindGameObjectsWithTag ("Level").Select (g => g.name
		+ (g.GetComponent<LevelController> ().canGo ? " open " : " locked ") + (g.GetComponent<Renderer> ().material.color.g > 0 ? "white" : "red")));

	public static void Tap (string name) {
		var p = Camera.main.WorldToScreenPoint (Get<Transform> (name).position);
		Host.Do ($"tap {p.x} {p.y}");
	}
}
