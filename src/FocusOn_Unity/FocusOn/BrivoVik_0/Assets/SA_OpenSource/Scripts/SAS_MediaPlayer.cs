/*
 * Wraps a platform video controller from AGMediaPlayerFactory and turns frame positions into
 * events. InitMediaPlayer must run first. setCurrentFrames then stores the phrase window, seeks,
 * and after a delay marks the loaded frames as intro or story frames. Update polls the current
 * frame, and on each new frame the caller-set mediaPlayerStat decides the action: raise OnPlayEnd
 * at LastFrame, pause a tracing phrase, or run the pause sequence after ResetFlag. Listeners must
 * be subscribed beforehand, because each Raise method only logs when no handler is attached.
 */
using UnityEngine;

public class SAS_MediaPlayer : MonoBehaviour {

	public enum PhraseType {PlayingFirstPhrase, PlayingSecondPhrase, None};

	public enum MediaPlayerStatus{PlayingIntroduction, PlayingGuidePhrase, PlayingTracingPhrase, Paused, ResetFlag, None};
	public enum LoadedFramesStatus{AreIntroductionFrames, AreStoryFrames, None};

	// Delegate.
	public delegate void MediaPlayer_PlayBegin_EventHandler();
	public delegate void MediaPlayer_OnPause_EventHandler();
	public delegate void MediaPlayer_OnPauseAutoMode_EventHandler();
	public delegate void MediaPlayer_PlayEnd_EventHandler(string callbackFrom);
	public delegate void MediaPlayer_OnStop_EventHandler();
	public delegate void MediaPlayer_OnTracingComplete_EventHandler();
	public delegate void MediaPlayer_OnIntroEnd_EventHandler();
	// Delegate.

	// Events.
	public event MediaPlayer_PlayBegin_EventHandler OnPlayBegin;
	public event MediaPlayer_OnPause_EventHandler OnPause;
	public event MediaPlayer_OnPause_EventHandler OnPauseAutoMode;
	public event MediaPlayer_PlayEnd_EventHandler OnPlayEnd;
	public event MediaPlayer_OnTracingComplete_EventHandler OnTraceEnd;
	public event MediaPlayer_OnIntroEnd_EventHandler OnIntroEnd;
	// Events.

	internal void RaiseOnPlay()
	{
		// The controller starts playing only when a listener is subscribed. With none, the video
		// is left as it is and only a log line is written.
		if(OnPlayBegin != null)
		{
			mediaPlayer.PlayVideo();
			OnPlayBegin();
		}
		else
			Debug.Log("OnPlayBegin not registered ...");
	}

	internal void RaiseOnPause()
	{
		Debug.Log("In RaiseOnPause ........");
		if(OnPause != null)
		{
			// Stores the state at pause time so SetNextStatOfMediaPlayer and PauseStoryForWrongVO
			// can tell what was playing before the pause.
			previousMediaPlayerStat = mediaPlayerStat;
			mediaPlayer.PauseVideo();
			OnPause();
		}
		else
			Debug.Log("OnPause not registered ...");
	}

	internal void RaiseOnPauseAutoMode()
	{
		if(OnPauseAutoMode != null)
		{
			OnPauseAutoMode();
		}
		else
			Debug.Log("OnPause Auto Mode not registered ...");
	}

	internal void RaiseOnTraceEnd()
	{
		if(OnTraceEnd != null)
		{
			OnTraceEnd();
		}
		else
			Debug.Log("OnTraceEnd not registered ...");
	}

	internal void RaiseOnPlayEnd(string callBackFrom)
	{
		if(OnPlayEnd != null)
		{
			OnPlayEnd(callBackFrom);
		}
		else
			Debug.Log("OnPlayEnd not registered ...");
	}

	internal void RaiseOnIntroEnd()
	{
		if(OnIntroEnd != null)
			OnIntroEnd();
		else
			Debug.Log("OnIntroEnd not registered ...");
	}

	public void InitMediaPlayer(float videoWidth, float videoHeight)
	{
		// Update and the load, seek and pause methods all call through mediaPlayer, so this has to
		// run before them. Playback starts muted.
		mediaPlayer = AGMediaPlayerFactory.GetInstance;
		mediaPlayer.CreateMediaPlayer(videoWidth, videoHeight);
		mediaPlayer.InitializeMediaPlayer();
		mediaPlayer.SetVolume(0f);
	}

	public void LoadVideoByName(string videoName)
	{
		mediaPlayer.LoadVideoByName (videoName);
		mediaPlayer.PlayVideo();
	}

	public void LoadVideoByName(string videoName, AGGameIndex index)
	{
		mediaPlayer.LoadVideoByName(videoName, index);
		mediaPlayer.PlayVideo();
	}


	public float SetVolume{set{mediaPlayer.SetVolume(value);}}

	private void Update()
	{
		currentFrame = mediaPlayer.GetCurrentFrame();

		// This check is to avoid triggering the Events for more than once.
		// Because in Editor Build seems the Update function is getting called more than once.
		if(prevFrame == currentFrame)
			return;

		prevFrame = currentFrame;

		// Calling Event for playing introduction end.
		if(currentFrame >= 266 && sendCallToIntroEndSound)
		{
			RaiseOnIntroEnd();
			sendCallToIntroEndSound = false;
		}
		SetNextStatOfMediaPlayer ();
	}

