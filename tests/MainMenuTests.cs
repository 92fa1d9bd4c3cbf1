/*
 * Starts from the main menu on fresh prefs and checks first-run seeding, loading into the right
 * scene, the store link and Escape handling.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest {
	[Fact]
	public void FirstRunSeedsProgressShowsTheSplashOnceAndPlaysBehindTheLoadingScreen() {
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		// Half a second in, the loading screen is up but the scene is still main; by 1.1 seconds
		// level 1's scene has loaded, which is why other tests wait 1.1 after a click.
		Run("click Menu/Play", "wait 0.5");
		Assert.Equal("Loading...", TextAt("LoadScreen/LoadingText"));
		Assert.Equal("main", Scene);
		Run("wait 0.6");
		Assert.Equal("1", Scene);
		Assert.Single(Regex.Matches(Printed, "splash ad on screen"));
	}

	[Theory]
	[InlineData(7, "2")]
	[InlineData(10, "5")]
	public void PlayLoadsTheSceneOfTheHighestUnlockedLevel(int level, string scene) {
		PlayerPrefs.SetInt("level", level);
		Run("click Menu/Play", "wait 1.1");
		Assert.Equal(scene, Scene);
		Assert.Equal(level, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void SelectLevelOpensTheLevelSelectScreenAndRateOpensTheStorePage() {
		Run("click Menu/Rate");
		Assert.Contains("Open URL: market://details?id=", Printed);
		Run("click Menu/SelectLevel", "wait 1.1");
		Assert.Equal("LevelSelect", Scene);
	}

	[Fact]
	public void EscapeClosesTheAdOnScreenThenQuits() {
		Run("press Escape");
		Assert.Contains("StartApp: ad closed", Printed);
		Assert.False(Engine.quit);
		Run("press Escape");
		Assert.True(Engine.quit);
	}
}
