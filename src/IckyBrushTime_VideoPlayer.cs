/*
 * Wraps the shared AGMediaController so a caller can play one frame range at a time and learn when
 * it ends. setCurrentFrames seeks to the start frame and arms a flag 0.35 s later; Update then
 * pauses once the current frame reaches lastFrame, and pauseClip clears the flag and raises
 * OnPause, so each range ends with one pause event. InitMediaPlayer must run before the play,
 * pause, load and seek methods, which use mediaPlayer without a check.
 */
using UnityEngine;

public class IckyBrushTime_VideoPlayer : MonoBehaviour 
{
	public enum PlayerControls {PlayInLoop = 0, StopAfterPlay = 1};
	
	AGMediaController mediaPlayer;

	float fps = 33.333f;

	public int startFrame = 0;
	public int lastFrame = 2;	
	bool resetLastFrame = false;
	
	bool isPaused =  false;
	
	bool isSeekToPosDone = false;
	
	public delegate void MediaPlayer_OnStop_EventHandler();
	public delegate void MediaPlayer_OnTracingComplete_EventHandler();
	public delegate void MediaPlayer_PlayBegin_EventHandler();
	public delegate void MediaPlayer_PlayEnd_EventHandler();	
	public delegate void MediaPlayer_OnPause_EventHandler();
	public delegate void MediaPlayer_OnPauseAutoMode_EventHandler();
	
	public event MediaPlayer_PlayBegin_EventHandler OnPlayBegin;
	public event MediaPlayer_OnPause_EventHandler OnPause;
	public event MediaPlayer_OnPause_EventHandler OnPauseAutoMode;
	public event MediaPlayer_PlayEnd_EventHandler OnPlayEnd;
	public event MediaPlayer_OnTracingComplete_EventHandler OnTraceEnd;
	
	// Use this for initialization
	void Start () 
	{
	} // Start
	
	
	public void initMediaPlayer(string videoName)
	{		
		// Does nothing until InitMediaPlayer has set mediaPlayer.
		if (mediaPlayer == null)
			return;
		mediaPlayer.LoadVideoByName(videoName);
	}
		
	

	void Update()
	{
		if (mediaPlayer == null)
			return;
		int currentFrame = mediaPlayer.GetCurrentFrame();
		
		// The flag stays off for 0.35 s after each seek, so a frame number read before the seek
		// lands does not end the new range at once.
		if(currentFrame >= lastFrame && isSeekToPosDone)
		{			
			pauseClip();
			
			
		}
	}

	
	
	//==================== Call back raisers ====================
	
		
	internal void RaiseOnPlay()
	{
		// Each raiser logs and returns instead of invoking when nothing is subscribed.
		if (OnPlayBegin == null)
		{
			Debug.Log("OnPlayBegin not registered ...");
			return;
		}
		OnPlayBegin();
	}
	
	
	internal void RaiseOnPause()
	{
		if (OnPause == null)
		{
			Debug.Log("OnPause not registered ...");
			return;
		}
		OnPause();
	}
	
	internal void RaiseOnPauseAutoMode()
	{
		if (OnPauseAutoMode == null)
		{
			Debug.Log("OnPauseAutoMode not registered ...");
			return;
		}
		OnPauseAutoMode();
	}
	
	internal void RaiseOnTraceEnd()
	{
		// Raises the OnTraceEnd event.
		if (OnTraceEnd == null)
		{
			Debug.Log("OnTraceEnd not registered ...");
			return;
		}
		OnTraceEnd();
	}
	
	internal void RaiseOnPlayEnd()
	{
		// Raises the OnPlayEnd event.
		if (OnPlayEnd == null)
		{
			Debug.Log("OnPlayEnd not registered ...");
			return;
		}
		OnPlayEnd();
	}
	
	
	
	//==================== Interface ====================
	
	public void playClip()
	{
		mediaPlayer.PlayVideo();
	}
	
	public void stopClip()
	{
		mediaPlayer.StopVideo();
		RaiseOnPlayEnd();
	}
	
	public void pauseClip()
	{
		isPaused = true;
		isSeekToPosDone = false;
		mediaPlayer.PauseVideo();		
		RaiseOnPause();
	}
	
	// Utility methods
	
	public void InitMediaPlayer( float videoWidth, float videoHeight, Vector3 position)
	{
		mediaPlayer = AGMediaPlayerFactory.GetInstance;

		mediaPlayer.CreateMediaPlayer(videoWidth, videoHeight, position);
		
		mediaPlayer.InitializeMediaPlayer();
		
		mediaPlayer.SetVolume(1f);
	}
	
	
	/// <summary>
	/// Pauses the player only: the flag is left alone and no OnPause is raised, so the listener's
	/// state machine does not advance.
	/// </summary>
	public void pausingIckyVideo()
	{
		mediaPlayer.PauseVideo();
	}

	
	public void LoadVideoByName(string videoName)
	{
		// Loads a video using internal video loader
		mediaPlayer.LoadVideoByName(videoName);
	}
	
	
	
	public void setCurrentFrames(int startFrame, int lastFrame)
	{
		this.startFrame = startFrame;
		this.lastFrame = lastFrame;
		
		
		isSeekToPosDone = false;
		
		mediaPlayer.SetCurrentFrame(startFrame);		
		
		// The string must match SetFlag's name for Invoke to find it.
		Invoke("SetFlag",.35f);		
	}
	
	void SetFlag()
	{
		isSeekToPosDone = true;
	}
}
