/*
 * Mac implementation of AGMediaController built on a VideoTexture component of a screen prefab.
 * Call order matters: CreateMediaPlayer instantiates the prefab, then InitializeMediaPlayer finds
 * the clone by name and prepares its render texture and player before any load or playback. Time
 * is held in seconds, so frames are converted with AGAllMediaPlayerUtils.FPS. Play, pause and stop
 * are all done through the IsPaused flag and VideoTime.
 */
using UnityEngine;
using AGMEDIA;
using System;

class AGMacMediaPlayer : AGMediaController
{
	#region AGMediaController implementation

	private VideoTexture videoTexture;
	private GameObject macVideoScreen;
	private float delayToPauseVideo = 0f;

	public GameObject CreateMediaPlayer (float width, float height)
	{
		macVideoScreen = GameObject.Instantiate (Resources.Load (AGAllMediaPlayerUtils.MAC_VIDEO_SCREEN)) as GameObject;
		macVideoScreen.transform.localScale = new Vector3 (width, height, 1);
		return macVideoScreen;
	}

	public void ChangeVideoPosition (Vector3 pos)
	{
		// Uses the field set by CreateMediaPlayer, so it needs that call first.
		macVideoScreen.SetPosition (pos);
	}

	public void CreateMediaPlayer (float width, float height, Vector3 position)
	{
		GameObject macVideoScreen = this.CreateMediaPlayer (width, height);
		macVideoScreen.SetLocalPosition (position);
	}

	public void InitializeMediaPlayer ()
	{
		VTP.init ();
		// Unity names an instantiated prefab with a "(Clone)" suffix, so this lookup only works
		// after CreateMediaPlayer has created the screen.
		videoTexture = GameObject.Find ("MacVideoScreen(Clone)").GetComponent<VideoTexture> ();
		videoTexture.setupRenderTex ();
		videoTexture.initializeMediaPlayer ();
	}

	public void LoadVideoByName (string _storyName)
	{
		videoTexture.load (_storyName.Replace ("file://", string.Empty));
	}

	public void LoadVideoByName (string _storyName, AGGameIndex index)
	{
		if (DownloadUtility.isGameDownloadAble (index)) {
			Debug.Log ("AGMacMediaPlayer: persistent path");
			videoTexture.load (Application.persistentDataPath + "/" + _storyName);
		} else {
			Debug.Log ("AGMacMediaPlayer: streaming path");
			// Games that are not downloadable are read from the StreamingAssets folder, with the
			// name appended to its path.
			videoTexture.load (Application.streamingAssetsPath + "/" + _storyName);
		}
	}

	public void LoadVideoByName (string _storyName, AGBookIndex index)
	{
		if (DownloadUtility.isBookDownloadAble (index)) {
			Debug.Log ("AGMacMediaPlayer: persistent path");
			videoTexture.load (Application.persistentDataPath + "/" + _storyName);
		} else {
			Debug.Log ("AGMacMediaPlayer: streaming path");
			videoTexture.load (Application.streamingAssetsPath + "/" + _storyName);
		}
	}

	public void SetCurrentFrame (int _frameNumber)
	{
		// Frame number divided by FPS gives the seek time in seconds.
		videoTexture.VideoTime = _frameNumber / AGAllMediaPlayerUtils.FPS;
	}
	
	public void PlayVideo ()
	{
		videoTexture.IsPaused = false;
	}

	public void PlayChunk (int _startFrame, int _endFrame, bool _shouldRepeat, float _fps)
	{
	}
	
	public void VideoChunkFinishedPlaying ()
	{
	}

	public void PauseVideo ()
	{
		videoTexture.IsPaused = true;
	}
	
	public void ResumeVideo ()
	{
		videoTexture.IsPaused = false;
	}
	
	public void StopVideo ()
	{
		float videoTime = 1f;
		// Stopping seeks to 1 / FPS seconds and pauses; playback is not released.
		videoTexture.VideoTime = videoTime / AGAllMediaPlayerUtils.FPS;
		videoTexture.IsPaused = true;
	}

	public void SetVolume (float volume)
	{
		videoTexture.VideoVolume = volume;
	}

	public bool isPlayingVideo ()
	{
		// Reports playing whenever the texture is not paused, even if no video has loaded.
		return !videoTexture.IsPaused;
	}

	public int GetCurrentFrame ()
	{
		float currentFrameInSeconds = videoTexture.VideoTime;
		// Seconds times FPS, truncated, gives the frame.
		return (int)(currentFrameInSeconds * AGAllMediaPlayerUtils.FPS);
	}

	public float DelayToPauseVideo ()
	{
		return delayToPauseVideo;
	}

	#endregion
}
