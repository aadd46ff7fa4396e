using System.Linq;
using UnityEngine;
using Xunit;

public class CircusWorldBlendingTests
{
	// Word Sound Blending: joining s+u then n to the pair blends the chunks, says the word and earns the star; the next word
	// (c+at) follows, and after the teacher's count of words the next game of the loop is loaded.
	[Fact]
	public void WordSoundBlendingJoinsTheWordEarnsTheStarNextWordThenNextGame()
	{
		Play.Start("CW_WordSoundBlending");
		PlayerPrefs.SetInt("TeacherTabFrequency_110", 2);
		var output = Play.Do("wait 4", "drag char1 char2", "wait 2");
		Assert.Contains("sound: sun_su", output);
		Assert.Equal("char2", Play.Find("char51").transform.parent.name);

		Play.Do("drag char3 char2", "wait 16");
		Assert.Contains("sound: word_sun", output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Contains("[1] at", output);
		Assert.DoesNotContain(output, l => l.StartsWith("scene: "));

		Play.Do("drag char1 char2", "wait 12");
		Assert.Contains("sound: word_cat", output);
		Assert.Contains(output, l => l.StartsWith("scene: "));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Joins the word on show: char1 to char2, then char3 (when there is one) to the pair.
	static void Blend()
	{
		bool three = Play.Find("char3") != null;
		Play.Do("drag char1 char2", "wait 2");
		if (three)
			Play.Do("drag char3 char2");
		Play.Do("wait 16");
	}

	// A child on level 2 with each of its words played twice: the third plays master it, the level report is written and
	// level 3 follows; its nine plays master the last level, which plays on (ship again) with one idle animation per word.
	[Fact]
	public void WordSoundBlendingPlaysOnPastMasteredLevels()
	{
		Play.Start("CW_WordSoundBlending");
		PlayerPrefs.SetInt("TeacherTabFrequency_110", 20);
		CoreDataManager saved = new CoreDataManager(110);
		saved.setCurrentLevel(2);
		foreach (string word in new[] { "pig", "hen", "bed" })
			((System.Collections.Hashtable)saved.getResultDict()[word])["questionsPlayed"] = 2;
		saved.saveManager();
		Host.LoadScene("CW_WordSoundBlending");
		var output = Play.Do("wait 4");
		for (int i = 0; i < 13; i++)
			Blend();

		Assert.Contains("Sounding Out Words (110) level 2: passed", PlayerPrefs.GetString("LevelStats_110"));
		Assert.Contains("news feed: Child completed Sounding Out Words (110)", output);
		Assert.Equal(4, output.Count(l => l == "[0] sh"));
		Assert.Equal(13, output.Count(l => l == "Called once"));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// A character dropped where there is no neighbour goes back home and nothing is joined.
	[Fact]
	public void WordSoundBlendingDropInEmptySpaceSendsTheCharacterHome()
	{
		Play.Scene("CW_WordSoundBlending", "wait 4", "drag char1 -300 -320", "wait 2");

		Assert.InRange(Play.Find("char1").transform.position.x, -401f, -399f);
		Assert.Null(Play.Find("char51"));
		Assert.Equal(3, Camera.main.GetComponent<CW_WSBGameController>().stagesNeeded);
	}

	// Puzzle Spelling, a child saved on level 2 ("pig" on chicken, dumbo, sleepy): a wrong letter and a right one give their
	// sounds; the finished phrase earns the star and the next phrase follows.
	[Fact]
	public void PuzzleSpellingRightAndWrongLettersThenTheNextPhrase()
	{
		Play.Start("CW_PuzzleSpelling");
		Host.Output.Clear();
		UnityEngine.Random.seed = 1;
		Play.SavedLevel("CW_PuzzleSpelling", 184, 2);
		var output = Play.Do("wait 6");
		Assert.Equal("pig", Camera.main.GetComponent<CW_PS_GameScene>().dataManager.currentPhraseToFind);

		Play.Do("drag FloatingAlphabet(Clone) dumbo(Clone)", "wait 1");
		Assert.Equal(new[] { "sound: p", "sound: phonics_spelling_wrong_1" }, output.Where(l => l.StartsWith("sound: ")).Skip(2).Take(2));

		Play.Do("drag FloatingAlphabet(Clone) chicken(Clone)", "wait 1", "drag FloatingAlphabet(Clone) dumbo(Clone)", "wait 1",
			"drag FloatingAlphabet(Clone) sleepy(Clone)", "wait 10");

		Assert.Contains("sound: word_pig", output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(2, output.Count(l => l.StartsWith("currentPhraseToFind")));
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// A new child plays level 1. Five wrong letters in a row ("d" of "dog" on macho) skip the phrase: the next one follows with
	// no star; after the teacher's count of phrases Puzzle Spelling hands over to the next game of the loop.
	[Fact]
	public void PuzzleSpellingFiveWrongLettersSkipThePhraseThenTheGameHandsOver()
	{
		Play.Start("CW_PuzzleSpelling");
		PlayerPrefs.SetInt("TeacherTabFrequency_184", 2);
		var output = Play.Do("wait 6");
		for (int i = 0; i < 5; i++)
			Play.Do("drag FloatingAlphabet(Clone) macho(Clone)", "wait 0.5");
		Play.Do("wait 4");

		Assert.Equal(5, output.Count(l => l == "sound: d"));
		Assert.Equal(2, output.Count(l => l.StartsWith("currentPhraseToFind")));
		Assert.Equal(0, AGGameState.getStarCount());
		Assert.DoesNotContain(output, l => l.StartsWith("scene: "));

		// the next phrase ("sun" on chicken, dumbo, fly): five wrong letters again
		Play.Do("wait 4");
		for (int i = 0; i < 5; i++)
			Play.Do("drag FloatingAlphabet(Clone) dumbo(Clone)", "wait 0.5");
		Play.Do("wait 4");
		Assert.Equal(5, output.Count(l => l == "sound: s"));
		Assert.Contains(output, l => l.StartsWith("scene: "));
	}
}
