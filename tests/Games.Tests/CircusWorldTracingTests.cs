using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class CircusWorldTracingTests
{
	static int Count(string line)
	{
		return Host.Output.Count(l => l == line);
	}

	static void NoExceptions()
	{
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("exception:"));
	}

	// Tracing Lines: NickNack dragged along the line to the star completes the shape: star, level-complete sound, next shape.
	[Fact]
	public void TracingLinesDragAlongThePathCompletesTheShape()
	{
		Play.Scene("CWTracingLines", "drag NickNack Star", "wait 3");

		Assert.Contains(Host.Output, l => l.StartsWith("sound: PreTracing_SFX_level_complete_0"));
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(2, Count("sound: Alphabet_appear_01"));
		NoExceptions();
	}

	// Leaving the path is the harmless mistake (no-no, Olly's no); the fifth ends the question with no star.
	[Fact]
	public void TracingLinesFiveDragsOffThePathEndTheQuestion()
	{
		Play.Scene("CWTracingLines", "drag NickNack 300 -300", "wait 0.3");
		Assert.Equal(1, Count("sound: nono"));
		Assert.Equal(1, Count("sound: Wrong_08"));
		Assert.Equal(CWOlleyStates.CWOlleyNo, Play.Find("Olly").GetComponent<CWOlley>().animationState);

		Play.Do("wait 1", "drag NickNack 300 -300", "wait 1", "drag NickNack 300 -300", "wait 1", "drag NickNack 300 -300", "wait 1");
		Assert.Equal(1, Count("sound: Alphabet_appear_01"));
		Play.Do("drag NickNack 300 -300", "wait 1");
		Assert.Equal(2, Count("sound: Alphabet_appear_01"));
		Assert.Equal(0, AGGameState.getStarCount());
		NoExceptions();
	}

	// When the teacher's count of questions is played, the next question hands over to the next game.
	[Fact]
	public void TracingLinesHandsOverAfterTheTeachersCount()
	{
		Play.Start("CWTracingLines");
		PlayerPrefs.SetInt("TeacherTabFrequency_174", 1);
		Play.Do("drag NickNack Star", "wait 3");

		Assert.Contains(Host.Output, l => l.StartsWith("scene: "));
		Assert.Equal(1, Count("sound: Alphabet_appear_01"));
	}

	// Tracing Lines plays the saved level: of its first two lines, one is the down line LF1 (NickNack starting above the
	// centre) on level 2 (the across line BI1 and LF1), none on level 1 (BI1).
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void TracingLinesPlaysTheSavedLevel(int level)
	{
		Play.Start("CWTracingLines");
		PlayerPrefs.SetInt("TeacherTabFrequency_174", 20);
		Play.SavedLevel("CWTracingLines", 174, level);
		Play.Do("wait 1");
		bool downLine = false;
		for (int i = 0; i < 2; i++) {
			downLine |= Play.Find("NickNack").transform.position.y > 100f;
			Play.Do("drag NickNack Star", "wait 3");
		}

		Assert.Equal(level == 2, downLine);
		NoExceptions();
	}

	// Tracing Lines, a child saved on level 2, the last (BI1 and LF1): a mastered line is not asked again, so once both are
	// mastered the level is done and the category complete.
	[Fact]
	public void TracingLinesTheLastLevelMasteredCompletesTheCategory()
	{
		Play.Start("CWTracingLines");
		PlayerPrefs.SetInt("TeacherTabFrequency_174", 20);
		Play.SavedLevel("CWTracingLines", 174, 2);
		Play.Do("wait 1");
		for (int i = 0; i < 8 && new CoreDataManager(174).getCategoryStatus() == 0; i++)
			Play.Do("drag NickNack Star", "wait 3");

		Assert.Contains(Host.Output, l => l.StartsWith("progression: category 174 level 2 -> 2 (threshold 0,"));
		Assert.Equal(1, new CoreDataManager(174).getCategoryStatus());
		NoExceptions();
	}

	// The letter games: tap the pink Obloo on each stroke, then drag NickNack along each stroke to the star.
	static void TraceLetter()
	{
		for (int i = 0; i < 4 && Play.Find("PinkObloo") != null; i++)
			Play.Do("tap PinkObloo", "wait 1");
		for (int i = 0; i < 4 && Play.Find("NickNack") != null; i++)
			Play.Do("drag NickNack Star", "wait 1");
	}

	// The sum of one tally (questionPlayed, wrongAttempts) over the letters of the category's saved core data.
	static int Tally(int category, string key)
	{
		return new CoreDataManager(category).getResultDict().Values.Cast<Hashtable>().Sum(r => AGGameState.GetAsInt(r[key]));
	}

	static void DragOffThePath(int times)
	{
		for (int i = 0; i < 4 && Play.Find("PinkObloo") != null; i++)
			Play.Do("tap PinkObloo", "wait 1");
		for (int i = 0; i < times; i++)
			Play.Do("drag NickNack 400 -300", "wait 0.5");
	}

	// Tracing Uppercase: each letter traced earns a star and its feedback; after the set (two letters) Olly's wand
	// brings out the reward object with its word; the traced word goes away after a second.
	[Fact]
	public void TracingUppercaseASetOfLettersShowsTheRewardObject()
	{
		Play.Scene("CWTracingABC", "wait 3");
		TraceLetter();
		Assert.Contains(Host.Output, l => l.StartsWith("sound: Tracing_VO_uppercase_") && l.EndsWith("_feedback_1"));
		Assert.Null(Play.Find("LetterStandsFor"));

		Play.Do("wait 4");
		TraceLetter();
		Play.Do("wait 3");
		Assert.Equal(2, AGGameState.getStarCount());
		Assert.Contains("sound: Tracing_VO_word_abracadabra", Host.Output);
		Assert.Contains(Host.Output, l => l.StartsWith("sound: Tracing_VO_sounding_"));
		Assert.NotNull(Play.Find("AlphabetObject"));
		NoExceptions();
	}

	// Tracing Uppercase: when every letter of the level is mastered the level is done (its stats are saved) and the next
	// level is drawn at once, so the next letter can be asked although the controller fetches levels only every second letter.
	[Fact]
	public void UppercaseAMasteredLevelDrawsTheNextOne()
	{
		Play.Start("CWTracingABC");
		TADataManager data = new TADataManager(AGGameIndex.k_CircusWorld_TracingUpperCase, 0, null);
		bool levelDone = false;
		for (int i = 0; i < 4 && !levelDone; i++) {
			data.fetchNextQuestionData();
			levelDone = data.calculateResult(1, 0);
		}

		Assert.True(levelDone);
		Assert.Contains(Host.Output, l => l.StartsWith("level stats: Tracing Uppercase (172)"));
		data.fetchNextQuestionData();
		Assert.Contains(data.currentShapeName, new[] { "I", "L" });
	}

	// Tracing Lowercase: a traced letter earns a star and is saved to the category's core data, and the reward image
	// comes with the letter's sound and word.
	[Fact]
	public void TracingLowercaseATracedLetterShowsTheRewardImageAndWord()
	{
		Play.Scene("CWTracingLowerCase", "wait 3");
		TraceLetter();
		Play.Do("wait 2");

		Assert.Equal(1, AGGameState.getStarCount());
		string word = Play.Find("LetterStandsFor").GetComponent<TextMesh>().text;
		Assert.Contains("sound: word_" + word, Host.Output);
		Assert.Contains(Host.Output, l => l.StartsWith("sound: sound_"));
		Assert.NotNull(Play.Find("RewardImage"));
		Assert.Equal(1, Tally(173, "questionPlayed"));
		NoExceptions();
	}

	// Tracing Lowercase: a child saved on level 2 (t and l) plays level 2: its t is asked, and level 2 stays saved.
	[Fact]
	public void TracingLowercasePlaysTheSavedLevel()
	{
		Play.Start("CWTracingLowerCase");
		PlayerPrefs.SetInt("TeacherTabFrequency_173", 20);
		Play.SavedLevel("CWTracingLowerCase", 173, 2);
		for (int i = 0; i < 3; i++) {
			Play.Do("wait 3");
			TraceLetter();
			Play.Do("wait 4");
		}

		Assert.Contains("sound: letter_t", Host.Output);
		Assert.Equal(2, new CoreDataManager(173).getCurrentLevel());
		NoExceptions();
	}

	// Tracing Lowercase, level 1 (the l; thresholds easy 0.5, hard 0.2): a letter traced after WRONGS wrong strokes and one
	// traced clean master it; 0.5 wrongs a letter is within the easy threshold, none within the hard one: level 2 follows.
	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void TracingLowercaseAMasteredLevelMovesOn(int wrongs)
	{
		Play.Start("CWTracingLowerCase");
		PlayerPrefs.SetInt("TeacherTabFrequency_173", 20);
		Play.Do("wait 3");
		DragOffThePath(wrongs);
		TraceLetter();
		Play.Do("wait 7");
		TraceLetter();
		Play.Do("wait 1");

		Assert.Contains(Host.Output, l => l.StartsWith("progression: category 173 level 1 -> 2 (threshold " + (wrongs / 2f) + ","));
		Assert.Equal(2, new CoreDataManager(173).getCurrentLevel());
		NoExceptions();
	}

	// Tracing Lowercase, a child saved on level 2, the last (t and l): a mastered letter is not asked again, so once both
	// are mastered the level is done and the category complete.
	[Fact]
	public void TracingLowercaseTheLastLevelMasteredCompletesTheCategory()
	{
		Play.Start("CWTracingLowerCase");
		PlayerPrefs.SetInt("TeacherTabFrequency_173", 20);
		Play.SavedLevel("CWTracingLowerCase", 173, 2);
		for (int i = 0; i < 8 && new CoreDataManager(173).getCategoryStatus() == 0; i++) {
			Play.Do("wait 3");
			TraceLetter();
			Play.Do("wait 4");
		}

		Assert.Contains(Host.Output, l => l.StartsWith("progression: category 173 level 2 -> 2 (threshold 0,"));
		Assert.Equal(1, new CoreDataManager(173).getCategoryStatus());
		NoExceptions();
	}

	// Tracing Lowercase: a quick stroke, its finger moving far along the letter between frames, is traced all the same.
	[Fact]
	public void TracingLowercaseAQuickStrokeIsTraced()
	{
		Play.Scene("CWTracingLowerCase", "wait 3");
		for (int i = 0; i < 4 && Play.Find("PinkObloo") != null; i++)
			Play.Do("tap PinkObloo", "wait 1");
		for (int i = 0; i < 4 && Play.Find("NickNack") != null; i++) {
			Vector3 from = Camera.main.WorldToScreenPoint(Play.Find("NickNack").transform.position);
			Vector3 to = Camera.main.WorldToScreenPoint(Play.Find("Star").transform.position);
			Host.PointerDown(from);
			Host.Step();
			for (int step = 1; step <= 3; step++) {
				Host.PointerMove(Vector2.Lerp(from, to, step / 3f));
				Host.Step();
			}
			Host.PointerUp();
			Play.Do("wait 1");
		}
		Play.Do("wait 2");

		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(0, Count("sound: nono"));
		NoExceptions();
	}

	// In both letter games leaving the stroke is the harmless mistake; five in a row move on to the next letter, with no
	// star, and the five wrongs are saved to the category's core data.
	[Theory]
	[InlineData("CWTracingABC", 172)]
	[InlineData("CWTracingLowerCase", 173)]
	public void LetterGamesFiveDragsOffTheStrokeMoveOn(string scene, int category)
	{
		Play.Scene(scene, "wait 3");
		DragOffThePath(1);
		Assert.Equal(1, Count("sound: nono"));
		Assert.Equal(1, Count("sound: Wrong_08"));

		DragOffThePath(4);
		Play.Do("wait 2");
		Assert.Equal(2, Count("sound: Tracing_SFX_alphabet_appear_01"));
		Assert.Equal(0, AGGameState.getStarCount());
		Assert.Equal(5, Tally(category, "wrongAttempts"));
		NoExceptions();
	}

	// Both letter games reload themselves after seven letters; the letters before the reload still count towards
	// the teacher's number, so a count of eight hands over to the next game.
	[Theory]
	[InlineData("CWTracingABC", 172)]
	[InlineData("CWTracingLowerCase", 173)]
	public void LetterGamesHandOverAfterAHighTeachersCount(string scene, int category)
	{
		Play.Start(scene);
		PlayerPrefs.SetInt("TeacherTabFrequency_" + category, 8);
		for (int i = 0; i < 12 && !Host.Output.Any(l => l.StartsWith("scene: ") && l != "scene: " + scene); i++) {
			Play.Do("wait 3");
			TraceLetter();
			Play.Do("wait 4");
		}

		Assert.Equal(1, Count("scene: " + scene));
		Assert.Equal(8, AGGameState.getStarCount());
		Assert.Contains(Host.Output, l => l.StartsWith("scene: ") && l != "scene: " + scene);
		NoExceptions();
	}
}
