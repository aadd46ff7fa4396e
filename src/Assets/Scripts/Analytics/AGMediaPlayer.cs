/*
 * Plays a video through an AGMediaController and raises events when playback reaches frame marks
 * set by the caller. InitMediaPlayer gets a controller from AGMediaPlayerFactory, creates and
 * initializes its screen and sets full volume. Each Update reads the current frame and checks it
 * against StartFrame, EndFrame and LastFrame, taking one branch picked by the intro, autoplay and
 * loaded-frames flags. SetFramesForSeekToPosition seeks, blocks those checks, and lifts the block
 * after a short Invoke delay. Event handlers run inside try blocks, so their exceptions are logged
 * instead of thrown.
 */
using UnityEngine;
using System;

class AGMediaPlayer : MonoBehaviour
{
	//Events
	public event MediaPlayer_PlayBegin_EventHandler OnPlayBegin;
	
	public delegate void MediaPlayer_PlayBegin_EventHandler ();
	
	public event MediaPlayer_OnPause_EventHandler OnPause;
	
	public delegate void MediaPlayer_OnPause_EventHandler ();
	
	public event MediaPlayer_OnPause_EventHandler OnPauseAutoMode;
	
	public delegate void MediaPlayer_OnPauseAutoMode_EventHandler ();
	
	public event MediaPlayer_PlayEnd_EventHandler OnPlayEnd;
	
	public event MediaPlayer_OnTracingComplete_EventHandler OnTraceEnd;
	
	public delegate void MediaPlayer_OnStop_EventHandler ();
	
	public delegate void MediaPlayer_PlayEnd_EventHandler ();
	
	public delegate void MediaPlayer_OnTracingComplete_EventHandler ();
	
	public int StartFrame { get; set; }
	
	public int EndFrame { get; set; }
	
	public int LastFrame { get; set; }
	
	internal void SendCallBackToRegisterEvents_OnPlayBegin ()
	{
		// If PlayVideo throws, OnPlayBegin is not raised; an event with no subscribers also throws
		// here and is logged.
		try {
			mediaPlayer.PlayVideo ();
			OnPlayBegin ();
		} catch (Exception e) {
			Utils.PrintException (e);
		}
	}
	
	internal void SendCallBackToRegisterEvents_OnPause ()
	{
		try {
			mediaPlayer.PauseVideo ();
			OnPause ();
		} catch (Exception e) {
			Utils.PrintException (e);
		}
	}
	
	internal void SendCallBackToRegisterEvents_OnPauseAutoMode ()
	{
		try {
			OnPauseAutoMode ();
		} catch (Exception e) {
			Utils.PrintException (e);
		}
	}
	
	internal void SendCallBackToRegisterEvents_OnTraceComplete ()
	{
		try {
			OnTraceEnd ();
		} catch (Exception e) {
			Utils.PrintException (e);
		}
	}
	
	internal void SendCallBackToRegisterEvents_OnPlayEnd ()
	{
		try {
			OnPlayEnd ();
		} catch (Exception e) {
			Utils.PrintException (e);
		}
	}
	
	private AGMediaController mediaPlayer;
	
	/// <summary>
	/// Starts true, so the first pass of Update treats playback as the intro until LastFrame is
	/// reached.
	/// </summary>
	bool isPlayingStoryBookIntro = true;
	
	public bool resetClipFlag = false;
	
	public bool areIntroFrames = false;
	
	public bool areStoryFrames = false;
	
	public bool isToIgnoreUpdate = false;
	
	/// <summary>
	/// Static, so the autoplay state is shared by all instances.
	/// </summary>
	public static bool isAutoPlay = false;
	
	private bool areStoryFramesLoaded = false;
	
	private bool areIntroFramesLoaded = false;
	
	private bool isPaused = false;
	
	public float clipChunkDuration;
	
	/// <summary>
	/// Only Update and startFromBegining write this; it is the last frame read from the controller.
	/// </summary>
	int currentFrame;
	
	public void SetFramesForSeekToPosition (int sFrame, int eFrame, int LastFrames)
	{
		StartFrame = sFrame;
		EndFrame = eFrame;
		LastFrame = LastFrames;
		
		// For frames 100 to 160 this is (160 * FPS - 100 * FPS) / 1000, that is 60 * FPS / 1000.
		clipChunkDuration = ((float)(eFrame * AGAllMediaPlayerUtils.FPS) - (float)(sFrame * AGAllMediaPlayerUtils.FPS)) / 1000;
		
		// Update does nothing until setStoryFlags or setIntroFlags clears this; if neither frame
		// flag is set it stays true.
		isToIgnoreUpdate = true;
		
		if (areStoryFrames) {
			mediaPlayer.SetCurrentFrame (sFrame);
			// Story playback seeks to the start frame and resumes checks after 0.25 s; intro
			// playback seeks to 0 and waits 2 s.
			Invoke ("setStoryFlags", 0.25f);
		} else if (areIntroFrames) {
			mediaPlayer.SetCurrentFrame (0);
			Invoke ("setIntroFlags", 2f);
		}
	}
	
