/*
 * Plays the fight as a player would, through the host's text commands, and checks prefs, component
 * fields and which objects are shown. Each test starts a run with the prefs it passes to Launch,
 * taps the first stop, and steps one frame at a time until FightScene has loaded. Waits, clicks
 * and tilts then move the frame clock forward. Several tests call ToFight more than once, and the
 * camera device list is static, so a test that changes it restores it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class FightTests {
	/// <summary>
	/// The boss is the one active object tagged Enemy, a clone of a database prefab.
	/// </summary>
	static EnemyController Boss () => GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyController> ();
	/// <summary>
	/// Destroyed buttons leave Engine.objects only at the end of a frame, so the count reflects the
	/// last completed frame.
	/// </summary>
	static int Buttons () => Engine.objects.Count (g => g.name == "FightButton(Clone)");
	/// <summary>
	/// The second value is null when the AR renderer's material has no webcam texture.
	/// </summary>
	static (bool, bool?) Backdrop () => (Get<Canvas> ("BackCanvas").enabled, (Get<Renderer> ("CameraAR").material.mainTexture as WebCamTexture)?.isPlaying);

	static void ToFight (params (string, object)[] prefs) {
		Launch (prefs);
		Tap ("Stop0");
		while (Engine.scene != "FightScene") Host.Do ("wait 0.02");
		// Two more frames let the new scene's Start and first Update calls run before the test
		// checks anything.
		Host.Do ("wait 0.04");
	}

	[Fact]
	public void AFightSpendsPowerAndAClickHurtsTheBoss () {
		ToFight ();
		Assert.Equal (4, PlayerPrefs.GetInt ("Power"));
		Assert.Equal ($"Boss{PlayerPrefs.GetInt ("CurrBoss")}(Clone)", Boss ().gameObject.name);
		Assert.Equal (100, Boss ().MaxHP);
		Host.Do ("click FightButton(Clone)");
		Assert.Equal (80, Boss ().CurrHP);
		// With 100 max HP, one 20-damage click leaves 80, so the fill is 80 / 100 = 0.8.
		Assert.Equal (0.8f, Get<Image> ("HealthBar").fillAmount);
		Assert.Contains (Get<AudioSource> ("MainCanvas").lastShot.name, new[] { "Hit0", "Hit1" });
		Assert.Equal (0, Buttons ());
	}

	[Fact]
	public void AMissedButtonTurnsWhiteThenCostsALifeAndTheThirdLoses () {
		ToFight ();
		Host.Do ("wait 1");
		Assert.Equal (Color.white, Get<Image> ("FightButton(Clone)").color);
		Host.Do ("wait 1.4");
		Assert.Equal ("Miss", Get<AudioSource> ("MainCanvas").lastShot.name);
		Assert.Equal (2, Get<FightController> ("MainCanvas").currhp);
		Assert.Contains ("Blood", Get<Animator> ("MainCanvas").triggers);
		Assert.Contains ("Attack", Boss ().GetComponent<Animator> ().triggers);
		Host.Do ("wait 2.6");
		Assert.False (Shown ("ResultLayer"));
		Host.Do ("wait 0.5");
		// 2.6 s after the miss the result is still hidden, and 0.5 s later it shows the loss.
		Assert.Equal (("You LOSE!", true, 0), (Get<Text> ("ResultText").text, Shown ("ResultLayer"), PlayerPrefs.GetInt ("Order")));
	}

	[Fact]
	public void LevelCRaisesBossHpSpeedAndSpawnRate () {
		ToFight (("LevelC", 10));
		Assert.Equal (150, Boss ().MaxHP);
		Assert.Equal (2.5f, Get<FightButtonController> ("FightButton(Clone)").speed, 0.001f);
		Host.Do ("wait 1.2");
		Assert.Equal (2, Buttons ());
		ToFight (("LevelC", 50));
		Host.Do ("wait 0.2");
		Assert.Equal (1, Buttons ());
	}

	[Fact]
	public void TheKillSavesTheWinAndContinueWorksAfterTwoSeconds () {
		ToFight ();
		while (Boss ().CurrHP > 0) Host.Do (Buttons () > 0 ? "click FightButton(Clone)" : "wait 0.1");
		Assert.Contains ("DeathTrigger", Boss ().GetComponent<Animator> ().triggers);
		Assert.Equal ((1, 1, 1), (PlayerPrefs.GetInt ("KillBoss"), PlayerPrefs.GetInt ("Order"), PlayerPrefs.GetInt ("LevelC")));
		Assert.Equal ((false, true), (Shown ("FightLayer"), Shown ("ResultLayer")));
		// This click comes before the two seconds have passed, so the scene stays; after 1.9 s
		// more it is still FightScene, and 0.1 s later the click goes through.
		Host.Do ("click ContinueButton");
		Host.Do ("wait 1.9");
		Assert.Equal ("FightScene", Engine.scene);
		Assert.Equal (0, Buttons ());
		Host.Do ("wait 0.1");
		Host.Do ("click ContinueButton");
		Assert.Equal ("Main", Engine.scene);
	}

	[Fact]
	public void TheFightStartsOnTheCameraOnlyWithARSavedAndACamera () {
		ToFight (("AR", 1));
		Assert.Equal ((false, true), Backdrop ());
		Host.Do ("click ARButton");
		Assert.Equal ((true, false), Backdrop ());
		Host.Do ("click ARButton");
		Assert.Equal ((false, true), Backdrop ());
		ToFight ();
		Assert.Equal ((true, null), Backdrop ());
		// No camera device: a saved AR setting must still leave the backdrop on; the single device
		// is put back afterwards because the list is shared by all tests.
		WebCamTexture.devices = new WebCamDevice[0];
		ToFight (("AR", 1));
		WebCamTexture.devices = new WebCamDevice[1];
		Assert.Equal ((true, null), Backdrop ());
	}

	[Fact]
	public void TiltEasesTheCameraPitch () {
		ToFight ();
		Host.Do ("tilt 0.5");
		// Rotations are compared as two-decimal text, because Quaternion has no equality here and
		// the eased result matches the target only after rounding.
		var target = Quaternion.Euler (new Vector3 (-90, 0, 0)).ToString ();
		Assert.NotEqual (target, Get<Transform> ("Main Camera").rotation.ToString ());
		Host.Do ("wait 1");
		Assert.Equal (target, Get<Transform> ("Main Camera").rotation.ToString ());
	}

	[Fact]
	public void TheEffectHidesWhenItAndItsChildSystemHaveFinished () {
		ToFight ();
		Host.Do ("wait 1.5");
		Assert.True (Shown ("Effect"));
		// At 2.5 s the Sparks child's 2 s have run out too, so the Effect is no longer shown.
		Host.Do ("wait 1");
		Assert.False (Shown ("Effect"));
	}
}
