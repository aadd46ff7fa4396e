using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BeeWorldTests
{
	// Shape Sort By Size (seed 1: level 0, pillars 3, 2, 1 from the left): dragging 3 onto 2's slot leaves it in a wrong
	// slot (unlocked, no jump); dragging 1 to the left end sorts them: Olly jumps over them counting, the celebration,
	// the next level saved and the next question (the pinata one) asked.
	[Fact]
	public void ShapeSortBySizeWrongSlotThenSorted()
	{
		List<string> output = Play.Scene("JW_ShapeSortingBySize", "wait 3", "drag 3/Label 25 -300", "wait 1");
		Assert.False(GameObject.Find("3/Label").transform.parent.GetComponent<BELLERO_Pillars>().isLocked);
		Assert.DoesNotContain(output, l => l.StartsWith("JumpOnPillar"));

		Play.Do("drag 1/Label -100 -300", "wait 10");
		Assert.Contains("sound: number_1", output);
		Assert.Contains("sound: all_correct_1", output);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Contains("sound: stairway_finale_1", output);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	[Fact]
	public void Scratch()
	{
		string[] actions = File.ReadAllLines("/tmp/bw-actions.txt");
		string scene = actions[0];
		List<string> output = Play.Scene(scene, actions.Skip(1).ToArray());
		File.WriteAllLines("/tmp/bw-out.txt", output);
	}
}
