// Circus World: Starting-Sound Derby (Bumper Car) with its top menu, and What Else Starts With.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Binds the scene names to their builders; Scenes.RegisterAll calls this with the other
	/// groups' registrars, so passing "CW_BumperCar" or "WhatElseStartWith" to Host.LoadScene runs
	/// BumperCar or WhatElseStartWith.
	/// </summary>
	static partial void RegisterCircusWorldDerby()
	{
		Host.RegisterScene("CW_BumperCar", BumperCar);
		Host.RegisterScene("WhatElseStartWith", WhatElseStartWith);
	}

	/// <summary>
	/// Creates a named object with a MeshRenderer. The local position is set after parenting, so it
	/// is relative to the parent; with a null parent it is a world position.
	/// </summary>
	static GameObject DerbyPart(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// Adds a Rigidbody with gravity off, so the object stays where it is put until something moves
	/// it.
	/// </summary>
	static Rigidbody DerbyBody(GameObject go)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		return body;
	}

	// The physics games' world is 0.025 of the 1024x768 design: the camera sees 25.6 x 19.2 units.
	static GameObject PhysicsCamera()
	{
		// A size of 9.6 is half the visible height (19.2 units). At the 4:3 design aspect the
		// visible width is 25.6, so x runs from -12.8 to 12.8 and y from -9.6 to 9.6.
		GameObject go = MainCamera();
		go.GetComponent<Camera>().orthographicSize = 9.6f;
		return go;
	}

	// The top menu of the physics games: home and world buttons; the world button brings the star count.
	static void PhysicsTopMenu()
	{
		// Both builders in this file register the common prefabs, BumperCar through this call. The
		// buttons sit at z -5, nearer the camera (z -10) than the game objects at z 0, and each
		// gets a box so a tap can hit it.
		RegisterCommonPrefabs();
		AGTopMenu_Physics_BumperCar menu = new GameObject("TopMenu").AddComponent<AGTopMenu_Physics_BumperCar>();
		menu.homeButton = DerbyPart(null, "HomeButton", new Vector3(0f, 0f, -5f));
		menu.homeButton.AddComponent<BoxCollider>();
		menu.worldButton = DerbyPart(null, "WorldButton", new Vector3(0f, 0f, -5f));
		menu.worldButton.AddComponent<BoxCollider>();
		menu.currentWorldIndex = AGWorldIndex.k_CircusWorld;
	}

	// Starting-Sound Derby: objects slide down the conveyor into the cars of their letters, then the car is driven into letters.
	static void BumperCar()
	{
		AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_StartingSoundDerby;
		string prefabs = CW_BC_Constants.prefabsPath;

		GameObject boundaries = Host.Prefab(prefabs + "PB_Boundaries", "PB_Boundaries");
		GameObject boundary = DerbyPart(boundaries, "PB_Boundary", new Vector3(0f, 8.5f, 0f));
		// Layer 8 is shared with the belt's collider below.
		boundary.layer = 8;
		// A BoxCollider added after scaling keeps its unit size, so this boundary's box covers 8 x
		// 2 units centred at y 8.5.
		boundary.transform.localScale = new Vector3(8f, 2f, 1f);
		boundary.AddComponent<BoxCollider>();

		GameObject objects = Host.Prefab(prefabs + "Objects", "Objects");
		// The scale of 4 turns the unit box added below into a 4 x 4 unit target.
		objects.transform.localScale = new Vector3(4f, 4f, 1f);
		objects.AddComponent<MeshRenderer>();
		objects.AddComponent<BoxCollider>();

		GameObject pivot = Host.Prefab(prefabs + "ObjectWithPivot", "ObjectWithPivot");
		DerbyPart(pivot, "Objects", new Vector3(0f, 0.45f, 0f));
		pivot.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.9f, 1f);

		GameObject car = Host.Prefab(prefabs + "BumperCar", "BumperCar");
		car.transform.localScale = new Vector3(2f, 2f, 1f);
		string[] carParts = { "Car_Cover", "Car_Top", "Car_Bottom", "Car_Lights_1", "Car_Lights_2", "Car_Lights_3", "Car_Lights_4" };
		foreach (string part in carParts)
			DerbyPart(car, part, Vector3.zero);
		// The letter sits at z -0.2, in front of the car body on the camera's side.
		DerbyPart(car, "Alphabet", new Vector3(0f, 0f, -0.2f)).AddComponent<TextMesh>();
		GameObject bubble = DerbyPart(car, "Bubble", new Vector3(0f, 0.8f, -0.2f));
		DerbyPart(bubble, "Text", Vector3.zero).AddComponent<TextMesh>();
		car.AddComponent<MeshRenderer>();
		car.AddComponent<BoxCollider>();
		DerbyBody(car);
		car.AddComponent<CW_BC_CarController>();
		car.AddComponent<CW_BC_Dragable>();

		GameObject textBase = Host.Prefab(prefabs + "Text_Base", "Text_Base");
		// The tag is set on the prefab itself, so every copy made from it carries "CW_TextBase".
		textBase.tag = "CW_TextBase";
		textBase.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
		DerbyPart(textBase, "Alphabet", new Vector3(0f, 0f, -0.1f)).AddComponent<TextMesh>();
		DerbyPart(textBase, "Ring_GlowLight", Vector3.zero);
		textBase.AddComponent<MeshRenderer>();
		textBase.AddComponent<BoxCollider>();
		DerbyBody(textBase);
		textBase.AddComponent<CW_BC_TextBaseController>();

		GameObject tyre = Host.Prefab(prefabs + "Car_Tyre", "Car_Tyre");
		tyre.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
		tyre.AddComponent<MeshRenderer>();
		tyre.AddComponent<BoxCollider>();
		DerbyBody(tyre);
		tyre.AddComponent<CW_BC_Tyre>();

		PhysicsTopMenu();

		// the arena: background with the patch that covers the belt's place, grills and the pole
		GameObject background = DerbyPart(null, "Background", Vector3.zero);
		// The patch shares the belt's x of -6.35 and starts hidden.
		DerbyPart(background, "Patch_L", new Vector3(-6.35f, 0f, 0f)).SetActive(false);
		for (int i = 1; i <= 2; i++) {
			// The grills stand at x -12.3 and 12.3. Scaled to 19.2 in y, each unit box spans the
			// full visible height and reaches from 11.8 to 12.8 at the screen edge.
			GameObject grill = DerbyPart(background, "Arena_Grill" + i, new Vector3(i == 1 ? -12.3f : 12.3f, 0f, -1.25f));
			grill.transform.localScale = new Vector3(1f, 19.2f, 1f);
			grill.AddComponent<BoxCollider>();
			// The glow is a sibling at the grill's position and is handed to CW_BC_GrillGlow as
			// glowGrill.
			GameObject glow = DerbyPart(background, "Arena_Grill" + i + "_Glow", grill.transform.localPosition);
			grill.AddComponent<CW_BC_GrillGlow>().glowGrill = glow;
		}
		GameObject poleBase = new GameObject("PoleBase");
		poleBase.transform.position = new Vector3(0f, 2f, 0f);
		GameObject pole = DerbyPart(poleBase, "Pole", Vector3.zero);
		DerbyPart(pole, "LightGlow", Vector3.zero);
		pole.AddComponent<BoxCollider>();
		pole.AddComponent<CW_BC_Pole>();

		// the belt: objects enter at the top and leave at the bottom end
		GameObject belt = DerbyPart(null, "ConveyerBelt", Vector3.zero);
		// An empty clip stored under the name "SliderAnim" gives the belt's Animation a clip of
		// that name.
		belt.AddComponent<Animation>().AddClip(new AnimationClip(), "SliderAnim");
		GameObject beltCollider = DerbyPart(belt, "Conveyer_Collider", new Vector3(-6.35f, 0f, 0f));
		beltCollider.layer = 8;
		beltCollider.transform.localScale = new Vector3(2.5f, 19.2f, 1f);
		beltCollider.AddComponent<BoxCollider>();
		GameObject beltEnd = new GameObject("ConveyerBelt_End");
		// The end sits at y -11.5, below the view's bottom edge (-9.6).
		beltEnd.transform.position = new Vector3(-6.35f, -11.5f, -0.5f);
		beltEnd.AddComponent<BoxCollider>().size = new Vector3(2.5f, 1f, 1f);
		DerbyBody(beltEnd);
		beltEnd.AddComponent<CW_BC_ConveyerController>();
		GameObject entrance = new GameObject("EntrancePoint");
		// The entrance at y 10.5 lies above the top edge (9.6), so the belt's path starts and ends
		// off screen.
		entrance.transform.position = new Vector3(-6.35f, 10.5f, 0f);

		// the clock: counts down once the car is driven (starts disabled)
		GameObject timer = new GameObject("Timer");
		timer.transform.localPosition = new Vector3(-10f, 7.5f, -1f);
		timer.AddComponent<SpriteRenderer>();
		GameObject countDown = DerbyPart(timer, "CountDown", Vector3.zero);
		CW_BC_Timer clock = timer.AddComponent<CW_BC_Timer>();
		clock.countDown = countDown.AddComponent<TextMesh>();
		clock.enabled = false;
		CW_BC_TimerSprites sprites = timer.AddComponent<CW_BC_TimerSprites>();
		// Fifty blank 1x1 sprites fill indices 0 to 49, so none of the array's slots is null.
		sprites.allSprites = new Sprite[50];
		for (int i = 0; i < 50; i++)
			sprites.allSprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);

		GameObject camera = PhysicsCamera();
		camera.AddComponent<CW_SoundManager>();
		CW_BC_GameController controller = camera.AddComponent<CW_BC_GameController>();
		controller.timerObj = timer;
		controller.conveyerBelt = belt;
		controller.entrancePoint = entrance;
		controller.backgroundEnv = background;
		controller.spotLight = DerbyPart(null, "SpotLight", Vector3.zero);
		for (int i = 0; i < 4; i++) {
			GameObject holder = new GameObject("ObjPosHolder" + i);
			// The four holders land at x -3, -1, 1 and 3, at y 8 and z -2.
			holder.transform.position = new Vector3(-3f + 2f * i, 8f, -2f);
			controller.objPosHolders.Add(holder);
		}
	}

	// What Else Starts With: object balloons float between boundaries over the waves; the right ones are popped.
	static void WhatElseStartWith()
	{
		AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_WhatElseStartsWith;
		RegisterCommonPrefabs();
		// Naming layer 9 lets name-based layer lookups resolve "WESW_BallonTouch" to the layer the
		// balloon is put on below.
		LayerMask.SetLayerName(9, "WESW_BallonTouch");

		GameObject balloon = Host.Prefab("WhatElseStartWith/Prefabs/Balloon", "Balloon");
		balloon.layer = 9;
		balloon.transform.localScale = new Vector3(3f, 3f, 1f);
		gameObjectController balloonCtrl = balloon.AddComponent<gameObjectController>();
		balloonCtrl.ballon = DerbyPart(balloon, "Ballon", Vector3.zero);
		balloonCtrl.character = DerbyPart(balloon, "Character", new Vector3(0f, -0.2f, -0.5f));
		balloonCtrl.label = DerbyPart(balloon, "Label", new Vector3(0f, -0.6f, -0.5f));
		balloonCtrl.label.AddComponent<TextMesh>();
		balloon.AddComponent<SphereCollider>();
		DerbyBody(balloon);
		balloon.AddComponent<DragRigidbody>();

		// each side: the solid wall (name + "2") that sends a balloon back in, and one unit further out the trigger band that
		// turns about one that still gets past; both behind the balloons (z 0 to 5), so that a tap on a balloon at a side finds it
		string[] sides = { "RightBoundary", "LeftBoundary", "TopBoundary", "BottomBoundary" };
		Vector3[] places = { new Vector3(12.3f, 0f, 2.5f), new Vector3(-12.3f, 0f, 2.5f), new Vector3(0f, 9.1f, 2.5f), new Vector3(0f, -5.5f, 2.5f) };
		Vector3[] inward = { Vector3.left, Vector3.right, Vector3.down, Vector3.up };
		// Two passes over the four sides. For i 0 to 3 the loop makes trigger bands at the given
		// places. For i 4 to 7 it makes the solid walls named with a "2", moved one unit inward.
		// For example, i = 4 gives RightBoundary2 at (11.3, 0, 2.5) as a non-trigger box.
		for (int i = 0; i < 2 * sides.Length; i++) {
			GameObject side = new GameObject(sides[i % 4] + (i < 4 ? "" : "2"));
			side.transform.position = places[i % 4] + (i < 4 ? Vector3.zero : inward[i % 4]);
			// Indices with i % 4 below 2 are the vertical sides (1 x 19.2). The others are
			// horizontal (25.6 x 1), matching the view's height and width.
			side.transform.localScale = i % 4 < 2 ? new Vector3(1f, 19.2f, 5f) : new Vector3(25.6f, 1f, 5f);
			side.AddComponent<BoxCollider>().isTrigger = i < 4;
			side.AddComponent<WESW_BalloonBoundies>();
		}

		GameObject camera = PhysicsCamera();
		camera.AddComponent<CW_WESW_SoundManager>();
		GameplayLayer game = camera.AddComponent<GameplayLayer>();
		game.balloonPrefab = balloon;
		// The red background colour is chosen for this scene.
		game.backgroundColor = GameplayLayer.WESW_BackGroundColor.k_Red;

		WESW_BackgroundScript background = new GameObject("Background").AddComponent<WESW_BackgroundScript>();
		// The background is at z 5 and the waves at z 4, both behind the balloons at z 0.
		background.bg = DerbyPart(background.gameObject, "BG", new Vector3(0f, 0f, 5f));
		background.bgWave1 = DerbyPart(background.gameObject, "Wave1", new Vector3(0f, -7f, 4f));
		background.bgWave2 = DerbyPart(background.gameObject, "Wave2", new Vector3(0f, -7f, 4f));
		background.gameMainCtrl = game;

		// The star count is placed at the top left, inside the visible -12.8 to 12.8 by -9.6 to
		// 9.6 area.
		GameObject starCount = DerbyPart(null, "StarCount", new Vector3(-11f, 8.5f, 0f));
		starCount.AddComponent<TextMesh>();
	}
}
