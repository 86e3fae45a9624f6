// The layout of the game's two scenes as the editor would hold them, with blank placeholders for art.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Engine.Load looks up a builder here by scene name and runs it.
	/// </summary>
	public static void Register () {
		Engine.scenes["Main"] = MainScene;
		Engine.scenes["FightScene"] = FightScene;
	}

	/// <summary>
	/// SetParent keeps the local position, so x, y and z are set relative to the parent afterwards.
	/// During Engine.Load no script wakes while being added; Load wakes the root objects after the
	/// builder returns, in the order they were made.
	/// </summary>
	static GameObject Make (string name, Transform parent, string tag, float x, float y, float z, params Type[] parts) {
		var g = new GameObject (name, parts) { tag = tag };
		g.transform.SetParent (parent, false);
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>
	/// Putting RectTransform first makes the GameObject constructor use it as the object's
	/// transform; UI objects sit at their parent's origin, untagged.
	/// </summary>
	static GameObject Ui (string name, GameObject parent, params Type[] parts) =>
		Make (name, parent.transform, "Untagged", 0, 0, 0, parts.Prepend (typeof (RectTransform)).ToArray ());

	static Button Press (string name, GameObject parent, UnityAction call) {
		var b = Ui (name, parent, typeof (Button)).GetComponent<Button> ();
		b.onClick.AddListener (call);
		return b;
	}

	/// <summary>
	/// Each Boss prefab is made, tagged Enemy, and taken out of the scene at once by Engine.Prefab,
	/// so a boss appears only as a clone; the database object itself stays in the scene under its
	/// own tag.
	/// </summary>
	static void Database () {
		Make ("BossDatabase", null, "BossDatabase", 0, 0, 0, typeof (BossDatabase)).GetComponent<BossDatabase> ().bosses =
			Enumerable.Range (0, 3).Select (i => Engine.Prefab (Make ("Boss" + i, null, "Enemy", 0, 0, 0, typeof (Animator)))).ToArray ();
	}

	static void MainScene () {
		// The camera at (0, 8, -4) is pitched down 50 degrees towards the stops; Describe uses it
		// to print tap points and ScreenPointToRay to aim taps.
		Make ("Main Camera", null, "MainCamera", 0, 8, -4, typeof (Camera)).transform.rotation = Quaternion.Euler (new Vector3 (50, 0, 0));
		Database ();
		var biomes = new GameObject[3];
		// Each biome is built and then taken out as a prefab, so its stops are not in the scene
		// and can be hit by a tap only after a clone of the biome is made.
		for (int b = 0; b < biomes.Length; b++) {
			var biome = Make ("Biome" + b, null, "Untagged", 0, 0, 0);
			Make ("Sunset", biome.transform, "Sunset", 0, 0, 12);
			for (int i = 0; i < 3; i++) {
				// The stops lie at z 3, 6 and 9, and the middle one is moved to x 2; the 0.8
				// collider radius is what Physics.Raycast tests taps against.
				var stop = Make ("Stop" + i, biome.transform, "Level", i == 1 ? 2 : 0, 0, 3 + 3 * i, typeof (LevelController), typeof (SphereCollider), typeof (Renderer));
				var level = stop.GetComponent<LevelController> ();
				level.OrderId = level.levelId = i;
				// BossSpawn is a child one unit beyond its stop, so it moves with the stop.
				level.BossSpawn = Make ("BossSpawn", stop.transform, "Untagged", 0, 0, 1).transform;
				stop.GetComponent<SphereCollider> ().radius = 0.8f;
			}
			biomes[b] = Engine.Prefab (biome);
		}
		// Laid out before GameController, so that its Awake still sees the old "NL".
		var player = Make ("Player", null, "Player", 0, 0, 0, typeof (PlayerController), typeof (Animator), typeof (AudioSource), typeof (AudioSettings))
			.GetComponent<PlayerController> ();
		var game = Make ("GameController", null, "Untagged", 0, 0, 0, typeof (GameController)).GetComponent<GameController> ();
		player.gcontroller = game;
		game.player = player;
		game.bioms = biomes;

		var canvas = Make ("MenuCanvas", null, "Untagged", 0, 0, 0, typeof (Canvas), typeof (Animator), typeof (AudioSource), typeof (AudioSettings), typeof (MenuController));
		game.canvasAnim = canvas.GetComponent<Animator> ();
		var menu = canvas.GetComponent<MenuController> ();
		menu.gcontroller = game;
		menu.pcontroller = player;
		menu.powerText = Ui ("PowerText", canvas, typeof (Text)).GetComponent<Text> ();
		Press ("RewardButton", canvas, menu.Reward);
		menu.settingsbtn = Press ("SettingsButton", canvas, menu.OpenSettings).gameObject;
		// The settings layer starts inactive, so Engine.Load does not wake it and its buttons and
		// slider are not found by the host until it is shown.
		var settings = menu.settingslayer = Ui ("SettingsLayer", canvas);
		settings.SetActive (false);
		Press ("CloseButton", settings, menu.CloseSettings);
		// The AR button's Image is the one MenuController gets as arbtntext, and the two named
		// sprites are what show prints as its sprite.
		menu.arbtntext = Press ("ARButton", settings, menu.OnChangeAR).gameObject.AddComponent<Image> ();
		menu.onArImage = new Sprite { name = "AR on" };
		menu.offArImage = new Sprite { name = "AR off" };
		menu.volumeSlider = Ui ("VolumeSlider", settings, typeof (Slider)).GetComponent<Slider> ();
		// The value is set before the listener is added, so laying out the scene calls
		// UpdateAudioSettings zero times.
		menu.volumeSlider.value = 1;
		menu.volumeSlider.onValueChanged.AddListener (v => menu.UpdateAudioSettings ());
		menu.audioSrs = new[] { canvas.GetComponent<AudioSource> (), player.GetComponent<AudioSource> () };
	}

	static void FightScene () {
		// This scene's camera carries a CameraController and sits lower, at (0, 1, -4), with no
		// rotation.
		var camera = Make ("Main Camera", null, "MainCamera", 0, 1, -4, typeof (Camera), typeof (CameraController));
		var backdrop = Make ("BackCanvas", null, "Untagged", 0, 0, 0, typeof (Canvas)).GetComponent<Canvas> ();
		// CameraAR is a child of the camera, 10 units in front of it, and its Renderer's material
		// is what the tests read for the webcam texture.
		var ar = Make ("CameraAR", camera.transform, "Untagged", 0, 0, 10, typeof (Renderer), typeof (CameraAR)).GetComponent<CameraAR> ();
		ar.backCanvas = backdrop;
		Database ();

		var canvas = Make ("MainCanvas", null, "MainCanvas", 0, 0, 0, typeof (Canvas), typeof (Animator), typeof (AudioSource), typeof (AudioSettings), typeof (CanvasController), typeof (FightController));
		var ui = canvas.GetComponent<CanvasController> ();
		var fight = canvas.GetComponent<FightController> ();
		// Both fields hold the same CameraAR component.
		ui.arcamera = ui.cameraar = ar;
		ui.fightLayer = Ui ("FightLayer", canvas);
		ui.enemyhpbar = Ui ("HealthBar", ui.fightLayer, typeof (Image)).GetComponent<Image> ();
		Press ("ARButton", ui.fightLayer, ui.OnAr);
		// Four empty lanes under FightLayer are handed to FightController as an array.
		fight.lines = Enumerable.Range (0, 4).Select (i => Ui ("Lane" + i, ui.fightLayer).transform).ToArray ();
		// The result layer starts hidden with "You WIN!" as its default text; the continue button
		// starts disabled, so the host skips it until it is enabled again.
		ui.winLayer = Ui ("ResultLayer", canvas);
		ui.winLayer.SetActive (false);
		ui.loseText = Ui ("ResultText", ui.winLayer, typeof (Text)).GetComponent<Text> ();
		ui.loseText.text = "You WIN!";
		ui.continuebtn = Press ("ContinueButton", ui.winLayer, ui.OnEndFight);
		ui.continuebtn.enabled = false;

		// The fight button is built at the top level and made a prefab; its click listener targets
		// the prefab's own FightButtonController, which Engine's Remap points at the copy inside
		// each clone.
		var button = Make ("FightButton", null, "Untagged", 0, 0, 0, typeof (RectTransform), typeof (Image), typeof (Button), typeof (FightButtonController));
		button.GetComponent<Image> ().color = new Color (1, 0.5f, 0);
		var falling = button.GetComponent<FightButtonController> ();
		falling.damage = 20;
		button.GetComponent<Button> ().onClick.AddListener (falling.GetDamage);
		fight.btnprefab = Engine.Prefab (button);
		fight.bossPlace = Make ("BossPlace", null, "Untagged", 0, 0, 5).transform;
		fight.clips = new[] { "Hit0", "Hit1", "Miss" }.Select (n => new AudioClip { name = n }).ToArray ();

		// Effect's ParticleSystem keeps the default 1 s, but its Sparks child lasts 2 s, so the
		// Effect still counts as alive with children until 2 s after the layout.
		var effect = Make ("Effect", null, "Untagged", 0, 1, 3, typeof (ParticleSystem), typeof (AutoDestory));
		Make ("Sparks", effect.transform, "Untagged", 0, 0, 0, typeof (ParticleSystem)).GetComponent<ParticleSystem> ().duration = 2;
	}
}
