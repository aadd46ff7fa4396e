// Stand-in for the VTP Mac video plugin (VTP and its VideoTexture component, not shipped here): no file is decoded;
// VideoTime (seconds) advances with Time.deltaTime while a video is loaded and not paused, so frame-synced code runs.
using UnityEngine;

public class VTP
{
	static bool initialized;

	public static void init ()
	{
		initialized = true;
	}
}

public class VideoTexture : MonoBehaviour
{
	string videoPath;

	float videoTime;
	bool isPaused = true;
	float videoVolume = 1f;
	bool loaded;

	public float VideoTime {
		get { return videoTime; }
		set { videoTime = value; }
	}

	public bool IsPaused {
		get { return isPaused; }
		set { isPaused = value; }
	}

	public float VideoVolume {
		get { return videoVolume; }
		set { videoVolume = value; }
	}

	public void setupRenderTex ()
	{
	}

	public void initializeMediaPlayer ()
	{
	}

	public void load (string path)
	{
		videoPath = path;
		loaded = true;
		videoTime = 0f;
	}

	void Update ()
	{
		if (loaded && !isPaused)
			videoTime += Time.deltaTime;
	}
}
