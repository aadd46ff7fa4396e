/*
 * Runs a storybook scene: an intro video first, then the book's video phrase by phrase, driven by
 * dragging a knick-knack from a start point toward an end star, plus a play/stop button for auto
 * mode. Start loads the selected book from the SB_DataManager singleton, applies its textures and
 * offsets, and sets up the media player and voice-over. It then loads the intro video and
 * subscribes to media events. Those events move the scene along: OnPlayEnd calls LoadPhraseData,
 * which advances the data manager one page, programs the frame range, and either auto-plays an
 * intro page or lays out the drag controls. FingerGestures callbacks are wired in OnEnable, media
 * callbacks in Start, and both are removed in OnDisable.
 */
using System;
using UnityEngine;

public class SB_GameController : MonoBehaviour {

    public GameObject nickNack;
    public GameObject endStar;
    GameObject selection;
    public GameObject playStopButton;
    public GameObject storyTraceBall;
    public GameObject storyTraceBar;
    public GameObject background;
    GameObject selectedObject;
    
    /// <summary>
    /// World-space start and end of the drag track for the current page, computed in
    /// InitPositions_UIButtons.
    /// </summary>
    private Vector3 oblooPosition = Vector3.zero;
    private Vector3 starPosition = Vector3.zero;

    private SB_DataManager dataManager;
    private AGMediaPlayer mediaPlayer;
    public AGAudioController agAudioPlayer;

    /// <summary>
    /// World-x length of the track; Update divides the knick-knack's travel by it.
    /// </summary>
    private float sliderWidth = 0f;
    private float sliderHeight = 33f;
    private bool isPlaying;
    /// <summary>
    /// True until the first LoadPhraseData swaps the intro video for the book video.
    /// </summary>
    private bool isIntroStoryBook = true;
    private bool isTouchEnabled;
    /// <summary>
    /// These two flags are always flipped together, so taps on the button alternate between play
    /// and pause.
    /// </summary>
    private bool onPressPlayButton = true;
    private bool onPressPauseButton = false;

    private Texture2D playButtonTextrue;
    private Texture2D pauseButtonTexture;

    /// <summary>
    /// Counts story pages shown; it is only ever incremented.
    /// </summary>
    private int screenPlayCount;
    private int offsetFrames;
    private int xPositionOffset;
    private int yPositionOffset;

    /// <summary>
    /// -1 means no finger owns the drag; it is set on drag begin and reset on pause, play end,
    /// trace end and reset.
    /// </summary>
    private int draggedFingerIndex = -1;

    int defualtSleepTimeOut = 0;

    private void Awake() {
        // Keeps the screen awake for the whole scene; OnDisable restores the system setting.
        SetScreenTimeToNeverSleep();
    }
    
    // Use this for initialization
    void Start () {
        // InitStoryBookData must come before the sprite and offset steps, which read the selected
        // book. InitMediaPlayer must precede LoadIntroVideo and RegisterMediaPlayerEvents, which
        // dereference mediaPlayer.
        DisableAutoPlayButton();
        HideUIButtons();
        InitStoryBookData();
        SetSpritesForUIElements();
        SetOffsetsForCurrentBook();

        InitMediaPlayer();
        LoadIntroVideo();
        RegisterMediaPlayerEvents();
    }

    private void InitStoryBookData() {
        TextAsset storyBookData = Resources.Load(AGAllMediaPlayerUtils.PROGRESSION) as TextAsset;
        dataManager = SB_DataManager.GetInstance;
        dataManager.ParsePlist(storyBookData);
        dataManager.ReadDataForSelectedStoryBook(AGGameState.currentBookIndex);
        // -1 makes the first fetchLevelData land on page index 0.
        dataManager.setCurrentLevel(-1);
    }

    private void SetSpritesForUIElements() {
        Utils.SetTexture(nickNack, dataManager.GetKnickKnackTexture());
        Utils.SetTexture(background, dataManager.GetSidePatchTexture());

        playButtonTextrue = Resources.Load(SB_Constants._SPRITES + "Story_Play-hd") as Texture2D;
        pauseButtonTexture = Resources.Load(SB_Constants._SPRITES + "Story_Stop-hd") as Texture2D;
    }

