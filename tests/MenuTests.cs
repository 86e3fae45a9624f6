/*
 * Tests the menu canvas: the settings layer, the AR switch, the saved volume, the rewarded ad and
 * power regaining over time on the map.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests {
	[Fact]
	public void SettingsOpenAndCloseTheARSwitchFlipsAndTheVolumeIsKept () {
		Launch ();
		Host.Do ("click SettingsButton");
		Assert.True (Shown ("SettingsLayer"));
		Assert.False (Shown ("SettingsButton"));
		Host.Do ("click ARButton");
		// The first click saves AR as 1 and shows the "AR off" sprite.
		Assert.Equal ((1, "AR off"), (PlayerPrefs.GetInt ("AR"), Get<Image> ("ARButton").sprite.name));
		Host.Do ("click ARButton");
		Assert.Equal ((0, "AR on"), (PlayerPrefs.GetInt ("AR"), Get<Image> ("ARButton").sprite.name));
		Host.Do ("slide VolumeSlider 0.3");
		Assert.Equal ((0.3f, 0.3f), (PlayerPrefs.GetFloat ("Volume"), Get<AudioSource> ("Player").volume));
		Host.Do ("click CloseButton");
		Assert.True (Shown ("SettingsButton"));
		// Four plays match the four clicks, so the slide plays no sound.
		Assert.Equal (4, Get<AudioSource> ("MenuCanvas").plays);
		Engine.Load ("Main");
		Host.Do ("wait 0.02");
		// After a reload, the slider and the menu audio both take the saved 0.3.
		Assert.Equal ((0.3f, 0.3f), (Get<Slider> ("VolumeSlider").value, Get<AudioSource> ("MenuCanvas").volume));
	}

	[Fact]
	public void TheRewardedAdAddsOnePowerOnlyBelowFive () {
		Launch ();
		var player = Get<PlayerController> ("Player");
		Host.Do ("click RewardButton");
		// At the starting power of 5, the click plays nothing.
		Assert.Equal (0, Get<AudioSource> ("MenuCanvas").plays);
		PlayerPrefs.SetInt ("Power", 4);
		player.power = 4;
		Host.Do ("click RewardButton");
		Assert.Equal ((5, 5, "5"), (PlayerPrefs.GetInt ("Power"), player.power, Get<Text> ("PowerText").text));
	}

	[Fact]
	public void OnTheMapPowerComesOnceEach120Seconds () {
		Launch (("Power", 3));
		Host.Do ("wait 119.9");
		Assert.Equal (3, PlayerPrefs.GetInt ("Power"));
		Host.Do ("wait 2");
		Assert.Equal (4, PlayerPrefs.GetInt ("Power"));
		Host.Do ("wait 118.2");
		// Worked timing: power is still 3 at 119.9 s and 4 at 121.9 s. It reaches 5 only at 240.1
		// s.
		Assert.Equal (5, PlayerPrefs.GetInt ("Power"));
	}
}
