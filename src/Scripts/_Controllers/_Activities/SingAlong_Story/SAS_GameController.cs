/*
 * Runs a sing-along story activity. It plays an introduction segment of a video, then takes each
 * phrase through two passes: a guided pass where a character slides across the screen by itself,
 * and a tracing pass where the child drags it in time with the video. Start sets the flags, loads
 * the first level data, wires the media player events and plays the introduction. From then on
 * MP_OnPlayEnd moves the flow forward and calls PlayStory. During tracing, Update compares the
 * dragged character with a hidden one moving at phrase speed; staying too far ahead or behind for
 * 0.75 s plays a voice-over and resets the attempt. Once questionPlayed passes the teacher-set
 * loop frequency, the result is saved and the next game loads.
 */
using UnityEngine;
using System;

public class SAS_GameController : MonoBehaviour {

    private GameObject
    selection,
    particleObject;

    private ParticleSystem
    bubbleParticles;

    private Vector3
    startPos		= Vector3.zero,
    endPos			= Vector3.zero;

    /// <summary>
    /// The intro uses frames 0 to 278. tracingCount counts finished tracing phrases for
    /// ShouldLoadData, and questionPlayed counts questions against LoopFrequency. A
    /// draggedFingerIndex of -1 means no finger currently owns the drag.
    /// </summary>
    private int
    introStartFrame = 0,
    introEndFrame	= 278,
    tracingCount	= 0,
    questionPlayed	= 0,
    draggedFingerIndex		= -1;

    private bool
    isPlaying		= false;

    /// <summary>
    /// consecutiveWrongAttempts only ever changes by whole steps. It goes back to 0 when level data
    /// loads and after the fifth miss in ResetOnWrongTracing.
    /// </summary>
    private float
    sliderWidth		            = 0f,
    consecutiveWrongAttempts    = 0;

    private TraceType
    traceType;

    private PhraseType
    phraseType;

    private CurrentPhrase
    playingPhrase;

    private ScreenTouchStatus
    screenTouches;

    /// <summary>
    /// Records which feedback timer is pending, so Update, which runs every frame, schedules
    /// TooFast or TooSlow once per episode rather than on every frame.
    /// </summary>
    private TracingStatusFlags
    tracingStatusFlags;

    public GameObject nickNack, hiddenNickNack, endStar,
    storyTraceBall, storyTraceHalfBall, storyTraceBar,
    bubblesParticleContainer;

    public SAS_AudioController agAudioController;
    private SAS_DataManager mDataManager;
    private SAS_MediaPlayer mediaPlayer;

    #region Private Methods

    private void InitMediaPlayer() {
        #region Media Player
        mediaPlayer = Camera.main.GetComponent<SAS_MediaPlayer>();
        mediaPlayer.InitMediaPlayer(SAS_Utils.VIDEO_WIDTH, SAS_Utils.VIDEO_HEIGHT);

        string fileName = SAS_Constants.STORY_TO_PLAY.Replace(".mp4", string.Empty);
        mediaPlayer.LoadVideoByName("file://" + Application.persistentDataPath + "/" + fileName + ".mp4");
        #endregion

        agAudioController.LoadAudioFile();
    }

    /// <summary>
    /// OnPlayEnd and OnIntroEnd drive the activity. The begin and pause handlers are empty.
    /// </summary>
    private void RegisterEvents() {
        mediaPlayer.OnPlayBegin += new SAS_MediaPlayer.MediaPlayer_PlayBegin_EventHandler(this.MP_OnPlayBegin);
        mediaPlayer.OnPause += new SAS_MediaPlayer.MediaPlayer_OnPause_EventHandler(this.MP_OnPause);
        mediaPlayer.OnPlayEnd += new SAS_MediaPlayer.MediaPlayer_PlayEnd_EventHandler(this.MP_OnPlayEnd);
        mediaPlayer.OnIntroEnd += new SAS_MediaPlayer.MediaPlayer_OnIntroEnd_EventHandler(this.MP_OnIntroductionEnd);

    }

