using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FishWorldTests
{
	static int Count(List<string> output, string line)
	{
		return output.Count(l => l == line);
	}

	// Sense of Quantity (seed 1): a Grouping level whose first bubble holds the wrong count; MaxQ wrong drops bring the
	// next question (a home level), where the bus's fish go into the home with the bus's number: star and right sound.
	[Fact]
	public void SenseOfQuantityWrongBubblesThenBusIntoTheMatchingHome()
	{
		List<string> output = Play.Scene("FW_SOQ", "wait 2",
			"drag BubbleBody SeaBusDriver(Clone)", "wait 1", "drag BubbleBody SeaBusDriver(Clone)", "wait 1",
			"drag BubbleBody SeaBusDriver(Clone)", "wait 6");
		Assert.Equal(2, Count(output, "Game loaded "));
		Assert.True(output.Count(l => l.StartsWith("sound: all_wrong_")) >= 3);
		Assert.Contains("loadDataFromPlist() levelNo : 22", output);

		Play.Do("drag SeaBusDriver(Clone) number3(Clone)", "wait 2");

		Assert.Contains("sound: all_correct_1", output);
		Assert.Contains("sound: DoorClose", output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.DoesNotContain(output, l => l.Contains("Exception"));
	}

	// Counting up to 10 (seed 1: lunch-box mode, count 3 squids): a fish out of order is the harmless mistake; 1, 2, 3 into
	// the bowls completes the question with the star, and with the teacher's count at 1 the next game of the loop loads.
	[Fact]
	public void CountingUpto10LunchBoxCountsInOrderThenNextGame()
	{
		Play.Start("FW_CountingUpto10");
		PlayerPrefs.SetInt("TeacherTabFrequency_62", 1);
		List<string> output = Play.Do("wait 3", "drag Fish2 Bowl1", "wait 1");
		Assert.Equal("sound: alien_wrong_1", output.Last());

		Play.Do("drag Fish1 Bowl1", "wait 1", "tap Fish2", "wait 1", "tap Fish3", "wait 5");

		Assert.Equal(new[] { "sound: number_1", "sound: number_2", "sound: number_3" }, output.Where(l => l.StartsWith("sound: number_")).Skip(1));
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Contains("scene: LoadingScreen", output);
		Assert.DoesNotContain(output, l => l.Contains("Exception"));
	}

	// Homes mode: the third wrong home for one bus sends that bus away and brings the next (answers 3, 4, 3), with no crash.
	[Fact]
	public void SenseOfQuantityThirdWrongHomeReplacesTheBus()
	{
		Play.Scene("FW_SOQ", "wait 2", "drag BubbleBody SeaBusDriver(Clone)", "wait 1", "drag BubbleBody SeaBusDriver(Clone)",
			"wait 1", "drag BubbleBody SeaBusDriver(Clone)", "wait 6");
		int from = Host.Output.Count;

		List<string> output = Play.Do("drag SeaBusDriver(Clone) number4(Clone)", "wait 1", "drag SeaBusDriver(Clone) number4(Clone)",
			"wait 1", "drag SeaBusDriver(Clone) number4(Clone)", "wait 4");

		// (a wrong VO equal to the one just played is not replayed: the sound manager's queue takes it as done)
		Assert.Contains(output.Skip(from), l => l.StartsWith("sound: all_wrong_"));
		Assert.Equal(2, SOQ_SeaBus.TotalBussesAdded);
		Assert.Equal(1, SOQ_SeaBus.TotalBussesDestroyed);
		Assert.Single(Host.AllObjects(), o => o.name == "SeaBusDriver(Clone)");
		Assert.DoesNotContain(output, l => l.Contains("Exception"));
	}
}
