using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BeeWorldPollenTests
{
	// Pollen Distribution (Multiples, level 3: two bees, one pollen each): the second clump on the first bee's plate
	// over-fills it (the bee's "no": the cross on its hint); moving it on to the other plate is the right share: the star,
	// the result saved (two attempts, one right) and the next question's empty plates.
	[Fact]
	public void PollenOverFilledPlateThenRightShare()
	{
		List<string> output = Play.Scene("PD_Scene", "wait 6", "drag /Clump -110 -320", "wait 1", "drag /Clump -110 -320");
		Assert.NotNull(Play.Find("cross"));

		Play.Do("wait 1", "drag PlateTemp(Clone) 162 -326", "wait 1");
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Contains("sound: yay_03", output);
		Hashtable result = (Hashtable)new CoreDataManager(186).getResultDict()["1"];
		Assert.Equal(2, result["levelAttempts"]);
		Assert.Equal(1, result["levelCorrects"]);

		Play.Do("wait 9");
		Assert.Equal(0, Play.Find("PlateTemp(Clone)").GetComponent<PD_Plate>().pollenCount);
		Assert.NotNull(GameObject.Find("/Clump"));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Three right shares in a row pass the last level of Multiples: the news feed tells the parents, the category is
	// saved as completed and the next question is asked at the level the data sends to.
	[Fact]
	public void PollenThreeRightSharesPassTheLevel()
	{
		string[] share = { "drag /Clump -110 -320", "drag /Clump 162 -326", "wait 10" };
		List<string> output = Play.Scene("PD_Scene", "wait 6");
		Play.Do(share.Concat(share).Concat(share).ToArray());
		Assert.Equal(3, AGGameState.getStarCount());
		Assert.Contains(output, l => l.StartsWith("news feed:") && l.Contains("passed level 3 of Multiples"));
		Assert.Contains(output, l => l.StartsWith("news feed:") && l.Contains("completed Multiples"));
		Assert.Equal(1, new CoreDataManager(186).getCategoryStatus());
		Assert.Equal(4, output.Count(l => l == "Skill: Multiples -- CurrentSkillIndex: 0 -- Level: 3"));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}
}