    /// <summary>
    /// Puts the state machine in its starting position: introduction phase, first phrase, guide
    /// pass. Because of this, the first MP_OnPlayEnd only switches phraseType to Story and then
    /// plays the guide pass of the first phrase.
    /// </summary>
    private void InitFlags() {
        screenTouches   = ScreenTouchStatus.Enabled;
        playingPhrase   = CurrentPhrase.FirstPhrase;
        traceType       = TraceType.GuidePhrase;
        phraseType      = PhraseType.Inroduction;

        mDataManager = SAS_DataManager.GetInstance;
        mDataManager.ParsePlist();

        tracingStatusFlags = TracingStatusFlags.NormalFlagEnabled;
        SAS_SoundManager.getSoundManager().InitializeAudioSources();

    }

    /// <summary>
    /// InitMediaPlayer has to run before RegisterEvents, because it is what assigns mediaPlayer.
    /// The trace objects are hidden first so they stay off screen during the introduction.
    /// </summary>
    private void Start() {
        InitFlags();

        hideNickNack_Star();
        InitMediaPlayer();
        RegisterEvents();

        LoadFirstLevelData();
        PlayIntroduction();
    }

    /// <summary>
    /// The video plays muted (volume 0). agAudioController plays the soundtrack from the matching
    /// start frame. areStoryFrames false marks this segment as the introduction, not a story
    /// phrase.
    /// </summary>
    private void PlayIntroduction() {
        mediaPlayer.areStoryFrames = false;
        mediaPlayer.SetVolume = 0.0f;
        mediaPlayer.setCurrentFrames(introStartFrame, introEndFrame, introEndFrame);

        agAudioController.StartFrame = introStartFrame;
        agAudioController.Play();
    }

    /// <summary>
    /// Saves the old status in previousMediaPlayerStat before overwriting it, so the media player
    /// keeps both the current status and the one before it.
    /// </summary>
    private void SetMediaPlayerStatus(SAS_MediaPlayer.MediaPlayerStatus status, SAS_MediaPlayer.PhraseType phraseType) {
        mediaPlayer.previousMediaPlayerStat = mediaPlayer.mediaPlayerStat;
        mediaPlayer.mediaPlayerStat = status;
        mediaPlayer.phraseType = phraseType;
    }

    /// <summary>
    /// Loads the frame range, the slider width and the start and end positions of the first phrase,
    /// so startPos and endPos are current before the character moves or bubbles are placed.
    /// </summary>
    private void SetFirstPhraseData() {
        mediaPlayer.playClip();
        LoadFirstPhrase();
        SetSliderWidthFirstPhrase();

        SetFirstPhraseStartPositions();
        SetFirstPhraseEndPositions();
        mediaPlayer.playClip();
    }

    /// <summary>
    /// Same as the first-phrase setup, but using the second phrase's frames, slider width and
    /// positions.
    /// </summary>
    private void SetSecondPhraseData() {
        mediaPlayer.playClip();
        LoadSecondPhrase();
        SetSliderWidthSecondPhrase();

        SetSecondPhraseStartPositions();
        SetSecondPhraseEndPositions();
    }

    private void StartMovingNickNacks() {
        MoveNickNack();
    }

    /// <summary>
    /// The first phrase shows the full trace ball and hides the star. The second shows the half
    /// ball and the end star. A guide pass starts the automatic character movement at once. A
    /// tracing pass only turns on touches, bubbles and pulsing, then waits for a drag.
    /// </summary>
    private void PlayStory() {
        showNickNack_Star();

        mediaPlayer.areStoryFrames = true;

        switch (playingPhrase) {
            case CurrentPhrase.FirstPhrase:
                SetFirstPhraseData();
                Utils.Show(storyTraceBall);
                Utils.Hide(storyTraceHalfBall);
                Utils.Hide(endStar);
                ResetStarScaleOnPulsateEnd();

                if (traceType == TraceType.GuidePhrase) {
                    PlayGuidePhrase(SAS_MediaPlayer.PhraseType.PlayingFirstPhrase);

                } else if (traceType == TraceType.TracingPhrase) {
                    SetMediaPlayerStatus(SAS_MediaPlayer.MediaPlayerStatus.PlayingTracingPhrase, SAS_MediaPlayer.PhraseType.PlayingFirstPhrase);
                    screenTouches = ScreenTouchStatus.Enabled;
                    ShowBubbleParticleSystem();
                    StartPulsate();
                }
                break;
            case CurrentPhrase.SecondPhrase:
                SetSecondPhraseData();
                Utils.Hide(storyTraceBall);
                Utils.Show(storyTraceHalfBall);
                Utils.Show(endStar);
                if (traceType == TraceType.GuidePhrase) {
                    PlayGuidePhrase(SAS_MediaPlayer.PhraseType.PlayingSecondPhrase);
                } else if (traceType == TraceType.TracingPhrase) {
                    SetMediaPlayerStatus(SAS_MediaPlayer.MediaPlayerStatus.PlayingTracingPhrase, SAS_MediaPlayer.PhraseType.PlayingSecondPhrase);
                    screenTouches = ScreenTouchStatus.Enabled;
                    ShowBubbleParticleSystem();
                    StartPulsate();
                }
                break;
        }

    }

