using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class IckyWorldTests
{
	/// <summary>
	/// Only lines starting with "exception:" count as failures here.
	/// </summary>
	static void NoExceptions()
	{
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("exception:"));
	}

	// Dress-Up: the blue shirt by a swipe, the guitar dragged from the shelf: Rock Star's celebration, then a saved picture.
	[Fact]
	public void DressUpCompletesRockStarAndSavesScreenshot()
	{
		// The drag on Shirts is the swipe that puts on the blue shirt. Without the guitar, Rock
		// Star is not yet matched.
		Play.Scene("ICC_Scene", "wait 2", "drag Shirts -400 -292", "wait 2", "tap CupboardSprite", "wait 1");
		Assert.DoesNotContain("Matching Character: Rock Star", Host.Output);

		// The guitar is the last item Rock Star needs.
		Play.Do("drag icc_acc_guitar.png -300 -100", "wait 4");
		Assert.Contains("Matching Character: Rock Star", Host.Output);
		Assert.Contains(Host.Output, l => l.StartsWith("sound: IC_positive_win_"));

		Play.Do("tap btnScreenshot", "wait 2");
		// The saved file's name carries the screen size, 800x1280.
		Assert.Contains(Host.Output, l => l.StartsWith("gallery: saved screen_800x1280_"));
		// Exactly one picture is in the Gallery folder, which Start emptied by giving the test a
		// fresh data folder.
		Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Gallery")));
		NoExceptions();
	}

	// A character whose data lists no accessories completes with no accessory on (Cowboy: only the hat).
	[Fact]
	public void DressUpCharacterWithoutAccessoriesCompletes()
	{
		// The hat alone matches Cowboy, whose data lists no accessories.
		Play.Scene("ICC_Scene", "wait 2", "drag Hats -400 268", "wait 3");
		Assert.Contains("Matching Character: Cowboy", Host.Output);
		// Printed when the scrollers are enabled again after the match.
		Assert.Contains("EnableAllScrollers", Host.Output);
		NoExceptions();
	}

	// A swipe that completes nobody: a cloth sound and a reaction, the reference button lights up, scrollers come back.
	[Fact]
	public void DressUpSwipeWithoutMatchEnablesReference()
	{
		Play.Scene("ICC_Scene", "wait 2");
		// A listed line ends in " tap" only for objects that take taps. The reference button
		// starts without it.
		Assert.DoesNotContain(" tap", Play.Listed("btnReference"));

		Play.Do("drag Shirts -400 -292", "wait 2");
		Assert.Contains(Host.Output, l => l.StartsWith("sound: IC_shirt"));
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("Matching Character"));
		Assert.EndsWith(" tap", Play.Listed("btnReference"));
		Assert.EndsWith(" tap", Play.Listed("Shirts"));
		NoExceptions();
	}

	// Bath Time: shower off, shampoo lather washed away by the shower, the chain's dirt scrubbed off, then the towel dries Icky.
	[Fact]
	public void BathTimeShampooScrubAndTowel()
	{
		// The first tap on ShowerTap turns the shower off. The drag on the video lathers the
		// shampoo.
		Play.Scene("IckyBathtime", "wait 2", "tap ShowerTap", "tap ShampooButton", "wait 2", "drag IckyVideo 100 300");
		Assert.Contains("sound: VO_Shampoo", Host.Output);
		Assert.NotNull(Play.Find("lather(Clone)"));

		// Turning the shower back on washes the lather away.
		Play.Do("tap ShowerTap", "wait 3");
		Assert.Null(Play.Find("lather(Clone)"));

		// Ten strokes zig-zag from x -150 to 170, between y 290 and -220, enough to clear 80% of
		// the dirt.
		Play.Do("tap Chain", "wait 5", "drag SoapBar -150 290", "drag SoapBar -150 -220", "drag SoapBar -70 -220", "drag SoapBar -70 290",
			"drag SoapBar 10 290", "drag SoapBar 10 -220", "drag SoapBar 90 -220", "drag SoapBar 90 290", "drag SoapBar 170 290", "drag SoapBar 170 -220",
			"wait 3", "tap TowelButton", "wait 5");
		Assert.Contains("sound: VO_CleanUp", Host.Output);
		Assert.Contains("sound: VO_IckyDried", Host.Output);
		NoExceptions();
	}

	// Scrubbing too little (under 80% of the dirt) leaves the towel disabled: a tap on it does nothing.
	[Fact]
	public void BathTimeTowelWaitsForCleanIcky()
	{
		// A single stroke stays under 80%.
		Play.Scene("IckyBathtime", "wait 2", "tap Chain", "wait 5", "drag SoapBar -150 290", "wait 2", "tap TowelButton", "wait 5");
		Assert.Contains("sound: SFX_Scrubbing", Host.Output);
		Assert.DoesNotContain("sound: VO_IckyDried", Host.Output);
		Assert.True(Play.Find("Towel").GetComponent<IckyBathtime_Towel>().disabled);
		NoExceptions();
	}

	// Cold water: the video pauses at the cold clips' end frames and keeps looping the shiver until the cold button is tapped again.
	[Fact]
	public void BathTimeColdWaterLoopsUntilTurnedOff()
	{
		// The wait lets the cold clips reach their end frames and the shiver loop begin.
		Play.Scene("IckyBathtime", "wait 2", "tap ColdButton", "wait 4");
		IckyBathtime_IckyVideo video = Play.Find("IckyVideo").GetComponent<IckyBathtime_IckyVideo>();
		Assert.Contains("sound: VO_ColdWater", Host.Output);
		Assert.Equal(IckyBathtime_AnimationStates.coldWaterLoop, video.state);

		Play.Do("tap ColdButton", "wait 2");
		Assert.Equal(IckyBathtime_AnimationStates.idleWithShowerOn, video.state);
		NoExceptions();
	}

	// Hot water: the fog fades in, rubbing it clears the fogged glass where the finger went, and the wipe button sends it
	// away (the code counts no wiped area): Icky idles with the shower off.
	[Fact]
	public void BathTimeHotWaterFogRubbedAndWipedAway()
	{
		Play.Scene("IckyBathtime", "wait 2", "tap HotButton", "wait 3", "drag FogImage 100 100");
		// Rubbing turns the fog texture's pixels clear where the drag went.
		Texture2D fog = (Texture2D)Play.Find("FogImage").renderer.material.mainTexture;
		Assert.Contains(Color.clear, fog.GetPixels());
		Assert.Contains("sound: SFX_SteamTap", Host.Output);

		Play.Do("wait 3", "tap WipeButton", "wait 3");
		// The wipe button removes the fog whatever share of it was rubbed.
		Assert.Null(Play.Find("Fog"));
		Assert.Equal(IckyBathtime_GameStates.showerOffIdle, Camera.main.GetComponent<IckyBathtime_MainScript>().gameState);
		NoExceptions();
	}

	// Brush Time: gargle and spit, squeeze the paste onto the brush, brush until more than 60% of the dirt is gone: the sparkle, then idle.
	[Fact]
	public void BrushTimeGarglePasteAndBrushToSparkle()
	{
		// The gargle and the spit both happen before the paste.
		Play.Scene("IckyBrushTime", "wait 2", "tap GargleCup", "wait 5", "tap BurstBubble", "wait 5");
		Assert.Contains("Gargle tapped first", Host.Output);
		Assert.Equal(AnimationStates_IckyBrushTime.idleBLinkingState_On, Play.Find("IckyVideo").GetComponent<IckyBrushTime_Video>().state);

		// Dragging the tube to -400, -250 squeezes the paste onto the brush.
		Play.Do("tap ToothPasteCollider", "wait 2", "drag ToothPasteTube -400 -250", "wait 1");
		Assert.Contains("sound: BrushTime_Squeeze", Host.Output);
		// Only once the paste is on does the brush head take taps.
		Assert.EndsWith(" tap", Play.Listed("ToothBrushHeadCollider"));

		// Three strokes clear more than 60% of the dirt.
		Play.Do("drag ToothBrushHeadCollider -496 -222", "drag ToothBrushBack 645 -120", "drag ToothBrushBack -545 -40", "wait 3");
		Assert.Contains("YEssssss", Host.Output);
		Assert.Equal(AnimationStates_IckyBrushTime.toothPaste_EndSparkle_On, Play.Find("IckyVideo").GetComponent<IckyBrushTime_Video>().state);
		// The sparkle plays out within this wait, and then Icky idles.
		Play.Do("wait 4");
		Assert.Equal(AnimationStates_IckyBrushTime.idleBLinkingState_On, Play.Find("IckyVideo").GetComponent<IckyBrushTime_Video>().state);
		NoExceptions();
	}

	// Brushing 60% of the dirt or less is the harmless mistake: no sparkle, Icky stays in the toothpaste loop.
	[Fact]
	public void BrushTimeShortBrushingKeepsTheDirt()
	{
		// Only two strokes, which do not clear more than 60%.
		Play.Scene("IckyBrushTime", "wait 2", "tap ToothPasteCollider", "wait 2", "drag ToothPasteTube -400 -250", "wait 1",
			"drag ToothBrushHeadCollider -496 -222", "drag ToothBrushBack 645 -120", "wait 3");
		Assert.Contains("sound: BrushTime_ApplyPaste", Host.Output);
		Assert.DoesNotContain("YEssssss", Host.Output);
		Assert.Equal(AnimationStates_IckyBrushTime.toothPaste_Idle_On, Play.Find("IckyVideo").GetComponent<IckyBrushTime_Video>().state);
		NoExceptions();
	}

	// The Icky World menu: the Dress-Up icon starts Dress-Up through the loading screen.
	[Fact]
	public void MenuDressUpIconLoadsDressUp()
	{
		Play.Start("IckyWorldMenu");
		// Marked as purchased after Start, because Start resets Billing.
		Billing.SetPurchased("k_IckyWorld_DressUp");
		Play.Do("tap Icon2_DressUp", "wait 6");
		Assert.Contains("scene: LoadingScreen", Host.Output);
		Assert.Contains("scene: ICC_Scene", Host.Output);
		Assert.Equal((int)AGGameIndex.k_IckyWorld_DressUp, AGGameState.currentGameIndex);
	}
}
