using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MapTests {
	static int[] Bosses () => Enumerable.Range (0, 3).Select (i => Get<LevelController> ("Stop" + i).bossId).ToArray ();

	[Fact]
	public void FirstLaunchOpensStopZeroOfBiomeZeroAndKeepsItsBosses () {
		Launch ();
		Assert.True (Shown ("Biome0(Clone)"));
		Assert.True (Get<LevelController> ("Stop0").canGo);
		Assert.Equal (Color.white, Get<Renderer> ("Stop0").material.color);
		Assert.False (Get<LevelController> ("Stop2").canGo);
		Assert.Equal (Color.red, Get<Renderer> ("Stop2").material.color);
		Assert.Equal (Bosses ().Select (i => $"Boss{i}(Clone)"), GameObject.FindGameObjectsWithTag ("Enemy").Select (g => g.name));
		Assert.Equal ("5", Get<Text> ("PowerText").text);
		var bosses = Bosses ();
		Engine.Load ("Main");
		Assert.Equal (bosses, Bosses ());
		Assert.True (Shown ("Biome0(Clone)"));
	}
}

public class WalkTests {
	[Fact]
	public void TapOnTheOpenStopWalksThereSavesTheFightAndLoadsIt () {
		Launch ();
		Tap ("Stop0");
		Assert.True (Get<Animator> ("Player").bools["Walk"]);
		Host.Do ("wait 2.6");
		Assert.Equal (2.9f, PlayerPrefs.GetFloat ("WPosZ"), 0.1f);
		Assert.Equal (Get<LevelController> ("Stop0").bossId, PlayerPrefs.GetInt ("CurrBoss", -1));
		Assert.Contains ("Load", Get<Animator> ("MenuCanvas").triggers);
		Host.Do ("wait 0.6");
		Assert.Equal ("Main", Engine.scene);
		Host.Do ("wait 0.3");
		Assert.Equal ("FightScene", Engine.scene);
	}

	[Fact]
	public void TapIgnoresLockedStopsGroundASecondTapNoPowerAndOpenSettings () {
		Launch ();
		Host.Do ("wait 1");
		Tap ("Stop1");
		Host.Do ("tap 5 5");
		Host.Do ("click SettingsButton");
		Tap ("Stop0");
		Host.Do ("click CloseButton");
		Get<PlayerController> ("Player").power = 0;
		Tap ("Stop0");
		Assert.Null (Get<Animator> ("Player").bools);
		Assert.True (Get<SphereCollider> ("Stop0").enabled);
		Get<PlayerController> ("Player").power = 1;
		Tap ("Stop0");
		Assert.False (Get<SphereCollider> ("Stop0").enabled);
	}
}

public class ReturnTests {
	[Fact]
	public void AfterAWinThePlayerStandsAtTheFightPlaceAndTheNextStopOpens () {
		Launch (("FL", 1), ("NL", 1), ("Order", 1), ("KillBoss", 1), ("WPosZ", 2.9f), ("bossId_1", 2), ("bossId_2", 0));
		Assert.Equal (2.9f, Get<Transform> ("Player").position.z);
		Assert.Equal (0, PlayerPrefs.GetInt ("KillBoss"));
		Assert.False (Shown ("Stop0"));
		Assert.True (Get<LevelController> ("Stop1").canGo);
		Assert.Equal (Color.white, Get<Renderer> ("Stop1").material.color);
		Assert.Equal (Color.red, Get<Renderer> ("Stop2").material.color);
		Assert.Equal (new[] { "Boss2(Clone)", "Boss0(Clone)" }, GameObject.FindGameObjectsWithTag ("Enemy").Select (g => g.name));
	}

	[Fact]
	public void AfterALossThePlayerStandsAtTheSavedPlaceAndTheSameStopIsOpen () {
		Launch (("FL", 1), ("NL", 1), ("PosZ", 1f), ("WPosZ", 2.9f));
		Assert.Equal (1f, Get<Transform> ("Player").position.z);
		Assert.True (Get<LevelController> ("Stop0").canGo);
	}

	[Fact]
	public void WithEveryStopPassedThePlayerHeadsForTheSunsetAndANewBiomeLoads () {
		Launch (("FL", 1), ("NL", 1), ("Order", 3), ("PosZ", 9f));
		Assert.True (Get<Animator> ("Player").bools["Walk"]);
		Host.Do ("wait 1");
		Assert.Equal (2, Engine.loads);
		Assert.Contains (PlayerPrefs.GetInt ("Biome"), new[] { 1, 2 });
		Assert.Equal (0f, Get<Transform> ("Player").position.z);
		Assert.True (Get<LevelController> ("Stop0").canGo);
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Enemy").Length);
	}

	[Fact]
	public void ReachingTheSunsetOnlyStopsThePlayer () {
		Launch ();
		Get<PlayerController> ("Player").GetSunset (new Vector3 (0, 0, 0.5f));
		Host.Do ("wait 2");
		Assert.False (Get<Animator> ("Player").bools["Walk"]);
		Assert.Equal (1, Engine.loads);
		Assert.Equal (-1, PlayerPrefs.GetFloat ("WPosZ", -1));
	}

	[Fact]
	public void AfterTheLastBiomeComesBiomeZero () {
		Launch (("FL", 1), ("Biome", 2));
		Assert.True (Shown ("Biome0(Clone)"));
	}

	[Fact]
	public void TheTestSwitchClearsSavedProgress () {
		Launch (("Order", 2));
		Engine.Load ("Main");
		Get<GameController> ("GameController").test = true;
		Host.Do ("wait 0.02");
		Assert.Equal (0, PlayerPrefs.GetInt ("Order"));
		Assert.Equal (0, PlayerPrefs.GetInt ("FL"));
	}
}