    /// <summary>
    /// Setting isPlaying to true lets Update start filling the trace bar.
    /// </summary>
    private void PlayGuidePhrase(SAS_MediaPlayer.PhraseType _phraseType) {
        StartMovingNickNacks();

        SetMediaPlayerStatus(SAS_MediaPlayer.MediaPlayerStatus.PlayingGuidePhrase, _phraseType);

        isPlaying = true;

    }

    /// <summary>
    /// Increments on every call and returns true on even counts: the 1st call gives false, the 2nd
    /// true, the 3rd false. It is reached only for tracing-phrase ends, so new level data loads
    /// after every second traced phrase.
    /// </summary>
    private bool ShouldLoadData() {
        tracingCount++;
        return (tracingCount % 2 == 0);
    }

    /// <summary>
    /// The number of questions allowed before the activity moves to the next game. It is read from
    /// the teacher setting for this category.
    /// </summary>
    private int LoopFrequency {
        get { return AGGameState.TeacherTabFrequencyForSkillID(SAS_Constants.SingAlongSong_CATEGORY_ID); }
    }

    /// <summary>
    /// Unlike LoadLevelData, this does not save a result, because no level has been played yet.
    /// </summary>
    private void LoadFirstLevelData() {
        questionPlayed++;
        consecutiveWrongAttempts = 0;
        mDataManager.fetchLevelData();
    }

    private void LoadLevelData() {
        questionPlayed++;
        consecutiveWrongAttempts = 0;
        mDataManager.SaveCurrentLevelResult();
        mDataManager.fetchLevelData();
    }

    /// <summary>
    /// The third frame argument stops 3 frames short of the phrase's last frame. Audio starts 5
    /// frames before the video phrase: a StartFrameFirstPhrase of 300 gives an audio StartFrame of
    /// 295.
    /// </summary>
    private void LoadFirstPhrase() {
        mediaPlayer.setCurrentFrames(   mDataManager.StartFrameFirstPhrase,
        mDataManager.EndFrameFirstPhrase,
        mDataManager.LastFrameFirstPhrase - 3);

        agAudioController.StartFrame = mDataManager.StartFrameFirstPhrase - 5;

    }

    private void LoadSecondPhrase() {
        mediaPlayer.setCurrentFrames(   mDataManager.StartFrameSecondPhrase,
        mDataManager.EndFrameSecondPhrase,
        mDataManager.LastFrameSecondPhrase - 3);

        agAudioController.StartFrame = mDataManager.StartFrameSecondPhrase - 5;

    }

    /// <summary>
    /// The visible character sits at z - 2 from the hidden one. The half ball and the bar are
    /// shifted left by TraceHalfBall_Width and placed at z + 2 and z + 1, so each object has its
    /// own depth.
    /// </summary>
    private void SetFirstPhraseStartPositions() {
        startPos =  SAS_Utils.ToUnityPositionForNickNack(mDataManager.NickNackPositionFirstPhrase);
        Utils.SetPosition(nickNack, new Vector3(startPos.x, startPos.y, startPos.z - 2.0f));
        Utils.SetPosition(hiddenNickNack, startPos);
        Utils.SetPosition(storyTraceBall, startPos);
        Utils.SetPosition(storyTraceHalfBall, new Vector3(startPos.x - SAS_Constants.TraceHalfBall_Width, startPos.y, startPos.z + 2.0f));
        Utils.SetPosition(storyTraceBar, new Vector3(startPos.x - SAS_Constants.TraceHalfBall_Width, startPos.y, startPos.z + 1.0f));

    }

