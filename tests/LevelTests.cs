/*
 * Plays single levels from the menu and checks the in-level rules: quest targets and spawns at
 * level start, kills, rings and power-ups, the clock, winning and unlocking, scene wrapping,
 * pausing and the health drain. Tests often set GameManager's static counters or health directly,
 * then feed input and waits through the command runner and read HUD text, saved prefs, the scene
 * name or the printed log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
	/// <summary>
	/// Counts live engine objects carrying component T, which tells enemies, rings and power-ups
	/// apart.
	/// </summary>
	static int Count<T>() => Engine.objects.Count(o => o.GetComponent<T>() != null);

	[Fact]
	public void LevelStartSetsTargetsSpawnsOnTheNavMeshColoursTheSkyAndShowsAnAd() {
		PlayLevel(12);
		Assert.Equal("Kill 12 Enemies", TextAt("Kill/Text"));
		Assert.Equal("Collect 4 Rings", TextAt("Collect/Text"));
		Assert.Equal("Level 12", TextAt("CurrentLevel"));
		// Level 12 starts with 15 enemies, 10 rings and 3 power-ups, even though its targets are
		// 12 kills and 4 rings.
		Assert.Equal((15, 10, 3), (Count<EnemyManager>(), Count<CollectablesManager>(), Count<PowerUpManager>()));
		Assert.All(Engine.objects.Where(o => o.name.StartsWith("Enemy")), o => Assert.True(o.transform.position.y == 0 && Math.Abs(o.transform.position.x) <= 40 && Math.Abs(o.transform.position.z) <= 40));
		Assert.Equal(RenderSettings.fogColor, GameObject.Find("Player/Camera").GetComponent<Camera>().backgroundColor);
		Assert.True(RenderSettings.fog);
		Assert.Contains("StartApp: ad on screen", Printed);
	}

	[Fact]
	public void SpawnPointsLieInsideOneNavMeshTriangle() {
		PlayLevel(1);
		// Replaces the nav mesh with two unit triangles, one at the origin and one at (10, 0, 10),
		// so every spawn must land inside one of them.
		UnityEngine.AI.NavMesh.Bake(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(10, 0, 10), new Vector3(11, 0, 10), new Vector3(10, 0, 11) }, new[] { 0, 1, 2, 3, 4, 5 });
		var before = Engine.objects.ToList();
		GameObject.Find("GameManager").GetComponent<GameManager>().Spawn(30, 0, 0);
		Assert.All(Engine.objects.Except(before).Where(o => o.GetComponent<EnemyManager>() != null), o => {
			// Points with x under 5 belong to the origin triangle; each must have x and z at least
			// the corner and x plus z at most twice the corner plus 1, with 1e-4 of slack.
			float corner = o.transform.position.x < 5 ? 0 : 10;
			Assert.True(o.transform.position.x >= corner - 1e-4f && o.transform.position.z >= corner - 1e-4f && o.transform.position.x + o.transform.position.z <= 2 * corner + 1 + 1e-4f);
		});
	}

	[Theory]
	[InlineData(3, "Collect 2 Rings")]
	[InlineData(45, "Collect 7 Rings")]
	[InlineData(46, "Collect 8 Rings")]
	[InlineData(100, "Collect 10 Rings")]
	public void RingTargetsStepUpWithTheLevel(int level, string quest) {
		PlayLevel(level);
		Assert.Equal(quest, TextAt("Collect/Text"));
	}

	[Fact]
	public void AnAttackKillsAnEnemyOnceRefillsHealthSpawnsOneAndBlastsLater() {
		PlayLevel(2);
		GameManager.health = 40;
		// The second touch on the same enemy must not count again, so kills stays at 1 of the
		// level's 2.
		Run("press E", "wait 0.02", "touch Player/Weapon1 Enemy1", "touch Player/Weapon1 Enemy1");
		Assert.Equal(1, GameManager.kills);
		Assert.Equal("1/2", TextAt("killbg/current"));
		Assert.True(GameManager.health > 99.9f);
		Assert.Equal(16, Count<EnemyManager>());
		Run("wait 3");
		Assert.True(Shown("HexagonBlastRed(Clone)"));
		Run("wait 1.1");
		Assert.False(Shown("HexagonBlastRed(Clone)"));
	}

	[Fact]
	public void ARingCountsOncePlaysItsSoundHidesItsModelAndGoesASecondLater() {
		PlayLevel(2);
		Run("touch Player Collectable1", "touch Player Collectable1");
		Assert.Equal(1, GameManager.rings);
		Assert.Equal("1/2", TextAt("collectbg/current"));
		Assert.Contains("Sound: Collectable1", Printed);
		Assert.False(Shown("Collectable1/Model"));
		Run("wait 1");
		Assert.False(Shown("Collectable1"));
	}

	[Fact]
	public void APowerUpAddsFiveHealthAndSpawnsAnother() {
		PlayLevel(1);
		GameManager.health = 50;
		Run("touch Player PowerUp2");
		Assert.InRange(GameManager.health, 54.9f, 55f);
		Run("wait 1");
		Assert.Equal(3, Count<PowerUpManager>());
		Assert.False(Shown("PowerUp2"));
	}

	[Fact]
	public void TheClockCarriesSecondsIntoMinutes() {
		PlayLevel(1);
		// 59.9 plus 0.2 seconds passes 60, so the clock shows one minute and zero seconds, with no
		// zero padding.
		GameManager.time = 59.9f;
		Run("wait 0.2");
		Assert.Equal("1:0", TextAt("OnPlay/Time"));
	}

	[Fact]
	public void MeetingBothTargetsWinsUnlocksTheNextLevelAndStopsTimeThenNextLevelPlaysIt() {
		PlayLevel(1);
		Run("press E", "wait 0.02", "touch Player/Weapon1 Enemy1");
		// One kill alone must not win; the met kill quest hides its counter but keeps its label.
		Assert.False(Shown("Popups/Win"));
		Assert.True(Shown("Quests/Kill/Text") && !Shown("Quests/Kill/killbg"));
		Run("touch Player Collectable1");
		Assert.True(Shown("Popups/Win"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Run("touch Player Collectable2");
		// A second ring after winning leaves the unlocked level at 2, so unlocking happens once.
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Run("wait 2");
		Assert.Equal(0, Time.timeScale);
		Run("click Win/NextLevel");
		Assert.Equal("2", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NextLevelWrapsFromScene5ToScene1OnlyWhenTheNextLevelIsUnlocked() {
		// Level 5 plays scene 5; NextLevel does nothing until level 6 is unlocked, then loads
		// scene 1 and records 6 as current.
		PlayLevel(5);
		UIManager ui = GameObject.Find("GUI").GetComponent<UIManager>();
		ui.NextLevel();
		Run("wait 0.02");
		Assert.Equal("5", Scene);
		PlayerPrefs.SetInt("level", 6);
		ui.NextLevel();
		Run("wait 0.02");
		Assert.Equal("1", Scene);
		Assert.Equal(6, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheBannerRestartReloadsAndLevelMenuOpensLevelSelect() {
		PlayLevel(3);
		Run("click OnPlay/Pause");
		Assert.True(Shown("Popups/Pause") && !Shown("GUI/OnPlay"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("StartApp: banner shown", Printed);
		Run("click Pause/Resume");
		Assert.True(!Shown("Popups/Pause") && Shown("GUI/OnPlay"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("StartApp: banner hidden", Printed);
		Run("click OnPlay/Pause", "click Pause/Restart", "wait 1.1");
		// Scene 3 is logged once by PlayLevel and once by Restart, so two occurrences show a
		// reload.
		Assert.Equal(2, Printed.Split("Scene: 3").Length - 1);
		Run("click OnPlay/Pause", "click Pause/LevelMenu", "wait 1.1");
		Assert.Equal("LevelSelect", Scene);
	}

	[Fact]
	public void HealthDrainsHalfAPointASecondAndBelowZeroTheGameIsOver() {
		PlayLevel(1);
		float before = GameManager.health;
		Run("wait 2");
		Assert.InRange(before - GameManager.health, 0.99f, 1.01f);
		Assert.Equal(GameManager.health, GameObject.Find("PlayerBar/Slider").GetComponent<UnityEngine.UI.Slider>().value);
		// 0.015 minus one 0.02-second step at 0.5 per second leaves 0.005, not yet below zero, so
		// only the second step ends the game.
		GameManager.health = 0.015f;
		Run("wait 0.02");
		Assert.False(Shown("Popups/GameOver"));
		Run("wait 0.02");
		Assert.True(Shown("Popups/GameOver"));
	}
}
