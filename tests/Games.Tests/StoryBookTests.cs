using System.Linq;
using UnityEngine;
using Xunit;

public class StoryBookTests
{
	// Sing-Along: intro (9 s + 3 s pause) and the first guide phrase end by 17 s; each phrase then waits for NickNack.
	// The shipped phrases run 250 units in 4 s: NickNack held 120 ahead of the start stays within the 150 margin.
	// With the teacher's question count at 0 the first star also ends the game: the next game in the loop loads.
	[Fact]
	public void SingAlongSongPhrasesTracedInTimeEarnTheStarThenTheNextGame()
	{
		Play.Start("CW_SingAlongSong");
		// A count of 0 means the first star ends the game.
		PlayerPrefs.SetInt("TeacherTabFrequency_" + SAS_Constants.SingAlongSong_CATEGORY_ID, 0);

		// -263 is 120 ahead of the phrase start at -383 (the reset position checked in the next
		// test), inside the 150 margin.
		Play.Do("wait 17", "drag NickNack -263 -348", "wait 10", "drag NickNack 37 -348", "wait 6");

		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Contains("scene: LoadingScreen", Host.Output);
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("exception:") || l.Contains("all_prompt_"));
	}

	[Fact]
	public void SingAlongSongTracingFarAheadPromptsAndRestartsThePhrase()
	{
		// Dragging to the end star is beyond the 150 margin ahead.
		Play.Scene("CW_SingAlongSong", "wait 17", "drag NickNack EndStar", "wait 2");

		Assert.Contains("sound: all_prompt_faster_3", Host.Output);
		// The phrase restarts with NickNack back at -383.
		Assert.Equal(-383f, Play.Find("NickNack").transform.position.x, 1);
		Assert.Equal(0, AGGameState.getStarCount());
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("exception:"));
	}

	// Bought, the Sing-Along starts through the loading screen, which copies its video (ABCSong.mp4) where the game plays it from.
	[Fact]
	public void SingAlongSongPlaysItsVideoCopiedByTheLoadingScreen()
	{
		Play.Start("HomeScreen");
		Billing.SetPurchased("k_CircusWorld_ReadingFromLeftToRight");
		AGGameState.startGame(AGGameIndex.k_CircusWorld_ReadingFromLeftToRight);
		Play.Do("wait 1");

		Assert.True(DownloadUtility.doesFileExist(SAS_Constants.STORY_TO_PLAY));
		Assert.Contains("video: file://" + Application.persistentDataPath + "/ABCSong.mp4", Host.Output);
	}

	// The reader's top menu: its home button, or Escape, goes home.
	[Fact]
	public void StoryBookHomeButtonOrEscapeGoesHome()
	{
		Assert.Contains("scene: HomeScreen", Play.Scene("AGMediaPlayerScene", "wait 1", "tap HomeButton"));
		Assert.Contains("scene: HomeScreen", Play.Scene("AGMediaPlayerScene", "wait 1", "key Escape"));
	}

	// Storybook: the intro video (122 frames) and the book's intro page end by 7 s; page 1 waits for NickNack.
	[Fact]
	public void StoryBookDragOnAStoryPageReadsItsVoiceOverAndTurnsThePage()
	{
		Play.Scene("AGMediaPlayerScene", "wait 7");
		// Page 1 waits with NickNack at its start, x -312.
		Assert.Equal(-312f, Play.Find("NickNack").transform.position.x, 1);
		int before = Host.Output.Count;

		Play.Do("drag NickNack -200 -347", "wait 4");

		Assert.Contains("sound: itsy_bitsy_spider_voiceover", Host.Output.Skip(before));
		// The page turn leaves NickNack at -12, 300 further on.
		Assert.Equal(-12f, Play.Find("NickNack").transform.position.x, 1);
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("exception:"));
	}

	[Fact]
	public void StoryBookPlayStopButtonReadsTheBookToItsEndAndStartsOver()
	{
		Play.Scene("AGMediaPlayerScene", "wait 7");
		int before = Host.Output.Count;

		Play.Do("tap PlayStopButton", "wait 2");
		// NickNack is hidden while the book reads itself.
		Assert.Null(Play.Find("NickNack"));

		Play.Do("wait 3.5");

		Assert.Contains(Host.Output.Skip(before), l => l.Contains("MP_OnPause AutoMode"));
		// Read automatically, the page's voice-over line never appears.
		Assert.DoesNotContain("sound: itsy_bitsy_spider_voiceover", Host.Output.Skip(before));
		Assert.Equal(-312f, Play.Find("NickNack").transform.position.x, 1);
	}
}