    private void SetSecondPhraseStartPositions() {
        startPos =  SAS_Utils.ToUnityPositionForNickNack(mDataManager.NickNackPositionSecondPhrase);
        Utils.SetPosition(nickNack, new Vector3(startPos.x, startPos.y, startPos.z - 2.0f));
        Utils.SetPosition(hiddenNickNack, startPos);
        Utils.SetPosition(storyTraceBall, startPos);
        Utils.SetPosition(storyTraceHalfBall, new Vector3(startPos.x - SAS_Constants.TraceHalfBall_Width, startPos.y, startPos.z + 2.0f));
        Utils.SetPosition(storyTraceBar, new Vector3(startPos.x - SAS_Constants.TraceHalfBall_Width, startPos.y, startPos.z + 1.0f));

    }

    /// <summary>
    /// The star sits 3 units above the phrase end point and 2 units deeper.
    /// </summary>
    private void SetFirstPhraseEndPositions() {
        endPos = SAS_Utils.ToUnityPositionForNickNack(mDataManager.StarPositionFirstPhrase);
        Utils.SetPosition(endStar, new Vector3(endPos.x, endPos.y + 3.0f, endPos.z + 2.0f));
    }

    private void SetSecondPhraseEndPositions() {
        endPos = SAS_Utils.ToUnityPositionForNickNack(mDataManager.StarPositionSecondPhrase);
        Utils.SetPosition(endStar, new Vector3(endPos.x, endPos.y + 3.0f, endPos.z + 2.0f));
    }

    /// <summary>
    /// The bar's x scale is the phrase width over the texture width: 512 / 1024 gives 0.5. _Width
    /// is reset to 0 so the bar starts empty, and SetTraceBarWidth fills it later.
    /// </summary>
    private void SetSliderWidthFirstPhrase() {
        sliderWidth = mDataManager.SliderWidthFirstPhrase;
        float WidthScale = sliderWidth / SAS_Constants.Slider_Texture_Width;
        storyTraceBar.transform.localScale = new Vector3(WidthScale, storyTraceBar.transform.localScale.y, storyTraceBar.transform.localScale.z);
        storyTraceBar.renderer.material.SetFloat("_Width", 0);
    }

    private void SetSliderWidthSecondPhrase() {
        sliderWidth = mDataManager.SliderWidthSecondPhrase;
        float WidthScale = sliderWidth / SAS_Constants.Slider_Texture_Width;
        storyTraceBar.transform.localScale = new Vector3(WidthScale, storyTraceBar.transform.localScale.y, storyTraceBar.transform.localScale.z);
        storyTraceBar.renderer.material.SetFloat("_Width", 0);
    }

    /// <summary>
    /// Only in the tracing pass of the second phrase does the hidden character, on reaching endPos,
    /// call PlayStarIncrementAnimation by name on this gameObject.
    /// </summary>
    private void MoveHiddenNickNack() {
        if (traceType == TraceType.TracingPhrase && playingPhrase == CurrentPhrase.SecondPhrase) {
            Utils.Move(hiddenNickNack, endPos, mediaPlayer.PhraseDuration, "PlayStarIncrementAnimation", this.gameObject);
        } else {
            Utils.Move(hiddenNickNack, endPos, mediaPlayer.PhraseDuration, "Don't call any method", null);
        }
    }

    /// <summary>
    /// Pending too-fast and too-slow timers are cancelled so a correct trace is not punished
    /// afterwards. Touches are turned off and the drag is released. Past the loop limit, the clip
    /// pauses, the result is saved, audio pauses after 0.6 s and the next game loads after 1.5 s.
    /// </summary>
    private void PlayStarIncrementAnimation() {
        CancelInvoke("TooSlow");
        CancelInvoke("TooFast");
        AGGameState.AnimateStarFromPosition(new Vector3(endPos.x, endPos.y, endPos.z - 1.0f));
        draggedFingerIndex = -1;
        screenTouches = ScreenTouchStatus.Disabled;

        if (questionPlayed > LoopFrequency) {
            PauseClip();
            SAS_SoundManager.getSoundManager().StopAllSounds();
            mDataManager.SaveCurrentLevelResult();

            Invoke("LoadNextGame", 1.5f);
            Invoke("PauseAudio", 0.6f);

            return;
        }
    }

    /// <summary>
    /// Moves the character to endPos over PhraseDuration while the muted video and the separate
    /// audio play.
    /// </summary>
    private void MoveNickNack() {
        isPlaying = true;
        mediaPlayer.SetVolume = 0.0f;
        mediaPlayer.playClip();

        agAudioController.Play();
        Utils.Move(nickNack, endPos, mediaPlayer.PhraseDuration, "Don't call any method", null);
    }

