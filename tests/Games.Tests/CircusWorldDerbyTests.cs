using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class CircusWorldDerbyTests
{
	static void NoExceptions(List<string> output)
	{
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	static string At(string name, Vector3 to)
	{
		// The invariant culture keeps a dot as the decimal separator, so the command reads the
		// same under any machine culture.
		return string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", name, to.x, to.y);
	}

	// Drops the object on the car of that letter (the dragged object rides 1.5 above the finger).
	static string DropOnCar(string objectName, string letter)
	{
		// First throws when no car shows that letter, which fails the test at once.
		CW_BC_CarController car = Host.AllObjects().Select(o => o.GetComponent<CW_BC_CarController>()).First(c => c != null && c.alphabetText == letter);
		// The dragged object rides 1.5 above the finger, so the finger goes 1.5 below the car for
		// the object to land on it.
		return At(objectName, car.transform.position - new Vector3(0f, 1.5f, 0f));
	}

	// Drives the bumper car onto a shown text base of that letter.
	static string DriveTo(string letter)
	{
		// Only a base that is shown and whose collider is on can take the car; First throws when
		// none of that letter is left.
		GameObject textBase = Host.AllObjects().First(t => t.activeInHierarchy && t.GetComponent<CW_BC_TextBaseController>() != null && t.name == letter && t.collider.enabled);
		return At("BumperCar(Clone)", textBase.transform.position);
	}

	// Bumper Car plays its own saved level (level 1 here) whatever Stack Sorting's "CurrentLevel" and What Else Starts
	// With's level (in category 193's core data) hold; each finished car's letter result is saved, and neither is changed.
	[Fact]
	public void DerbyWrongCarSendsBackRightCarsFillThenBasesWinTheObjectsAndTheNextLevel()
	{
		Play.Start("CW_BumperCar");
		// Stack Sorting's level and What Else Starts With's level are both set to 2, so a level 1
		// game proves Bumper Car reads only its own saved level.
		PlayerPrefs.SetInt("CurrentLevel", 2);
		CoreDataManager category = new CoreDataManager(193);
		category.setCurrentLevel(2);
		category.saveManager();
		UnityEngine.Random.seed = 1;	// the scene again with the saved levels, and the same draw as Play.Start
		Host.LoadScene("CW_BumperCar");
		Play.Do("wait 3");
		List<string> output = Play.Do(DropOnCar("ball", "m"), "wait 1");
		// Any of the three wrong sounds may play for a wrong car.
		Assert.Contains(output, l => l == "sound: alien_wrong_1_1" || l == "sound: alien_wrong_3" || l == "sound: phonics_initial_wrong_1");
		// No parent means the ball was sent back to the belt and not kept on the car.
		Assert.Null(Play.Find("ball").transform.parent);

		Play.Do(DropOnCar("ball", "b"), DropOnCar("moon", "m"), "wait 4");
		Assert.Contains("sound: alien_win_1", output);
		string letter = Camera.main.GetComponent<CW_BC_GameController>().playingLetter;
		Play.Do(DriveTo(letter), "wait 1.5");
		Assert.Contains("sound: BumperCar_SFX_letterPick", output);
		// The second drive to the same letter finishes that letter and must move the game to
		// another one.
		output = Play.Do(DriveTo(letter), "wait 3");
		Assert.NotEqual(letter, Camera.main.GetComponent<CW_BC_GameController>().playingLetter);

		letter = Camera.main.GetComponent<CW_BC_GameController>().playingLetter;
		Play.Do(DriveTo(letter), "wait 1.5");
		Play.Do(DriveTo(letter), "wait 4");
		Assert.Equal(1, AGGameState.getStarCount());
		// The scene loading itself again is the move to the next level.
		Assert.Contains("scene: CW_BumperCar", output);
		Assert.Equal(1, PlayerPrefs.GetInt("BC_CurrentLevel"));
		// Bumper Car must leave the other games' levels as they were set above.
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		category = new CoreDataManager(193);
		Assert.Equal(2, category.getCurrentLevel());
		Assert.Equal(1, AGGameState.GetAsInt(((Hashtable)category.getResultDict()["/b/"])["totalQuestionsPlayed"]));
		Assert.Equal(1, AGGameState.GetAsInt(((Hashtable)category.getResultDict()["/m/"])["totalQuestionsPlayed"]));
		NoExceptions(output);
	}

	static GameObject[] OnBelt()
	{
		// An object on the belt is active, tagged CW_Objects and has no parent; an object placed
		// on a car is parented to it.
		return Host.AllObjects().Where(o => o != null && o.activeInHierarchy && o.tag == "CW_Objects" && o.transform.parent == null).ToArray();
	}

	// Round 1: a tapped car says its letter and its lights stop. Objects that slide off the end of the belt are taken away,
	// and the empty belt is filled again, also when the child takes its last object with a car still unfilled.
	[Fact]
	public void DerbyCarTapAndTheBeltIsFilledAgainUntilEveryCarIsFull()
	{
		Play.Scene("CW_BumperCar", "wait 3");
		CW_BC_CarController car = Play.Find("BumperCar(Clone)").GetComponent<CW_BC_CarController>();
		List<string> output = Play.Do("tap BumperCar(Clone)", "wait 3");
		Assert.Contains("sound: letter_" + car.alphabetText, output);
		// One distinct colour over the four lights means the lights stopped changing.
		Assert.Single(new[] { 1, 2, 3, 4 }.Select(i => car.transform.FindChild("Car_Lights_" + i).renderer.material.color).Distinct());

		// Waits up to 40 seconds (200 steps of 0.2) for a single object left on the belt that is
		// not the tiger, as the next lines need ball or moon.
		for (int i = 0; i < 200 && !(OnBelt().Length == 1 && OnBelt()[0].name != "tiger"); i++)
			Play.Do("wait 0.2");
		// Objects that slid off the end were taken away, so nothing may remain below -11.
		Assert.All(OnBelt(), o => Assert.True(o.transform.position.y > -11f));
		string last = OnBelt().Single().name, other = last == "ball" ? "moon" : "ball";
		// Placing the last belt object with a car still unfilled must bring the other object back
		// onto the belt.
		Play.Do(DropOnCar(last, last.Substring(0, 1)), "wait 3");
		Assert.Contains(OnBelt(), o => o.name == other);
		Play.Do(DropOnCar(other, other.Substring(0, 1)), "wait 1");
		Assert.Contains("sound: alien_win_1", output);
		NoExceptions(output);
	}

	[Fact]
	public void TopMenuHomeResetsTheQuestionCountAndLoadsHome()
	{
		Play.Start("CW_BumperCar");
		// A non-zero count shows that the home button sets it back to zero.
		PlayerPrefs.SetInt("BC_QuestionCount", 2);
		List<string> output = Play.Do("tap HomeButton");
		Assert.Contains("scene: HomeScreen", output);
		Assert.Equal(0, PlayerPrefs.GetInt("BC_QuestionCount"));
		NoExceptions(output);
	}

	// Holding the top menu's home button opens the parents' dashboard.
	[Fact]
	public void TopMenuHoldingHomeOpensTheDashboard()
	{
		Play.Start("CW_BumperCar");
		// The pointer goes down and is never released, so waiting 3.2 seconds is a hold, not a
		// tap.
		Host.PointerDown(Camera.main.WorldToScreenPoint(Play.Find("HomeButton").transform.position));
		Play.Do("wait 3.2");
		Assert.Contains("scene: Dashboard", Host.Output);
	}

	[Fact]
	public void WhatElseStartsWithWrongGetsACrossRightOnesPopAndTheNextLevelLoads()
	{
		Play.Scene("WhatElseStartWith", "wait 2");
		CW_WESW_DataManager data = Camera.main.GetComponent<GameplayLayer>().dataManager;
		string[] objects = data.objectsToPlay.Cast<string>().ToArray();
		// First throws when every object starts with the letter, failing the test.
		string wrong = objects.First(o => !o.StartsWith(data.letterToPlay));
		List<string> output = Play.Do("tap " + wrong, "wait 0.5");
		Assert.NotNull(Play.Find("crossMark"));
		Assert.Contains(output, l => l == "sound: alien_wrong_3" || l == "sound: phonics_initial_wrong_1");

		foreach (string right in objects.Where(o => o.StartsWith(data.letterToPlay)))
			Play.Do("tap " + right, "wait 1.5");
		// The next level is saved as soon as the last right balloon pops, before the celebration
		// ends.
		Assert.Equal(2, new CoreDataManager(193).getCurrentLevel());
		Play.Do("wait 3");
		Assert.Contains("sound: celebration", output);
		Assert.Equal(1, AGGameState.getStarCount());
		// The last scene loaded is What Else Starts With itself, now on level 2.
		Assert.Equal("scene: WhatElseStartWith", output.Last(l => l.StartsWith("scene: ")));
		Assert.Equal(2, Camera.main.GetComponent<GameplayLayer>().dataManager.currentLevel);
		NoExceptions(output);
	}

	// Left alone for a minute, What Else Starts With's balloons stay on screen, sent back in by the walls at the sides; a
	// balloon that touches a side is tapped where it overlaps the side (the sides lie behind the balloons).
	[Fact]
	public void WhatElseStartsWithBalloonsStayOnScreenAndAreTappedAtTheSides()
	{
		List<string> output = Play.Scene("WhatElseStartWith", "wait 60");
		GameObject[] balloons = Host.AllObjects().Where(o => o != null && o.GetComponent<gameObjectController>() != null).ToArray();
		// Sixty seconds alone must leave every balloon within these bounds.
		Assert.All(balloons, b => Assert.InRange(b.transform.position.x, -12.8f, 12.8f));
		Assert.All(balloons, b => Assert.InRange(b.transform.position.y, -9.6f, 9.6f));

		CW_WESW_DataManager data = Camera.main.GetComponent<GameplayLayer>().dataManager;
		Bounds[] sides = Host.AllObjects().Where(o => o != null && o.GetComponent<WESW_BalloonBoundies>() != null).Select(o => o.collider.bounds).ToArray();
		Vector3 inSide = Vector3.zero;
		// Polls up to 60 seconds (300 steps of 0.2); a zero vector means no overlap has been found
		// yet.
		for (int i = 0; i < 300 && inSide == Vector3.zero; i++) {
			Play.Do("wait 0.2");
			// Only balloons of a wrong letter are used, so the tap must give the cross mark.
			foreach (Bounds b in balloons.Where(b => !b.name.StartsWith(data.letterToPlay)).Select(b => b.collider.bounds))
				foreach (Bounds side in sides.Where(side => side.Intersects(b)))
					inSide = (Vector3.Max(b.min, side.min) + Vector3.Min(b.max, side.max)) / 2f;
		}
		// Pressing and releasing at a computed point taps at an exact world position rather than
		// on a named object.
		Host.PointerDown(Camera.main.WorldToScreenPoint(inSide));
		Play.Do("wait 0.1");
		Host.PointerUp();
		Play.Do("wait 0.1");
		Assert.NotNull(Play.Find("crossMark"));
		NoExceptions(output);
	}

	// After the teacher's count of questions What Else Starts With hands over to the next game.
	[Fact]
	public void WhatElseStartsWithHandsOverAfterTheTeachersCount()
	{
		Play.Start("WhatElseStartWith");
		PlayerPrefs.SetInt("TeacherTabFrequency_193", 1);
		Play.Do("wait 2");
		CW_WESW_DataManager data = Camera.main.GetComponent<GameplayLayer>().dataManager;
		foreach (string right in data.objectsToPlay.Cast<string>().Where(o => o.StartsWith(data.letterToPlay)))
			Play.Do("tap " + right, "wait 1.5");
		Play.Do("wait 4");
		Assert.Contains("scene: LoadingScreen", Host.Output);
		// With a count of 1 the finished question hands over instead of loading the next level.
		Assert.DoesNotContain("scene: WhatElseStartWith", Host.Output);
	}

	[Fact]
	public void DerbyClockRunningOutEndsTheQuestionAndTheTeachersCountMovesToTheNextGame()
	{
		Play.Start("CW_BumperCar");
		PlayerPrefs.SetInt("TeacherTabFrequency_193", 1);
		Play.Do("wait 3");
		Play.Do(DropOnCar("ball", "b"), DropOnCar("moon", "m"), "wait 50");
		// With no steps this only returns the output gathered so far.
		List<string> output = Play.Do();
		// Fifty seconds after the cars are filled the question must still be running.
		Assert.DoesNotContain(output, l => l.StartsWith("scene: "));
		Play.Do("wait 20");
		Assert.Contains("sound: all_getting_better_3", output);
		Assert.Contains("scene: LoadingScreen", output);
		// The hand-over leaves the current game index off Bumper Car.
		Assert.NotEqual((int)AGGameIndex.k_CircusWorld_StartingSoundDerby, AGGameState.currentGameIndex);
		Assert.Equal(0, PlayerPrefs.GetInt("BC_QuestionCount"));
		NoExceptions(output);
	}
}
