// The Shape World scenes: Shape Building (SHW_Scene), Customising by Stickers, Drawing Shapes, Sense of Space and the world menu.
// Shape Building, the stickers and the drawing lay out a 1024x768 screen one world unit a pixel around the origin.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Pairs each Shape World scene name with its builder.
	/// </summary>
	static partial void RegisterShapeWorld()
	{
		Host.RegisterScene("ShapeWorldMenu", ShapeWorldMenuScene);
		Host.RegisterScene("SHW_Scene", ShapeBuilding);
		Host.RegisterScene("SHW_DrawingShapes", DrawingShapes);
		Host.RegisterScene("SOA_Scene", SenseOfSpace);
		Host.RegisterScene("SHW_CustomisingByStickers", CustomisingByStickers);
	}

	// A camera of the 1024x768 design, far back: the games put their objects down to z -500.
	static GameObject ShapeWorldCamera()
	{
		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		// A half height of 384 gives the 768-pixel design height; at 4:3 the view spans x
		// -512..512.
		camera.camera.orthographicSize = 384f;
		return camera;
	}

	// A Cocos-style sprite: a unit quad mesh the code resizes to its sprite frame (with a box collider when tapped).
	static GameObject ShapeWorldSprite(string name, Transform parent, bool collider)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		// The quad is 1x1, so a later localScale equals the on-screen size in design pixels.
		ShapeWorldQuad(go);
		if (collider)
			go.AddComponent<BoxCollider>();
		return go;
	}

	static void ShapeWorldQuad(GameObject go)
	{
		// Each call builds a new mesh, so no two objects share one.
		Mesh mesh = new Mesh();
		// The vertices are the corners of a unit square centred on the origin. Each UV is taken
		// from its corner, so the whole texture fills the quad.
		mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
		mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
		// Both triangles, (3,1,2) and (2,1,0), wind clockwise as seen from a camera at negative z
		// looking along +z. Unity draws that winding as the front face; the reverse winding would
		// be culled.
		mesh.triangles = new int[] { 3, 1, 2, 2, 1, 0 };
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>();
	}

	static AudioClip ShapeWorldClip(string path)
	{
		// Resources.Load returns null for a missing path, which leaves the receiving field empty.
		return Resources.Load<AudioClip>(path);
	}

	// The world menu: Icon1 Shape Building, Icon2 Drawing Shapes, Icon3 Sense of Balance, Icon4 (no game yet).
	static void ShapeWorldMenuScene()
	{
		GameObject camera = ShapeWorldCamera();
		// Part gets x = -390 + 260 * (i - 1), giving -390, -130, 130 and 390. With 200x200 tap
		// boxes, the icons leave 60 pixels between them.
		for (int i = 1; i <= 4; i++)
			Part("Icon" + i, null, -390f + 260f * (i - 1), 0f, new Vector2(200f, 200f));
		camera.AddComponent<ShapeWorldMenu>();
	}

	static void ShapeBuilding()
	{
		RegisterCommonPrefabs();
		RegisterShapeBuildingPrefabs();
		GameObject camera = ShapeWorldCamera();
		camera.AddComponent<AGTopMenu>();

		GameObject sky = new GameObject("Backgrounds");
		// At z 900 the two backgrounds are behind every other layer.
		sky.transform.position = new Vector3(0f, 0f, 900f);
		SHW_Sky skyScript = sky.AddComponent<SHW_Sky>();
		skyScript.bg1 = ShapeWorldSprite("bg1", sky.transform, false);
		skyScript.bg2 = ShapeWorldSprite("bg2", sky.transform, false);
		skyScript.backgroundTextures = new Texture2D[4];
		// The files bg1 to bg4 fill indices 0 to 3.
		for (int i = 0; i < 4; i++)
			skyScript.backgroundTextures[i] = Resources.Load<Texture2D>("ShapeBuilding/Background/bg" + (i + 1));
		skyScript.backgroundSound = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_background");
		sky.AddComponent<AudioSource>();

		GameObject globe = ShapeWorldSprite("globeGround", null, false);
		// The globe's centre sits at y -900, well below the bottom edge at -384.
		globe.transform.position = new Vector3(0f, -900f, 50f);
		new GameObject("FrontLayerElements").transform.position = new Vector3(0f, 0f, 20f);
		new GameObject("TextureShapes");
		GameObject shadow = ShapeWorldSprite("WireframeShadow", null, false);
		GameObject wireFrame = new GameObject("WireFrame");
		wireFrame.AddComponent<Animation>();
		wireFrame.AddComponent<AudioSource>();
		wireFrame.AddComponent<SHW_WireFrame>().wireFrameShadow = shadow;

		GameObject text = ShapeWorldSprite("SHW_ShapeTEXTName", null, false);
		GameObject tray = new GameObject("InterfaceObjects");
		// At z -50 the tray is in front of the front layer at z 20 and the globe at z 50.
		tray.transform.position = new Vector3(0f, 0f, -50f);
		tray.AddComponent<AudioSource>();
		SHW_InterfaceObjects interfaceObjects = tray.AddComponent<SHW_InterfaceObjects>();
		interfaceObjects.SHAPE_TEXT = text;
		interfaceObjects.CorrectShapePlacementSound = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_shapePlaced");
		interfaceObjects.LevelCompletion = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_levelComplete");

		GameObject menu = new GameObject("ShapesMenu");
		menu.transform.position = new Vector3(0f, 0f, -600f);
		menu.AddComponent<SHW_Menu>();
		// The menu is deactivated after its script is added. Awake has already run, but Start
		// waits until the object is made active.
		menu.SetActive(false);
		GameObject menuButton = Part("ShapeMenuButton", null, 440f, -320f, new Vector2(80f, 80f));
		// This sets z to -100 so the button is in front of the tray at -50; x and y repeat the
		// values given to Part.
		menuButton.transform.position = new Vector3(440f, -320f, -100f);
		menuButton.AddComponent<SHW_ShapeMenuButton>();

		GameObject managerObject = new GameObject("GameManager");
		AudioQueue queue = managerObject.AddComponent<AudioQueue>();
		SHW_GameManager manager = managerObject.AddComponent<SHW_GameManager>();
		manager.LevelsDataPlist = Resources.Load<TextAsset>("ShapeBuilding/SHW_LevelsData");
		manager._interfaceGameObject = tray;
		manager._MenuObject = menu;
		// GameObject.Find returns only an active object of that exact name. The FrontLayerElements
		// object made above must therefore keep its name and stay active up to here.
		manager.frontLayerParent = GameObject.Find("FrontLayerElements");
		manager.audioqueue = queue;
		manager.menuButton = menuButton;
	}

	// The scenery (front layer, far layer, flying objects) and the menu's paging indicator.
	static void RegisterShapeBuildingPrefabs()
	{
		GameObject tree = Host.Prefab("ShapeBuilding/Layer1/Tree/TreePrefab", "TreePrefab");
		// Each tree part carries its own box collider, so each can be tapped separately.
		GameObject tree1 = ShapeWorldSprite("tree1", tree.transform, true);
		GameObject tree2 = ShapeWorldSprite("tree2", tree.transform, true);
		GameObject grass = ShapeWorldSprite("grass", tree.transform, true);
		tree.AddComponent<AudioSource>();
		SHW_Tree treeScript = tree.AddComponent<SHW_Tree>();
		treeScript.tree1 = tree1;
		treeScript.tree2 = tree2;
		treeScript.grass = grass;

		GameObject snowTree = Host.Prefab("ShapeBuilding/Layer1/SnowTree/SnowTreePrefab", "SnowTreePrefab");
		GameObject snowTreeSprite = ShapeWorldSprite("SnowTree", snowTree.transform, true);
		GameObject snow = ShapeWorldSprite("Snow", snowTree.transform, true);
		snowTree.AddComponent<AudioSource>();
		SHW_SnowTree snowTreeScript = snowTree.AddComponent<SHW_SnowTree>();
		snowTreeScript.SnowTree = snowTreeSprite;
		snowTreeScript.Snow = snow;

		GameObject greenTree = Host.Prefab("ShapeBuilding/Layer1/GreenTree/GreenTreePrefab", "GreenTreePrefab");
		// GreenTree puts its quad and collider on the prefab root itself instead of on a child.
		ShapeWorldQuad(greenTree);
		greenTree.AddComponent<BoxCollider>();
		greenTree.AddComponent<Animation>();
		greenTree.AddComponent<AudioSource>();
		greenTree.AddComponent<SHW_GreenTree>();

		GameObject house = Host.Prefab("ShapeBuilding/Layer1/House/HouseMainPrefab", "HouseMainPrefab");
		GameObject houseSprite = ShapeWorldSprite("house", house.transform, true);
		GameObject houseLight = ShapeWorldSprite("house_light", house.transform, false);
		house.AddComponent<Animation>();
		house.AddComponent<AudioSource>();
		SHW_House houseScript = house.AddComponent<SHW_House>();
		houseScript.house = houseSprite;
		houseScript.house_light = houseLight;

		GameObject candyland = Host.Prefab("ShapeBuilding/Layer3/CandyLand/CandylandPrefab", "CandylandPrefab");
		GameObject candyMain = ShapeWorldSprite("candyLand", candyland.transform, true);
		GameObject apple = ShapeWorldSprite("candyLandApple", candyland.transform, true);
		candyland.AddComponent<AudioSource>();
		SHW_Candyland candylandScript = candyland.AddComponent<SHW_Candyland>();
		candylandScript.candyLandMainObject = candyMain;
		candylandScript.candyLandApple = apple;

		GameObject rainbow = Host.Prefab("ShapeBuilding/Layer3/Rainbow/RainbowPrefab", "RainbowPrefab");
		// At z 591 the rainbow lies between the front layer at z 20 and the sky at z 900.
		rainbow.transform.localPosition = new Vector3(371f, -58f, 591f);
		GameObject rainbow1 = ShapeWorldSprite("rainBow1", rainbow.transform, true);
		GameObject rainbow2 = ShapeWorldSprite("rainBow2", rainbow.transform, true);
		rainbow.AddComponent<AudioSource>();
		SHW_Rainbow rainbowScript = rainbow.AddComponent<SHW_Rainbow>();
		rainbowScript.rainBow1 = rainbow1;
		rainbowScript.rainBow2 = rainbow2;
		rainbowScript.rainbowDown = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_rainbowDown");
		rainbowScript.rainbowUp = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_rainbowUp");

		GameObject earth = Host.Prefab("ShapeBuilding/Layer3/Earth/EarthPrefab", "EarthPrefab");
		earth.AddComponent<MeshRenderer>();
		// The box is 300x300. This object gets a renderer but no mesh filter.
		earth.AddComponent<BoxCollider>().size = new Vector3(300f, 300f, 1f);
		earth.AddComponent<Animation>();
		earth.AddComponent<AudioSource>();
		earth.AddComponent<SHW_Earth>();

		GameObject plane = Host.Prefab("ShapeBuilding/FlyingObjects/Plane/SHW_PlanePrefab", "SHW_PlanePrefab");
		// At x -700 the plane is past the left edge at -512, so it starts out of view.
		plane.transform.position = new Vector3(-700f, 300f, 700f);
		GameObject planeMain = ShapeWorldSprite("planeMain", plane.transform, false);
		GameObject planeFire = ShapeWorldSprite("planeFire", plane.transform, false);
		plane.AddComponent<AudioSource>();
		SHW_Plane planeScript = plane.AddComponent<SHW_Plane>();
		planeScript.planeMain = planeMain;
		planeScript.planeFire = planeFire;

		GameObject satellite = Host.Prefab("ShapeBuilding/FlyingObjects/Satellite/SatellitePrefab", "SatellitePrefab");
		GameObject satelliteMain = ShapeWorldSprite("mainObject", satellite.transform, false);
		GameObject signal = ShapeWorldSprite("signal", satellite.transform, false);
		satellite.AddComponent<Animation>();
		satellite.AddComponent<AudioSource>();
		SHW_Satellite satelliteScript = satellite.AddComponent<SHW_Satellite>();
		satelliteScript.mainObject = satelliteMain;
		satelliteScript.signal = signal;

		GameObject alien = Host.Prefab("ShapeBuilding/FlyingObjects/AlienShip/AlienshipPrefab", "AlienshipPrefab");
		alien.AddComponent<Animation>();
		alien.AddComponent<AudioSource>();
		alien.AddComponent<SHW_Alien>();

		GameObject rocket = Host.Prefab("ShapeBuilding/FlyingObjects/Rocket/RocketPrefab", "RocketPrefab");
		GameObject rocketSprite = ShapeWorldSprite("rocket", rocket.transform, false);
		GameObject rocketFire = ShapeWorldSprite("rocketFire", rocket.transform, false);
		rocket.AddComponent<Animation>();
		rocket.AddComponent<AudioSource>();
		SHW_Rocket rocketScript = rocket.AddComponent<SHW_Rocket>();
		rocketScript.rocket = rocketSprite;
		rocketScript.rocketFire = rocketFire;

		// The indicator's two states are children named Active and InActive.
		GameObject indicator = Host.Prefab("HomeScreenNew/PagingIndicators/PagingIndicator", "PagingIndicator");
		Part("Active", indicator.transform, 0f, 0f, Vector2.zero);
		Part("InActive", indicator.transform, 0f, 0f, Vector2.zero);
	}

	// A named object with a quad, a tag and (when tapped) a box collider of that size.
	static GameObject ShapeWorldButton(string name, string tag, float x, float y, float z, Vector2 size)
	{
		GameObject go = ShapeWorldSprite(name, null, false);
		go.transform.position = new Vector3(x, y, z);
		if (tag != null)
			go.tag = tag;
		if (size != Vector2.zero)
			go.AddComponent<BoxCollider>().size = new Vector3(size.x, size.y, 1f);
		return go;
	}

	static void DrawingShapes()
	{
		RegisterCommonPrefabs();
		RegisterDrawingShapesPrefabs();
		GameObject camera = ShapeWorldCamera();
		camera.AddComponent<BELLERO_SoundManager>();
		AGTopMenu topMenu = camera.AddComponent<AGTopMenu>();
		// No tap size is given, so the home button gets no collider here.
		topMenu.homeButton = ShapeWorldButton("dorvoriaHomeButton", null, 470f, 342f, -100f, Vector2.zero);
		ShapeWorldButton("ShapeMenuIconPrefab", null, -470f, 342f, -100f, Vector2.zero);

		GameObject menu = new GameObject("ShapesMenu");
		// At y 800 the menu is above the top edge at 384, so it starts out of view.
		menu.transform.position = new Vector3(0f, 800f, -475f);
		menu.AddComponent<SHW_DS_MainMenu>();

		SHW_DS_GameController game = camera.AddComponent<SHW_DS_GameController>();
		// The deck's centre, at x 578, is past the right edge at 512.
		game.deck = ShapeWorldButton("Deck", null, 578f, 60f, -40f, Vector2.zero);
		game.colors_Parent = new GameObject("Colors");
		// The 90x90 boxes at x -440 cover x -485..-395. The brush spans y 55..145 and the bucket y
		// -65..25, leaving a 30-pixel gap.
		game.ui_PaintBrush = ShapeWorldButton("UI_Brush", "DS_Interface", -440f, 100f, -50f, new Vector2(90f, 90f));
		game.ui_BucketFill = ShapeWorldButton("UI_Bucket", "DS_Interface", -440f, -20f, -50f, new Vector2(90f, 90f));
		game.ui_Camera = ShapeWorldButton("UI_Camera", "DS_Interface", 240f, -370f, -50f, new Vector2(90f, 90f));
		// The menu and back buttons share one spot with 1x1 boxes. The back button is hidden at
		// start, so only the menu button is active.
		game.ui_shapesMenu = ShapeWorldButton("UI_MenuButton", "DS_Interface", 370f, -370f, -50f, new Vector2(1f, 1f));
		game.ui_backButton = ShapeWorldButton("UI_BackButton", "DS_Interface", 370f, -370f, -50f, new Vector2(1f, 1f));
		game.ui_backButton.SetActive(false);
		game._MenuObject = menu;
		// At z 100 the drawing is behind the interface at z -50 and the deck at z -40.
		game.drawingObj = ShapeWorldButton("DrawingObject", null, 0f, 0f, 100f, Vector2.zero);
	}

	// The drawing's prefabs (SHW_DS_Constants._prefabsPath): the shape with one material a part, its parts, the colour buttons and
	// their marks, the screenshot frame and the child's picture.
	static void RegisterDrawingShapesPrefabs()
	{
		string path = SHW_DS_Constants._prefabsPath;
		GameObject shapeObject = Host.Prefab(path + "ShapeObject", "ShapeObject");
		// Three separate material instances go on one renderer, one for each submesh in order, so
		// each part can take its own texture or colour.
		shapeObject.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material(Shader.Find("Unlit/Transparent")), new Material(Shader.Find("Unlit/Transparent")), new Material(Shader.Find("Unlit/Transparent")) };
		shapeObject.AddComponent<SHW_DS_CreateMeshes>();
		Host.Prefab(path + "Shape", "Shape");
		Host.Prefab(path + "Indicator", "Indicator").AddComponent<MeshRenderer>();
		Host.Prefab(path + "ColorSelState", "ColorSelState").AddComponent<MeshRenderer>();
		GameObject color = Host.Prefab(SHW_DS_Constants._newColorObjPath, "NewColor");
		color.tag = "DS_Color_Button";
		color.AddComponent<MeshRenderer>();
		// Each colour button, tagged DS_Color_Button, gets a 60x60 tap box.
		color.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
		GameObject label = Host.Prefab(path + "colorsLabel", "colorsLabel");
		label.AddComponent<MeshRenderer>();
		Label("colorText", label.transform, 0f, 0f);

		GameObject frame = Host.Prefab(path + "Frame", "Frame");
		frame.AddComponent<MeshRenderer>();
		Part("ScreenShot", frame.transform, 0f, 0f, Vector2.zero);
		Part("Text", frame.transform, 0f, -0.4f, Vector2.zero);

		GameObject childInfo = Host.Prefab(path + "ChildInfo", "ChildInfo");
		Part("ChildImage", childInfo.transform, 0f, 0f, Vector2.zero);
		Label("ChildName", childInfo.transform, 0f, -0.1f);
	}

	// Sense of Space works in world units of 1/40 design pixel (25.6 x 19.2 on screen). The tug sits left (its hold, the
	// BodyCollider, spans x -8.3..-1.3, y -4.3..3.2, z -1.5..-0.5; its floor "Hull" tops at y -6); the level objects start on
	// the pier at the right (top y -5.6), which reaches the tug's side.
	static void SenseOfSpace()
	{
		RegisterCommonPrefabs();
		RegisterSenseOfSpacePrefabs();
		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -30f);
		// A half height of 9.6 gives a 19.2-unit view; at 4:3, x spans -12.8..12.8, so one unit is
		// 40 design pixels.
		camera.camera.orthographicSize = 9.6f;
		// (-11, 8.5) is near the top-left corner at (-12.8, 9.6).
		StarCount(new Vector3(-11f, 8.5f, 0f));

		GameObject pier = new GameObject("Pier");
		pier.transform.position = new Vector3(6.25f, -7.6f, 0f);
		// The pier spans x -0.5..13 and y -9.6..-5.6: its bottom lies on the bottom screen edge
		// and its top is at y -5.6.
		pier.AddComponent<BoxCollider2D>().size = new Vector2(13.5f, 4f);
		GameObject wall = new GameObject("RightWall");
		wall.transform.position = new Vector3(13.3f, 0f, 0f);
		// The wall spans x 12.8..13.8, so its inner face lies on the right screen edge at 4:3. It
		// spans y -15..15, past both the top and bottom edges.
		wall.AddComponent<BoxCollider2D>().size = new Vector2(1f, 30f);

		GameObject managerObject = new GameObject("GameManager");
		SOA_GameManager manager = managerObject.AddComponent<SOA_GameManager>();
		manager.Plist = Resources.Load<TextAsset>("SOA/SOA_LevelsData");
		// This loads the same path that RegisterSenseOfSpacePrefabs passed to Host.Prefab. The
		// cast throws if the loaded asset is not a GameObject.
		manager.ShipGameObjectPrefab = (GameObject)Resources.Load("SOA/Ship/Ship");
		manager.RightWallGameObject = wall;
		manager.audioSource1 = managerObject.AddComponent<AudioSource>();
		// There are two sources on one object. audioSource2 carries the background clip;
		// audioSource1 gets no clip here.
		manager.audioSource2 = managerObject.AddComponent<AudioSource>();
		manager.audioSource2.clip = ShapeWorldClip("SOA/Sounds/Background/SOA_background");
		manager.audioQueue = managerObject.AddComponent<AudioQueue>();
		string vo = "SOA/Sounds/VoiceOvers/";
		// Each voice-over clip is loaded from the VoiceOvers folder by its file name.
		manager.todo1 = ShapeWorldClip(vo + "SOA_todo_1");
		manager.todo2a = ShapeWorldClip(vo + "SOA_todo_2a");
		manager.todo2b = ShapeWorldClip(vo + "SOA_todo_2b");
		manager.celebration = ShapeWorldClip(vo + "SOA_celebration");
		manager.YouColledTreasureIn = ShapeWorldClip(vo + "SOA_you_collected_treasure_in");
		manager.Move = ShapeWorldClip(vo + "SOA_move");
		manager.Moves = ShapeWorldClip(vo + "SOA_moves");

		GameObject tutorial = new GameObject("TutorialLayer");
		// This uses the same path as the Hand prefab registered with Host.Prefab.
		tutorial.AddComponent<SOA_TutorialLayer>().handPref = (GameObject)Resources.Load("SOA/Tutorial/Hand");
		manager.tutorialLayer = tutorial;

		GameObject menu = new GameObject("Menu");
		GameObject menuBackground = new GameObject("MenuBackground");
		menuBackground.transform.parent = menu.transform;
		GameObject cloud = new GameObject("MenuCloud");
		cloud.transform.parent = menuBackground.transform;
		cloud.AddComponent<SOA_IdleAnimation>().time = 2f;
		GameObject levelMenu = new GameObject("LevelMenu");
		levelMenu.transform.parent = menu.transform;
		SOA_Menu menuScript = levelMenu.AddComponent<SOA_Menu>();
		menuScript.menuObjects = menuBackground;
		GameObject indicators = new GameObject("PagingIndicators");
		menuScript.pagingIndicator1 = Part("PagingIndicator1", indicators.transform, -0.5f, -8.5f, Vector2.zero);
		// The two indicators sit 1 unit (40 pixels) apart at y -8.5, near the bottom edge.
		menuScript.pagingIndicator2 = Part("PagingIndicator2", indicators.transform, 0.5f, -8.5f, Vector2.zero);
		foreach (GameObject indicator in new GameObject[] { menuScript.pagingIndicator1, menuScript.pagingIndicator2 }) {
			Part("Active", indicator.transform, 0f, 0f, Vector2.zero);
			Part("InActive", indicator.transform, 0f, 0f, Vector2.zero);
		}
		manager._MenuObject = menu;
		manager._MenuScript = menuScript;
		manager._MenuPGIndicator = indicators;
		indicators.SetActive(false);
		manager._MenuButton = Part("MenuButton", null, -11.5f, 8.5f, new Vector2(1.5f, 1.5f));
		// The menu and back buttons share (-11.5, 8.5) with 1.5-unit (60-pixel) boxes; the back
		// button starts hidden.
		manager._MenuBackButton = Part("MenuBackButton", null, -11.5f, 8.5f, new Vector2(1.5f, 1.5f));
		manager._MenuBackButton.SetActive(false);

		GameObject moves = new GameObject("NumberOfMoves");
		// (11, 8.5) is near the top-right corner, mirroring the star count on the left.
		moves.transform.position = new Vector3(11f, 8.5f, 0f);
		SOA_NumberOfMoves movesScript = moves.AddComponent<SOA_NumberOfMoves>();
		movesScript.sharedGameManager = manager;
		movesScript._currentTextMesh = moves.AddComponent<TextMesh>();
		moves.AddComponent<MeshRenderer>();
	}

	// A sprite renderer showing a blank sprite of that many world units.
	static SpriteRenderer SenseOfSpaceSprite(GameObject go, float width, float height)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		// The texture is width * 100 pixels at 100 pixels per unit, so a 2x2 sprite uses a 200x200
		// texture and spans 2x2 world units. The int cast drops any fraction of a pixel.
		Texture2D texture = new Texture2D((int)(width * 100f), (int)(height * 100f));
		// The (0.5, 0.5) pivot centres the sprite on its object.
		renderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
		return renderer;
	}

	// A unit box renderer (the tug's hold and top regions that the level check reads).
	static void SenseOfSpaceBox(GameObject go)
	{
		Mesh mesh = new Mesh();
		// The mesh has no vertices; only its bounds are set, a 1x1x1 cube at the local origin. The
		// renderer's world bounds therefore follow the object's position and scale.
		mesh.bounds = new Bounds(Vector3.zero, Vector3.one);
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>();
	}

	static void RegisterSenseOfSpacePrefabs()
	{
		GameObject ship = Host.Prefab("SOA/Ship/Ship", "Ship");
		GameObject tuggy = new GameObject("tuggy");
		tuggy.transform.parent = ship.transform;
		// tuggy sits 5 units left of the ship's origin.
		tuggy.transform.localPosition = new Vector3(-5f, 0f, 0f);
		GameObject top = new GameObject("TopCollider");
		top.transform.parent = tuggy.transform;
		top.transform.localPosition = new Vector3(-0.31f, 5.2f, -2f);
		// With scale (7, 2.5) on the unit box, the top box spans x -3.81..3.19 and y 3.95..6.45
		// relative to tuggy, at z -2.
		top.transform.localScale = new Vector3(7f, 2.5f, 1f);
		SenseOfSpaceBox(top);
		GameObject body = new GameObject("BodyCollider");
		body.transform.parent = tuggy.transform;
		// No position or scale is set, so the body box is a 1x1x1 cube at tuggy's origin.
		SenseOfSpaceBox(body);
		GameObject hull = new GameObject("Hull");
		hull.transform.parent = tuggy.transform;
		hull.transform.localPosition = new Vector3(-0.31f, -6f, 0f);
		// A 7x2 box at local (-0.31, -6) spans x -3.81..3.19 and y -7..-5 relative to tuggy, lined
		// up in x with the top box.
		hull.AddComponent<BoxCollider2D>().size = new Vector2(7f, 2f);
		// Because the ship is kinematic, physics doesn't move it; only its transform, animator or
		// scripts do.
		ship.AddComponent<Rigidbody2D>().isKinematic = true;
		ship.AddComponent<Animator>();
		SOA_Ship shipScript = ship.AddComponent<SOA_Ship>();
		GameObject bubble = Host.Prefab("SOA/ThoughtBubble/ThoughtBubble", "ThoughtBubble");
		// The bubble's own renderer is handed straight to its script.
		bubble.AddComponent<SOA_ThoughtBubble>().currentSpriteRenderer = bubble.AddComponent<SpriteRenderer>();
		shipScript.ThoughtBubblePrefab = bubble;

		Host.Prefab("SOA/Tutorial/Hand", "Hand").AddComponent<SpriteRenderer>();
		foreach (string particle in new string[] { "SOS_base01", "SOS_rocket01", "SOS_tap01", "SOA_emerge01" })
			Host.Prefab("SOA/SOA_ParticleEffect/Prefabs/" + particle, particle).AddComponent<ParticleSystem>();
		foreach (string screen in new string[] { "WellDone", "NiceJob", "GreatJob", "SuccessStar1", "SuccessStar2", "SuccessStar3" })
			Host.Prefab("SOA/SuccessScreen/Prefab/" + screen, screen).AddComponent<SpriteRenderer>();

		// the level objects (2x2 blocks) and the obstacles some levels put in the tug
		for (int level = 1; level <= 20; level++) {
			for (int kind = 1; kind <= 3; kind++) {
				GameObject block = Host.Prefab("SOA/Levels/Prefab/Level" + level + "_" + kind, "Level" + level + "_" + kind);
				// At z -1 each block is in front of the pier and the hull at z 0.
				block.transform.position = new Vector3(0f, 0f, -1f);
				// Each block is 2x2 units, or 80x80 design pixels.
				SenseOfSpaceSprite(block, 2f, 2f);
				block.AddComponent<BoxCollider2D>();
				block.AddComponent<Rigidbody2D>();
				block.AddComponent<SOA_Dragable>();
			}
			GameObject obstacle = Host.Prefab("SOA/Levels/level" + level + "/ship_" + level, "ship_" + level);
			// The obstacles get a dynamic body but no collider here.
			obstacle.AddComponent<Rigidbody2D>();
		}

		GameObject icon = Host.Prefab("SOA/Menu/Level_Object", "Level_Object");
		icon.AddComponent<SpriteRenderer>();
		// The tap box is 4x4 units, or 160 pixels. It is a 3D BoxCollider, unlike the 2D colliders
		// elsewhere in this scene.
		icon.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
		GameObject stars = new GameObject("Stars");
		stars.transform.parent = icon.transform;
		icon.AddComponent<SOA_LevelObject>()._stars = stars;
		stars.AddComponent<SpriteRenderer>();

		string animals = "SOA/Environment/AnimatedObjectsPrefabs/";
		GameObject birdy = Host.Prefab(animals + "AnimatedBirdy", "AnimatedBirdy");
		birdy.AddComponent<Animator>();
		birdy.AddComponent<AudioSource>();
		// As a trigger, the collider detects overlaps without blocking anything.
		birdy.AddComponent<BoxCollider2D>().isTrigger = true;
		// Three tap clips, bird_01 to bird_03, in that order.
		birdy.AddComponent<SOA_Bird>().onTapBird = new AudioClip[] { ShapeWorldClip("SOA/Sounds/Sfx/bird_01"), ShapeWorldClip("SOA/Sounds/Sfx/bird_02"), ShapeWorldClip("SOA/Sounds/Sfx/bird_03") };
		GameObject octa = Host.Prefab(animals + "AnimatedOctaFish", "AnimatedOctaFish");
		octa.AddComponent<Animator>();
		octa.AddComponent<AudioSource>().clip = ShapeWorldClip("SOA/Sounds/Sfx/octafish");
		octa.AddComponent<BoxCollider2D>().isTrigger = true;
		octa.AddComponent<SOA_OctaFish>();
		GameObject orange = Host.Prefab(animals + "AnimatedOrangeFish", "AnimatedOrangeFish");
		foreach (string part in new string[] { "frontOFish", "rightOFish", "leftOFish" }) {
			GameObject fish = new GameObject(part);
			fish.transform.parent = orange.transform;
			fish.AddComponent<SpriteRenderer>();
		}
		SOA_OrangeFish orangeScript = orange.AddComponent<SOA_OrangeFish>();
		// GetChild relies on the order in which the loop above created the children: 0 front, 1
		// right, 2 left. Adding a child before them would shift this mapping.
		orangeScript.frontOFish = orange.transform.GetChild(0).gameObject;
		orangeScript.rightOFish = orange.transform.GetChild(1).gameObject;
		orangeScript.leftOFish = orange.transform.GetChild(2).gameObject;
		orange.AddComponent<AudioSource>().clip = ShapeWorldClip("SOA/Sounds/Sfx/orangefish");
		orange.AddComponent<BoxCollider2D>().isTrigger = true;
	}

	// Customising by Stickers: the environment (sky, ground layers, the shape, the bin) with the slider menu at the right edge,
	// the camera and next buttons, and the wall that closes the open menu.
	static void CustomisingByStickers()
	{
		RegisterCommonPrefabs();
		string prefabs = SHW_CS_Constants.prefabsPath;
		GameObject childInfo = Host.Prefab(prefabs + "ChildInfo", "ChildInfo");
		Part("ChildImage", childInfo.transform, 0f, 0f, Vector2.zero);
		Label("ChildName", childInfo.transform, 0f, -0.1f);
		GameObject frame = Host.Prefab(prefabs + "Frame", "Frame");
		ShapeWorldQuad(frame);
		GameObject screenShot = ShapeWorldSprite("ScreenShot", frame.transform, false);

		GameObject camera = ShapeWorldCamera();
		camera.AddComponent<BELLERO_SoundManager>();
		camera.AddComponent<AGTopMenuFullCamera>();
		SHW_CS_GameController game = camera.AddComponent<SHW_CS_GameController>();

		GameObject environment = new GameObject("Environment");
		game.envrionmentObj = environment;
		game.skyObj = ShapeWorldSprite("Sky", environment.transform, false);
		game.skyObj.transform.localPosition = new Vector3(0f, 0f, 100f);
		// The sky fills the 1024x768 screen at z 100, behind the rest of the environment.
		game.skyObj.transform.localScale = new Vector3(1024f, 768f, 1f);
		game.backgroundObj = ShapeWorldSprite("Background", environment.transform, false);
		// The background and foreground are full width, 300 and 200 high, and both are centred on
		// the origin.
		game.backgroundObj.transform.localScale = new Vector3(1024f, 300f, 1f);
		game.foregroundObj = ShapeWorldSprite("Foreground", environment.transform, false);
		game.foregroundObj.transform.localScale = new Vector3(1024f, 200f, 1f);
		game.shapeObj = ShapeWorldSprite("Shape", environment.transform, false);
		game.shapeObj.transform.localScale = new Vector3(300f, 300f, 1f);
		// The shadow inherits the shape's 300x300 scale and starts hidden.
		ShapeWorldSprite("Shadow", game.shapeObj.transform, false).SetActive(false);
		GameObject bin = ShapeWorldSprite("DustBin", environment.transform, false);
		bin.transform.localPosition = new Vector3(-452f, -340f, -300f);
		// The bin spans x -502..-402 and y -400..-280, so its lower part is below the bottom edge
		// at -384.
		bin.transform.localScale = new Vector3(100f, 120f, 1f);
		// The box is in local units. 1x1 in x and y covers the bin's 100x120, and a depth of 1000
		// spans z -800..200 around the bin at -300.
		bin.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 1000f);
		// Gravity is off so the rigidbody does not make the bin fall.
		bin.AddComponent<Rigidbody>().useGravity = false;
		bin.AddComponent<SHW_CS_DustBin>();
		// Reading renderer.material gives this renderer its own material instance, so the
		// unfilled-bin texture changes only the bin.
		bin.renderer.material.mainTexture = Resources.Load<Texture2D>(SHW_CS_Constants.spritesPath + "ShapeWorld_Customising_Bin_unfilled_iPad-hd");
		game.dustBinObj = bin;
		// A 2048x768 box at z -200, twice the screen width, whose collider is disabled at start.
		game.envCollider = ShapeWorldButton("EnvCollider", null, 0f, 0f, -200f, new Vector2(2048f, 768f));
		game.envCollider.collider.enabled = false;

		GameObject menu = new GameObject("StickerMenu");
		SHW_CS_SliderMenu slider = menu.AddComponent<SHW_CS_SliderMenu>();
		slider.envrironmentObj = environment;
		slider.sliderMenuBG = ShapeWorldSprite("SliderMenuBG", menu.transform, false);
		// The background spans local x 20..540 at full height, at z 10, behind the handle.
		slider.sliderMenuBG.transform.localPosition = new Vector3(280f, 0f, 10f);
		slider.sliderMenuBG.transform.localScale = new Vector3(520f, 768f, 1f);
		slider.sliderMenuHandle = ShapeWorldSprite("StickerMenuHandle", menu.transform, false);
		// The handle spans local x -65..-5 and y -80..80. It sits 25 pixels left of the
		// background, at z -10, in front of it.
		slider.sliderMenuHandle.transform.localPosition = new Vector3(-35f, 0f, -10f);
		slider.sliderMenuHandle.transform.localScale = new Vector3(60f, 160f, 1f);
		slider.sliderMenuHandle.AddComponent<BoxCollider>();
		slider.pagingIndicator1 = ShapeWorldSprite("PagingIndicator1", menu.transform, false);
		slider.pagingIndicator2 = ShapeWorldSprite("PagingIndicator2", menu.transform, false);
		slider.pagingIndicator3 = ShapeWorldSprite("PagingIndicator3", menu.transform, false);
		// The active and inactive page textures for the three indicators.
		slider.activeTexture = Resources.Load<Texture2D>(SHW_CS_Constants.spritesPath + "ShapeWorld_Customising_PageActive_iPad-hd");
		slider.inActiveTexture = Resources.Load<Texture2D>(SHW_CS_Constants.spritesPath + "ShapeWorld_Customising_PageInActive_iPad-hd");
		game.stickerMenuObj = menu;
		game.stickerMenuHandle = slider.sliderMenuHandle;
		game.cameraButton = ShapeWorldButton("CameraButton", null, 465f, -200f, -100f, new Vector2(90f, 90f));
		// Both buttons at x 465 span x 420..510, inside the right edge at 512. At y -200 and -320
		// they leave a 30-pixel gap between them.
		game.nextButton = ShapeWorldButton("NextButton", null, 465f, -320f, -100f, new Vector2(90f, 90f));
	}
}