	private void SetNextStatOfMediaPlayer()
	{
		// temp is true when playback has passed the phrase's start frame and the state saved at
		// the last pause was a guide phrase. In that case the tracing case pauses instead of
		// checking for the end.
		bool temp = ( currentFrame >= startFrame && previousMediaPlayerStat == MediaPlayerStatus.PlayingGuidePhrase );

		switch (mediaPlayerStat) {
		case MediaPlayerStatus.ResetFlag:
			// Runs the pause sequence once for each request a caller makes by setting
			// isPauseStoryForWrongVOCallSent.
			if(isPauseStoryForWrongVOCallSent)
			{
				this.isPauseStoryForWrongVOCallSent = false;
				PauseStoryForWrongVO();
			}
			break;
		case MediaPlayerStatus.PlayingIntroduction:
			SendCallToLoadNextPhrase("callBackFromIntroduction");
			break;
		case MediaPlayerStatus.PlayingGuidePhrase:
			SendCallToLoadNextPhrase("callBackFromGuidePhrase");
			break;
		case MediaPlayerStatus.PlayingTracingPhrase:
			if(temp)
			{
				Debug.Log("Calling Raise ON Pause");
				RaiseOnPause();
			}
			else
			{
				SendCallToLoadNextPhrase("callBackFromTracingPhrase");	
			}
			break;
		case MediaPlayerStatus.Paused:
			break;
		case MediaPlayerStatus.None:
			break;
		}
	}

	void PauseStoryForWrongVO ()
	{
		// Posotioning the Playhead according to previous Media stat.
		if(loadedFramesStat == LoadedFramesStatus.AreStoryFrames && previousMediaPlayerStat == MediaPlayerStatus.PlayingTracingPhrase)
		{
			// A story tracing phrase is rewound to its start frame before the pause, and a
			// direct-tracing intro is rewound to frame 0.
			mediaPlayer.SetCurrentFrame( startFrame );
		}
		else if(loadedFramesStat == LoadedFramesStatus.AreIntroductionFrames && previousMediaPlayerStat == MediaPlayerStatus.PlayingTracingPhrase)
		{
			// In case of Direct Tracing
			mediaPlayer.SetCurrentFrame( 0 );					
		}
		// RaiseOnPause runs 0.1 s after the seek, through PauseStoryWithDelay. That method then
		// sets the state to None and the previous state to ResetFlag.
		Invoke("PauseStoryWithDelay", 0.1f);
	}

	private void SendCallToLoadNextPhrase(string callBackFrom)
	{
		// Fires only once the playhead reaches LastFrame. Because Update skips repeated frames, it
		// fires again on every new frame at or beyond LastFrame for as long as the state stays
		// unchanged.
		if(currentFrame >= LastFrame)
		{
			RaiseOnPlayEnd(callBackFrom);
		}
	}

	public bool areStoryFrames;
	private int startTime;

	private int startFrame;
	private int endFrame;

	public float PhraseDuration{set; get;}
	public int LastFrame{set;get;}

	private int currentFrame;
	private int prevFrame;

	public bool isPauseStoryForWrongVOCallSent;

	private bool sendCallToIntroEndSound = true;

	private AGMediaController mediaPlayer;

	/// <summary>
	/// Used as the time step per frame. startTime multiplies a frame number by it, and
	/// PhraseDuration divides the result by 1000.
	/// </summary>
	private float FPS = 33.333f;		// 30fps

	// Mp status
	public MediaPlayerStatus mediaPlayerStat;
	public MediaPlayerStatus previousMediaPlayerStat;
	private LoadedFramesStatus loadedFramesStat;
	
	public PhraseType phraseType;
	
	private void PauseStoryWithDelay()
	{
		RaiseOnPause();
		// With the previous state set to ResetFlag, temp stays false until previousMediaPlayerStat
		// is assigned again.
		mediaPlayerStat = MediaPlayerStatus.None;
		previousMediaPlayerStat = MediaPlayerStatus.ResetFlag;
	}

	/// <summary>
	/// This method is called when the story frame is loaded - Set the current position of MediaPlayer.
	/// </summary>
	private void SetMediaPlayerSeekPosition()
	{
		// Until the delayed flag setter runs (0.25 s for story frames, 2 s for intro frames),
		// loadedFramesStat keeps its old value, and PauseStoryForWrongVO sees that old value.
		if(areStoryFrames)
		{
			mediaPlayer.SetCurrentFrame(startFrame);
			Invoke("setStoryFlags", 0.25f);
		}
		else
		{
			mediaPlayer.SetCurrentFrame(0);
			Invoke("setIntroFlags", 2f);
		}
	}
	
	/// <summary>
	/// Sets the current frames for playing media. This method need to be called to load the video and play.
	/// </summary>
	/// <param name="sFrame">S frame.</param>
	/// <param name="eFrame">E frame.</param>
	/// <param name="lastFrames">Last frames.</param>
	public void setCurrentFrames(int sFrame, int eFrame, int lastFrames)
	{
		startFrame = sFrame;
		endFrame = eFrame;
		LastFrame = lastFrames;

		startTime = (int)((float)sFrame * FPS);
		// Example: sFrame 30 and eFrame 90 give (90 × 33.333 − 30 × 33.333) / 1000 ≈ 2.0, and
		// startTime = (int)999.99 = 999.
		PhraseDuration = ((float)endFrame * FPS - (float)startFrame * FPS)/1000f;

		SetMediaPlayerSeekPosition();
	}
	
	private void setIntroFlags()
	{
		loadedFramesStat = LoadedFramesStatus.AreIntroductionFrames;
	}
	
	private void setStoryFlags()
	{
		loadedFramesStat = LoadedFramesStatus.AreStoryFrames;
	}

	public void playClip()
	{
		RaiseOnPlay();
	}

	public void StopClip()
	{
		RaiseOnPause();
	}

	public void PauseClip()
	{
		Debug.Log("In PauseClip .......");
		// Unlike StopClip, this pauses the video directly, without saving the state or raising
		// OnPause.
		mediaPlayer.PauseVideo();
	}
}