    private void SetOffsetsForCurrentBook() {
        offsetFrames = dataManager.GetStartOffsetFrames();
        xPositionOffset = dataManager.GetOblooOffsetX();
        yPositionOffset = dataManager.GetOblooOffsetY();
    }

    private void InitMediaPlayer() {
        mediaPlayer = Camera.main.GetComponent<AGMediaPlayer>();
        mediaPlayer.InitMediaPlayer(AGAllMediaPlayerUtils.VIDEO_WIDTH, AGAllMediaPlayerUtils.VIDEO_HEIGHT);

        agAudioPlayer = AGAudioController.GetInstance;
        agAudioPlayer.InitDataManagerInstance();
        // The voice-over name is derived from the video file name, e.g. "story.mp4" becomes
        // "story_voiceover".
        string audioFileName = DownloadUtility.getVideoFileNameForBook(AGGameState.currentBookIndex);
        audioFileName = audioFileName.Replace(".mp4", string.Empty);
        agAudioPlayer.LoadAudioFile(audioFileName + "_voiceover");
    }

    private void LoadIntroVideo() {
        string introVideoPath = "file://" + Application.persistentDataPath + "/intro_storybooks.mp4";
        mediaPlayer.LoadVideoByName(introVideoPath);
        mediaPlayer.SetFramesForSeekToPosition(0, 0, 122);
        mediaPlayer.isToIgnoreUpdate = false;
    }

    /// <summary>
    /// Runs once per page, from MP_OnPlayEnd and PauseStoryFromAutoLoop. The data fetch must
    /// precede the flag, frame and UI steps, because they all read the newly selected page.
    /// </summary>
    private void LoadPhraseData() {
        if (Utils.IsNull (mediaPlayer)) {
            return;
        }

        LoadStoryBookAfterIntroVideo();
        PopulateStoryData();
        SetIntroAndStoryFramesFlags();
        SetFramesToPlayForCurrentStory();
        SetNickNackStarTraceBallTraceBallColorAndPositions();
    }

    private void LoadStoryBookAfterIntroVideo() {
        // Only the first call does this: it replaces the intro video with the book video and mutes
        // it.
        if (isIntroStoryBook) {
            isIntroStoryBook = false;

            string storyBookVideo = DownloadUtility.getVideoFileNameForBook(AGGameState.currentBookIndex);
            mediaPlayer.SetVolume = 0.0f;
            mediaPlayer.LoadVideoByName("file://" + Application.persistentDataPath + "/" + storyBookVideo);
        }
    }

    private void PopulateStoryData() {
            dataManager.fetchLevelData();
    }

    private void PlayBackgroundMusic() {
        if (dataManager.GetShouldPlayBGMusic()) {
            AddAudio(dataManager.GetBackgroundMusicClip(), true, true, dataManager.GetBackgroundMusicVolume());
        }
    }

    private void SetIntroAndStoryFramesFlags() {
        // Intro pages start background music and the voice-over with the drag controls hidden.
        // Every call to PlayBackgroundMusic adds a new AudioSource through AddAudio.
        if (dataManager.GetIsIntroPage()) {
            PlayBackgroundMusic();
            HideUIButtons();
            mediaPlayer.areStoryFrames = false;
            mediaPlayer.areIntroFrames = true;

            //To play background voice in auto mode
            PlayAudio();
        } else {
            mediaPlayer.areStoryFrames = true;
            mediaPlayer.areIntroFrames = false;
        }
    }
    
    private void SetFramesToPlayForCurrentStory() {
        int startFrame = dataManager.StartFrame;
        int endFrame = dataManager.EndFrame;
        int lastFrame = dataManager.LastFrame;

        // Example: StartFrame 100 with a book start offset of 5 seeks to 105; the third argument
        // is LastFrame minus 3.
        mediaPlayer.SetFramesForSeekToPosition(startFrame + offsetFrames, endFrame, lastFrame - 3);
    }
    
