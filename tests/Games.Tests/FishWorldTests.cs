using System.Collections;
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

	// Counting up to 10, a child saved on level 4, the last (seed 11: lunch-box mode, count 3 squids): level 4 is played; a tap
	// on the referent replays the task; a fish out of order is the harmless mistake; 1, 2, 3 into the bowls completes the
	// question with the star, its result is saved, and with the teacher's count at 1 the next game of the loop loads.
	[Fact]
	public void CountingUpto10LunchBoxCountsInOrderThenNextGame()
	{
		Play.Start("FW_CountingUpto10");
		PlayerPrefs.SetInt("TeacherTabFrequency_62", 1);
		UnityEngine.Random.seed = 11;
		Play.SavedLevel("FW_CountingUpto10", 62, 4);
		List<string> output = Play.Do("wait 3", "tap Referent", "wait 3");
		Assert.Equal(4, Camera.main.GetComponent<CountingTo10Scene>().dataManager.currentLevel);
		Assert.Equal(2, Count(output, "sound: counting_todo_3"));
		Play.Do("drag Fish2 Bowl1", "wait 1");
		Assert.Equal("sound: alien_wrong_1", output.Last());

		Play.Do("drag Fish1 Bowl1", "wait 1", "tap Fish2", "wait 1", "tap Fish3", "wait 5");

		Assert.Equal(new[] { "sound: number_1", "sound: number_2", "sound: number_3" }, output.Where(l => l.StartsWith("sound: number_")).Skip(1));
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(3, ((Hashtable)new CoreDataManager(62).getResultDict()["3"])["solved"]);
		Assert.Contains("scene: LoadingScreen", output);
		Assert.DoesNotContain(output, l => l.Contains("Exception"));
	}

	// A fish on a seat whose lid is closed is the mistake; five of them change the question (seed 1, a new child on level 1:
	// bus mode, one bus of 5 seats, then one of 8). Fish seated in order fill the bus, which drives out with the star.
	[Fact]
	public void CountingUpto10FiveWrongsThenBusFilledInOrder()
	{
		Play.Start("FW_CountingUpto10");
		Play.Do("wait 1");
		for (int i = 0; i < 5; i++)
			Play.Do("wait 1", "drag Fish2 Seat2");
		List<string> output = Play.Do("wait 4", "drag Fish2 Seat2", "wait 1");
		Assert.False(Camera.main.GetComponent<CountingTo10Scene>().isCountingMode);
		Assert.Equal(8, Camera.main.GetComponent<CountingTo10Scene>().dataManager.numberToCount);
		Assert.Equal("sound: alien_wrong_1", output.Last());

		for (int n = 1; n <= 8; n++)
			Play.Do("drag Fish" + n + " Seat" + n, "wait 1");
		Play.Do("wait 2");

		Assert.Equal(1, AGGameState.getStarCount());
		Assert.DoesNotContain(output, l => l.Contains("Exception"));
	}

	// Counting up to 10, level 3 (seed 4: two buses of two seats at a time): a tap on a bus's driver replays the task; each
	// bus stands on its own row, so the fish of its kind fill it, the second bus first as well: a star for each bus.
	[Fact]
	public void CountingUpto10LevelThreeBothBusesFilled()
	{
		Play.Start("FW_CountingUpto10");
		UnityEngine.Random.seed = 4;
		Play.SavedLevel("FW_CountingUpto10", 62, 3);
		List<string> output = Play.Do("wait 3", "tap SeaBusDriver", "wait 4");
		Assert.Equal(new[] { "sound: counting_fish_todo_2a", "sound: number_2", "sound: word_animals", "sound: counting_fish_todo_2b" }, output.Skip(output.Count - 4));

		List<SeaBus> buses = Host.AllObjects().Select(o => o.GetComponent<SeaBus>()).Where(b => b != null).Take(2).Reverse().ToList();
		foreach (SeaBus bus in buses) {
			// fish of every kind share their names: the one dragged is named for the drag
			foreach (CuttleFish fish in Host.AllObjects().Select(o => o.GetComponent<CuttleFish>()).Where(f => f != null && f.type == bus.busType).Take(2).ToList()) {
				fish.name = "Next";
				Vector3 seat = bus.allSeatsList[bus.numberOfSeatsOccupied].transform.position;
				Play.Do("drag Next " + (int)seat.x + " " + (int)seat.y, "wait 1");
				fish.name = "Seated";
			}
		}
		Play.Do("wait 2");

		Assert.Equal(2, AGGameState.getStarCount());
		Assert.DoesNotContain("sound: alien_wrong_1", output);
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

	static List<GameObject> WhaleGameBubbles()
	{
		return Host.AllObjects().Where(o => o != null && o.activeInHierarchy && o.name == "FWOBM_BubbleParent(Clone)").ToList();
	}

	// Object-Based Math (level 1: make 4 from two bubbles of 2): a bubble of 2 fed to the whale is the harmless mistake
	// (wrong sound, it swims back); dragged onto the other bubble it joins it into a bubble of 4, which the whale takes:
	// celebration, star, progress saved and the next question asked.
	[Fact]
	public void ObjectBasedMathWrongBubbleThenJoinedBubbleFedToTheWhale()
	{
		List<string> output = Play.Scene("FW_ObjectBasedMaths", "wait 2", "drag FWOBM_BubbleParent(Clone) 620 0", "wait 3");
		Assert.Equal("sound: FW_Wrong", output.Last());

		Vector3 other = WhaleGameBubbles()[1].transform.position;
		Play.Do("drag FWOBM_BubbleParent(Clone) " + (int)other.x + " " + (int)other.y, "wait 1");
		Assert.Contains("sound: FW_bubble_combine", output);
		Assert.Equal(4, WhaleGameBubbles().Single().GetComponent<FWOBM_Bubble>().fishesInABubble.Count);

		Play.Do("drag FWOBM_BubbleParent(Clone) 620 0", "wait 8");

		Assert.Contains("sound: FW_Celebration1", output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(2, Count(output, "sound: number_4"));
		Assert.NotEqual("", PlayerPrefs.GetString("CoreData_63", ""));
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}

	// A slash from open sea across a bubble splits it in two: the slash sound, and the fish are all still there.
	[Fact]
	public void ObjectBasedMathSlashSplitsABubble()
	{
		Play.Scene("FW_ObjectBasedMaths", "wait 2");
		Vector3 whale = Play.Find("FWOBM_Whale").transform.position;
		Vector3 bubble = WhaleGameBubbles()[0].transform.position;
		Vector3 end = bubble + (bubble - whale) * 0.4f;

		List<string> output = Play.Do("drag FWOBM_Whale " + (int)end.x + " " + (int)end.y, "wait 1");

		Assert.Contains("sound: FW_bubble_slash", output);
		Assert.Equal(3, WhaleGameBubbles().Count);
		Assert.Equal(4, WhaleGameBubbles().Sum(b => b.GetComponent<FWOBM_Bubble>().fishesInABubble.Count));
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}

	// Five wrong bubbles end the question without a star (the fifth without the wrong sound); the next question starts
	// with its attempts counted afresh.
	[Fact]
	public void ObjectBasedMathFiveWrongBubblesEndTheQuestion()
	{
		Play.Start("FW_ObjectBasedMaths");
		for (int i = 0; i < 5; i++)
			Play.Do("wait 3", "drag FWOBM_BubbleParent(Clone) 620 0");
		List<string> output = Play.Do("wait 3");

		Assert.Equal(4, Count(output, "sound: FW_Wrong"));
		Assert.Equal(2, Count(output, "sound: number_4"));
		Assert.Equal(0, FWOBM_Bubble.wrongAttempts);
		Assert.Equal(0, AGGameState.getStarCount());
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}
}
