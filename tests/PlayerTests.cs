/*
 * Checks the player controller by setting input axes and pressing keys, then reading the player's
 * transform, animator state and the logged sounds and effects. Count tallies log lines matching a
 * pattern, so each expected count is a total since the test began.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest {
	static Transform Player => GameObject.Find("Player").transform;

	static bool InState(string state) => GameObject.Find("Player").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

	int Count(string line) => Regex.Matches(Printed, line).Count;

	[Fact]
	public void AxesMoveAndTurnJumpJumpsAndRunningPlaysFootsteps() {
		PlayLevel(1);
		Run("axis Vertical 1", "wait 1");
		// One second at full forward input should cover about 10 units along z.
		Assert.InRange(Player.position.z, 9.5f, 10.5f);
		Assert.True(InState("Run"));
		Assert.Equal(1, Count("Sound: STEPS1"));
		Run("axis Vertical 0", "axis Horizontal 1", "wait 0.9");
		Assert.InRange(Player.forward.x, 0.99f, 1f);
		Run("press Jump");
		Assert.True(InState("Jump"));
	}

	[Fact]
	public void AttacksPlayTheirEffectAndSoundAndWaitOutTheirCooldowns() {
		PlayLevel(1);
		Run("press E", "wait 0.3", "press E");
		Assert.Equal(1, Count("Effect: Effect_1"));
		Assert.Equal(1, Count("Sound: attack"));
		// E at 0 fires, at 0.3 is ignored and at 0.5 fires, so its cooldown lies between 0.3 and
		// 0.5 seconds; Y's likewise lies between 2.5 and 3.
		Run("wait 0.2", "press E");
		Assert.Equal(2, Count("Effect: Effect_1"));
		Run("press Y", "wait 2.5", "press Y");
		Assert.Equal(1, Count("Effect: Effect_4"));
		Run("wait 0.5", "press Y");
		Assert.Equal(2, Count("Effect: Effect_4"));
	}

	[Fact]
	public void AWeaponKillsOnlyInItsOwnAttackState() {
		PlayLevel(3);
		// E is Weapon1's attack and T Weapon2's; a weapon touching an enemy with no attack
		// playing, or during the other weapon's attack, kills nothing.
		Run("touch Player/Weapon1 Enemy1", "press E", "wait 0.02", "touch Player/Weapon2 Enemy1");
		Assert.Equal(0, GameManager.kills);
		Run("wait 0.5", "press T", "wait 0.02", "touch Player/Weapon1 Enemy1");
		Assert.Equal(0, GameManager.kills);
		Run("touch Player/Weapon2 Enemy1");
		Assert.Equal(1, GameManager.kills);
	}

	[Fact]
	public void ThePlayerStandsStillDuringAttack1() {
		PlayLevel(1);
		Run("press E", "axis Vertical 1", "wait 0.4");
		Assert.True(InState("Attack_1"));
		Assert.InRange(Player.position.z, 0f, 0.25f);
	}

	[Fact]
	public void FallingBelowMinus5EmptiesHealth() {
		PlayLevel(1);
		Player.position = new Vector3(0, -6, 0);
		Run("wait 0.04");
		Assert.True(Shown("Popups/GameOver"));
	}

	[Fact]
	public void TheCameraLooksAtThePlayerAndClosesInToItsDistance() {
		PlayLevel(1);
		Run("wait 3");
		Transform camera = GameObject.Find("Player/Camera").transform;
		Vector3 target = Player.position + new Vector3(0, 1, 0);
		// After three seconds the camera sits just inside 5 units of a point 1 above the player
		// and faces it: stepping 5 along its forward lands within 0.3.
		Assert.InRange(Vector3.Distance(camera.position, target), 4.8f, 5f);
		Assert.InRange(Vector3.Distance(camera.position + camera.forward * 5, target), 0f, 0.3f);
	}
}
