using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JungleWorldSlingTests
{
	// Pulls the ammo on the sling down-left as far as it goes and lets go: it flies up through the monsters' row.
	const string Shot = "drag JW_ColorAmmo(Clone) -15.5 -8.8";
	/// <summary>
	/// The same pull, for the letter ammo.
	/// </summary>
	const string Letter = "drag JW_AlphabetAmmo(Clone) -15.5 -8.8";

	static JWSK_MainLayer SlingKing()
	{
		return Camera.main.GetComponent<JWSK_MainLayer>();
	}

	// Sling King, Colors level 1 (seed 1: the blue monster walks in front of the red one): the red ball makes the blue
	// monster laugh and costs nothing; the blue ball that comes next on the sling destroys it and scores.
	[Fact]
	public void SlingKingWrongBallMakesTheMonsterLaughRightBallDestroysIt()
	{
		// The wait gives the monsters time to walk in.
		List<string> output = Play.Scene("JWSK_SlingKing", "wait 20", Shot, "wait 4");
		Assert.Contains("sound: monster_laugh_03", output);
		Assert.DoesNotContain("sound: armor-blownout", output);
		// A wrong ball adds nothing to the score.
		Assert.Equal(0, SlingKing().LevelScore);

		Play.Do(Shot, "wait 2");

		Assert.Contains("sound: armor-blownout", output);
		// Each destroyed monster is worth 10 points.
		Assert.Equal(10, SlingKing().LevelScore);
		Assert.Null(Play.Find("BlueMonsterPrefab(Clone)"));
		Assert.NotNull(Play.Find("RedMonsterPrefab(Clone)"));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Both monsters of the first wave destroyed, the second wave's walk past: 20 points are three stars, so the level
	// is passed and saved, and the next level is played in the other mode (letters). There (one wave) a makes B laugh, b
	// destroys it, and the last a destroys A before the sling's refill is due: the level is won and saved all the same.
	[Fact]
	public void SlingKingPassedLevelIsSavedAndTheNextLevelIsLetters()
	{
		// The long wait lets the second wave walk past and the level end.
		List<string> output = Play.Scene("JWSK_SlingKing", "wait 20", Shot, "wait 4", Shot, "wait 4", Shot, "wait 39");

		Assert.Contains("Number Of Stars = 3", output);
		Assert.Contains("sound: all_correct_3", output);
		// A saved value of 1 means the first Colors level was passed. The mode then switches to
		// letters.
		Assert.Equal(1, PlayerPrefs.GetInt("JWSK_currentLevel_Colors"));
		Assert.Equal("Alphabets", PlayerPrefs.GetString("JWSK_GameMode"));
		// The white monster belongs to the letters level.
		Assert.NotNull(Play.Find("WhiteMonsterPrefab(Clone)"));

		Play.Do(Letter, "wait 2", Letter, "wait 2", Letter, "wait 8");

		// The letters level also ends with three stars.
		Assert.Equal(2, output.Count(l => l == "Number Of Stars = 3"));
		Assert.Equal(1, PlayerPrefs.GetInt("JWSK_currentLevel_Alphabets"));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// No monster hit: one star and the retry button; a tap elsewhere does nothing, the button replays the same level.
	[Fact]
	public void SlingKingFailedLevelRetriesOnlyFromTheButton()
	{
		// After 61 seconds the level has ended with no hit. The tap on Icky is the tap elsewhere
		// that must do nothing.
		List<string> output = Play.Scene("JWSK_SlingKing", "wait 61", "tap Icky", "wait 1");
		Assert.Contains("Number Of Stars = 1", output);
		Assert.NotNull(Play.Find("RetryButton"));
		Assert.Null(Play.Find("RedMonsterPrefab(Clone)"));

		Play.Do("tap RetryButton", "wait 7");

		Assert.NotNull(Play.Find("RedMonsterPrefab(Clone)"));
		Assert.Null(Play.Find("RetryButton"));
		// A failed level saves neither a level nor a mode.
		Assert.Equal(0, PlayerPrefs.GetInt("JWSK_currentLevel_Colors"));
		Assert.Equal("", PlayerPrefs.GetString("JWSK_GameMode"));
	}

	// Play Pen: tapping the toy plays its action and sound; dragging it out of the pen stops it at the pen's edge; the
	// home button saves where it stands, and the next visit shows it there.
	[Fact]
	public void PlayPenToyPlaysIsKeptInThePenAndStaysWhereItWasLeft()
	{
		List<string> output = Play.Scene("JW_PlayPen", "wait 3", "tap Car", "wait 1");
		// Only the last sound line is checked, so earlier sounds do not matter.
		Assert.Equal("sound: carSound", output.Last(l => l.StartsWith("sound:")));

		Play.Do("drag Car -300 290", "wait 1");
		Vector3 car = Play.Find("Car").transform.position;
		Assert.Equal(-300f, car.x);
		// x follows the drag, but y stops short of 290 at the pen's edge.
		Assert.InRange(car.y, 200f, 280f);

		Play.Do("tap HomeButton", "wait 1");
		Assert.Contains("scene: HomeScreen", output);
		Host.LoadScene("JW_PlayPen");
		Play.Do("wait 1");
		// The saved position comes back exactly, z included.
		Assert.Equal(car, Play.Find("Car").transform.position);
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// The shop: tapping the star-count picture in the pen opens it (the pen lowered, the toys on the shelves; the pen's toys
	// stay where they were left); touching a toy on its shelf puts it into the pen and saves it.
	[Fact]
	public void PlayPenShopToyIsAddedToThePenForGood()
	{
		List<string> output = Play.Scene("JW_PlayPen", "wait 3", "drag Car -300 200", "wait 1", "tap StarCountChildImage(Clone)", "wait 1");
		// Opening the shop lowers the pen to y -415.
		Assert.Equal(-415f, Play.Find("PlayArea").transform.position.y);
		Play.Do("tap Duck", "wait 2");
		Vector3 duck = Play.Find("Duck").transform.position;
		Assert.Equal(0f, Play.Find("PlayArea").transform.position.y);

		Host.LoadScene("JW_PlayPen");
		Play.Do("wait 1");

		// The car stays where it was dragged before the shop opened.
		Assert.Equal(new Vector3(-300f, 200f, -175f), Play.Find("Car").transform.position);
		Assert.Equal(duck, Play.Find("Duck").transform.position);
		// 0 is the saved state after the toy is added from the shop.
		Assert.Equal(0, PlayerPrefs.GetInt("showPlayPenShop"));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Play Pen: the car near the pen's left edge, facing left: a tap drives it left as far as the edge, not back to the right.
	[Fact]
	public void PlayPenCarNearTheLeftEdgeStopsAtIt()
	{
		List<string> output = Play.Scene("JW_PlayPen", "wait 3", "drag Car -350 200", "wait 1");
		Assert.Equal(-350f, Play.Find("Car").transform.position.x);

		Play.Do("tap Car", "wait 1");

		// -600 is the pen's left edge. The car stops there instead of turning back.
		Assert.Equal(-600f, Play.Find("Car").transform.position.x);
		Assert.Equal("sound: carSound", output.Last(l => l.StartsWith("sound:")));
	}
}
