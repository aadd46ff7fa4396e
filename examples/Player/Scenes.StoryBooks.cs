// The storybook scenes: the Sing-Along Song (CW_SingAlongSong) and the storybook reader (AGMediaPlayerScene).
// Both lay out a 1024x768 screen one world unit a pixel, their objects at z -15..-29, so the camera stands further back.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterStoryBooks()
	{
		Host.RegisterScene("CW_SingAlongSong", SingAlongSong);
		Host.RegisterScene("AGMediaPlayerScene", StoryBookReader);
	}

	static GameObject StoryBooksCamera()
	{
		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -500f);
		camera.GetComponent<Camera>().orthographicSize = 384f;
		return camera;
	}

	// A scene object with a (placeholder) mesh; tapped ones get a box of the given size.
	static GameObject StoryBooksPart(string name, Vector2 tapSize)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		if (tapSize != Vector2.zero)
			go.AddComponent<BoxCollider>().size = new Vector3(tapSize.x, tapSize.y, 1f);
		return go;
	}

	static void SingAlongSong()
	{
		RegisterCommonPrefabs();
		Host.Prefab(SAS_Constants._BUBBLE_PARTICLE_SYSTEM, "BubblesParticleSystem").AddComponent<ParticleSystem>();

		GameObject camera = StoryBooksCamera();
		camera.AddComponent<SAS_MediaPlayer>();
		camera.AddComponent<SAS_SoundManager>();
		AGTopMenu topMenu = camera.AddComponent<AGTopMenu>();
		topMenu.homeButton = StoryBooksPart("HomeButton", Vector2.one);
		topMenu.homeButton.transform.position = new Vector3(0f, 0f, -100f);

		SAS_GameController game = camera.AddComponent<SAS_GameController>();
		game.nickNack = StoryBooksPart("NickNack", new Vector2(64f, 64f));
		game.hiddenNickNack = StoryBooksPart("HiddenNickNack", Vector2.zero);
		game.endStar = StoryBooksPart("EndStar", Vector2.zero);
		game.storyTraceBall = StoryBooksPart("StoryTraceBall", Vector2.zero);
		game.storyTraceHalfBall = StoryBooksPart("StoryTraceHalfBall", Vector2.zero);
		game.storyTraceBar = StoryBooksPart("StoryTraceBar", new Vector2(19f, 33f));
		game.bubblesParticleContainer = new GameObject("BubblesParticleContainer");
		game.agAudioController = new GameObject("AudioController").AddComponent<SAS_AudioController>();
	}

	static void StoryBookReader()
	{
		RegisterCommonPrefabs();
		// Opened straight (not from a book icon, which sets it): the app's built-in book, as LoadingScreenStoryBooks defaults to.
		if (AGGameState.currentBookIndex == AGBookIndex.k_None)
			AGGameState.currentBookIndex = AGBookIndex.k_Book_ItsyBitsySpider;

		GameObject camera = StoryBooksCamera();
		camera.AddComponent("AGMediaPlayer");
		AGTopMenuStoryBooks topMenu = camera.AddComponent<AGTopMenuStoryBooks>();
		topMenu.homeButton = StoryBooksPart("HomeButton", Vector2.one);
		topMenu.homeButton.transform.position = new Vector3(0f, 0f, -100f);
		SB_GameController game = camera.AddComponent<SB_GameController>();
		game.nickNack = StoryBooksPart("NickNack", Vector2.zero);
		game.nickNack.AddComponent<BoxCollider>();
		game.endStar = StoryBooksPart("EndStar", Vector2.zero);
		game.playStopButton = StoryBooksPart("PlayStopButton", new Vector2(80f, 80f));
		game.playStopButton.transform.position = new Vector3(440f, -320f, -30f);
		game.storyTraceBall = StoryBooksPart("StoryTraceBall", Vector2.zero);
		game.storyTraceBar = StoryBooksPart("StoryTraceBar", Vector2.zero);
		game.background = StoryBooksPart("Background", Vector2.zero);
	}
}
