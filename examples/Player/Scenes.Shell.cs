// The shell's scenes: splash, satellite start, home screen, loading screens, and the prefabs the games share.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Hands the host each shell scene's name together with the static method that builds it. Each
	/// builder below registers the common prefabs before anything else.
	/// </summary>
	static partial void RegisterShell()
	{
		Host.RegisterScene("SplashScreen", SplashScreen);
		Host.RegisterScene("InitialScreen", InitialScreen);
		Host.RegisterScene("HomeScreen", HomeScreen);
		Host.RegisterScene("LoadingScreen", LoadingScreen);
		Host.RegisterScene("LoadingScreenStoryBooks", LoadingScreenStoryBooks);
		Host.RegisterScene("StoryBookDownload", StoryBookDownload);
	}

	// A named child with a renderer (and a box collider of that size when size is not zero).
	static GameObject Part(string name, Transform parent, float x, float y, Vector2 size)
	{
		// Position is set after parenting, so x and y are local to the parent when one is given
		// and are world coordinates when parent is null. A MeshRenderer is always added, and a
		// zero size means the part gets no collider and cannot be hit by a raycast.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		go.AddComponent<MeshRenderer>();
		if (size != Vector2.zero)
			go.AddComponent<BoxCollider>().size = new Vector3(size.x, size.y, 1f);
		return go;
	}

	/// <summary>
	/// A text part is a Part with no collider, so a label never intercepts touches meant for the
	/// parts behind it.
	/// </summary>
	static TextMesh Label(string name, Transform parent, float x, float y)
	{
		GameObject go = Part(name, parent, x, y, Vector2.zero);
		return go.AddComponent<TextMesh>();
	}

	// The shell's screens are laid out in design pixels: 1024x768 around the origin.
	static GameObject ShellCamera()
	{
		GameObject camera = MainCamera();
		// An orthographic size is half the view height, so 384 shows 768 units vertically: one
		// unit per design pixel.
		camera.camera.orthographicSize = 384f;
		return camera;
	}

	static void SplashScreen()
	{
		RegisterCommonPrefabs();
		GameObject camera = ShellCamera();
		// This component is added by type name rather than by generic type.
		camera.AddComponent("AGMediaPlayer");
		camera.AddComponent<SplashScreenController>();
	}

	static void InitialScreen()
	{
		RegisterCommonPrefabs();
		ShellCamera();
		GameObject loader = Part("LoaderScreen", null, 0f, 0f, Vector2.zero);
		// The loader part is created first so it can be handed to the initial-screen component.
		new GameObject("AGInitialScreen").AddComponent<AGInitialScreen>().loaderScreen = loader;
	}

	static void HomeScreen()
	{
		RegisterCommonPrefabs();
		// Both prefab sets are registered before the camera and its HomeScreenNew component are
		// created.
		RegisterHomeScreenPrefabs();
		GameObject camera = ShellCamera();
		GameObject sideMenuBg = Part("SideMenuBg", null, 0f, 0f, Vector2.zero);
		GameObject sideMenu = Part("SideMenu", null, 0f, 0f, Vector2.zero);
		HomeScreenNew home = camera.AddComponent<HomeScreenNew>();
		home.sideMenuBg = sideMenuBg;
		home.sideMenu = sideMenu;
		// The side menu sits at the origin, so x = -462 puts its children 50 pixels in from the
		// left edge (-512 + 50).
		home.homeButton = Part("HomeButton", sideMenu.transform, -462f, 334f, new Vector2(80f, 80f));
		home.childImage = Part("ChildImage", sideMenu.transform, -462f, 220f, Vector2.zero);
		home.childSwitchButton = Part("ChildSwitchButton", sideMenu.transform, -462f, 150f, new Vector2(60f, 60f));
		home.childName = Label("ChildName", sideMenu.transform, -462f, 180f);
		home.starCount = Label("StarCount", sideMenu.transform, -462f, 100f);
		home.studyTime = Label("StudyTime", sideMenu.transform, -462f, 60f);
		home.introSource = camera.AddComponent<AudioSource>();
		home.introSource.clip = Resources.Load<AudioClip>("HomeScreenNew/Sounds/home_screen_intro");
		// the rows' vertical scroll view: from the top left of the rows down to the subscription bar
		GameObject rows = new GameObject("WorldRows");
		GameObject rowContainer = new GameObject("RowContainer");
		rowContainer.transform.parent = rows.transform;
		// From (-412, 324), the 924 x 648 scroller reaches x = -412 + 924 = 512, the right edge,
		// and y = 324 - 648 = -324. That leaves the band down to the bottom edge at -384 for the
		// bar at y = -354.
		rows.transform.position = new Vector3(-412f, 324f, 0f);
		home.worldRowsScrollView = rows.AddComponent<AGScrollView>();
		home.worldRowsScrollView.scrollerSize = new Vector2(924f, 648f);
		home.worldRowsScrollView.contentPivot = AGScrollViewContentPivot.AGScrollViewContentTopLeft;
		home.worldRowsScrollView.contentGameObject = rowContainer;
		GameObject bar = Part("SubscriptionBar", null, 50f, -354f, Vector2.zero);
		AGHSSubscriptionBar subscriptionBar = bar.AddComponent<AGHSSubscriptionBar>();
		// in the side column, above SubButton: the rows' icons scroll over the rest of the bar
		subscriptionBar.infoButton = Part("InfoButton", bar.transform, -512f, 84f, new Vector2(60f, 60f));
		subscriptionBar.enrollmentStatusText = Label("EnrollmentStatus", bar.transform, 0f, 0f);
		// SubButton is not a child of the bar and is not stored on it, so it keeps its own world
		// position in the side column.
		Part("SubButton", null, -462f, -354f, new Vector2(80f, 60f)).AddComponent<AGHSSubButton>();
	}

	// A world row (name, picture, scroll view of icons), the game/book icons the rows instantiate, the download error popup.
	static void RegisterHomeScreenPrefabs()
	{
		// Children are built under the prefab root that Host.Prefab returns, so they become part
		// of the prefab.
		GameObject row = Host.Prefab("HomeScreenNew/Prefabs/AGWorldRow", "AGWorldRow");
		TextMesh worldName = Label("WorldName", row.transform, 0f, 20f);
		GameObject worldImage = Part("WorldImage", row.transform, -50f, -100f, Vector2.zero);
		GameObject scroll = new GameObject("ScrollView");
		scroll.transform.parent = row.transform;
		GameObject container = new GameObject("IconContainer");
		container.transform.parent = scroll.transform;
		AGScrollView scrollView = scroll.AddComponent<AGScrollView>();
		// Each row scrolls horizontally through one line of icons: as wide as the home screen's
		// rows and one icon tall.
		scrollView.scrollerSize = new Vector2(924f, AGHSContants.ICON_HEIGHT);
		scrollView.contentPivot = AGScrollViewContentPivot.AGScrollViewContentTopLeft;
		scrollView.contentGameObject = container;
		AGHSWorldRow worldRow = row.AddComponent<AGHSWorldRow>();
		worldRow.worldNameTextMesh = worldName;
		worldRow.scrollView = scrollView;
		worldRow.iconContainer = container;
		worldRow.worldImage = worldImage;

		// All four icon prefabs get the same children and the same AGHSGameIcon wiring; they
		// differ only in path and name.
		foreach (string icon in new string[] { "AGGameIconTab", "AGBookIconTab", "AGGameIcon", "AGBookIcon" }) {
			GameObject go = Host.Prefab("HomeScreenNew/Prefabs/" + icon, icon);
			TextMesh label = Label("GameNameLabel", go.transform, 0f, -90f);
			GameObject image = Part("IconImage", go.transform, 0f, 0f, Vector2.zero);
			GameObject topLayer = Part("TopLayer", go.transform, 0f, 0f, Vector2.zero);
			GameObject overlay = Part("Overlay", go.transform, 0f, 0f, Vector2.zero);
			GameObject progressBar = new GameObject("ProgressBar");
			progressBar.transform.parent = go.transform;
			progressBar.AddComponent<SpriteRenderer>();
			// The cross sits at the icon's upper-left corner, with its own 40 x 40 collider.
			GameObject cross = Part("CrossButton", go.transform, -70f, 70f, new Vector2(40f, 40f));
			BoxCollider box = go.AddComponent<BoxCollider>();
			// The icon's own collider is 20 units smaller than the icon on each axis, which is 10
			// per side. It is shifted -5 on z, off the plane of its children.
			box.size = new Vector3(AGHSContants.ICON_WIDTH - 20f, AGHSContants.ICON_HEIGHT - 20f, 1f);
			box.center = new Vector3(0f, 0f, -5f);
			AGHSGameIcon gameIcon = go.AddComponent<AGHSGameIcon>();
			gameIcon.gameNameLabel = label;
			gameIcon.iconImage = image;
			gameIcon.topLayer = topLayer;
			gameIcon.overlay = overlay;
			gameIcon.progressBar = progressBar;
			gameIcon.crossButton = cross;
			gameIcon.progressScript = progressBar.AddComponent<AGHSProgress>();
		}

		GameObject error = Host.Prefab("HomeScreenNew/Prefabs/AGErrorPopup", "AGErrorPopup");
		// y = 450 is above the top edge at 384, so the popup starts out of view.
		error.transform.position = new Vector3(0f, 450f, -50f);
		error.AddComponent<MeshRenderer>();
		// A 600 x 70 collider on the popup root gives it a touch area without a child part.
		error.AddComponent<BoxCollider>().size = new Vector3(600f, 70f, 1f);
		error.AddComponent<AGHSDownloadError>();
	}

	static void LoadingScreen()
	{
		RegisterCommonPrefabs();
		GameObject camera = ShellCamera();
		LoadingScreens loading = camera.AddComponent<LoadingScreens>();
		loading.loadingScreen = Part("LoadingScreen", null, 0f, 0f, Vector2.zero);
		// TopBar's centre is 61 pixels below the top edge (384 - 323).
		loading.topBar = Part("TopBar", null, 0f, 323f, Vector2.zero);
	}

	static void LoadingScreenStoryBooks()
	{
		RegisterCommonPrefabs();
		GameObject camera = ShellCamera();
		// Same layout as LoadingScreen, but driven by the storybook loading component.
		LoadingScreenStoryBooks loading = camera.AddComponent<LoadingScreenStoryBooks>();
		loading.loadingScreen = Part("LoadingScreen", null, 0f, 0f, Vector2.zero);
		loading.topBar = Part("TopBar", null, 0f, 323f, Vector2.zero);
	}

	static void StoryBookDownload()
	{
		RegisterCommonPrefabs();
		// Opened straight (not after a book was chosen, which names it): the home screen's first book to download.
		if (AGGameState.currentBookName == null) {
			// Index and name are set together so the two describe the same book.
			AGGameState.currentBookIndex = AGBookIndex.k_Book_IckysLamb;
			AGGameState.currentBookName = "icky_had_a_lamb";
		}
		ShellCamera().AddComponent<StoryBookDownload>();
	}

	// Prefabs every scene with a top menu, a star reward or a video instantiates; each builder that needs them calls this.
	internal static void RegisterCommonPrefabs()
	{
		// The star prefab gets a sprite child and a dust child, both handed to StarAnimation.
		GameObject star = Host.Prefab("Prefabs/StarAnimation", "StarAnimation");
		GameObject starChild = new GameObject("Star");
		starChild.transform.parent = star.transform;
		starChild.AddComponent<SpriteRenderer>();
		GameObject dust = new GameObject("StarDust");
		dust.transform.parent = star.transform;
		// The dust is built inactive, so it stays hidden until something activates it.
		dust.SetActive(false);
		StarAnimation animation = star.AddComponent<StarAnimation>();
		animation.Star = starChild;
		animation.StarDust = dust;

		// The child-image prefab is registered under ChildImage's own path constant, with a count
		// text child and a picture child.
		GameObject childImage = Host.Prefab(ChildImage.PREFAB_PATH, "StarCountChildImage");
		GameObject count = new GameObject("StarCount");
		count.transform.parent = childImage.transform;
		count.AddComponent<MeshRenderer>();
		count.AddComponent<TextMesh>();
		GameObject picture = new GameObject("ChildImage");
		picture.transform.parent = childImage.transform;
		picture.AddComponent<MeshRenderer>();
		childImage.AddComponent<ChildImage>();

		// The Android video screen prefab only needs the MediaPlayerCtrl component on its root.
		Host.Prefab(AGAllMediaPlayerUtils.ANDROID_MEDIA_SCREEN, "AndroidVideoScreen").AddComponent<MediaPlayerCtrl>();
	}
}
