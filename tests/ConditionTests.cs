/*
 * Drives the NodeCanvas condition tasks as a graph would, through CheckCondition, which applies
 * invert, and SendEvent: Probability's pass rate and summary, DebugCondition under invert, and how
 * CheckEventValue reacts to matching and other events.
 */
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Conditions;
using Xunit;

public class ConditionTests {
	[Fact]
	public void ProbabilityPassesAboutHalfTheChecksWithTheDefaultsAndEveryCheckAtMaxValue() {
		var chance = new Probability();
		int passed = 0;
		for (int i = 0; i < 1000; i++)
			if (chance.CheckCondition())
				passed++;
		// At 50% the count has mean 500 and spread about 16, so 400 to 600 leaves over six spreads
		// each side.
		Assert.InRange(passed, 400, 600);
		Assert.Equal("50%", chance.summary);
		chance.probability = 2;
		chance.maxValue = 2;
		for (int i = 0; i < 100; i++)
			Assert.True(chance.CheckCondition());
	}

	[Fact]
	public void DebugConditionIsFalseAndTrueWhenInverted() {
		var debug = new DebugCondition();
		Assert.False(debug.CheckCondition());
		debug.invert = true;
		Assert.True(debug.CheckCondition());
	}

	[Fact]
	public void CheckEventValueIsTrueForOneCheckAfterAnEventOfThatNameWithAnEqualValue() {
		var check = new CheckEventValue<int> { eventName = "Hit", value = 3 };
		check.SendEvent(new EventData("Hit", 3));
		Assert.True(check.CheckCondition());
		// The match is used up by the first check.
		Assert.False(check.CheckCondition());
	}

	[Fact]
	public void CheckEventValueIgnoresOtherNamesAndValues() {
		var check = new CheckEventValue<int> { eventName = "Hit", value = 3 };
		check.SendEvent(new EventData("Miss", 3));
		check.SendEvent(new EventData("Hit", 4));
		Assert.False(check.CheckCondition());
	}
}
