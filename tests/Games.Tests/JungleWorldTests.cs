using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JungleWorldTests
{
	// Matching Quantities, a child saved on level 6 (seed 6: number-to-quantity, cards 2, 3, 8 under leaves): number 2 with 3
	// fish is the harmless mistake ("fewer"); each number with its fish stays with the right sound; the last pair earns the
	// star and the next question.
	[Fact]
	public void MatchingQuantitiesWrongPairThenAllPairsEarnStar()
	{
		Play.Start("JWMatchingQuantities");
		SaveLevel(6);
		List<string> output = Play.Do("wait 5", "tap 2/2", "wait 1", "tap 3/fishBody", "wait 2");
		Assert.Equal("sound: all_quant_lesss_1", output.Last());

		Play.Do("tap 2/2", "wait 1", "tap 2/fishBody", "wait 2", "tap 3/3", "wait 1", "tap 3/fishBody", "wait 2",
			"tap 8/8", "wait 1", "tap 8/fishBody", "wait 5");

		Assert.Equal(3, output.Count(l => l.StartsWith("sound: all_correct_")));
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(2, output.Count(l => l == "sound: pairs_quant_todo_2"));
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}

	// Five mismatches in a row clear the cards and bring the next question (level 6, seed 6: the cards of the test above); the
	// result is saved, and a second run (the same cards again) adds its five to it.
	[Fact]
	public void MatchingQuantitiesFiveWrongPairsBringNextQuestion()
	{
		Play.Start("JWMatchingQuantities");
		SaveLevel(6);
		List<string> output = Play.Do("wait 5");
		for (int i = 0; i < 5; i++)
			Play.Do("tap 2/2", "wait 0.5", "tap 8/fishBody", "wait 1.5");
		Play.Do("wait 2");

		Assert.Equal(5, output.Count(l => l == "sound: all_quant_lesss_1"));
		Assert.Equal("sound: pairs_quant_todo_2", output.Last());
		Assert.Equal(0, AGGameState.getStarCount());
		Assert.Equal(5, ((Hashtable)new CoreDataManager(170).getResultDict()["Numbers"])["attempted"]);

		UnityEngine.Random.seed = 6;
		Host.LoadScene("JWMatchingQuantities");
		Play.Do("wait 5");
		for (int i = 0; i < 5; i++)
			Play.Do("tap 2/2", "wait 0.5", "tap 8/fishBody", "wait 1.5");

		Assert.Equal(10, ((Hashtable)new CoreDataManager(170).getResultDict()["Numbers"])["attempted"]);
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}

	// A new child plays level 1 (seed 1): number to number, two pairs face up.
	[Fact]
	public void MatchingQuantitiesNewChildPlaysLevelOne()
	{
		List<string> output = Play.Scene("JWMatchingQuantities", "wait 5");

		Assert.Equal(new[] { "sound: pairs_all_todo_2_same", "sound: word_number" }, output.Where(l => l.StartsWith("sound: ")).Take(2));
		Assert.Equal(4, Host.AllObjects().Count(o => o != null && o.activeInHierarchy && o.GetComponent<MQNumbers>() != null));
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}

	// Saves LEVEL as the child's Matching Quantities level and starts the scene again (seed 6), the output from there on.
	static void SaveLevel(int level)
	{
		Host.Output.Clear();
		UnityEngine.Random.seed = 6;
		Play.SavedLevel("JWMatchingQuantities", 170, level);
	}

	// Memory Peacock (seed 1: capital to small, O and N): O with n is the mistake; O/o and N/n are pairs, the last earns the
	// star, and with the teacher's count at 1 the next game of the loop loads; the result is saved.
	[Fact]
	public void MemoryPeacockWrongThenPairsEarnStarAndNextGame()
	{
		Play.Start("JWMemoryPeacock");
		PlayerPrefs.SetInt("TeacherTabFrequency_169", 1);
		List<string> output = Play.Do("wait 5", "tap O/CapitalLetter", "wait 1", "tap N/SmallLetter", "wait 2");
		Assert.Equal(new[] { "sound: letter_o", "sound: peacock_wingopen_reveal", "sound: all_wrong_2" }, output.Skip(output.Count - 3));

		Play.Do("tap O/CapitalLetter", "wait 1", "tap O/SmallLetter", "wait 3", "tap N/CapitalLetter", "wait 1", "tap N/SmallLetter", "wait 4");

		Assert.Equal(2, output.Count(l => l.StartsWith("sound: all_correct_")));
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Contains("scene: LoadingScreen", output);
		Assert.True(PlayerPrefs.HasKey("CoreData_169"));
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}

	// Memory Peacock levels: a question played with no mistake (2 of 2) masters level 1 after its 2 questions: the next
	// question is level 2 (capitals, both peacocks of a pair show a capital).
	[Fact]
	public void MemoryPeacockMasteredLevelMovesUp()
	{
		Play.Start("JWMemoryPeacock");
		MPMemoryPeacock game = GameObject.Find("MemoryPeacock").GetComponent<MPMemoryPeacock>();
		Assert.False(game.dataManager.calculateResult(2, 2));
		Assert.True(game.dataManager.calculateResult(2, 2));
		game.dataManager.fetchLevelData();

		Assert.Equal(2, game.dataManager.currentLevel);
		Assert.Equal(MPMatchingType.MPMatchingCapitals, game.dataManager.matchingType);
		Assert.Equal(2, new CoreDataManager(169).getCurrentLevel());
	}

	// Hide'n'Seek (level 1: 3 hidden, 2 asked): tapping an asked animal's bubble makes its twin peek; an animal not asked is
	// the mistake ("wrong_3"); finding both asked animals earns the star and the next question.
	[Fact]
	public void HideNSeekHintWrongThenFindAllEarnsStar()
	{
		List<string> output = Play.Scene("JW_HideNSeek", "wait 5");
		List<string> asked = HideNSeekAskedAnimals();
		string other = HideNSeekAnimalNotAsked(asked);
		Assert.Equal(2, asked.Count);

		Play.Do("tap RefAnimal/" + asked[0], "wait 2");
		Assert.Contains("sound: hideseek_todo_1a", output);
		Play.Do("tap HiddenAnimalsContainer/" + other, "wait 1");
		Assert.Equal("sound: wrong_3", output.Last());

		Play.Do("tap HiddenAnimalsContainer/" + asked[0], "wait 1", "tap HiddenAnimalsContainer/" + asked[1], "wait 4");

		Assert.Contains("sound: word_" + asked[1], output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Contains(output, l => l.StartsWith("sound: win_"));
		Assert.Equal(2, output.Count(l => l == "thingsHiding: 3"));
		Assert.DoesNotContain(output, l => l.Contains("xception"));
	}

	// Hide'n'Seek: once the last asked animal is found the question is over; a tap on an animal not asked, before the next
	// question comes, is no mistake.
	[Fact]
	public void HideNSeekTapAfterLastFindIsNoMistake()
	{
		List<string> output = Play.Scene("JW_HideNSeek", "wait 5");
		List<string> asked = HideNSeekAskedAnimals();
		string other = HideNSeekAnimalNotAsked(asked);

		Play.Do("tap HiddenAnimalsContainer/" + asked[0], "wait 1", "tap HiddenAnimalsContainer/" + asked[1], "wait 0.5",
			"tap HiddenAnimalsContainer/" + other, "wait 4");

		Assert.DoesNotContain("sound: wrong_3", output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(2, output.Count(l => l == "thingsHiding: 3"));
	}

	// Hide'n'Seek's asked animals (the reference bubbles' animals), and a hidden animal that is not asked.
	static List<string> HideNSeekAskedAnimals()
	{
		return GameObject.Find("RefAnimalContainer").GetComponentsInChildren<Transform>().Where(t => t.parent != null && t.parent.name == "RefAnimal")
			.Select(t => t.name).Distinct().ToList();
	}

	static string HideNSeekAnimalNotAsked(List<string> asked)
	{
		return GameObject.Find("HiddenAnimalsContainer").GetComponentsInChildren<Transform>().Select(t => t.name)
			.First(n => n != "HiddenAnimalsContainer" && !asked.Contains(n));
	}
}