    /// <summary>
    /// The flag check keeps the 0.75 s timer from being rescheduled every frame. Switching from too
    /// slow to too fast cancels the other timer.
    /// </summary>
    private void TracingTooFast() {
        if (tracingStatusFlags != TracingStatusFlags.TooFastFlagEnabled) {
            Invoke("TooFast", 0.75f);
            CancelInvoke("TooSlow");
            tracingStatusFlags = TracingStatusFlags.TooFastFlagEnabled;
        }
    }

    private void TracingTooSlow() {
        if (tracingStatusFlags != TracingStatusFlags.TooSlowFlagEnabled) {
            Invoke("TooSlow", 0.75f);
            CancelInvoke("TooFast");
            tracingStatusFlags = TracingStatusFlags.TooSlowFlagEnabled;
        }
    }

    /// <summary>
    /// Runs every frame the character is within the margin, and on every frame outside a tracing
    /// pass. It cancels any pending penalty, so getting back in range within 0.75 s avoids it.
    /// </summary>
    private void TracingNormal() {
        CancelInvoke("TooSlow");
        CancelInvoke("TooFast");
        tracingStatusFlags = TracingStatusFlags.NormalFlagEnabled;
    }

    /// <summary>
    /// The fill is the straight-line distance from startPos divided by the phrase width: moving 256
    /// units on a 512-unit slider gives _Width 0.5.
    /// </summary>
    private void SetTraceBarWidth() {
        Vector3 currentNickNackPosition = nickNack.transform.position;
        float distanceTraveled = Vector3.Distance(startPos, currentNickNackPosition);
        float normalizedWidth = distanceTraveled / sliderWidth;
        storyTraceBar.renderer.material.SetFloat("_Width", normalizedWidth);
    }

    /// <summary>
    /// Does nothing until isPlaying is set by a guide pass or a drag, and again after a phrase ends
    /// or a penalty fires.
    /// </summary>
    private void Update() {
        if (!isPlaying || storyTraceBar == null) {
            return;
        }

        SetTraceBarWidth();

        // Compare x-position of original and hidden nick nacks.
        float originalNickNackPosX  = nickNack.transform.position.x;
        float hiddenNickNackPosX	= hiddenNickNack.transform.position.x;

        // With a margin of 20 and the hidden character at x = 100, the child is too fast at x ≥
        // 120 and too slow at x ≤ 80. Outside the tracing pass, both cases fall through to
        // TracingNormal.
        bool isTooFast              = originalNickNackPosX >= hiddenNickNackPosX + SAS_Constants.Tracing_Relaxation_Margin;
        bool isTooSlow              = (originalNickNackPosX + SAS_Constants.Tracing_Relaxation_Margin) <= hiddenNickNackPosX;

        if (isTooFast && traceType == TraceType.TracingPhrase) {
            TracingTooFast();
        } else if (isTooSlow && traceType == TraceType.TracingPhrase) {
            TracingTooSlow();
        } else {
            TracingNormal();
        }

    }

    // Media Player events
    private void MP_OnPlayBegin() {
        //Called when media player starts play
    }

    private void MP_OnPause() {
        // Called when media player pauses
    }

    /// <summary>
    /// When the introduction ends, the audio and video pause, the voice-over plays 1 s later and
    /// the video resumes at 3 s.
    /// </summary>
    private void MP_OnIntroductionEnd() {
        agAudioController.Pause();
        mediaPlayer.PauseClip();
        Invoke("PlayVoiceOver_HeyLetSingASong", 1f);
        Invoke("ResumeVideo", 3f);
    }

    private void PlayVoiceOver_HeyLetSingASong() {
        SAS_SoundManager.getSoundManager().PlaySound(SAS_Constants.HeyLetSingASong_VoiceOVer);
    }

    private void ResumeVideo() {
        mediaPlayer.playClip();
    }

    private void PauseAudio() {
        agAudioController.Pause();
    }

