using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CircusWorldSortingTests
{
	static int Index(List<string> output, string line)
	{
		return output.IndexOf(line);
	}

	static void NoExceptions(List<string> output)
	{
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	[Fact]
	public void StackSortingWrongDropFailsRightDropsStackAndEndWithStar()
	{
		// Bumper Car's saved level ("CurrentLevel") leaves Stack Sorting on its own: level 1's ball and cat
		Play.Start("CW_StackSorting");
		PlayerPrefs.SetInt("CurrentLevel", 2);
		Host.LoadScene("CW_StackSorting");
		List<string> output = Play.Do("wait 4", "drag Cat Platform_Blue_1", "wait 3");

		// the cat dropped on the "b" section: cross, fail sound, the object's name and the section's sound
		int fail = Index(output, "sound: Sorting_fail1");
		Assert.True(fail > 0);
		Assert.Equal(new[] { "sound: CatVoice", "sound: phonics_initial_wrong_1", "sound: sound_b" }, output.Skip(fail + 1).Take(3));

		// the ball on its own section stacks on the section's platform
		Play.Do("drag Ball Platform_Blue_1", "wait 2");
		Assert.Equal(new Vector3(260f, -150f + 72.75f, -100f), Play.Find("Ball").transform.position);
		output = Play.Do("drag Cat Platform_Pink_1", "wait 4");
		Assert.Contains("sound: BallVoice", output);
		int end = output.LastIndexOf("sound: Sorting_success_01");
		Assert.True(end > fail);
		Assert.Equal(1, AGGameState.getStarCount());
		// the next cart: the cart's tally is saved and keeps the child on level 1 (one wrong drop), and the level's cart comes in
		Assert.True(PlayerPrefs.HasKey("CoreData_193"));
		Assert.Contains("progression: category 193 level 1 -> 1 (threshold 0.5, attempts 3, corrects 2)", output);
		Assert.Equal(1, PlayerPrefs.GetInt("SS_CurrentLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Contains("sound: Sorting_cart01", output.Skip(end));
		NoExceptions(output);
	}

	// Stack Sorting II (the loading screen's index 25) plays its own data with its own assets (CW_StackSortingII/).
	[Fact]
	public void StackSortingIIPlaysItsOwnDataAndAssets()
	{
		Play.Fresh();
		AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_StackSortingII;
		List<string> output = Play.Scene("CW_StackSorting", "wait 4", "drag Moon Platform_Blue_1", "wait 2");

		Assert.Equal(new[] { "sound: sound_m", "sound: MoonVoice" }, output.SkipWhile(l => l != "sound: Sorting_drag").Where(l => l.StartsWith("sound: ")).Skip(1).Take(2));
		Assert.Equal("StackSorting02_Sun_iPad-hd", Play.Find("Sun").transform.FindChild("Sun").renderer.material.mainTexture.name);
		NoExceptions(output);
	}

	// The displayed balloon whose letter is (or is not) the letter.
	static string Balloon(string letter, bool isLetter)
	{
		for (int i = 1; i <= 3; i++) {
			CW_SG_ShootingTarget target = Play.Find("Target" + i).GetComponent<CW_SG_ShootingTarget>();
			if (target.state == TargetStates.displayed && (target.letter.GetComponent<TextMesh>().text == letter) == isLetter)
				return "Target" + i;
		}
		return null;
	}

	[Fact]
	public void ShootingGalleryWrongLetterExplainsRoundEndsOnTheNeededHitsThenTheGameHandsOver()
	{
		Play.Scene("CW_ShootingGallery", "wait 3");
		PlayerPrefs.SetInt("TeacherTabFrequency_128", 2);
		List<string> output = Play.Do("tap " + Balloon("B", false), "wait 3");
		Assert.Contains("sound: SG_gun_fire_01", output);
		Assert.True(output.Contains("sound: phonemes_wrong_1_1") || output.Contains("sound: phonemes_wrong_2"));

		// one hit of the two needed: the balloon pops, the round goes on
		int from = output.Count;
		output = Play.Do("tap " + Balloon("B", true), "wait 2");
		Assert.Contains("sound: sound_B", output.Skip(from));
		Assert.Contains(output.Skip(from), l => l.StartsWith("sound: SG_baloon_pop_0"));
		Assert.Equal(0, AGGameState.getStarCount());
		Assert.False(PlayerPrefs.HasKey("CoreData_128"));

		// the second hit ends the round with the star, its result is saved and the next round comes
		from = output.Count;
		output = Play.Do("tap " + Balloon("B", true), "wait 7");
		Assert.Contains("sound: all_correct_5", output.Skip(from));
		Assert.Contains("<key>levelCorrects</key>\n<integer>2</integer>", PlayerPrefs.GetString("CoreData_128"));
		Assert.Equal(1, AGGameState.getStarCount());

		// the teacher's count of rounds (2): the second round's two hits end the game, which hands over
		Play.Do("tap " + Balloon("B", true), "wait 2");
		output = Play.Do("tap " + Balloon("B", true), "wait 5");
		Assert.Equal(2, AGGameState.getStarCount());
		Assert.Contains("scene: LoadingScreen", output);
		NoExceptions(output);
	}

	// Two rounds without a miss pass level 1, the last of Recognizing Uppercase Letters (128): the skill is saved as completed,
	// and a later passed level does not announce it again.
	[Fact]
	public void ShootingGalleryLastLevelPassedSavesTheSkillCompleted()
	{
		Play.Scene("CW_ShootingGallery", "wait 3");
		foreach (string wait in new[] { "wait 2", "wait 7", "wait 2", "wait 7" })
			Play.Do("tap " + Balloon("B", true), wait);
		Assert.Contains("progression: category 128 level 1 -> 1 (threshold 0, attempts 4, corrects 4)", Host.Output);
		Assert.Equal(AGGameProgressionState.AGGameProgressionStateComplete, new CoreDataManager(128).getCategoryStatus());

		foreach (string wait in new[] { "wait 2", "wait 7", "wait 2", "wait 7" })
			Play.Do("tap " + Balloon("B", true), wait);
		Assert.Single(Host.Output, "news feed: Child completed Recognizing Uppercase Letters (128)");
		NoExceptions(Host.Output);
	}

	// The K1 indexes open Find the Alphabet and Shooting Gallery on their own data (lowercase letters): a right answer ends the
	// question and its result is saved under the K1 skill (193 Initial Consonant Sounds, 129 Recognizing Lowercase Letters).
	[Fact]
	public void FindAlphabetAndShootingGalleryK1PlayTheirOwnData()
	{
		Play.Fresh();
		AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_FindTheAlphabet_K1;
		Play.Scene("CW_FindAlphabetGame", "wait 2");
		string asked = Play.Find("Main Camera").GetComponent<CW_FA_MainSceneScript>().dataManager.currentLetterToFind;
		List<string> output = Play.Do(TapCharacter(asked, true), "wait 6");
		Assert.Contains("sound: all_correct_5", output);
		Assert.True(PlayerPrefs.HasKey("CoreData_193"));
		NoExceptions(output);

		Play.Fresh();
		AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_ShootingGallery_K1;
		Play.Scene("CW_ShootingGallery", "wait 3");
		Play.Do("tap " + Balloon("b", true), "wait 2");
		output = Play.Do("tap " + Balloon("b", true), "wait 3");
		Assert.Contains("sound: all_correct_5", output);
		Assert.True(PlayerPrefs.HasKey("CoreData_129"));
		NoExceptions(output);
	}

	// Find the Alphabet K1 plays the level saved in its skill (193, shared with Stack Sorting): level 2's letters b, d, f.
	[Fact]
	public void FindAlphabetK1PlaysTheSavedLevel()
	{
		Play.Fresh();
		AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_FindTheAlphabet_K1;
		Play.Start("CW_FindAlphabetGame");
		Play.SavedLevel("CW_FindAlphabetGame", 193, 2);
		Play.Do("wait 2");
		Assert.Contains("currentLevel : 2", Host.Output);
		Assert.Contains(Play.Find("Main Camera").GetComponent<CW_FA_MainSceneScript>().dataManager.currentLetterToFind, new[] { "B", "D", "F" });
	}

	static string Asked()
	{
		return Play.Find("RequiredLetter").GetComponent<TextMesh>().text;
	}

	[Fact]
	public void HideAndSeekWrongCharacterGetsNoRightOnesFillTheStagesAndEndWithStar()
	{
		Play.Scene("CW_HideAndSeek", "wait 6");
		// the saved level (a new child's level 1) is played: it has data
		Assert.DoesNotContain("Exception: not data for current level available ... trying level1 ...", Host.Output);
		// C and D hide but are never asked for
		string other = new[] { "C", "c", "D", "d" }.First(n => Play.Find(n) != null);
		List<string> output = Play.Do("tap " + other, "wait 3");
		Assert.True(output.Contains("sound: all_wrong_2") || output.Contains("sound: all_wrong_1"));

		string first = Asked();
		output = Play.Do("tap " + first, "wait 3");
		Assert.Contains("sound: letter_" + first, output);
		Assert.True(Play.Find(first).GetComponent<HS_CharacterScriptMain>().isAnswered);
		string second = Asked();
		Assert.NotEqual(first.ToLower(), second.ToLower());

		output = Play.Do("tap " + second, "wait 3");
		Assert.Contains("sound: all_praise_3", output);
		Assert.Contains("sound: hideandseek_win_new", output);
		Assert.Equal(1, AGGameState.getStarCount());
		NoExceptions(output);
	}

	// A press on the wire released on the character holding (or not holding) the letter: the tap is the finger's release.
	static string TapCharacter(string letter, bool holding)
	{
		foreach (CW_Character character in Play.Find("AllCharacters").GetComponentsInChildren<CW_Character>())
			if ((character.alphabet == letter) == holding)
				return "drag AllCharacters " + character.transform.position.x + " " + character.transform.position.y;
		return null;
	}

	[Fact]
	public void FindAlphabetWrongCharacterJumpsOffRightOneEndsTheQuestion()
	{
		Play.Scene("CW_FindAlphabetGame", "wait 2");
		string asked = Play.Find("Main Camera").GetComponent<CW_FA_MainSceneScript>().dataManager.currentLetterToFind;
		Assert.Contains("sound: letter_" + asked, Host.Output);

		List<string> output = Play.Do(TapCharacter(asked, false), "wait 2");
		Assert.Contains("sound: ABCMenu_minion_jump_off", output);
		Assert.Contains("sound: phonemes_wrong_2", output);
		Assert.Equal(3, Play.Find("AllCharacters").GetComponentsInChildren<CW_Character>().Length);

		int from = output.Count;
		output = Play.Do(TapCharacter(asked, true), "wait 6");
		Assert.Contains(output.Skip(from), l => l.StartsWith("sound: ABCMenu_minion_cute_"));
		Assert.Contains("sound: all_correct_5", output.Skip(from));
		Assert.Equal(1, AGGameState.getStarCount());
		// the next question: a new wire of four characters and its instruction
		Assert.Equal(4, Play.Find("AllCharacters").GetComponentsInChildren<CW_Character>().Length);
		Assert.Contains("sound: all_find_todo_4_1", output.Skip(from));
		NoExceptions(output);
	}
}