    private void SetNickNackStarTraceBallTraceBallColorAndPositions() {
        // Intro pages play on their own with the controls hidden. Story pages show and lay out the
        // controls and clear isPlaying, so Update leaves the bar alone until a drag begins.
        if(dataManager.GetIsIntroPage()) {
            HideUIButtons();
            DisableAutoPlayButton();
            mediaPlayer.playClip();
        } else {
            ShowUIButtons();
            EnableAutoPlayButton();
            screenPlayCount++;
            SetColor_UIButtons();
            InitPositions_UIButtons();
            SetPositions_UIButtons();
            SetScales_UIElements();
            SetPlayingFlag_False();
        }
    }

    private void InitPositions_UIButtons() {
        Vector2 oPosition = new Vector2(dataManager.OblooPositionX, dataManager.OblooPositionY);
        Vector2 sPosition = new Vector2(dataManager.StarPositionX, dataManager.StarPositionY);
        
        oblooPosition = getUnityPositionForNickNack(oPosition);
        starPosition = getUnityPositionForEndStar(sPosition);
    }
    
    private void SetColor_UIButtons() {
        Color uiColor = dataManager.UIElementColor;

        storyTraceBall.renderer.material.SetColor("_Color",uiColor);
        storyTraceBar.renderer.material.SetColor("_Color",uiColor);
    }

    private void SetPositions_UIButtons() {

        // The knick-knack is raised by the book's y offset; the ball sits on the track start.
        Utils.SetPosition(nickNack, new Vector3(oblooPosition.x, (oblooPosition.y + yPositionOffset),oblooPosition.z));
        Utils.SetPosition(storyTraceBall, new Vector3(oblooPosition.x, oblooPosition.y, -17f));
    }

    private void SetScales_UIElements() {
        // Example: start x -300 and star x 200 give a width of 500, with the bar centred at -300 +
        // 250 = -50. _Width 0 starts the bar empty.
        sliderWidth = starPosition.x - oblooPosition.x;
        Utils.SetLocalScale(nickNack, dataManager.GetOblooScale());
        Utils.SetLocalScale(storyTraceBar,new Vector3(sliderWidth, sliderHeight, 1));
        storyTraceBar.renderer.material.SetFloat("_Width", 0.0f);
        Utils.SetLocalPosition(storyTraceBar, new Vector3(oblooPosition.x + sliderWidth/2, oblooPosition.y, -15f));
    }

    private void Update() {
        // Runs only while a drag is playing.
        if (!isPlaying || Utils.IsNull(storyTraceBar)) {
            return;
        }

        Vector3 currentPosition = nickNack.transform.position;
        // Fill fraction is the knick-knack's distance from the track start over the track width:
        // 125 of 500 sets _Width to 0.25. Vector3.Distance measures all axes, so the knick-knack's
        // y offset also counts.
        float width = Vector3.Distance(oblooPosition, currentPosition);
        float widthRatio = width / sliderWidth;
        storyTraceBar.renderer.material.SetFloat("_Width", widthRatio);
    }
    
    private void MP_OnPlayBegin() {
        Debug.Log("=================== MP_OnPlayBegin ===================");
    }

    /// <summary>
    /// A pause frees the finger, re-enables dragging and shows the controls again.
    /// </summary>
    private void MP_OnPause() {
        Debug.Log("=================== MP_OnPause ===================");
        draggedFingerIndex = -1;
        EnableTouches();
        isPlaying = false;
        ShowUIButtons();
    }

    private void MP_OnPauseAutoMode() {
        Debug.Log("=================== MP_OnPause AutoMode===================");
        PauseStoryFromAutoLoop();
    }

    /// <summary>
    /// The end of a clip moves on to the next page.
    /// </summary>
    private void MP_OnPlayEnd() {
        Debug.Log("=================== MP_OnPlayEnd ===================");
        draggedFingerIndex = -1;
        DisableTouches();
        LoadPhraseData();
    }

    /// <summary>
    /// Stops any tween on the knick-knack and blocks touches until the next page is laid out.
    /// </summary>
    private void MP_OnTraceEnd() {
        Debug.Log("=================== MP_OnTraceEnd ===================");
        draggedFingerIndex = -1;
        DisableTouches();

        iTween.Stop(nickNack);
        HideUIButtons();
    }

