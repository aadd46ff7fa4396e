/*
 * Runs a letter-tracing round in which each letter's parts are first introduced by tapping
 * pinkObloo and then traced by dragging nickNack along a list of path points, painting strokes
 * into a texture addressed as 512 by 512 pixels. Start hooks the gesture handlers, prepares state
 * and slides the curtain and frill, and that chain ends by parsing the plist into gameData and
 * calling LoadQuestionData. LoadQuestionData builds one question's part sprites and loads part 0
 * through LoadSubPartTracingPointLines, which refills tracingPoints and enables touches; the tap
 * handler advances the introduction phase, and the drag handlers test each position with
 * isPositionValid. correctAnimation then moves on to the next part, the next letter or the next
 * question, and reports scores through dataManager. State is shared through fields such as
 * currentAlphabet, tracingPoints, lastIndexMatched and isPinkOblooTouchedEachLine, and much of the
 * sequencing runs through Invoke timers and tween completion callbacks.
 */
using System;
using UnityEngine;
using System.Collections;

public class TLCGameController : MonoBehaviour
{
    /// <summary>
    /// Gate for every gesture handler: touches are ignored while Disabled, and the only place that
    /// sets Enabled is the end of LoadSubPartTracingPointLines, so input waits until a part's
    /// points are ready.
    /// </summary>
    ScreenToucheStatus screenTouches = ScreenToucheStatus.Disabled;

    /// <summary>
    /// emptyCanvas is the live texture that Brush and BrushPoint paint into. emptyCanvasBackup
    /// holds a snapshot taken after each finished part or letter, and in the tracing phase
    /// LoadSubPartTracingPointLines copies that snapshot back, so a failed stroke is wiped while
    /// earlier parts stay drawn.
    /// </summary>
    Texture2D emptyCanvas;
    Texture2D emptyCanvasBackup;
    
    public GameObject tracedAlphabet;
    public GameObject nickNack;
    public GameObject pinkObloo;
    public GameObject[] Lights;
    public GameObject star;
    public GameObject curtain;
    public GameObject olleyModel;
    public GameObject upperFrill;
    public GameObject bubblesLayer;
    public GameObject rewardImageShadow;
    public GameObject alphabetLetterStandsFor;
    GameObject tracingObjectContainer;
    public GameObject tapParticleSystem;
    public GameObject magicParticleSystem;
    public GameObject rewardImageShownAfterAbraCaDabra;
    GameObject ollyStand;

    TLC_RewardImage tracingLowerCaseRewardImage;
    TLCDataManager dataManager;
    

    /// <summary>
    /// Parsed progression plist. Its "Alphabets" list holds one Hashtable per character with
    /// SubParts, Position and RewardImage entries, and currentAlphabet is a shallow Clone of the
    /// entry in use.
    /// </summary>
    Hashtable gameData;
    Hashtable currentAlphabet;
    /// <summary>
    /// World positions of the part being traced, rebuilt by LoadSubPartTracingPointLines. Index 0
    /// is where nickNack or pinkObloo is placed, and the last index is where star is placed.
    /// </summary>
    ArrayList tracingPoints;
    /// <summary>
    /// Letters of the current question in tracing order, indexed by currentIndexToTrace.
    /// </summary>
    ArrayList lettersOnScreen;
    ArrayList bubbleTrain;

    /// <summary>
    /// dragTextPosition is the canvas pixel of the previous drag sample, so each move paints a
    /// segment from it to the new sample.
    /// </summary>
    Vector2 dragStart, dragEnd, preDrag, dragTextPosition;
    /// <summary>
    /// lastPosition equal to Vector3.zero means there is no progress yet on the current part;
    /// otherwise a new drag resumes from it. startPosition is the star's position, which
    /// isPositionValid checks against.
    /// </summary>
    Vector3 nickNackStartPosition, startPosition, lastPosition = Vector3.zero;
    /// <summary>
    /// Ending rectangle of the current part. It is read from the plist and shifted by the same
    /// offsets as the points, and isPositionValid accepts a finish inside it.
    /// </summary>
    Rect endingRect;
    Rect emptyImageRect;

    string letterReported, GeometryType;
    string remainingWord, rewardImage;

    string currentAlphabetName = "A";

    BrushToolTracingLowerCase brush;

    CWOlley olley;
    /// <summary>
    /// Sample count assigned to DrawingLowerCase before each paint call.
    /// </summary>
    SamplesTracingLowerCase AntiAlias = SamplesTracingLowerCase.Samples4;

    /// <summary>
    /// dragFingerIndex of -1 means no drag is being tracked.
    /// </summary>
    int dragFingerIndex = -1;
    /// <summary>
    /// Furthest tracingPoints index reached on the current part; -1 means none.
    /// </summary>
    int lastIndexMatched = -1;
    /// <summary>
    /// alphabetBodyPartIndex is the current part within currentAlphabet's SubParts. attempts counts
    /// the drags started this question and is reported together with the question's miss total.
    /// </summary>
    int alphabetBodyPartIndex = 0, attempts = 0, middlePointIndex = 0;
    /// <summary>
    /// alphabetBodyParts holds the first letter's part count and offsets the container children of
    /// the next letter. currentIndexToTrace selects the letter in lettersOnScreen, and
    /// lightOnOFFCounter chooses the light sound variant.
    /// </summary>
    int totalAlphabetParts = 0, questionsPlayed = 0, screensPlayed = 0, alphabetBodyParts = 0, currentIndexToTrace = 0, lightOnOFFCounter = 0, consecutiveWrongAttempts, totalWrongAttemptsForCurrentScreen;
    /// <summary>
    /// False during the introduction phase, where each part is shown by tapping pinkObloo. It
    /// becomes true once every part has been tapped, which allows nickNack dragging, and it is
    /// cleared for each new letter and question.
    /// </summary>
    bool isPinkOblooTouchedEachLine = false;

    float olleyIdleFrameCount = 0.0f;
    /// <summary>
    /// Static, so it survives Application.LoadLevel. It carries the questions played before each
    /// scene reload into the check against the teacher-set frequency in LoadQuestionData.
    /// </summary>
    static int questionsBeforeReload = 0;

