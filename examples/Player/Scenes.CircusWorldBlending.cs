// Circus World's blending scenes: Word Sound Blending (CW_WordSoundBlending) and Puzzle Spelling (CW_PuzzleSpelling).
// Both games work in design pixels around the origin, so the cameras are orthographic with size 384, far back.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers the two Circus World blending scene names with their builders below. Loading
	/// either name runs the matching method.
	/// </summary>
	static partial void RegisterCircusWorldBlending()
	{
		Host.RegisterScene("CW_WordSoundBlending", CircusWorldWordSoundBlending);
		Host.RegisterScene("CW_PuzzleSpelling", CircusWorldPuzzleSpelling);
	}

	/// <summary>
	/// This is the same setup as BeeWorldCamera(384) except for the star target. Here it sits at
	/// (440, 340) instead of (460.8, 345.6).
	/// </summary>
	static GameObject CircusWorldBlendingCamera()
	{
		RegisterCommonPrefabs();
		GameObject camera = MainCamera();
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.GetComponent<Camera>().orthographicSize = 384f;
		StarCount(new Vector3(440f, 340f, 0f));
		return camera;
	}

	/// <summary>
	/// The object's name is the last path segment, so "CW_WordSoundBlending/Prefabs/LetterObj"
	/// gives "LetterObj". If the path has no '/', LastIndexOf returns -1 and the whole path becomes
	/// the name.
	/// </summary>
	static GameObject CircusWorldBlendingPrefab(string path, params System.Type[] components)
	{
		GameObject prefab = Host.Prefab(path, path.Substring(path.LastIndexOf('/') + 1));
		// Components are added in the order they are passed. Passing no types leaves the prefab
		// bare, as LetterContainer is.
		foreach (System.Type component in components)
			prefab.AddComponent(component);
		return prefab;
	}

	// A character: its stage (tray) below, a box to pick it and to meet its neighbour, the join.
	static GameObject WordSoundBlendingCharacter(string path, int n)
	{
		// For n 1 to 4 this registers "CW_WordSoundBlending/Prefabs/CharacterN" and names the
		// object CharacterN.
		GameObject character = Host.Prefab(path + "Prefabs/Character" + n, "Character" + n);
		GameObject stage = new GameObject("Stage");
		stage.transform.parent = character.transform;
		// The stage hangs 120 units below the character and is 200 wide, the same width as the
		// character's box.
		stage.transform.localPosition = new Vector3(0f, -120f, 0f);
		stage.transform.localScale = new Vector3(200f, 30f, 1f);
		stage.AddComponent<MeshRenderer>();
		BoxCollider box = character.AddComponent<BoxCollider>();
		// The box is sized directly because the character keeps scale 1. As a trigger on a
		// kinematic, gravity-free body, it can detect a neighbour's box without physics pushing
		// either character.
		box.size = new Vector3(200f, 260f, 400f);
		box.isTrigger = true;
		Rigidbody body = character.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		// All four characters get this same component. The caller then adds each one's numbered
		// character script.
		character.AddComponent<CW_WSBleftCollider1>();
		return character;
	}

	static void CircusWorldWordSoundBlending()
	{
		string path = "CW_WordSoundBlending/";
		// One animation list is loaded once and shared by all four characters. The as cast gives
		// null if the loaded object is not a TextAsset.
		TextAsset animationList = Resources.Load(path + "Data/WSB_AnimationList", typeof(TextAsset)) as TextAsset;
		WordSoundBlendingCharacter(path, 1).AddComponent<CW_WSBCharacter1>().AnimationList = animationList;
		WordSoundBlendingCharacter(path, 2).AddComponent<CW_WSBCharacter2>().AnimationList = animationList;
		WordSoundBlendingCharacter(path, 3).AddComponent<CW_WSBCharacter3>().AnimationList = animationList;
		WordSoundBlendingCharacter(path, 4).AddComponent<CW_WSBCharacter4>().AnimationList = animationList;
		CircusWorldBlendingPrefab(path + "Prefabs/LetterContainer");
		CircusWorldBlendingPrefab(path + "Prefabs/LetterObj", typeof(MeshRenderer), typeof(TextMesh));
		foreach (string name in new string[] { "spotlight", "StageGlare1", "StageGlare2", "StageGlare3" })
			CircusWorldBlendingPrefab(path + "Prefabs/" + name, typeof(MeshRenderer));
		// These four effects are registered from ParticleEffects/, not Prefabs/, and each gets
		// only a ParticleSystem.
		foreach (string name in new string[] { "CW_SB_SnowEffect", "Success_emit01", "StageGlareObj", "tap_emit01" })
			CircusWorldBlendingPrefab(path + "ParticleEffects/" + name, typeof(ParticleSystem));

		GameObject background = new GameObject("Background");
		// At z 100 the background is the farthest object from the camera at -1000.
		background.transform.position = new Vector3(0f, 0f, 100f);
		background.AddComponent<MeshRenderer>();
		GameObject stageContainer = new GameObject("StageContainer");

		GameObject camera = CircusWorldBlendingCamera();
		camera.AddComponent<CW_WSBSoundManager>();
		// The controller goes on the camera after the scene objects exist, and its data list and
		// stage container are set right after it is added.
		CW_WSBGameController controller = camera.AddComponent<CW_WSBGameController>();
		controller.dataList = Resources.Load(path + "Data/WSB_DataList", typeof(TextAsset)) as TextAsset;
		controller.stageContainer = stageContainer;
	}

	// A Puzzle Spelling character: body, mouth and the letter it holds (with its glow), a box for the scene's count of pieces.
	static GameObject PuzzleSpellingCharacter(string name)
	{
		// Both the path and the object name use the lowercased name, so "Chicken" registers
		// CW_PuzzleSpelling/Prefabs/chicken, named chicken. ToLower follows the current culture.
		GameObject character = Host.Prefab("CW_PuzzleSpelling/Prefabs/" + name.ToLower(), name.ToLower());
		foreach (string part in new string[] { "Body", "Mouth", "Alphabet", "AlphabetGlow" }) {
			GameObject child = new GameObject(part);
			child.transform.parent = character.transform;
			child.AddComponent<MeshRenderer>();
		}
		// FindChild finds the children created just above by name. Body becomes 200 x 200, and the
		// letter sits 100 up at z -2, in front of it.
		character.transform.FindChild("Body").localScale = new Vector3(200f, 200f, 1f);
		character.transform.FindChild("Alphabet").localPosition = new Vector3(0f, 100f, -2f);
		// The box is 100 wide, half the body's 200-wide art, and it is not a trigger, unlike the
		// floating letters' boxes.
		character.AddComponent<BoxCollider>().size = new Vector3(100f, 200f, 10f);
		return character;
	}

	static void CircusWorldPuzzleSpelling()
	{
		string path = "CW_PuzzleSpelling/";
		// Six characters are built, and each gets the script class that matches its name.
		PuzzleSpellingCharacter("Chicken").AddComponent<CW_PS_Chicken>();
		PuzzleSpellingCharacter("Dumbo").AddComponent<CW_PS_Dumbo>();
		PuzzleSpellingCharacter("Fly").AddComponent<CW_PS_Fly>();
		PuzzleSpellingCharacter("Bachelor").AddComponent<CW_PS_Bachelor>();
		PuzzleSpellingCharacter("Macho").AddComponent<CW_PS_Macho>();
		PuzzleSpellingCharacter("Sleepy").AddComponent<CW_PS_Sleepy>();
		CircusWorldBlendingPrefab(path + "Prefabs/BG_UpperWire", typeof(MeshRenderer)).transform.localScale = new Vector3(10f, 300f, 1f);
		CircusWorldBlendingPrefab(path + "Prefabs/CW_PuzzleSpelling_letterTap", typeof(ParticleSystem));
		CircusWorldBlendingPrefab(path + "Prefabs/CW_PuzzleSpelling_lastParticles", typeof(ParticleSystem));

		// a floating letter: winged, its letter and shadow as text, a trigger box and body to bump into the others
		GameObject letter = Host.Prefab(path + "Prefabs/FloatingAlphabet", "FloatingAlphabet");
		foreach (string part in new string[] { "LeftWings", "RightWings", "Alphabet", "AlphabetShadow" }) {
			GameObject child = new GameObject(part);
			child.transform.parent = letter.transform;
			child.AddComponent<MeshRenderer>();
			// StartsWith("Alphabet") matches both Alphabet and AlphabetShadow, so those two get a
			// TextMesh and the two wing parts get only renderers.
			if (part.StartsWith("Alphabet"))
				child.AddComponent<TextMesh>();
		}
		letter.transform.FindChild("Alphabet").localScale = new Vector3(60f, 60f, 1f);
		letter.transform.FindChild("RightWings").localScale = new Vector3(40f, 40f, 1f);
		// As with the Word Sound Blending characters, a trigger box on a kinematic body lets
		// letters detect each other without being moved by physics.
		BoxCollider box = letter.AddComponent<BoxCollider>();
		box.size = new Vector3(60f, 80f, 10f);
		box.isTrigger = true;
		Rigidbody body = letter.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		letter.AddComponent<CW_PS_Alphabet>();

		GameObject backgrounds = new GameObject("Backgrounds");
		backgrounds.transform.position = new Vector3(0f, 0f, 100f);
		backgrounds.AddComponent<MeshRenderer>();
		GameObject characters = new GameObject("AllCharacters");
		GameObject floating = new GameObject("FloatingAlphabets");
		// Depth order: floating letters at z -100, characters at 0 and backgrounds at 100, moving
		// away from the camera.
		floating.transform.position = new Vector3(0f, 0f, -100f);

		GameObject camera = CircusWorldBlendingCamera();
		// The AudioSource is added to the camera before the sound manager component.
		camera.AddComponent<AudioSource>();
		camera.AddComponent<CW_SoundManager>();
		CW_PS_GameScene scene = camera.AddComponent<CW_PS_GameScene>();
		scene.gameData = Resources.Load(path + "Data/PS_GameData", typeof(TextAsset)) as TextAsset;
		scene.allCharacters = characters;
		scene.allFloatingALphabtes = floating;
	}
}
