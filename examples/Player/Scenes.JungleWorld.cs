// Jungle World's scenes: Matching Quantities (JWMatchingQuantities), Memory Peacock (JWMemoryPeacock), Hide'n'Seek (JW_HideNSeek).
// The games work in design pixels (1024x768 around the origin), so the cameras are orthographic with size 384.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Pairs each Jungle World scene name with the method below that builds it.
	/// </summary>
	static partial void RegisterJungleWorld()
	{
		Host.RegisterScene("JWMatchingQuantities", JungleWorldMatchingQuantities);
		Host.RegisterScene("JWMemoryPeacock", JungleWorldMemoryPeacock);
		Host.RegisterScene("JW_HideNSeek", JungleWorldHideNSeek);
	}

	// Main Camera far back with a pixel-sized view and the top menu (home button; its child picture holds "StarCount").
	static GameObject JungleWorldCamera()
	{
		RegisterCommonPrefabs();
		GameObject camera = MainCamera();
		// The camera sits far back at z -1000, so every object these scenes place lies in front of
		// it, from the home button at z -300 to the peacock background at z 100.
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		// This is half the view height in world units. A size of 384 gives a view 768 units tall
		// and, at a 4:3 aspect, 1024 wide, so one unit is one design pixel.
		camera.GetComponent<Camera>().orthographicSize = 384f;
		AGTopMenu topMenu = camera.AddComponent<AGTopMenu>();
		// The button sits at (-462, 334), 50 pixels in from the left edge at -512 and from the top
		// edge at 384. At z -300 it is in front of the game objects.
		topMenu.homeButton = JungleWorldPart("HomeButton", null, new Vector3(-462f, 334f, -300f), Vector2.one);
		return camera;
	}

	// An object with a (placeholder) mesh; tapped ones get a box of the given size.
	static GameObject JungleWorldPart(string name, Transform parent, Vector3 position, Vector2 tapSize)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		// Vector2.zero means no collider. Any other size gives a box of that size with a fixed
		// depth of 10.
		if (tapSize != Vector2.zero)
			go.AddComponent<BoxCollider>().size = new Vector3(tapSize.x, tapSize.y, 10f);
		return go;
	}

	static void JungleWorldMatchingQuantities()
	{
		string path = "JWMatchingQuantities/Prefabs/";
		// a number card: the number under a lily leaf; a fish card: a group of fish under a leaf
		GameObject number = Host.Prefab(path + "Number", "Number");
		GameObject numberBody = JungleWorldPart("numberBody", number.transform, Vector3.zero, Vector2.zero);
		GameObject numberLeaf = JungleWorldPart("leafPrefab", number.transform, Vector3.zero, Vector2.zero);
		// The card's own 200x200 box takes the taps, so its body and leaf children need none.
		number.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 10f);
		MQNumbers numbers = number.AddComponent<MQNumbers>();
		numbers.numberBody = numberBody;
		numbers.leafPrefab = numberLeaf;
		GameObject fishes = Host.Prefab(path + "allFishesObj", "allFishesObj");
		// fishBody is an empty holder with no mesh filter or renderer, unlike numberBody.
		GameObject fishBody = new GameObject("fishBody");
		fishBody.transform.parent = fishes.transform;
		GameObject fishLeaf = JungleWorldPart("leafPrefab", fishes.transform, Vector3.zero, Vector2.zero);
		fishes.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 10f);
		MQFishGeneration fishGeneration = fishes.AddComponent<MQFishGeneration>();
		fishGeneration.fishBody = fishBody;
		fishGeneration.leafPrefab = fishLeaf;
		// These three prefabs get only a renderer here.
		foreach (string name in new string[] { "Ripple", "leafPrefab", "bubble" })
			Host.Prefab(path + name, name).AddComponent<MeshRenderer>();

		GameObject camera = JungleWorldCamera();
		camera.AddComponent<MQSoundManager>();
		// The tap box is 180x200, centred at (-450, -250), so it covers x -540..-360 and y
		// -350..-150. The screen's bottom-left corner is at (-512, -384).
		GameObject olly = JungleWorldPart("OllyObject", null, new Vector3(-450f, -250f, -150f), new Vector2(180f, 200f));
		JungleWorldPart("Olly", olly.transform, Vector3.zero, Vector2.zero);
		MQOllyScript ollyScript = new GameObject("OllyScript").AddComponent<MQOllyScript>();
		ollyScript.ollyOb = olly;
		// All three leaves sit at x 580, past the right screen edge at 512.
		ollyScript.smallLeaf1 = JungleWorldPart("smallLeaf1", null, new Vector3(580f, -300f, 0f), Vector2.zero);
		ollyScript.bottomRightLeaf = JungleWorldPart("bottomRightLeaf", null, new Vector3(580f, -200f, 0f), Vector2.zero);
		ollyScript.topRightLeaf = JungleWorldPart("topRightLeaf", null, new Vector3(580f, 250f, 0f), Vector2.zero);
		// AddComponent runs Awake at once, so the text assets and the container set below reach
		// the game only from Start on.
		MQMatchingFishes game = camera.AddComponent<MQMatchingFishes>();
		game.myList = Resources.Load<TextAsset>("JWMatchingQuantities/MQNumbersList");
		game.gameData = Resources.Load<TextAsset>("JWMatchingQuantities/MQFishesData");
		game.numberContainer = new GameObject("NumberContainer");
		game.numberContainer.transform.position = new Vector3(-500f, -150f, 0f);
	}

	static void JungleWorldMemoryPeacock()
	{
		// a peacock: body, and the letter as a capital and as a small one (it shows the one of its type)
		GameObject peacock = Host.Prefab("JWMemoryPeacock/Prefabs/Peacock", "Peacock");
		JungleWorldPart("Body", peacock.transform, Vector3.zero, Vector2.zero);
		foreach (string name in new string[] { "CapitalLetter", "SmallLetter" }) {
			// Both letters sit at the same spot, 5 units in front of the body. The scale of 40
			// enlarges the text mesh's glyphs.
			GameObject letter = JungleWorldPart(name, peacock.transform, new Vector3(0f, 0f, -5f), Vector2.zero);
			letter.transform.localScale = new Vector3(40f, 40f, 1f);
			letter.AddComponent<TextMesh>();
		}
		// The peacock's single 120x150 box takes the taps; its body and letter children have none.
		peacock.AddComponent<BoxCollider>().size = new Vector3(120f, 150f, 10f);
		peacock.AddComponent<MPMoore>();

		GameObject camera = JungleWorldCamera();
		camera.AddComponent<MPSoundManager>();
		GameObject background = JungleWorldPart("Background", null, new Vector3(0f, 0f, 100f), Vector2.zero);
		JungleWorldPart("cloud1", background.transform, new Vector3(0f, 300f, 0f), Vector2.zero);
		JungleWorldPart("cloud2", background.transform, new Vector3(0f, 250f, 0f), Vector2.zero);
		GameObject vines = new GameObject("Vines");
		for (int i = 1; i <= 5; i++) {
			// The rows step down 150 from the top: vine1 at y 280, vine3 at -20, vine5 at -320. At
			// z 50 they are in front of the background at z 100.
			GameObject vine = JungleWorldPart("vine" + i, vines.transform, new Vector3(0f, 280f - 150f * (i - 1), 50f), Vector2.zero);
			vine.transform.localScale = new Vector3(1000f, 20f, 1f);
			// Unity throws when a tag is not defined in the project's tag list, so MP_Vines must
			// exist there.
			vine.tag = "MP_Vines";
			vine.AddComponent<PolygonCollider2D>();
		}
		MPMemoryPeacock game = new GameObject("MemoryPeacock").AddComponent<MPMemoryPeacock>();
		game.gameData = Resources.Load<TextAsset>("JWMemoryPeacock/MPPositions");
		game.vinesParent = vines;
		game.allPeacocksObj = new GameObject("AllPeacocks");
	}

	static void JungleWorldHideNSeek()
	{
		string path = HS_Constants._prefabs;
		foreach (string scene in new string[] { "EasyScene", "MediumScene", "Number" })
			Host.Prefab(path + scene, scene).AddComponent<MeshRenderer>();
		Host.Prefab(path + "JW_HnS_LeafParticle", "JW_HnS_LeafParticle").AddComponent<ParticleSystem>();
		// At y -500 Olly is below the bottom edge at -384, so he starts out of view.
		Host.Prefab(path + "Olly", "Olly").transform.position = new Vector3(0f, -500f, -50f);
		// a hidden animal (tapped; its box is its scale), and the reference bubble: [1] the tapped key, [2] the animal picture
		GameObject animal = Host.Prefab(HS_Constants._animalPrefab, "Animal");
		animal.AddComponent<MeshRenderer>();
		animal.AddComponent<BoxCollider>();
		animal.AddComponent<HS_Animal>();
		GameObject bubble = Host.Prefab(HS_Constants._refBubbleAnimalPrefab, "RefBubbleAnimal");
		JungleWorldPart("Key", bubble.transform, Vector3.zero, Vector2.one).transform.localScale = new Vector3(100f, 100f, 1f);
		JungleWorldPart("Animal", bubble.transform, new Vector3(0f, 0f, -1f), Vector2.one);
		bubble.AddComponent<MeshRenderer>();
		bubble.AddComponent<HS_Animal>();

		GameObject camera = JungleWorldCamera();
		camera.AddComponent<CW_SoundManager>();
		// These three are created empty and no reference to them is kept here, so they can be
		// reached only by name.
		new GameObject("HiddenAnimalsContainer");
		new GameObject("RefAnimalContainer");
		new GameObject("Background");
		HS_GameController game = camera.AddComponent<HS_GameController>();
		game.hidingSpots = Resources.Load<TextAsset>("JW_HideNSeek/HidingSpots");
		// This relies on JungleWorldCamera having set homeButton; without it this line throws a
		// null reference.
		game.topMenu = camera.GetComponent<AGTopMenu>().homeButton.transform;
	}
}
