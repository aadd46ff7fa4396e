/*
 * Android implementation of AGMediaController that drives a MediaPlayerCtrl component on a screen
 * prefab loaded from Resources. CreateMediaPlayer must run first because it stores that component,
 * which every playback call uses. Frame numbers are turned into millisecond seek positions and
 * back. The chunk, resume and position methods have empty bodies here.
 */
using UnityEngine;
using AGMEDIA;

public class AGAndroidMediaPlayer : AGMediaController
{
	private MediaPlayerCtrl mediaPlayer;
	/// <summary>
	/// Never changed, so DelayToPauseVideo always returns 0.
	/// </summary>
	private float delayToPauseVideo = 0f;

	#region AGMediaController implementation

	public GameObject CreateMediaPlayer (float width, float height)
	{
		// The prefab is named by AGAllMediaPlayerUtils.ANDROID_MEDIA_SCREEN; width and height
		// become its x and y scale.
		GameObject androidVideoScreen = GameObject.Instantiate (Resources.Load (AGAllMediaPlayerUtils.ANDROID_MEDIA_SCREEN)) as GameObject;
		Debug.Log ("androidVideoScreen    " + androidVideoScreen);
		androidVideoScreen.transform.localScale = new Vector3 (width, height, 1);
		mediaPlayer = androidVideoScreen.GetComponent<MediaPlayerCtrl> ();
		return androidVideoScreen;
	}

	public void CreateMediaPlayer (float width, float height, Vector3 position)
	{
		GameObject androidVideoScreen = this.CreateMediaPlayer (width, height);
		androidVideoScreen.SetLocalPosition (position);
	}
	
	public void ChangeVideoPosition (Vector3 pos)
	{
	}

	public void InitializeMediaPlayer ()
	{
		
	}

	public void LoadVideoByName (string _storyName)
	{
		Debug.Log ("AGAndroidMediaPlayer: complete Path  " + _storyName);
		mediaPlayer.Load (_storyName);
	}

	public void LoadVideoByName (string _storyName, AGGameIndex index)
	{
		if (DownloadUtility.isGameDownloadAble (index)) {
			Debug.Log ("AGAndroidMediaPlayer: persistent Path");
			mediaPlayer.Load ("file://" + Application.persistentDataPath + "/" + _storyName);
		} else {
			Debug.Log ("AGAndroidMediaPlayer: streaming Path");
			mediaPlayer.Load (_storyName);
		}
	}

	public void LoadVideoByName (string _storyName, AGBookIndex index)
	{
		if (DownloadUtility.isBookDownloadAble (index)) {
			Debug.Log ("AGAndroidMediaPlayer: persistent Path");
			mediaPlayer.Load ("file://" + Application.persistentDataPath + "/" + _storyName);
		} else {
			Debug.Log ("AGAndroidMediaPlayer: streaming Path");
			mediaPlayer.Load (_storyName);
		}
	}
	
	public void PlayChunk (int _startFrame, int _endFrame, bool _shouldRepeat, float _fps = 30)
	{
	}
	
	public void VideoChunkFinishedPlaying ()
	{
	}
	
	public void PlayVideo ()
	{
		mediaPlayer.Play ();
	}
	
	public void PauseVideo ()
	{
		mediaPlayer.Pause ();
	}

	public void ResumeVideo ()
	{
	}
	
	public void StopVideo ()
	{
		mediaPlayer.Stop ();
	}
	
	public bool isPlayingVideo ()
	{
		return mediaPlayer.IsPlayingVideo ();
	}
	
	public void SetCurrentFrame (int _frameNumber)
	{
		// The code multiplies by FPS_ANDROID to get milliseconds, using it as milliseconds per
		// frame; GetCurrentFrame divides by it again.
		int positionInMillis = (int)(_frameNumber * AGAllMediaPlayerUtils.FPS_ANDROID);
		mediaPlayer.Call_SetSeekPosition (positionInMillis);
	}

	public void SetVolume (float volume)
	{
		mediaPlayer.SetVolume (volume);
	}
	
	public int GetCurrentFrame ()
	{
		int positionInMillis = mediaPlayer.GetSeekPosition ();
		// The cast truncates, so a position between two frames reports the earlier frame.
		return (int)(positionInMillis / AGAllMediaPlayerUtils.FPS_ANDROID);
	}
	
	public float DelayToPauseVideo ()
	{
		return delayToPauseVideo;
	}
	#endregion
}
