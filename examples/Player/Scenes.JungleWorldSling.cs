// Jungle World's Sling King (JWSK_SlingKing) and Play Pen (JW_PlayPen).
// Sling King works in world units of 40 design pixels (1024x768 is 25.6x19.2 around the origin): camera size 9.6.
// Play Pen works in design pixels around the origin, its toys at z -175: camera size 384, far back.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Pairs the two scene names with their builders.
	/// </summary>
	static partial void RegisterJungleWorldSling()
	{
		Host.RegisterScene("JWSK_SlingKing", SlingKing);
		Host.RegisterScene("JW_PlayPen", PlayPen);
	}

	// A named object with a sprite renderer showing a placeholder sprite.
	static GameObject SlingPart(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		// The texture is looked up by the object's own name, so renaming a part changes which
		// sprite it loads. Resources.Load gives null for a missing path, and the renderer then
		// draws nothing.
		go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("JWSK_SlingKing/Textures/" + name);
		return go;
	}

	static void SlingKing()
	{
		RegisterCommonPrefabs();
		RegisterSlingKingPrefabs();
		GameObject camera = MainCamera();
		// A half height of 9.6 units makes the view 19.2 tall and, at 4:3, 25.6 wide. The view
		// therefore spans x -12.8..12.8 and y -9.6..9.6.
		camera.GetComponent<Camera>().orthographicSize = 9.6f;
		camera.AddComponent<AGTopMenu>();
		camera.AddComponent<JWSK_SoundsManager>();
		JWSK_MainLayer game = camera.AddComponent<JWSK_MainLayer>();
		// Index 0 holds the happy face and index 1 the sad one.
		game.spriteSheet = new Sprite[] { Resources.Load<Sprite>("JWSK_SlingKing/Textures/Icky_happy"), Resources.Load<Sprite>("JWSK_SlingKing/Textures/Icky_sad") };

		// the ground and the right edge take away the ammo that flies past
		GameObject ground = new GameObject("Ground");
		ground.transform.position = new Vector3(0f, -11f, -10f);
		// The ground spans x -40..40 and y -11.5..-10.5, just under the bottom edge at -9.6, so
		// ammo reaches it only after falling out of view.
		ground.AddComponent<BoxCollider2D>().size = new Vector2(80f, 1f);
		ground.AddComponent<JWSK_DestroyAmmo>();
		GameObject right = new GameObject("RightBoundary");
		right.transform.position = new Vector3(18f, 0f, -10f);
		// The right wall spans x 17.5..18.5, beyond the right edge at 12.8, and y -30..30, far
		// past the top and bottom.
		right.AddComponent<BoxCollider2D>().size = new Vector2(1f, 60f);
		right.AddComponent<JWSK_DestroyAmmo>();
		GameObject left = new GameObject("LeftBoundary");
		left.transform.position = new Vector3(-14f, 0f, -10f);
		// The left boundary gets only its script here; no collider is added to it.
		left.AddComponent<JWSK_LeftBoundary>();
	}

	static void RegisterSlingKingPrefabs()
	{
		string path = "JWSK_SlingKing/Prefabs/";

		GameObject intro = Host.Prefab(path + "JWSK_IntroPrefab", "JWSK_IntroPrefab");
		foreach (string cloud in new string[] { "1_BlueCloud", "2_BlueCLoud", "3_BlueCloud" })
			SlingPart(cloud, intro.transform, 0f, 0f).GetComponent<SpriteRenderer>().enabled = false;
		intro.AddComponent<JWSK_IntroAnimation>();
		GameObject skipping = Host.Prefab(path + "JWSK_IckySkippingPrefab", "JWSK_IckySkippingPrefab");
		skipping.AddComponent<SpriteRenderer>();
		skipping.AddComponent<Animator>();
		skipping.AddComponent<JWSK_IckySkipping>();

		GameObject sling = Host.Prefab(path + "JWSK_IckySlingPrefab", "JWSK_IckySlingPrefab");
		// The two lines are 0.8 units (32 design pixels) apart and 1.5 units above the sling's
		// origin.
		SlingPart("1_line", sling.transform, -0.4f, 1.5f);
		SlingPart("2_line", sling.transform, 0.4f, 1.5f);
		sling.AddComponent<SpriteRenderer>();
		sling.AddComponent<LineRenderer>();
		// The Animator is added and handed to the sling in one expression, so the sling holds the
		// Animator on its own object.
		sling.AddComponent<JWSK_Sling>().TwangAnimator = sling.AddComponent<Animator>();

		// the ammo: a colour ball (its sprites in the order the controller counts them) or a letter stone, thrown by 2D physics
		Sprite[] colours = new Sprite[11];
		// colourNames[i] fills colours[i], and the loop runs colours.Length (11) times. The name
		// list must therefore keep at least 11 entries, and reordering it changes which colour
		// each index shows.
		string[] colourNames = { "Yellow", "White", "Purple", "Grey", "Blue", "Black", "Red", "Pink", "Green", "Orange", "Brown" };
		for (int i = 0; i < colours.Length; i++)
			colours[i] = Resources.Load<Sprite>("JWSK_SlingKing/Textures/color_" + colourNames[i]);
		foreach (string ammoName in new string[] { "JW_ColorAmmo", "JW_AlphabetAmmo" }) {
			GameObject ammo = Host.Prefab(path + ammoName, ammoName);
			ammo.AddComponent<SpriteRenderer>();
			ammo.AddComponent<LineRenderer>();
			// Both ammo kinds weigh 2 in 2D physics.
			ammo.AddComponent<Rigidbody2D>().mass = 2f;
			if (ammoName == "JW_ColorAmmo")
				ammo.AddComponent<CircleCollider2D>().radius = 0.6f;
			else
				ammo.AddComponent<PolygonCollider2D>().points = new Vector2[] { new Vector2(-0.6f, -0.6f), new Vector2(0.6f, -0.6f), new Vector2(0.6f, 0.6f), new Vector2(-0.6f, 0.6f) };
			// Both ammo kinds get the same 11-sprite array instance.
			ammo.AddComponent<JW_AmmoController>().spriteSheet = colours;
		}

		// a monster: its body (the letter goes on it), then its tinted parts, walking in on a kinematic body
		foreach (string monsterName in new string[] { "WhiteMonsterPrefab", "RedMonsterPrefab", "BlueMonsterPrefab", "YellowMonsterPrefab" }) {
			GameObject monster = Host.Prefab(path + monsterName, monsterName);
			SlingPart("body", monster.transform, 0f, 0f);
			GameObject parts = new GameObject("parts");
			parts.transform.parent = monster.transform;
			foreach (string part in new string[] { "torso", "hand01", "hand02", "leg01", "leg02" })
				SlingPart(part, parts.transform, 0f, 0f);
			// The box is 3x4 units, or 120x160 design pixels, around the monster's origin.
			monster.AddComponent<BoxCollider2D>().size = new Vector2(3f, 4f);
			// Because the body is kinematic, gravity and collisions don't move it; only its
			// transform or scripts do.
			monster.AddComponent<Rigidbody2D>().isKinematic = true;
			monster.AddComponent<JWSK_Monster>().hitAnimator = monster.AddComponent<Animator>();
		}

		GameObject bar = Host.Prefab(path + "JWSK_ProgressBarPrefab", "JWSK_ProgressBarPrefab");
		SlingPart("4_Monster", bar.transform, 2f, 0f);
		SlingPart("Wave-Bar-white", bar.transform, 0f, 0f);
		bar.AddComponent<JWSK_ProgressBar>();

		GameObject result = Host.Prefab(path + "JWSK_ResultScreenPrefab", "JWSK_ResultScreenPrefab");
		// At z -5 the result screen is in front of the scene objects at z 0.
		result.transform.position = new Vector3(0f, 0f, -5f);
		SlingPart("BackGround", result.transform, 0f, 0f);
		SlingPart("Icky", result.transform, -6f, -2f);
		for (int i = 1; i <= 5; i++)
			SlingPart(i + "_Star", result.transform, -6f + 3f * i, 3f).GetComponent<SpriteRenderer>().enabled = false;
		GameObject retry = SlingPart("RetryButton", result.transform, 0f, -5f);
		// The tap box is 4x2 units, or 160x80 design pixels.
		retry.AddComponent<BoxCollider2D>().size = new Vector2(4f, 2f);
		retry.AddComponent<JWSK_RetryButton>();
		// The button is hidden here. GameObject.Find skips inactive objects, so the result screen
		// is handed the reference directly on the next line.
		retry.SetActive(false);
		result.AddComponent<JWSK_ResultScreen>().retryButton = retry;
	}

	// A Play Pen object with a (placeholder) mesh at design pixels; tapped ones get a box collider.
	static GameObject PlayPenPart(string name, Transform parent, Vector3 position, Vector3 scale, bool tapped)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = position;
		// Scale carries the object's size in design pixels; the sand region below, for example, is
		// scaled 300x150.
		go.transform.localScale = scale;
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		if (tapped)
			go.AddComponent<BoxCollider>();
		return go;
	}

	static void PlayPen()
	{
		RegisterCommonPrefabs();
		Host.Prefab(JW_PP_Constants.prefabsPath + "Particle", "Particle").AddComponent<MeshRenderer>();

		GameObject camera = MainCamera();
		// This is the same far-back camera with size 384 as in the other design-pixel scenes, so
		// at 4:3 the view spans x -512..512 and y -384..384.
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.GetComponent<Camera>().orthographicSize = 384f;
		AGTopMenu topMenu = camera.AddComponent<AGTopMenu>();
		topMenu.homeButton = PlayPenPart("HomeButton", null, new Vector3(0f, 0f, -300f), Vector3.one, true);
		// the star-count picture: tapped in the pen
		topMenu.childImage = Object.Instantiate(Resources.Load(ChildImage.PREFAB_PATH)) as GameObject;
		// Gives the star-count picture a 100x84 tap box.
		topMenu.childImage.AddComponent<BoxCollider>().size = new Vector3(100f, 84f, 10f);
		camera.AddComponent<BELLERO_SoundManager>();

		PlayPenPart("Ground", null, Vector3.zero, Vector3.one, false).AddComponent<JW_PP_SetGroundScale>();
		PlayPenPart("Ground_2", null, Vector3.zero, Vector3.one, false).AddComponent<JW_PP_SetGroundScale>();

		// the pen: the toys stand in it and are dragged only inside it
		GameObject playArea = new GameObject("PlayArea");
		// The pen spans x -500..500 and y -280..280 around the origin.
		playArea.AddComponent<BoxCollider2D>().size = new Vector2(1000f, 560f);
		// Sand is scaled 300x150 at (-300, -180), covering x -450..-150 and y -255..-105. Water
		// mirrors it at x 150..450.
		GameObject sand = PlayPenPart("SandRegion", null, new Vector3(-300f, -180f, 0f), new Vector3(300f, 150f, 1f), true);
		GameObject water = PlayPenPart("WaterRegion", null, new Vector3(300f, -180f, 0f), new Vector3(300f, 150f, 1f), true);
		GameObject bumper = PlayPenPart("Bumper", null, new Vector3(380f, 120f, -100f), new Vector3(114f, 54f, 1f), true);
		GameObject sling = PlayPenPart("Sling", null, new Vector3(-380f, 120f, -100f), new Vector3(100f, 150f, 1f), true);
		JW_PP_SlingShot slingShot = sling.AddComponent<JW_PP_SlingShot>();
		// The children take the sling's scale. Local (-0.3, 0.3, -1) lands 30 left of and 45 above
		// the sling's centre, and the nail at (0, 0.4) lands 60 above it. Local z -1 puts all
		// three just in front of the sling at z -100.
		slingShot.string_1 = PlayPenPart("String_1", sling.transform, new Vector3(-0.3f, 0.3f, -1f), Vector3.one, false);
		slingShot.string_2 = PlayPenPart("String_2", sling.transform, new Vector3(0.3f, 0.3f, -1f), Vector3.one, false);
		slingShot.woodenNail = PlayPenPart("WoodenNail", sling.transform, new Vector3(0f, 0.4f, -1f), Vector3.one, false);

		// the xylophone's notes (the bar tapped is a child of the note) and the castle play music
		GameObject xylophone = new GameObject("Xylophone");
		xylophone.transform.position = new Vector3(0f, 250f, -100f);
		string[] notes = { "A_note", "B_note", "C_note", "D_note", "E_note", "F_note" };
		for (int i = 0; i < notes.Length; i++) {
			GameObject note = new GameObject("Note" + (i + 1));
			note.transform.parent = xylophone.transform;
			// The notes sit 60 apart, from x -150 (A_note) to x 150 (F_note). Each 50x80 bar at y
			// 250 spans y 210..290, so the row reaches above the pen's top edge at 280.
			note.transform.localPosition = new Vector3(-150f + 60f * i, 0f, 0f);
			PlayPenPart(notes[i], note.transform, Vector3.zero, new Vector3(50f, 80f, 1f), true).tag = "PP_MusicalNotes";
		}
		// The castle shares the notes' tag, so any check on that tag covers it too. It spans x
		// -500..-400 and y 200..300.
		PlayPenPart("Castle", null, new Vector3(-450f, 250f, -100f), new Vector3(100f, 100f, 1f), true).tag = "PP_MusicalNotes";

		// the shop: its background and nine shelves, out of sight above the pen until it is opened
		GameObject shop = new GameObject("Shop");
		// A full-screen 1024x768 background sits behind the shelves, with its renderer switched
		// off at start.
		PlayPenPart("SHOPBG", shop.transform, new Vector3(0f, 0f, 50f), new Vector3(1024f, 768f, 1f), false).renderer.enabled = false;
		for (int i = 1; i <= 9; i++)
			new GameObject(i.ToString()).transform.parent = shop.transform;
		for (int i = 1; i <= 9; i++)
			shop.transform.FindChild(i.ToString()).localPosition = new Vector3(-300f + 300f * ((i - 1) % 3), 200f - 180f * ((i - 1) / 3), -200f);
		JW_PP_ShopController shopController = shop.AddComponent<JW_PP_ShopController>();
		// The list starts empty rather than null.
		shopController.currentItemList = new System.Collections.Generic.List<GameObject>();

		GameObject sun = PlayPenPart("Sun", null, new Vector3(420f, 300f, 20f), new Vector3(120f, 120f, 1f), false);
		// The sun spans x 360..480 and y 240..360, in the top-right corner.
		sun.AddComponent<JW_PP_DayTransition>();

		// Awake runs during AddComponent, before any field below is set, so the controller can
		// read these fields only from Start on.
		JW_PP_GameController game = camera.AddComponent<JW_PP_GameController>();
		game._playPenData = Resources.Load<TextAsset>("PlayPen/PlayPenData");
		game.homeButton = topMenu.homeButton;
		game.playArea = playArea;
		game.sandRegion = sand;
		game.waterRegion = water;
		game.bumper = bumper;
		game.sling = sling;
		game.shopObj = shop;
		game.sunObj = sun;
	}
}