    /// <summary>
    /// Transitions run in this order: introduction, then first-phrase guide, then first-phrase
    /// tracing, then second-phrase guide, then second-phrase tracing, then back to the first-phrase
    /// guide. Each end advances one step and calls PlayStory.
    /// </summary>
    private void MP_OnPlayEnd(string callBackFrom) {
        StopNickNacksMovement();
        isPlaying = false;

        // The && stops ShouldLoadData from being called, and tracingCount from changing, on any
        // callback other than the tracing one.
        if (callBackFrom.Equals("callBackFromTracingPhrase") && ShouldLoadData()) {
            LoadLevelData();
        }

        PauseAudio();

        if (phraseType == PhraseType.Inroduction) {
            phraseType = PhraseType.Story;
        } else if (traceType == TraceType.GuidePhrase) {
            traceType = TraceType.TracingPhrase;
        } else {
            if (playingPhrase == CurrentPhrase.FirstPhrase) {
                playingPhrase = CurrentPhrase.SecondPhrase;
            } else {
                playingPhrase = CurrentPhrase.FirstPhrase;
            }
            traceType = TraceType.GuidePhrase;
        }

        PlayStory();

    }

    private void showNickNack_Star() {
        Utils.Show(storyTraceBar);
        Utils.Show(storyTraceBall);
        Utils.Show(hiddenNickNack);
        Utils.Show(storyTraceHalfBall);
        Utils.Show(nickNack);
        Utils.Show(endStar);
    }

    private void hideNickNack_Star() {
        Utils.Hide(endStar);
        ResetStarScaleOnPulsateEnd();
        Utils.Hide(nickNack);
        Utils.Hide(storyTraceBar);
        Utils.Hide(storyTraceBall);
        Utils.Hide(storyTraceHalfBall);
        Utils.Hide(hiddenNickNack);
    }

