/*
 * Runs each word-blending question: the word parts from the data manager become character objects
 * that fly in, bob in place, and can be touched and dragged by fingers. A finger down on a plain
 * character plays its select animation. A finger down on a character that carries a "char51" or
 * "char53" child also builds a floating row of the joined letters and plays the blended sound of
 * the two parts. Other scripts call counterAddition after each join; when one stage remains, it
 * lays out the whole word, and a chain of Invoke calls and iTween oncomplete callbacks highlights
 * each part before endGame clears the round and schedules the next question or game. Per-finger
 * state is kept in three dictionaries keyed by finger index, which FingerDown fills and
 * RemoveIndexes clears. Many callbacks are reached only by their string names through Invoke or
 * iTween, so renaming such a method silently breaks its chain.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Must sit on a scene object that has dataList, stageContainer and snowParticle assigned, in a
/// scene that holds an object named "Background". Start, nextQuestion and endGame form the loop
/// that repeats one question after another.
/// </summary>
public class CW_WSBGameController : MonoBehaviour {

    int levelNumber;                // Store the current level number
    /// <summary>
    /// Set to the number of word parts at the start of each question and decremented by
    /// counterAddition. setPosition uses it to choose between the two-character and three-character
    /// layouts, and reaching 1 starts the end sequence.
    /// </summary>
    public int stagesNeeded;        // Store the stages needed to be completed for each level
    /// <summary>
    /// Reset to 0 and then set to the part count at the start of each question.
    /// </summary>
    public int completeCharCount;   // Store the total count of characters in the stage

    private int dragFingerIndex = -1;                   // Store the current dragged finger index

    /// <summary>
    /// Parsed once in Start. Only its "Alphabets" entry is read.
    /// </summary>
    public TextAsset dataList;                          // Plist file holding data
    /// <summary>
    /// Filled by PListManager.ParsePListFile through its ref parameter.
    /// </summary>
    Hashtable gameDataTable;                            // Game data Hashtable

    /// <summary>
    /// Holds "Characters_RGB", a list of character texture colour names, and "Character_Positions",
    /// comma-separated x values for each layout.
    /// </summary>
    Hashtable alphabets;                                // Store the alphabet Hashtable

    /// <summary>
    /// Holds one entry for each finger currently holding a character. FingerDown's ContainsValue
    /// check stops a second finger from grabbing a character that is already held.
    /// </summary>
    public Dictionary<int, GameObject> charaSelection;  // Dictionary to track finger Id and game object picked
    /// <summary>
    /// Difference between the finger's world point and the object's position at grab time. DragMove
    /// subtracts it so the grabbed spot stays under the finger instead of the object's centre
    /// snapping to it.
    /// </summary>
    public Dictionary<int, Vector2> charaOffset;        // Dictionary to track finger id and offset pos of a game object

    /// <summary>
    /// Keyed by the finger index converted to float. Lookups with an int key still match, because
    /// the int converts implicitly to the same float value.
    /// </summary>
    public Dictionary<float, Vector3> selectionPos;     // Dictionary to track finger id and selection position of an game object

    /// <summary>
    /// Word parts of the current question in play order. This order sets the char1..char3 object
    /// names, the sound order and the letter ranges used at the end.
    /// </summary>
    ArrayList alphabetGather;                           // ArrayList to store the list of alphabets/words

    /// <summary>
    /// Character objects in creation order. trayEffectMain and setPosition read fixed indexes 0 to
    /// 2, so a question needs two or three parts that produced objects.
    /// </summary>
    ArrayList charObjHolder;                            // ArrayList to store the game objects involved in the stage

    /// <summary>
    /// Holds the same character objects as charObjHolder. The touch handlers and the end sequence
    /// read it, and its Count of 2 or 3 chooses their branches.
    /// </summary>
    ArrayList tempArray;                                // Holds reference to game objects
    /// <summary>
    /// Word parts as strings, in order. Indexes 0 to 2 feed the sound calls and give the letter
    /// ranges that letterRotFinalChar1..3 cut out of the final word.
    /// </summary>
    ArrayList fullNameWords;                            // Store the alphabets/words class by class

    /// <summary>
    /// Entry 0 holds the two x values for a two-character layout; entry 1 holds three x values for
    /// the three-character layout.
    /// </summary>
    ArrayList character_Positions;                      // ArrayList of character positions for each stage

    /// <summary>
    /// One TextMesh letter object for each character of wordName, in order. endingLetters and
    /// letterRotFinalChar1..3 address it by running character offsets.
    /// </summary>
    ArrayList finalLetterHolderArray;                   // Hold the final letter objects to make them skew each other
    /// <summary>
    /// Rebuilt on every half join. It holds the "bigLetter" container so that FingerUp and
    /// counterAddition can destroy it.
    /// </summary>
    ArrayList twoLetterContainer;

    /// <summary>
    /// Receives one letter-group container per word part, added in order by letterRotFinalChar1..3.
    /// endGame indexes it with the character index, so it must hold one entry per character before
    /// endGame runs.
    /// </summary>
    ArrayList skewedLetterHolder;                       // Hold the detached join letter objects to make them skew each other

    /// <summary>
    /// Boxed finger indexes released within the last 0.3 seconds. FingerDown ignores a finger
    /// listed here, so a fast re-tap with the same finger does not count as a new selection.
    /// </summary>
    ArrayList tempDoubleSelectionObjs;

    /// <summary>
    /// All parts joined in order; for example "sh" + "i" + "p" gives "ship". It is passed to every
    /// sound call. It starts as null each question, and += on a null string gives just the added
    /// text.
    /// </summary>
    public string wordName;                             // Store the current question word
    /// <summary>
    /// Counts every question started since this component was created. endGame compares it with the
    /// teacher frequency to choose between the next question and the next game.
    /// </summary>
    int questionPlayed;

    public GameObject stageContainer;                   // Root level object of the game
    public GameObject snowParticle;                     // Particle object reference
    public GameObject globalLetterContainer;            // Final word display object

    /// <summary>
    /// While true, FingerDown, FingerUp and DragBegin do nothing, and DragMove ends the drag at
    /// once. Other scripts can set it because it is public. It is cleared at question start and
    /// each time upDownMovement1 runs.
    /// </summary>
    public bool collisionCheck;                         // Check for letter collision
    bool noError;                                       // Error checker
    /// <summary>
    /// Set once only one stage remains. It blocks every touch handler until nextQuestion clears it.
    /// </summary>
    bool endCheck;                                      // Check for end of stage/level
    /// <summary>
    /// Stays false for three seconds after a question starts, so input cannot disturb the intro
    /// flight. touchEnableFunction then sets it.
    /// </summary>
    bool enableTouch;

    private CW_WSBDataManager dataManager;              // Stores a reference to the CW_WSBDataManager class object

    /// <summary>
    /// Sets up the game based on some initial information fetched from the data manager
    /// </summary>
    void Start() {
        // Parse plist level data, and check for any errors
        noError = PListManager.ParsePListFile(dataList.text, ref gameDataTable);

        // Create CW_WSBDataManager Instance
        dataManager = new CW_WSBDataManager(AGGameIndex.k_CircusWorld_SoundingOutWords);

        // If there is no errors in the plist file
        if (noError) {
            // If the plist reported an error this is skipped, and alphabets stays unset for
            // nextQuestion.
            alphabets = (Hashtable)gameDataTable["Alphabets"];
        }

        // Initialize all the sound sources
        CW_WSBSoundManager.getSoundManager().initializesources();

        // Start the first question
        nextQuestion();
    }

    void Update() {

    }

    /// <summary>
    /// Called once from Start and later by Invoke from endGame. It must therefore replace every
    /// collection and flag the previous round used before it fetches and builds the next question.
    /// It ends by scheduling touch enabling and the repeating idle effect, which endGame cancels
    /// before calling this method again.
    /// </summary>
    void nextQuestion() {

        // Initialize all the arrays and Dictionaries used to track and store information on the game objects
        charaSelection = new Dictionary<int, GameObject>();
        charaOffset = new Dictionary<int, Vector2>();
        selectionPos = new Dictionary<float, Vector3>();

        // Reset the position of the stage container
        stageContainer.transform.position = new Vector3(0f, 0f, -100f);

        // Receives the list of character texture colour names.
        ArrayList levels;
        alphabetGather = new ArrayList();
        charObjHolder = new ArrayList();
        character_Positions = new ArrayList();
        tempArray = new ArrayList();             // keeps the character objects
        fullNameWords = new ArrayList();
        skewedLetterHolder = new ArrayList();

        tempDoubleSelectionObjs = new ArrayList();

        // Null, so the += loop below builds the word from scratch.
        wordName = null;
        endCheck = false;
        collisionCheck = false;
        completeCharCount = 0;
        enableTouch = false;
        // Counted before the question plays, so the first question already makes it 1.
        ++questionPlayed;
        Hashtable plainAlpha = new Hashtable();

        // Fetch the next question to be played
        dataManager.fetchNextQuestionData();

        // Fetch the appropriate data (questionData) associated with the next question and store it in the relevant
        // local variable

        alphabetGather = dataManager.currentAlphabets;   // Store the gathered alphabets

        // Character textures available
        levels = (ArrayList)alphabets["Characters_RGB"];

        //Character Positions
        character_Positions = (ArrayList)alphabets["Character_Positions"];

        // Randomise a character texture color
        int textureRandom = UnityEngine.Random.Range(0, 5);
        // The int overload of Random.Range excludes the upper bound, so the index is 0 to 4 and
        // "Characters_RGB" needs at least five entries. Every character in this question uses the
        // same colour.
        string characterColor = (String)levels[textureRandom];  // Store the chosen random character texture

        // calculate the number of stages needed for this level, based on available alphabet
        stagesNeeded = alphabetGather.Count;

        // Store the complete character count for the level load
        completeCharCount = stagesNeeded;

        // Starts at 1, so the objects are named char1, char2 and char3. FingerDown compares
        // against those exact names.
        int objCount = 1;               // For naming game objects created

        // Create the snow particle effect
        snowParticle = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/CW_SB_SnowEffect")) as GameObject;
        // Placed at z -20, in front of the stage container, which sits at z -100.
        snowParticle.transform.position = new Vector3(0f, 0f, -20f);

        // Looked up by name each question, so the scene must keep an object with exactly this
        // name.
        GameObject bgObj = UnityEngine.GameObject.Find("Background");

        // Set the background texture to be available with the appropriate color
        float rand = UnityEngine.Random.Range(1, 3);
        // Random.Range(1, 3) uses the int overload and returns 1 or 2, widened to float. Each
        // background is therefore picked with even odds, and the == 1 test is exact.
        if (rand == 1) {
            bgObj.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Sprites/BG Elements/SoundBlending_BG01_iPad-hd"); ;
        }
        else {
            bgObj.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Sprites/BG Elements/SoundBlending_BG_iPad-hd");
        }

        // Logs the fetched parts for debugging.
        AGGameState.printArrayList(alphabetGather);

        // Loop over each of the acquired alphabets of the question and create character game objects
        foreach (string nameHold in alphabetGather) {

            // Hold it in fullword array
            fullNameWords.Add(nameHold);

            GameObject characterObj;

            // Store the length of the new alphabet/question names
            int nameLength = nameHold.Length;

            // Checks for the length of the alphabet/question string to produce the right character game objects
            if (nameLength == 1 || nameLength == 2 || nameLength == 3) {    
                // The prefab is chosen by part length; for example "sh" loads Character2. Each
                // object becomes a child of stageContainer, so moving the container moves every
                // character.
                characterObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CW_WordSoundBlending/Prefabs/Character{0}", nameLength))) as GameObject;
                charObjHolder.Add(characterObj);
                tempArray.Add(characterObj);        //putting character objs in an array
                characterObj.transform.parent = stageContainer.transform;

                // Set character texture based on the available RGB colors
                CW_WSBCharacterMainScript charMainScript = characterObj.GetComponent<CW_WSBCharacterMainScript>();
                charMainScript.setCharacterTexture(nameHold, characterColor);

                // Set character names
                characterObj.transform.name = "char" + (objCount).ToString();
            }
            else if (nameLength == 4 || nameLength == 5) {
                // Parts of four or five letters share the Character4 prefab. Parts of other
                // lengths create no object, yet still count toward stagesNeeded and wordName.
                nameLength = 4;
                characterObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CW_WordSoundBlending/Prefabs/Character{0}", nameLength))) as GameObject;
                charObjHolder.Add(characterObj);
                tempArray.Add(characterObj);        // Putting character objs in an array
                characterObj.transform.parent = stageContainer.transform;

                CW_WSBCharacterMainScript charMainScript = characterObj.GetComponent<CW_WSBCharacterMainScript>();
                charMainScript.setCharacterTexture(nameHold, characterColor);

                characterObj.transform.name = "char" + (objCount).ToString();
            }

            // Advances for every part, including parts that created no object, so names follow the
            // part's position in alphabetGather.
            objCount++;
        }    // End of foreach loop

        // Set the appropriate position for all the game objects based on the question received
        setPosition();

        // Storing the question words
        for (int nameCounter = 0; nameCounter < stagesNeeded; nameCounter++) {
            // stagesNeeded equals alphabetGather.Count here, so every part is appended, in order.
            wordName += ((string)fullNameWords[nameCounter]);
        }

        // Play the introduction sound
        CW_WSBSoundManager.getSoundManager().startIntroductionSound(wordName);

        // Enable touch after X seconds (we have given X seconds time)
        Invoke("touchEnableFunction", 3.0f);

        // Random Idle invoke call
        InvokeRepeating("playTrayEffect", UnityEngine.Random.Range(10, 12), UnityEngine.Random.Range(20, 25));

    } // End of nextQuestion()

    /// <summary>
    /// Allow touch input
    /// </summary>
    void touchEnableFunction() {
        // Invoked three seconds after each question starts.
        enableTouch = true;
    }

    /// <summary>
    /// Play the idle tray animation starting from the first character
    /// </summary>
    void playTrayEffect() {
        // Runs on the InvokeRepeating schedule set in nextQuestion, first after 10 to 11 seconds
        // and then every 20 to 24 seconds, until endGame cancels it.
        Debug.Log("Called once");
        // Always starts the idle effect at the first character.
        trayEffectMain((GameObject)charObjHolder[0]);
    }

    // Idle animation
    public void trayEffectMain(GameObject ob) {

        // 2 object scenario
        if (charObjHolder.Count == 2) {
            // trayEffect receives the next character, this character's 1-based position and the
            // total count. The last character passes itself as the target; for two characters,
            // char1 passes (char2, 1, 2) and char2 passes (char2, 2, 2).
            GameObject characterObj1 = (GameObject)charObjHolder[0];

            CW_WSBCharacterMainScript push_script1_Char1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();

            GameObject characterObj2 = (GameObject)charObjHolder[1];

            CW_WSBCharacterMainScript push_script1_Char2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();

            if (ob == characterObj1) {
                push_script1_Char1.trayEffect(characterObj2, 1, 2);
            } else if (ob == characterObj2) {
                push_script1_Char2.trayEffect(characterObj2, 2, 2);
            }
        } else {
            // Call functions from Texture class which carries the animations
            GameObject characterObj1 = (GameObject)charObjHolder[0];

            CW_WSBCharacterMainScript push_script1_Char1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();

            GameObject characterObj2 = (GameObject)charObjHolder[1];

            CW_WSBCharacterMainScript push_script1_Char2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();

            GameObject characterObj3 = (GameObject)charObjHolder[2];

            CW_WSBCharacterMainScript push_script1_Char3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();

            if (ob == characterObj1) {
                push_script1_Char1.trayEffect(characterObj2, 1, 3);
            } else if (ob == characterObj2) {
                push_script1_Char2.trayEffect(characterObj3, 2, 3);
            } else if (ob == characterObj3) {
                push_script1_Char3.trayEffect(characterObj3, 3, 3);
            }
        }
    }

    /// <summary>
    /// Places each character 100 units below its rest height (50 for the third) at half scale, then
    /// runs three tweens of about two seconds together: a wobble rotation, growth to full scale,
    /// and a Bezier path move. Each path move ends in upDownMovement1, which carries the character
    /// to its rest position and starts bobbing.
    /// </summary>
    void setPosition() {
        // INTRODUCTION SEQUENCE

        float slideIn = -100;

        if (stagesNeeded == 2) {
            // For example, a string "-300,300" gives x1 = -300 and x2 = 300.
            string gather = (string)character_Positions[0];
            string[] words = gather.Split(',');

            ArrayList vectorHolder = new ArrayList();       // Arraylist for vertical and horizontal position of both the characters

            foreach (string w in words) {
                vectorHolder.Add(w);
            }

            float x1 = CW_WSBConstants.GetAsFloat((string)vectorHolder[0]);
            float x2 = CW_WSBConstants.GetAsFloat((string)vectorHolder[1]);

            GameObject characterObj1 = (GameObject)charObjHolder[0];
            CW_WSBCharacterMainScript charScript1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
            // CharPosition is the character's rest position. The intro starts below it and the
            // bobbing loop returns to it.
            Vector3 CharPosition1 = charScript1.CharPosition;

            GameObject characterObj2 = (GameObject)charObjHolder[1];
            CW_WSBCharacterMainScript charScript2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
            Vector3 CharPosition2 = charScript2.CharPosition;

            // Set the position of both the characters
            characterObj1.transform.position = new Vector3(x1, CharPosition1.y - 100f, -200f);
            // The z values differ (-200 and -190) so that the characters draw in a fixed order.
            characterObj2.transform.position = new Vector3(x2, CharPosition2.y - 100f, -190f);

            // Set the scale of both the characters
            characterObj1.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            // Half scale at the start. The ScaleTo calls below grow it back to 1 over the same two
            // seconds as the path.
            characterObj2.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            // The wobble chain tilts +5 degrees in 0.5 seconds, nextRotation swings to -5 in 1
            // second, and nextRotation_Char_Last returns to 0 in 0.5 seconds, two seconds in all
            // to match the path. The second character mirrors it through nextRotation2.
            iTween.RotateTo(characterObj1, iTween.Hash("rotation", new Vector3(0f, 0f, 5f),
                                                       "time", 0.5f,
                                                       "easetype", iTween.EaseType.linear,
                                                       "oncomplete", "nextRotation",
                                                       "oncompletetarget", gameObject,
                                                       "oncompleteparams", characterObj1));

            iTween.RotateTo(characterObj2, iTween.Hash("rotation", new Vector3(0f, 0f, -5f),
                                                       "time", 0.5f,
                                                       "easetype", iTween.EaseType.linear,
                                                       "oncomplete", "nextRotation2",
                                                       "oncompletetarget", gameObject,
                                                       "oncompleteparams", characterObj2));

            // Sliding from left side to the middle and right side to the middle (First step)
            iTween.ScaleTo(characterObj1, iTween.Hash("scale", new Vector3(1f, 1f, 1f),
                                                      "time", 2.0f,
                                                      "easetype", iTween.EaseType.easeOutSine));

            iTween.ScaleTo(characterObj2, iTween.Hash("scale", new Vector3(1f, 1f, 1f),
                                                      "time", 2.0f,
                                                      "easetype", iTween.EaseType.easeOutSine));

            // Four control points: start 200 above rest height, dip, swing outward, and end 100
            // below rest height. The end point is not the rest x, so upDownMovement1 makes the
            // final move into place.
            List<Vector3> pathList1 = new List<Vector3>();

            pathList1.Add(new Vector3(-130f, CharPosition1.y + 200f, -50f));     // First point 

            pathList1.Add(new Vector3(-230f, CharPosition1.y - 50f, -50f));      // Second point

            pathList1.Add(new Vector3(-430f, CharPosition1.y - 50f, -50f));      // Third point

            // End point
            pathList1.Add(new Vector3(-230f, CharPosition1.y - 100f, -50f));

            BezierPath path1 = new BezierPath();

            path1.SetControlPoints(pathList1);

            // The sampled curve points are copied into an array because iTween's "path" argument
            // takes Vector3[].
            List<Vector3> drawingPoints01 = path1.GetDrawingPoints0();
            Vector3[] pathArray1 = new Vector3[drawingPoints01.Count];

            for (int i = 0; i < drawingPoints01.Count; i++) {
                pathArray1[i] = drawingPoints01[i];
            }



            List<Vector3> pathList2 = new List<Vector3>();

            // Mirror of the first path on the right side, with z -55 instead of -50.
            pathList2.Add(new Vector3(130f, CharPosition2.y + 200f, -55f));    // First point 

            pathList2.Add(new Vector3(230f, CharPosition2.y - 50f, -55f));     // Second point

            pathList2.Add(new Vector3(430f, CharPosition2.y - 50f, -55f));     // Third point

            // End point
            pathList2.Add(new Vector3(230f, CharPosition2.y - 100f, -55f));

            BezierPath path2 = new BezierPath();

            path2.SetControlPoints(pathList2);

            List<Vector3> drawingPoints02 = path2.GetDrawingPoints0();
            Vector3[] pathArray2 = new Vector3[drawingPoints02.Count];

            for (int i = 0; i < drawingPoints02.Count; i++) {
                pathArray2[i] = drawingPoints02[i];
            }

            // Sliding from left to right and right to left with speed control, and an up-down effect
            iTween.MoveTo(characterObj1, iTween.Hash("path", pathArray1,
                                                     "time", 2.0f,
                                                     "easetype", iTween.EaseType.linear,
                                                     "onComplete", "upDownMovement1",
                                                     "oncompletetarget", gameObject,
                                                     "oncompleteparams", characterObj1));

            // Each move passes its own object to upDownMovement1, so each character starts bobbing
            // on its own as soon as its path ends.
            iTween.MoveTo(characterObj2, iTween.Hash("path", pathArray2,
                                                     "time", 2.0f,
                                                     "easetype", iTween.EaseType.linear,
                                                     "onComplete", "upDownMovement1",
                                                     "oncompletetarget", gameObject,
                                                     "oncompleteparams", characterObj2));

            // END OF intro of object1 and object2

        } else {
            // INTRO OF object1, object2 and object3
            string gather = (string)character_Positions[1];
            // Entry 1 holds three comma-separated x values, one for each character from left to
            // right.
            string[] words = gather.Split(',');

            ArrayList vectorHolder = new ArrayList();   // Arraylist for vertical and horizontal position

            foreach (string w in words) {
                vectorHolder.Add(w);
            }

            float x1 = CW_WSBConstants.GetAsFloat((string)vectorHolder[0]);
            float x2 = CW_WSBConstants.GetAsFloat((string)vectorHolder[1]);
            float x3 = CW_WSBConstants.GetAsFloat((string)vectorHolder[2]);

            GameObject characterObj1 = (GameObject)charObjHolder[0];
            CW_WSBCharacterMainScript charScript1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
            Vector3 CharPosition1 = charScript1.CharPosition;

            GameObject characterObj2 = (GameObject)charObjHolder[1];
            CW_WSBCharacterMainScript charScript2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
            Vector3 CharPosition2 = charScript2.CharPosition;

            GameObject characterObj3 = (GameObject)charObjHolder[2];
            CW_WSBCharacterMainScript charScript3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
            Vector3 CharPosition3 = charScript3.CharPosition;

            // Set the position of all the characters
            characterObj1.transform.position = new Vector3(x1, CharPosition1.y - 100f, -200f);
            characterObj2.transform.position = new Vector3(x2, CharPosition2.y - 100f, -190f);
            // The third character starts only 50 below its rest height and uses z -180.
            characterObj3.transform.position = new Vector3(x3, CharPosition3.y - 50f, -180f);

            // Set the scale of all the characters
            characterObj1.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            characterObj2.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            characterObj3.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            // Rotate 1 and 2 one way and 3 the opposite way
            iTween.RotateTo(characterObj1, iTween.Hash("rotation", new Vector3(0f, 0f, 5f),
                                                       "time", 0.5f,
                                                       "easetype", iTween.EaseType.linear,
                                                       "oncomplete", "nextRotation",
                                                       "oncompletetarget", gameObject,
                                                       "oncompleteparams", characterObj1));

            // Characters 1 and 2 both tilt +5 and then -5 through nextRotation; character 3
            // mirrors them through nextRotation2.
            iTween.RotateTo(characterObj2, iTween.Hash("rotation", new Vector3(0f, 0f, 5f),
                                                       "time", 0.5f,
                                                       "easetype", iTween.EaseType.linear,
                                                       "oncomplete", "nextRotation",
                                                       "oncompletetarget", gameObject,
                                                       "oncompleteparams", characterObj2));

            iTween.RotateTo(characterObj3, iTween.Hash("rotation", new Vector3(0f, 0f, -5f),
                                                       "time", 0.5f,
                                                       "easetype", iTween.EaseType.linear,
                                                       "oncomplete", "nextRotation2",
                                                       "oncompletetarget", gameObject,
                                                       "oncompleteparams", characterObj3));

            // Intro steps (First step)
            iTween.ScaleTo(characterObj1, iTween.Hash("scale", new Vector3(1f, 1f, 1f),
                                                      "time", 2.0f,
                                                      "easetype", iTween.EaseType.easeOutSine));

            iTween.ScaleTo(characterObj2, iTween.Hash("scale", new Vector3(1f, 1f, 1f),
                                                      "time", 2.0f,
                                                      "easetype", iTween.EaseType.easeOutSine));

            iTween.ScaleTo(characterObj3, iTween.Hash("scale", new Vector3(1f, 1f, 1f),
                                                      "time", 2.0f,
                                                      "easetype", iTween.EaseType.easeOutSine));

            List<Vector3> pathList1 = new List<Vector3>();

            // Left path; it ends at x -400, 100 below rest height.
            pathList1.Add(new Vector3(-400f, CharPosition1.y + 200f, -50f));     //First point 

            pathList1.Add(new Vector3(-300f, CharPosition1.y - 50f, -50f));      //second point

            pathList1.Add(new Vector3(-500f, CharPosition1.y - 50f, -50f));      //third point

            //End point
            pathList1.Add(new Vector3(-400f, CharPosition1.y - 100f, -50f));

            BezierPath path1 = new BezierPath();

            path1.SetControlPoints(pathList1);

            List<Vector3> drawingPoints01 = path1.GetDrawingPoints0();
            Vector3[] pathArray1 = new Vector3[drawingPoints01.Count];

            for (int i = 0; i < drawingPoints01.Count; i++) {
                pathArray1[i] = drawingPoints01[i];
            }

            List<Vector3> pathList2 = new List<Vector3>();

            // Middle path; it starts and ends at x 0 and dips to the left between.
            pathList2.Add(new Vector3(0f, CharPosition2.y + 200f, -55f));     //First point 

            pathList2.Add(new Vector3(-100f, CharPosition2.y - 50f, -55f));      //second point

            pathList2.Add(new Vector3(-200f, CharPosition2.y - 50f, -55f));      //third point

            //End point
            pathList2.Add(new Vector3(0f, CharPosition2.y - 100f, -55f));

            BezierPath path2 = new BezierPath();

            path2.SetControlPoints(pathList2);

            List<Vector3> drawingPoints02 = path2.GetDrawingPoints0();
            Vector3[] pathArray2 = new Vector3[drawingPoints02.Count];

            for (int i = 0; i < drawingPoints02.Count; i++) {
                pathArray2[i] = drawingPoints02[i];
            }

            List<Vector3> pathList3 = new List<Vector3>();

            // Right path; it mirrors the left one at x +400, with z -60.
            pathList3.Add(new Vector3(400f, CharPosition3.y + 200f, -60f));    //First point 

            pathList3.Add(new Vector3(300f, CharPosition3.y - 50f, -60f));     //second point

            pathList3.Add(new Vector3(500f, CharPosition3.y - 50f, -60f));     //third point

            // End point
            pathList3.Add(new Vector3(400f, CharPosition3.y - 100f, -60f));

            BezierPath path3 = new BezierPath();

            path3.SetControlPoints(pathList3);

            List<Vector3> drawingPoints03 = path3.GetDrawingPoints0();
            Vector3[] pathArray3 = new Vector3[drawingPoints03.Count];

            for (int i = 0; i < drawingPoints03.Count; i++) {
                pathArray3[i] = drawingPoints03[i];
            }

            iTween.MoveTo(characterObj1, iTween.Hash("path", pathArray1,
                                                     "time", 2.0f,
                                                     "easetype", iTween.EaseType.linear,
                                                     "onComplete", "upDownMovement1",
                                                     "oncompletetarget", gameObject,
                                                     "oncompleteparams", characterObj1));

            iTween.MoveTo(characterObj2, iTween.Hash("path", pathArray2,
                                                     "time", 2.0f,
                                                     "easetype", iTween.EaseType.linear,
                                                     "onComplete", "upDownMovement1",
                                                     "oncompletetarget", gameObject,
                                                     "oncompleteparams", characterObj2));

            iTween.MoveTo(characterObj3, iTween.Hash("path", pathArray3,
                                                     "time", 2.0f,
                                                     "easetype", iTween.EaseType.linear,
                                                     "onComplete", "upDownMovement1",
                                                     "oncompletetarget", gameObject,
                                                     "oncompleteparams", characterObj3));
        }
    } // End of setPosition()

    /// <summary>
    /// Second leg of the wobble: swings to -5 degrees over 1 second, then hands off to
    /// nextRotation_Char_Last.
    /// </summary>
    void nextRotation(GameObject characterObj1) {
        iTween.RotateTo(characterObj1, iTween.Hash("rotation", new Vector3(0f, 0f, -5f),
                                                   "time", 1.0f,
                                                   "easetype", iTween.EaseType.linear,
                                                   "oncomplete", "nextRotation_Char_Last",
                                                   "oncompletetarget", gameObject,
                                                   "oncompleteparams", characterObj1));
    }

    /// <summary>
    /// Mirror of nextRotation for characters that first tilted to -5: swings to +5 over 1 second.
    /// </summary>
    void nextRotation2(GameObject characterObj2) {
        iTween.RotateTo(characterObj2, iTween.Hash("rotation", new Vector3(0f, 0f, 5f),
                                                   "time", 1.0f,
                                                   "easetype", iTween.EaseType.linear,
                                                   "oncomplete", "nextRotation_Char_Last",
                                                   "oncompletetarget", gameObject,
                                                   "oncompleteparams", characterObj2));
    }

    /// <summary>
    /// Final leg: returns the rotation to 0 over 0.5 seconds. The wobble ends here.
    /// </summary>
    void nextRotation_Char_Last(GameObject characterObj) {
        iTween.RotateTo(characterObj, iTween.Hash("rotation", new Vector3(0f, 0f, 0f),
                                                   "time", 0.5f,
                                                   "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Entry point of the bobbing loop. It moves to 10 above the rest position over 1 second, and
    /// then upDownMovement2 and updownMovement3 alternate forever. Each step checks characterCheck
    /// first, and when it is true the character's tweens are stopped and the loop ends.
    /// </summary>
    void upDownMovement1(GameObject characterOb) {

        // Each intro end and each dragChecker call pass through here, so this is where touch input
        // is unblocked again.
        collisionCheck = false;

        CW_WSBCharacterMainScript charMain = characterOb.GetComponent<CW_WSBCharacterMainScript>();

        if (charMain == null) {
            return;
        }

        Vector3 CharPosition = charMain.CharPosition;

        if (charMain.characterCheck == false) {

            // The int overload excludes the upper bound, so val is 0 and the first bob starts with
            // no delay.
            int val = UnityEngine.Random.Range(0, 1);

            iTween.MoveTo(characterOb, iTween.Hash("position", new Vector3(CharPosition.x, CharPosition.y + 10f, CharPosition.z),
                                                   "time", 1.0f,
                                                   "easetype", iTween.EaseType.linear,
                                                   "onComplete", "upDownMovement2",
                                                   "oncompletetarget", gameObject,
                                                   "oncompleteparams", characterOb,
                                                   "delay", val));
        }
        else {
            iTween.Stop(characterOb);
        }
    }

    /// <summary>
    /// Moves 30 down from the current position. With a rest y of 0, the loop goes +10, -20, +10,
    /// -20, and so on.
    /// </summary>
    void upDownMovement2(GameObject characterOb) {

        CW_WSBCharacterMainScript charMain = characterOb.GetComponent<CW_WSBCharacterMainScript>();

        if (charMain == null) {
            return;
        }

        if (charMain.characterCheck == true) {
            iTween.Stop(characterOb);
        }
        else {
            Vector3 CharPosition = characterOb.transform.position;

            iTween.MoveTo(characterOb, iTween.Hash("position", new Vector3(CharPosition.x, CharPosition.y - 30f, CharPosition.z),
                                                   "time", 1.0f,
                                                   "easetype", iTween.EaseType.linear,
                                                   "onComplete", "updownMovement3",
                                                   "oncompletetarget", gameObject,
                                                   "oncompleteparams", characterOb));
        }
    }

    /// <summary>
    /// Moves 30 back up from the current position, then hands back to upDownMovement2.
    /// </summary>
    void updownMovement3(GameObject characterOb) {

        CW_WSBCharacterMainScript charMain = characterOb.GetComponent<CW_WSBCharacterMainScript>();

        if (charMain == null) {
            return;
        }

        if (charMain.characterCheck == true) {
            iTween.Stop(characterOb);
        }
        else {
            Vector3 CharPosition = characterOb.transform.position;

            iTween.MoveTo(characterOb, iTween.Hash("position", new Vector3(CharPosition.x, CharPosition.y + 30f, CharPosition.z),
                                                   "time", 1.0f,
                                                   "easetype", iTween.EaseType.linear,
                                                   "onComplete", "upDownMovement2",
                                                   "oncompletetarget", gameObject,
                                                   "oncompleteparams", characterOb));
        }
    }

    /// <summary>
    /// Subscribes to the static FingerGestures events while enabled. OnDisable removes the same
    /// handlers so that a disabled or destroyed controller receives no events.
    /// </summary>
    void OnEnable() {
        FingerGestures.OnFingerDragBegin += FingureGestures_OnDragBegin;
        FingerGestures.OnFingerDragMove += FingureGestures_OnDragMove;
        FingerGestures.OnFingerDragEnd += FingureGestures_OnDragEnd;

        FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(FingerGesturesOnFingerDown);
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGesturesOnFingerUp);

    }

    void OnDisable() {
        // Delegates built from the same method on the same instance compare equal, so these
        // removals take off the handlers added in OnEnable.
        FingerGestures.OnFingerDragBegin -= FingureGestures_OnDragBegin;
        FingerGestures.OnFingerDragMove -= FingureGestures_OnDragMove;
        FingerGestures.OnFingerDragEnd -= FingureGestures_OnDragEnd;

        FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(FingerGesturesOnFingerDown);
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGesturesOnFingerUp);
    }


    /// <summary>
    /// FingerUp always adds one entry and schedules one removal 0.3 seconds later, so removing the
    /// oldest entry takes the indexes out in the order they were added.
    /// </summary>
    void delayTouchForSecondTap() {
        tempDoubleSelectionObjs.RemoveAt(0);
    }

    /// <summary>
    /// Handles a new touch. After the guards it raycasts for a character, records the finger's
    /// selection, grab offset and rest position, and starts either a plain selection or a half-join
    /// blend, depending on whether the object carries a joined child character.
    /// </summary>
    void FingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos) {
        
        if (enableTouch == false) {
            return;
        }

        if (collisionCheck == true) {
            return;
        }

        if (endCheck == true) {
            return;
        }

        GameObject onSelect = PickObject(fingerPos);

        if (onSelect == null) {
            return;
        }

        // Each boxed entry is unboxed to int for the comparison.
        foreach (int item in tempDoubleSelectionObjs) {
            if (item == fingerIndex) {
                return;
            }
        }

        // A character already held by another finger cannot be grabbed again.
        if (charaSelection.ContainsValue(onSelect)) {
            return;
        }

        CW_WSBCharacterMainScript charMainScript = onSelect.GetComponent<CW_WSBCharacterMainScript>();

        if (charMainScript == null) {
            return;
        }

        // The selection is recorded before the offset and rest position. DragEnd needs both this
        // entry and a selectionPos entry to act.
        charaSelection.Add(fingerIndex, onSelect);

        if (onSelect != null) {
            // Stops the bobbing tweens so the finger alone controls the position.
            iTween.Stop(onSelect);
            Vector3 TouchNScreenPos = GetWorldPos(fingerPos);
            // For example, a finger at world (120, -80) on an object at (100, -100) stores an
            // offset of (20, 20). DragMove subtracts it, so the grabbed point stays under the
            // finger.
            charaOffset.Add(fingerIndex, new Vector2(TouchNScreenPos.x - onSelect.transform.position.x, TouchNScreenPos.y - onSelect.transform.position.y));

            // Find the child objects
            CW_WSBCharacterMainScript[] C_Renderers = onSelect.GetComponentsInChildren<CW_WSBCharacterMainScript>();

            // GetComponentsInChildren includes the object's own component, so a length of 1 means
            // no child character is attached: a plain, unjoined character.
            if (C_Renderers.Length == 1) {

                CW_WSBCharacterMainScript charMainScriptPos1 = onSelect.GetComponent<CW_WSBCharacterMainScript>();

                if (charMainScriptPos1 == null) {
                    return;
                }

                Vector3 CharPos1 = charMainScriptPos1.CharPosition;

                // The rest position recorded here is where DragEnd sends the character back.
                selectionPos.Add((float)fingerIndex, CharPos1);

                // Three characters: the untouched ones turn toward the touched one. Argument 1
                // goes to characters created after it and 2 to characters created before it, so
                // touching char2 gives char1 a 2 and char3 a 1.
                if (tempArray.Count == 3) {

                    if (onSelect.name == "char1") {
                        GameObject characterObj2 = (GameObject)tempArray[1];
                        GameObject characterObj3 = (GameObject)tempArray[2];

                        CW_WSBCharacterMainScript charMain2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
                        charMain2.lookEitherSide(1);

                        CW_WSBCharacterMainScript charMain3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
                        charMain3.lookEitherSide(1);
                    }

                    else if (onSelect.name == "char2") {
                        GameObject characterObj1 = (GameObject)tempArray[0];
                        GameObject characterObj3 = (GameObject)tempArray[2];

                        CW_WSBCharacterMainScript charMain1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
                        charMain1.lookEitherSide(2);

                        CW_WSBCharacterMainScript charMain3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
                        charMain3.lookEitherSide(1);
                    }

                    else if (onSelect.name == "char3") {
                        GameObject characterObj1 = (GameObject)tempArray[0];
                        GameObject characterObj2 = (GameObject)tempArray[1];

                        CW_WSBCharacterMainScript charMain1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
                        charMain1.lookEitherSide(2);

                        CW_WSBCharacterMainScript charMain2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
                        charMain2.lookEitherSide(2);
                    }
                }
                else {

                    // Two characters: the other one looks toward the touched one with the same 1
                    // or 2 rule.
                    if (onSelect.name == "char1") {
                        GameObject characterObj2 = (GameObject)tempArray[1];

                        CW_WSBCharacterMainScript charMain2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
                        charMain2.lookEitherSide(1);
                    }
                    else if (onSelect.name == "char2") {
                        GameObject characterObj1 = (GameObject)tempArray[0];

                        CW_WSBCharacterMainScript charMain1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
                        charMain1.lookEitherSide(2);

                    }
                }


                // Mode 1 marks a single-character selection. No letter row or part name is passed.
                charMainScriptPos1.selectAnimation(null, wordName, 1, 1, null);
            }
            else {

                // A joined character carries a child named "char51" or "char53". The branches
                // below act on parts 0 and 1 for "char51", and on parts 1 and 2 for "char53".
                for (int i = 0; i < C_Renderers.Length; i++) {

                    if (C_Renderers[i].name == "char51") {

                        CW_WSBCharacterMainScript charMainScriptPos2 = onSelect.GetComponent<CW_WSBCharacterMainScript>();

                        if (charMainScriptPos2 == null) {
                            return;
                        }

                        Vector3 CharPos2 = charMainScriptPos2.CharPosition;

                        // The rest position comes from the parent character, so the joined pair
                        // returns as one unit.
                        selectionPos.Add((float)fingerIndex, CharPos2);

                        CW_WSBCharacterMainScript charMainScriptLeft = C_Renderers[i].gameObject.GetComponent<CW_WSBCharacterMainScript>();

                        if (charMainScriptLeft == null) {
                            return;
                        }

                        // Reads the third character, so this branch needs a three-part question.
                        // That character turns toward the pair.
                        GameObject characterObj3 = (GameObject)tempArray[2];
                        CW_WSBCharacterMainScript charMain3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
                        charMain3.lookEitherSide(1);

                        // The blended sound of parts 0 and 1 starts after 0.1 seconds.
                        // counterAddition cancels it by name if the word completes first.
                        char1combTemp();
                        lettersJoinedHalf(onSelect, C_Renderers[i].gameObject, 1);

                    }
                    else if (C_Renderers[i].name == "char53") {

                        CW_WSBCharacterMainScript charMainScriptPos3 = onSelect.GetComponent<CW_WSBCharacterMainScript>();

                        if (charMainScriptPos3 == null) {
                            return;
                        }

                        Vector3 CharPos3 = charMainScriptPos3.CharPosition;

                        selectionPos.Add((float)fingerIndex, CharPos3);


                        // The first character turns toward the pair formed by parts 1 and 2.
                        GameObject characterObj1 = (GameObject)tempArray[0];
                        CW_WSBCharacterMainScript charMain1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
                        charMain1.lookEitherSide(2);


                        CW_WSBCharacterMainScript charMainScriptRight = C_Renderers[i].gameObject.GetComponent<CW_WSBCharacterMainScript>();

                        if (charMainScriptRight == null) {
                            return;
                        }

                        // The blended sound of parts 1 and 2 starts after 0.1 seconds.
                        char2combTemp();
                        lettersJoinedHalf(onSelect, C_Renderers[i].gameObject, 2);

                    }
                }
            }

        }

    } // End of FingerGesturesOnFingerDown()

    /// <summary>
    /// Builds a row of TextMesh letters spelling the two joined parts, centred between the two
    /// characters and 65 above the child. It then starts both characters' select animations in mode
    /// 2 with the row.
    /// </summary>
    public void lettersJoinedHalf(GameObject parentCharacter, GameObject childCharacter, int halfDiscriminator) {
        float widthSum = 0;
        float pos = 0;

        ArrayList leftArray = new ArrayList();
        ArrayList separatedLettersArray = new ArrayList();
        // Replaced on every call. Only the newest container stays in this list; older ones can
        // still be found through their "bigLetter" name.
        twoLetterContainer = new ArrayList();

        // Running left edges of the letters; the first letter starts at 0.
        leftArray.Add(0f);
        char[] letterSplitter = null;

        int k = 0;

        string importedLetter =  "";

        // Get the right data for the game object and its child
        CW_WSBCharacterMainScript charMainparent = parentCharacter.GetComponent<CW_WSBCharacterMainScript>();
        CW_WSBCharacterMainScript charMainChild = childCharacter.GetComponent<CW_WSBCharacterMainScript>();

        // Reset the texture color to the game material
        charMainparent.changeMaterial();
        charMainChild.changeMaterial();

        string objNameParent;
        string objNameChild;

        // When the static left-collider flag is set, the child's letters go first; otherwise the
        // parent's do.
        if (CW_WSBleftCollider1.hasCollidedFromLeft) {
            objNameParent = charMainChild.importedLetterGlobal;
            objNameChild = charMainparent.importedLetterGlobal;
        } else {
            objNameParent = charMainparent.importedLetterGlobal;
            objNameChild = charMainChild.importedLetterGlobal;
        }

        // For example, parent "sh" and child "i" give "shi", or "ish" when the flag is set.
        importedLetter = objNameParent + objNameChild;          // Join the two objects into one
        letterSplitter = importedLetter.ToCharArray();          // Convert the joined object as a character array

        // Create letter container with letter objects
        GameObject twoLetterContainerObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer")) as GameObject;
        // The name lets FingerUp, dragChecker and counterAddition find this container with
        // GameObject.Find and destroy it.
        twoLetterContainerObj.name = "bigLetter";
        twoLetterContainer.Add(twoLetterContainerObj);

        // Copy all the separated letter objects into the two letter container
        foreach (char ch in letterSplitter) {

            // For individual letter to be saved in array with its local scale and text value
            GameObject twoLetterObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterObj")) as GameObject;
            // Scale 12 sets the letter size, and the rendered widths below are measured at this
            // scale.
            twoLetterObject.transform.localScale = new Vector3(12f, 12f, 1f);
            twoLetterObject.GetComponent<TextMesh>().color = new Color(255f, 255f, 255f, 255f);
            twoLetterObject.transform.name = ch.ToString();
            twoLetterObject.GetComponent<TextMesh>().text = ch.ToString();

            // Sums the rendered widths so the row can be centred.
            widthSum = widthSum + twoLetterObject.renderer.bounds.size.x;

            separatedLettersArray.Add(twoLetterObject);

        }

        // Each letter is centred at its left edge + half its width - widthSum / 2 + 5. With widths
        // 20 and 30 (sum 50), the first letter lands at 10 + (0 - 25) + 5 = -10 and the second at
        // 15 + (20 - 25) + 5 = 15.
        foreach (GameObject letter in separatedLettersArray) {

            float yPos = 330f;
            pos = (float)leftArray[k];

            Vector3 letterObjPos = letter.transform.position;

            // Change the position of all the letter objects
            letter.transform.localPosition = new Vector3((((letter.renderer.bounds.size.x) / 2) + (pos - (widthSum / 2))) + 5, yPos + letterObjPos.y, -100);
            // This letter's right edge becomes the next letter's left edge.
            leftArray.Add(letter.renderer.bounds.size.x + pos);

            // Parent all the letter objects to the letter container (so that all the letter objects are together)
            letter.transform.parent = twoLetterContainerObj.transform;

            k = k + 1;

        } // End of foreach loop

        Vector3 parentPos = parentCharacter.transform.position;         // first chracter position, regardless
        Vector3 childPos = childCharacter.transform.position;           // second chracter position, regardless
        // For example, characters at x -230 and 230 put the row at x 0.
        float middle = (parentPos.x + childPos.x) / 2;                  // the point between the first and second character

        // Sets the position to be in the middle of the two characters
        twoLetterContainerObj.transform.parent = childCharacter.transform;
        // The row is parented to the child, so it moves with the pair while being dragged. Only x
        // and y are set; the prefab's z is kept.
        twoLetterContainerObj.transform.position = new Vector3(middle, childPos.y + 65, twoLetterContainerObj.transform.position.z);

        // In both cases the parent gets role 1 and the child role 2. Both receive the letter row
        // and objNameParent, the part placed first in the row.
        if (CW_WSBleftCollider1.hasCollidedFromLeft) {
            charMainparent.selectAnimation(separatedLettersArray, wordName, 2, 1, objNameParent);
            charMainChild.selectAnimation(separatedLettersArray, wordName, 2, 2, objNameParent);
        } else {
            charMainparent.selectAnimation(separatedLettersArray, wordName, 2, 1, objNameParent);
            charMainChild.selectAnimation(separatedLettersArray, wordName, 2, 2, objNameParent);
        }

    }


    // Triggered when finger touch is released
    void FingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {

        if (enableTouch == false) {
            return;
        }

        if (collisionCheck == true) {
            return;
        }

        if (endCheck == true) {
            return;
        }

        // Only a finger that grabbed a character in FingerDown gets past this point.
        GameObject cubeObject = null;

        if (charaSelection.ContainsKey(fingerIndex)) {
            cubeObject = charaSelection[fingerIndex];
        }
        else {
            return;
        }

        // Always true here, because endCheck was already checked above.
        if (endCheck == false) {

            CW_WSBCharacterMainScript selectedScript = cubeObject.GetComponent<CW_WSBCharacterMainScript>();

            if (selectedScript == null) {
                return;
            }

            // Blocks this finger index for 0.3 seconds so a quick re-tap is ignored by FingerDown.
            tempDoubleSelectionObjs.Add(fingerIndex);

            Invoke("delayTouchForSecondTap", 0.3f);

            selectedScript.unselectObj();

            CW_WSBCharacterMainScript[] C_Renderers = cubeObject.GetComponentsInChildren<CW_WSBCharacterMainScript>();
            foreach (CW_WSBCharacterMainScript item in C_Renderers) {
                // For a joined pair, the half is also unselected and the floating letter row is
                // destroyed, both the copy found by name and the one in twoLetterContainer.
                if (item.name == "char51" || item.name == "char53") {

                    CW_WSBCharacterMainScript charMainScript = item.gameObject.GetComponent<CW_WSBCharacterMainScript>();

                    if (charMainScript == null) {
                        return;
                    }

                    charMainScript.unselectObj();

                    Destroy(GameObject.Find("bigLetter"));

                    for (int b = 0; b < twoLetterContainer.Count; b++) {
                        Destroy((GameObject)twoLetterContainer[b]);
                    }
                }

            }
            // Restarts bobbing toward the rest position right away, without waiting for a drag
            // end.
            dragChecker(cubeObject);


            StopCoroutine("RemoveIndexes");
            // Clears this finger's dictionary entries after 0.2 seconds, after any drag end that
            // arrives with the release.
            StartCoroutine(RemoveIndexes(fingerIndex, 0.2f));

        }
        else {
            return;
        }
        return;
    }  // End of FingerGesturesOnFingerUp()

    // Triggered when a touch on a game object begins
    void FingureGestures_OnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 delta) {

        if (endCheck == true) {
            return;
        }

        if (enableTouch == false) {
            return;
        }

        if (collisionCheck == true) {
            return;
        }

        GameObject cubeObject = null;
        if (charaSelection.ContainsKey(fingerIndex)) {
            cubeObject = charaSelection[fingerIndex];
        }
        else {
            return;
        }

        // FingerDown records an offset for each finger it selects, so for those fingers the method
        // stops here. The stop and the script check below run only when the offset is missing.
        if (charaOffset.ContainsKey(fingerIndex)) {
            return;
        }

        if (cubeObject != null) {
            iTween.Stop(cubeObject);
        }

        CW_WSBCharacterMainScript charMain = cubeObject.GetComponent<CW_WSBCharacterMainScript>();

        if (charMain == null) {
            return;
        }

    } // End of FingureGestures_OnDragBegin()

    /// <summary>
    /// Delays the blended sound of parts 0 and 1 by 0.1 seconds. It is scheduled by name so
    /// counterAddition can cancel it.
    /// </summary>
    public void char1combTemp() {
        Invoke("character1combine", 0.1f);
    }

    /// <summary>
    /// Same as char1combTemp, for parts 1 and 2.
    /// </summary>
    public void char2combTemp() {
        Invoke("character2combine", 0.1f);
    }

    public void character1combine() {
        // Plays the blend of the first two parts in the context of the whole word.
        CW_WSBSoundManager.getSoundManager().halfLetterSound((string)fullNameWords[0], (string)fullNameWords[1], wordName);
    }

    public void character2combine() {
        // Reads the third part, so it is used only for three-part words.
        CW_WSBSoundManager.getSoundManager().halfLetterSound((string)fullNameWords[1], (string)fullNameWords[2], wordName);
    }

    public void completeLetterSound() {
        // Scheduled by counterAddition 0.4 seconds after the last join.
        CW_WSBSoundManager.getSoundManager().completeLetterSound(wordName);
    }

    public void sayLetters() {
        // Scheduled by counterAddition 2.2 seconds after the last join, after the completion sound
        // has started.
        CW_WSBSoundManager.getSoundManager().sayWithMe();
    }

    public void completeLetterSoundCelebration() {
        // Invoked from lastJitter once for each letter group.
        CW_WSBSoundManager.getSoundManager().celebrationSound(wordName);
    }

    /// <summary>
    /// Moves the held character to follow the finger, minus the stored offset, with its z
    /// unchanged. If another script raises collisionCheck during the drag, the drag is ended and
    /// the character is sent back.
    /// </summary>
    void FingureGestures_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
        if (endCheck == true) {
            return;
        }

        if (enableTouch == false) {
            return;
        }

        GameObject cubeObject = null;

        if (charaSelection.ContainsKey(fingerIndex)) {
            cubeObject = charaSelection[fingerIndex];
        }
        else {
            return;
        }

        CW_WSBCharacterMainScript charMain = cubeObject.GetComponent<CW_WSBCharacterMainScript>();

        if (charMain == null) {
            return;
        }

        Vector3 newWorldPos = GetWorldPos(fingerPos);

        if (collisionCheck == true) {
            // Ends the drag through the normal drag-end path, which also clears the finger's
            // entries.
            FingureGestures_OnDragEnd(fingerIndex, fingerPos);
        }

        else {
            Vector2 Offset = charaOffset[fingerIndex];
            Vector3 pos = new Vector3(newWorldPos.x - Offset.x, newWorldPos.y - Offset.y, cubeObject.transform.position.z);

            // Keeps the character at y -50 or below. For example, a finger at world y 20 with an
            // offset of -10 would give 30, which is clamped to -50.
            if (pos.y > -50) {
                pos.y = -50;
            }
            cubeObject.transform.position = pos;
        }

    } // End of FingureGestures_OnDragMove()

    /// <summary>
    /// Sends the released character back to the rest position stored at grab time over 0.7 seconds,
    /// calls dragChecker when it arrives, and clears the finger's dictionary entries.
    /// </summary>
    void FingureGestures_OnDragEnd(int fingerIndex, Vector2 fingerPos) {

        if (endCheck == true) {
            return;
        }

        GameObject cubeObject = null;

        // find the gameobject from charaselection array of key-integervariable(pickedobj)
        if (charaSelection.ContainsKey(fingerIndex)) {
            cubeObject = charaSelection[fingerIndex];
        }
        else {
            return;
        }

        Vector3 gameObjInitialPos;

        // Find game object from its position
        if (selectionPos.ContainsKey(fingerIndex)) {
            // The int key converts to the same float value used when FingerDown stored it.
            gameObjInitialPos = selectionPos[fingerIndex];
        }
        else {
            return;
        }

        CW_WSBCharacterMainScript charMainScript = cubeObject.GetComponent<CW_WSBCharacterMainScript>();

        if (charMainScript == null) {
            return;
        }

        // Animate the selected character towards its initial position
        if (cubeObject.transform.position.x < gameObjInitialPos.x - 280f) {
            charMainScript.skew(1);
        }
        else if (cubeObject.transform.position.x > gameObjInitialPos.x + 280f) {
            charMainScript.skew(2);
        }

        // dragChecker runs when the move completes, unselects the character and restarts bobbing
        // from the rest position.
        iTween.MoveTo(cubeObject, iTween.Hash("position", gameObjInitialPos,
                                              "time", 0.7,
                                              "easetype", iTween.EaseType.linear,
                                              "oncompletetarget", gameObject,
                                              "onComplete", "dragChecker",
                                              "oncompleteparams", cubeObject));

        StopCoroutine("RemoveIndexes");
        // A zero wait still resumes on a later frame, after the current event has finished with
        // the entries.
        StartCoroutine(RemoveIndexes(fingerIndex, 0f));
    } // End of FingureGestures_OnDragEnd()

    /// <summary>
    /// Removes the finger from all three dictionaries. The ContainsKey checks make a second call
    /// harmless when both FingerUp and DragEnd schedule it for the same finger.
    /// </summary>
    private IEnumerator RemoveIndexes(int fingerIndex, float waitTime) {
        yield return new WaitForSeconds(waitTime);

        if (charaOffset.ContainsKey(fingerIndex)) {
            charaOffset.Remove(fingerIndex);
        }

        if (charaSelection.ContainsKey(fingerIndex)) {
            charaSelection.Remove(fingerIndex);
        }

        if (selectionPos.ContainsKey(fingerIndex)) {
            selectionPos.Remove(fingerIndex);
        }
    }

    /// <summary>
    /// Unselect the character and its joined halves, then restart its up and down idle movement
    /// </summary>
    void dragChecker(GameObject ob) {
        // Called directly from FingerUp and as the iTween callback after a drag end, so it can run
        // twice for one release.
        CW_WSBCharacterMainScript charMainScript = ob.GetComponent<CW_WSBCharacterMainScript>();
        charMainScript.unselectObj();

        CW_WSBCharacterMainScript[] C_Renderers = ob.GetComponentsInChildren<CW_WSBCharacterMainScript>();
        foreach (CW_WSBCharacterMainScript item in C_Renderers) {
            if (item.name == "char51" || item.name == "char53") {

                CW_WSBCharacterMainScript charMainScript2 = item.gameObject.GetComponent<CW_WSBCharacterMainScript>();

                if (charMainScript2 == null) {
                    return;
                }

                charMainScript2.unselectObj();
                // Removes the floating letter row of a joined pair once it is put back.
                Destroy(GameObject.Find("bigLetter"));

            }
        }

        // characterCheck must be false before upDownMovement1 runs; otherwise that method stops
        // the tweens instead of bobbing.
        charMainScript.characterCheck = false;
        upDownMovement1(ob);
        
        return;
    }

    /// <summary>
    /// Other scripts call this after each successful join, passing the joined object. Each call
    /// takes one from stagesNeeded, and when one stage remains the word is complete. A three-part
    /// word finishes on the second call (3 to 2 to 1) and a two-part word on the first call.
    /// </summary>
    public void counterAddition(GameObject tempObjFromCollider) {

        stagesNeeded = stagesNeeded - 1;

        if (stagesNeeded == 1) {
            // Blocks all further input for this question.
            endCheck = true;

            // Pending half-blend sounds are cancelled so they cannot overlap the completion sound.
            CancelInvoke("character1combine");
            CancelInvoke("character2combine");

            Invoke("completeLetterSound", 0.4f);
            Invoke("sayLetters", 2.2f);

            Destroy(GameObject.Find("bigLetter"));

            // The field stays null until the first half join in this component's life, so it is
            // checked before use.
            if (twoLetterContainer != null) {
                for (int b = 0; b < twoLetterContainer.Count; b++) {
                    Destroy((GameObject)twoLetterContainer[b]);
                }
            }


            // The joined object must carry the character script, and its colour is reset to the
            // game material.
            CW_WSBCharacterMainScript charMainScript = tempObjFromCollider.GetComponent<CW_WSBCharacterMainScript>();

            charMainScript.changeMaterial();
            charMainScript.unselectObj();

            CW_WSBCharacterMainScript[] C_Renderers = tempObjFromCollider.GetComponentsInChildren<CW_WSBCharacterMainScript>();
            foreach (CW_WSBCharacterMainScript item in C_Renderers) {
                if (item.name == "char51" || item.name == "char53") {

                    CW_WSBCharacterMainScript childScript = item.GetComponent<CW_WSBCharacterMainScript>();

                    if (childScript == null) {
                        return;
                    }

                    childScript.changeMaterial();
                    childScript.unselectObj();
                }
            }


            // Running left edges for the full-word row, the same scheme as lettersJoinedHalf
            // without the +5 shift.
            ArrayList gather = new ArrayList();
            finalLetterHolderArray = new ArrayList();
            char[] letterReceiver = null;
            gather.Add(0f);
            int k = 0;
            int countAll = 0;
            float widthSum = 0;
            float pos = 0;

            // wordName must be set by nextQuestion before this point.
            letterReceiver = wordName.ToCharArray();

            float xCenter;
            GameObject twoLetter_DisplayContainer = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer")) as GameObject;

            foreach (char ch in letterReceiver) {

                // For individual letter to be saved in array with its local scale and text value
                GameObject twoLetterScale = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterObj")) as GameObject;
                twoLetterScale.transform.localScale = new Vector3(12f, 12f, 1f);
                twoLetterScale.GetComponent<TextMesh>().color = new Color(255f, 255f, 255f, 255f);
                twoLetterScale.transform.name = ch.ToString();
                twoLetterScale.GetComponent<TextMesh>().text = ch.ToString();

                widthSum = widthSum + twoLetterScale.renderer.bounds.size.x;

                finalLetterHolderArray.Add(twoLetterScale);

            }

            foreach (GameObject letter in finalLetterHolderArray) {
                float yPos = 330f;

                pos = (float)gather[k];

                Vector3 letterPos = letter.transform.position;

                // The same centring formula as the half-join row, so the whole word is centred on
                // the container.
                letter.transform.localPosition = new Vector3((letter.renderer.bounds.size.x) / 2 + (pos - (widthSum / 2)), yPos + letterPos.y, -100);
                gather.Add(letter.renderer.bounds.size.x + pos);


                letter.transform.parent = twoLetter_DisplayContainer.transform;

                k++;
            }

            // 3 object scenario: Work around
            // Fetches the positions of all three character objects
            GameObject characterObj1 = (GameObject)tempArray[0];
            CW_WSBCharacterMainScript charMain1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
            string importedLetter1 = charMain1.importedLetterGlobal;

            GameObject characterObj2 = (GameObject)tempArray[1];
            CW_WSBCharacterMainScript charMain2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
            string importedLetter2 = charMain2.importedLetterGlobal;

            Vector3 pos1 = characterObj1.transform.position;
            Vector3 pos2 = characterObj2.transform.position;

            // Centres the word between the outermost characters: characters 1 and 3, or 1 and 2.
            // For example, x -400 and 400 give 0.
            if (tempArray.Count == 3) {
                GameObject characterObj3 = (GameObject)tempArray[2];
                CW_WSBCharacterMainScript charMain3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
                string importedLetter3 = charMain3.importedLetterGlobal;
                Vector3 pos3 = characterObj3.transform.position;

                xCenter = ((pos1.x) + (pos3.x)) / 2;
            }

            else {
                xCenter = ((pos1.x) + (pos2.x)) / 2;
            }

            // Only x is changed; y and z keep the prefab's values.
            twoLetter_DisplayContainer.transform.position = new Vector3(xCenter, twoLetter_DisplayContainer.transform.position.y, twoLetter_DisplayContainer.transform.position.z);
            // Kept for finalLetterDisplay and endGame, which move and destroy it.
            globalLetterContainer = twoLetter_DisplayContainer;

            CW_WSBCharacterMainScript charMainScript1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
            // endingLetters receives the start index of the character's part within
            // finalLetterHolderArray. For parts "sh", "i", "p" the indexes are 0, 2 and 3.
            charMainScript1.endingLetters(finalLetterHolderArray, countAll);

            countAll = importedLetter1.Length;

            CW_WSBCharacterMainScript charMainScript2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
            charMainScript2.endingLetters(finalLetterHolderArray, countAll);

            if (tempArray.Count == 3) {
                GameObject characterObj3 = (GameObject)tempArray[2];
                CW_WSBCharacterMainScript charMain3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
                string importedLetter3 = charMain3.importedLetterGlobal;
                countAll = countAll + importedLetter2.Length;
                
                CW_WSBCharacterMainScript charMainScript3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
                charMainScript3.endingLetters(finalLetterHolderArray, countAll);
            }


            // The full word stays in place for 2.3 seconds before it moves down and the characters
            // leave.
            Invoke("finalLetterDisplay", 2.3f);

            // The snow stops as soon as the word is complete.
            Destroy(snowParticle);

        }

        return;
    } // End of counterAddition()

    /// <summary>
    /// Display the end word and move the characters off screen
    /// </summary>
    void finalLetterDisplay() {

        // Moves the finished word to (0, -200) at scale 1.2, drops every character to y -1000,
        // starts the star animation, and after 1.2 seconds begins highlighting the parts one at a
        // time.
        GameObject characterObj1 = (GameObject)tempArray[0];
        Vector3 pos1 = characterObj1.transform.position;

        GameObject characterObj2 = (GameObject)tempArray[1];
        Vector3 pos2 = characterObj2.transform.position;

        iTween.MoveTo(globalLetterContainer, iTween.Hash("position", new Vector3(0, -200f, -100),
                                                         "time", 0.5,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncompletetarget", gameObject));

        iTween.ScaleTo(globalLetterContainer, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1),
                                                          "time", 0.5,
                                                          "easetype", iTween.EaseType.linear,
                                                          "oncompletetarget", gameObject));

        if (tempArray.Count == 3) {
            GameObject characterObj3 = (GameObject)tempArray[2];
            Vector3 pos3 = characterObj3.transform.position;

            CW_WSBCharacterMainScript charScript1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
            CW_WSBCharacterMainScript charScript2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
            CW_WSBCharacterMainScript charScript3 = characterObj3.GetComponent<CW_WSBCharacterMainScript>();
            // Spotlights are removed before the characters leave the screen.
            charScript1.spotlightDestroyEnd();
            charScript2.spotlightDestroyEnd();
            charScript3.spotlightDestroyEnd();

            iTween.MoveTo(characterObj1, iTween.Hash("position", new Vector3(characterObj1.transform.position.x, -1000f, -100),
                                                     "time", 0.5,
                                                     "easetype", iTween.EaseType.linear,
                                                     "oncompletetarget", gameObject));


            iTween.MoveTo(characterObj2, iTween.Hash("position", new Vector3(characterObj2.transform.position.x, -1000f, -100),
                                                     "time", 0.5,
                                                     "easetype", iTween.EaseType.linear,
                                                     "oncompletetarget", gameObject));

            iTween.MoveTo(characterObj3, iTween.Hash("position", new Vector3(characterObj3.transform.position.x, -1000f, -100),
                                                     "time", 0.5,
                                                     "easetype", iTween.EaseType.linear,
                                                     "oncompletetarget", gameObject));

        }
        else {
            CW_WSBCharacterMainScript charScript1 = characterObj1.GetComponent<CW_WSBCharacterMainScript>();
            CW_WSBCharacterMainScript charScript2 = characterObj2.GetComponent<CW_WSBCharacterMainScript>();
            charScript1.spotlightDestroyEnd();
            charScript2.spotlightDestroyEnd();

            // Character gameobject position going far down
            iTween.MoveTo(characterObj1, iTween.Hash("position", new Vector3(characterObj1.transform.position.x, -1000f, -100),
                                                     "time", 0.5,
                                                     "easetype", iTween.EaseType.linear,
                                                     "oncompletetarget", gameObject));

            iTween.MoveTo(characterObj2, iTween.Hash("position", new Vector3(characterObj2.transform.position.x, -1000f, -100),
                                                     "time", 0.5,
                                                     "easetype", iTween.EaseType.linear,
                                                     "oncompletetarget", gameObject));
        }

        // Fixed screen position for the shared star reward animation.
        AGGameState.AnimateStarFromPosition(new Vector3(35f, 204f, -20f));
        // After 1.2 seconds the per-part highlight chain starts, once the characters have gone.
        Invoke("letterRotFinalChar1", 1.2f);

    } //End of finalLetterDisplay()

    void firstLetterSound() {
        // Says the first part on its own. Scheduled from letterRotFinalChar1.
        CW_WSBSoundManager.getSoundManager().singleWordSound((string)fullNameWords[0], wordName);
    }

    void secondLetterSound() {
        // Says the second part on its own. Scheduled from letterRotFinalChar2.
        CW_WSBSoundManager.getSoundManager().singleWordSound((string)fullNameWords[1], wordName);
    }

    void thirdLetterSound() {
        // Says the third part on its own. Scheduled from letterRotFinalChar3.
        CW_WSBSoundManager.getSoundManager().singleWordSound((string)fullNameWords[2], wordName);
    }

    /// <summary>
    /// Animation for the first character
    /// </summary>
    void letterRotFinalChar1() {

        // Takes the first part's letters from the final word, tints them, groups them under a new
        // container, and rocks the group to 10 degrees while its sound plays. When the rotation
        // finishes, letterRotFinalChar2 runs.
        string counter1 = (string)fullNameWords[0];
        int countAll = 0;
        float widthSum = 0;
        ArrayList seperatedLettersArray = new ArrayList();
        GameObject twoLetter_DisplayContainer = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer")) as GameObject;

        for (int i = 0; i < counter1.Length; i++) {
            GameObject letterObj = (GameObject)finalLetterHolderArray[countAll];

            // The ColorAdd shader lets the _Tint colour below be added over the letter colour.
            Cocos2DExtensions.SetShader(letterObj, "Unlit/ColorAdd");
            // Pink tint with alpha 0. lastJitter later resets it to white with alpha 0.
            letterObj.renderer.material.SetColor("_Tint", new Color(255.0F / 255.0F,
                                                                      155.0F / 255.0F,
                                                                      231.0F / 255.0F,
                                                                      0.0F));
            letterObj.renderer.material.SetColor("_Color", new Color(255.0F / 255.0F,
                                                                      255.0F / 255.0F,
                                                                      255.0F / 255.0F,
                                                                      255.0F / 255.0F));

            widthSum = widthSum + letterObj.renderer.bounds.size.x;
            seperatedLettersArray.Add(letterObj);
            countAll++;
        }

        // Adding the x coordinate to composite texts
        float sizeX = widthSum / 2;

        GameObject firstLetter = (GameObject)seperatedLettersArray[0];
        float value = firstLetter.renderer.bounds.size.x;

        Vector3 firstDataPoint = firstLetter.transform.position;
        // Left edge of the first letter plus half the total width. For example, a first letter
        // centred at -50 with width 20 and a total width of 60 gives -50 - 10 + 30 = -30.
        float finalValue = firstDataPoint.x - (value / 2) + sizeX;

        // The pivot sits 120 below the letters. Reparenting keeps the letters' world positions, so
        // they stay in place while rotating the container swings them around that lower point.
        twoLetter_DisplayContainer.transform.position = new Vector3(finalValue, firstDataPoint.y - 120f, firstDataPoint.z);

        foreach (GameObject letter in seperatedLettersArray) {
            letter.transform.parent = twoLetter_DisplayContainer.transform;
        }

        Invoke("firstLetterSound", 0.2f);

        // Added in part order; endGame destroys these containers by character index.
        skewedLetterHolder.Add(twoLetter_DisplayContainer);

        // Completes after a 0.2 second delay plus 0.2 seconds of turning, which moves the chain to
        // the second part.
        iTween.RotateTo(twoLetter_DisplayContainer, iTween.Hash("rotation", new Vector3(0f, 0f, 10f),
                                                                "delay", 0.2,
                                                                 "time", 0.2,
                                                                 "easetype", iTween.EaseType.linear,
                                                                 "oncompletetarget", gameObject,
                                                                 "onComplete", "letterRotFinalChar2"));

        // A short pulse to 1.05 scale; returnScale snaps the container back to 1.
        iTween.ScaleTo(twoLetter_DisplayContainer, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1f),
                                                               "delay", 0.1,
                                                               "time", 0.1,
                                                               "easetype", iTween.EaseType.linear,
                                                               "oncompletetarget", gameObject,
                                                               "oncompleteparams", twoLetter_DisplayContainer,
                                                               "onComplete", "returnScale"));

    } // End of letterRotFinalChar1()

    /// <summary>
    /// Callback target of the pulse tweens; it sets the scale back to exactly 1 with no animation.
    /// </summary>
    void returnScale(GameObject ob) {
        ob.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Animation for the second character
    /// </summary>
    void letterRotFinalChar2() {

        // Highlights the second part with a cyan tint, rocking to -10 degrees. A three-part word
        // continues with letterRotFinalChar3, and a two-part word goes on to letterRotateBack3.
        string counter1 = (string)fullNameWords[0];
        string counter2 = (string)fullNameWords[1];
        int numberOfChar = counter1.Length;
        float widthSum = 0;

        ArrayList seperatedLettersArray = new ArrayList();
        GameObject twoLetter_DisplayContainer = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer")) as GameObject;

        for (int i = 0; i < counter2.Length; i++) {
            // The index starts after the first part's letters; for parts "sh", "i" the letter "i"
            // is at index 2.
            GameObject letterObj = (GameObject)finalLetterHolderArray[numberOfChar];

            Cocos2DExtensions.SetShader(letterObj, "Unlit/ColorAdd");
            letterObj.renderer.material.SetColor("_Tint", new Color(0.0F,
                                                                      227.0F / 255.0F,
                                                                      1.0F,
                                                                      0.0F));
            letterObj.renderer.material.SetColor("_Color", new Color(1.0F,
                                                                      1.0F,
                                                                      1.0F,
                                                                      1.0F));

            widthSum = widthSum + letterObj.renderer.bounds.size.x;
            seperatedLettersArray.Add(letterObj);
            numberOfChar = numberOfChar + 1;
        }
        // Adding the x coordinate to composite texts
        float sizeX = widthSum / 2;

        GameObject firstLetter = (GameObject)seperatedLettersArray[0];
        float value = firstLetter.renderer.bounds.size.x;

        Vector3 firstDataPoint = firstLetter.transform.position;
        float finalValue = firstDataPoint.x - (value / 2) + sizeX;

        twoLetter_DisplayContainer.transform.position = new Vector3(finalValue, firstDataPoint.y - 120f, firstDataPoint.z);

        foreach (GameObject letter in seperatedLettersArray) {
            letter.transform.parent = twoLetter_DisplayContainer.transform;
        }
        // Added as the second entry of skewedLetterHolder.
        skewedLetterHolder.Add(twoLetter_DisplayContainer);    

        Invoke("secondLetterSound", 0.4f);
        // The three-character check is made here because the third part's letters exist only in
        // that case.
        if (tempArray.Count == 3) {
            iTween.RotateTo(twoLetter_DisplayContainer, iTween.Hash("rotation", new Vector3(0f, 0f, -10f),
                                                                    "delay", 0.4,
                                                                    "time", 0.5,
                                                                    "easetype", iTween.EaseType.linear,
                                                                    "oncompletetarget", gameObject,
                                                                    "onComplete", "letterRotFinalChar3"));

            iTween.ScaleTo(twoLetter_DisplayContainer, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1f),
                                                                   "delay", 0.3,
                                                                   "time", 0.1,
                                                                   "easetype", iTween.EaseType.linear,
                                                                   "oncompletetarget", gameObject,
                                                                   "oncompleteparams", twoLetter_DisplayContainer,
                                                                   "onComplete", "returnScale"));

        }
        else {
            iTween.RotateTo(twoLetter_DisplayContainer, iTween.Hash("rotation", new Vector3(0f, 0f, -10f),
                                                                    "delay", 0.4,
                                                                    "time", 0.5,
                                                                    "easetype", iTween.EaseType.linear,
                                                                    "oncompletetarget", gameObject,
                                                                    "onComplete", "letterRotateBack3"));

            iTween.ScaleTo(twoLetter_DisplayContainer, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1f),
                                                                   "delay", 0.3,
                                                                   "time", 0.1,
                                                                   "easetype", iTween.EaseType.linear,
                                                                   "oncompletetarget", gameObject,
                                                                   "oncompleteparams", twoLetter_DisplayContainer,
                                                                   "onComplete", "returnScale"));

        }
    }

    /// <summary>
    /// Animation for the third character
    /// </summary>
    void letterRotFinalChar3() {

        // Highlights the third part with the same pink tint as the first, then goes on to
        // letterRotateBack3.
        string counter1 = (string)fullNameWords[0];
        string counter2 = (string)fullNameWords[1];
        string counter3 = (string)fullNameWords[2];
        // Skips the letters of the first two parts; for "sh", "i", "p" it starts at index 3.
        int numberOfChar = counter1.Length + counter2.Length;
        float widthSum = 0;

        ArrayList seperatedLettersArray = new ArrayList();
        GameObject twoLetter_DisplayContainer = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer")) as GameObject;

        for (int i = 0; i < counter3.Length; i++) {
            GameObject letterObj = (GameObject)finalLetterHolderArray[numberOfChar];

            Cocos2DExtensions.SetShader(letterObj, "Unlit/ColorAdd");
            letterObj.renderer.material.SetColor("_Tint", new Color(255.0F / 255.0F,
                                                                      155.0F / 255.0F,
                                                                      231.0F / 255.0F,
                                                                      0.0F));
            letterObj.renderer.material.SetColor("_Color", new Color(1.0F,
                                                                      1.0F,
                                                                      1.0F,
                                                                      1.0F));

            widthSum = widthSum + letterObj.renderer.bounds.size.x;

            seperatedLettersArray.Add(letterObj);
            numberOfChar = numberOfChar + 1;
        }

        // Adding the x coordinate to composite texts
        float sizeX = widthSum / 2;

        GameObject firstLetter = (GameObject)seperatedLettersArray[0];
        float value = firstLetter.renderer.bounds.size.x;

        Vector3 firstDataPoint = firstLetter.transform.position;
        float finalValue = firstDataPoint.x - (value / 2) + sizeX;

        twoLetter_DisplayContainer.transform.position = new Vector3(finalValue, firstDataPoint.y - 120f, firstDataPoint.z);

        foreach (GameObject letter in seperatedLettersArray) {
            letter.transform.parent = twoLetter_DisplayContainer.transform;
        }

        Invoke("thirdLetterSound", 0.4f);
        skewedLetterHolder.Add(twoLetter_DisplayContainer);
        // Completes after 0.4 + 0.5 seconds, then calls letterRotateBack3.
        iTween.RotateTo(twoLetter_DisplayContainer, iTween.Hash("rotation", new Vector3(0f, 0f, -10f),
                                                                "delay", 0.4,
                                                                "time", 0.5,
                                                                "easetype", iTween.EaseType.linear,
                                                                "oncompletetarget", gameObject,
                                                                "onComplete", "letterRotateBack3"));

        iTween.ScaleTo(twoLetter_DisplayContainer, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1f),
                                                               "delay", 0.3,
                                                               "time", 0.5,
                                                               "easetype", iTween.EaseType.linear,
                                                               "oncompletetarget", gameObject,
                                                               "oncompleteparams", twoLetter_DisplayContainer,
                                                               "onComplete", "returnScale"));
    }

    /// <summary>
    /// Animate all the objects to its old position
    /// </summary>
    void letterRotateBack3() {
        // Make all of objects with rotation from previous points to zero
        foreach (GameObject obj in skewedLetterHolder) {
            // Every part container rotates back to 0 after a 0.3 second delay. Each one calls
            // lastJitter with itself when it finishes, so lastJitter runs once per part.
            iTween.RotateTo(obj, iTween.Hash("rotation", new Vector3(0f, 0f, 0f),
                                             "time", 0.5,
                                             "delay", 0.3,
                                             "easetype", iTween.EaseType.linear,
                                             "oncompletetarget", gameObject,
                                             "oncompleteparams", obj,
                                             "onComplete", "lastJitter"));
        }

        // Both are timed from when the last part finished rocking: the star burst at 1.5 seconds
        // and the cleanup at 4.8 seconds.
        Invoke("starAnim", 1.5f);
        Invoke("endGame", 4.8f);
    }

    void starAnim() {
        // The particle object is destroyed three seconds after it appears.
        GameObject starAnim = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/Success_emit01"));
        starAnim.transform.position = new Vector3(-50f, 130f, -100f);
        Destroy(starAnim, 3);
    }

    /// <summary>
    /// Zoom the letter group, play the celebration sound and reset the letter colors
    /// </summary>
    /// <param name="ob"></param>
    void lastJitter(GameObject ob) {

        // Zoom animation of the final word display object
        iTween.ScaleTo(ob, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1f),
                                       "delay", 0.5,
                                       "time", 0.2,
                                       "easetype", iTween.EaseType.linear,
                                       "oncompletetarget", gameObject,
                                       "oncompleteparams", ob,
                                       "onComplete", "returnScale"));

        Invoke("completeLetterSoundCelebration", 0.5f);

        foreach (GameObject letter in finalLetterHolderArray) {
            // Sets the added tint to zero alpha and the base colour to opaque white.
            letter.renderer.material.SetColor("_Tint", new Color(1, 1, 1, 0));
            letter.renderer.material.SetColor("_Color", new Color(1.0F, 1.0F, 1.0F, 1.0F));
        }
    }

    /// <summary>
    /// Destroy objects and prepare start for next question
    /// </summary>
    void endGame() {
        // Stops the repeating idle effect before nextQuestion starts a new one.
        CancelInvoke("playTrayEffect");

        // Destroys each character together with the part container at the same index, after half a
        // second.
        for (int i = 0; i < tempArray.Count; i++) {
            GameObject characterObj = (GameObject)tempArray[i];
            CW_WSBCharacterMainScript charMainScript = characterObj.GetComponent<CW_WSBCharacterMainScript>();

            // The half-second delay lets the last animations finish before the objects are
            // removed.
            Destroy((GameObject)tempArray[i], 0.5f);
            Destroy((GameObject)skewedLetterHolder[i], 0.5f);
        }

        Destroy(snowParticle);
        Destroy(globalLetterContainer, 0.5f);

        // Calculate the result of the last question and fetch the data associated with the game level
        if (dataManager.calculateResult()) {
            dataManager.fetchLevelData();
        }

        // The Teacher's tab frequency 

        int skillFrequencty = AGGameState.TeacherTabFrequencyForSkillID(110);

        // Check whether the number of questions played has reached the teacher's set limit, if so start a new game
        if (questionPlayed >= skillFrequencty) {
            // questionPlayed is never reset in this class, so once the limit is reached the next
            // game is loaded. Both paths wait 1.3 seconds, after the delayed destroys above.
            Invoke("nextGame", 1.3f);
        }
        else {
            Invoke("nextQuestion", 1.3f);
        }

    } // End of endGame();

    /// <summary>
    /// Calls the next game and ends the current level
    /// </summary>
    void nextGame() {
        // Hands control to the shared game loop with this game's index.
        AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_SoundingOutWords);
    }

    /// <summary>
    /// Check for raycast hit on the game characters
    /// </summary>
    /// <param name="screenpos"></param>
    /// <returns></returns>
    GameObject PickObject(Vector2 screenpos) {
        // Returns the GameObject of the first collider hit by a ray from the main camera through
        // the screen point, or null when nothing is hit. The hit may be a child object, so callers
        // check for the character script.
        Ray ray = Camera.main.ScreenPointToRay(screenpos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit)) {
            return hit.collider.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Returns the mouse point in the screen to the 3D-world
    /// </summary>
    /// <param name="screenPos"></param>
    /// <returns></returns>
    Vector3 GetWorldPos(Vector2 screenPos) {
        //the ray from the screen to the 3D-world
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // Finds where the ray meets the plane z = 0 by solving origin.z + t * direction.z = 0. For
        // example, an origin at z -1000 with direction z 1 gives t = 1000 and a point at z 0.
        float zDist = -ray.origin.z / ray.direction.z; //calculates the distance from the screen where the world point should be

        return ray.GetPoint(zDist);
    }

} // End of CW_WSBGameController class Here
