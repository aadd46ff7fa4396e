using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShellTests
{
	const string FishWorldFirstIcon = "\"Fish World/ScrollView/IconContainer/AGGameIconTab(Clone)\"";
	const string JungleWorldFirstIcon = "\"Jungle World/ScrollView/IconContainer/AGGameIconTab(Clone)\"";

	// A local folder the web stand-in serves (PLAYER_WEB_ROOT) with one file in it.
	static string Serve(string path, string content)
	{
		// A fresh folder for each call keeps one test's served files out of another's. The folders
		// are left in the temp directory.
		string root = Path.Combine(Path.GetTempPath(), "shell-web-" + Guid.NewGuid().ToString("N"));
		// Creates any subfolders named in the path, such as "webrequest".
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
		File.WriteAllText(Path.Combine(root, path), content);
		// Stays set until Offline clears it, which is why the tests that serve files reset it in a
		// finally block.
		Environment.SetEnvironmentVariable("PLAYER_WEB_ROOT", root);
		return root;
	}

	static void Offline()
	{
		Environment.SetEnvironmentVariable("PLAYER_WEB_ROOT", null);
	}

	static void NoExceptions(System.Collections.Generic.List<string> output)
	{
		Assert.DoesNotContain(output, l => l.StartsWith("exception:"));
	}

	// Offline, or with the config server answering 404, the splash checks expiry (first run: start date saved),
	// plays the logo video, then the home screen.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SplashChecksExpiryPlaysLogoAndGoesHome(bool serverError)
	{
		if (serverError)
			Serve("index.html", "");
		var output = Play.Scene("SplashScreen", "wait 4");
		Offline();

		// On first run the start year is saved as this year.
		Assert.Equal(DateTime.Now.Year, PlayerPrefs.GetInt("AGStartYear"));
		int video = output.FindIndex(l => l.StartsWith("video: ") && l.EndsWith("logo_animation.mp4"));
		Assert.True(video >= 0);
		// The home screen comes only after the logo video starts.
		Assert.True(output.IndexOf("scene: HomeScreen") > video);
		NoExceptions(output);
	}

	// The splash reads the server's config first: home screen disabled -> straight into the app's own game.
	[Fact]
	public void SplashConfigWithoutHomeScreenStartsCurrentGame()
	{
		Serve("IndividualAppConfig.txt", "{\"lockDays\": 30, \"disableHomeScreen\": true}");
		try {
			var output = Play.Scene("SplashScreen", "wait 4");

			Assert.Equal(30, AGGameSeparate.LockAppDays);
			Assert.DoesNotContain("scene: HomeScreen", output);
			// The game's scene must come after the loading screen, not in place of it.
			Assert.True(output.IndexOf("scene: FW_SOQ") > output.IndexOf("scene: LoadingScreen"));
		} finally {
			Offline();
		}
	}

	// Expired trial: the app's own game is no longer free, so its icon opens the subscription popup.
	[Fact]
	public void ExpiredAppLocksCurrentGame()
	{
		Play.Start("HomeScreen");
		AGGameSeparate.SaveStartingDate();
		// Moving the saved start year two years back makes the app count as expired on the next
		// splash.
		PlayerPrefs.SetInt("AGStartYear", DateTime.Now.Year - 2);
		Host.LoadScene("SplashScreen");
		var output = Play.Do("wait 4", "tap " + FishWorldFirstIcon);

		// No current game is set when the popup replaces the start.
		Assert.Equal(AGGameIndex.k_None, AGGameSeparate.currentGameIndex);
		Assert.Contains("Subscription popup: subscribe to play game k_FishWorld_CountingUpto10", output);
		Assert.DoesNotContain("scene: LoadingScreen", output);
	}

	// Expired satellite start: its own game is gone and nothing else is paid, so the loading screen goes home.
	[Fact]
	public void ExpiredInitialScreenFindsNoGameAndGoesHome()
	{
		Play.Start("HomeScreen");
		AGGameSeparate.SaveStartingDate();
		PlayerPrefs.SetInt("AGStartYear", DateTime.Now.Year - 2);
		Host.LoadScene("InitialScreen");
		var output = Play.Do("wait 2");

		Assert.Contains("scene: LoadingScreen", output);
		Assert.Equal("HomeScreen", Application.loadedLevelName);
	}

	// The satellite start screen posts its config request, applies the answer, then starts the app's game.
	[Fact]
	public void InitialScreenAppliesServerConfigAndStartsGame()
	{
		// The answer is keyed by the app id. Its "home_screen": 0 gives DisableHomeScreen true,
		// and "free_days" gives LockAppDays.
		Serve("webrequest/index.html", "{\"com.dorvoria.recognizinguppercase\": {\"free_days\": 60, \"home_screen\": 0, \"admob\": 1,"
			+ " \"banner_network\": \"AdMob\", \"interstitial_network\": \"Vungle\", \"home_banner\": {\"show\": 1, \"banner\": \"home.png\"},"
			+ " \"game_banners\": {\"show\": 0, \"parental_check\": 1}}}");
		try {
			var output = Play.Scene("InitialScreen", "wait 1");

			Assert.Equal(60, AGGameSeparate.LockAppDays);
			Assert.True(AGGameSeparate.DisableHomeScreen);
			Assert.Equal(AGAdNetwork.AGAdNetworkAdMob, AGGameSeparate.bannerNetwork);
			Assert.Equal(AGAdNetwork.AGAdNetworkVungle, AGGameSeparate.interstitialNetwork);
			Assert.Equal("home.png", AGGameSeparate.homeBannerImage);
			Assert.True(output.IndexOf("scene: FW_SOQ") > output.IndexOf("scene: LoadingScreen"));
		} finally {
			Offline();
		}
	}

	// The home screen shows the world rows (current world first after the books) and the current game starts
	// through the loading screen.
	[Fact]
	public void HomeScreenStartsCurrentGameThroughLoadingScreen()
	{
		Play.Start("HomeScreen");
		GameObject icon = GameObject.Find(FishWorldFirstIcon.Trim('"'));
		Assert.Equal("Sense of Quantity", icon.GetComponent<AGHSGameIcon>().gameNameLabel.text);
		// Rows higher on screen come first: Fish World, the current world, sits above Jungle
		// World.
		Assert.True(Play.Find("Fish World").transform.position.y > Play.Find("Jungle World").transform.position.y);

		var output = Play.Do("tap " + FishWorldFirstIcon, "wait 1");

		Assert.Contains("analytics: FishWorld_SenseofQuantity / Started Force Fully / Game started / 1", output);
		Assert.True(output.IndexOf("scene: FW_SOQ") > output.IndexOf("scene: LoadingScreen"));
		NoExceptions(output);
	}

	// A books app (the Books row its current row) shows the books first and every world's row after them.
	[Fact]
	public void HomeScreenWithTheBooksRowCurrentShowsEveryWorldRow()
	{
		// The state is reset first so that the row set next is what the home screen reads when it
		// starts.
		Play.Fresh();
		AGGameSeparate.currentWorldRow = AGWorldRow.k_BooksWorld;
		Play.Start("HomeScreen");

		GameObject jungle = Play.Find("Jungle World");
		Assert.NotNull(jungle);
		Assert.True(Play.Find("Books").transform.position.y > jungle.transform.position.y);
		foreach (string world in new[] { "Fish World", "Circus World", "Circus World K1", "Bee World", "Shape World", "Icky World", "Videos" })
			Assert.True(Play.Find(world).transform.position.y < jungle.transform.position.y);
	}

	[Fact]
	public void HomeScreenUnpaidGameOpensSubscriptionPopup()
	{
		var output = Play.Scene("HomeScreen", "tap " + JungleWorldFirstIcon, "tap SubButton");

		Assert.NotNull(Play.Find("AGSubscriptionPopup"));
		Assert.Contains("Subscription popup: subscribe to play game k_NamingFruits", output);
		Assert.Contains("billing: subscription offered (store stand-in: not bought)", output);
		Assert.DoesNotContain(output, l => l.StartsWith("scene: "));
	}

	// The rows scroll vertically: a drag up brings Circus World's row from below the screen onto it; the subscription
	// bar's info button, clear of the rows' icons, asks the store.
	[Fact]
	public void HomeScreenDragBringsCircusWorldOnScreenAndInfoButtonAsksTheStore()
	{
		Play.Start("HomeScreen");
		Transform circus = Play.Find("Circus World").transform;
		// Below -384, the row starts off the bottom of the screen.
		Assert.True(circus.position.y < -384f);

		var output = Play.Do("drag " + JungleWorldFirstIcon + " -312 -96", "wait 1", "tap InfoButton");

		Assert.InRange(circus.position.y - AGHSContants.ICON_HEIGHT, -384f, 384f);
		Assert.Contains("billing: subscription offered (store stand-in: not bought)", output);
		// The info button only asks the store; it neither opens the popup nor changes scene.
		Assert.DoesNotContain(output, l => l.StartsWith("Subscription popup") || l.StartsWith("scene: "));
	}

	[Fact]
	public void HomeScreenHoldingHomeButtonOpensDashboard()
	{
		Play.Start("HomeScreen");
		// The pointer stays down with no PointerUp. After 2 s the dashboard hasn't opened, but by
		// 3.2 s it has, so the hold time lies between them.
		Host.PointerDown(Camera.main.WorldToScreenPoint(Play.Find("HomeButton").transform.position));
		Play.Do("wait 2");
		Assert.DoesNotContain("scene: Dashboard", Host.Output);

		Play.Do("wait 1.2");

		Assert.Contains("scene: Dashboard", Host.Output);
	}

	// Ads: with a banner network set, the home screen shows the banner through the Android ad plugin.
	[Fact]
	public void HomeScreenShowsAdBanner()
	{
		Play.Fresh();
		AGGameSeparate.bannerNetwork = AGAdNetwork.AGAdNetworkAdMob;
		var output = Play.Scene("HomeScreen");

		Assert.Contains(output, l => l.StartsWith("android: new com.dorvoria.plugin.model.Credentials(0"));
		Assert.Contains(output, l => l.EndsWith(".ShowBannerAd()"));
	}

	// The loading screen passes by a game not downloaded and the games not purchased, to the next purchased one.
	[Fact]
	public void LoadingScreenSkipsGamesNotDownloadedOrPurchased()
	{
		Play.Start("HomeScreen");
		Billing.SetPurchased("k_FishWorld_SenseofQuantity");
		// The intro video game isn't downloaded and other games aren't bought, so the loading
		// screen moves on to Sense of Quantity.
		AGGameState.startGame(AGGameIndex.k_Video_Intro);
		var output = Play.Do("wait 0.5");

		Assert.Equal((int)AGGameIndex.k_FishWorld_SenseofQuantity, AGGameState.currentGameIndex);
		Assert.Contains("scene: FW_SOQ", output);
	}

	// Starting a game never makes it free: unpaid Shape Building is passed over to the app's own game; Sense of Balance
	// (no scene in the host) too, after one loading screen. Once the app expires, its own game started is passed over too,
	// to a bought Sense of Balance, whose scene can't load: the home screen follows, not the same game again.
	[Fact]
	public void WorldMenuStartsNoUnpaidGame()
	{
		var output = Play.Scene("ShapeWorldMenu", "tap Icon1", "wait 1");
		Assert.DoesNotContain("scene: SHW_Scene", output);
		Assert.Contains("scene: FW_SOQ", output);

		output = Play.Scene("ShapeWorldMenu", "tap Icon3", "wait 2");
		// Only one loading screen: Sense of Balance has no scene, and the start falls back to the
		// app's own game.
		Assert.Single(output, "scene: LoadingScreen");
		Assert.Equal("FW_SOQ", Application.loadedLevelName);

		AGGameSeparate.SaveStartingDate();
		PlayerPrefs.SetInt("AGStartYear", DateTime.Now.Year - 2);
		// Called directly, since no splash runs here to check expiry.
		AGGameSeparate.CheckIfExpired();
		Billing.SetPurchased("k_ShapeWorld_SenseOfBalance");
		// Only the lines after this count belong to the restart below.
		int before = output.Count;
		AGGameState.startGame(AGGameIndex.k_FishWorld_SenseofQuantity);
		Play.Do("wait 2");
		Assert.Single(output.Skip(before), "scene: LoadingScreen");
		// The home screen follows rather than another attempt at Sense of Balance.
		Assert.Equal("HomeScreen", Application.loadedLevelName);
	}

	// The storybook loading screen copies the built-in book videos to persistentDataPath, then opens the reader.
	[Fact]
	public void StoryBookLoadingCopiesVideosAndOpensReader()
	{
		AGGameState.currentBookIndex = AGBookIndex.k_Book_ItsyBitsySpider;
		var output = Play.Scene("LoadingScreenStoryBooks", "wait 0.5");

		Assert.True(DownloadUtility.doesFileExist("intro_storybooks.mp4"));
		Assert.True(DownloadUtility.doesFileExist("itsy_bitsy_spider.mp4"));
		Assert.Contains("scene: AGMediaPlayerScene", output);
	}

	// Opened straight, the download scene fetches the home screen's first book to download, which the reader then reads.
	[Fact]
	public void StoryBookDownloadFetchesBookThenReaderReadsIt()
	{
		Serve("downloads/icky_had_a_lamb.mp4", "video");
		try {
			// 7.5 s lets the download finish before NickNack is dragged in the reader.
			var output = Play.Scene("StoryBookDownload", "wait 7.5", "drag NickNack -200 -347", "wait 4");

			Assert.True(DownloadUtility.isBookDownloaded(AGBookIndex.k_Book_IckysLamb));
			Assert.Contains("scene: AGMediaPlayerScene", output);
			Assert.Contains("sound: icky_had_a_lamb_voiceover", output);
			NoExceptions(output);
		} finally {
			Offline();
		}
	}

	[Fact]
	public void StoryBookDownloadOfflineStaysAndSavesNothing()
	{
		Play.Fresh();
		// Nothing is served, so the download runs offline.
		AGGameState.currentBookName = "icky_had_a_lamb";
		var output = Play.Scene("StoryBookDownload", "wait 0.5");

		Assert.Contains("Download failed: icky_had_a_lamb.mp4 (offline)", output);
		Assert.False(DownloadUtility.isBookDownloaded(AGBookIndex.k_Book_IckysLamb));
		Assert.DoesNotContain("scene: AGMediaPlayerScene", output);
	}

	// Services where games call them (the star, video, ads and analytics show in the games' and shell's tests): a game's
	// button dims while held (AGButtonStateColor) and the top menu's home button shows its pressed picture (AGButtonStateImage).
	[Fact]
	public void GameButtonsShowTheirPressedStateWhileHeld()
	{
		Play.Start("SHW_CustomisingByStickers");
		Renderer next = Play.Find("NextButton").renderer;
		Host.PointerDown(Camera.main.WorldToScreenPoint(next.transform.position));
		Play.Do("wait 0.1");
		// The button is dimmed to alpha 0.5 while held and back at 1 after release.
		Assert.Equal(0.5f, next.material.color.a);
		Host.PointerUp();
		Play.Do("wait 0.1");
		Assert.Equal(1f, next.material.color.a);

		Play.Start("CW_SingAlongSong");
		Renderer home = Play.Find("HomeButton").renderer;
		Host.PointerDown(Camera.main.WorldToScreenPoint(home.transform.position));
		Play.Do("wait 0.1");
		Assert.Equal("Game-ModeSwith-button_Selected-hd", home.material.mainTexture.name);
		Host.PointerUp();
		Play.Do("wait 0.1");

		// Releasing the held home button is what goes home.
		Assert.Contains("scene: HomeScreen", Host.Output);
		NoExceptions(Host.Output);
	}

	// A game's answered question (Word Sound Blending: "sun" blended) is kept in its category's core data, which a new
	// CoreDataManager for the category reads back; the category's other words start unplayed.
	[Fact]
	public void AnsweredQuestionIsReadBackByANewCoreDataManager()
	{
		// Dragging the characters together blends "sun"; the 12 s wait lets the answer be saved.
		Play.Scene("CW_WordSoundBlending", "wait 4", "drag char1 char2", "wait 2", "drag char3 char2", "wait 12");

		// 110 is the category whose core data holds this game's words.
		System.Collections.Hashtable results = new CoreDataManager(110).getResultDict();
		Assert.Equal(1, AGGameState.GetAsInt(((System.Collections.Hashtable)results["sun"])["solved"]));
		Assert.False((bool)((System.Collections.Hashtable)results["cat"])["hasMastered"]);
	}
}
