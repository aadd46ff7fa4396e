// The Shape World scenes: Shape Building (SHW_Scene), Customising by Stickers, Drawing Shapes, Sense of Space and the world menu.
// Shape Building, the stickers and the drawing lay out a 1024x768 screen one world unit a pixel around the origin.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterShapeWorld()
	{
		Host.RegisterScene("ShapeWorldMenu", ShapeWorldMenuScene);
		Host.RegisterScene("SHW_Scene", ShapeBuilding);
		Host.RegisterScene("SHW_DrawingShapes", DrawingShapes);
	}

	// A camera of the 1024x768 design, far back: the games put their objects down to z -500.
	static GameObject ShapeWorldCamera()
	{
		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.camera.orthographicSize = 384f;
		return camera;
	}

	// A Cocos-style sprite: a unit quad mesh the code resizes to its sprite frame (with a box collider when tapped).
	static GameObject ShapeWorldSprite(string name, Transform parent, bool collider)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		ShapeWorldQuad(go);
		if (collider)
			go.AddComponent<BoxCollider>();
		return go;
	}

	static void ShapeWorldQuad(GameObject go)
	{
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
		mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
		mesh.triangles = new int[] { 3, 1, 2, 2, 1, 0 };
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>();
	}

	static AudioClip ShapeWorldClip(string path)
	{
		return Resources.Load<AudioClip>(path);
	}

	// The world menu: Icon1 Shape Building, Icon2 Drawing Shapes, Icon3 Sense of Balance, Icon4 (no game yet).
	static void ShapeWorldMenuScene()
	{
		GameObject camera = ShapeWorldCamera();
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
		sky.transform.position = new Vector3(0f, 0f, 900f);
		SHW_Sky skyScript = sky.AddComponent<SHW_Sky>();
		skyScript.bg1 = ShapeWorldSprite("bg1", sky.transform, false);
		skyScript.bg2 = ShapeWorldSprite("bg2", sky.transform, false);
		skyScript.backgroundTextures = new Texture2D[4];
		for (int i = 0; i < 4; i++)
			skyScript.backgroundTextures[i] = Resources.Load<Texture2D>("ShapeBuilding/Background/bg" + (i + 1));
		skyScript.backgroundSound = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_background");
		sky.AddComponent<AudioSource>();

		GameObject globe = ShapeWorldSprite("globeGround", null, false);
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
		tray.transform.position = new Vector3(0f, 0f, -50f);
		tray.AddComponent<AudioSource>();
		SHW_InterfaceObjects interfaceObjects = tray.AddComponent<SHW_InterfaceObjects>();
		interfaceObjects.SHAPE_TEXT = text;
		interfaceObjects.CorrectShapePlacementSound = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_shapePlaced");
		interfaceObjects.LevelCompletion = ShapeWorldClip("ShapeBuilding/Sounds/ShapeWorld_Tangram_levelComplete");

		GameObject menu = new GameObject("ShapesMenu");
		menu.transform.position = new Vector3(0f, 0f, -600f);
		menu.AddComponent<SHW_Menu>();
		menu.SetActive(false);
		GameObject menuButton = Part("ShapeMenuButton", null, 440f, -320f, new Vector2(80f, 80f));
		menuButton.transform.position = new Vector3(440f, -320f, -100f);
		menuButton.AddComponent<SHW_ShapeMenuButton>();

		GameObject managerObject = new GameObject("GameManager");
		AudioQueue queue = managerObject.AddComponent<AudioQueue>();
		SHW_GameManager manager = managerObject.AddComponent<SHW_GameManager>();
		manager.LevelsDataPlist = Resources.Load<TextAsset>("ShapeBuilding/SHW_LevelsData");
		manager._interfaceGameObject = tray;
		manager._MenuObject = menu;
		manager.frontLayerParent = GameObject.Find("FrontLayerElements");
		manager.audioqueue = queue;
		manager.menuButton = menuButton;
	}

	// The scenery (front layer, far layer, flying objects) and the menu's paging indicator.
	static void RegisterShapeBuildingPrefabs()
	{
		GameObject tree = Host.Prefab("ShapeBuilding/Layer1/Tree/TreePrefab", "TreePrefab");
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
		earth.AddComponent<BoxCollider>().size = new Vector3(300f, 300f, 1f);
		earth.AddComponent<Animation>();
		earth.AddComponent<AudioSource>();
		earth.AddComponent<SHW_Earth>();

		GameObject plane = Host.Prefab("ShapeBuilding/FlyingObjects/Plane/SHW_PlanePrefab", "SHW_PlanePrefab");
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
		topMenu.homeButton = ShapeWorldButton("dorvoriaHomeButton", null, 470f, 342f, -100f, Vector2.zero);
		ShapeWorldButton("ShapeMenuIconPrefab", null, -470f, 342f, -100f, Vector2.zero);

		GameObject menu = new GameObject("ShapesMenu");
		menu.transform.position = new Vector3(0f, 800f, -475f);
		menu.AddComponent<SHW_DS_MainMenu>();

		SHW_DS_GameController game = camera.AddComponent<SHW_DS_GameController>();
		game.deck = ShapeWorldButton("Deck", null, 578f, 60f, -40f, Vector2.zero);
		game.colors_Parent = new GameObject("Colors");
		game.ui_PaintBrush = ShapeWorldButton("UI_Brush", "DS_Interface", -440f, 100f, -50f, new Vector2(90f, 90f));
		game.ui_BucketFill = ShapeWorldButton("UI_Bucket", "DS_Interface", -440f, -20f, -50f, new Vector2(90f, 90f));
		game.ui_Camera = ShapeWorldButton("UI_Camera", "DS_Interface", 240f, -370f, -50f, new Vector2(90f, 90f));
		game.ui_shapesMenu = ShapeWorldButton("UI_MenuButton", "DS_Interface", 370f, -370f, -50f, new Vector2(1f, 1f));
		game.ui_backButton = ShapeWorldButton("UI_BackButton", "DS_Interface", 370f, -370f, -50f, new Vector2(1f, 1f));
		game.ui_backButton.SetActive(false);
		game._MenuObject = menu;
		game.drawingObj = ShapeWorldButton("DrawingObject", null, 0f, 0f, 100f, Vector2.zero);
	}

	// The drawing's prefabs (SHW_DS_Constants._prefabsPath): the shape with one material a part, its parts, the colour buttons and
	// their marks, the screenshot frame and the child's picture.
	static void RegisterDrawingShapesPrefabs()
	{
		string path = SHW_DS_Constants._prefabsPath;
		GameObject shapeObject = Host.Prefab(path + "ShapeObject", "ShapeObject");
		shapeObject.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material(Shader.Find("Unlit/Transparent")), new Material(Shader.Find("Unlit/Transparent")), new Material(Shader.Find("Unlit/Transparent")) };
		shapeObject.AddComponent<SHW_DS_CreateMeshes>();
		Host.Prefab(path + "Shape", "Shape");
		Host.Prefab(path + "Indicator", "Indicator").AddComponent<MeshRenderer>();
		Host.Prefab(path + "ColorSelState", "ColorSelState").AddComponent<MeshRenderer>();
		GameObject color = Host.Prefab(SHW_DS_Constants._newColorObjPath, "NewColor");
		color.tag = "DS_Color_Button";
		color.AddComponent<MeshRenderer>();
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
}
