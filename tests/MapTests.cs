/*
 * Tests the map scene end to end. Each test starts from saved PlayerPrefs through Launch, then
 * drives taps and timed waits through Host. It then checks the saved prefs, the objects tagged
 * Level and Enemy, and which scene the Engine holds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MapTests {
	/// <summary>
	/// Joins the bossId of each Level-tagged object, in scene order, with spaces.
	/// </summary>
	static string Bosses () => string.Join (" ", GameObject.FindGameObjectsWithTag ("Level").Select (g => g.GetComponent<LevelController> ().bossId));

	[Fact]
	public void FirstLaunchOpensStopZeroOfBiomeZeroAndKeepsItsBosses () {
		Launch ();
		Assert.Equal ("Stop0 open white, Stop1 locked red, Stop2 locked red", Stops ());
		// An enemy's fifth name character is its boss digit, as in "Boss2(Clone)" giving '2', so
		// enemies must follow the stops' order and bossIds must stay one digit.
		Assert.Equal (Bosses (), string.Join (" ", GameObject.FindGameObjectsWithTag ("Enemy").Select (g => g.name[4])));
		Assert.Equal ("5", Get<Text> ("PowerText").text);
		var bosses = Bosses ();
		Engine.Load ("Main");
		// Loading Main again must keep the same bosses rather than pick new ones.
		Assert.Equal (bosses, Bosses ());
		Assert.True (Shown ("Biome0(Clone)"));
	}

	[Fact]
	public void TapOnTheOpenStopWalksThereSavesTheFightAndLoadsIt () {
		Launch ();
		Tap ("Stop0");
		Assert.True (Get<Animator> ("Player").bools["Walk"]);
		Host.Do ("wait 2.6");
		// After 2.6 seconds of walking, the saved WPosZ must be within 0.1 of 2.9.
		Assert.Equal (2.9f, PlayerPrefs.GetFloat ("WPosZ"), 0.1f);
		Assert.Equal (Get<LevelController> ("Stop0").bossId, PlayerPrefs.GetInt ("CurrBoss", -1));
		Assert.Contains ("Load", Get<Animator> ("MenuCanvas").triggers);
		Host.Do ("wait 0.6");
		Assert.Equal ("Main", Engine.scene);
		// The fight scene follows Main about 0.3 seconds later.
		Host.Do ("wait 0.3");
		Assert.Equal ("FightScene", Engine.scene);
	}

	[Fact]
	public void TapIgnoresLockedStopsGroundASecondTapNoPowerAndOpenSettings () {
		Launch ();
		Tap ("Stop1");
		// Screen point 5,5 stands for a tap on open ground.
		Host.Do ("tap 5 5");
		Host.Do ("click SettingsButton");
		Tap ("Stop0");
		Host.Do ("click CloseButton");
		Get<PlayerController> ("Player").power = 0;
		Tap ("Stop0");
		// A null bools means no tap so far set any animator bool.
		Assert.Null (Get<Animator> ("Player").bools);
		Get<PlayerController> ("Player").power = 1;
		Tap ("Stop0");
		// A tap with power left turns off Stop0's collider.
		Assert.False (Get<SphereCollider> ("Stop0").enabled);
	}

	[Fact]
	public void AfterAWinThePlayerStandsAtTheFightPlaceAndTheNextStopOpens () {
		Launch (("FL", 1), ("NL", 1), ("Order", 1), ("KillBoss", 1), ("WPosZ", 2.9f), ("bossId_1", 2));
		// KillBoss is read back as 0 once the win is handled.
		Assert.Equal ((2.9f, 0), (Get<Transform> ("Player").position.z, PlayerPrefs.GetInt ("KillBoss")));
		// After one win, Stop0 no longer carries the Level tag.
		Assert.Equal ("Stop1 open white, Stop2 locked red", Stops ());
		Assert.Equal ("Boss2(Clone) Boss0(Clone)", string.Join (" ", GameObject.FindGameObjectsWithTag ("Enemy").Select (g => g.name)));
	}

	[Fact]
	public void AfterALossThePlayerStandsAtTheSavedPlaceAndTheSameStopIsOpen () {
		// Without KillBoss, PosZ rather than WPosZ places the player.
		Launch (("FL", 1), ("NL", 1), ("PosZ", 1f), ("WPosZ", 2.9f));
		Assert.Equal (1f, Get<Transform> ("Player").position.z);
		Assert.StartsWith ("Stop0 open", Stops ());
	}

	[Fact]
	public void WithEveryStopPassedThePlayerHeadsForTheSunsetAndANewBiomeLoads () {
		Launch (("FL", 1), ("NL", 1), ("Order", 3), ("PosZ", 9f));
		Assert.True (Get<Animator> ("Player").bools["Walk"]);
		Host.Do ("wait 1");
		// Two loads means the first Main load plus one for the new biome.
		Assert.Equal (2, Engine.loads);
		Assert.Contains (PlayerPrefs.GetInt ("Biome"), new[] { 1, 2 });
		Assert.Equal (0f, Get<Transform> ("Player").position.z);
		Assert.StartsWith ("Stop0 open", Stops ());
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Enemy").Length);
	}

	[Fact]
	public void ReachingTheSunsetOnlyStopsThePlayer () {
		Launch ();
		Get<PlayerController> ("Player").GetSunset (new Vector3 (0, 0, 0.5f));
		Host.Do ("wait 2");
		Assert.False (Get<Animator> ("Player").bools["Walk"]);
		// One load and a WPosZ still unset (-1) show that no scene was loaded and nothing was
		// saved.
		Assert.Equal ((1, -1f), (Engine.loads, PlayerPrefs.GetFloat ("WPosZ", -1)));
	}

	[Fact]
	public void AfterTheLastBiomeComesBiomeZeroAndTheTestSwitchClearsProgress () {
		// Biome 2 wraps back to Biome0.
		Launch (("FL", 1), ("Biome", 2));
		Assert.True (Shown ("Biome0(Clone)"));
		Engine.Load ("Main");
		Get<GameController> ("GameController").test = true;
		Host.Do ("wait 0.02");
		Assert.Equal (0, PlayerPrefs.GetInt ("FL"));
	}
}