    /// <summary>
    /// GetComponentsInChildren includes the container's own Transform, so a length above 1 means a
    /// bubble system already exists. Nothing is created while the character is moving either.
    /// </summary>
    private void ShowBubbleParticleSystem() {
        Transform[] particleChildren = bubblesParticleContainer.GetComponentsInChildren<Transform>();
        if (particleChildren.Length > 1 || isPlaying) {
            return;
        }

        particleObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SAS_Constants._BUBBLE_PARTICLE_SYSTEM)) as GameObject;
        bubbleParticles = particleObject.GetComponent<ParticleSystem>();

        if (Utils.IsNotNull(particleObject)) {
            bubbleParticles.transform.parent = bubblesParticleContainer.transform;

            // calculate lifetime of bubbles so that they never dissappear early.
            float distance = endPos.x - startPos.x;
            float time = distance / SAS_Constants.particleBubbleSpeed;
            bubbleParticles.startLifetime = time;

            // place bubbles corresponding to nick nack
            Vector3 position = new Vector3(startPos.x, startPos.y, startPos.z + 5.0f);
            bubbleParticles.transform.position = position;

            bubbleParticles.Play();

            SAS_SoundManager.getSoundManager().PlayBubbleTrainEffect();
            SAS_SoundManager.getSoundManager().StopIdleVO();
            SAS_SoundManager.getSoundManager().PlayIdleVoiceOvers();
        }

    }

    /// <summary>
    /// Destroying every child empties the container, which lets ShowBubbleParticleSystem create a
    /// fresh system next time.
    /// </summary>
    private void StopBubbleParticles() {
        SAS_SoundManager.getSoundManager().StopBubbleTrainEffect();
        foreach (Transform children in bubblesParticleContainer.transform) {
            Destroy(children.gameObject);
        }
    }

    /// <summary>
    /// Tapping the character or the bar removes the bubbles and pauses the character's tween for
    /// 0.7 s. Cancelling first means repeated taps restart the delay rather than stacking resumes.
    /// </summary>
    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) {
        GameObject objectSelected = Utils.PickObject(fingerPos);

        if (objectSelected != null && objectSelected.name.Equals("NickNack")) {

            SAS_SoundManager.getSoundManager().PlaySoundEffect("Oobloo_tap_08");
            StopBubbleParticles();
            SAS_SoundManager.getSoundManager().StopIdleVO();

            CancelInvoke("ResumeNicknackPulsation");
            Utils.PauseiTween(nickNack);
            Invoke("ResumeNicknackPulsation", 0.7f);

        } else if (objectSelected != null && objectSelected.name.Equals("StoryTraceBar")) {

            StopBubbleParticles();

            CancelInvoke("ResumeNicknackPulsation");
            Utils.PauseiTween(nickNack);
            Invoke("ResumeNicknackPulsation", 0.7f);
        }
    }

    /// <summary>
    /// A drag starts only on NickNack, in a tracing pass, when no other finger already owns it. It
    /// starts the muted video, starts the audio unless it is already playing, stops the pulsing and
    /// sends the hidden character toward endPos as the pace reference.
    /// </summary>
    private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
        selection = Utils.PickObject(fingerPos);

        bool isDragNotStarted = Utils.IsNotNull(selection) &&
            selection.name.Equals("NickNack") &&
                traceType == TraceType.TracingPhrase &&
                draggedFingerIndex == -1;
        if (isDragNotStarted) {
            mediaPlayer.SetVolume = 0.0f;
            mediaPlayer.playClip();

            if (!agAudioController.isPlayingAudio) {
                agAudioController.Play();
            }
            SAS_SoundManager.getSoundManager().StopIdleVO();


            Utils.Stop(nickNack);
            StopBubbleParticles();

            draggedFingerIndex = fingerIndex;
            screenTouches = ScreenTouchStatus.Enabled;
            mediaPlayer.mediaPlayerStat = SAS_MediaPlayer.MediaPlayerStatus.PlayingTracingPhrase;
            MoveHiddenNickNack();
            isPlaying = true;
        }
    }

    /// <summary>
    /// Only the finger that began the drag moves the character, and only along x.
    /// </summary>
    private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {

        if (draggedFingerIndex == fingerIndex &&
            selection != null &&
            selection.name.Equals("NickNack") &&
            traceType == TraceType.TracingPhrase &&
            screenTouches == ScreenTouchStatus.Enabled) {

            Vector3 moveToPos = Utils.GetWorldPos(fingerPos);


            // Validation for bounds.
            bool inValidForward     = moveToPos.x - 10.0f >= startPos.x;
            bool inValidBackward    = moveToPos.x <= endPos.x;

            if (inValidForward && inValidBackward) {

                Vector3 pos = selection.transform.position;
                pos.x = moveToPos.x;
                selection.transform.position = pos;
            }

        }

    }

    /// <summary>
    /// Releasing the drag lets a new finger begin the next drag. Ends from other fingers are
    /// ignored.
    /// </summary>
    private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) {
        if (draggedFingerIndex == fingerIndex) {
            draggedFingerIndex = -1;
        }
    }

    /// <summary>
    /// Every miss cancels both timers, pauses the audio, plays the given voice-over and stops the
    /// hidden character.
    /// </summary>
    private void ResetOnWrongTracing(string soundClip) {

        CancelInvoke("TooSlow");
        CancelInvoke("TooFast");

        PauseAudio();
        SAS_SoundManager.getSoundManager().playOneShotEffect(soundClip);
        StopNickNacksMovement();

        consecutiveWrongAttempts++;
        // The fifth consecutive miss returns the phrase to its guide pass. Past the loop limit,
        // the game saves the result and moves on after 1.5 s. Otherwise it counts a question and
        // replays the phrase after 1 s.
        if (consecutiveWrongAttempts >= 5) {
            traceType = TraceType.GuidePhrase;
            consecutiveWrongAttempts = 0;

            if (questionPlayed > LoopFrequency) {
                Invoke("PauseClip", 0.15f);
                mDataManager.SaveCurrentLevelResult();
                Invoke("LoadNextGame", 1.5f);
                return;
            } else {
                questionPlayed++;
                Invoke("PlayStory", 1.0f);
            }

        } else {

            // Below five misses, the attempt restarts in place: both characters go back to start,
            // the bar empties and touches stay off. Pulsing resumes after 1 s.
            mediaPlayer.previousMediaPlayerStat = mediaPlayer.mediaPlayerStat;
            mediaPlayer.mediaPlayerStat         = SAS_MediaPlayer.MediaPlayerStatus.ResetFlag;
            mediaPlayer.isPauseStoryForWrongVOCallSent = true;

            // Reposition nck nacks
            Utils.SetPosition(hiddenNickNack, startPos);
            Utils.SetPosition(nickNack, new Vector3(startPos.x, startPos.y, startPos.z - 2.0f));

            // Set sliderwidth
            storyTraceBar.renderer.material.SetFloat("_Width", 0);

            screenTouches = ScreenTouchStatus.Disabled;
            Invoke("StartPulsate", 1.0f);
        }
    }

    private void PauseClip() {
        mediaPlayer.RaiseOnPause();
    }

    /// <summary>
    /// Clears any bubbles and returns the character to its start before pulsing. In the guide pass
    /// of the second phrase, only the star pulses. In tracing passes, bubbles appear after 0.35 s.
    /// </summary>
    private void StartPulsate() {
        StopBubbleParticles();
        ResetNicknackScaleOnPulsateEnd();

        if (playingPhrase == CurrentPhrase.FirstPhrase) {

            Utils.Hide(endStar);
            Utils.Stop(endStar);
            ResetStarScaleOnPulsateEnd();
            Utils.Show(storyTraceBall);
            Utils.Hide(storyTraceHalfBall);

            if (traceType == TraceType.GuidePhrase) {

                Utils.Pulsate(nickNack, 1.2f, 0.5f);

            } else {
                if (traceType == TraceType.TracingPhrase) {
                    Invoke("ShowBubbleParticleSystem", 0.35f);
                    Utils.Pulsate(nickNack, 1.2f, 0.5f);
                }
            }

        } else if (playingPhrase == CurrentPhrase.SecondPhrase) {
            Utils.Show(endStar);
            Utils.Pulsate(endStar, 1.12f, 0.35f);
            Utils.Hide(storyTraceBall);
            Utils.Show(storyTraceHalfBall);

            if (traceType == TraceType.GuidePhrase) {

            } else {
                if (traceType == TraceType.TracingPhrase) {
                    Invoke("ShowBubbleParticleSystem", 0.35f);
                    Utils.Pulsate(nickNack, 1.2f, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// The scale is reset to 1 first, so a tween paused mid-pulse resumes from normal size.
    /// </summary>
    private void ResumeNicknackPulsation() {
        Utils.SetLocalScale(nickNack, new Vector3(1.0f, 1.0f, 1.0f));
        Utils.ResumeiTween(nickNack);
        ShowBubbleParticleSystem();
    }

    /// <summary>
    /// Clearing isPlaying stops Update from scheduling more feedback while the reset runs.
    /// </summary>
    private void TooFast() {
        isPlaying = false;
        ResetOnWrongTracing(SAS_Constants.ThatWasTooFast_VoiceOver);
    }

    private void TooSlow() {
        isPlaying = false;
        ResetOnWrongTracing(SAS_Constants.TooSlow_VoiceOver);
    }

    private void StopNickNacksMovement() {
        Utils.Stop(hiddenNickNack);
        ResetNicknackScaleOnPulsateEnd();
    }

    /// <summary>
    /// Stops the character's tween, restores its scale and puts it back at the current phrase
    /// start, z - 2.
    /// </summary>
    private void ResetNicknackScaleOnPulsateEnd() {
        Utils.Stop(nickNack);
        Utils.SetLocalScale(nickNack, new Vector3(1.00f, 1.0f, 1.0f));
        Utils.SetPosition(nickNack, new Vector3(startPos.x, startPos.y, startPos.z - 2.0f));

    }

    /// <summary>
    /// Also moves the character back to the phrase start, on top of resetting the star's scale.
    /// </summary>
    private void ResetStarScaleOnPulsateEnd() {
        Utils.SetLocalScale(endStar, new Vector3(1.00f, 1.0f, 1.0f));
        Utils.SetPosition(nickNack, new Vector3(startPos.x, startPos.y, startPos.z - 2.0f));
    }

    #endregion

    #region Touch Controls

    private void LoadNextGame() {
        AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_ReadingFromLeftToRight);
    }

    private void RegisterFingerGestureEvents() {
        FingerGestures.OnFingerTap += this.FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin += this.FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += this.FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += this.FingerGestures_OnFingerDragEnd;
    }

    /// <summary>
    /// The gesture handlers are attached while the controller is enabled, and the screen is set to
    /// landscape.
    /// </summary>
    void OnEnable() {
        RegisterFingerGestureEvents();
        Utils.SetOrientation_Landscape();
    }

    // Dispose of the finger gestures handlers
    private void UnRegisterFingerGestureEvents() {
        FingerGestures.OnFingerTap -= this.FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin -= this.FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= this.FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= this.FingerGestures_OnFingerDragEnd;
    }

    void OnDisable() {
        UnRegisterFingerGestureEvents();
    }

    #endregion
}