	public int SetLastFrame {
		set {
			LastFrame = value;
		}
		get {
			return LastFrame;
		}
	}
	
	public void startFromBegining ()
	{
		mediaPlayer.SetCurrentFrame (0);
		currentFrame = 0;
		// Autoplay is cleared after one frame's delta time instead of immediately.
		Invoke ("setAutoPlayOff", Time.deltaTime);
	}
	
	void setAutoPlayOff ()
	{
		isAutoPlay = false;
	}
	
	void setIntroFlags ()
	{
		areStoryFramesLoaded = false;
		areIntroFramesLoaded = true;
		isToIgnoreUpdate = false;
	}
	
	void setStoryFlags ()
	{
		areStoryFramesLoaded = true;
		isPaused = false;
		areIntroFramesLoaded = false;
		isToIgnoreUpdate = false;
	}
	
	public void playClip ()
	{
		SendCallBackToRegisterEvents_OnPlayBegin ();
	}
	
	public void InitMediaPlayer (float videoWidth, float videoHeight)
	{
		// Each call gets a new controller from the factory.
		mediaPlayer = AGMediaPlayerFactory.GetInstance;
		mediaPlayer.CreateMediaPlayer (videoWidth, videoHeight);
		mediaPlayer.InitializeMediaPlayer ();
		mediaPlayer.SetVolume (1);
	}

	public void InitMediaPlayer (float videoWidth, float videoHeight, Vector3 position)
	{
		mediaPlayer = AGMediaPlayerFactory.GetInstance;
		mediaPlayer.CreateMediaPlayer (videoWidth, videoHeight, position);
		mediaPlayer.InitializeMediaPlayer ();
		mediaPlayer.SetVolume (1);
	}
	
	public void SetVideoPosition (Vector3 pos)
	{
		mediaPlayer.ChangeVideoPosition (pos);
	}

	public void LoadVideoByName (string videoName)
	{
		// Every overload loads and then starts playback at once.
		mediaPlayer.LoadVideoByName (videoName);
		mediaPlayer.PlayVideo ();
	}

	public void LoadVideoByName (string videoName, AGGameIndex index)
	{
		mediaPlayer.LoadVideoByName (videoName, index);
		mediaPlayer.PlayVideo ();
	}

	public void LoadVideoByName (string videoName, AGBookIndex index)
	{
		mediaPlayer.LoadVideoByName (videoName, index);
		mediaPlayer.PlayVideo ();
	}

	public float SetVolume {
		set {
			mediaPlayer.SetVolume (value);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checks are skipped until a controller exists and while a seek is settling.
		if (mediaPlayer == null || isToIgnoreUpdate)
			return;
		currentFrame = mediaPlayer.GetCurrentFrame ();
		// Only the first matching branch runs: intro, then autoplay, then loaded intro frames,
		// then loaded story frames.
		if (isPlayingStoryBookIntro) {
			if (currentFrame >= LastFrame) {
				isPlayingStoryBookIntro = false;
				SendCallBackToRegisterEvents_OnPlayEnd ();
			}
		} else if (isAutoPlay) {
			if (currentFrame >= LastFrame) {
				isAutoPlay = false;
				SendCallBackToRegisterEvents_OnPauseAutoMode ();
			}
		} else if (!isAutoPlay && areIntroFramesLoaded) {
			if (currentFrame >= LastFrame) {
				areIntroFramesLoaded = false;
				SendCallBackToRegisterEvents_OnPlayEnd ();
			}
		} else if (!isAutoPlay && areStoryFramesLoaded) {
			bool endFrame = currentFrame >= EndFrame;
			
			bool lastFrame = currentFrame >= LastFrame;
			
			bool startFrame = currentFrame >= StartFrame && !isPaused;
			
			if (endFrame) {
				// Moving the mark to int.MaxValue makes OnTraceEnd fire once per setup.
				EndFrame = int.MaxValue;
				SendCallBackToRegisterEvents_OnTraceComplete ();
			}
			if (lastFrame) {
				// Reaching LastFrame ends the clip; the pause branch is skipped in the same frame.
				LastFrame = int.MaxValue;
				SendCallBackToRegisterEvents_OnPlayEnd ();
			} else if (startFrame) {
				// isPaused stops OnPause from firing again until setStoryFlags or a reset clears
				// it.
				isPaused = true;
				SendCallBackToRegisterEvents_OnPause ();
			}
		}
		// A reset seeks to StartFrame for story frames, or to frame 0 otherwise, and allows the
		// pause event again.
		if (resetClipFlag) {
			resetClipFlag = false;
			
			if (areStoryFramesLoaded) {
				mediaPlayer.SetCurrentFrame (StartFrame);
				isPaused = false;
			} else {
				mediaPlayer.SetCurrentFrame (0);
				isPaused = false;
			}
		}
	}
}
