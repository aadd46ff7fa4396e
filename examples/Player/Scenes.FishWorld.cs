// Fish World's scenes: Sense of Quantity (FW_SOQ), Counting up to 10 (FW_CountingUpto10), Object-Based Math (FW_ObjectBasedMaths).
// The games work in design pixels (1024x768 around the origin), so the cameras are orthographic with size 384.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterFishWorld()
	{
		// These three calls bind the Fish World scene names to their builder methods.
		Host.RegisterScene("FW_SOQ", FishWorldSenseOfQuantity);
		Host.RegisterScene("FW_CountingUpto10", FishWorldCountingUpto10);
		Host.RegisterScene("FW_ObjectBasedMaths", FishWorldObjectBasedMath);
	}

	// Main Camera far back (the games place things down to z -100) with a pixel-sized view, and the star's target.
	static GameObject FishWorldCamera()
	{
		RegisterCommonPrefabs();
		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.GetComponent<Camera>().orthographicSize = 384f;
		// (440, 340) is 72 units in from the right edge and 44 down from the top of a 1024 by 768
		// view. Scenes that change the camera size after this call keep the same position.
		StarCount(new Vector3(440f, 340f, 0f));
		return camera;
	}

	static GameObject FishWorldPrefab(string path, string name, params string[] children)
	{
		// The prefab is loaded from path + "/" + name under its own name. Each extra name then
		// becomes an empty child, and setting its parent appends it as the last sibling, so the
		// new children follow any children the prefab already has, in the order given. The
		// GetChild and FindChild calls below depend on that order and on those names.
		GameObject prefab = Host.Prefab(path + "/" + name, name);
		foreach (string child in children)
			new GameObject(child).transform.parent = prefab.transform;
		return prefab;
	}

	static void FishWorldSenseOfQuantity()
	{
		string path = SOQ_Utils.PREFEB_PATH;
		// a bubble: child 0 the bubble (tapped, animated), child 1 the wrapper the fish sit in
		GameObject bubble = FishWorldPrefab(path, "Bubble", "BubbleBody", "FishWrapper");
		bubble.transform.GetChild(0).gameObject.AddComponent<Animator>();
		// The 250 by 250 collider goes on the bubble body child, not on the root that carries
		// SOQ_BubbleMovement.
		bubble.transform.GetChild(0).gameObject.AddComponent<BoxCollider>().size = new Vector3(250f, 250f, 10f);
		bubble.AddComponent<SOQ_BubbleMovement>();
		// There are nine kinds, five fish and four squid, and each one gets a SpriteRenderer.
		foreach (string fish in new string[] { "SOQ_BlueFish", "SOQ_GreenFish", "SOQ_YellowFish", "SOQ_PurpleFish", "SOQ_PinkFish",
			"SOQ_BlueSquid", "SOQ_PurpleSquid", "SOQ_YellowSquid", "SOQ_GreenSquid" })
			FishWorldPrefab(path, fish).AddComponent<SpriteRenderer>();
		GameObject driver = FishWorldPrefab(path, "SeaBusDriver");
		driver.AddComponent<Animator>();
		// The driver's tap area is 300 by 200, while the seat's is 100 by 100.
		driver.AddComponent<BoxCollider>().size = new Vector3(300f, 200f, 10f);
		driver.AddComponent<SOQ_LiveSeaBus>();
		GameObject seat = FishWorldPrefab(path, "SeaBusSeat", "Mirror");
		seat.transform.GetChild(0).gameObject.AddComponent<Animator>();
		seat.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 10f);
		// number1 to number10 each get a TextMesh that shows their own number, so number7 shows
		// "7".
		for (int n = 1; n <= 10; n++)
			FishWorldPrefab(path, "number" + n).AddComponent<TextMesh>().text = n.ToString();
		// This makes six homes, home2 to home7, each with HomeBody and Door children. They are
		// placed at x 1100, past the right edge at 512 of a 1024-wide view, so every home starts
		// off screen.
		for (int n = 2; n <= 7; n++) {
			GameObject home = FishWorldPrefab(path, "home" + n, "HomeBody", "Door");
			home.transform.position = new Vector3(1100f, -200f, 0f);
			home.AddComponent<BoxCollider>().size = new Vector3(300f, 300f, 10f);
		}
		FishWorldPrefab(path, "BubbleParticlesPrefab").AddComponent<ParticleSystem>();
		FishWorldPrefab(path, "Background");
		FishWorldPrefab(path, "BackgroundController").AddComponent<SOQ_ScrollingBackground>();

		// The camera and its two game scripts are added only after every prefab above has been
		// prepared.
		GameObject camera = FishWorldCamera();
		camera.AddComponent<SOQ_SoundManager>();
		camera.AddComponent<SOQ_MainGameController>();
	}

	static void FishWorldCountingUpto10()
	{
		string path = "FW_CountingUpto10/Prefabs";
		GameObject cuttleFish = FishWorldPrefab(path, "cuttleFishPrefab", "Body", "ShellNumberTag", "FishNumber");
		GameObject squid = FishWorldPrefab(path, "SquidPrefab", "Body", "Eyes", "ShellNumberTag", "FishNumber");
		// Both fish go through the same loop. Body and Eyes (only the squid has Eyes) get a
		// MeshRenderer; every other child is scaled to 30 and gets a TextMesh. Each root then gets
		// a 70 by 70 collider.
		foreach (GameObject fish in new GameObject[] { cuttleFish, squid }) {
			foreach (Transform child in fish.transform) {
				if (child.name == "Body" || child.name == "Eyes")
					child.gameObject.AddComponent<MeshRenderer>();
				else {
					child.localScale = new Vector3(30f, 30f, 1f);
					child.gameObject.AddComponent<TextMesh>();
				}
			}
			fish.AddComponent<BoxCollider>().size = new Vector3(70f, 70f, 10f);
		}
		cuttleFish.AddComponent<CuttleFish>();
		squid.AddComponent<Squid>();
		// a bus: the driver in front and one seat (its SeatBase gives the seat's size) that the bus copies per number
		GameObject bus = FishWorldPrefab(path, "SeaBusPrefab", "SeaBusDriver", "SeaBusSeat");
		// FindChild finds the children added by FishWorldPrefab by name. The driver is scaled to
		// 120 by 150 and gets a collider sized from that scale.
		bus.transform.FindChild("SeaBusDriver").localScale = new Vector3(120f, 150f, 1f);
		bus.transform.FindChild("SeaBusDriver").gameObject.AddComponent<BoxCollider>();
		GameObject seatBase = new GameObject("SeatBase");
		seatBase.transform.parent = bus.transform.FindChild("SeaBusSeat");
		// SeatBase is placed under SeaBusSeat and scaled to 90 by 80 before the seat and bus
		// scripts are added.
		seatBase.transform.localScale = new Vector3(90f, 80f, 1f);
		bus.transform.FindChild("SeaBusSeat").gameObject.AddComponent<SeaBusSeat>();
		bus.AddComponent<SeaBus>();
		FishWorldPrefab(path, "CrabChefPrefab", "ChefBody").transform.position = new Vector3(450f, -120f, 0f);
		// the bubble beside the chef; its referent (the kind to count) is tapped
		GameObject referent = FishWorldPrefab(path, "ReferentBubblePrefab", "Referent").transform.GetChild(0).gameObject;
		referent.transform.parent.position = new Vector3(320f, -150f, 0f);
		referent.transform.localScale = new Vector3(100f, 100f, 1f);
		referent.AddComponent<MeshRenderer>();
		referent.AddComponent<BoxCollider>();
		FishWorldPrefab(path, "BowlPrefab").AddComponent<BoxCollider>().size = new Vector3(110f, 90f, 10f);

		GameObject background = new GameObject("Background");
		background.AddComponent<MeshRenderer>();
		// Both mode objects start with their script disabled, so Unity calls neither one's Update
		// until something sets enabled back to true.
		new GameObject("LunchBoxModeObjects").AddComponent<LunchBoxMode>().enabled = false;
		new GameObject("BusModeObjects").AddComponent<BusMode>().enabled = false;
		GameObject camera = FishWorldCamera();
		// This runs after FishWorldCamera, so 512 replaces its 384 and the view becomes 1024 high.
		camera.GetComponent<Camera>().orthographicSize = 512f;
		camera.AddComponent<CW_SoundManager>();
		// The background object made above is handed to the scene script through backgroundImage.
		camera.AddComponent<CountingTo10Scene>().backgroundImage = background;
	}

	static void FishWorldObjectBasedMath()
	{
		string path = "FW_ObjectBasedMath/Prefabs";
		// The whale's bubbles and steam are separate prefabs, and each gets a ParticleSystem.
		FishWorldPrefab(path, "FWOBM_whale_bubblesPrefab").AddComponent<ParticleSystem>();
		FishWorldPrefab(path, "FWOBM_whale_steamPrefab").AddComponent<ParticleSystem>();
		// a bubble parent (dragged, its collider sized by the code) holding the bubble art and the fish
		GameObject bubbleParent = FishWorldPrefab(path, "FWOBM_BubbleParent");
		// The SphereCollider is added with Unity's default size.
		bubbleParent.AddComponent<SphereCollider>();
		bubbleParent.AddComponent<FWOBM_Bubble>();
		FishWorldPrefab(path, "FWOBM_BubblePrefab").AddComponent<MeshRenderer>();
		GameObject fish = FishWorldPrefab(path, "FWOBM_FishPrefab");
		fish.AddComponent<MeshRenderer>();
		fish.AddComponent<FWOBM_Fish>();

		GameObject trail = new GameObject("FWOBM_DragTrail");
		trail.AddComponent<MeshRenderer>();
		trail.AddComponent<FWOBM_DragTrail>();
		// The split checker lives on its own object rather than on the camera.
		new GameObject("FWOBM_BubbleSplitChecker").AddComponent<FWOBM_BubbleSplitChecker>();
		// the game's design screen is 1280x800 around the origin
		GameObject camera = FishWorldCamera();
		camera.GetComponent<Camera>().orthographicSize = 400f;
		camera.AddComponent<FWOBM_SoundManager>();
		camera.AddComponent<FWOBM_TutorialHandAnimation>();
		camera.AddComponent<FWOBM_BackGroundCountroller>();
		camera.AddComponent<FWOBM_Whale>();
		camera.AddComponent<FWOBM_QuestionBubbles>();
		camera.AddComponent<FWOBM_BubbleSizes>();
		// Every other Object-Based Math script sits on the camera. Only the main layer gets a
		// field set here: the drag trail object made above.
		camera.AddComponent<FWOBM_MainLayer>().DragTrailObj = trail;
	}
}
