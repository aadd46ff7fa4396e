using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BeeWorldPollenTests
{
	// Pollen Distribution for a child whose Multiples level, saved by an earlier session, is LEVEL.
	static List<string> PlayAtLevel(int level, params string[] actions)
	{
		// The scene is started once so the level can be saved, then loaded again so the game reads
		// the saved level.
		Play.Start("PD_Scene");
		// The result below is read through a manager built with the same 186, so the two numbers
		// have to stay equal.
		CoreDataManager multiples = new CoreDataManager(186);
		multiples.setCurrentLevel(level);
		multiples.saveManager();
		Host.LoadScene("PD_Scene");
		return Play.Do(actions);
	}

	// Pollen Distribution (Multiples, level 3: two bees, one pollen each): the second clump on the first bee's plate
	// over-fills it (the bee's "no": the cross on its hint); moving it on to the other plate is the right share: the star,
	// the result saved (two attempts, one right) and the next question's empty plates.
	[Fact]
	public void PollenOverFilledPlateThenRightShare()
	{
		// Both clumps go to the first bee's plate; at level 3 the second one is one too many.
		List<string> output = PlayAtLevel(3, "wait 6", "drag /Clump -110 -320", "wait 1", "drag /Clump -110 -320");
		Assert.NotNull(Play.Find("cross"));

		Play.Do("wait 1", "drag PlateTemp(Clone) 162 -326", "wait 1");
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Contains("sound: yay_03", output);
		// Two attempts with one right: the over-filled plate counts as an attempt.
		Hashtable result = (Hashtable)new CoreDataManager(186).getResultDict()["1"];
		Assert.Equal(2, result["levelAttempts"]);
		Assert.Equal(1, result["levelCorrects"]);

		// Nine seconds bring the next question with its empty plates.
		Play.Do("wait 9");
		Assert.Equal(0, Play.Find("PlateTemp(Clone)").GetComponent<PD_Plate>().pollenCount);
		Assert.NotNull(GameObject.Find("/Clump"));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Three right shares in a row (two pollen to each of two bees) pass level 5 of Multiples for level 6: the news feed tells
	// the parents and the next skill, Factors, is asked (a basket for the pollen left over); the next session starts on level 6.
	[Fact]
	public void PollenPassedMultiplesGivesFactorsAndTheNextSessionItsLevel()
	{
		// One share is two clumps to each plate, then ten seconds for the next question.
		string[] share = { "drag /Clump -110 -320", "drag /Clump -110 -320", "drag /Clump 162 -326", "drag /Clump 162 -326", "wait 10" };
		List<string> output = PlayAtLevel(5, "wait 6");
		Assert.Contains("Skill: Multiples -- CurrentSkillIndex: 0 -- Level: 5", output);
		Play.Do(share.Concat(share).Concat(share).ToArray());
		Assert.Equal(3, AGGameState.getStarCount());
		Assert.Contains(output, l => l.StartsWith("news feed:") && l.Contains("passed level 5 of Multiples"));
		Assert.Contains("Skill: Factors -- CurrentSkillIndex: 1 -- Level: 1", output);
		Assert.NotNull(Play.Find("Prefab_PD_Basket(Clone)"));

		// Loaded again to check that the next session starts from the saved level 6.
		Host.LoadScene("PD_Scene");
		Play.Do("wait 1");
		Assert.Contains("Skill: Multiples -- CurrentSkillIndex: 0 -- Level: 6", output);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}
}
