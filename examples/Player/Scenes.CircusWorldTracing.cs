// Circus World tracing scenes: Tracing Lines, Tracing Uppercase (Tap and Trace), Tracing Lowercase.
// Their coordinates are the iPad's design pixels around the screen centre, so the camera shows 768 units high.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each call binds a scene name to the method that builds that scene, so loading
	/// "CWTracingLines", "CWTracingLowerCase" or "CWTracingABC" runs the matching builder below.
	/// </summary>
	static partial void RegisterCircusWorldTracing()
	{
		Host.RegisterScene("CWTracingLines", CWTracingLines);
		Host.RegisterScene("CWTracingLowerCase", CWTracingLowerCase);
		Host.RegisterScene("CWTracingABC", CWTracingABC);
	}

	// The Main Camera of a tracing scene, far enough back to see the characters (z down to -200), and the star counter.
	static GameObject TracingCamera()
	{
		// The common prefabs are registered here, and all three tracing builders reach this point
		// through TracingCamera, so none of them calls RegisterCommonPrefabs itself.
		RegisterCommonPrefabs();
		GameObject camera = MainCamera();
		// The camera's z of -1000 is lower than every z these scenes give their objects, which run
		// from 0 down to -310.
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.GetComponent<Camera>().orthographicSize = 384f;
		// For a 4:3 screen the view is 1024 wide, so (450, 340) puts the star counter 62 units in
		// from the right edge (512 - 450) and 44 down from the top (384 - 340).
		StarCount(new Vector3(450f, 340f, 0f));
		return camera;
	}

	// An object with a renderer (a textured plane in the scene) at a position, with a collider when it is touched.
	static GameObject TracingSprite(string name, Vector3 position, Vector3 scale, bool touched)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.localScale = scale;
		go.AddComponent<MeshRenderer>();
		// Only touched sprites get a BoxCollider, so only they can be hit by a raycast; the star
		// and the full-screen shapes have none.
		if (touched)
			go.AddComponent<BoxCollider>();
		return go;
	}

	// Olly the ringmaster: the model with CWOlley, and the child the games test taps against.
	static GameObject TracingOlly(string name, string childName)
	{
		GameObject olly = new GameObject(name);
		// Olly stands 112 units in from the left edge (512 - 400) and 184 up from the bottom (384
		// - 200) of a 1024 by 768 view.
		olly.transform.position = new Vector3(-400f, -200f, -100f);
		// The child is created at Olly's own world position and only then parented. Setting
		// transform.parent keeps the world position, so the child ends with a local position of
		// zero and covers a 150 by 250 box centred on Olly.
		TracingSprite(childName, olly.transform.position, new Vector3(150f, 250f, 1f), true).transform.parent = olly.transform;
		olly.AddComponent<CWOlley>();
		return olly;
	}

	// The coloured bubbles that run along the path.
	static void TracingBubbles(string folder)
	{
		// One prefab is loaded for each of the five colours, from the folder followed by
		// /Prefabs/Bubble and the colour (for example CWTracingLines/Prefabs/BubbleYellow). Each
		// is scaled to 30 by 30 units and given a MeshRenderer.
		foreach (string colour in new string[] { "Yellow", "Blue", "DarkBlue", "Green", "Pink" }) {
			GameObject bubble = Host.Prefab(folder + "/Prefabs/Bubble" + colour);
			bubble.transform.localScale = new Vector3(30f, 30f, 1f);
			bubble.AddComponent<MeshRenderer>();
		}
	}

	static void CWTracingLines()
	{
		TracingBubbles("CWTracingLines");
		GameObject camera = TracingCamera();
		camera.AddComponent<CWTLSoundManager>();
		CWTracingLinesGame game = camera.AddComponent<CWTracingLinesGame>();
		// The traced and tracing shapes are both 1024 units square and centred on the origin, with
		// 10 units of z between them.
		game.tracedObj = TracingSprite("TracedShape", new Vector3(0f, 0f, -20f), new Vector3(1024f, 1024f, 1f), false);
		game.tracingObj = TracingSprite("TracingShape", new Vector3(0f, 0f, -10f), new Vector3(1024f, 1024f, 1f), false);
		// NickNack and the star share the origin and sit 10 units apart in z; only NickNack gets a
		// collider, so it is the one a touch can hit.
		game.nickNack = TracingSprite("NickNack", new Vector3(0f, 0f, -200f), new Vector3(91f, 91f, 1f), true);
		game.star = TracingSprite("Star", new Vector3(0f, 0f, -190f), new Vector3(113f, 111f, 1f), false);
		game.olleyModel = TracingOlly("Olly", "Olley");
		game.bubblesLayer = new GameObject("BubblesLayer");
		// The `as` cast leaves gameDataAsset null, without throwing, when the resource is missing
		// or is not a TextAsset.
		game.gameDataAsset = Resources.Load("CWTracingLines/TracingLinesData") as TextAsset;
	}

	// The letter scenes' common parts: the tile prefabs, the tap particles, the six lights, the curtain and the upper frill.
	static void TracingLetterPrefabs(string folder)
	{
		// Both letter scenes call this, so each gets the five coloured bubbles as well as the
		// container and the tile. The tile is scaled to 1024 by 1024, the same size as the traced
		// canvas.
		TracingBubbles(folder);
		Host.Prefab(folder + "/Prefabs/TracingObjectsContainer");
		GameObject tile = Host.Prefab(folder + "/Prefabs/TracingObject");
		tile.transform.localScale = new Vector3(1024f, 1024f, 1f);
		tile.AddComponent<MeshRenderer>();
	}

	static GameObject[] TracingLights()
	{
		GameObject[] lights = new GameObject[6];
		// The x position is -250 + 100·i, which gives -250, -150, -50, 50, 150 and 250: six lights
		// 100 apart, centred on x 0, 54 units below the top edge at y 330. The names count from
		// Light1 while i counts from 0, and every light starts inactive.
		for (int i = 0; i < lights.Length; i++) {
			lights[i] = new GameObject("Light" + (i + 1));
			lights[i].transform.position = new Vector3(-250f + 100f * i, 330f, -50f);
			lights[i].SetActive(false);
		}
		return lights;
	}

	// The traced canvas, in a holder that the code moves up to the corner when a letter is done.
	static GameObject TracingCanvas()
	{
		GameObject holder = new GameObject("TracedHolder");
		GameObject canvas = TracingSprite("TracedAlphabet", new Vector3(0f, 0f, -20f), new Vector3(1024f, 1024f, 1f), false);
		// Only the canvas is returned; the holder is reached through canvas.transform.parent.
		// Because parenting keeps the world position, the canvas stays at (0, 0, -20).
		canvas.transform.parent = holder.transform;
		return canvas;
	}

	/// <summary>
	/// A TextMesh draws through a MeshRenderer on the same object, so both are added to the new
	/// object at the given position.
	/// </summary>
	static GameObject TracingText(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>();
		return go;
	}

	static GameObject TracingMagic()
	{
		// A new particle system with default settings is made for each letter scene, and the
		// caller stores it in the controller.
		GameObject magic = new GameObject("MagicParticles");
		magic.AddComponent<ParticleSystem>();
		return magic;
	}

	static void CWTracingLowerCase()
	{
		TracingLetterPrefabs("CWTracingLowerCase");
		GameObject camera = TracingCamera();
		camera.AddComponent<TLCSoundManager>();
		TLCGameController game = camera.AddComponent<TLCGameController>();
		game.tracedAlphabet = TracingCanvas();
		game.nickNack = TracingSprite("NickNack", new Vector3(0f, 0f, -200f), new Vector3(81f, 81f, 1f), true);
		game.pinkObloo = TracingSprite("PinkObloo", new Vector3(0f, 0f, -200f), new Vector3(68f, 68f, 1f), true);
		game.star = TracingSprite("Star", new Vector3(0f, 0f, -190f), new Vector3(103f, 101f, 1f), false);
		game.Lights = TracingLights();
		// The 1024 by 768 curtain covers the whole 4:3 view. The upper frill at y 500 is 100 high,
		// so it spans y 450 to 550 and starts wholly above the top edge at 384.
		game.curtain = TracingSprite("Curtain", new Vector3(0f, 0f, -300f), new Vector3(1024f, 768f, 1f), false);
		game.upperFrill = TracingSprite("UpperFrill", new Vector3(0f, 500f, -310f), new Vector3(1024f, 100f, 1f), false);
		game.olleyModel = TracingOlly("Olly", "Olley");
		game.bubblesLayer = new GameObject("BubblesLayer");
		game.alphabetLetterStandsFor = TracingText("LetterStandsFor", new Vector3(0f, 100f, -110f));
		game.tapParticleSystem = Host.Prefab("CWTracingLowerCase/Prefabs/TapParticles", "TapParticles");
		game.magicParticleSystem = TracingMagic();
		game.rewardImageShownAfterAbraCaDabra = TracingSprite("RewardImage", new Vector3(0f, -80f, -150f), new Vector3(20f, 20f, 1f), false);
		// The reward script is added to the same sprite object, which is reached through the field
		// just assigned.
		game.rewardImageShownAfterAbraCaDabra.AddComponent<TLC_RewardImage>();
	}

	static void CWTracingABC()
	{
		TracingLetterPrefabs("CWTracingABC");
		GameObject camera = TracingCamera();
		camera.AddComponent<TASoundManager>();
		TAGameController game = camera.AddComponent<TAGameController>();
		game.tracedObj = TracingCanvas();
		game.nickNack = TracingSprite("NickNack", new Vector3(0f, 0f, -200f), new Vector3(91f, 91f, 1f), true);
		// PinkObloo shares NickNack's position and depth but is 78 rather than 91 units across;
		// the lowercase scene uses 68 and 81.
		game.pinkObloo = TracingSprite("PinkObloo", new Vector3(0f, 0f, -200f), new Vector3(78f, 78f, 1f), true);
		game.star = TracingSprite("Star", new Vector3(0f, 0f, -190f), new Vector3(113f, 111f, 1f), false);
		game.Lights = TracingLights();
		game.curtain = TracingSprite("Curtain", new Vector3(0f, 0f, -300f), new Vector3(1024f, 768f, 1f), false);
		game.upperFrill = TracingSprite("UpperFrill", new Vector3(0f, 500f, -310f), new Vector3(1024f, 100f, 1f), false);
		game.olleyModel = TracingOlly("Olly", "Olley");
		game.bubblesLayer = new GameObject("BubblesLayer");
		game.alphabetLetterStandsFor = TracingText("LetterStandsFor", new Vector3(0f, 100f, -110f));
		// The two referent texts take their positions from TAConstants rather than from literals,
		// so they move if those constants change.
		game.UCAlphabet = TracingText("UpperCaseReferent", TAConstants.UpperCaseReferent_POS);
		game.LCAlphabet = TracingText("LowerCaseReferent", TAConstants.LowerCaseReferent_POS);
		game.tapParticleSystem = Host.Prefab("CWTracingABC/Prefabs/TapParticles", "TapParticles");
		game.magicParticleSystem = TracingMagic();
		game.alphabetObject = TracingSprite("AlphabetObject", new Vector3(0f, -80f, -150f), new Vector3(20f, 20f, 1f), false);
		game.alphabetObject.AddComponent<TAAlphabetObject>();
		// The shadow sits 20 units below the alphabet object (y -100 against -80) and 10 units
		// away in z, and it is flattened to 20 by 5.
		game.alphabetObjectShadow = TracingSprite("AlphabetObjectShadow", new Vector3(0f, -100f, -140f), new Vector3(20f, 5f, 1f), false);
		// This is the same cast as in the lines scene: a missing resource, or one that is not
		// text, leaves gameDataAsset null.
		game.gameDataAsset = Resources.Load("CWTracingABC/TracingUpperCaseData") as TextAsset;
	}
}
