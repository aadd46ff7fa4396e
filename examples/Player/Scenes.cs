// The host's scene table: a short builder per scene name creating what the scene would hold in Unity.
using UnityEngine;

public static class Scenes
{
	// The scene the Player starts with when no scene is named.
	public const string First = "Samples";

	public static void RegisterAll()
	{
		Host.RegisterScene("Samples", Samples);
	}

	// A camera and the two iTween sample cubes.
	static GameObject MainCamera()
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