    /// <summary>
    /// Hooks the static FingerGestures events. OnDisable removes the same four handlers, so a
    /// reloaded scene's instance does not leave stale handlers behind.
    /// </summary>
    void RegisterFingerGestures()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
    }

    /// <summary>
    /// Creates the per-scene helpers and textures and puts every marker in its hidden starting
    /// state. It must run before any question loads, because LoadQuestionData and the gesture
    /// handlers read olley, dataManager and the canvases.
    /// </summary>
    void Init()
    {
        brush = new BrushToolTracingLowerCase();
        
        isPinkOblooTouchedEachLine = false;
        tracingLowerCaseRewardImage = rewardImageShownAfterAbraCaDabra.GetComponent<TLC_RewardImage>();
        Utils.Disable(rewardImageShownAfterAbraCaDabra);
        nickNackStartPosition = new Vector3(0, 0, -200);
        startPosition = new Vector3(0, 0, -190);
        emptyImageRect = new Rect(0, 0, 512f, 512f); //Here texture size is 512x512
        screenTouches = ScreenToucheStatus.Disabled;
        dataManager = new TLCDataManager();

        // Both canvases are Instantiate copies, so painting does not alter the loaded asset; the
        // backup starts as a blank copy.
        emptyCanvas = (Texture2D)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._EmptyCanvas));
        emptyCanvasBackup = (Texture2D)Instantiate(emptyCanvas);
        olley = olleyModel.GetComponent<CWOlley>();

        ollyStand = GameObject.Find("standForOlly");

        // When an object named standForOlly exists, Olley and the stand shift along x by
        // OFFSET_HANDLE_TRACING_SLICE_ISSUE. The part sprites and the tracing points get the same
        // shift later, which keeps them aligned.
        if (ollyStand != null)
        {
            Vector3 olleyLocalPos = Utils.GetPosition(olleyModel);
            olleyLocalPos.x = olleyLocalPos.x + TLCConstants.OFFSET_HANDLE_TRACING_SLICE_ISSUE;
            Utils.SetPosition(olleyModel, olleyLocalPos);

            Vector3 ollyStandLocalPos = Utils.GetPosition(ollyStand);
            ollyStandLocalPos.x = ollyStandLocalPos.x + TLCConstants.OFFSET_HANDLE_TRACING_SLICE_ISSUE;
            Utils.SetPosition(ollyStand, ollyStandLocalPos);
        }

        TLCSoundManager.getSoundManager().initializeAudioSources();

        currentIndexToTrace = 0;
        alphabetBodyParts = 0;

        Utils.Disable(nickNack);
        Utils.Disable(star);
        Utils.Hide(alphabetLetterStandsFor);
        Utils.SetLocalScale(tracedAlphabet, new Vector3(1024f, 1024f, 1f));
    }

    /// <summary>
    /// Order matters here. Handlers are hooked first, Init prepares state while touches are still
    /// Disabled, and the curtain slide starts the chain that ends in LoadQuestionData.
    /// </summary>
    void Start()
    {
        RegisterFingerGestures();
        Init();
        SliderCurtainUpward();
    }

    /// <summary>
    /// Times how long Olley stays idle, but only in scenes that have the stand. Any other animation
    /// state resets the timer to zero.
    /// </summary>
    void Update()
    {
        if (ollyStand != null && olley.animationState == CWOlleyStates.CWOlleyIdle)
        {
            olleyIdleFrameCount += Time.deltaTime;
            playIdleAnimation();
        }
        else
        {
            olleyIdleFrameCount = 0.0f;
        }
    }

    /// <summary>
    /// Does nothing until Olley has been idle for more than 5 seconds, then requests a random
    /// animation. Random.Range(0, 3) on ints yields 0, 1 or 2, so hat spin, bow and blink are
    /// equally likely.
    /// </summary>
    void playIdleAnimation()
    {
        if (olleyIdleFrameCount <= 5.0f)
        {
            return;
        }

        int randomIdleAnimation = UnityEngine.Random.Range(0, 3);

        if (randomIdleAnimation == 0)
        {
            olley.playhatAnimation();
            TLCSoundManager.getSoundManager().effectHatSpin();
        }
        else if (randomIdleAnimation == 1)
        {
            olley.playBowAnimation();
            TLCSoundManager.getSoundManager().effectBowAdjust();
        }
        else if (randomIdleAnimation == 2)
        {
            olley.playBlinkAnimation();
        }
        else
        {
            olley.playBlinkAnimation();
        }
    }

    /// <summary>
    /// Tap dispatch. A tap is ignored while touches are off, when nothing was picked, or while a
    /// drag is tracked. A tap on pinkObloo advances the introduction, a tap on Olley's model plays
    /// a bow or a hat spin, and a tap on nickNack either completes a single-point part or only
    /// plays a sound.
    /// </summary>
    void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        GameObject selectedGameObject = Utils.PickObject(fingerPos);
        
		bool bInvalid = (screenTouches == ScreenToucheStatus.Disabled || Utils.IsNull(selectedGameObject) || dragFingerIndex != -1);
        
        if (bInvalid)
        {
            return;
        }

        bool oblooSelected = false;

		bool oblooSelection = Utils.IsSelectionValid(selectedGameObject, "PinkObloo");
        
		// oblooSelected ends up true only for an Olley piece whose parent passes the Olly check
		// and is olleyModel itself.
		if (Utils.IsSelectionValid(selectedGameObject, "Olley"))
        {
            GameObject parentGO = selectedGameObject.transform.parent.gameObject;
            
			oblooSelected = Utils.IsSelectionValid(parentGO, "Olly") && parentGO == olleyModel;
        }

        if (oblooSelection)
        {
            playOblooTapResponse(fingerPos);
        }
        else if (oblooSelected)
        {
            // Random.Range(0, 2) gives 0 or 1, so bow and hat spin are equally likely.
            int randomIdleAnimation = UnityEngine.Random.Range(0, 2);

            if (randomIdleAnimation == 0)
            {
                olley.playBowAnimation();
                TLCSoundManager.getSoundManager().effectBowAdjust();
            }
            else
            {
                olley.playhatAnimation();
                TLCSoundManager.getSoundManager().effectHatSpin();
            }
        }
        else if (selectedGameObject == nickNack && tracingPoints.Count == 1)
        {
            SinglePointAlphabetBodyPartTraced(fingerPos);
        }
        else if (selectedGameObject == nickNack)
        {
            PlayNickNackTapResponse();
        }
    }

    //play pink obloo and then display shape
    void playOblooTapResponse(Vector2 fingerPos)
    {
        Vector3 worldPos = Utils.GetWorldPos(fingerPos);
        Vector3 particlePos = new Vector3(worldPos.x, worldPos.y, -200.0f);
        // The particle object is destroyed after 0.3 seconds, so repeated taps do not pile up
        // objects.
        GameObject pAnim = (GameObject)GameObject.Instantiate(tapParticleSystem, particlePos, Quaternion.identity);
        GameObject.Destroy(pAnim, 0.3f);
        
        olley.setTeethFrame();
        ScaleThenHideObloo();
        setOllyIdleFrame();
        Invoke("showOllyTeethAndTapParticleEffect", 0.2f);
        screenTouches = ScreenToucheStatus.Disabled;
    }

    /// <summary>
    /// Touches go off before correctAnimation, so no tap or drag lands while the part is being
    /// advanced. The dot is painted at the tap's canvas pixel.
    /// </summary>
    void SinglePointAlphabetBodyPartTraced(Vector2 fingerPos)
    {
        screenTouches = ScreenToucheStatus.Disabled;
        Vector2 texturePos = GetTexturePosition(fingerPos);
        BrushPoint(texturePos);
        correctAnimation();
    }

    /// <summary>
    /// Restarts the 10 second idle prompt; cancelling first keeps only one pending idleSound.
    /// </summary>
    void PlayNickNackTapResponse()
    {
        TLCSoundManager.getSoundManager().effectNickNackTap();
        CancelInvoke("idleSound");
        Invoke("idleSound", 10);
    }

    #region oblooTouched functions

    /// <summary>
    /// Runs 0.2 seconds after a pinkObloo tap. GetComponentsInChildren includes the container's own
    /// transform at index 0, so part i sits at i + 1. With 3 parts, three taps whiten children 1, 2
    /// and 3; the third tap switches to tracing and reloads part 0, while the earlier taps load the
    /// next part.
    /// </summary>
    void showOllyTeethAndTapParticleEffect()
    {
        if (alphabetBodyPartIndex < totalAlphabetParts)
        {
            TurnONLights();

            Transform[] tempArray = tracingObjectContainer.GetComponentsInChildren<Transform>();
            Utils.SetRGBColor(tempArray[alphabetBodyPartIndex + 1].gameObject, AGColors.WHITE_COLOR);

            if (alphabetBodyPartIndex == totalAlphabetParts - 1)
            {
                //This tells that pink obloo is dragged for all line parts
                isPinkOblooTouchedEachLine = true;
                alphabetBodyPartIndex = 0;
                LoadSubPartTracingPointLines(alphabetBodyPartIndex);
            }
            else
            {
                alphabetBodyPartIndex++;
                LoadSubPartTracingPointLines(alphabetBodyPartIndex);
            }
        }
    }
    #endregion


    #region Handle Pink obloo functions
    /// <summary>
    /// Shrinks pinkObloo to 20 before hiding it, so that setPinkObloo's later scale to 68 plays as
    /// a grow from that size.
    /// </summary>
    void ScaleThenHideObloo()
    {
        if (Utils.IsNotNull(pinkObloo))
        {
            Utils.SetLocalScale(pinkObloo, new Vector3 (20.0f, 20.0f, 1.0f));
            Utils.Disable(pinkObloo);
        }
    }

    void setOllyIdleFrame()
    {
        olley.setIdleFrame();
    }

    void ShowObloo()
    {
        Utils.Enable(pinkObloo);
    }
    #endregion

    #region FingerGestures

    /// <summary>
    /// A drag starts only on NickNack, in the tracing phase, while touches are on and no other
    /// finger is tracked. The reference point is tracingPoints[0] on a fresh part, or lastPosition
    /// when resuming after a lifted finger. The drag is accepted if the finger is within
    /// distanceAllowed of that point or the picked object is nickNack.
    /// </summary>
    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        GameObject selectedGameObject = Utils.PickObject(startPos);
        
		bool bInvalid = (screenTouches == ScreenToucheStatus.Disabled || !Utils.IsSelectionValid(selectedGameObject, "NickNack") || dragFingerIndex != -1 || !isPinkOblooTouchedEachLine);
        
        Debug.Log("isDragBeginInvalid: " + bInvalid);
        
        if (bInvalid)
        {
            return;
        }

        CancelInvoke("idleSound");
        
        Vector3 nearestPosition;
        Vector3 draggingPos = Utils.GetWorldPos(fingerPos);

        // Fresh part: matching starts at index 0. isPositionValid needs this, because its search
        // loop begins at lastIndexMatched.
        if (lastPosition == Vector3.zero)
        {
            nearestPosition = (Vector3)tracingPoints[0];
            lastIndexMatched = 0;
        }
        else
        {
            nearestPosition = lastPosition;
        }

        float distanceBtwn = Vector3.Distance(draggingPos, nearestPosition);
        bool startDrag;

        if (distanceBtwn > -TLCConstants.distanceAllowed && distanceBtwn < TLCConstants.distanceAllowed)
        {
            startDrag = true;
        }
        else if (selectedGameObject == nickNack)
        {
            startDrag = true;
        }
        else
        {
            //This block will also occur, if user tries to start drag from any other place other than first promt point.
            startDrag = false;
        }

        // Accepting a drag counts an attempt and claims the finger. It also seeds dragTextPosition
        // for the first painted segment and stops the pulse and the bubble trail.
        if (startDrag)
        {
            attempts++;
            dragFingerIndex = fingerIndex;
            dragTextPosition = GetTexturePosition(fingerPos);
            lastPosition = draggingPos;
            stopNickNackPulse();
            olley.setLookUpFrame();
        }
        else
        {
            CancelInvoke("idleSound");
            Invoke("idleSound", 10);
        }
    }

    /// <summary>
    /// Only the finger that began the drag is followed. isPositionValid returns 0 off the path, 1
    /// on it, and -1 when the part is finished.
    /// </summary>
    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        bool ignoreDragMoveEvent = screenTouches == ScreenToucheStatus.Disabled || (dragFingerIndex != fingerIndex || !isPinkOblooTouchedEachLine);

        if (ignoreDragMoveEvent)
        {
            return;
        }
        
        Vector3 draggedPosition = Utils.GetWorldPos(fingerPos);
        
		int positionValid = isPositionValid(draggedPosition);

        // On the path: paint from the previous canvas pixel to this one, then move nickNack under
        // the finger while keeping its own z, so its draw order is unchanged.
        if (positionValid != 0)
        {
            Vector2 texturePos = GetTexturePosition(fingerPos);
            Brush(dragTextPosition, texturePos);
            dragTextPosition = texturePos;
            lastPosition = draggedPosition;

            Vector3 nickNackPosition = lastPosition;
            nickNackPosition.z = nickNack.transform.position.z;
            nickNack.transform.position = nickNackPosition;

            //This checks whether movement completes, then play animation
            if (positionValid == -1)
            {
                correctAnimation();
            }
        }
        else
        {
            // Off the path: count the miss, drop progress and the tracked finger, and reload the
            // part. The reload restores the canvas from emptyCanvasBackup and so erases this
            // stroke. Because dragFingerIndex is now -1, the rest of this drag's events are
            // ignored.
            totalWrongAttemptsForCurrentScreen += 1;
            consecutiveWrongAttempts += 1;

            //Reset values to initial
            lastPosition = Vector3.zero;
            lastIndexMatched = -1;
            dragFingerIndex = -1;
            LoadSubPartTracingPointLines(alphabetBodyPartIndex);
            
            TLCSoundManager.getSoundManager().playWrongSound();
            
            olley.playNoAnimation();

			// correctAnimation and each new question reset consecutiveWrongAttempts, so only
			// misses in a row end the question; totalWrongAttemptsForCurrentScreen keeps the whole
			// question's total for scoring.
			bool completeDueToWrongAttempts = consecutiveWrongAttempts >= TLCConstants.MAX_WRONGS_ALLOWED;

            if (completeDueToWrongAttempts)
            {
                CompleteQuestionWithMaximumWrongAttemps();
            }
        }
    }

    /// <summary>
    /// Ends a question after too many misses in a row. It blanks the traced texture, hides the
    /// markers, reports attempts and misses, clears the parts, and loads the next question after 1
    /// second. Unlike the success path, it saves no screenshot and does not increase screensPlayed.
    /// </summary>
    void CompleteQuestionWithMaximumWrongAttemps()
    {
        emptyCanvasBackup = (Texture2D)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLowerCase/Sprites/emtpyTracing"));
        tracedAlphabet.renderer.material.mainTexture = emptyCanvasBackup;
        stopNickNackPulse();
        Utils.Stop(pinkObloo);
        Utils.Disable(pinkObloo);
        Utils.Disable(nickNack);
        Utils.Disable(star);
        consecutiveWrongAttempts = 0;
        dataManager.calculateResult(attempts, totalWrongAttemptsForCurrentScreen);
        ClearTheScreen();
        Invoke("LoadQuestionData", 1);
    }

    /// <summary>
    /// The idle prompt restarts on every drag end. When the tracked finger lifts mid-path, nickNack
    /// pulses again and the finger is released, but lastIndexMatched and lastPosition stay, so the
    /// next drag resumes from there.
    /// </summary>
    void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        CancelInvoke("idleSound");
        Invoke("idleSound", 10);
        
		bool ignoreDragEndEvent = screenTouches == ScreenToucheStatus.Disabled || (dragFingerIndex != fingerIndex || !isPinkOblooTouchedEachLine);
        
        if (ignoreDragEndEvent)
        {
            Debug.Log("Returning ....");
            Debug.Log("screenTouches: " + screenTouches);
            return;
        }
        
        if (fingerIndex == dragFingerIndex)
        {
            NickNackPulsateAnimation();
            dragFingerIndex = -1;
        }
    }

    #endregion

    #region Core functions

    /// <summary>
    /// Creates the parent object that holds one sprite per letter part; ClearTheScreen destroys it
    /// at the end of a question.
    /// </summary>
    void loadTracingLinesContainer()
    {
        Debug.Log("In loadTracingLinesContainer Start");
        tracingObjectContainer = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "TracingObjectsContainer"));
        Debug.Log("In loadTracingLinesContainer End");
    }

    /// <summary>
    /// Classifies a drag position against tracingPoints: 0 off the path, 1 on it (advancing
    /// lastIndexMatched), and -1 when the part counts as finished, with touches also turned off in
    /// two of the four finish cases. With 30 points, halfIndexPointForAlphabet is 15, midPointIndex
    /// is 25 and initialStageIndexPoint is 5.
    /// </summary>
    int isPositionValid(Vector3 _position)
    {
        int _returnVal = 0;
        int alphabetFirstPoint = -1;
        int offsetForPathAnystrokes = 5;

        // startPosition is the star at the part's last point; its z is zeroed before the distance
        // test.
        Vector3 tempStartPosition = startPosition;
        tempStartPosition.z = 0;

        int halfIndexPointForAlphabet = tracingPoints.Count / 2;
        int midPointIndex = tracingPoints.Count - offsetForPathAnystrokes;
        int initialStageIndexPoint = tracingPoints.Count / 6; //Initial stage Index point= index point where nickNack when started pulsating

        float distForStartingpointMatching = Vector3.Distance(_position, tempStartPosition);

        // Finish case 1: within half of distanceAllowed of the star after matching beyond
        // midPointIndex. With 30 points, that means lastIndexMatched of 26 or more.
        if (distForStartingpointMatching > -TLCConstants.distanceAllowed / 2 && distForStartingpointMatching < TLCConstants.distanceAllowed / 2 && midPointIndex < lastIndexMatched)
        {
            /*The above condition is to handle top part of lowercase 'f', patsh generated by front server is not direct, so incase user drags nickNack on the line overlapping with previouly drawn line,
             * which should not be allowed*/

            _returnVal = -1;
            return _returnVal;
        }

        float distForLastMatchedPoint = Vector3.Distance(_position, (Vector3)tracingPoints[tracingPoints.Count - 1]);

        // Finish case 2: within distanceAllowedForEndingPoints of the last point after passing the
        // halfway index.
        if (distForLastMatchedPoint > -TLCConstants.distanceAllowedForEndingPoints && distForLastMatchedPoint
            < TLCConstants.distanceAllowedForEndingPoints && lastIndexMatched > halfIndexPointForAlphabet)
        {
            /*
             *Handling Last Part Particularly: Here we are matching last ending curve 
             *Case: "r" tracing alphabet has last curve, which needs to handled particularly
             */

            Debug.Log("In last Rect");
            _returnVal = -1;
            screenTouches = ScreenToucheStatus.Disabled;
            return _returnVal;
        }

        int indexOfPointMatched = 0;
        float posDistance = float.MaxValue;

        // Searches only forward from lastIndexMatched, and a match must not be behind it, so
        // progress never moves back. The nearest point so far is accepted as soon as it lies
        // within distanceAllowed. Reaching beyond Count - 3 while past halfway finishes the part,
        // which with 30 points means index 28 or 29.
        for (int index = lastIndexMatched; index < tracingPoints.Count; index++)
        {
            Vector3 tempPoint = (Vector3)tracingPoints[index];
            float distance = Vector3.Distance(_position, tempPoint);

            if (distance < posDistance)
            {
                posDistance = distance;
                indexOfPointMatched = index;
            }

            if (indexOfPointMatched >= lastIndexMatched && lastIndexMatched > alphabetFirstPoint - 50 && posDistance > -TLCConstants.distanceAllowed && posDistance < TLCConstants.distanceAllowed)
            {
                lastIndexMatched = indexOfPointMatched;
                _returnVal = 1;
                
				if (lastIndexMatched > (tracingPoints.Count - 3)  && lastIndexMatched > halfIndexPointForAlphabet)
                {
                    _returnVal = -1;
                }
            }
        }

        // Finish case 4: a position off the path still finishes the part if it lies inside
        // endingRect and the trace has passed the first sixth of the points, which is index 6 or
        // more of 30.
        if (_returnVal == 0 && lastIndexMatched > initialStageIndexPoint && TLCConstants.rectContainsVector3(endingRect, _position))
        {
            _returnVal = -1;
            screenTouches = ScreenToucheStatus.Disabled;
            return _returnVal;
        }

        return _returnVal;
    }

    /// <summary>
    /// A prompt that repeats every 10 seconds by rescheduling itself. In the tracing phase it plays
    /// the idle sound for the part's GeometryType; otherwise it plays the tracing instruction with
    /// no delay. Every other place that schedules it cancels the pending call first, so only one
    /// timer runs.
    /// </summary>
    void idleSound()
    {
		if (isPinkOblooTouchedEachLine)
        {
            // A name counts as small when its first character equals its lowercase form: "a" gives
            // true and "A" gives false.
            bool smallLetter = (currentAlphabetName[0] == currentAlphabetName[0].ToString().ToLower()[0]);

            TLCSoundManager.getSoundManager().playIdleSound(GeometryType, smallLetter, currentAlphabetName);
        }
        else
        {
            playTracingVO(0);
        }

        Invoke("idleSound", 10);
    }

    /// <summary>
    /// Maps a finger to a pixel on the 512 by 512 canvas as half the world coordinate plus half the
    /// rect size, rounded. For example, world x 100 gives round(50 + 256) = 306, and world (-512,
    /// -512) gives pixel (0, 0).
    /// </summary>
    Vector2 GetTexturePosition(Vector2 fingerPos)
    {
        Vector3 fingerTouchingWorldPosition = Utils.GetWorldPos(fingerPos);
        float equationValue = 0.5f;
        float one_ninth = (emptyImageRect.width / 2);
        float quarter = (emptyImageRect.height / 2);
        return new Vector2(Mathf.Round((equationValue * fingerTouchingWorldPosition.x) + one_ninth), Mathf.Round((equationValue * fingerTouchingWorldPosition.y) + quarter));
    }

    /// <summary>
    /// Paints an anti-aliased black segment at the brush width; a zero end point paints a dot at p1
    /// instead. Apply uploads the edited pixels so the change shows.
    /// </summary>
    void Brush(Vector2 p1, Vector2 p2)
    {
        DrawingLowerCase.NumSamples = AntiAlias;

        if (p2 == Vector2.zero)
        {
            p2 = p1;
        }

        emptyCanvas = DrawingLowerCase.PaintLine(p1, p2, brush.width, Color.black, brush.hardness, emptyCanvas);
        emptyCanvas.Apply();
    }

    void BrushPoint(Vector2 p1)
    {
        DrawingLowerCase.NumSamples = AntiAlias;
        emptyCanvas = DrawingLowerCase.Paint(p1, brush.width, Color.black, brush.hardness, emptyCanvas);

        emptyCanvas.Apply();
    }

    /// <summary>
    /// Puts nickNack back at nickNackStartPosition, the first point of the last part loaded, then
    /// destroys the part sprites and their container; Unity removes them at the end of the frame.
    /// </summary>
    void ClearTheScreen()
    {
        Utils.SetPosition(nickNack, nickNackStartPosition);

        if (Utils.IsNotNull(tracingObjectContainer))
        {
            foreach (Transform child in tracingObjectContainer.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        GameObject.Destroy(tracingObjectContainer);
    }

    /// <summary>
    /// Start of the opening chain: the curtain rises to local y 900 over 1 second. SlideUpperFrill
    /// follows, then UpperFrillMovementCompleted, each named as a completion callback on this
    /// object.
    /// </summary>
    void SliderCurtainUpward()
    {
        if (Utils.IsNull(curtain))
        {
            return;
        }

        Vector3 curtainPositon = Utils.GetLocalPosition(curtain);
        curtainPositon.y = 900.0f;

        Utils.Move(curtain, curtainPositon, 1.0f, "SlideUpperFrill", gameObject);
        TLCSoundManager.getSoundManager().playCurtainUpVO();
    }

    void SlideUpperFrill()
    {
        if (Utils.IsNull(upperFrill))
        {
            return;
        }

        Vector3 position = Utils.GetLocalPosition(upperFrill);
        position.y = TLCConstants.UPPERFRILL_POSITION_Y;
        Utils.Move(upperFrill, position, 0.4f, "UpperFrillMovementCompleted", gameObject);
    }

    /// <summary>
    /// Parses the progression plist into gameData. On a parse failure the round is skipped and the
    /// next game in the loop is loaded.
    /// </summary>
    void UpperFrillMovementCompleted()
    {
        TextAsset inAsset = Resources.Load(TLCConstants.PROGRESSION_DATA) as TextAsset;
        
		bool operationSuccessful = PListManager.ParsePListFile(inAsset.text, ref gameData);

        if (operationSuccessful)
        {
            LoadQuestionData();
        }
        else
        {
            AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_TracingLowerCase);
        }
    }

    /// <summary>
    /// Clears the per-question counters and the phase flag. It also undoes the end-of-question
    /// shrink from AnimateTracedAlphabetUpSide by restoring scale 1024 and the parent's local
    /// position.
    /// </summary>
    void ResetQuestionSpecificData()
    {
        attempts = 0;
        lightOnOFFCounter = 0;
        alphabetBodyParts = 0;
        currentIndexToTrace = 0;
        consecutiveWrongAttempts = 0;
        totalWrongAttemptsForCurrentScreen = 0;
        
        isPinkOblooTouchedEachLine = false;

        if (Utils.IsNotNull(alphabetLetterStandsFor))
        {
            Utils.Hide(alphabetLetterStandsFor);
        }


        Debug.Log("alphabetLetterStandsFor End----");
        Utils.SetLocalScale(tracedAlphabet, new Vector3(1024f, 1024f, 1f));
        Utils.SetLocalPosition(tracedAlphabet.transform.parent.gameObject, Vector3.zero);

        Utils.Stop(rewardImageShownAfterAbraCaDabra);
        Utils.Disable(rewardImageShownAfterAbraCaDabra);
    }

    /// <summary>
    /// Entry point for each question, called from the opening chain and by Invoke after a question
    /// ends. After six questions, the seventh call reloads the scene and adds 6 to
    /// questionsBeforeReload; in the new scene the first call gives 6 + 1 = 7 for the frequency
    /// check.
    /// </summary>
    void LoadQuestionData()
    {
        CancelInvoke("idleSound");
        ++questionsPlayed;

        //load questions until we have played count of questions in a set
        if (questionsPlayed >= 7)
        {
            questionsBeforeReload += questionsPlayed - 1;
            questionsPlayed = 0;
            Application.LoadLevel(Application.loadedLevelName); //  reload the same game
            return;
        }

        int levelUpFrequency = AGGameState.TeacherTabFrequencyForSkillID(TLCConstants.CAT_ID);

        // Once the total played since the last game load exceeds the frequency set for this skill,
        // the round moves on to the next game.
        if (questionsBeforeReload + questionsPlayed > levelUpFrequency)
        {
            LoadNextGame();
        }
        else
        {
            Debug.Log("In Load next quesitonStart ----");

            // Order matters here. Question data is fetched before the canvas, the part sprites and
            // part 0's points are built, and currentAlphabetName is read only after
            // ResetQuestionSpecificData has set currentIndexToTrace back to 0.
            dataManager.fetchLevelData();
            dataManager.fetchNextQuestionData();
            lettersOnScreen = dataManager.GetLettersOnScreen();
            letterReported = dataManager.TraceAlphabetInCurrentQuestion;

            Debug.Log("BaseTexture Loading Start ----");

            // A fresh copy of the blank canvas becomes the traced texture for this question.
            emptyCanvas = (Texture2D)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._EmptyCanvas));

            tracedAlphabet.renderer.material.mainTexture = emptyCanvas;
            Debug.Log("BaseTexture Loading End ----");

            ResetQuestionSpecificData();
            olley.setIdleFrame();

            loadTracingLinesContainer();
            loadAlphabetData(lettersOnScreen);

            TLCSoundManager.getSoundManager().effectShapeLoad();
            
            currentAlphabetName = (string)lettersOnScreen[currentIndexToTrace];
            playTracingVO(1);
        }
        Debug.Log("In Load next quesitonEnd ----");
    }

    /// <summary>
    /// Creates one grey sprite per part of currentAlphabet under tracingObjectContainer, in
    /// SubParts order, with z = -ZOrder so the parts stack by their ZOrder. Positions are set only
    /// when two or more letters are on screen; with one letter the prefab's own position is kept.
    /// </summary>
    void SetBodyPartsOfAlphabetInScreen(ArrayList letters, int alphbetNumberOnScreen, string alphabetName)
    {
        if (Utils.IsNull(currentAlphabet))
        {
            return;
        }

        Vector3 tempPosition = Vector3.zero;

        //Step 1: Find the current alphabet's, tracing points in allAlphabet data of LowerCaseTracingAlphabetData.plist
        ArrayList alphabetSubparts = (ArrayList)currentAlphabet["SubParts"];

        for (int i = 0; i < alphabetSubparts.Count; ++i)
        {
            //Step 2: Load TracingObjects, to accomodate tracing line tileTextures
            GameObject alphabetPartGO = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "TracingObject"));
            Utils.SetParent(alphabetPartGO, tracingObjectContainer);

            //Step 3: Tracing points for Alphabet i.e Position of alphabet on screen, were fetched from Front Server,
            //so I set this alphabet parts center position, with the help of drag alphabet position
            if (letters.Count >= 2)
            {
                //generate position of scribble lines, which don't belong to first alphabet
                if (alphbetNumberOnScreen <= 0)
                {
                    // First letter in lowercase: x is fixed at -170 and y is Position.y - 384, so
                    // a Position.y of 500 gives y 116. The first letter's part count is stored in
                    // alphabetBodyParts in both cases.
                    if (alphabetName[0] == alphabetName[0].ToString().ToLower()[0])
                    {
                        alphabetBodyParts = alphabetSubparts.Count;

                        Vector2 subaparPosition = TLCConstants.positionFromString((string)currentAlphabet["Position"]);
                        tempPosition = new Vector3(-170.0f, subaparPosition.y - 384.0f, 0);
                    }
                    else
                    {
                        //Below line of code, for first alphabet
                        alphabetBodyParts = alphabetSubparts.Count;

                        //Fetch from plist the alphabet tracinglines position inside textureArea, so that them
                        //we can estimate screenPosition, where the alphabet part image should be positioned
                        tempPosition = TLCConstants.unityPosition(TLCConstants.positionFromString((string)currentAlphabet["Position"]));
                    }
                }
                else
                {
                    //For Alphabets whose index > 1, very special handling, i.e generate Position.x of alphabet parts, which doesnt belong to first alphabet in ArrayList
                    Vector2 subaparPosition = TLCConstants.positionFromString((string)currentAlphabet["Position"]);
                    // Later letters use Position.x - 480 and Position.y - 384, matching the
                    // offsets SetTracingPathForCurrentAlphabetBodyPart applies to points when
                    // currentIndexToTrace is above 0.
                    tempPosition = new Vector3(subaparPosition.x - 480.0f, subaparPosition.y - 384.0f, 0);
                }

                //Step5:set position
                if (ollyStand != null)
                {
                    // The stand shift from Init is added so the sprite stays under the shifted
                    // tracing points.
                    tempPosition.x = tempPosition.x + TLCConstants.OFFSET_HANDLE_TRACING_SLICE_ISSUE;
                    alphabetPartGO.transform.localPosition = tempPosition;
                }
                else
                {
                    alphabetPartGO.transform.localPosition = tempPosition;
                }
            }

            //Step 4: Generate name, and load texture according to alphabetName, and its subpart index
            Hashtable subPartData = (Hashtable)alphabetSubparts[i];

            string imageName = (string)subPartData["ImageName"];

            // For example, "x_LC.png" becomes "TracingLowerCaseLetter_x_iPad-hd"; names without
            // _LC only lose the .png extension.
            imageName = imageName.Replace(".png", string.Empty);
            if (imageName.Contains("_LC"))
            {
                imageName = imageName.Replace("_LC", string.Empty);
                imageName = "TracingLowerCaseLetter_" + imageName + "_iPad-hd";
            }

            Texture2D tile = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._SHAPE_IMAGES + imageName);
            alphabetPartGO.renderer.material.mainTexture = tile;
            Utils.SetRGBColor(alphabetPartGO, AGColors.GREY_COLOR);

            int zOrder = (int)subPartData["ZOrder"];
            Vector3 tempVector3 = Utils.GetLocalPosition(alphabetPartGO);
            tempVector3.z = -zOrder;

            Utils.SetLocalPosition(alphabetPartGO, tempVector3);
        }
    }

    /// <summary>
    /// Selects the letter at currentIndexToTrace, which is 0 after ResetQuestionSpecificData, and
    /// loads its first part. If no entry matches, currentAlphabet keeps the last letter set by
    /// loadAlphabetData.
    /// </summary>
    void LoadTracingPointsForOneBodyPart(ArrayList letters, ArrayList allAlphabets)
    {
        string selectedAlphabet = (string)letters[currentIndexToTrace];

        //1: Fetch Alphabet body part, according to wordOrPhrase string index, which was fetched from Front Server/PlayerData.plist
        foreach (Hashtable alphabetData in allAlphabets)
        {
            if (alphabetData["Character"].Equals(selectedAlphabet))
            {
                currentAlphabet = (Hashtable)alphabetData.Clone();
                break;
            }
        }

        //first loading first tracing points
        alphabetBodyPartIndex = 0;
        LoadSubPartTracingPointLines(alphabetBodyPartIndex);
    }

    /// <summary>
    /// Builds sprites for every letter on screen while setting currentAlphabet to each letter in
    /// turn. It then points currentAlphabet back at the letter being traced and loads that letter's
    /// first part.
    /// </summary>
    void loadAlphabetData(ArrayList letters)
    {
        Debug.Log("loadAlphabetData Start");
        //1:load data from progressionData.plist, which contains all body parts, tracing points, reward image for all alphabets
        ArrayList allAlphabets = (ArrayList)gameData["Alphabets"];

        //2: Fetch Alphabet body part, according to wordOrPhrase string index, which was fetched from Front Server/PlayerData.plist
        for (int i = 0; i < letters.Count; i++)
        {
            string selectedAlphabet = (string)letters[i];

            foreach (Hashtable alphabetData in allAlphabets)
            {
                if (alphabetData["Character"].Equals(selectedAlphabet))
                {
                    currentAlphabet = (Hashtable)alphabetData.Clone();
                    break;
                }
            }

            SetBodyPartsOfAlphabetInScreen(letters, i, selectedAlphabet);
        }

        LoadTracingPointsForOneBodyPart(letters, allAlphabets);

        Debug.Log("loadAlphabetData End");
    }

    /// <summary>
    /// Plays the instruction voice-over sequence for currentAlphabetName; the middle clip depends
    /// on the same small-letter test as idleSound.
    /// </summary>
    void playTracingVO(float delay)
    {
        bool smallLetter = currentAlphabetName[0] == currentAlphabetName[0].ToString().ToLower()[0];

        if (smallLetter)
        {
            TLCSoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[] { "Tracing_VO_tracing_building_todo_1", "letter_type_small", "letter_" + currentAlphabetName }, delay);
        }
        else
        {
            TLCSoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[] { "Tracing_VO_tracing_building_todo_1", "letter_type_big", "letter_" + currentAlphabetName }, delay);
        }
    }

    /// <summary>
    /// Converts a part's point strings to world positions and appends them to the list that
    /// LoadSubPartTracingPointLines has just created. With two or more letters, it adds x and y
    /// offsets chosen by the letter's place and case and shifts endingRect by the same amounts;
    /// with one letter both offsets stay 0.
    /// </summary>
    void SetTracingPathForCurrentAlphabetBodyPart(ArrayList allPoints, Hashtable subPart, string alphabetName)
    {
        float offSetForX = 0.0f;
        float offSetForY = 0.0f;

        //These are special case, which handles Shape positioning errors 
        if (lettersOnScreen.Count >= 2)
        {
            Vector2 texturePos = Vector3.zero;
            Debug.Log("=======CurrentAlphabet:  " + alphabetName[0]);

            // First letter in lowercase: offsets of -170 and Position.y - 384. First letter in
            // uppercase: Position.x - 512 and Position.y - 384. Later letters: Position.x - 480
            // and Position.y - 384.
            if (currentIndexToTrace <= 0 && alphabetName[0] == alphabetName[0].ToString().ToLower()[0])
            {
                texturePos = TLCConstants.positionFromString((string)currentAlphabet["Position"]);
                offSetForX = -170.0f;
                offSetForY = texturePos.y - 384.0f;
                endingRect = TLCConstants.rectFromString((string)subPart["EndingRect"]);

                //As endRect fetched from service is on the left hand corner, we need to bring the rect to the position where image is.
                endingRect.x = (endingRect.x + offSetForX);
                endingRect.y = (endingRect.y + offSetForY);
                Debug.Log("=======CurrentAlphabet Check1:");
            }
            else
            {
                if (currentIndexToTrace <= 0)
                {
                    texturePos = TLCConstants.positionFromString((string)currentAlphabet["Position"]);
                    offSetForX = texturePos.x - 512.0f;
                    offSetForY = texturePos.y - 384.0f;

                    endingRect = TLCConstants.rectFromString((string)subPart["EndingRect"]);

                    //As endRect fetched from service is on the left hand corner, we need to bring the rect to the position where image is.
                    endingRect.x = (endingRect.x + offSetForX);
                    endingRect.y = (endingRect.y + offSetForY);
                    Debug.Log("=======CurrentAlphabet Check2:");
                }
                else
                {
                    texturePos = TLCConstants.positionFromString((string)currentAlphabet["Position"]);
                    offSetForX = texturePos.x - 480.0f;
                    offSetForY = texturePos.y - 384.0f;

                    endingRect = TLCConstants.rectFromString((string)subPart["EndingRect"]);

                    //As endRect fetched from service is on the left hand corner, we need to bring the rect to the position where image is.
                    endingRect.x = (endingRect.x + offSetForX);
                    endingRect.y = (endingRect.y + offSetForY);
                    Debug.Log("=======CurrentAlphabet Check3:");
                }
            }
        }

        if (Utils.IsNotNull(allPoints) && allPoints.Count > 0)
        {
            foreach (string WHPoint in allPoints)
            {
                // Each point passes through unityPosition, then gets the offsets and, when the
                // stand exists, the Init shift along x.
                Vector3 pointOnTexture = TLCConstants.unityPosition(TLCConstants.positionFromString(WHPoint));

                if (ollyStand != null)
                {
                    tracingPoints.Add(new Vector3(pointOnTexture.x + offSetForX + TLCConstants.OFFSET_HANDLE_TRACING_SLICE_ISSUE, pointOnTexture.y + offSetForY, pointOnTexture.z));
                }
                else
                {
                    tracingPoints.Add(new Vector3(pointOnTexture.x + offSetForX, pointOnTexture.y + offSetForY, pointOnTexture.z));
                }
            }
        }
    }

    /// <summary>
    /// Prepares one part for play. It rebuilds tracingPoints, restacks the sprites so the current
    /// part sits at z -90, places pinkObloo (introduction) or nickNack and star (tracing) at the
    /// path ends, and enables touches. It is called when a question starts, after each tap or
    /// finished part, and after a miss to restart the part.
    /// </summary>
    void LoadSubPartTracingPointLines(int subPartIndex)
    {
        Debug.Log("LoadSubPartTracingPointLines Start");
        ArrayList tracingPointsLine = null;
        Hashtable subPart = null;
        string alphabetName = null;

        //Step 1: Fetch subPart, and loop through to find which texture to highlight on screen
        ArrayList alphabetSubparts = (ArrayList)currentAlphabet["SubParts"];
        alphabetName = (string)currentAlphabet["Character"];
        totalAlphabetParts = alphabetSubparts.Count;

        // An index past the last part leaves subPart null, so tracingPoints is not rebuilt and
        // keeps the previous part's points.
        if (subPartIndex < alphabetSubparts.Count)
        {
            subPart = (Hashtable)alphabetSubparts[subPartIndex];
        }

        if (Utils.IsNotNull(subPart))
        {
            tracingPointsLine = (ArrayList)subPart["TracingPointsLine"];
            tracingPoints = new ArrayList();
        }

        //Step 2: Calculate the points , according to respective alphabet
        SetTracingPathForCurrentAlphabetBodyPart(tracingPointsLine, subPart, alphabetName);

        //Step 3:Setting color these scribbling lines, as per alphabetParts of one alphabet, so child's can know what specific part of alphabet they need to trace
        Transform[] listOfAllChildInContainer = tracingObjectContainer.GetComponentsInChildren<Transform>();

        GameObject selectedGameObject = null;
        Vector3 tempPosition = Vector3.zero, nickNackPosition = Vector3.zero;

        for (int i = 0; i < alphabetSubparts.Count; i++)
        {
            Transform child = null;

            // Children of a later letter sit after the first letter's sprites, so their index is
            // offset by alphabetBodyParts; index 0 is the container itself.
            if (currentIndexToTrace <= 0)
            {
                child = listOfAllChildInContainer[i + 1];
                selectedGameObject = child.gameObject;
            }
            else
            {
                child = listOfAllChildInContainer[alphabetBodyParts + i + 1];
                selectedGameObject = child.gameObject;
            }

            if (i == subPartIndex)
            {
                //Bring the Selected Alphabet part to top (add it to tileTexture),so child can see the next part prominently,
                tempPosition = Utils.GetLocalPosition(selectedGameObject);
                tempPosition.z = -90;
                Utils.SetLocalPosition(selectedGameObject, tempPosition);
            }
            else
            {
                //Set zOrder of those alphabet parts, which are higher or lower priority
                Hashtable subPartProperties = (Hashtable)alphabetSubparts[i];
                int zOrder = (int)subPartProperties["ZOrder"];
                tempPosition = Utils.GetLocalPosition(selectedGameObject);
                tempPosition.z = -zOrder;
                Utils.SetLocalPosition(selectedGameObject, tempPosition);
            }

            // In the tracing phase, the parts already traced and the current one are white and
            // later ones are grey. In the introduction phase, colours are left to
            // showOllyTeethAndTapParticleEffect.
            if (i > subPartIndex && isPinkOblooTouchedEachLine)
            {
                Utils.SetRGBColor(selectedGameObject, AGColors.GREY_COLOR);
            }
            else if (isPinkOblooTouchedEachLine)
            {
                Utils.SetRGBColor(selectedGameObject, AGColors.WHITE_COLOR);
            }
        }

        // Introduction phase: pinkObloo pops up at the part's first point while nickNack and star
        // are hidden.
        if (!isPinkOblooTouchedEachLine)
        {
            Utils.Stop(pinkObloo);
            setPinkObloo();
            Utils.Disable(nickNack);
            Utils.Disable(star);
            //Set pink obloo ready to start position
            tempPosition = (Vector3)tracingPoints[0];
            tempPosition.z = pinkObloo.transform.position.z;
            pinkObloo.transform.position = tempPosition;
        }
        else if (isPinkOblooTouchedEachLine)
        {
            // Tracing phase: the canvas is restored from emptyCanvasBackup, which erases any
            // partial stroke, and the idle prompt comes after 2 seconds. nickNack goes to the
            // first point and star to the last, and nickNackStartPosition and startPosition record
            // those spots.
            Utils.Disable(pinkObloo);
            
			CancelInvoke("idleSound");
            Invoke("idleSound", 2);

            if (Utils.IsNotNull(emptyCanvasBackup))
            {
                emptyCanvas = (Texture2D)Instantiate(emptyCanvasBackup);
                Utils.SetTexture(tracedAlphabet, emptyCanvas);
            }

            Utils.Enable(nickNack);
            Utils.Enable(star);

            NickNackPulsateAnimation();
            StarPulsateAnimation();

            tempPosition = (Vector3)tracingPoints[0];
            tempPosition.z = Utils.GetPosition(nickNack).z;
            Utils.SetPosition(nickNack, tempPosition);
            nickNackStartPosition = tempPosition;

            Vector3 _starPosition = (Vector3)tracingPoints[tracingPoints.Count - 1];
            _starPosition.z = -200;
            Utils.SetPosition(star, _starPosition);
            startPosition = _starPosition;

            GeometryType = (string)subPart["GeometryType"];
        }

        screenTouches = ScreenToucheStatus.Enabled;
        Debug.Log("LoadSubPartTracingPointLines End");
    }

    /// <summary>
    /// Plays the pop sound, shows pinkObloo after 0.3 seconds and grows it to 68 over 0.2 seconds,
    /// after which PinkOblooPulsateAnimation loops it.
    /// </summary>
    void setPinkObloo()
    {
        TLCSoundManager.getSoundManager().playOneShotEffect("Tracing_SFX_Oobloo_pop_01");
        Invoke("ShowObloo", 0.3f);
        Utils.Scale(pinkObloo, new Vector3(68f, 68f, 1.0f), 0.2f, "PinkOblooPulsateAnimation", gameObject);
    }
    #endregion

	#region Animation Callbacks

    /// <summary>
    /// Sends the star reward animation from the part's last point, placed at z -400.
    /// </summary>
    void AnimateStarIncrement()
    {
        int lastIndex = tracingPoints.Count - 1;
        Vector3 position = (Vector3)tracingPoints[lastIndex];

        position.z = -400f;
        AGGameState.AnimateStarFromPosition(position);
    }
    #endregion
    #region Correct & Wrong animations

    /// <summary>
    /// Called when a part is finished, by drag or by tap. It hides the markers, flashes the lights,
    /// clears the drag state, and advances to the next part of the letter, to the next letter
    /// (which starts with the introduction phase again), or to the end of the screen. The canvas
    /// snapshot is taken before the next part loads, so the finished stroke survives later misses.
    /// </summary>
    void correctAnimation()
    {
        olley.setTeethIdleFrame();
        stopNickNackPulse();
        Utils.Stop(pinkObloo);
        Utils.Disable(nickNack);
        Utils.Disable(star);
        Utils.Disable(pinkObloo);

        float timeToWaitBeforeAnimation = (float)6.0;

        TurnONLights();
        alphabetBodyPartIndex++;
        
        lastPosition = Vector3.zero;
        lastIndexMatched = -1;
        dragFingerIndex = -1;
        consecutiveWrongAttempts = 0;

        // All parts of this letter are done. For example, a question with two letters of 2 and 3
        // parts reaches this branch after the 2nd and the 5th finished parts.
        if (alphabetBodyPartIndex >= totalAlphabetParts)
        {
            currentIndexToTrace++;
            lightOnOFFCounter = 0;

            // Next letter: its introduction phase starts again, and its first part loads with the
            // current canvas saved as the snapshot.
            if (currentIndexToTrace < lettersOnScreen.Count)
            {
                alphabetBodyPartIndex = 0;
                string selectedAlphabet = (string)lettersOnScreen[currentIndexToTrace];

                ArrayList allAlphabets = (ArrayList)gameData["Alphabets"];

                foreach (Hashtable alphabetData in allAlphabets)
                {
                    if (alphabetData["Character"].Equals(selectedAlphabet))
                    {
                        currentAlphabet = (Hashtable)alphabetData.Clone();
                        break;
                    }
                }

                currentAlphabetName = (string)lettersOnScreen[currentIndexToTrace];

                isPinkOblooTouchedEachLine = false;
                emptyCanvasBackup = (Texture2D)Instantiate(emptyCanvas);
                Utils.Stop(pinkObloo);
                LoadSubPartTracingPointLines(alphabetBodyPartIndex);
            }
            else
            {
                // Screen finished: the star animates, the screenshot and scores are reported, and
                // the reward sequence runs; the next question loads after 6 seconds.
                ++screensPlayed;
                currentIndexToTrace = 0;

                AnimateStarIncrement();
                calculateResult();

                // The two branches differ only in that the last screen of the set also plays
                // AbraCaDabra and resets screensPlayed to 0.
                if (screensPlayed < dataManager.QuestionInSet)
                {
                    playTracingCompleteAnim();
                    SetTracedAlphbetStandsFor();
                    AnimateTracedAlphabetUpSide();
                    ClearTheScreen();

                    //Reseting alphabetBodyPartIndex for next question as it's my strategy
                    alphabetBodyPartIndex = -1;

                    totalAlphabetParts = 0;

                    // The snapshot becomes the blank tracing asset, so the next question's tracing
                    // phase starts from an empty canvas.
                    emptyCanvasBackup = (Texture2D)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLowerCase/Sprites/emtpyTracing"));
                    Invoke("LoadQuestionData", (float)(timeToWaitBeforeAnimation));
                }
                else
                {
                    screensPlayed = 0;
                    currentIndexToTrace = 0;

                    timeToWaitBeforeAnimation = 6;

                    TLCSoundManager.getSoundManager().playAbraCaDabra();
                    playTracingCompleteAnim();

                    SetTracedAlphbetStandsFor();
                    AnimateTracedAlphabetUpSide();
                    ClearTheScreen();

                    //Reseting alphabetBodyPartIndex for next question as it's my strategy
                    alphabetBodyPartIndex = -1;

                    totalAlphabetParts = 0;

                    emptyCanvasBackup = (Texture2D)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLowerCase/Sprites/emtpyTracing"));
                    Invoke("LoadQuestionData", (float)(timeToWaitBeforeAnimation));
                }
            }
        }
        else
        {
            emptyCanvasBackup = (Texture2D)Instantiate(emptyCanvas);
            LoadSubPartTracingPointLines(alphabetBodyPartIndex);

            Utils.Stop(pinkObloo);
        }
    }

    void calculateResult()
    {
        // Encodes whatever texture is on tracedAlphabet to PNG and hands it to dataManager with
        // attempts and the question's miss count; EncodeToPNG needs a readable texture.
        Texture2D currentTracingAlphabet = (Texture2D)tracedAlphabet.renderer.material.mainTexture;
        byte[] bytesPNG = currentTracingAlphabet.EncodeToPNG();
        dataManager.saveScreenshot(bytesPNG);
        dataManager.calculateResult(attempts, totalWrongAttemptsForCurrentScreen);
    }

    /// <summary>
    /// Picks the word that is shown and spoken with the reward. For the digraphs wh, sh, th and ch
    /// it picks one of a fixed set of words; otherwise it picks a random RewardImage of
    /// currentAlphabet without its .png. Random.Range on ints excludes the upper bound, so Range(2,
    /// 6) gives 2 to 5 and every listed word can come up.
    /// </summary>
    void playTracingCompleteAnim()
    {
        int randomNumber = 0;

        if (letterReported == "wh")
        {
            randomNumber = UnityEngine.Random.Range(1, 3);

            if (randomNumber == 1)
            {
                letterReported = "Whistle";
            }
            else if (randomNumber == 2)
            {
                letterReported = "Whip";
            }
        }
        else if (letterReported == "sh")
        {
            randomNumber = UnityEngine.Random.Range(2, 6);

            if (randomNumber == 2)
            {
                letterReported = "Shark";
            }
            else if (randomNumber == 3)
            {
                letterReported = "Shell";
            }
            else if (randomNumber == 4)
            {
                letterReported = "Ship";
            }
            else if (randomNumber == 5)
            {
                letterReported = "Shoe";
            }
        }
        else if (letterReported == "th")
        {
            randomNumber = UnityEngine.Random.Range(1, 4);

            switch (randomNumber)
            { 
                case 1:
                    letterReported = "Thorn";
                    break;
                case 2:
                    letterReported = "Three";
                    break;
                case 3:
                    letterReported = "Thumb";
                    break;    
            }
        }
        else if (letterReported == "ch")
        {
            randomNumber = UnityEngine.Random.Range(1, 4);

            if (randomNumber == 1)
            {
                letterReported = "Cherry";
            }
            else if (randomNumber == 2)
            {
                letterReported = "Chicken";
            }
            else if (randomNumber == 3)
            {
                letterReported = "Chipmunk";
            }
        }
        else
        {
            ArrayList rewardImages = (ArrayList)currentAlphabet["RewardImage"];
            randomNumber = UnityEngine.Random.Range(0, rewardImages.Count);
            letterReported = (string)rewardImages[randomNumber];
            letterReported = letterReported.Replace(".png", string.Empty);
            SetTracedAlphbetStandsFor();
        }

        magicParticleSystem.transform.position = new Vector3(-417.4621f, -253.5084f, -150.0f);
        magicParticleSystem.particleSystem.Play();

        olley.playWandAnimation();
		// The particle travels to (0, -80) in 0.7 seconds, and showObject then reveals the reward
		// image.
		iTween.MoveTo(magicParticleSystem, iTween.Hash("position", new Vector3(0.0f, -80.0f, -150.0f), "time", 0.7f, "oncomplete", "showObject", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));

        Debug.Log("LetterReported is: " + letterReported);

        //Play Voice over
        playVOForTracedLetter(letterReported);
    }

    /// <summary>
    /// Chooses the sound clip from the word's first character, with Ch, Sh, Th and Wh mapped to
    /// digraph clips. Those four branches read two characters, so such words need at least two. A
    /// first character outside A to Z leaves soundEffectPath null.
    /// </summary>
    void playVOForTracedLetter(string letter)
    {
        string soundEffectPath = null;
        float delayTime = 2;
		
        switch (letter[0])
        {
			case 'A':
				soundEffectPath = "sound_a";
				break;
			case 'B':
				soundEffectPath = "sound_b";
				break;
			case 'C':
				if (letter.Substring(0, 2) == "Ch")
				{
				    soundEffectPath = "sound_ch";
				}
				else
				{
				    soundEffectPath = "sound_c";
				}
				break;
			case 'D':
				soundEffectPath = "sound_d";
				break;
			case 'E':
				soundEffectPath = "sound_e";
				break;
			case 'F':
				soundEffectPath = "sound_f";
				break;
			case 'G':
				soundEffectPath = "sound_g";
				break;
			case 'H':
				soundEffectPath = "sound_h";
				break;
			case 'I':
				soundEffectPath = "sound_i";
				break;
			case 'J':
				soundEffectPath = "sound_j";
				break;
			case 'K':
				soundEffectPath = "sound_k";
				break;
			case 'L':
				soundEffectPath = "sound_l";
				break;
			case 'M':
				soundEffectPath = "sound_m";
				break;
			case 'N':
				soundEffectPath = "sound_n";
				break;
			case 'O':
				soundEffectPath = "sound_o";
				break;
			case 'P':
				soundEffectPath = "sound_p";
				break;
			case 'Q':
				soundEffectPath = "sound_q";
				break;
			case 'R':
				soundEffectPath = "sound_r";
				break;
			case 'S':
				if (letter.Substring(0, 2) == "Sh")
				{
				   soundEffectPath = "sound_sh";
				}
				else
				{
				    soundEffectPath = "sound_s";
				}
				Debug.Log("Letter is:" + letter);
				Debug.Log("Letter is:" + letter.Substring(0, 2));
				Debug.Log("Letter Sounding:" + soundEffectPath);
				break;
			case 'T':
				if (letter.Substring(0, 2) == "Th")
				{
				    soundEffectPath = "sound_th";
				}
				else
				{
				    soundEffectPath = "sound_t";
				}
				break;
			case 'U':
				soundEffectPath = "sound_u";
				break;
			case 'V':
				soundEffectPath = "sound_v";
				break;
			case 'W':
				if (letter.Substring(0, 2) == "Wh")
				{
				    soundEffectPath = "sound_wh";
				}
				else
				{
				   soundEffectPath = "sound_w";
				}
				break;
			case 'X':
				soundEffectPath = "sound_x";
				break;
			case 'Y':
				soundEffectPath = "sound_y";
				break;
			case 'Z':
				soundEffectPath = "sound_z";
				break;
			}
	
	        TLCSoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[] { soundEffectPath, "word_" + letter }, delayTime);
	    }

    /// <summary>
    /// Tween callback for the particle: resets Olley's frame and shows the reward image for
    /// letterReported.
    /// </summary>
    void showObject()
    {
        olley.setIdleFrame();
        Utils.Enable(rewardImageShownAfterAbraCaDabra);
        tracingLowerCaseRewardImage.setObject(letterReported);
    }

    /// <summary>
    /// Moves the traced letter's parent to (0, 191.534, -110) and shrinks the letter from 1024 to
    /// 175 over 1 second; ResetQuestionSpecificData undoes both.
    /// </summary>
    void AnimateTracedAlphabetUpSide()
    {
        if (tracedAlphabet == null)
        {
            return;
        }

        Vector3 scale = new Vector3(175f, 175f, 1f);
        Vector3 tempVector3 = new Vector3(0f, 191.534f, -110f);

        iTween.MoveTo(tracedAlphabet.transform.parent.gameObject,
                      iTween.Hash("position", tempVector3, "time", 1.0f, "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(tracedAlphabet,
					   iTween.Hash("scale", scale, "time", 1.0f, "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
    }

    void SetTracedAlphbetStandsFor()
    {
        if (Utils.IsNull(alphabetLetterStandsFor))
        {
            return;
        }

        Utils.Show(alphabetLetterStandsFor);
        alphabetLetterStandsFor.GetComponent<TextMesh>().text = letterReported;
    }

    /// <summary>
    /// Resets the static counter so the next load of this game starts counting from zero.
    /// </summary>
    void LoadNextGame()
    {
        questionsBeforeReload = 0;
        AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_TracingLowerCase);
    }

    #endregion

    //===============================================================================================
    #region Animations Related functions

    void stopNickNackPulse()
    {
        // Stops the nickNack and star pulses and restores their base scales of 81 and 103 by 101,
        // so the next pulse grows from the same size; it also ends the bubble trail.
        Utils.Stop(nickNack);
        nickNack.transform.localScale = new Vector3(81f, 81f, 1f);
        Utils.Stop(star);
        star.transform.localScale = new Vector3(103f, 101f, 1f);
        stopBubblesAnimation();
    }

    /// <summary>
    /// Spawns a bubble burst every 0.5 seconds from now on, until stopBubblesAnimation cancels it.
    /// </summary>
    void playBubblesAnimation()
    {
        TLCSoundManager.getSoundManager().effectBubbleTrain();
        bubbleTrain = new ArrayList();
        InvokeRepeating("createBubbles", 0f, 0.5f);
    }

    void stopBubblesAnimation()
    {	
		// Spawning is cancelled first; then every bubble still moving is stopped and destroyed,
		// and the list is dropped. A null list means no trail is active.
		CancelInvoke("createBubbles");
		
        if (bubbleTrain == null)
        {
            return;
        }

        foreach (GameObject bubble in bubbleTrain)
        {
            iTween.Stop(bubble);
            Destroy(bubble);
        }

        bubbleTrain = null;
    }

    /// <summary>
    /// Spawns 1 to 3 bubbles at the furthest matched point and sends them along the rest of the
    /// path. More bubbles means smaller and faster ones with a random offset from -20 to 19: 1
    /// bubble gets scale 0.8 at speed 126, 2 bubbles get 0.4 at 153, and 3 bubbles get 0.333 at
    /// 180.
    /// </summary>
    void createBubbles()
    {
        int startIndex = lastIndexMatched;
        if (startIndex == -1)
            startIndex = 0;

        int i = UnityEngine.Random.Range(1, 4);

        for (int j = 0; j < i; ++j)
        {
            GameObject bubble = null;

            int bubbleType = UnityEngine.Random.Range(0, 5);

            switch (bubbleType)
            {
                case 0:
                    bubble = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "BubbleYellow"));
                    break;
                case 1:
                    bubble = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "BubbleBlue"));
                    break;
                case 2:
                    bubble = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "BubbleDarkBlue"));
                    break;
                case 3:
                    bubble = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "BubbleGreen"));
                    break;
                case 4:
                    bubble = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "BubblePink"));
                    break;
                default:
                    bubble = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TLCConstants._PREFAB + "BubbleBlue"));
                    break;
            }

            Vector3 pos;

            if (startIndex >= tracingPoints.Count)
                pos = (Vector3)tracingPoints[0];
            else
                pos = (Vector3)tracingPoints[startIndex];

            int randomPosOffsetX = 0;
            int randomPosOffsetY = 0;
            float randomScaleFactor;
            float speedMultiplier;

            switch (i)
            {
                case 1:
                    randomScaleFactor = 0.8f;
                    speedMultiplier = 0.70f;
                    break;
                case 2:
                    randomScaleFactor = 0.4f;
                    speedMultiplier = 0.85f;
                    randomPosOffsetX = UnityEngine.Random.Range(-20, 20);
                    randomPosOffsetY = UnityEngine.Random.Range(-20, 20);
                    break;
                case 3:
                    randomScaleFactor = 0.333f;
                    speedMultiplier = 1f;
                    randomPosOffsetX = UnityEngine.Random.Range(-20, 20);
                    randomPosOffsetY = UnityEngine.Random.Range(-20, 20);
                    break;
                default:
                    randomScaleFactor = 0.8f;
                    speedMultiplier = 0.70f;
                    break;
            }

            pos.x = pos.x + randomPosOffsetX;
            pos.y = pos.y + randomPosOffsetY;
            pos.z = 0f;
            Vector3 scale = bubble.transform.localScale;
            scale.x = scale.x * randomScaleFactor;
            scale.y = scale.y * randomScaleFactor;

            bubbleTrain.Add(bubble);
            bubble.transform.parent = bubblesLayer.transform;
            bubble.transform.localPosition = pos;
            bubble.transform.localScale = scale;

            // The nodes copy the points from startIndex to the end, shifted by the bubble's
            // offset. A path needs more than 2 nodes, so near the end of the path no tween is
            // started.
            int count = tracingPoints.Count - startIndex;
            Vector3[] nodes = new Vector3[count];

            for (int p = startIndex; p < tracingPoints.Count; p++)
            {
                if (p == -1)
                    p = 0;
                Vector3 node = (Vector3)tracingPoints[p];
                node.x = node.x + randomPosOffsetX;
                node.y = node.y + randomPosOffsetY;
                node.z = -100f;
                nodes[p - startIndex] = node;
            }

            float speed = 180f * speedMultiplier;

            if (nodes.Length > 2)
            {
				iTween.MoveTo(bubble, iTween.Hash("path", nodes, "speed", speed, "oncomplete", "bubblePathComplete", "oncompletetarget", gameObject, "oncompleteparams", bubble, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Tween callback that removes a bubble once it reaches the end of its path.
    /// </summary>
    void bubblePathComplete(GameObject bubble)
    {
        bubbleTrain.Remove(bubble);
        Destroy(bubble);
    }

    /// <summary>
    /// Stops any nickNack pulse, then pulses pinkObloo 12% larger and back every 0.35 seconds; from
    /// 68 that is 76.16.
    /// </summary>
    void PinkOblooPulsateAnimation()
    {
        stopNickNackPulse();
        Vector3 pinkOblooScale = pinkObloo.transform.localScale;
        pinkOblooScale.x *= 1.12f;
        pinkOblooScale.y *= 1.12f;
        iTween.ScaleTo(pinkObloo, iTween.Hash("scale", pinkOblooScale, "time", 0.35f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    void NickNackPulsateAnimation()
    {
        // The bubble trail runs only for paths of more than 3 points. The pulse grows nickNack by
        // 12%, from 81 to 90.72, and back.
        if (tracingPoints.Count > 3)
        {
            playBubblesAnimation();
        }

        Vector3 nickNackScale = nickNack.transform.localScale;
        nickNackScale.x *= 1.12f;
        nickNackScale.y *= 1.12f;
        iTween.ScaleTo(nickNack, iTween.Hash("scale", nickNackScale, "time", 0.3f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    void StarPulsateAnimation()
    {
        // Grows the star by 12% and back, for example from 103 to 115.36 in x.
        Vector3 starScale = star.transform.localScale;
        starScale.x *= 1.12f;
        starScale.y *= 1.12f;
        iTween.ScaleTo(star, iTween.Hash("scale", starScale, "time", 0.35f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
    }

    void TurnOFFLights()
    {
        // Switches the six lights off one by one, 0.1 seconds apart.
        LightFirstOFF();
        Invoke("LightSecondOFF", 0.1f);
        Invoke("LightThirdOFF", 0.2f);
        Invoke("LightFourthOFF", 0.3f);
        Invoke("LightFifthOFF", 0.4f);
        Invoke("LightSixthOFF", 0.5f);
    }

    void TurnONLights()
    {
        // Counts flashes since the last reset per letter or question. The first flash plays the
        // opening sound variant and the one equal to totalAlphabetParts plays the closing variant.
        // With 2 parts, the two introduction taps give opening and closing, and the two traced
        // parts give the plain variant.
        ++lightOnOFFCounter;

        if (lightOnOFFCounter == 1)
        {
            TLCSoundManager.getSoundManager().effectLights(true, false);
        }
        else if (lightOnOFFCounter == totalAlphabetParts)
        {
            TLCSoundManager.getSoundManager().effectLights(false, true);
        }
        else
        {
            TLCSoundManager.getSoundManager().effectLights(false, false);
        }

        // Lights come on 0.1 seconds apart and TurnOFFLights starts at 0.6 seconds, so the Lights
        // array needs at least six entries.
        LightFirstON();
        Invoke("LightSecondON", 0.1f);
        Invoke("LightThirdON", 0.2f);
        Invoke("LightFourthON", 0.3f);
        Invoke("LightFifthON", 0.4f);
        Invoke("LightSixthON", 0.5f);
		Invoke("TurnOFFLights", 0.6f);
    }

    void LightFirstON()
    {
        // Each single-light method is invoked by name from TurnONLights or TurnOFFLights.
        Lights[0].SetActive(true);
    }

    void LightSecondON()
    {
        Lights[1].SetActive(true);
    }

    void LightThirdON()
    {
        Lights[2].SetActive(true);
    }

    void LightFourthON()
    {
        Lights[3].SetActive(true);
    }

    void LightFifthON()
    {
        Lights[4].SetActive(true);
    }

    void LightSixthON()
    {
        Lights[5].SetActive(true);
    }

    void LightFirstOFF()
    {
        Lights[0].SetActive(false);
    }

    void LightSecondOFF()
    {
        Lights[1].SetActive(false);
    }

    void LightThirdOFF()
    {
        Lights[2].SetActive(false);
    }

    void LightFourthOFF()
    {
        Lights[3].SetActive(false);
    }

    void LightFifthOFF()
    {
        Lights[4].SetActive(false);
    }

    void LightSixthOFF()
    {
        Lights[5].SetActive(false);
    }

    #endregion

    #region Cleanup

    void UnRegisterFingerGestureEvents()
    {
        // Removes exactly the handlers that RegisterFingerGestures added.
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
    }


    void OnDisable()
    {
        // Cancels a pending question load and unhooks the static gesture events, so nothing fires
        // into this object after it is disabled or the scene reloads.
        CancelInvoke("LoadQuestionData");
        UnRegisterFingerGestureEvents();
    }

    #endregion

}
