// Circus World: Stack Sorting, ABC Hide & Seek, Find the Alphabet, Letter Shooting Gallery.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers the four Circus World scene names covered by this file with their builders.
	/// </summary>
	static partial void RegisterCircusWorldSorting()
	{
		Host.RegisterScene("CW_StackSorting", StackSorting);
		Host.RegisterScene("CW_ShootingGallery", ShootingGallery);
		Host.RegisterScene("CW_HideAndSeek", HideAndSeek);
		Host.RegisterScene("CW_FindAlphabetGame", FindAlphabet);
	}

	// A camera at z -1000 (the games' objects sit down to z -100), orthographic over the 1024x768 design size.
	static GameObject CircusCamera()
	{
		// Unlike the Bee World and blending cameras, this one does not register common prefabs or
		// place a star target. Each scene here calls StarCount() for that.
		GameObject go = MainCamera();
		go.transform.position = new Vector3(0f, 0f, -1000f);
		go.GetComponent<Camera>().orthographicSize = 384f;
		return go;
	}

	/// <summary>
	/// Creates a bare child under parent at the given local position, with default scale and no
	/// components.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// Registers the common prefabs, then places the star target at (450, 340) of the 768-high
	/// view.
	/// </summary>
	static void StarCount()
	{
		RegisterCommonPrefabs();
		StarCount(new Vector3(450f, 340f, 0f));
	}

	// Stack Sorting I/II: carts with sections, objects to drag onto the section of their initial letter.
	static void StackSorting()
	{
		// the loading screen starts this scene for Stack Sorting I or II
		if (AGGameState.currentGameIndex != (int)AGGameIndex.k_CircusWorld_StackSortingII)
			AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_StackSortingI;
		// The game index is settled before this call and before the prefab folder is picked below,
		// because that choice reads the index.
		StarCount();
		// Stack Sorting II loads its assets from CW_StackSortingII/
		string prefabs = (AGGameState.currentGameIndex == (int)AGGameIndex.k_CircusWorld_StackSortingII ? "CW_StackSortingII" : "CW_StackSorting") + "/Prefabs/";

		// section boxes stand at (2350, 0, 25): their layer-8 drop colliders carry the offset back onto the cart
		string[] boxes = { "Sec_2_Blue_Box", "Sec_2_Pink_Box" };
		// A section's local x is boxX minus 2350. For the blue box that is 260 - 2350 = -2090,
		// which becomes world x 260 when the box stands at x 2350.
		float[] boxX = { 260f, -260f };
		for (int i = 0; i < boxes.Length; i++) {
			GameObject box = Host.Prefab(prefabs + boxes[i], boxes[i]);
			GameObject area = Child(box, "Section", new Vector3(boxX[i] - 2350f, 0f, 0f));
			// Within this builder, only these drop areas are put on layer 8.
			area.layer = 8;
			// The unit collider takes this scale, so each drop area is 300 wide and 600 high.
			area.transform.localScale = new Vector3(300f, 600f, 1f);
			area.AddComponent<BoxCollider>();
			box.AddComponent<CW_SectionController>();
		}

		GameObject star = Host.Prefab(prefabs + "Star", "Star");
		star.tag = "CW_star";
		star.transform.localScale = new Vector3(60f, 60f, 1f);
		star.AddComponent<MeshRenderer>();
		star.AddComponent<BoxCollider>();
		star.AddComponent<Animation>();
		star.AddComponent<CW_StarController>();

		GameObject platform = Host.Prefab(prefabs + "Platform", "Platform");
		platform.transform.localScale = new Vector3(157.5f, 57.5f, 1f);
		platform.AddComponent<MeshRenderer>();
		platform.AddComponent<CW_PlatformController>();

		GameObject objectParent = Host.Prefab(prefabs + "ObjectParent", "ObjectParent");
		GameObject item = Child(objectParent, "Object", Vector3.zero);
		item.transform.localScale = new Vector3(145.5f, 145.5f, 1f);
		item.AddComponent<MeshRenderer>();
		item.AddComponent<BoxCollider>();
		item.AddComponent<Animation>();
		GameObject itemText = Child(objectParent, "ObjectText", Vector3.zero);
		itemText.AddComponent<MeshRenderer>();
		itemText.AddComponent<TextMesh>();
		objectParent.AddComponent<CW_ObjectsController>();

		GameObject letters = Host.Prefab(prefabs + "Letters", "Letters");
		letters.AddComponent<MeshRenderer>();
		letters.AddComponent<TextMesh>();
		letters.AddComponent<BoxCollider>().size = new Vector3(80f, 60f, 1f);
		// An empty clip is registered under the name lettersAnim, so a lookup by that name finds
		// an entry.
		letters.AddComponent<Animation>().AddClip(new AnimationClip(), "lettersAnim");

		GameObject cross = Host.Prefab(prefabs + "Cross", "Cross");
		cross.tag = "CW_cross";
		cross.AddComponent<MeshRenderer>();

		// the three carts come in from the left
		GameObject carts = new GameObject("Carts");
		for (int i = 1; i <= 3; i++) {
			// Cart i sits at (i - 2) * 1210 inside Carts: -1210, 0 and 1210.
			GameObject wholeCart = Child(carts, "Whole_Cart_" + i, new Vector3((i - 2) * 1210f, 0f, 0f));
			Child(wholeCart, "Cart", new Vector3(0f, 0f, 10f)).AddComponent<MeshRenderer>();
			GameObject wheel = Child(wholeCart, "Wheel", new Vector3(0f, -330f, 0f));
			wheel.tag = "CW_wheel";
			wheel.AddComponent<Animation>().AddClip(new AnimationClip(), "wheelRotation");
			// Only the middle cart gets CB_Control. Carts 1 and 3 each get an inactive
			// ConveyerBelt child instead.
			if (i == 2)
				Child(wholeCart, "CB_Control", Vector3.zero).AddComponent<Animation>().AddClip(new AnimationClip(), "ConveyerSliderAnim");
			else
				Child(wholeCart, "ConveyerBelt", Vector3.zero).SetActive(false);
		}
		// With Carts moved to x -1210, the carts' world x become -2420, -1210 and 0, so cart 3
		// sits at the centre.
		carts.transform.position = new Vector3(-1210f, 0f, 0f);

		GameObject beltEnd = new GameObject("ConveyerBelt_Mask_Down");
		// At y -500 the belt end lies below the view's bottom edge at -384.
		beltEnd.transform.position = new Vector3(0f, -500f, 0f);
		beltEnd.AddComponent<BoxCollider>().size = new Vector3(300f, 40f, 1f);
		beltEnd.AddComponent<CW_ConveyerController>();

		GameObject camera = CircusCamera();
		camera.AddComponent<CW_SoundManager>();
		CW_GameController controller = camera.AddComponent<CW_GameController>();
		controller.upperMaskCB = new GameObject("ConveyerBelt_Mask_Up");
		// A root object's localPosition is its world position, so y 420 puts the upper mask just
		// above the view's top at 384.
		controller.upperMaskCB.transform.localPosition = new Vector3(0f, 420f, 0f);
		controller.lowerMaskCB = beltEnd;
		controller.upperMaskShades = new GameObject("Shades_Up");
		controller.lowerMaskShades = new GameObject("Shades_Down");
	}

	// Letter Shooting Gallery: three marquee balloons pop up with letters; a tap shoots a ball at the tapped point.
	static void ShootingGallery()
	{
		// Any index other than the K1 variant becomes the plain Shooting Gallery. A K1 index is
		// kept.
		if (AGGameState.currentGameIndex != (int)AGGameIndex.k_CircusWorld_ShootingGallery_K1)
			AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_ShootingGallery;
		StarCount();
		GameObject ball = Host.Prefab("CW_ShootingGallery/Prefabs/ball", "ball");
		// The ball waits near the bottom centre at y -360 and has no collider.
		ball.transform.position = new Vector3(0f, -360f, 0f);
		ball.transform.localScale = new Vector3(40f, 40f, 1f);
		ball.AddComponent<MeshRenderer>();
		Host.Prefab("CW_ShootingGallery/Particles/Legacy Particles/ShootingGalleryBallHitParticlePE", "ShootingGalleryBallHitParticlePE").AddComponent<ParticleSystem>();
		Host.Prefab("CW_ShootingGallery/Particles/Legacy Particles/BalloonBurstPE", "BalloonBurstPE").AddComponent<ParticleSystem>();

		foreach (string name in new[] { "Background", "Foreground", "Foreground2", "ForegroundCentre", "BackgroundFence", "Flags" })
			new GameObject(name).AddComponent<MeshRenderer>();
		GameObject merryGoRound = new GameObject("MerryGoRound");
		Child(merryGoRound, "MerryGoRoundPole", Vector3.zero).AddComponent<MeshRenderer>();
		Child(merryGoRound, "Stripes", Vector3.zero).AddComponent<MeshRenderer>();
		GameObject referent = new GameObject("ReferentBubble");
		// The referent sits top left. Its unit collider is scaled to 120 x 80.
		referent.transform.position = new Vector3(-400f, 330f, -10f);
		referent.transform.localScale = new Vector3(120f, 80f, 1f);
		referent.AddComponent<BoxCollider>();
		GameObject referentLetter = Child(referent, "letter", Vector3.zero);
		referentLetter.AddComponent<MeshRenderer>();
		referentLetter.AddComponent<TextMesh>();

		GameObject train = new GameObject("Train");
		// x 700 is past the right edge, 512, of the 1024-wide design area.
		train.transform.position = new Vector3(700f, -250f, -20f);
		GameObject engine = Child(train, "Engine", Vector3.zero);
		foreach (string part in new[] { "TyreF", "TyreB", "Smoke", "Smoke2", "Cart" })
			Child(engine, part, Vector3.zero).AddComponent<MeshRenderer>();
		Child(engine, "icky", Vector3.zero).AddComponent<Animation>().AddClip(new AnimationClip(), "ickyAnim");
		CW_SG_TrainAnimationScript trainScript = train.AddComponent<CW_SG_TrainAnimationScript>();
		// The bonus balls field is set to an empty array, so it holds no balls.
		trainScript.bounusBalls = new GameObject[0];

		GameObject marquee = new GameObject("MarqueeTargets");
		List<GameObject> targets = new List<GameObject>();
		for (int i = 1; i <= 3; i++) {
			// The three targets sit at x -250, 0 and 250 and y 120. Their colliders, scaled, are
			// 120 x 160.
			GameObject target = Child(marquee, "Target" + i, new Vector3((i - 2) * 250f, 120f, 0f));
			target.transform.localScale = new Vector3(120f, 160f, 1f);
			target.AddComponent<BoxCollider>();
			GameObject balloonAndLetter = Child(target, "BalloonAndLetter", Vector3.zero);
			Child(balloonAndLetter, "BalloonStick", Vector3.zero).AddComponent<MeshRenderer>();
			GameObject balloon = Child(balloonAndLetter, "Balloon", Vector3.zero);
			balloon.AddComponent<MeshRenderer>();
			GameObject letter = Child(balloonAndLetter, "letter", new Vector3(0f, 0f, -1f));
			letter.AddComponent<MeshRenderer>();
			letter.AddComponent<TextMesh>();
			GameObject board = Child(target, "BonusBallsBoard", Vector3.zero);
			board.AddComponent<MeshRenderer>();
			// Each target script points at its own letter, balloon and board, all built in this
			// same pass through the loop.
			CW_SG_ShootingTarget script = target.AddComponent<CW_SG_ShootingTarget>();
			script.type = TargetTypes.MarqueeBalloon;
			script.letter = letter;
			script.balloon = balloon;
			script.bonusBallsBoard = board;
			// Targets are added in order, Target1 to Target3, and the list is handed to the scene
			// as allTargetsList.
			targets.Add(target);
		}

		GameObject gun = new GameObject("ShootingGun");
		// The gun sits at z -500, nearer the camera than every other object in this scene. Its
		// head is 40 above it.
		gun.transform.position = new Vector3(0f, -330f, -500f);
		Child(gun, "GunHead", new Vector3(0f, 40f, 0f));
		GameObject olly = new GameObject("Olly");
		olly.transform.position = new Vector3(400f, 320f, -10f);
		olly.transform.localScale = new Vector3(120f, 120f, 1f);
		olly.AddComponent<BoxCollider>();
		olly.AddComponent<CWOlley>();

		GameObject camera = CircusCamera();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<CW_SoundManager>();
		CW_SG_MainGameScene scene = camera.AddComponent<CW_SG_MainGameScene>();
		scene.shootingGun = gun;
		scene.olly = olly;
		scene.allTargetsList = targets;
	}

	/// <summary>
	/// A root object at a world position with a renderer. Its collider is sized directly rather
	/// than through scale.
	/// </summary>
	static GameObject Tappable(string name, Vector3 position, Vector3 size)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	// ABC Hide & Seek: letter characters hide around the circus; tap the one with the letter on the sign.
	static void HideAndSeek()
	{
		// Hide & Seek always sets its own index, with no variant kept.
		AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_ABCHidenSeek;
		StarCount();
		string prefabs = "CW_HideAndSeek/Prefabs/";
		foreach (string name in new[] { "blackBackground", "stageObj", "stageObjPressed" }) {
			GameObject plain = Host.Prefab(prefabs + name, name);
			// The same 120 x 40 scale is given to all three plain prefabs.
			plain.transform.localScale = new Vector3(120f, 40f, 1f);
			plain.AddComponent<MeshRenderer>();
		}
		foreach (string name in new[] { "CW_ABC_HideSeek_VaporizeEffect", "trail", "explode" })
			Host.Prefab("CW_HideAndSeek/ParticleEffect/" + name, name).AddComponent<MeshRenderer>();
		TextAsset animations = Resources.Load("CW_HideAndSeek/Animations/CharacterAnimationList") as TextAsset;
		// The character types are listed in order, so types 1 to 5 go onto prefabs character_1 to
		// character_5.
		System.Type[] characters = { typeof(HS_CharacterAnim_1), typeof(HS_CharacterAnim_2), typeof(HS_CharacterAnim_3), typeof(HS_CharacterAnim_4), typeof(HS_CharacterAnim_5) };
		for (int i = 0; i < characters.Length; i++) {
			GameObject character = Host.Prefab(prefabs + "character_" + (i + 1), "character_" + (i + 1));
			GameObject letter = Child(character, "letter", new Vector3(0f, 0f, -5f));
			letter.AddComponent<MeshRenderer>();
			letter.AddComponent<TextMesh>();
			letter.AddComponent<Animation>().AddClip(new AnimationClip(), "letterAnim");
			character.AddComponent<BoxCollider>().size = new Vector3(100f, 120f, 1f);
			// The cast needs each listed type to be an HS_CharacterScriptMain. AnimationList is
			// then set through reflection by field name; GetField(string) finds only public
			// fields.
			HS_CharacterScriptMain script = (HS_CharacterScriptMain)character.AddComponent(characters[i]);
			script.letter = letter;
			characters[i].GetField("AnimationList").SetValue(script, animations);
		}

		GameObject blinks = new GameObject("BackgroundBlinks");
		GameObject characterContainer = new GameObject("CharacterContainer");
		GameObject stageContainer = new GameObject("StageContainer");
		// The required-letter sign sits bottom left at z -270 with an 80 x 80 box. The controller
		// gets it below, along with a Bubble child.
		GameObject required = Tappable("RequiredLetter", new Vector3(-395f, -189f, -270f), new Vector3(80f, 80f, 1f));
		required.AddComponent<TextMesh>();
		GameObject merryGoRound = Tappable("ABC-HidenSeek_MGoRound", new Vector3(300f, -250f, 0f), new Vector3(200f, 200f, 1f));
		merryGoRound.AddComponent<HS_MerryGoRound>().AnimationList = Resources.Load("CW_HideAndSeek/Animations/MerryGoRoundAnimation") as TextAsset;
		GameObject olly = Tappable("OllyObject", new Vector3(-532f, -100f, -300f), new Vector3(150f, 250f, 1f));
		Child(olly, "Olley", Vector3.zero).AddComponent<CWOlley>();
		GameObject stall = Tappable("Stall", new Vector3(450f, 250f, 0f), new Vector3(150f, 150f, 1f));

		GameObject camera = CircusCamera();
		camera.AddComponent<CWHSSoundManager>().currentClips = new List<AudioClip>();
		CWHSGameController controller = camera.AddComponent<CWHSGameController>();
		controller.bg_blinks01 = Child(blinks, "bg_blinks01", Vector3.zero);
		controller.bg_blinks02 = Child(blinks, "bg_blinks02", Vector3.zero);
		controller.bg_blinks03 = Child(blinks, "bg_blinks03", Vector3.zero);
		controller.characterContainer = characterContainer;
		controller.stageContainer = stageContainer;
		controller.RequiredLetterObject = required;
		controller.merryGoRoundObj = merryGoRound;
		controller.bubble = Child(required, "Bubble", Vector3.zero);
		controller.ollyModel = olly.transform.FindChild("Olley").gameObject;
		// The stall's two doors sit 40 units either side of its centre.
		controller.leftStall = Child(stall, "LeftDoor", new Vector3(-40f, 0f, 0f));
		controller.rightStall = Child(stall, "RightDoor", new Vector3(40f, 0f, 0f));
	}

	// Find the Alphabet: letter characters on a wire; tap the one holding the letter asked for.
	static void FindAlphabet()
	{
		// Any index other than the K1 variant becomes the plain Find the Alphabet game. A K1 index
		// is kept.
		if (AGGameState.currentGameIndex != (int)AGGameIndex.k_CircusWorld_FindTheAlphabet_K1)
			AGGameState.currentGameIndex = (int)AGGameIndex.k_CircusWorld_FindTheAlphabet;
		StarCount();
		System.Type[] characters = { typeof(CW_Chicken), typeof(CW_Dumbo), typeof(CW_Fly), typeof(CW_Macho), typeof(CW_Sleepy), typeof(CW_Bachelor) };
		foreach (System.Type type in characters) {
			// Dropping the first three characters of the type name gives the prefab name, so
			// CW_Chicken gives "chicken" and CW_Bachelor gives "bachelor".
			string name = type.Name.Substring(3).ToLower();
			GameObject character = Host.Prefab("CW_FindAlphabetGame/Prefabs/" + name, name);
			GameObject alphabet = Child(character, "Alphabet", new Vector3(0f, 0f, -5f));
			alphabet.AddComponent<MeshRenderer>();
			alphabet.AddComponent<TextMesh>();
			// The clip is named AlphabetYes and registered under that same name.
			AnimationClip yes = new AnimationClip();
			yes.name = "AlphabetYes";
			alphabet.AddComponent<Animation>().AddClip(yes, yes.name);
			character.AddComponent<BoxCollider>().size = new Vector3(120f, 150f, 1f);
			character.AddComponent(type);
		}
		GameObject wire = new GameObject("AllCharacters");
		// AllCharacters is an empty parent at y -100, and it is handed to the scene script on the
		// camera.
		wire.transform.position = new Vector3(0f, -100f, 0f);

		GameObject camera = CircusCamera();
		camera.AddComponent<CW_SoundManager>();
		camera.AddComponent<CW_FA_MainSceneScript>().allCharacters = wire;
	}
}
