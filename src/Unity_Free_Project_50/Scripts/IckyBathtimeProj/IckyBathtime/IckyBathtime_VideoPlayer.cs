/*
 * Wraps a media controller and ends each clip segment based on the frame the player reports.
 * Update compares the current frame with lastFrame and pauses, queues a delayed stop, or stops at
 * once, depending on which lastFrame is set. Pausing and stopping raise events for listeners.
 * InitMediaPlayer must run first, since mediaPlayer stays null until then. Only initMediaPlayer
 * and Update check for null.
 */
using UnityEngine;

public class IckyBathtime_VideoPlayer : MonoBehaviour {
	
	public enum PlayerControls
	{
		PlayInLoop = 0,
		StopAfterPlay
	}
	
	public delegate void MediaPlayer_OnTracingComplete_EventHandler();
	public event MediaPlayer_OnTracingComplete_EventHandler OnTraceEnd;		
	
	public delegate void MediaPlayer_OnStop_EventHandler();
	
	public delegate void MediaPlayer_OnPauseAutoMode_EventHandler();
	public event MediaPlayer_OnPause_EventHandler OnPauseAutoMode;

	public delegate void MediaPlayer_OnPause_EventHandler();
	public event MediaPlayer_OnPause_EventHandler OnPause;

	public delegate void MediaPlayer_PlayBegin_EventHandler();
	public event MediaPlayer_PlayBegin_EventHandler OnPlayBegin;

	public delegate void MediaPlayer_PlayEnd_EventHandler();
	public event MediaPlayer_PlayEnd_EventHandler OnPlayEnd;
	
	AGMediaController mediaPlayer;
	
	/// <summary>
	/// The segment chosen by setCurrentFrames; Update watches lastFrame.
	/// </summary>
	public int startFrame;
	public int lastFrame = 2;
	bool resetLastFrame;
	float fps = 33.333f;
	/// <summary>
	/// Set by pauseClip and cleared once the frame differs from lastFrame, so segments ending at
	/// 510 or 461 pause only once.
	/// </summary>
	bool isVideoPaused;
	/// <summary>
	/// Keeps stopClip from being scheduled more than once while at or past lastFrame. It is cleared
	/// when the frame falls below lastFrame.
	/// </summary>
	bool isStopQueued;
	// Use this for initialization
	void Start () {		
		
	}
	
	/// <summary>
	/// Loads without playing, and does nothing before InitMediaPlayer.
	/// </summary>
	public void initMediaPlayer(string videoName)
	{
		if(mediaPlayer == null)
		{
			return;
		}
		mediaPlayer.LoadVideoByName(videoName);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mediaPlayer == null)
		{
			return;
		}
		
		int currentFrmae = mediaPlayer.GetCurrentFrame();
		
		// For lastFrame 510, frame 512 clears the paused flag, but frame 510 keeps it.
		if(currentFrmae != lastFrame)
		{
			isVideoPaused = false;
		}
		
		if(currentFrmae >= lastFrame)
		{
			// Pauses, and raises OnPause, on every Update at or past this frame.
			if(lastFrame == 840)
			{
				pauseClip();
			}
			else if(lastFrame == 510 || lastFrame == 461)
			{
				if(!isVideoPaused)
				{	pauseClip();
				}
			}
			else if(lastFrame == 80 || lastFrame == 432)
			{
				// Stops 0.2 s after the frame is first reached.
				if(!isStopQueued)
				{
					isStopQueued = true;
					Invoke("stopClip",0.2f);
				}
			}			
			else
			{				
				// Runs on every Update in which the frame is at or past lastFrame.
				stopClip();
				
			}
		}
		else
		{
			isStopQueued = false;
		}
	}	
	
	/// <summary>
	/// Each Raise method logs and returns when nobody is subscribed, rather than invoking a null
	/// delegate.
	/// </summary>
	internal void RaiseOnPlay()
	{
		if(OnPlayBegin == null)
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
		if (OnTraceEnd == null)
		{
			Debug.Log("OnTraceEnd not registered ...");
			return;
		}
		OnTraceEnd();
	}
	
	internal void RaiseOnPlayEnd()
	{
		if (OnPlayEnd == null)
		{
			Debug.Log("OnPlayEnd not registered ...");
			return;
		}
		OnPlayEnd();
	}
	
	public void playClip()
	{
		mediaPlayer.PlayVideo();
	}
	
	/// <summary>
	/// Raises OnPlayEnd after stopping.
	/// </summary>
	public void stopClip()
	{
		mediaPlayer.StopVideo();
		RaiseOnPlayEnd();
	}
	
	
	/// <summary>
	/// The flag is set before pausing, so the next Update at the same frame skips the pause.
	/// </summary>
	public void pauseClip()
	{
		isVideoPaused = true;
		mediaPlayer.PauseVideo();	
		RaiseOnPause();
	}
	
	/// <summary>
	/// Must run before any other call. It creates and initializes the player and sets full volume.
	/// </summary>
	public void InitMediaPlayer(float videoWidth, float videoHeight, Vector3 position)
	{
		mediaPlayer = AGMediaPlayerFactory.GetInstance; 
		mediaPlayer.CreateMediaPlayer(videoWidth, videoHeight, position);
		mediaPlayer.InitializeMediaPlayer();
		mediaPlayer.SetVolume(1.0f);
	}
	
	/// <summary>
	/// Unlike initMediaPlayer, this starts playback right away.
	/// </summary>
	public void LoadVideoByName(string videoName)
	{
		mediaPlayer.LoadVideoByName(videoName);
		mediaPlayer.PlayVideo();
	}
	
	/// <summary>
	/// Seeks to startFrame and sets the end Update watches. With (0, 80), the stop comes 0.2 s
	/// after frame 80.
	/// </summary>
	public void setCurrentFrames(int startFrame,int lastFrame)
	{
		this.startFrame = startFrame;
		this.lastFrame = lastFrame;
		
		mediaPlayer.SetCurrentFrame(startFrame);
	}
	
}
