// Icky World's scenes: Dress-Up (ICC_Scene), Bath Time, Brush Time and the Icky World menu.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterIckyWorld()
	{
		// These four calls bind the Icky World scene names, including the world menu, to their
		// builders.
		Host.RegisterScene("ICC_Scene", IckyDressUp);
		Host.RegisterScene("IckyBathtime", IckyBathtime);
		Host.RegisterScene("IckyBrushTime", IckyBrushTime);
		Host.RegisterScene("IckyWorldMenu", IckyWorldMenu);
	}

	// A quad sprite (mesh, renderer) under parent at a local position, as the scene's sprites are.
	static GameObject IckySprite(string name, Transform parent, Vector3 local, float width, float height, bool collider)
	{
		GameObject go = null;
		// CreateSpriteWithSize is called through a variable that holds null, which works only
		// because it is an extension method; the object it returns becomes the sprite.
		go = go.CreateSpriteWithSize(name, width, height, collider);
		// Because the parent is set before localPosition, the given position is relative to the
		// parent, or a world position when parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = local;
		return go;
	}

	// Dress-Up is laid out in the 800x1280 portrait design around the origin; ICC_GameLayer sits on the camera.
	static void IckyDressUp()
	{
		RegisterCommonPrefabs();
		GameObject frame = Host.Prefab("ICC/Prefabs/ICC_Frame", "ICC_Frame");
		frame.AddComponent<MeshRenderer>();
		GameObject shot = new GameObject("ScreenShot");
		// The frame prefab gets a ScreenShot child, and the child-info prefab gets ChildImage and
		// ChildName. ChildName carries a TextMesh next to its MeshRenderer.
		shot.transform.parent = frame.transform;
		shot.AddComponent<MeshRenderer>();
		GameObject childInfo = Host.Prefab("ICC/Prefabs/ICC_ChildInfo", "ICC_ChildInfo");
		GameObject childImage = new GameObject("ChildImage");
		childImage.transform.parent = childInfo.transform;
		childImage.AddComponent<MeshRenderer>();
		GameObject childName = new GameObject("ChildName");
		childName.transform.parent = childInfo.transform;
		childName.AddComponent<MeshRenderer>();
		childName.AddComponent<TextMesh>();

		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		// A size of 640 makes the view 1280 high, the height of the portrait design.
		camera.camera.orthographicSize = 640f;
		camera.AddComponent<BELLERO_SoundManager>();
		// Both buttons start at the origin as 1 by 1 sprites with colliders, at z -700. The same
		// two objects are handed to both the top menu and the game layer below.
		GameObject home = IckySprite("HomeButton", null, new Vector3(0f, 0f, -700f), 1f, 1f, true);
		GameObject world = IckySprite("IckyWorldButton", null, new Vector3(0f, 0f, -700f), 1f, 1f, true);

		GameObject background = new GameObject("Background");
		GameObject icky = new GameObject("Icky");
		// Icky is a tree: Icky holds Body (z -150) and Head (z -250), Head holds Face, and Face
		// holds Mouth and Eyes. Sprites hang under these nodes with local offsets, so moving a
		// node carries everything below it.
		GameObject body = new GameObject("Body");
		body.transform.parent = icky.transform;
		body.transform.localPosition = new Vector3(0f, 0f, -150f);
		GameObject bodySprite = IckySprite("BodySprite", body.transform, new Vector3(0f, -300f, 0f), 300f, 300f, false);
		// The shadow sits 160 units below the body sprite (y -460 against -300) and 5 units
		// further along z.
		GameObject shadow = IckySprite("Shadow", body.transform, new Vector3(0f, -460f, 5f), 300f, 60f, false);
		GameObject head = new GameObject("Head");
		head.transform.parent = icky.transform;
		head.transform.localPosition = new Vector3(0f, 0f, -250f);
		GameObject headSprite = IckySprite("HeadSprite", head.transform, new Vector3(0f, 60f, 0f), 400f, 400f, false);
		GameObject face = new GameObject("Face");
		face.transform.parent = head.transform;
		// Face and Eyes each step -2 in z from their parent, and their sprites step another -1 or
		// -2. With Icky at the origin, the left eye ends at z -250 - 2 - 2 - 1 = -255.
		face.transform.localPosition = new Vector3(0f, 0f, -2f);
		GameObject faceSprite = IckySprite("FaceSprite", face.transform, new Vector3(-20f, -86f, -1f), 150f, 100f, false);
		GameObject mouth = IckySprite("Mouth", face.transform, new Vector3(-20f, -178f, -2f), 60f, 30f, false);
		GameObject eyes = new GameObject("Eyes");
		eyes.transform.parent = face.transform;
		eyes.transform.localPosition = new Vector3(0f, 0f, -2f);
		GameObject eyeLeft = IckySprite("EyeLeft", eyes.transform, new Vector3(-84f, -26f, -1f), 40f, 40f, false);
		// The eyes and brows are not mirrored about x 0. The eyes' midpoint, (-84 + 44.14) / 2 ≈
		// -20, and the brows' midpoint, about -20.5, both line up with the face sprite at x -20.
		GameObject eyeRight = IckySprite("EyeRight", eyes.transform, new Vector3(44.14f, -26.15f, -1f), 40f, 40f, false);
		GameObject browLeft = IckySprite("EyebrowLeft", eyes.transform, new Vector3(-81.4f, 36.3f, -1f), 40f, 10f, false);
		GameObject browRight = IckySprite("EyebrowRight", eyes.transform, new Vector3(40.5f, 34.8f, -1f), 40f, 10f, false);

		// The shelf sits to the right of the screen; its handle strip shows at the right edge until it slides in (the items sit further right), in front of Icky.
		GameObject cupboard = new GameObject("Cupboard");
		cupboard.transform.position = new Vector3(0f, 0f, -400f);
		// The cupboard is created as a 1 by 1 sprite and then scaled to 60 by 1280. At local x 370
		// it spans x 340 to 400, which is the right-hand 60 units of the 800-wide design, at full
		// height.
		GameObject cupboardSprite = IckySprite("CupboardSprite", cupboard.transform, new Vector3(370f, 0f, 5f), 1f, 1f, true);
		cupboardSprite.transform.localScale = new Vector3(60f, 1280f, 1f);

		// Scripts are added from the bottom up (eyes, face, head, body, then Icky), so each parent
		// script can be given the scripts of its parts as they are created.
		ICC_Icky_Eyes eyesScript = eyes.AddComponent<ICC_Icky_Eyes>();
		eyesScript.eyeLeft = eyeLeft.AddComponent<ICC_AnimateableSprite>();
		eyesScript.eyeRight = eyeRight.AddComponent<ICC_AnimateableSprite>();
		eyesScript.eyebrowLeft = browLeft.AddComponent<ICC_Sprite>();
		eyesScript.eyebrowRight = browRight.AddComponent<ICC_Sprite>();
		ICC_Icky_Face faceScript = face.AddComponent<ICC_Icky_Face>();
		faceScript.sprite_face = faceSprite.AddComponent<ICC_Sprite>();
		faceScript.sprite_mouth = mouth.AddComponent<ICC_AnimateableSprite>();
		faceScript.eyes = eyesScript;
		ICC_Head headScript = head.AddComponent<ICC_Head>();
		headScript.sprite_head = headSprite.AddComponent<ICC_Sprite>();
		headScript.face = faceScript;
		ICC_Body bodyScript = body.AddComponent<ICC_Body>();
		bodyScript.sprite_body = bodySprite.AddComponent<ICC_Sprite>();
		bodyScript.sprite_shadow = shadow.AddComponent<ICC_Sprite>();
		ICC_Icky ickyScript = icky.AddComponent<ICC_Icky>();
		ickyScript.body = bodyScript;
		ickyScript.head = headScript;
		// Head and body point back up to Icky, so these links run both ways.
		headScript.parentLayer = ickyScript;
		bodyScript.parentLayer = ickyScript;
		ICC_Cupboard cupboardScript = cupboard.AddComponent<ICC_Cupboard>();
		cupboardScript.spriteCupboard = cupboardSprite;

		AGTopMenuPortrait topMenu = camera.AddComponent<AGTopMenuPortrait>();
		// The top menu is told which world it belongs to through AGWorldIndex.
		topMenu.currentWorldIndex = AGWorldIndex.k_IckyWorld;
		topMenu.homeButton = home;
		topMenu.worldButton = world;
		ICC_GameLayer gameLayer = camera.AddComponent<ICC_GameLayer>();
		gameLayer.icky = ickyScript;
		gameLayer.cupboard = cupboardScript;
		gameLayer.background = background.AddComponent<ICC_BackgroundLayer>();
		gameLayer.btnHome = home;
		gameLayer.btnIckyWorld = world;
		// These back-links to the game layer can only be set once it exists, so they come last.
		ickyScript.gameLayer = gameLayer;
		cupboardScript.gameLayer = gameLayer;
	}

	// A tappable box of that size in the 768x1024 portrait design.
	static GameObject IckyBox(string name, Transform parent, float x, float y, float z, float width, float height)
	{
		// Width and height go into localScale rather than into the collider's size, so the
		// BoxCollider scales with the object. The parent is set before localPosition, so x, y and
		// z are relative to the parent, or world values when parent is null.
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(width, height, 1f);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	static AudioSource IckyAudio(GameObject go, string clip)
	{
		// Each call adds a new AudioSource to the given object. The clip comes from
		// IckyBathtime/Sounds, and Resources.Load returns null when no clip has that name.
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>("IckyBathtime/Sounds/" + clip);
		return source;
	}

	// The sound manager's clips by index, named after what the code plays them for.
	static readonly string[] BathtimeSounds = {
		"VO_OooOoo", "VO_IckyFalls", "VO_IckyDance", "VO_AfterChainPulled", "4", "VO_OpenCurtains", "VO_3rdShampoo", "VO_IckyDried",
		"VO_HotWaterButton", "SFX_TeethChatter", "10", "SFX_Shower", "VO_Curtains", "13", "VO_HotWater", "15", "VO_Intro1", "VO_Intro2",
		"VO_Gurgle1", "VO_Gurgle2", "VO_Spliting1", "VO_Spliting2", "VO_Spliting3", "23", "24", "VO_Steam", "VO_Teddy", "VO_CleanUp",
		"28", "29", "VO_Shampoo", "31", "VO_TowelNotNow", "VO_TurnOnWater", "34", "35", "36", "VO_ColdWater", "SFX_ShowerButtonTap",
		"SFX_SteamTap", "40", "SFX_TeddyTap", "SFX_ColdWaterButton", "SFX_Scrubbing", "SFX_Shampooing" };

	// Bath Time: the 768x1024 portrait design around the origin, IckyBathtime_MainScript on the camera, Icky a video.
	static void IckyBathtime()
	{
		RegisterCommonPrefabs();
		// The lather prefab object is scaled to 60, given a renderer and a collider here, and
		// later handed to the shampoo script as lather.
		GameObject lather = Host.Prefab("IckyBathtime/Prefabs/lather", "lather");
		lather.transform.localScale = new Vector3(60f, 60f, 1f);
		lather.AddComponent<MeshRenderer>();
		lather.AddComponent<BoxCollider>();
		Host.Prefab("IckyBathtime/Prefabs/BubbleParticles", "BubbleParticles").AddComponent<MeshRenderer>();

		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		// A size of 512 makes the view 1024 high.
		camera.camera.orthographicSize = 512f;

		GameObject showerObject = new GameObject("Shower");
		GameObject showerHead = IckyBox("ShowerHead", showerObject.transform, -150f, 420f, -200f, 120f, 80f);
		GameObject showerPipe = IckyBox("ShowerPipe", showerObject.transform, -300f, 420f, -190f, 300f, 20f);
		GameObject showerTap = IckyBox("ShowerTap", showerObject.transform, 300f, 250f, -200f, 80f, 80f);
		// The hot and cold buttons sit 80 apart (x 250 and 330), 100 units below the tap at y 250.
		GameObject hotButton = IckyBox("HotButton", showerObject.transform, 250f, 150f, -200f, 60f, 60f);
		GameObject coldButton = IckyBox("ColdButton", showerObject.transform, 330f, 150f, -200f, 60f, 60f);
		GameObject dial = new GameObject("Dial");
		dial.transform.parent = showerObject.transform;
		GameObject particles = new GameObject("ShowerParticles");
		particles.transform.parent = showerObject.transform;

		GameObject shampooObject = new GameObject("Shampoo");
		GameObject shampooButton = IckyBox("ShampooButton", shampooObject.transform, 320f, -300f, -200f, 80f, 120f);
		GameObject tray = new GameObject("ShampooTray");
		tray.transform.parent = shampooObject.transform;
		// The tray starts at y -1000, far below the bottom edge at -512, so it begins off screen.
		tray.transform.localPosition = new Vector3(0f, -1000f, -300f);
		GameObject trayImage = IckyBox("TrayImage", tray.transform, 0f, 0f, 0f, 768f, 160f);
		// Images keep their renderer but lose their collider, so raycasts ignore them and reach
		// the buttons.
		trayImage.collider.enabled = false;
		GameObject bottles = new GameObject("AllShampooBottles");
		bottles.transform.parent = tray.transform;
		bottles.transform.localPosition = new Vector3(0f, 0f, -5f);
		GameObject blue = IckyBox("Happy_BlueShampoo", bottles.transform, -100f, 0f, 0f, 60f, 120f);
		GameObject green = IckyBox("GreenShampoo", bottles.transform, 100f, 0f, 0f, 60f, 120f);
		GameObject shampooSparkle = IckyBox("ShampooSparkle", shampooObject.transform, 0f, 0f, -250f, 200f, 200f);
		shampooSparkle.collider.enabled = false;
		// The sparkle also starts inactive, so it is neither drawn nor updated until it is
		// switched on.
		shampooSparkle.SetActive(false);
		GameObject bubbles = new GameObject("BubblesObj");
		bubbles.transform.parent = shampooObject.transform;
		bubbles.transform.localPosition = new Vector3(0f, 0f, -10f);
		GameObject bubbleParticles = new GameObject("BubbleParticlesObj");
		bubbleParticles.transform.parent = shampooObject.transform;
		bubbleParticles.transform.localPosition = new Vector3(0f, 0f, -11f);

		GameObject scrubObject = new GameObject("Scrub");
		GameObject soapBar = IckyBox("SoapBar", scrubObject.transform, -300f, -350f, -400f, 120f, 100f);
		GameObject chain = IckyBox("Chain", scrubObject.transform, -320f, 250f, -200f, 30f, 200f);
		GameObject scrubSparkle = IckyBox("ScrubSparkle", scrubObject.transform, 0f, 0f, -250f, 200f, 200f);
		scrubSparkle.collider.enabled = false;
		scrubSparkle.SetActive(false);
		// The Dirt box is 366 by 512, the same size as the two textures made for the scrub script
		// below.
		GameObject dirt = IckyBox("Dirt", scrubObject.transform, 8f, 36f, -150f, 366f, 512f);
		dirt.collider.enabled = false;

		GameObject towelObject = new GameObject("Towel");
		GameObject towelButton = IckyBox("TowelButton", towelObject.transform, 320f, -100f, -200f, 80f, 120f);
		GameObject radioObject = new GameObject("RadioObject");
		GameObject radio = IckyBox("Radio", radioObject.transform, -320f, -100f, -200f, 100f, 80f);
		GameObject teddy = IckyBox("TeddyBear", null, -320f, -300f, -200f, 100f, 120f);

		GameObject fogObject = new GameObject("Fog");
		GameObject fogImage = IckyBox("FogImage", fogObject.transform, 0f, 0f, 0f, 768f, 1024f);
		fogImage.collider.enabled = false;
		// The wiper starts at y 1500 and the steam at y -1500, both far outside the 1024-high
		// view. The wipe button also starts inactive.
		GameObject wiper = IckyBox("Wiper", fogObject.transform, 0f, 1500f, -10f, 768f, 60f);
		wiper.collider.enabled = false;
		GameObject wipeButton = IckyBox("WipeButton", fogObject.transform, 0f, -450f, -20f, 120f, 80f);
		wipeButton.SetActive(false);
		GameObject steam = IckyBox("SteamImage", fogObject.transform, 0f, -1500f, -5f, 768f, 400f);
		steam.collider.enabled = false;

		// Icky is a 400 by 700 box placed 108 above centre, carrying the video scripts added
		// below.
		GameObject ickyVideo = IckyBox("IckyVideo", null, 0f, 108f, -100f, 400f, 700f);
		GameObject soundObject = new GameObject("SoundManager");

		IckyBathtime_Shower shower = showerObject.AddComponent<IckyBathtime_Shower>();
		shower.showerHead = showerHead;
		shower.showerPipe = showerPipe;
		shower.showerTap = showerTap;
		shower.hotButton = hotButton;
		shower.coldButton = coldButton;
		shower.dial = dial;
		shower.teethChatterSound = IckyAudio(showerObject, "SFX_TeethChatter");
		IckyBathtime_ShampooBottle blueBottle = blue.AddComponent<IckyBathtime_ShampooBottle>();
		// Each bottle gets its own new material built on Unlit/Transparent, then its own lather
		// texture, so a change to one bottle's material leaves the other's alone.
		blueBottle.ShampooLatherMaterial = new Material(Shader.Find("Unlit/Transparent"));
		blueBottle.ShampooLatherMaterial.mainTexture = Resources.Load<Texture2D>("IckyBathtime/Sprites/Happy_Blue_Lather");
		blueBottle.BubbleParticleMaterial = Resources.Load<Material>("IckyBathtime/Materials/Happy_BlueBubbles");
		IckyBathtime_ShampooBottle greenBottle = green.AddComponent<IckyBathtime_ShampooBottle>();
		greenBottle.ShampooLatherMaterial = new Material(Shader.Find("Unlit/Transparent"));
		greenBottle.ShampooLatherMaterial.mainTexture = Resources.Load<Texture2D>("IckyBathtime/Sprites/Green_Lather");
		greenBottle.BubbleParticleMaterial = Resources.Load<Material>("IckyBathtime/Materials/GreenBubbles");
		IckyBathtime_Shampoo shampoo = shampooObject.AddComponent<IckyBathtime_Shampoo>();
		shampoo.ShampooButton = shampooButton;
		shampoo.ShampooTray = tray;
		// The bottles are added to allShampooBottles rather than assigned, so this depends on the
		// script's list already existing.
		shampoo.allShampooBottles.Add(blue);
		shampoo.allShampooBottles.Add(green);
		shampoo.sparkleImage = shampooSparkle;
		shampoo.bubblesObject = bubbles;
		shampoo.lather = lather;
		// bubbleParticles is the loaded prefab asset itself, while bubbleParticlesObject is the
		// empty object made above.
		shampoo.bubbleParticles = Resources.Load("IckyBathtime/Prefabs/BubbleParticles") as GameObject;
		shampoo.bubbleParticlesObject = bubbleParticles;
		shampoo.shampooingSound = IckyAudio(shampooObject, "SFX_Shampooing");
		IckyBathtime_Scrub scrub = scrubObject.AddComponent<IckyBathtime_Scrub>();
		scrub.soapBar = soapBar;
		scrub.chain = chain;
		scrub.sparkleImage = scrubSparkle;
		scrub.dirtObject = dirt;
		// Both textures match the Dirt box's size of 366 by 512.
		scrub.actualDirtImage = new Texture2D(366, 512);
		scrub.emptyTexture = new Texture2D(366, 512);
		scrub.scrubbingSound = IckyAudio(scrubObject, "SFX_Scrubbing");
		towelObject.AddComponent<IckyBathtime_Towel>().towelButton = towelButton;
		radioObject.AddComponent<IckyBathtime_Radio>().radioObject = radio;
		IckyBathtime_HotWaterFog fog = fogObject.AddComponent<IckyBathtime_HotWaterFog>();
		fog.fogImage = fogImage;
		fog.fogTextureActual = new Texture2D(300, 512);
		fog.wiper = wiper;
		fog.wipeButton = wipeButton;
		fog.steamImage = steam;
		// The Fog object is switched off after its fields are set, so its scripts do not update
		// until something activates it again.
		fogObject.SetActive(false);
		ickyVideo.AddComponent<IckyBathtime_VideoPlayer>();
		ickyVideo.AddComponent<IckyBathtime_IckyVideo>();
		IckyBathtime_SoundManager sounds = soundObject.AddComponent<IckyBathtime_SoundManager>();
		// Every name is added even when Resources.Load finds nothing and returns null. That keeps
		// each clip's list index equal to its array position: VO_OooOoo is 0, SFX_TeethChatter is
		// 9 and SFX_Shampooing is 44.
		foreach (string clip in BathtimeSounds)
			sounds.allAvailableSoundsList.Add(Resources.Load<AudioClip>("IckyBathtime/Sounds/" + clip));

		// The main script is given the root of each group and the teddy, video and sound objects.
		IckyBathtime_MainScript main = camera.AddComponent<IckyBathtime_MainScript>();
		main.scrubObject = scrubObject;
		main.shampooObject = shampooObject;
		main.showerObject = showerObject;
		main.towelObject = towelObject;
		main.radioObject = radioObject;
		main.teddyBear = teddy;
		main.ickyVideo = ickyVideo;
		main.fogObject = fogObject;
		main.soundObject = soundObject;
	}

	// Brush Time: the 768x1024 portrait design, IckyBrushTime_GameController on the camera, Icky a video.
	static void IckyBrushTime()
	{
		RegisterCommonPrefabs();
		GameObject blueFoam = Host.Prefab("IckyBrushTime/Prefabs/BlueFoam", "BlueFoam");
		// Each of the three foam prefabs is scaled to 10 by 10 and given a renderer, and then
		// handed to the paste-applying script.
		blueFoam.transform.localScale = new Vector3(10f, 10f, 1f);
		blueFoam.AddComponent<MeshRenderer>();
		GameObject yellowFoam = Host.Prefab("IckyBrushTime/Prefabs/YellowFoam", "YellowFoam");
		yellowFoam.transform.localScale = new Vector3(10f, 10f, 1f);
		yellowFoam.AddComponent<MeshRenderer>();
		GameObject pinkFoam = Host.Prefab("IckyBrushTime/Prefabs/PinkFoam", "PinkFoam");
		pinkFoam.transform.localScale = new Vector3(10f, 10f, 1f);
		pinkFoam.AddComponent<MeshRenderer>();

		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.camera.orthographicSize = 512f;
		// A full-view 768 by 1024 image at z -500 has its collider turned off so it does not block
		// taps.
		GameObject grayImage = IckyBox("GrayImage", null, 0f, 0f, -500f, 768f, 1024f);
		grayImage.collider.enabled = false;
		GameObject ickyVideo = new GameObject("IckyVideo");
		GameObject cup = IckyBox("GargleCup", null, -250f, -358f, -120f, 100f, 120f);
		GameObject bubble = IckyBox("BurstBubble", null, 0f, 100f, -130f, 150f, 150f);
		GameObject pasteTarget = IckyBox("ToothPasteCollider", null, 250f, -358f, -120f, 100f, 120f);
		// Objects placed at x 600 or 1000 lie past the right edge at 384 of the 768-wide design.
		// The tube, brush parts, paste strips, dirt and hand therefore all begin off screen.
		GameObject tube = IckyBox("ToothPasteTube", null, 600f, -250f, -125f, 160f, 60f);
		GameObject brushHead = IckyBox("ToothBrushHead", null, 600f, -313f, -121f, 200f, 40f);
		brushHead.collider.enabled = false;
		GameObject brushHeadCollider = IckyBox("ToothBrushHeadCollider", null, 1000f, -313f, -120f, 200f, 60f);
		GameObject brushBack = IckyBox("ToothBrushBack", null, 1000f, -313f, -120f, 200f, 60f);
		// The three paste strips share one position and size and differ only in name.
		GameObject bluePaste = IckySprite("BluePaste", null, new Vector3(600f, -258f, -130f), 200f, 20f, false);
		GameObject yellowPaste = IckySprite("YellowPaste", null, new Vector3(600f, -258f, -130f), 200f, 20f, false);
		GameObject pinkPaste = IckySprite("PinkPaste", null, new Vector3(600f, -258f, -130f), 200f, 20f, false);
		GameObject teethDirt = IckyBox("TeethDirt", null, 1000f, 0f, -110f, 256f, 128f);
		teethDirt.collider.enabled = false;
		GameObject hand = IckyBox("Hand", null, 1000f, -295f, -135f, 188f, 184f);
		hand.collider.enabled = false;
		GameObject pasteHolder = new GameObject("PasteCloneHolder");
		GameObject soundObj = new GameObject("Sounds");
		GameObject toothPaste = new GameObject("ToothPaste");

		IckyBrushTime_Sounds sounds = soundObj.AddComponent<IckyBrushTime_Sounds>();
		// The list is replaced with a new one before the clips are added, so BrushTime_Hand,
		// BrushTime_ApplyPaste and BrushTime_Squeeze take indices 0, 1 and 2.
		sounds.allAvailableSoundsList = new System.Collections.Generic.List<AudioClip>();
		foreach (string clip in new string[] { "BrushTime_Hand", "BrushTime_ApplyPaste", "BrushTime_Squeeze" })
			sounds.allAvailableSoundsList.Add(Resources.Load<AudioClip>("IckyBrushTime/Sounds/" + clip));
		IckyBrushTime_ToothPaste paste = toothPaste.AddComponent<IckyBrushTime_ToothPaste>();
		paste.bluePaste = bluePaste;
		paste.yellowPaste = yellowPaste;
		paste.pinkPaste = pinkPaste;
		paste.toothPasteObj = tube;
		paste.toothBrushHead = brushHead;
		paste.toothPasteCollider = pasteTarget;
		paste.toothBrushHeadCollider = brushHeadCollider;
		paste.teethDirt = teethDirt;
		paste.gargleCollider = cup;
		paste.handObj = hand;
		paste.soundObj = soundObj;
		// ToothPaste and ApplyPaste share one object and many of the same references: the brush
		// head and its collider, the dirt, the cup, the paste target and the sound object.
		IckyBrushTime_ApplyPaste apply = toothPaste.AddComponent<IckyBrushTime_ApplyPaste>();
		apply.pinkFoam = pinkFoam;
		apply.blueFoam = blueFoam;
		apply.yellowFoam = yellowFoam;
		apply.toothBrushHeadCollider = brushHeadCollider;
		apply.toothBrushBack = brushBack;
		apply.toothBrushHead = brushHead;
		apply.pasteCloneHolder = pasteHolder;
		apply.teethDirt = teethDirt;
		apply.dirtTexture = new Texture2D(256, 128);
		apply.gargleCollider = cup;
		apply.toothPasteCollider = pasteTarget;
		apply.soundObj = soundObj;
		// The gargle script sits on the bubble and is also given that same bubble as burstBubble.
		IckyBrushTime_Gargle gargle = bubble.AddComponent<IckyBrushTime_Gargle>();
		gargle.gargleObj = cup;
		gargle.burstBubble = bubble;
		gargle.toothPasteCollider = pasteTarget;
		ickyVideo.AddComponent<IckyBrushTime_VideoPlayer>();
		// The frames info is read from a TextAsset under Progression; Resources.Load returns null
		// if it is missing.
		ickyVideo.AddComponent<IckyBrushTime_Video>().framesInfoPlist = Resources.Load<TextAsset>("Progression/IckyBrushTime/IckyBrushTime_FramesInfo");

		// The controller on the camera gets the video, the bubble and the gray image.
		IckyBrushTime_GameController controller = camera.AddComponent<IckyBrushTime_GameController>();
		controller.ickyVideo = ickyVideo;
		controller.burstBubble = bubble;
		controller.grayImage = grayImage;
	}

	// The Icky World menu: three game icons (Icon1 Bath Time, Icon2 Dress-Up, Icon3 Brush Time) in the 1024x768 design.
	static void IckyWorldMenu()
	{
		GameObject camera = MainCamera();
		// This scene does not move the camera from where MainCamera leaves it. A size of 384 makes
		// the view 768 high.
		camera.camera.orthographicSize = 384f;
		// Each icon is 200 wide, at x -300, 0 and 300, so together they span x -400 to 400 with
		// 100-unit gaps, inside a 1024-wide view.
		IckyBox("Icon1_BathTime", null, -300f, 0f, 0f, 200f, 200f);
		IckyBox("Icon2_DressUp", null, 0f, 0f, 0f, 200f, 200f);
		IckyBox("Icon3_BrushTime", null, 300f, 0f, 0f, 200f, 200f);
		camera.AddComponent<IckyWorldMenu>();
	}
}