    /// <summary>
    /// Example: x 600 with an x offset of 10 gives 600 - 512 + 10 = 98, and y 500 gives 103; the
    /// end star below differs only in z.
    /// </summary>
    private Vector3 getUnityPositionForNickNack(Vector2 positions) {
        float xPosition = positions.x-512 + xPositionOffset;
        float yPosition = positions.y-397;
        Vector3 nickNackPosition = new Vector3(xPosition,yPosition, -27f);
        
        return nickNackPosition;
    }
    
    private Vector3 getUnityPositionForEndStar(Vector2 positions) {
        float xPosition = positions.x-512 + xPositionOffset;
        float yPosition = positions.y-397;
        Vector3 starPosition = new Vector3(xPosition,yPosition, -22f);
        
        return starPosition;
    }

    private void ShowUIButtons() {
        Utils.Enable(nickNack); 
        Utils.Enable(endStar);
        Utils.Enable(storyTraceBall);
        Utils.Enable(storyTraceBar);
    }

    private void HideUIButtons() {
        Utils.Disable(nickNack);
        Utils.Disable(endStar);
        Utils.Disable(storyTraceBall);
        Utils.Disable(storyTraceBar);
    }

    private void scaleStroyTraceBar() {
        // The cast applies to clipChunkDuration before dividing, so integer division truncates:
        // 2500 gives 2 seconds.
        int timeToScale = (int) mediaPlayer.clipChunkDuration / 1000;
        Vector3 _scaleStoryBar = new Vector3(storyTraceBar.transform.localScale.x + sliderWidth, storyTraceBar.transform.localScale.y, storyTraceBar.transform.localScale.z);
        iTween.ScaleTo(storyTraceBar, iTween.Hash("scale", _scaleStoryBar, "time", timeToScale, "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
    }
    
    /// <summary>
    /// Only picked objects whose name contains "PlayStopButton" react. A tap while idle starts auto
    /// mode; a tap during auto mode pauses it.
    /// </summary>
    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) {        
        selectedObject = SB_Constants.PickObject(fingerPos);
        
        if (selectedObject != null) {
            if(selectedObject.name.Contains("PlayStopButton")) { 
                if(onPressPlayButton) {  
                    selectedObject.renderer.material.mainTexture = pauseButtonTexture;
                    PlayStoryAutoMode();
                } else if (onPressPauseButton){
                    PauseStoryFromAutoLoop();
                }
            }
        }
    }

    private void setLastFrameToPauseAutoMode() {
        // Hands the media player the last page's LastFrameNumber, whatever page is current.
        mediaPlayer.SetLastFrame = dataManager.GetLastFrameOfLastPhraseOfSelectedBook();
    }

    private void PlayStoryAutoMode() {
        // Unmutes the video, hides the drag controls and pauses any voice-over before playing.
        mediaPlayer.SetVolume = 1f;
        HideUIButtons();
        PauseAudio();
        setLastFrameToPauseAutoMode();
        AGMediaPlayer.isAutoPlay = true;
        onPressPlayButton = false;
        onPressPauseButton = true;
        mediaPlayer.playClip();
    }

    /// <summary>
    /// When reached from MP_OnPauseAutoMode, this uses whichever object the last tap picked.
    /// setCurrentLevel(0) is followed by LoadPhraseData's increment, so page index 1 is loaded
    /// next.
    /// </summary>
    private void PauseStoryFromAutoLoop() {
        mediaPlayer.SetVolume = 0f;
        Utils.SetTexture(selectedObject, playButtonTextrue);
        onPressPauseButton = false;
        onPressPlayButton = true;
        draggedFingerIndex = -1;
        mediaPlayer.startFromBegining();
        dataManager.setCurrentLevel(0);
        iTween.Stop(nickNack);
        LoadPhraseData();
    }

    private void PlayAudio() {
        agAudioPlayer.Play();
        // Invoke schedules PauseAudio after one phrase's duration, so the voice-over stops on its
        // own.
        Invoke("PauseAudio", agAudioPlayer.PhraseDurationInSeconds);
    }

    private void PauseAudio() {
        agAudioPlayer.Pause();
    }

    /// <summary>
    /// A drag starts only on the object named exactly "NickNack", with touches enabled and no other
    /// finger dragging. It then plays the muted clip and the voice-over and sets isPlaying.
    /// </summary>
    private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
        selection = SB_Constants.PickObject(fingerPos);
        bool proceedWithDrag = (selection != null && selection.name.Equals("NickNack") && isTouchEnabled && draggedFingerIndex == -1);

        if (proceedWithDrag) {
            draggedFingerIndex = fingerIndex;
            mediaPlayer.SetVolume = 0f;
            mediaPlayer.playClip();
            PlayAudio();
            SetPlayingFlag_True();
        }
    }

