/*
 * Drives one letter target: a marquee balloon, a train cart or a merry-go-round seat. It grows the
 * balloon-and-letter group to show a letter, collapses it after a randomized display time, and
 * checks taps and drag ends against the main scene script. State moves from collapsed to animating
 * to displayed through iTween oncomplete callbacks, and input is ignored unless the state is
 * displayed. A target may instead show a bonus-ball board, which takes priority over the letter
 * when hit, and marquee balloons also play a burst from an 8x2 sprite sheet through delayed
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class CW_SG_ShootingTarget : MonoBehaviour {

    /// <summary>
    /// The letter last assigned. It is reported to the main scene when the target collapses, even
    /// after removeLetter has cleared the visible text.
    /// </summary>
    private string currentLetter = string.Empty;

    /// <summary>
    /// Counts display time in fixed steps per Update, not in real seconds. It is reset on every
    /// valid hit and on every timed collapse.
    /// </summary>
    public float displayTimer = 0;
    /// <summary>
    /// Set in Start to the scene's base time plus a random extra of 0.50 to 1.99, since
    /// Random.Range with ints excludes 200. This keeps targets from collapsing at the same moment.
    /// </summary>
    private float alphabetDisplayTime;
    public GameObject letter;
    public GameObject balloon;
    public GameObject bonusBallsBoard;

    private CW_SG_MainGameScene mainSceneScript;
    public TargetStates state;
    public TargetTypes type;
    public bool isOutOfScreen = false;
    /// <summary>
    /// True while this target shows the bonus-ball board instead of a letter. growBonusBallBoard
    /// sets it, and it is cleared only once the board has finished collapsing.
    /// </summary>
    private bool isCurrentlyBonusBallsTarget = false;
    private ArrayList marqueeBalloonBurstFrames;
    private ArrayList marqueeBalloonGrowFrames;

    /// <summary>
    /// One frame at 30 fps, in seconds. It serves as the spacing between burst frames, and one
    /// tenth of it is the display timer step.
    /// </summary>
    private float fps = 1.0f/30.0f;

    void Start() {
        // Requires a CW_SG_MainGameScene on the main camera; every later call into the scene goes
        // through this reference.
        mainSceneScript = Camera.main.GetComponent<CW_SG_MainGameScene>();
        displayTimer = 0;
        // Example: with a base time of 3, the limit falls between 3.5 and 4.99.
        alphabetDisplayTime = mainSceneScript.alphabetDisplayTime + UnityEngine.Random.Range(50,200) * 0.01f;
        if(type == TargetTypes.MarqueeBalloon) {
            Color marqueeBalloonColor = mainSceneScript.selectMarqueeBalloonRandomColor();
            balloon.renderer.material.color = marqueeBalloonColor;
            // The stick takes the same random colour as the balloon.
            transform.FindChild("BalloonAndLetter").transform.FindChild("BalloonStick").renderer.material.color = marqueeBalloonColor;
        }
        hideTargetsInitially();

        // bonus balls code
        hideBonusBallBoardInitially();

        // Must run before restoreBalloonFrame or correctHitAnim, because both index
        // marqueeBalloonBurstFrames.
        createAnimations();

        if(type == TargetTypes.MerryGoRoundSeat) {
            // Reads gameSpeed 0.1 s after Start instead of inside Start.
            Invoke("adjustRotationSpeed",0.1f);
        }
    }

    /// <summary>
    /// Hides the targets initially.
    /// The balloons should grow from small size
    /// </summary>
    void hideTargetsInitially() {
        // Flattening y to 0 lets the group grow upward later. Seats also flatten x, so they grow
        // from a point.
        state = TargetStates.collapsed;
        GameObject balloonAndLetter = transform.FindChild("BalloonAndLetter").gameObject;
        switch(type) {
            case TargetTypes.MarqueeBalloon:
                balloonAndLetter.transform.localScale = new Vector3(1,0,1);
                break;
            case TargetTypes.TrainCart:
                balloonAndLetter.transform.localScale = new Vector3(1,0,1);
                break;
            case TargetTypes.MerryGoRoundSeat:
                balloonAndLetter.transform.localScale = new Vector3(0,0,1);
                break;
        }
    }

    void Update() {
        if(state == TargetStates.displayed) {
            // Adds fps/10 on each Update call. At 30 calls a second that is 0.1 per second, so a
            // limit of 4 takes about 40 seconds at that frame rate.
            displayTimer += fps / 10;
            if(displayTimer >= alphabetDisplayTime) {
                displayTimer = 0;
                collapseTarget();

                // bonus balls priority over alphabets
                if(mainSceneScript.bonusBallsDisplayedOnScreen && isCurrentlyBonusBallsTarget) {
                    collapseBonusBallBoard();
                }
            }
        }
        if(type == TargetTypes.MarqueeBalloon) {
            // The target counts as off screen when its x lies beyond half of DEVICE_WIDTH on
            // either side.
            if(transform.position.x > (mainSceneScript.DEVICE_WIDTH/2f) || transform.position.x < -mainSceneScript.DEVICE_WIDTH/2f) {
                isOutOfScreen = true;
            }
            else {
                isOutOfScreen = false;
            }
        }
    }

    public void collapseTarget() {
        // The animating state stops input and the display timer until targetCollapsed sets the
        // state to collapsed.
        state = TargetStates.animating;
        GameObject balloonAndLetter = transform.FindChild("BalloonAndLetter").gameObject;
        switch(type) {
            case TargetTypes.MarqueeBalloon:
                iTween.ScaleTo(balloonAndLetter, iTween.Hash("scale",new Vector3(1,0,1), "time", 1.0f/2, "oncomplete", "targetCollapsed","oncompletetarget",gameObject));
                break;
            case TargetTypes.TrainCart:
                iTween.ScaleTo(balloonAndLetter, iTween.Hash("scale",new Vector3(1,0,1), "time", 1.0f/2, "oncomplete", "targetCollapsed","oncompletetarget",gameObject));
                break;
            case TargetTypes.MerryGoRoundSeat:
                iTween.ScaleTo(balloonAndLetter, iTween.Hash("scale",new Vector3(0,0,1), "time", 1.0f/2, "oncomplete", "targetCollapsed","oncompletetarget",gameObject ));
                break;
        }
    }

    public void growTargetWithLetter(string letterToDisplay) {
        currentLetter = letterToDisplay;
        if(type == TargetTypes.MarqueeBalloon) {
            // Returns the balloon sprite to cell 0 so a balloon that has burst is drawn whole
            // again.
            restoreBalloonFrame();
        }
        state = TargetStates.animating;
        letter.GetComponent<TextMesh>().text = currentLetter;
        GameObject balloonAndLetter = transform.FindChild("BalloonAndLetter").gameObject;
        // The target accepts hits only after this half-second grow completes and
        // changeStateToDisplay runs.
        iTween.ScaleTo(balloonAndLetter, iTween.Hash("scale",new Vector3(1,1,1), "time", 1.0f/2, "oncomplete", "changeStateToDisplay","oncompletetarget",gameObject));
    }

    void wrongHitAnim() {
        GameObject balloonAndLetter = transform.FindChild("BalloonAndLetter").gameObject;
        // Quick shrink then restore, with the second tween delayed 0.1 s. The state is left
        // unchanged, so the target stays hittable.
        iTween.ScaleTo(balloonAndLetter, iTween.Hash("scale",new Vector3(0.9f,0.9f,1), "time", 0.1f, "easetype",iTween.EaseType.easeInSine));
        iTween.ScaleTo(balloonAndLetter, iTween.Hash("delay",0.1f,"scale",new Vector3(1f,1f,1), "time", 0.1f, "easetype",iTween.EaseType.easeOutSine));
    }

    void correctHitAnim() {
        state = TargetStates.animating;
        GameObject balloonAndLetter = transform.FindChild("BalloonAndLetter").gameObject;
        switch(type) {
            case TargetTypes.MarqueeBalloon:
                removeLetter();
                // Schedules one coroutine per burst entry, with entry i shown after i/30 s. With
                // 17 entries the burst lasts about 0.57 s, and the collapse tween below waits the
                // same length through its delay.
                for(int i=0; i<marqueeBalloonBurstFrames.Count; i++) {
                    StartCoroutine(setCurrentFrame(fps * i, (int)marqueeBalloonBurstFrames[i],balloon));
                }
                
                iTween.ScaleTo(balloonAndLetter, iTween.Hash("delay",fps * marqueeBalloonBurstFrames.Count, "scale",new Vector3(1,0,1), "time", 1.0f/2, "oncomplete", "targetCollapsed","oncompletetarget",gameObject));
                break;
            case TargetTypes.TrainCart:
                iTween.ScaleTo(balloonAndLetter, iTween.Hash("scale",new Vector3(1,0,1), "time", 1.0f/2, "oncomplete", "targetCollapsed","oncompletetarget",gameObject));
                break;
            case TargetTypes.MerryGoRoundSeat:
                iTween.ScaleTo(balloonAndLetter, iTween.Hash("scale",new Vector3(0,0,1), "time", 1.0f/2, "oncomplete", "targetCollapsed","oncompletetarget",gameObject ));
                balloonBurstParticles();
                break;
        }
    }

    void targetCollapsed() {
        // Clears the text, marks the target collapsed, then tells the scene which letter left the
        // screen.
        removeLetter();
        setCollapsedState();
        callPopInNewAplhabet();
        if(type == TargetTypes.MarqueeBalloon) {
            restoreBalloonFrame();
        }
    }

    void removeLetter() {
        letter.GetComponent<TextMesh>().text = string.Empty;
    }

    void callPopInNewAplhabet() {
        mainSceneScript.targetPoppedOutWithAlphabet(currentLetter);
    }

    void setCollapsedState() {
        state = TargetStates.collapsed;
    }

    void addLetter(string letterToDisplay) {
        currentLetter = letterToDisplay;
        letter.GetComponent<TextMesh>().text = currentLetter;
    }

    void restoreBalloonFrame() {
        // Zero delay, so cell 0 is applied on the coroutine's first resume.
        StartCoroutine(setCurrentFrame(0, (int)marqueeBalloonBurstFrames[0], balloon));
    }

    void changeStateToDisplay() {
        state = TargetStates.displayed;
    }

    void adjustRotationSpeed() {
        // Example: a gameSpeed of 10 gives playback speed 1.0; a gameSpeed of 20 doubles it.
        float speed = mainSceneScript.dataManager.gameSpeed / 10.0f;
        // Only the clip assigned to this seat's Animation gets the new speed.
        if(gameObject.animation.clip.name == "MerryGoRoundRotate_Centre") {
            animation["MerryGoRoundRotate_Centre"].speed = speed;
        }
        if(gameObject.animation.clip.name == "MerryGoRoundRotate_Left") {
            animation["MerryGoRoundRotate_Left"].speed = speed;
        }
        if (gameObject.animation.clip.name == "MerryGoRoundRotate_Right") {
            animation["MerryGoRoundRotate_Right"].speed = speed;
        }
    }

    IEnumerator checkRightWrongAnwserHit(float delay,Vector3 fingerPos) {
        yield return new WaitForSeconds(delay);
        // Rechecked after the delay. The ray must still hit this object and the target must not be
        // animating, so a target that has already started collapsing ignores a late hit.
        if(PickObject(fingerPos) == gameObject && state != TargetStates.animating) {
            displayTimer = 0;

            // priority for bonus balls before alphabets
            if(isCurrentlyBonusBallsTarget) {
                collapseBonusBallBoard();
                mainSceneScript.addBonusBalls(transform.position);
            }
            else {
                string letterHitted = letter.GetComponent<TextMesh>().text;
                // The scene decides whether the letter is correct.
                if(mainSceneScript.isRightAnswerHit(gameObject,letterHitted)) {
                    mainSceneScript.playTargetHitSound(gameObject);
                    correctHitAnim();
                }
                else {
                    wrongHitAnim();
                }
            }
        }
    }

    void balloonBurstParticles() {
        GameObject burstParticle = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_ShootingGallery/Particles/Legacy Particles/BalloonBurstPE")) as GameObject;
        // The effect is placed 50 units below and 50 units toward the camera side in z.
        burstParticle.transform.position = new Vector3(transform.position.x, transform.position.y-50, transform.position.z-50);
        // The particle object is destroyed one second later.
        StartCoroutine(destroyParticle(1,burstParticle));
    }

    IEnumerator destroyParticle(float delay, GameObject obj) {
        yield return new WaitForSeconds(delay);
        DestroyObject(obj);
    }
    
  	/// <summary>
    /// Registers when finger touches the screen.
    /// </summary>
    void OnEnable() {
        // These are static events, so every target instance receives every tap; the handlers
        // filter by state and by raycast.
        FingerGestures.OnTap += FingureGestures_OnTap;
        FingerGestures.OnFingerDragEnd += FingureGestures_OnDragEnd;
    }

    /// <summary>
    /// Unregisters when finger touches the screen.
    /// </summary>
    void OnDisable() {
        FingerGestures.OnTap -= FingureGestures_OnTap;
        FingerGestures.OnFingerDragEnd -= FingureGestures_OnDragEnd;
    }


    void FingureGestures_OnTap(Vector2 fingerPos, int tapCount) {
        if(state != TargetStates.displayed) {
            return;
        }
        Vector3 worldPoint = GetWorldPos(fingerPos);
        // The delay grows with the touch's world height. Example: 500 units above the screen
        // bottom gives 0.2 s, and the added 0.15 s makes a delay of 0.35 s.
        float speed = (worldPoint.y + (mainSceneScript.DEVICE_HEIGHT/2f)) * 0.0004f;
        StartCoroutine(checkRightWrongAnwserHit(speed + 0.1f + 0.05f, fingerPos));
    }

    /// <summary>
    /// Drag ends go through the same delayed check as taps.
    /// </summary>
    void FingureGestures_OnDragEnd(int fingerIndex/* 0, 1, or 2*/, Vector2 fingerPos) {
        if (state != TargetStates.displayed) {
            return;
        }
        Vector3 worldPoint = GetWorldPos(fingerPos);
        float speed = (worldPoint.y + (mainSceneScript.DEVICE_HEIGHT/2f)) * 0.0004f;
        StartCoroutine(checkRightWrongAnwserHit(speed + 0.1f + 0.05f, fingerPos));
    }


    GameObject PickObject(Vector2 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        // Returns the first collider within 10000 units. If another object blocks the ray, the hit
        // check in checkRightWrongAnwserHit fails.
        if(Physics.Raycast(ray, out hit, 10000)) {
            return hit.collider.gameObject;
        }
        return null;
    }

    public static Vector3 GetWorldPos(Vector2 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // Intersects the ray with the z = 0 plane: dist is the multiple of the direction needed to
        // bring z from the ray's origin to 0.
        float dist = -ray.origin.z/ray.direction.z;  
        return ray.GetPoint(dist);
    }

    /// <summary>
    /// Waits, then shows one cell of the balloon sheet. The grid is fixed at 8x2, and an index of
    /// 16 or more is clamped to 15.
    /// </summary>
    IEnumerator setCurrentFrame(float delay, int index, GameObject childObj) {
        yield return new WaitForSeconds(delay);
        int colCount = 8;
        int rowCount = 2;
        int colNumber = 0;
        int rowNumber = 0;
        int totalCells = 16;

        int fps = 30;
        bool bLoop = false ;
        int currentFrame = 0;

        if (bLoop) {
            index %= totalCells;
        }
        else if (index >= totalCells) {
            index = totalCells - 1;
        }

        float sizeX = 1.0f / colCount;
        float sizeY = 1.0f / rowCount;
        Vector2 size = new Vector2(sizeX,sizeY);

        // Example: index 9 gives column 1, row 1, scale (0.125, 0.5) and offset (0.125, 0.0), the
        // bottom row.
        int uIndex = index % colCount;
        int vIndex = index / colCount;

        float offsetX = (uIndex+colNumber) * size.x;
        float offsetY = 1.0f - size.y - (vIndex+rowNumber) * size.y;
        Vector2 offset = new Vector2(offsetX,offsetY);

        childObj.renderer.material.SetTextureOffset ("_MainTex", offset);
        childObj.renderer.material.SetTextureScale ("_MainTex", size);
    }

    /// <summary>
    /// Assuming max 15 frames
    /// </summary>
    void createAnimations() {
        // Cell 0, then cells 7 to 14, each held for two steps.
        int[] burstFrames = {0,7,7,8,8,9,9,10,10,11,11,12,12,13,13,14,14};
        marqueeBalloonBurstFrames = new System.Collections.ArrayList();
        for(int i=0; i<burstFrames.Length; i++) {
            marqueeBalloonBurstFrames.Add(burstFrames[i]);
        }

        // Cell 14 held twice, then cells 1 to 6 each held twice.
        int[] growFrames = { 14,14,1,1,2,2,3,3,4,4,5,5,6,6};
        marqueeBalloonGrowFrames = new System.Collections.ArrayList();
        for(int i=0; i<growFrames.Length; i++) {
            marqueeBalloonGrowFrames.Add(growFrames[i]);
        }
    }

    /// <summary>
    /// Uses the same flattening as hideTargetsInitially so the board can grow from the same start.
    /// </summary>
    public void hideBonusBallBoardInitially() {
        switch(type) {
            case TargetTypes.MarqueeBalloon:
                bonusBallsBoard.transform.localScale = new Vector3(1,0,1);
                break;
            case TargetTypes.TrainCart:
                bonusBallsBoard.transform.localScale = new Vector3(1,0,1);
                break;
            case TargetTypes.MerryGoRoundSeat:
                bonusBallsBoard.transform.localScale = new Vector3(0,0,1);
                break;
        }
    }

    public void collapseBonusBallBoard() {
        // Sets the state to animating, so the target ignores hits until bonusBallsPoppedOut
        // restores collapsed.
        state = TargetStates.animating;
        switch(type) {
            case TargetTypes.MarqueeBalloon:
                iTween.ScaleTo(bonusBallsBoard, iTween.Hash("scale",new Vector3(1,0,1), "time", 1.0f/2, "islocal", true, "oncomplete", "bonusBallsPoppedOut","oncompletetarget",gameObject));
                break;
            case TargetTypes.TrainCart:
                // Train carts keep the board's current x scale and flatten only y.
                iTween.ScaleTo(bonusBallsBoard, iTween.Hash("scale",new Vector3(bonusBallsBoard.transform.localScale.x,0,1), "time", 1.0f/2, "islocal", true, "oncomplete", "bonusBallsPoppedOut","oncompletetarget",gameObject));
                break;
            case TargetTypes.MerryGoRoundSeat:
                iTween.ScaleTo(bonusBallsBoard, iTween.Hash("scale",new Vector3(0,0,1), "time", 1.0f/2, "islocal", true, "oncomplete", "bonusBallsPoppedOut","oncompletetarget",gameObject ));
                break;
        }
    }

    /// <summary>
    /// Clears both this target's flag and the scene flag once the board is fully hidden.
    /// </summary>
    void bonusBallsPoppedOut() {
        setCollapsedState();
        isCurrentlyBonusBallsTarget = false;
        mainSceneScript.bonusBallsDisplayedOnScreen = false;
    }

    public void growBonusBallBoard() {
        isCurrentlyBonusBallsTarget = true;
        state = TargetStates.animating;
        // Keeps the current x scale so any mirroring is preserved, and the target becomes
        // displayed only when the grow finishes.
        iTween.ScaleTo(bonusBallsBoard, iTween.Hash("scale",new Vector3(bonusBallsBoard.transform.localScale.x,1,1), "time", 1.0f/2, "oncomplete", "changeStateToDisplay","oncompletetarget",gameObject));
    }
}
