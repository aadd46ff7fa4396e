// The host's scene table: a short builder per scene name creating what the scene would hold in Unity.
using UnityEngine;

public static partial class Scenes
{
	// The scene the Player starts with when no scene is named.
	public const string First = "SplashScreen";

	public static void RegisterAll()
	{
		RegisterShell();
		RegisterStoryBooks();
		RegisterCircusWorldBlending();
		RegisterCircusWorldSorting();
		RegisterCircusWorldTracing();
		RegisterCircusWorldDerby();
		RegisterIckyWorld();
		RegisterFishWorld();
		RegisterJungleWorld();
		RegisterJungleWorldSling();
		RegisterShapeWorld();
		RegisterBeeWorld();
		Host.RegisterScene("Samples", Samples);
	}

	// Each group's builders live in a Scenes.<Group>.cs file of their own.
	static partial void RegisterShell();
	static partial void RegisterStoryBooks();
	static partial void RegisterCircusWorldBlending();
	static partial void RegisterCircusWorldSorting();
	static partial void RegisterCircusWorldTracing();
	static partial void RegisterCircusWorldDerby();
	static partial void RegisterIckyWorld();
	static partial void RegisterFishWorld();
	static partial void RegisterJungleWorld();
	static partial void RegisterJungleWorldSling();
	static partial void RegisterShapeWorld();
	static partial void RegisterBeeWorld();

	// The object the star reward flies to ("StarCount", where the top menu shows the child's stars).
	internal static GameObject StarCount(Vector3 position)
	{
		GameObject starCount = new GameObject("StarCount");
		starCount.transform.position = position;
		starCount.AddComponent<MeshRenderer>();
		starCount.AddComponent<TextMesh>();
		return starCount;
	}

	// A camera and the two iTween sample cubes.
	internal static GameObject MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		return go;
	}

	static void Samples()
	{
		MainCamera().AddComponent<SampleInfo>();
		GameObject move = new GameObject("MoveSample");
		move.transform.position = new Vector3(-3f, 1f, 0f);
		move.AddComponent<BoxCollider>();
		move.AddComponent<MoveSample>();
		GameObject rotate = new GameObject("RotateSample");
		rotate.transform.position = new Vector3(3f, -1f, 0f);
		rotate.AddComponent<BoxCollider>();
		rotate.AddComponent<RotateSample>();
	}
}
