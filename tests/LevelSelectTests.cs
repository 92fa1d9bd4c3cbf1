/*
 * Drives the level-select screen through menu clicks after seeding saved progress, then reads
 * which level buttons exist to check paging, locks, continuing and leaving. Pages hold ten levels,
 * and the first page shown is the one holding the highest unlocked level, capped at 91 to 100 once
 * level 100 is won.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest {
	static void Open(int level, int currentLevel) {
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		Run("click Menu/SelectLevel", "wait 1.1");
	}

	/// <summary>
	/// Level buttons are named by their number, so finding which of 1 to 100 exist gives the page
	/// on screen.
	/// </summary>
	static int[] ShownPage => Enumerable.Range(1, 100).Where(i => GameObject.Find("Levels/Panel/" + i)).ToArray();

	[Fact]
	public void ShowsTheUnlockedLevelsOnTheirPageAndPlaysTheOneClicked() {
		Open(23, 1);
		Assert.Equal("Level 23", TextAt("CurrentLevel"));
		Assert.Equal(Enumerable.Range(21, 10), ShownPage);
		Assert.NotNull(GameObject.Find("Levels/Panel/24/Lock"));
		Assert.Null(GameObject.Find("Levels/Panel/23/Lock"));
		Run("click Levels/Panel/24", "wait 1.1");
		Assert.Equal("LevelSelect", Scene);
		Run("click Levels/Panel/22", "wait 1.1");
		Assert.Equal("2", Scene);
		Assert.Equal(22, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void PrevAndNextPageByTenFromThePageShown() {
		// With level 40 unlocked the page opens on 31 to 40, so Next gives 41 to 50 and three
		// Prevs step back through 31 and 21 to 11.
		Open(40, 3);
		Run("click Levels/Next");
		Assert.Equal(Enumerable.Range(41, 10), ShownPage);
		Run("click Levels/Prev", "click Levels/Prev", "click Levels/Prev");
		Assert.Equal(Enumerable.Range(11, 10), ShownPage);
	}

	[Fact]
	public void ContinuePlaysTheHighestUnlockedLevelAsTheCurrentOne() {
		Open(7, 3);
		Run("click Continue", "wait 1.1");
		Assert.Equal("2", Scene);
		Assert.Equal(7, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal("Level 7", TextAt("CurrentLevel"));
	}

	[Fact]
	public void OpensOnTheLastPageOnceLevel100IsWonAndBackGoesToTheMenu() {
		Open(101, 100);
		Assert.DoesNotContain("Exception", Printed);
		Assert.Equal(Enumerable.Range(91, 10), ShownPage);
		Run("click Back", "wait 1.1");
		Assert.Equal("main", Scene);
	}
}
