using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BeeWorldTests
{
	// Shape Sort By Size (seed 1: level 0, pillars 3, 2, 1 from the left): dragging 3 onto 2's slot leaves it in a wrong
	// slot (unlocked, no jump); dragging 1 to the left end sorts them: Olly jumps over them counting, the celebration,
	// the next level saved and the next question (the pinata one) asked. Sorted too, it earns the star; the pinata breaks
	// on the third tap and the next game of the loop is loaded. Stack Sorting then starts on its own level.
	[Fact]
	public void ShapeSortBySizeWrongSlotThenSortedThenThePinata()
	{
		List<string> output = Play.Scene("JW_ShapeSortingBySize", "wait 3", "drag 3/Label 25 -300", "wait 1");
		Assert.False(GameObject.Find("3/Label").transform.parent.GetComponent<BELLERO_Pillars>().isLocked);
		Assert.DoesNotContain(output, l => l.StartsWith("JumpOnPillar"));

		Play.Do("drag 1/Label -100 -300", "wait 10");
		Assert.Contains("sound: number_1", output);
		Assert.Contains("sound: all_correct_1", output);
		Assert.Equal(1, PlayerPrefs.GetInt("BELLERO_CurrentLevel"));
		Assert.Contains("sound: stairway_finale_1", output);

		Play.Do("drag 3/Label -100 -300", "wait 1", "drag 2/Label 25 -300", "wait 12", "tap Pinata", "wait 2", "tap Pinata", "wait 2");
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(2, output.Count(l => l == "sound: pinata-hit"));
		Assert.DoesNotContain("scene: LoadingScreen", output);
		Play.Do("tap Pinata", "wait 5");
		Assert.Contains("sound: celebrationOld", output);
		Assert.Contains("scene: LoadingScreen", output);

		Host.LoadScene("CW_StackSorting");
		Play.Do("wait 1");
		Assert.Contains("DM_Current_Level:1", output);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Number Tracing (seed 1: the 1, one stroke): leaving the path is the bee's "no" and the stroke starts again; tracing
	// the stroke earns the star, its result is saved and the next number (the 7) is asked, its first stroke traced.
	[Fact]
	public void NumberTracingOffThePathThenTracedOne()
	{
		List<string> output = Play.Scene("BW_NumberTracing", "wait 4", "drag nicknack -80 -200", "wait 2");
		Assert.Contains("sound: Bee_negative_new_01cut", output);
		Assert.Equal("obj nicknack (0.00, 150.00, -200.00) rot (0.00, 0.00, 0.00) tap", Play.Listed("nicknack"));

		Play.Do("drag nicknack Star", "wait 2", "drag nicknack Star", "wait 3");
		Assert.Equal(2, output.Count(l => l == "sound: Bee_positive_new_01cut"));
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(1, ((Hashtable)new CoreDataManager(65).getResultDict()["1"])["questionPlayed"]);
		Assert.Contains("sound: number_7", output);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Number Tracing plays the saved level: a child saved on level 4 gets level 4 at the start and for the next number.
	[Fact]
	public void NumberTracingPlaysTheSavedLevel()
	{
		Play.Start("BW_NumberTracing");
		int from = Host.Output.Count;
		Play.SavedLevel("BW_NumberTracing", 65, 4);
		List<string> levels = Play.Do("wait 4", "drag nicknack Star", "wait 2", "drag nicknack Star", "wait 3").Skip(from).Where(l => l.StartsWith("Current Level: ")).ToList();

		Assert.Equal(3, levels.Count);
		Assert.All(levels, l => Assert.Equal("Current Level: 4", l));
	}

	// Number Tracing, level 1 (the 1 and the 7): a mastered number is not asked again, so once both are mastered (three
	// times each, traced clean) the level is done and level 2 is saved.
	[Fact]
	public void NumberTracingALevelOfTwoNumbersMasteredMovesOn()
	{
		Play.Start("BW_NumberTracing");
		PlayerPrefs.SetInt("TeacherTabFrequency_65", 30);
		Play.Do("wait 4");
		for (int i = 0; i < 30 && new CoreDataManager(65).getCurrentLevel() == 1; i++)
			Play.Do("drag nicknack Star", "wait 3");

		Assert.Contains(Host.Output, l => l.StartsWith("level stats: Tracing Numbers (65) level 1: passed"));
		Assert.Equal(2, new CoreDataManager(65).getCurrentLevel());
	}

	// Number Tracing, level 1 (thresholds easy 0.5, hard 0.2, wrong strokes a number): three wrong strokes on each of the
	// first two numbers (seed 1: the 1 twice), the rest traced clean, leave 0.75 wrong strokes a number, above the easy
	// threshold: the level is not passed and level 1 (its FailEasyGoto) is played again.
	[Fact]
	public void NumberTracingALevelWithManyWrongStrokesIsPlayedAgain()
	{
		Play.Start("BW_NumberTracing");
		PlayerPrefs.SetInt("TeacherTabFrequency_65", 40);
		Play.Do("wait 4");
		for (int i = 0; i < 40 && !Host.Output.Any(l => l.StartsWith("level stats: ")); i++) {
			if (i < 2)
				Play.Do("drag nicknack -400 -300", "wait 2", "drag nicknack -400 -300", "wait 2", "drag nicknack -400 -300", "wait 2");
			int stars = AGGameState.getStarCount();
			for (int stroke = 0; stroke < 3 && AGGameState.getStarCount() == stars; stroke++)
				Play.Do("drag nicknack Star", "wait 2");
			Play.Do("wait 1");
		}

		Assert.Contains(Host.Output, l => l.StartsWith("level stats: Tracing Numbers (65) level 1: not passed with 0.75"));
		Assert.Equal(1, new CoreDataManager(65).getCurrentLevel());
	}

	// With the teacher's count of numbers reached, a finished number hands over to the next game of the loop.
	[Fact]
	public void NumberTracingTeacherCountReachedLoadsNextGame()
	{
		Play.Start("BW_NumberTracing");
		PlayerPrefs.SetInt("TeacherTabFrequency_65", 1);
		List<string> output = Play.Do("wait 4", "drag nicknack Star", "wait 2", "drag nicknack Star", "wait 3");
		Assert.Contains("scene: LoadingScreen", output);
		Assert.DoesNotContain("sound: number_7", output);
	}

	// Bee World menu: tapping a game's icon (a game that needs no download) starts that game through the loading screen.
	[Fact]
	public void BeeWorldMenuIconStartsItsGame()
	{
		Play.Start("BeeWorldMenu");
		Billing.SetPurchased("k_Beeworld_NumberTracing");
		List<string> output = Play.Do("wait 1", "tap TracingIcon", "wait 2");
		Assert.Contains("scene: LoadingScreen", output);
		Assert.Contains("scene: BW_NumberTracing", output);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}
}
