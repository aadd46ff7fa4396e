/*
 * Runs a number-tracing game. Start builds the brush and eraser, loads question data and parses
 * the tracing plist into gameData, then loads the first number one second later. Each number has
 * subparts, and each subpart has one or more paths of points. loadTracingPath turns the current
 * path into world points, puts nickNack on the first point and star on the last. Finger drags that
 * start on nickNack are checked by isPositionValid: valid moves erase the hive texture, invalid
 * ones restart the path. correctAnimation then moves to the next path, the next subpart, or the
 * next question or game.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// NUMBER TRACING game MODULE. Infrastructure script that initiates the game
/// </summary>
public class BWTN_NumberTracing : MonoBehaviour
{
    #region Public Members
    /// <summary>
    /// Renders baseTexture, the hive texture that the eraser clears along the finger's path.
    /// </summary>
    public GameObject tracedObjTopHive;
    public GameObject honey;
    public GameObject tracingObj;
    public GameObject nickNack;
    public GameObject star;
    public GameObject numbersContainer;
    public GameObject bubblesLayer;
    public GameObject bee;
    /// <summary>
    /// Extra texture passed to Drawing.PaintLine when erasing a line segment.
    /// </summary>
    public Texture2D nickNackTemp;

    /// <summary>
    /// Working copy of the hive texture for the current path. It is re-cloned from backupTexture
    /// each time a path is loaded or restarted.
    /// </summary>
    public Texture2D baseTexture = null;
    /// <summary>
    /// Snapshot taken after each completed path. A failed trace then restores the hive only back to
    /// the last completed path.
    /// </summary>
    public Texture2D backupTexture = null;
    /// <summary>
    /// Plist text parsed into gameData. It must hold a "NumbersTracingData" array of entries with
    /// "Number" and "Subparts"; each subpart has "Number", "xOffset" and "Paths".
    /// </summary>
    public TextAsset numberTracingData = null;

    /// <summary>
    /// Fresh blank canvas for each question. tracePathOnBaseTexture brushes the recorded traces
    /// onto it and SaveScreenShort encodes it as PNG.
    /// </summary>
    private  Texture2D numberCanvas = null;
    public GameObject TraceObject = null;

    #endregion


    #region Private Members
    /// <summary>
    /// Set once the next question is scheduled, so that a pending NickNackPulsateAnimation invoke
    /// returns without animating.
    /// </summary>
    private bool isNextQuestionCalled = false;

    /*
     * TRACING 
     */
    private Brush brush;

    private BWTNEraserTool eraser;
    private Samples AntiAlias = Samples.Samples4;
    private Color col = Color.black;

    /// <summary>
    /// World positions of the current path. A count of exactly 1 marks a single-dot path that is
    /// finished by a tap instead of a drag.
    /// </summary>
    private ArrayList tracingPoints = null;

    /// <summary>
    /// -1 while no drag is active. Taps are ignored during a drag, and move/end events are accepted
    /// only from this finger.
    /// </summary>
    private int dragFingerIndex = -1;
    private Vector2 dragStart;
    private Vector2 dragEnd;
    private Vector2 preDrag;
    /// <summary>
    /// 512-pixel mapping used for numberCanvas at 0.5 pixels per world unit; emptyImageRect below
    /// maps baseTexture at 1 pixel per unit.
    /// </summary>
    private Rect emptyCanvasRect = new Rect(0, 0, 512, 512);
    private Rect emptyImageRect = new Rect(0, 0, 1024, 1024);


    private Vector2 dragTextPosition;

    /// <summary>
    /// Number of subparts in the current number's data entry.
    /// </summary>
    private int totalPartsOfNumber;
    /// <summary>
    /// Number of paths in the current subpart, set by loadTracingPath.
    /// </summary>
    private int totalMidPointsOfNumber;
    private int currentPartOfNumber;
    private int currentMidTracingPointIndex;
    private int questionsPlayed = 0;
    /// <summary>
    /// Reset after every completed path, so the limit of five failures applies to one path.
    /// </summary>
    private int wrongAttempts = 0;


    /// <summary>
    /// Vector3.zero means no valid drag point yet on this path, so drag begin anchors on the path's
    /// first point.
    /// </summary>
    private Vector3 lastPosition = Vector3.zero;
    /// <summary>
    /// Holds the path's last point, where the star sits. isPositionValid uses it as the finish
    /// target.
    /// </summary>
    private Vector3 startPosition = Vector3.zero;

    /// <summary>
    /// Counts every drag begin in the question and is passed with wrongAttempts to calculateResult.
    /// </summary>
    private int attempts = 0;


    /// <summary>
    /// Furthest index of tracingPoints reached so far. The path search only looks forward from it,
    /// and createBubbles starts its bubbles here.
    /// </summary>
    private int lastIndexMatched = 0;

    private bool touchEnabled = true;

    private string currentNumber = null;

    private Hashtable currentNumberData = null;

    /// <summary>
    /// True once the current path is done. It keeps drag end from restarting the pulse animation.
    /// </summary>
    private bool shapeCompleted = false;
    /*
     * Data Manager
     */

    private BWTN_DataManager dataManager = null;

    /// <summary>
    /// One list of screen positions per completed path, replayed later onto numberCanvas.
    /// </summary>
    private ArrayList tracedPathsForScreenShort = null;

    Hashtable gameData = null;
    /// <summary>
    /// Screen positions of the trace in progress. It is replaced by a new list on failure or
    /// completion.
    /// </summary>
    private ArrayList tracingPathForSC = null;
    /// <summary>
    /// Created lazily on drag begin and destroyed at drag end or on a failed move.
    /// </summary>
    private GameObject waxParticles = null;
    private int i = 0;

    #endregion
    /*============================================================================*/
    #region Initialization
    /*============================================================================*/
    private void Start()
    {
        // Order matters: init prepares the sound sources, the data manager loads questions, and
        // the plist must be parsed before LoadNumberData reads gameData one second later.
        init();
        InitializeDataManagerInstance();
        ReadProgressionData();
        Invoke("LoadNumberData", 1.0f);
    }

    private void ReadProgressionData()
    {
        try
        {
            // An exception is only logged, and gameData keeps its previous value.
            PListManager.ParsePListFile(numberTracingData.text, ref gameData);
        }
        catch (System.Exception e)
        {
            Utils.PrintException(e);
        }
    }

    private void init()
    {
        brush = new Brush();
        eraser = new BWTNEraserTool();

        /*
         * TRACING
         */
        currentPartOfNumber = 0;
        BWTN_SoundManager.getSoundManager().initializeAudioSources();
        currentMidTracingPointIndex = 0;
        questionsPlayed = 0;
    }

    private void InitializeDataManagerInstance()        
    {
        dataManager = BWTN_DataManager.GetInstance;
        // Loads question data for this game's index before the first question is fetched.
        dataManager.ReadDataForTracingNumber_FromAllCategories(AGGameIndex.k_Beeworld_NumberTracing);
        dataManager.fetchNextQuestionData();
    }

    /*============================================================================*/
    #endregion
    /*============================================================================*/

    #region Touch Functions

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        // A tap completes a path only when it is a single-point path, the tap hits nickNack, touch
        // is on and no drag is running. It erases one dot, records the tap as the whole trace and
        // completes the path at once.
        GameObject obj = PickObject(fingerPos);
        if (touchEnabled && Utils.IsNotNull(obj) && dragFingerIndex == -1)
        {
            if (obj == nickNack && tracingPoints.Count == 1)
            {
                touchEnabled = false;
                Vector2 p1 = GetTexturePosition(fingerPos);
                EraserPoint(p1);
                tracingPathForSC = new ArrayList();
                Drawing.isOffsetInMiddleLine = true;
                tracingPathForSC.Add(fingerPos);
                correctAnimation();
            }
        }
    }

    private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        GameObject obj = PickObject(fingerPos);
        // Drags start only on an object named "nicknack" (matched by name, not by reference).
        // Single-point paths are tap-only, so drags on them are ignored.
        if (Equals(obj, null) || !obj.name.Equals("nicknack") || tracingPoints.Count == 1)
        {
            return;
        }
        StopNickNackPulsateAnimation();
        dragFingerIndex = fingerIndex;
        // Turns touch back on for a new drag. This matters after a failed move has set it off.
        touchEnabled = true;
        CancelInvoke("idleSound");
        CancelInvoke("playIdleVO");
        attempts++;
        
        // An existing trace list is kept, so a drag resumed after lifting the finger keeps
        // recording into the same trace.
        if (Equals(tracingPathForSC, null))
        {
            tracingPathForSC = new ArrayList();
            Drawing.isOffsetInMiddleLine = true;
        }
        
        Vector3 worldposition = GetWorldPos(fingerPos);
        if (waxParticles == null)
        {
            waxParticles = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("BW_NumberTracing/Prefabs/BeeWorld_wax01")) as GameObject;
        }
        

        Vector3 sittingPosition;
        // The resume point is the first path point on a fresh path, or else the position of the
        // last accepted move.
        if (lastPosition == Vector3.zero)
        {
            sittingPosition = (Vector3)tracingPoints[0];
            lastIndexMatched = 0;
        }
        else
        {
            sittingPosition = lastPosition;
        }


        float distance = Vector3.Distance(worldposition, sittingPosition);
        bool btracingTrue = false;
        // The drag anchor is set when the finger is within distanceAllowed of the resume point or
        // the raycast hit nickNack itself. Otherwise dragTextPosition keeps its earlier value.
        if (distance > 0 - BWTN_Constants.distanceAllowed  && distance < BWTN_Constants.distanceAllowed )
        {
            btracingTrue = true;
        }
        else if (obj == nickNack)
        {
            btracingTrue = true;
        }
        else
        {
            btracingTrue = false;
        }

        if (btracingTrue)
        {
        	dragTextPosition = GetTexturePosition(fingerPos);
        }
        // Updated whether or not the anchor check passed.
        lastPosition = worldposition;

    }

    private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        // Moves are handled only for the finger that began the drag, only while touch is on, and
        // only on multi-point paths.
        if (!touchEnabled || dragFingerIndex != fingerIndex || tracingPoints.Count <= 1)
        {
            return;
        }
        Vector3 worldposition = GetWorldPos(fingerPos);
        // Returns 1 when the finger advanced along the path, -1 when the path is finished and 0
        // when the finger is off the path.
        int isValidmoved = isPositionValid(worldposition);
		if(isValidmoved != 0)
        {
        	Vector2 p2 = GetTexturePosition(fingerPos);
            tracingPathForSC.Add(fingerPos);
            // Clears the line from the previous texture point to this one, then makes this point
            // the start of the next segment.
            Eraser(dragTextPosition, p2);
            dragTextPosition = p2;
            lastPosition = worldposition;
			// An int Range(0,2) gives 0 or 1, so wax particles replay on about half of the valid
			// moves.
			int random = UnityEngine.Random.Range(0,2);
			if(random == 1 && waxParticles != null)
			{	
				waxParticles.transform.position = new Vector3 (worldposition.x,worldposition.y,-30.0f);
	            waxParticles.particleSystem.Play();
			}

            // nickNack follows the finger but keeps its own depth.
            Vector3 nicknackpos = lastPosition;
            nicknackpos.z = nickNack.transform.position.z;
            nickNack.transform.position = nicknackpos;
            // The final move is still erased and recorded before the path completes.
            if (isValidmoved == -1)
            {
            	correctAnimation();
            }
        }
        else // if not a valid position
        {
            // A failed move throws away the trace and reloads the path from backupTexture. Only
            // erasing done on this path is lost.
            Drawing.isOffsetInMiddleLine = true;
            tracingPathForSC = new ArrayList();
            touchEnabled = false;
            wrongAttempts++;
            
            if (waxParticles != null)
			{	
				Destroy(waxParticles);
			}
            
            lastPosition = Vector3.zero;
            lastIndexMatched = 0;
            dragFingerIndex = -1;
            BWTN_SoundManager.getSoundManager().effectWrongTrace();
            // loadTracingPath sets touchEnabled back to true at once. It is resetting
            // dragFingerIndex to -1 that stops further moves from this drag.
            loadTracingPath(currentPartOfNumber, currentMidTracingPointIndex);
            BWTN_Bee beeScript = bee.GetComponent<BWTN_Bee>();
            beeScript.playNoAnimation();

            // At five failures the question is scored and skipped. The next question loads after
            // 0.8 s, and isNextQuestionCalled blocks any pending pulse animation.
            if (wrongAttempts >= 5)
            {
                bool levelCompleted = dataManager.calculateResult(attempts, wrongAttempts);
                if (levelCompleted == true)
                {
                    dataManager.fetchLevelData();
                }
                wrongAttempts = 0;
                ClearNumbersContainer();
                Utils.Disable(star);
                Utils.Disable(nickNack);
                lastIndexMatched = 0;
                dragFingerIndex = -1;
                isNextQuestionCalled = true;
                Invoke("LoadNumberData", 0.8f);
            }
        }
    }
    private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        if (!touchEnabled || dragFingerIndex != fingerIndex || tracingPoints.Count <= 1)
        {
            return;
        }
        
        // Wax particles exist only during a drag.
        if(Utils.IsNotNull(waxParticles))
        {
        	Destroy(waxParticles);
        }

        // If the path is unfinished, nickNack starts pulsing again after one second to prompt a
        // new drag.
        if (!shapeCompleted)
        {
            Invoke("NickNackPulsateAnimation", 1.0f);
        }

        dragFingerIndex = -1;
    }

    #endregion

    #region Picking and cordinate transformation

    /// <summary>
    /// Raycasts against colliders and returns the first object hit, or null when nothing is hit.
    /// </summary>
    GameObject PickObject(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            return hit.collider.gameObject;
        }

        return null;
    }
    /// <summary>
    /// Intersects the camera ray with the plane z = 0. The ray parameter is t = -origin.z /
    /// direction.z; for origin z -100 and direction z 1, t = 100 and the point lies at z 0. The ray
    /// must not be parallel to that plane.
    /// </summary>
    private Vector3  GetWorldPos(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float distance = -ray.origin.z/ray.direction.z;
        return ray.GetPoint(distance);
    }
    #endregion

    #region Eraser Functions
    /// <summary>
    /// Paints a Color.clear line onto baseTexture with the eraser's width and hardness. A zero end
    /// point is treated as a single point at p1. Apply uploads the change.
    /// </summary>
    private void Eraser(Vector2 p1, Vector2 p2)
    {
        Drawing.NumSamples = AntiAlias;
        if (p2 == Vector2.zero)
        {
            p2 = p1;
        }
        baseTexture = Drawing.PaintLine(p1, p2, eraser.width, Color.clear, eraser.hardness, baseTexture,nickNackTemp);
        baseTexture.Apply();
    }
    
    /// <summary>
    /// Clears one dot, used for tap-completed single-point paths.
    /// </summary>
    private void EraserPoint(Vector2 p1)
    {
        Drawing.NumSamples = AntiAlias;
        baseTexture = Drawing.Paint(p1, eraser.width, Color.clear, eraser.hardness, baseTexture);
        baseTexture.Apply();
    }
    /// <summary>
    /// Maps world coordinates onto the 1024-pixel hive texture, with the world origin at the
    /// texture centre and 1 pixel per unit. For example, world (-12.4, 30.6) gives pixel (500,
    /// 543).
    /// </summary>
    private Vector2 GetTexturePosition(Vector2 fingerPos)
    {
        Vector3 worldPos = GetWorldPos(fingerPos);
        float h2 = emptyImageRect.width / 2f;
        float v2 = emptyImageRect.height /2f;
        float pixelsInWorld = 1f;
        
        return new Vector2(Mathf.Round(pixelsInWorld * worldPos.x + h2), Mathf.Round(pixelsInWorld * worldPos.y + v2));
    }

    #endregion

    #region Shape Tracing Functions
    /// <summary>
    /// Resets per-question state, makes a fresh canvas and loads the number's hive, digits and
    /// first path, then speaks the number. fetchLevelData must run before GetNumberToBeTraced.
    /// </summary>
    void LoadNumberData()
    {
        CancelInvoke("NickNackPulsateAnimation");
        stopBubblesAnimation();
        isNextQuestionCalled = false;
        lastIndexMatched = 0;
        currentPartOfNumber = 0;
        currentMidTracingPointIndex = 0;
        // Compared in correctAnimation with the teacher frequency to decide when to switch to the
        // next game.
        questionsPlayed++;

        numberCanvas = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._sprites + "emtpyTracing")) as Texture2D;

        TraceObject.renderer.material.mainTexture = numberCanvas;
        tracedPathsForScreenShort = new ArrayList();

        dataManager.fetchLevelData();

        currentNumber = dataManager.GetNumberToBeTraced();
        int randomIndex = 0;
        string numbermatarialName = null;
        
        attempts = 0;
        wrongAttempts = 0;

        // loadAlphabetData matches data entries on the currentNumber field, not on its own
        // argument.
        loadAlphabetData(currentNumber);
        
        // An int Range(0,2) gives 0 or 1, which picks one of two spoken words for codes 21–26.
        // Other codes use "number_" plus the code; for example, "7" becomes "number_7".
        randomIndex = UnityEngine.Random.Range(0, 2);

		switch (currentNumber)
		{
            case "21":
                if (randomIndex == 0) { numbermatarialName = "word_minus"; }
                else { numbermatarialName = "word_subtraction"; }
                break;
            case "22":
                if (randomIndex == 0) {numbermatarialName = "word_addition"; }
                else { numbermatarialName = "word_plus"; }
                break;
            case "23":
                if (randomIndex == 0) { numbermatarialName = "word_multiply";} 
                else {numbermatarialName = "word_multiplication"; }
                break;
            case "24":
                if (randomIndex == 0) {numbermatarialName = "word_divide"; }
                else { numbermatarialName = "word_division"; }
                break;
            case "25":
                if (randomIndex == 0) { numbermatarialName = "word_equal"; }
                else { numbermatarialName = "word_equals"; }
                break;
            case "26":
                if (randomIndex == 0) { numbermatarialName = "word_divide"; }
                else { numbermatarialName = "word_division"; }
                break;
            default:
                numbermatarialName = "number_" + currentNumber;
                break;
		}
        
        BWTN_SoundManager.getSoundManager().VONumberToTrace(numbermatarialName);
    }

    /// <summary>
    /// Finds and clones the data entry whose "Number" equals currentNumber. If none matches,
    /// currentNumberData keeps whatever it held before.
    /// </summary>
    void loadAlphabetData(string alphabetName)
    {
        ArrayList lettersArray = (ArrayList)gameData["NumbersTracingData"];

        foreach (Hashtable number_ in lettersArray)
        {
            if (number_["Number"].Equals(currentNumber))
            {
                currentNumberData = (Hashtable)number_.Clone();
                break;
            }
        }

        if (currentNumberData != null)
        {

            ArrayList subParts = (ArrayList)currentNumberData["Subparts"];
            totalPartsOfNumber = subParts.Count;
            Debug.Log("alphabetName : "+alphabetName);
            // int.Parse throws on non-numeric text. Values below 10 or above 20 use the
            // single-digit hive and only the first subpart; 10 to 20 use the double-digit hive and
            // every subpart. For example, "7" and "22" are single, "15" is double.
            int number = int.Parse(alphabetName);
            if (number < 10 || number > 20)
            {
                baseTexture = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._sprites + "Tracing-numerals_Hive-single-digit")) as Texture2D;
                tracedObjTopHive.renderer.material.mainTexture = baseTexture;

                backupTexture = Instantiate(baseTexture) as Texture2D;
                honey.transform.localScale = new Vector3(860.0f,1024.0f,1.0f);
                Hashtable subPartInfo = (Hashtable)subParts[0];
                // This branch parses xOffset with float.Parse, while the double-digit branch uses
                // int.Parse. In double-digit entries the offsets must therefore be integer
                // strings.
                loadNumber(alphabetName, float.Parse((string)subPartInfo["xOffset"]));
            }
            else
            {
                baseTexture = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._sprites + "Tracing-numerals_Hive-double-digit")) as Texture2D;
                tracedObjTopHive.renderer.material.mainTexture = baseTexture;
                backupTexture = Instantiate(baseTexture) as Texture2D;
                honey.transform.localScale = new Vector3(1024.0f, 1024.0f, 1.0f);
                for (int i = 0; i < totalPartsOfNumber; i++)
                {
                    Hashtable subPartInfo = (Hashtable)subParts[i];
                    string n = (string)subPartInfo["Number"]; ;
                    float xOffset = int.Parse((string)subPartInfo["xOffset"]);
                    // A zero offset is replaced by fixed values for the first and later subparts.
                    // loadTracingPath applies the same values, so each path lines up with its
                    // digit.
                    if (xOffset == 0)
                    {
                        if (i == 0)
                        {
                            xOffset = -141.0f;
                        }
                        else
                        {
                            xOffset = 104.0f;
                        }
                    }
                    loadNumber(n, xOffset);
                }
            }
            // Every number starts on the first path of its first subpart.
            currentPartOfNumber = 0;
            currentMidTracingPointIndex = 0;
            loadTracingPath(currentPartOfNumber, currentMidTracingPointIndex);
        }

    }

    /// <summary>
    /// Instantiates a number prefab under numbersContainer with a texture named after the digit, or
    /// after an operator name for codes 21–26. It then shifts the prefab by xOffset on x and sets
    /// fixed y and z.
    /// </summary>
    void loadNumber(string number, float xOffset)
    {
        GameObject numGo = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._prefabs + "number")) as GameObject;
        string numberName = null;
        switch (number)
        {
            case "21":
                numberName = "minus";
                break;
            case "22":
                numberName = "plus";
                break;
            case "23":
                numberName = "multiply";
                break;
            case "24":
                numberName = "dividSimple";
                break;
            case "25":
                numberName = "equal";
                break;
            case "26":
                numberName = "divide";
                break;
            default:
                numberName = number;
                break;
        }
        Texture2D numberTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._sprites + "Tracing-numerals_" + numberName) as Texture2D;
        numGo.renderer.material.mainTexture = numberTexture;

        // The parent is set before localPosition is read, so the offset applies within the
        // container's space.
        numGo.transform.parent = numbersContainer.transform;
        Vector3 pos = numGo.transform.localPosition;

        pos.x += xOffset;
        pos.y = 0;
        pos.z = -20;
        numGo.transform.localPosition = pos;
    }

    /// <summary>
    /// Reloads the hive from backupTexture, finds the current data entry again and converts the
    /// chosen path's point strings into world positions. It then places nickNack on the first point
    /// and star on the last, and re-enables touch.
    /// </summary>
    void loadTracingPath(int subPartIndex, int midPointIndex)
    {
        ArrayList tracingPaths = null;
        ArrayList currentPath = null;
        Hashtable currentNumberSubpart = null;

        lastIndexMatched = 0;
        float tracingXOffset = 0;
		if (backupTexture != null)
        {
            // Calls Resources.UnloadUnusedAssets before the new clone is assigned.
            DestroyTexture();
            baseTexture = Instantiate(backupTexture) as Texture2D;
            tracedObjTopHive.renderer.material.mainTexture = baseTexture;
        }
        
        ArrayList lettersArray = (ArrayList)gameData["NumbersTracingData"];

        
        foreach (Hashtable pair in lettersArray)
        {
            if (pair["Number"].Equals(currentNumber))
            {
                currentNumberData = (Hashtable)pair.Clone();
                break;
            }
        }
        
        
        
        ArrayList subParts = (ArrayList)currentNumberData["Subparts"];
        // If subPartIndex is out of range, no subpart is chosen and tracingPoints keeps its
        // previous list.
        if (subPartIndex < subParts.Count)
        {
            currentNumberSubpart = (Hashtable)subParts[subPartIndex];
        }

        if (currentNumberSubpart != null)
        {
            tracingPaths = (ArrayList)currentNumberSubpart["Paths"];
            tracingXOffset = int.Parse((string)currentNumberSubpart["xOffset"]);
            // The fallback offsets apply only when there are at least two subparts, matching the
            // digit layout in loadAlphabetData.
            if (tracingXOffset == 0 && subParts.Count >= 2)
            {
                if (subPartIndex == 0)
                {
                    tracingXOffset = -141.0f;
                }
                else
                {
                    tracingXOffset = 104.0f;
                }
            }
            totalMidPointsOfNumber = tracingPaths.Count;
            // midPointIndex must be below the number of paths, or the ArrayList indexer throws.
            currentPath = (ArrayList)tracingPaths[midPointIndex];
            tracingPoints = new ArrayList();
        }

        if (currentPath != null && currentPath.Count > 0)
        {
            foreach (string point in currentPath)
            {
                // Each point string is parsed with the subpart's x offset and then converted by
                // unityPosition.
                Vector3 tracePosition = BWTN_Constants.unityPosition(BWTN_Constants.positionFromString(point, tracingXOffset));
                tracingPoints.Add(tracePosition);
            }
        }

        Utils.Enable(nickNack);
        Utils.Enable(star);
        // The path must hold at least one point.
        Vector3 nicknackpos = (Vector3)tracingPoints[0];
        nicknackpos.z = -200;
        Utils.SetLocalPosition(nickNack, nicknackpos);

        Vector3 starpos = (Vector3)tracingPoints[tracingPoints.Count - 1];
        starpos.z = -150;
        Utils.SetLocalPosition(star, starpos);
        // Stored with z -150. isPositionValid sets z to zero before it measures distances.
        startPosition = starpos;
        // A new path accepts touches at once. Clearing shapeCompleted lets drag end restart the
        // prompt pulse.
        touchEnabled = true;
        shapeCompleted = false;

        Invoke("NickNackPulsateAnimation", 1.3f);
    }
    /// <summary>
    /// Scales nickNack and star up by 10% over 0.5 s in a ping-pong loop that runs until
    /// iTween.Stop. Bubbles run only on drag paths. The scale is taken from the current size, so
    /// StopNickNackPulsateAnimation resets fixed sizes.
    /// </summary>
    void NickNackPulsateAnimation()
	{
        if (isNextQuestionCalled)
        {
            return;
        }
        StarPulsateAnimation();
        if (tracingPoints.Count > 1)
        {
            playBubblesAnimation();
        }

        Vector3 npos = nickNack.transform.localScale;
        npos.x *= 1.1f;
        npos.y *= 1.1f;
        
        iTween.ScaleTo(nickNack, iTween.Hash("scale", npos, "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject));

    }
    
    /// <summary>
    /// Stops both loops and resets the fixed rest sizes, 91×91 and 113×111.
    /// </summary>
    void StopNickNackPulsateAnimation()
    {
        iTween.Stop(nickNack);
        Utils.SetLocalScale(nickNack, new Vector3(91.0f, 91.0f, 1.0f));
        iTween.Stop(star);
        Utils.SetLocalScale(star, new Vector3(113.0f, 111.0f, 1.0f));
        stopBubblesAnimation();
    }
    
    void StarPulsateAnimation()
	{
		Vector3 spos = star.transform.localScale;
		spos.x *= 1.1f;
        spos.y *= 1.1f;
		
		iTween.ScaleTo(star, iTween.Hash("scale", spos, "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject));

    }

    /// <summary>
    /// createBubbles first runs after 0.8 s, then every 0.4 s until stopBubblesAnimation cancels
    /// it.
    /// </summary>
    void playBubblesAnimation()
    {
        BWTN_SoundManager.getSoundManager().effectBubbleTrain();
        InvokeRepeating("createBubbles", 0.8f, 0.4f);
    }

    void stopBubblesAnimation()
    {
        this.CancelInvoke("createBubbles");
        // GetComponentsInChildren includes the layer's own transform. That is why a length above 1
        // is required and the object named "BubblesLayer" is skipped.
        Transform[] bubblesLayerChildren = bubblesLayer.GetComponentsInChildren<Transform>();
        if (bubblesLayerChildren != null && bubblesLayerChildren.Length > 1)
        {
            foreach (Transform t in bubblesLayerChildren)
            {
                GameObject go = t.gameObject;
                if (Equals(go, null))
                {
                }
                else
                {
                    if (!go.name.Equals("BubblesLayer"))
                    {
                        iTween.Stop(go);
                        Destroy(t.gameObject);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Spawns 1 to 3 bubbles (int Range(1,4)), each a random one of five prefabs. They move from
    /// lastIndexMatched along the rest of the path at 180 times a speed factor. With more bubbles
    /// each is smaller and offset by -5..4; for example, 2 bubbles get scale 0.4 and speed 153.
    /// </summary>
    void createBubbles()
    {
        int endIndex = lastIndexMatched;
        if (endIndex < 0)
        {
            endIndex = 0;
        }
        int random = UnityEngine.Random.Range(1, 4);
        for (int i = 0; i < random; i++)
        {
            GameObject bubble = null;
            int randomParticle = UnityEngine.Random.Range(0, 5);
            switch (randomParticle)
            {
                case 0:
                    bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._prefabs + "Tracing-Numberals_Particle1")) as GameObject;
                    break;
                case 1:
                    bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._prefabs + "Tracing-Numberals_Particle2")) as GameObject;
                    break;
                case 2:
                    bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._prefabs + "Tracing-Numberals_Particle3")) as GameObject;
                    break;
                case 3:
                    bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._prefabs + "Tracing-Numberals_Particle4")) as GameObject;
                    break;
                case 4:
                    bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(BWTN_Constants._prefabs + "Tracing-Numberals_Particle5")) as GameObject;
                    break;
            }
            Vector3 startPos;
            // Falls back to the first point when the matched index lies beyond the path.
            if (endIndex >= tracingPoints.Count)
            {
                startPos = (Vector3)tracingPoints[0];
            }
            else
            {
                startPos = (Vector3)tracingPoints[endIndex];
            }
            int offsetX = 0;
            int offsetY = 0;
            
            float scale;
            float pathSpeed;
            switch (random)
            {
                case 1:
                    scale = 0.8f;
                    pathSpeed = 0.7f;
                    break;
                case 2:
                    scale = 0.4f;
                    pathSpeed = 0.85f;
                    offsetX = UnityEngine.Random.Range(-5, 5);
                    offsetY = UnityEngine.Random.Range(-5, 5);
                    break;
                case 3:
                    scale = 0.333f;
                    pathSpeed = 1.0f;
                    offsetX = UnityEngine.Random.Range(-5, 5);
                    offsetY = UnityEngine.Random.Range(-5, 5);
                    break;
                default:
                    scale = 0.8f;
                    pathSpeed = 0.7f;
                    break;
            }
            
            
            startPos.x+=offsetX;
            startPos.y+=offsetY;
            startPos.z = 0;
            Vector3 bubbleScale = bubble.transform.localScale;
            bubbleScale.x *= scale;
            bubbleScale.y *= scale;
            bubble.transform.parent = bubblesLayer.transform;
            bubble.transform.localPosition = startPos;
            bubble.transform.localScale = bubbleScale;
            // One waypoint per remaining point; for example, 50 points with 20 matched gives 30
            // waypoints.
            int pathLength = tracingPoints.Count-endIndex;
            Vector3[] pathLocations = new Vector3[pathLength];
            for (int j = endIndex; j < tracingPoints.Count; j++)
            {
                if(j == -1)
                {
                    j = 0;
                }
                Vector3 point = (Vector3)tracingPoints[j];
                point.x+=offsetX;
                point.y+=offsetY;
                point.z = -100;
                pathLocations[j-endIndex] = point;
            }
            float pathspeed = 180.0f*pathSpeed;
            iTween.MoveTo(bubble, iTween.Hash("path", pathLocations, "speed", pathspeed, "oncomplete", "bubblePathComplete",
                "oncompletetarget", gameObject, "oncompleteparams", bubble, "easetype", iTween.EaseType.linear));
            
        }
        
    }

    /// <summary>
    /// iTween calls this at the end of each bubble path and passes the bubble through
    /// oncompleteparams.
    /// </summary>
    void bubblePathComplete(GameObject bubble)
    {
        Destroy(bubble);
    }

    /// <summary>
    /// Returns -1 when the trace counts as finished, 1 when the position is within distanceAllowed
    /// of a point at or after lastIndexMatched (and moves lastIndexMatched there), and 0 otherwise.
    /// For 100 points, middleIndex is 50 and lastIndex is 80.
    /// </summary>
    int isPositionValid(Vector3 _position)
    {
        int returnValue = 0;

        int previousLastIndex = -1;
        
        int offPointsOffset = 20;
        Vector3 tempSPosition = startPosition;
        tempSPosition.z = 0;
        
        int middleIndex = tracingPoints.Count/2;
        int lastIndex = tracingPoints.Count-offPointsOffset;
        float startPosDist = Vector3.Distance(_position, tempSPosition);
        if (tracingPoints.Count == 1)
        {
            returnValue = -1;
            return returnValue;
        }
        // Finish case one: within half of distanceAllowed of the end point after passing the
        // middle. For example, lastIndexMatched 60 of 100 points qualifies.
        if (startPosDist > 0 - BWTN_Constants.distanceAllowed / 2f && startPosDist < BWTN_Constants.distanceAllowed / 2f && middleIndex < lastIndexMatched)
        {
            returnValue = -1;
            return returnValue;
        }
        // Finish case two: within distanceAllowedForEndingPoints of the end once the trace is
        // within the last 20 points.
        if (startPosDist > 0 - BWTN_Constants.distanceAllowedForEndingPoints && startPosDist < BWTN_Constants.distanceAllowedForEndingPoints && lastIndexMatched >= lastIndex)
        {
            returnValue = -1;
            return returnValue;
        }

        int maxNodePointsMatch = 0;
        float distanceToNearestPoint = float.MaxValue;
        // The search starts at lastIndexMatched, so a finger near only earlier points returns 0
        // and counts as off path.
        for (int index = lastIndexMatched; index < tracingPoints.Count; index++)
        {
            Vector3 node = (Vector3)tracingPoints[index];
            float distance = Vector3.Distance(_position, node);
            if (distance < distanceToNearestPoint)
            {
                distanceToNearestPoint = distance;
                maxNodePointsMatch = index;
            }
            if (maxNodePointsMatch >= lastIndexMatched && lastIndexMatched > previousLastIndex - 70 && distanceToNearestPoint > 0 - BWTN_Constants.distanceAllowed && distanceToNearestPoint < BWTN_Constants.distanceAllowed)
            {
                lastIndexMatched = maxNodePointsMatch;
                returnValue = 1;
                if (lastIndexMatched > tracingPoints.Count - 1 && lastIndexMatched > middleIndex)
                {
                    returnValue = -1;
                }
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Snapshots the erased hive into backupTexture so later failures keep this path, then stores
    /// the trace. The name isLastMidPoint is true when more paths remain, and isLastSubpart when
    /// more subparts remain. For 2 subparts of 2 paths each, the order is part 0 path 1, then part
    /// 1 path 0, then part 1 path 1, then finish.
    /// </summary>
    void correctAnimation()
    {
        Drawing.isOffsetInMiddleLine = true;
        ResetFlagsOnCorrectAnimation();
        BWTN_SoundManager.getSoundManager().effectTracingComplete();
        DestroyTexture();
        backupTexture = Instantiate(baseTexture) as Texture2D;
        tracedPathsForScreenShort.Add(tracingPathForSC);
        tracingPathForSC = new ArrayList();

        bool isLastMidPoint = currentMidTracingPointIndex < totalMidPointsOfNumber - 1;
        bool isLastSubpart = currentPartOfNumber<totalPartsOfNumber-1;
        bool isLastCompleted = (currentMidTracingPointIndex >= totalMidPointsOfNumber - 1 && !(currentPartOfNumber<totalPartsOfNumber-1));
        if (isLastMidPoint == true)
        {
            TraceRemainingSegmentsOfNumber();
        }
        else if (isLastSubpart == true)
        {
            TraceRemainingSubpartsOfNumber();
        }
		else if (isLastCompleted == true)
		{
            AnimateStarIncrement();
            
            BWTN_Bee beeScript = bee.GetComponent<BWTN_Bee>();
            beeScript.playCelebration();
            ClearNumbersContainer();
            LoadNextLevelData_IfCurrentLevelCompleted();
            isNextQuestionCalled = true;
            // After one second, LoadNextGame runs once questionsPlayed reaches the teacher
            // frequency for the category; otherwise the next question loads.
            Invoke(questionsPlayed >= AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID) ? "LoadNextGame" : "LoadNumberData", 1.0f);
		}
        // wrongAttempts is cleared after every completed path.
        wrongAttempts = 0;
    }

    private void ResetFlagsOnCorrectAnimation()
    {
        StopNickNackPulsateAnimation();
        DisableUIElements_EvvetiaStar();
        lastPosition = Vector3.zero;
        lastIndexMatched = 0;
        dragFingerIndex = -1;
        // Touch stays off until the next loadTracingPath or until the question ends.
        touchEnabled = false;
        shapeCompleted = true;
    }

    private void TraceRemainingSegmentsOfNumber()
    {
        BWTN_Bee beeScript = bee.GetComponent<BWTN_Bee>();
        beeScript.playYesAnimation();
        currentMidTracingPointIndex++;
        loadTracingPath(currentPartOfNumber, currentMidTracingPointIndex);
    }

    /// <summary>
    /// Moves to the next subpart and restarts at its first path.
    /// </summary>
    private void TraceRemainingSubpartsOfNumber()
    {
        BWTN_Bee beeScript = bee.GetComponent<BWTN_Bee>();
        beeScript.playYesAnimation();
        currentPartOfNumber++;
        currentMidTracingPointIndex = 0;
        loadTracingPath(currentPartOfNumber, currentMidTracingPointIndex);
    }

    private void DisableUIElements_EvvetiaStar()
    {
        Utils.Disable(star);
        Utils.Disable(nickNack);
    }
    
    /// <summary>
    /// Passes a PNG encoding of numberCanvas to the data manager.
    /// </summary>
    private void SaveScreenShort(){
        byte[] imageBytes = numberCanvas.EncodeToPNG();
        dataManager.saveScreenshot(imageBytes);
    }

    /// <summary>
    /// Scores the question from attempts and wrongAttempts and fetches new level data when
    /// calculateResult reports the level is complete.
    /// </summary>
    private void LoadNextLevelData_IfCurrentLevelCompleted()
    {
        bool levelCompleted = dataManager.calculateResult(attempts, wrongAttempts);
        if (levelCompleted == true)
        {
            dataManager.fetchLevelData();
        }
    }

    /// <summary>
    /// The star animates from the final point of the last path traced.
    /// </summary>
    private void AnimateStarIncrement()
    {
        int lastIndex = tracingPoints.Count - 1;
        Vector3 lastPoint = (Vector3)tracingPoints[lastIndex];
        AGGameState.AnimateStarFromPosition(lastPoint);
    }

    /// <summary>
    /// Replays every stored trace onto numberCanvas in black. A one-point trace (a tap) becomes a
    /// dot; longer traces become segments between consecutive points.
    /// </summary>
    private void tracePathOnBaseTexture()
    {
        for (int i = 0; i < tracedPathsForScreenShort.Count; i++)
        {
            ArrayList currPathArray = (ArrayList)tracedPathsForScreenShort[i];
            if (currPathArray.Count == 1)
            {
                Vector2 p1 = GetTexturePositionForCanvas((Vector2)currPathArray[0]);
                BrushPoint(p1);
            }
            else
            {
                for (int j = 0; j < currPathArray.Count - 1; j++)
                {
                    Vector2 p1 = GetTexturePositionForCanvas((Vector2)currPathArray[j]);
                    Vector2 p2 = GetTexturePositionForCanvas((Vector2)currPathArray[j + 1]);
                    Brush(p1, p2);
                }
            }
        }
    }

    /// <summary>
    /// Same line painting as Eraser, but in col with the brush, onto numberCanvas.
    /// </summary>
    private void Brush(Vector2 p1, Vector2 p2)
    {
        Drawing.NumSamples = AntiAlias;
        if (p2 == Vector2.zero)
        {
            p2 = p1;
        }
        numberCanvas = Drawing.PaintLine(p1, p2, brush.width, col, brush.hardness, numberCanvas);
        numberCanvas.Apply();
    }

    private void BrushPoint(Vector2 p1)
    {
        Drawing.NumSamples = AntiAlias;
        numberCanvas = Drawing.Paint(p1, brush.width, Color.black, brush.hardness, numberCanvas);
        numberCanvas.Apply();
    }
    
    /// <summary>
    /// Maps world coordinates onto the 512-pixel canvas at half scale around its centre. For
    /// example, world (100, -40) gives pixel (306, 236).
    /// </summary>
    private Vector2 GetTexturePositionForCanvas(Vector2 fingerPos)
    {
        Vector3 worldPos = GetWorldPos(fingerPos);
        float h2 = emptyCanvasRect.width / 2f;
        float v2 = emptyCanvasRect.height /2f;
        float pixelsInWorld = 0.5f;
        
        return new Vector2(Mathf.Round(pixelsInWorld * worldPos.x + h2), Mathf.Round(pixelsInWorld * worldPos.y + v2));
    }

    private void DestroyTexture()
    {
        Resources.UnloadUnusedAssets();
    }
    void LoadNextGame()
    {
        AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID);
        AGGameState.loadNextGameInLoop(AGGameIndex.k_Beeworld_NumberTracing);
    }

    /// <summary>
    /// Destroying children while iterating works because Unity defers Destroy to the end of the
    /// frame.
    /// </summary>
    void ClearNumbersContainer()
	{
        if (Equals(numbersContainer, null))
            return;
        foreach (Transform t in numbersContainer.transform)
        {
            Destroy(t.gameObject);
        }
    }
    #endregion

    #region Event Registration
    /// <summary>
    /// Gesture handlers are attached only while the component is enabled. OnDisable removes them
    /// from the static events.
    /// </summary>
    void OnEnable()
    {
        RegisterFingerGestureEvents();
    }

    void OnDisable()
    {
        DisableFingerGestureEvents();
    }

    void RegisterFingerGestureEvents()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;

    }

    void DisableFingerGestureEvents()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;

    }
    #endregion


}