    private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
        // Only the finger that began the drag may move the knick-knack.
        bool proceedWithDrag = draggedFingerIndex == fingerIndex &&
            (selection != null && selection.name.Equals("NickNack")) &&
                isTouchEnabled;

        if (proceedWithDrag) {
            Vector3 newPosition = GetWorldPos(fingerPos);
            // Only x changes, and only strictly between the track ends; a finger outside that
            // range leaves the knick-knack at its last valid x.
            if (newPosition.x > oblooPosition.x && newPosition.x < starPosition.x) {
                Vector3 _position = selection.transform.position;
                _position.x = newPosition.x;
                selection.transform.position = _position;
            }
        }
    }
    
    private Vector3 GetWorldPos(Vector2 screenPos) {
        // Project a screen position into world space by raycasting from the camera through the given screen position
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // Chooses the distance so the point lands on the z = 0 plane (origin.z + t·dir.z = 0). A
        // ray with zero z direction divides by zero.
        float distanceFromCamera = -ray.origin.z / ray.direction.z;
        
        return ray.GetPoint(distanceFromCamera);
    }
    

    public void AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
        // Each call adds another AudioSource component to this object rather than reusing one.
        AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        newAudio.Play();
    }

    /// <summary>
    /// Returns the knick-knack to the track start, raised by 8 units, and sets the player's reset
    /// flag.
    /// </summary>
    void SetToFirstPageAfter() {
        draggedFingerIndex = -1;
        iTween.Stop(nickNack);
        Utils.SetPosition(nickNack, new Vector3(oblooPosition.x, oblooPosition.y + 8f, -27f));
        mediaPlayer.resetClipFlag = true;
    }

    void OnEnable() {
        // Runs before Start, so touches are enabled before any page is laid out.
        RegisterFingerGestureEvents();
        EnableTouches();
    }

    private void RegisterFingerGestureEvents() {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
    }
    
    void OnDisable() {
        UnregisterFingerGestureEvents();
        // Uses the mediaPlayer assigned in Start.
        UnregisterMediaPlayerEvents();
        SetSystemSleepTimeToDefault();
        DisableTouches();
    }

    private void UnregisterFingerGestureEvents() {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
    }

    private void RegisterMediaPlayerEvents() {
        mediaPlayer.OnPlayBegin += MP_OnPlayBegin;
        mediaPlayer.OnPause += MP_OnPause;
        mediaPlayer.OnPauseAutoMode += MP_OnPauseAutoMode;
        mediaPlayer.OnPlayEnd += MP_OnPlayEnd;
        mediaPlayer.OnTraceEnd += MP_OnTraceEnd;
    }
    
    private void UnregisterMediaPlayerEvents() {
        mediaPlayer.OnPlayBegin -= MP_OnPlayBegin;
        mediaPlayer.OnPause -= MP_OnPause;
        mediaPlayer.OnPauseAutoMode -= MP_OnPauseAutoMode;
        mediaPlayer.OnPlayEnd -= MP_OnPlayEnd;
        mediaPlayer.OnTraceEnd -= MP_OnTraceEnd;
    }

    private static void SetScreenTimeToNeverSleep() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void SetSystemSleepTimeToDefault() {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }
    
    private void DisableAutoPlayButton() {
        Utils.Disable(playStopButton);
    }    
    
    private void EnableAutoPlayButton() {
        Utils.Enable(playStopButton);
    }

    private void DisableTouches() {
        // Both drag handlers check this flag.
        isTouchEnabled = false;
    }
    
    private void EnableTouches() {
        isTouchEnabled = true;
    }

    private void SetPlayingFlag_True() {
        isPlaying = true;
    }   
    
    private void SetPlayingFlag_False() {
        isPlaying = false;
    }
}
