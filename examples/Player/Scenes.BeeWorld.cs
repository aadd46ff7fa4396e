// Bee World's scenes: Shape Sort By Size (JW_ShapeSortingBySize), Picnic (BW_Picnic), Number Tracing (BW_NumberTracing),
// Pollen Distribution (PD_Scene) and the Bee World menu (BeeWorldMenu).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Maps each scene name to the method that builds it. Program.cs hands its SCENE argument to
	/// Host.LoadScene, so that argument must be one of these strings exactly as written, including
	/// the JW_ and PD_ prefixes.
	/// </summary>
	static partial void RegisterBeeWorld()
	{
		Host.RegisterScene("JW_ShapeSortingBySize", ShapeSortBySize);
		Host.RegisterScene("BW_NumberTracing", NumberTracing);
		Host.RegisterScene("BW_Picnic", BeeWorldPicnic);
		Host.RegisterScene("PD_Scene", BeeWorldPollen);
		Host.RegisterScene("BeeWorldMenu", BeeWorldMenu);
	}

	// Main Camera far back with a pixel-sized view (size given), and the star's target.
	static GameObject BeeWorldCamera(float size)
	{
		// Every Bee World builder, this file's and the Picnic and Pollen ones, gets its camera
		// here, so each one registers the common prefabs and gets a main camera in the same way.
		RegisterCommonPrefabs();
		GameObject camera = MainCamera();
		// z -1000 is lower than any z these scenes give their parts. The lowest is Pollen's
		// sprite_fg at -500, so every part lies on the side the camera faces.
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		// An orthographic size is half the view height in world units. 384 shows 768 units from
		// top to bottom, one unit per point of a 768-high screen. 512 shows 1024, and 9.6 shows
		// 19.2.
		camera.GetComponent<Camera>().orthographicSize = size;
		// The star target is placed up and to the right at 1.2 and 0.9 times the size. For 384
		// that is (460.8, 345.6), under the view's top edge at 384. For 9.6 it is (11.52, 8.64).
		StarCount(new Vector3(size * 1.2f, size * 0.9f, 0f));
		return camera;
	}

	// A scene object or prefab part with a renderer at a position and scale (a unit box collider scales with it).
	static GameObject BeeWorldPart(string name, Transform parent, Vector3 position, Vector3 scale, bool collider)
	{
		GameObject go = new GameObject(name);
		// With no parent the part is a root object, so the localPosition set next is also its
		// world position.
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = position;
		// Children built with Vector3.one take their parent's scale. An icon child of a 200 x 200
		// icon is therefore 200 x 200 in the world.
		go.transform.localScale = scale;
		go.AddComponent<MeshRenderer>();
		// Only callers that pass true get a collider. Parts without one are not marked "tap" by
		// Actions.List.
		if (collider)
			go.AddComponent<BoxCollider>();
		return go;
	}

	// Shape Sort By Size works in pixels of a 1024x768 screen doubled (slots at y -425): a camera of size 512.
	static void ShapeSortBySize()
	{
		// All the Shape Sort paths below start with the folder named in the game's own constants
		// class.
		string prefabs = BELLERO_Constants._prefabsPath;
		GameObject bubble = Host.Prefab(prefabs + "refBubble", "refBubble");
		bubble.AddComponent<MeshRenderer>();
		// The bubble keeps scale 1, so its collider's size is set directly to 150 x 150 units
		// rather than taken from a scale.
		bubble.AddComponent<BoxCollider>().size = new Vector3(150f, 150f, 1f);
		BeeWorldPart("Referent", bubble.transform, Vector3.zero, Vector3.one, false);
		// Each of the three particle prefabs gets the same two components: a renderer and a
		// ParticleSystem.
		foreach (string particles in new string[] { "ParticleObj", "CarPE", "HitParticles" }) {
			GameObject go = Host.Prefab(prefabs + particles, particles);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<ParticleSystem>();
		}

		// The pillar's pivot sits on its bottom stone (stones are stacked from 100 above the prefab's origin).
		GameObject pillar = Host.Prefab(prefabs + "Pillar", "Pillar");
		// At z 700 the pillar shares a depth with the two blocks, and sits behind Olly's parent at
		// 690.
		pillar.transform.position = new Vector3(0f, 100f, 700f);
		GameObject label = BeeWorldPart("Label", pillar.transform, Vector3.zero, new Vector3(60f, 60f, 20f), true);
		// collider is the shortcut to the BoxCollider just added. Making it a trigger lets it
		// report overlaps without blocking bodies.
		label.collider.isTrigger = true;
		label.AddComponent<BELLERO_LabelController>();
		pillar.AddComponent<BELLERO_Pillars>();
		GameObject stone = Host.Prefab(prefabs + "Stone", "Stone");
		// The tag is set on the object that is later handed to the controller as stonePrefab, so
		// copies made from it carry the tag.
		stone.tag = "BELLERO_Stone";
		stone.AddComponent<MeshRenderer>();
		stone.AddComponent<BoxCollider>();
		BeeWorldPart("Stone_Crack", stone.transform, Vector3.zero, Vector3.one, false);
		stone.AddComponent<BELLERO_StoneController>();
		GameObject pinataPivot = Host.Prefab(prefabs + "PinataPivot", "PinataPivot");
		// The pinata is centred 375 below its pivot, half its 750 height. Its unit box therefore
		// spans local y -750 to 0, so its top edge sits on the pivot.
		GameObject pinata = BeeWorldPart("Pinata", pinataPivot.transform, new Vector3(0f, -375f, 0f), new Vector3(162f, 750f, 1f), true);
		pinata.AddComponent<BELLERO_PinataController>();

		GameObject camera = BeeWorldCamera(512f);
		camera.AddComponent<BELLERO_SoundManager>();
		// The controller's references are all filled in here, inside the builder, before
		// Program.cs steps the host for the first time.
		BELLERO_GameController game = camera.AddComponent<BELLERO_GameController>();
		game.rightBlock = BeeWorldPart("Right_Block", null, new Vector3(550f, -400f, 700f), new Vector3(200f, 300f, 1f), false);
		game.leftBlock = BeeWorldPart("Left_Block", null, new Vector3(-550f, -700f, 700f), new Vector3(200f, 300f, 1f), false);
		game.ollyModelParent = new GameObject("OllyModel");
		game.ollyModelParent.transform.position = new Vector3(-450f, -500f, 690f);
		GameObject olly = BeeWorldPart("Olly", game.ollyModelParent.transform, Vector3.zero, new Vector3(150f, 150f, 20f), true);
		// A kinematic Rigidbody lets Olly's collider take part in contact and trigger events while
		// physics leaves its position alone.
		olly.AddComponent<Rigidbody>().isKinematic = true;
		olly.AddComponent<BELLERO_OllyAnimations>();
		// stonePrefab, slotObject, _allPillarsParent and pinataObject point at the registered
		// prefab objects themselves.
		game.stonePrefab = stone;
		game.slotObject = Host.Prefab(prefabs + "Slot", "Slot");
		game._allPillarsParent = Host.Prefab(prefabs + "AllPillars", "AllPillars");
		game._pillarParent = pillar;
		game.pinataObject = pinataPivot;
	}

	// Number Tracing lays the hive out in screen points around the centre (data points minus 512, 384): a camera of size 384.
	static void NumberTracing()
	{
		string prefabs = BWTN_Constants._prefabs;
		Host.Prefab("BW_NumberTracing/Prefabs/BeeWorld_wax01", "BeeWorld_wax01").AddComponent<ParticleSystem>();
		Host.Prefab(prefabs + "number", "number").AddComponent<MeshRenderer>();
		// Registers five particle prefabs, Tracing-Numberals_Particle1 to 5. This Host.Prefab
		// overload is given no name argument.
		for (int n = 1; n <= 5; n++)
			Host.Prefab(prefabs + "Tracing-Numberals_Particle" + n).AddComponent<MeshRenderer>();

		GameObject camera = BeeWorldCamera(384f);
		camera.AddComponent<BWTN_SoundManager>();
		BWTN_NumberTracing game = camera.AddComponent<BWTN_NumberTracing>();
		// Depth order toward the camera: Honey and the rest at 0, TraceObject at -5, TopHive at
		// -10, and the bee at -20, the nearest.
		game.tracedObjTopHive = BeeWorldPart("TopHive", null, new Vector3(0f, 0f, -10f), new Vector3(1024f, 1024f, 1f), false);
		game.honey = BeeWorldPart("Honey", null, Vector3.zero, new Vector3(860f, 1024f, 1f), false);
		game.TraceObject = BeeWorldPart("TraceObject", null, new Vector3(0f, 0f, -5f), new Vector3(512f, 512f, 1f), false);
		// nicknack is the only part in this scene with a collider, so it is the one that
		// Actions.List marks as tappable.
		game.nickNack = BeeWorldPart("nicknack", null, Vector3.zero, new Vector3(91f, 91f, 1f), true);
		game.star = BeeWorldPart("Star", null, Vector3.zero, new Vector3(113f, 111f, 1f), false);
		game.numbersContainer = new GameObject("NumbersContainer");
		game.bubblesLayer = new GameObject("BubblesLayer");
		game.bee = BeeWorldPart("Bee", null, new Vector3(-380f, -200f, -20f), new Vector3(200f, 200f, 1f), false);
		game.bee.AddComponent<BWTN_Bee>();
		game.nickNackTemp = Resources.Load<Texture2D>(BWTN_Constants._sprites + "nickNackTemp");
		game.numberTracingData = Resources.Load<TextAsset>("BW_NumberTracing/Data/NumberTracingPaths");
	}

	// The Bee World menu: a game icon per game (tapped), each with its download parts.
	static void BeeWorldMenu()
	{
		// The menu component goes on the camera. The two icons flank the centre at x -200 and 200.
		BeeWorldCamera(384f).AddComponent<BeeWorldMenu>();
		BeeWorldMenuIcon("TracingIcon", AGGameIndex.k_Beeworld_NumberTracing, -200f);
		BeeWorldMenuIcon("PollenIcon", AGGameIndex.k_BeeWorld_ObjectBaseDivision, 200f);
	}

	static void BeeWorldMenuIcon(string name, AGGameIndex gameIndex, float x)
	{
		// Each icon is 200 x 200 with a collider, so an action line can tap it by its name,
		// TracingIcon or PollenIcon.
		GameObject go = BeeWorldPart(name, null, new Vector3(x, 0f, 0f), new Vector3(200f, 200f, 1f), true);
		BWMenuGameIcon icon = go.AddComponent<BWMenuGameIcon>();
		icon.gameIndex = gameIndex;
		icon.gameIconMain = BeeWorldPart("GameIconMain", go.transform, Vector3.zero, Vector3.one, false);
		icon.gameIconProgress = BeeWorldPart("GameIconProgress", go.transform, Vector3.zero, Vector3.one, false);
		// The local y of -0.6 is scaled by the icon's 200, so the name label's centre lands 120
		// units below the icon's centre.
		icon.gameNameLabel = BeeWorldPart("GameNameLabel", go.transform, new Vector3(0f, -0.6f, 0f), Vector3.one, false);
		icon.downloadBubble = BeeWorldPart("DownloadBubble", go.transform, Vector3.zero, Vector3.one, false);
		icon.downloadText = BeeWorldPart("DownloadText", go.transform, Vector3.zero, Vector3.one, false);
		icon.downloadBand = BeeWorldPart("DownloadBand", go.transform, Vector3.zero, Vector3.one, false);
		icon.progressBarBg = BeeWorldPart("ProgressBarBg", go.transform, Vector3.zero, Vector3.one, false);
		icon.progressBar = BeeWorldPart("ProgressBar", go.transform, Vector3.zero, Vector3.one, false);
	}
}
