using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BeeWorldPicnicTests
{
	/// <summary>
	/// Looked up again on each call, so every assert reads the plate's question as it stands at
	/// that moment.
	/// </summary>
	static PlateLayerScript FirstPlate()
	{
		return GameObject.Find("Plate1/Plate").GetComponent<PlateLayerScript>();
	}

	// Picnic (level 1 asks "how many"): a food dragged from a tray onto the first plate; the plate asks how many with the
	// dialler; a wrong digit is a failed try (the question stays), the right one earns the star and level 2 is saved; left
	// alone, the table asks the next question (level 2: add), answered by dragging one more food onto the plate.
	[Fact]
	public void PicnicHowManyWrongThenRightThenAdd()
	{
		// Output is asserted again after later Play.Do calls, so they have to keep adding to this
		// same list.
		List<string> output = Play.Scene("BW_Picnic", "wait 4", "drag Tray1/tray/foodLAyer(Clone) -9.5 -2", "wait 1");
		// Type 0 is the how-many question. One food lies on the plate, so 1 is the right digit,
		// tapped below.
		Assert.Contains("Type = 0number = 1foodType = -1", output);
		// 2 is the wrong digit: the question stays and no star is given.
		Play.Do("tap NumberDialler(Clone)/2", "wait 1");
		Assert.NotNull(FirstPlate().question);
		Assert.Equal(1, BWPicnicDataManager.getBubbleColorId());
		Assert.Equal(0, AGGameState.getStarCount());

		Play.Do("tap NumberDialler(Clone)/1", "wait 1");
		Assert.Null(FirstPlate().question);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(2, PlayerPrefs.GetInt("levelNumber"));

		// Three idle seconds pass before the table asks the next question.
		Play.Do("wait 3");
		Assert.Contains("sound: asking8a", output);
		// Type 1 is the add question. A second food from the tray dropped on the same plate
		// answers it.
		Assert.Equal(1, FirstPlate().question.type);
		Play.Do("drag Tray1/tray/foodLAyer(Clone) -8 -2", "wait 3");
		Assert.Contains("sound: liking5a", output);
		Assert.Equal(2, AGGameState.getStarCount());
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Left alone with level 2's add question, the plate's idle hint: the tray's food throbs, the hand carries a copy of it
	// to the plate and the question is read out.
	[Fact]
	public void PicnicIdleHintCarriesTheFoodToThePlate()
	{
		// After fourteen idle seconds the add question has been asked and the hint's hand is
		// showing; six more seconds reach the read-out.
		List<string> output = Play.Scene("BW_Picnic", "wait 4", "drag Tray1/tray/foodLAyer(Clone) -9.5 -2", "wait 1",
			"tap NumberDialler(Clone)/1", "wait 14");
		Assert.NotNull(Play.Find("hand"));
		Play.Do("wait 6");
		Assert.Contains("sound: math_picnic_todo_1", output);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Taking the food off a plate that asks for more (level 2's add question) makes the question impossible: it is dropped
	// without a star, and the food landing on the second plate lets that plate ask the next one.
	[Fact]
	public void PicnicAddQuestionInvalidatedByTakingFoodAway()
	{
		List<string> output = Play.Scene("BW_Picnic", "wait 4", "drag Tray1/tray/foodLAyer(Clone) -9.5 -2", "wait 1",
			"tap NumberDialler(Clone)/1", "wait 4.5");
		Assert.Equal(1, FirstPlate().question.type);
		Play.Do("drag Plate1/Plate/foodLAyer(Clone) 0 -2", "wait 1");
		// Matched character for character, spelling included, against the line the game logs.
		Assert.Contains("Quesiton is invalidated", output);
		Assert.Null(FirstPlate().question);
		// This is still the one star from the first question, because a dropped question earns
		// none.
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(1, GameObject.Find("Plate2/Plate").GetComponent<PlateLayerScript>().question.type);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}
}
