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
