/*
 * Runs a letter-shooting round: the player taps or drags in a band of the screen to aim a gun and
 * fire balls from a queue at pop-up targets, and must hit the ones showing the current letter.
 * Start builds a CW_SG_DataManager for the Pre-K or K1 mode and then starts the first question.
 * Each question creates the ball queue, shows the letter, fills the targets and plays spoken
 * instructions. Target scripts report hits back through isRightAnswerHit and report departures
 * through targetPoppedOutWithAlphabet, which triggers refills. A question ends when enough correct
 * hits are scored or every ball is fired; changeQuestion then records the result and either starts
 * the next question or moves to the next game. questionTransitionState blocks input and target
 * refills between questions.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CW_SG_MainGameScene : MonoBehaviour
{
	/// <summary>
	/// Start sets both values to 800 by 1280, overriding anything set in the Inspector. Only
	/// DEVICE_HEIGHT is read in this class, to scale ball flight time.
	/// </summary>
	public float DEVICE_HEIGHT;
	public float DEVICE_WIDTH;

	public GameObject shootingGun;
	public GameObject olly;
	public List<GameObject> allTargetsList;
	private List<GameObject> allShootingBallsList;

	public List<AudioClip> listOfClips;

	/// <summary>
	/// Holds the id of the finger whose drag aims the gun; -1 means no drag is being tracked.
	/// </summary>
	private int dragFingerIndex = -1;
	private GameObject shootingBalls;
	public CW_SG_DataManager dataManager;

	private string SFX_path = "CW_ShootingGallery/Sounds/SFX/";
	private string VO_path = "CW_ShootingGallery/Sounds/VO/";
	private string letter_path = "CW_ShootingGallery/Sounds/VO/AlphabetLetters/";
	private string letterSound_path = "CW_ShootingGallery/Sounds/VO/AlphabetSounds/";
	private string numberSound_path = "CW_ShootingGallery/Sounds/VO/NumberSounds/";

	public float alphabetDisplayTime;
	private int attempts; // no of times user tapped. blows the gun.
	private int corrects; // total no of times user correctly hits a target
	private int iterationsPlayed; // total no of times a round with n number of shots allowed has been played.
	private int noOfTragetsDisplayed;
	/// <summary>
	/// Index in allShootingBallsList of the next ball to fire, which also equals the number of
	/// shots fired in this question. changeQuestion resets it to 0.
	/// </summary>
	private int ballNumberToHit;

	/// <summary>
	/// Set by checkIfQuestionCompleted and cleared only when initializeQuestion runs again. While
	/// it is true, input is ignored and departing targets are not replaced.
	/// </summary>
	public bool questionTransitionState;

	//Scripts
	private CWOlley ollyScript;

	/// <summary>
	/// True from the moment a shot starts until hideLoadedBall has brought the next ball into
	/// place, so only one shot can be in progress.
	/// </summary>
	private bool isGunHitState;
	private bool isPreK;

	/// <summary>
	/// Counts correct hits in a row; any wrong hit or a new question resets it, and each third hit
	/// in a row resets it and offers a bonus board.
	/// </summary>
	private int consecutiveCorrectsCounter;
	public bool bonusBallsDisplayedOnScreen;
	/// <summary>
	/// True while addBonusBalls is moving new balls into the queue; hitBallToTarget refuses to fire
	/// until a ball's tween clears it.
	/// </summary>
	private bool bonusBallAnimating;

	#region UNITYMETHODS
	// Use this for initialization
	void Start ()
	{
		// isPreK is chosen from the current game index, and the data manager is built for that
		// mode before anything reads its letter, shot count or timings.
		Vector2 resolution = AGUtility.GetResolutionLandscape();
		DEVICE_HEIGHT = 800f;
		DEVICE_WIDTH = 1280f;
		if (AGGameState.currentGameIndex == (int)AGGameIndex.k_CircusWorld_ShootingGallery)
		{
			isPreK = true;
		}
		else
		{
			isPreK = false;
		}
		dataManager = new CW_SG_DataManager (isPreK);

		//K1
		if (!isPreK)
		{
			changeColorThemeForK1 ();
		}

		adjustBGAccordingToScreen ();

		// The Olly component must be cached before the timed animations are scheduled, because
		// they call into it.
		ollyScript = (CWOlley)olly.GetComponent (typeof(CWOlley));
		StartCoroutine (initializeQuestion (0.0f));
		scheduleOllyBlinkAnim ();
		scheduleOllyIdleAnim ();

		alphabetDisplayTime = dataManager.letterVisibilityTime;
	}

	/// <summary>
	/// Prepares one question after the given delay. Clearing questionTransitionState first
	/// re-enables input and target refills. The targets appear one second after the balls and the
	/// letter, and the instruction voice starts right away.
	/// </summary>
	IEnumerator initializeQuestion (float delay)
	{
		yield return new WaitForSeconds (delay);
		questionTransitionState = false;
		createShootingBalls ();
		//		NOT BEING USED AS COLOR IS SAME THROUGHOUT
		selectMarqueeBalloonRandomColor ();
		updateReferent ();
		// populateTargetsFirstTime is the only path that shows targets at the start of a question;
		// after that, updateTargets only refills them.
		Invoke ("populateTargetsFirstTime", 1);
		playInstructionSound ();
	}

	/// <summary>
	/// Runs only in K1 mode and swaps the textures of the named scene objects for the K1 set. Each
	/// named object and child must exist, or GameObject.Find or FindChild returns null and the next
	/// access throws.
	/// </summary>
	private void changeColorThemeForK1 ()
	{
		//-------------------Gradient colored BGs-----------------
		GameObject bg = GameObject.Find ("Background").gameObject;
		bg.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Sprites/BGs_K1/Letter-Shooting-Gallery-2_background");
		GameObject fg = GameObject.Find ("Foreground").gameObject;
		fg.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Sprites/BGs_K1/Letter-Shooting-Gallery-2_center01");
		GameObject fg2 = GameObject.Find ("Foreground2").gameObject;
		fg2.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Sprites/BGs_K1/Letter-Shooting-Gallery-2_front");
		GameObject fgc = GameObject.Find ("ForegroundCentre").gameObject;
		fgc.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Sprites/BGs_K1/Letter-Shooting-Gallery-2_center");
		GameObject bgf = GameObject.Find ("BackgroundFence").gameObject;
		bgf.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Sprites/BGs_K1/Letter-Shooting-Gallery-2_Back_Masking");

		GameObject mgrPole = GameObject.Find ("MerryGoRound").transform.FindChild ("MerryGoRoundPole").gameObject;
		mgrPole.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Sprites/MerryGoRound_K1/ShootingGallery_New_Mid_iPad-hd");

		GameObject mgrSt = GameObject.Find ("MerryGoRound").transform.FindChild ("Stripes").gameObject;
		mgrSt.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Sprites/MerryGoRound_K1/CW_SG_Stripes_K1");
	}

	/// <summary>
	/// Moves seven backdrop and scenery objects vertically by the negated
	/// AGUtility.DeviceHeightOffset value, keeping x and z. Four of them are marked static only
	/// after they have been moved.
	/// </summary>
	private void adjustBGAccordingToScreen ()
	{
		float deviceWidthOffset = -AGUtility.DeviceHeightOffset ();

		GameObject bg = GameObject.Find ("Background").gameObject;
		bg.transform.position = new Vector3 (bg.transform.position.x, bg.transform.position.y + deviceWidthOffset, bg.transform.position.z);

		GameObject mgr = GameObject.Find ("MerryGoRound").gameObject;
		mgr.transform.position = new Vector3 (mgr.transform.position.x, mgr.transform.position.y + deviceWidthOffset, mgr.transform.position.z);

		GameObject fg = GameObject.Find ("Foreground").gameObject;
		fg.transform.position = new Vector3 (fg.transform.position.x, fg.transform.position.y + deviceWidthOffset, fg.transform.position.z);

		GameObject mt = GameObject.Find ("MarqueeTargets").gameObject;
		mt.transform.position = new Vector3 (mt.transform.position.x, mt.transform.position.y + deviceWidthOffset, mt.transform.position.z);

		GameObject bgf = GameObject.Find ("BackgroundFence").gameObject;
		bgf.transform.position = new Vector3 (bgf.transform.position.x, bgf.transform.position.y + deviceWidthOffset, bgf.transform.position.z);

		GameObject trn = GameObject.Find ("Train").gameObject;
		trn.transform.position = new Vector3 (trn.transform.position.x, trn.transform.position.y + deviceWidthOffset, trn.transform.position.z);

		GameObject fgs = GameObject.Find ("Flags").gameObject;
		fgs.transform.position = new Vector3 (fgs.transform.position.x, fgs.transform.position.y + deviceWidthOffset, fgs.transform.position.z);

		bg.isStatic = true;
		mgr.isStatic = true;
		fg.isStatic = true;
		bgf.isStatic = true;
	}

	// Update is called once per frame
	void Update ()
	{
	}
	#endregion

	#region SET_UP
	/// <summary>
	/// Writes the current target letter into the TextMesh on the ReferentBubble's "letter" child,
	/// so it must run after the data manager holds the new question.
	/// </summary>
	private void updateReferent ()
	{
		GameObject referent = GameObject.Find ("ReferentBubble").gameObject;
		GameObject letterRef = referent.transform.FindChild ("letter").gameObject;
		letterRef.GetComponent<TextMesh> ().text = dataManager.currentLetterToFind;
	}

	public Color selectMarqueeBalloonRandomColor ()
	{
		ArrayList colorArr = new ArrayList();
		colorArr.Add (new Color (52.0f / 255, 52.0f / 255, 210.0f / 255, 1));
		colorArr.Add (new Color (52.0f / 255, 210.0f / 255, 52.0f / 255, 1));
		colorArr.Add (new Color (210.0f / 255, 52.0f / 255, 52.0f / 255, 1));
		Color col = (Color)(colorArr [UnityEngine.Random.Range (0, colorArr.Count)]);
		return col;
	}

	#region Shooting Balls
	/// <summary>
	/// Builds a fresh queue with one ball per allowed shot. Ball i starts at x = -42*(i+1), so the
	/// first loadNextBall moves ball 0 to x = 0, ready to fire, and every later ball sits 42 units
	/// further left per place in line.
	/// </summary>
	private void createShootingBalls ()
	{
		allShootingBallsList = new List<GameObject> ();
		shootingBalls = new GameObject ("ShootingBalls");
		for (int i = 0; i < dataManager.noOfShotsAllowed; i++) {
			GameObject ballArt = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Prefabs/ball") as GameObject;
			GameObject ball = UnityEngine.Object.Instantiate (ballArt) as GameObject;
			// Random.Range with integer arguments excludes the maximum, so the sprite suffix is 0
			// to 4.
			string ballSheet = "CW_ShootingGallery/Sprites/ShootingGunAndBalls/ShootingGallery_Ball0" + UnityEngine.Random.Range (0, 5);
			ball.SetShader ("Unlit/Transparent");
			ball.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource (ballSheet);
			ball.transform.parent = shootingBalls.transform;
			Vector3 loadPos = new Vector3 (-42 * (i + 1), ballArt.transform.position.y, 0);
			ball.transform.position = loadPos;
			allShootingBallsList.Add (ball);

			// Only the first eight balls (indices 0 to 7) are visible; loadNextBall activates the
			// others as they move up into those eight places.
			if (i > 7) {
				ball.SetActive (false);
			}
		}

		// The new parent starts at the origin, so this shifts only the balls' depth and leaves
		// their x and y unchanged.
		shootingBalls.transform.position = new Vector3 (0, 0, -600);

		// Moves the queue forward by one place and arms the gun through the hideLoadedBall
		// callback.
		loadNextBall ();
	}
	#endregion

	#region OLLY_ANIM
	/// <summary>
	/// CancelInvoke before Invoke keeps a single blink timer pending no matter how often this is
	/// called. ollyBlinkAnim reschedules itself, so blinking repeats for as long as this component
	/// runs.
	/// </summary>
	private void scheduleOllyBlinkAnim ()
	{
		CancelInvoke ("ollyBlinkAnim");
		Invoke ("ollyBlinkAnim", UnityEngine.Random.Range (3, 4));
	}

	private void ollyBlinkAnim ()
	{
		ollyScript.playBlinkAnimation ();
		scheduleOllyBlinkAnim ();
	}

	/// <summary>
	/// Restarts both the blink timer and the idle timer. The reaction paths in isRightAnswerHit
	/// call this so that a hat or bow animation does not start right after a yes or no animation.
	/// </summary>
	private void scheduleOllyIdleAnim ()
	{
		scheduleOllyBlinkAnim ();
		CancelInvoke ("ollyIdleAnim");
		Invoke ("ollyIdleAnim", UnityEngine.Random.Range (8, 10));
	}

	/// <summary>
	/// The next idle animation is scheduled before playing, so the cycle continues. The two
	/// animations are chosen with even odds.
	/// </summary>
	private void ollyIdleAnim ()
	{
		scheduleOllyIdleAnim ();
		if (UnityEngine.Random.Range (0, 100) < 50) {
			ollyScript.playhatAnimation ();
		} else {
			ollyScript.playBowAnimation ();
		}
	}
	#endregion
	#endregion

	#region POPULATE_TARGETS
	/// <summary>
	/// Shuffles the whole target pool and shows the first visibleAtATime targets from it. With
	/// integer division, the first half get the correct letter: a visibleAtATime of 5 gives 2
	/// correct and 3 wrong.
	/// </summary>
	private void populateTargetsFirstTime ()
	{
		allTargetsList = ShuffleGameObjectList (allTargetsList);
		// Assumes allTargetsList holds at least visibleAtATime targets.
		for (int i = 0; i < dataManager.visibleAtATime; i++) {
			GameObject target = allTargetsList [i].gameObject;
			if (i < dataManager.visibleAtATime / 2) {
				popUpTarget (target, true);
			} else {
				popUpTarget (target, false);
			}
			noOfTragetsDisplayed++;
		}
	}

	/// <summary>
	/// Refills the display after targets have left, until noOfTragetsDisplayed is back at
	/// visibleAtATime. Collapsed targets that are still on screen are preferred; off-screen
	/// collapsed ones are used only if no on-screen one is free.
	/// </summary>
	private void updateTargets (string prevAlphabet)
	{
		List<GameObject> freeTargets = new List<GameObject> ();
		for (int i = 0; i < allTargetsList.Count; i++) {
			GameObject target = allTargetsList [i].gameObject;
			CW_SG_ShootingTarget targetScript = target.GetComponent<CW_SG_ShootingTarget> ();
			if (targetScript.state == TargetStates.collapsed && !targetScript.isOutOfScreen) {
				freeTargets.Add (allTargetsList [i]);
			}
		}

		// The fallback looks at off-screen targets only when the first pass found none at all, not
		// when it found too few.
		if (freeTargets.Count == 0) {
			for (int i = 0; i < allTargetsList.Count; i++) {
				GameObject target = allTargetsList [i].gameObject;
				CW_SG_ShootingTarget targetScript = target.GetComponent<CW_SG_ShootingTarget> ();
				if (targetScript.state == TargetStates.collapsed && targetScript.isOutOfScreen) {
					freeTargets.Add (allTargetsList [i]);
				}
			}
		}

		freeTargets = ShuffleGameObjectList (freeTargets);
		int j = 0;
		// Each replacement carries the right letter only if the departing target had the right
		// letter, so the number of correct targets on display stays constant. A wrong letter is
		// replaced by another wrong letter.
		for (int i = noOfTragetsDisplayed; i < dataManager.visibleAtATime; i++) {
			GameObject target = freeTargets [j].gameObject;
			if (prevAlphabet == dataManager.currentLetterToFind) {
				popUpTarget (target, true);
			} else {
				popUpTarget (target, false);
			}
			noOfTragetsDisplayed++;
			j++;
		}
	}

	/// <summary>
	/// Grows the target showing either the current letter or a random different one. The do-while
	/// draws again until the letter differs, so alternativeAlphabets must contain at least one
	/// other letter or the loop never ends.
	/// </summary>
	private void popUpTarget (GameObject target, bool withRightAnswer)
	{
		string alphabet;
		if (withRightAnswer) {
			alphabet = dataManager.currentLetterToFind;
		} else {
			do {
				alphabet = dataManager.alternativeAlphabets [UnityEngine.Random.Range (0, dataManager.alternativeAlphabets.Length)].ToString ();
			} while (alphabet == dataManager.currentLetterToFind);
		}


		CW_SG_ShootingTarget targetScript = target.GetComponent<CW_SG_ShootingTarget> ();
		targetScript.growTargetWithLetter (alphabet);
	}

	/// <summary>
	/// Reports that a target carrying the given letter has left the display. Outside a transition,
	/// the shown count drops by one and updateTargets replaces the target. During a transition the
	/// count is left alone, and changeQuestion sets it back to 0.
	/// </summary>
	public void targetPoppedOutWithAlphabet (string alphabet)
	{
		if (!questionTransitionState) {
			noOfTragetsDisplayed--;
			updateTargets (alphabet);
		}
	}
	#endregion

	#region SHOOTING_BALLS
	/// <summary>
	/// Moves every unfired ball 42 units to the right, one place forward. Balls within the first
	/// eight places are activated and tweened over 0.3 s; balls further back jump silently and stay
	/// hidden. The ball at ballNumberToHit, now next in line, shrinks by a factor of 1.5 starting
	/// 0.15 s in, and hideLoadedBall runs when that shrink ends.
	/// </summary>
	private void loadNextBall ()
	{
		float duration = 0.3f;
		// When every ball has been fired the loop does not run, so no ScaleTo starts and
		// hideLoadedBall is not called.
		for (int i = ballNumberToHit; i < allShootingBallsList.Count; i++) {
			GameObject ball = allShootingBallsList [i];
			Vector3 newPos = new Vector3(ball.transform.position.x + 42, ball.transform.position.y, ball.transform.position.z);
			if (i <= ballNumberToHit + 7) {
				ball.SetActive (true);
				iTween.MoveTo (ball, iTween.Hash ("position", newPos, "time", duration, "easetype", iTween.EaseType.linear));
			} else {
				ball.transform.position = newPos;
			}
			if (i == ballNumberToHit) {
				Vector3 newScale = new Vector3 (ball.transform.localScale.x / 1.5f, ball.transform.localScale.y / 1.5f, ball.transform.localScale.z);
				iTween.ScaleTo (ball, iTween.Hash ("scale", newScale, "time", duration, "delay", duration / 2, "oncomplete", "hideLoadedBall", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// Pushes the loaded ball 80 units back in z and then clears isGunHitState, which lets the next
	/// shot through.
	/// </summary>
	private void hideLoadedBall ()
	{
		GameObject Ball = allShootingBallsList [ballNumberToHit];
		Ball.transform.position = new Vector3 (Ball.transform.position.x, Ball.transform.position.y, Ball.transform.position.z + 80);
		setGunShootingState ();
	}
	#endregion

	/// <summary>
	/// Fires one ball at a world-space tap point. The guards block a shot when no balls are left, a
	/// shot is already in progress, the goal is already met, or bonus balls are still arriving. A
	/// shot turns the gun, plays the recoil and sounds, flies the ball, spawns hit particles, drops
	/// the ball, and then advances the queue and the attempt count.
	/// </summary>
	private void hitBallToTarget (Vector3 tapLocation)
	{
		if (ballNumberToHit >= allShootingBallsList.Count) {
			return;
		}
		if (isGunHitState) {
			return;
		}

		// hack fix for user cheating to score targets by tapping, while the question is transitioning.
		if (corrects >= dataManager.noOfTargetsToHit) {
			return;
		}

		if (bonusBallAnimating) {
			return;
		}

		isGunHitState = true;

		// Gun movement
		float gunAnimTime = 0.05f;
		// Gives the aiming angle in degrees from the point (0, -355). For example, a tap at (100,
		// -255) gives atan(100/100) = 45°, and the gun is set to a z rotation of -45.
		float angle = Mathf.Atan (tapLocation.x / (tapLocation.y + 355)) * 180 / Mathf.PI;
		iTween.RotateTo (shootingGun, iTween.Hash ("time", gunAnimTime, "rotation", new Vector3 (0, 0, -angle), "easetype", iTween.EaseType.easeInOutSine));

		GameObject head = shootingGun.transform.FindChild ("GunHead").gameObject;
		float originalHeadPos = 0.1f;
		Vector3 headPos = head.transform.position;
		// The gun head recoils by 5% of the head-to-tap vector in the opposite direction, and the
		// second tween returns it to its saved position.
		Vector3 newHeadPos = new Vector3 (headPos.x - 0.05f * (tapLocation.x - headPos.x), headPos.y - 0.05f * (tapLocation.y - headPos.y), headPos.z);
		iTween.MoveTo (head, iTween.Hash ("delay", gunAnimTime, "time", originalHeadPos * 2, "position", newHeadPos, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo (head, iTween.Hash ("delay", gunAnimTime + originalHeadPos, "time", originalHeadPos, "position", headPos, "easetype", iTween.EaseType.easeInOutSine));

		playGunShotSound ();
		Invoke ("playBallThrowSound", 0.2f);



		// Ball movement
		float distance = (0.0004f) * (tapLocation.y + DEVICE_HEIGHT / 2);

		// *hack fix for 25th ball going towards target without ball being at right position.
		GameObject ball = allShootingBallsList [ballNumberToHit];
		ball.transform.position = new Vector3 (shootingGun.transform.position.x, shootingGun.transform.position.y, shootingGun.transform.position.z + 10);

		Vector3 newBallPos = new Vector3 (tapLocation.x, tapLocation.y, ball.transform.position.z);
		// Flight time is 0.0004 * (y + 400), with DEVICE_HEIGHT at 800. A tap at y = 300 takes
		// 0.28 s and one at y = -150 takes 0.1 s, so higher targets take longer to reach.
		iTween.MoveTo (ball, iTween.Hash ("delay", gunAnimTime + originalHeadPos, "position", newBallPos, "time", distance, "easetype", iTween.EaseType.easeOutSine));

		//		 particles
		StartCoroutine (ballHitParticles (gunAnimTime + originalHeadPos + distance, tapLocation));

		//		Trick for making ball go below the earth.
		Vector3 newBallPos2 = new Vector3 (tapLocation.x, tapLocation.y - 100, ball.transform.position.z);
		// Starts once the ball reaches the tap point: it drops 100 units with a bounce over 0.1 s,
		// then removeBallAfterHit hides it.
		iTween.MoveTo (ball, iTween.Hash ("delay", gunAnimTime + originalHeadPos + distance, "position", newBallPos2, "time", 0.1f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "removeBallAfterHit", "oncompletetarget", this.gameObject));

		// The counter advances before the flight ends, so callbacks for this shot see the index of
		// the next ball.
		ballNumberToHit++;
		loadNextBall ();
		attempts++;
	}

	private void setGunShootingState ()
	{
		isGunHitState = false;
	}

	/// <summary>
	/// ballNumberToHit was advanced when the shot began, so the fired ball is the one just before
	/// it in the list.
	/// </summary>
	private void removeBallAfterHit ()
	{
		GameObject ball = allShootingBallsList [ballNumberToHit - 1];
		ball.SetActive (false);
	}

	/// <summary>
	/// Waits until the ball arrives, places the particle effect at the hit point with its depth
	/// fixed at -400, and destroys it one second later.
	/// </summary>
	IEnumerator ballHitParticles (float delay, Vector3 hitPos)
	{
		yield return new WaitForSeconds (delay);
		GameObject hitParticles = UnityEngine.Object.Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Particles/Legacy Particles/ShootingGalleryBallHitParticlePE")) as GameObject;
		hitParticles.transform.position = new Vector3 (hitPos.x, hitPos.y, -400);
		StartCoroutine (destroyParticle (1, hitParticles));
	}

	IEnumerator destroyParticle (float delay, GameObject obj)
	{
		yield return new WaitForSeconds (delay);
		UnityEngine.Object.DestroyObject (obj);
	}

	#region QUESTION_CHANGE
	/// <summary>
	/// Returns whether the hit letter matches the current letter and updates scoring, Olly's
	/// reaction and the voice lines. corrects never goes above noOfTargetsToHit. playRightSound
	/// runs after the increment, so the hit that completes the goal also gets the closing praise
	/// line.
	/// </summary>
	public bool isRightAnswerHit (GameObject selectedTarget, string letterHitted)
	{
		bool answerType = false;
		if (letterHitted == dataManager.currentLetterToFind) {
			answerType = true;
		}

		if (answerType == true) {

			consecutiveCorrectsCounter++;
			if (corrects < dataManager.noOfTargetsToHit) {
				corrects++;
			}
			// A streak of three offers one bonus board. If a board is already on screen, the
			// streak is still used up and no new board appears.
			if (consecutiveCorrectsCounter == 3) {
				consecutiveCorrectsCounter = 0;
				if (!bonusBallsDisplayedOnScreen) {
					popInBonusBallsTarget ();
				}
			}

			scheduleOllyIdleAnim ();
			scheduleOllyBlinkAnim ();
			ollyScript.playYesAnimation ();
			playRightSound ();
			checkIfQuestionCompleted ();
		} else {
			consecutiveCorrectsCounter = 0;
			scheduleOllyIdleAnim ();
			scheduleOllyBlinkAnim ();
			ollyScript.playNoAnimation ();
			CW_SG_ShootingTarget targetScript = selectedTarget.GetComponent<CW_SG_ShootingTarget> ();
			// Spells out the mistake only if the target is still in the displayed state; otherwise
			// it plays the short generic line.
			if (targetScript.state == TargetStates.displayed) {
				playWrongSound (letterHitted);
			} else {
				playGenericWrongSound ();
			}
		}

		return answerType;
	}

	/// <summary>
	/// Ends the question when the goal is met or every ball in the list has been fired. Bonus balls
	/// lengthen the list and so delay the second condition. Only meeting the goal awards the star.
	/// </summary>
	private void checkIfQuestionCompleted ()
	{
		if (corrects == dataManager.noOfTargetsToHit || (ballNumberToHit == allShootingBallsList.Count)) {
			questionTransitionState = true;
			CancelInvoke ("playIdleSound");
			// Called both after each shot and after each correct hit, so cancelling first makes
			// sure only one changeQuestion is pending.
			CancelInvoke ("changeQuestion");
			Invoke ("changeQuestion", 1);
			if (corrects == dataManager.noOfTargetsToHit) {
				AGGameState.AnimateStarFromPosition (olly.transform.position);
			}
		}
	}

	/// <summary>
	/// Closes the question. The result must be recorded from attempts and corrects before they are
	/// reset. The balls are destroyed and the targets collapsed. After 3 s, either the next game
	/// loads or initializeQuestion prepares the next question, which was already fetched into the
	/// data manager.
	/// </summary>
	public void changeQuestion ()
	{
		bool initialized = dataManager.calculateItemResult (attempts, corrects, true);
		if (initialized) {
			dataManager.fetchLevelData ();
		}
		attempts = 0;
		corrects = 0;
		consecutiveCorrectsCounter = 0;
		iterationsPlayed++;
		noOfTragetsDisplayed = 0;
		ballNumberToHit = 0;

		// Destroys every ball object, then empties the list, so createShootingBalls starts from an
		// empty queue.
		while (allShootingBallsList.Count > 0) {
			UnityEngine.Object.DestroyObject (allShootingBallsList [0]);
			allShootingBallsList.RemoveAt (0);
		}
		allShootingBallsList.Clear ();

		dataManager.fetchQuestionData ();
		GameObject trainObject = GameObject.Find ("Train").gameObject;
		CW_SG_TrainAnimationScript trainScript = trainObject.GetComponent<CW_SG_TrainAnimationScript> ();
		trainScript.moveOutTrain ();

		for (int i = 0; i < allTargetsList.Count; i++) {
			GameObject target = allTargetsList [i].gameObject;
			CW_SG_ShootingTarget targetScript = target.GetComponent<CW_SG_ShootingTarget> ();
			targetScript.collapseTarget ();
			targetScript.collapseBonusBallBoard ();
		}

		// Once the number of questions played reaches the frequency reported for the current
		// category, the game moves on instead of asking another question.
		if (iterationsPlayed >= AGGameState.TeacherTabFrequencyForSkillID (dataManager.currentCategoryID)) {
			Invoke ("changeGame", 3.0f);
			return;
		}
		StartCoroutine (initializeQuestion (3.0f));
	}

	/// <summary>
	/// Loads the next game in the loop, passing the Pre-K or K1 index that matches the mode chosen
	/// in Start.
	/// </summary>
	private void changeGame ()
	{
		AGGameState.TeacherTabFrequencyForSkillID (dataManager.currentCategoryID);
		if (isPreK)
		{
			AGGameState.loadNextGameInLoop (AGGameIndex.k_CircusWorld_ShootingGallery);
		}
		else
		{
			AGGameState.loadNextGameInLoop (AGGameIndex.k_CircusWorld_ShootingGallery_K1);
		}
	}

	void removeSpriteSheets ()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveSpriteFrames ();
	}
	#endregion

	#region BONUS_BALLS
	/// <summary>
	/// Grows the bonus board on the first collapsed, on-screen target in list order and sets the
	/// flag. If no such target exists, nothing happens and the flag stays false.
	/// </summary>
	private void popInBonusBallsTarget ()
	{
		for (int i = 0; i < allTargetsList.Count; i++) {
			GameObject target = allTargetsList [i].gameObject;
			CW_SG_ShootingTarget targetScript = target.GetComponent<CW_SG_ShootingTarget> ();
			if (targetScript.state == TargetStates.collapsed && !targetScript.isOutOfScreen) {
				targetScript.growBonusBallBoard ();
				bonusBallsDisplayedOnScreen = true;
				return;
			}
		}
	}
	#endregion

	#region GESTURE_RECOG
	/// <summary>
	/// Every handler subscribed here is removed in OnDisable, so a disabled or destroyed scene
	/// stops receiving gestures.
	/// </summary>
	void OnEnable ()
	{
		// register gesture events
		FingerGestures.OnTap += FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin += FingureGestures_OnDragBegin;
		FingerGestures.OnFingerDragMove += FingureGestures_OnDragMove;
		FingerGestures.OnFingerDragEnd += FingureGestures_OnDragEnd;
	}

	void OnDisable ()
	{
		// un-register gesture events
		FingerGestures.OnTap -= FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin -= FingureGestures_OnDragBegin;
		FingerGestures.OnFingerDragMove -= FingureGestures_OnDragMove;
		FingerGestures.OnFingerDragEnd -= FingureGestures_OnDragEnd;

		removeSpriteSheets ();
	}

	/// <summary>
	/// A tap in the world-y band between -150 and 300 fires a shot. Independently, a tap on Olly or
	/// the referent bubble replays the instruction and an idle animation, so a tap can do both.
	/// </summary>
	void FingureGestures_OnTap (Vector2 fingerPos, int tapCount)
	{
		if (questionTransitionState) {
			return;
		}
		Vector3 gesturePos = GetWorldPos (fingerPos);

		if (gesturePos.y < 300 && gesturePos.y > -150) {
			hitBallToTarget (gesturePos);
			checkIfQuestionCompleted ();
		}

		// Assumes a ReferentBubble object exists in the scene.
		GameObject referent = GameObject.Find ("ReferentBubble").gameObject;
		if (PickObject (fingerPos) == olly || PickObject (fingerPos) == referent) {
			ollyIdleAnim ();
			playInstructionSound ();
		}
	}

	/// <summary>
	/// Only the first finger down is tracked; later fingers are ignored until it lifts. The index
	/// is stored even during a transition so that the drag end can still clear it.
	/// </summary>
	void FingureGestures_OnDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (dragFingerIndex != -1) {
			// ignore new fingers
			return;
		}

		dragFingerIndex = fingerIndex;

		if (questionTransitionState) {
			return;
		}
	}

	/// <summary>
	/// While dragging inside the band, the gun is turned at once to the same angle used when
	/// firing, with no tween.
	/// </summary>
	void FingureGestures_OnDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (fingerIndex != dragFingerIndex)
			return;

		if (questionTransitionState) {
			return;
		}

		Vector3 gesturePos = GetWorldPos (fingerPos);
		if (gesturePos.y < 300 && gesturePos.y > -150) {
			float angle = Mathf.Atan (gesturePos.x / (gesturePos.y + 355)) * 180 / Mathf.PI;
			shootingGun.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, -angle));
		}
	}

	/// <summary>
	/// Lifting the tracked finger fires at the release point, just as a tap does. Clearing the
	/// index first means a finger lifted during a transition still frees tracking.
	/// </summary>
	void FingureGestures_OnDragEnd (int fingerIndex, Vector2 fingerPos)
	{
		// This also runs for fingers that were never tracked.
		dragFingerIndex = -1;

		if (questionTransitionState) {
			return;
		}

		Vector3 gesturePos = GetWorldPos (fingerPos);
		if (gesturePos.y < 300 && gesturePos.y > -150) {
			hitBallToTarget (gesturePos);
			checkIfQuestionCompleted ();
		}
	}
	#endregion

	#region SOUND
	private void playGunShotSound ()
	{
		AudioClip clip = new AudioClip ();
		clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (SFX_path + "SG_gun_fire_01");
		audio.PlayOneShot (clip);
	}

	private void playBallThrowSound ()
	{
		AudioClip clip = new AudioClip ();
		clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (SFX_path + "SG_ball_throw_0" + UnityEngine.Random.Range (1, 4));
		audio.PlayOneShot (clip);
	}

	/// <summary>
	/// Balloon targets play one of the pop sounds numbered 2 to 5; all other targets play a clang.
	/// </summary>
	public void playTargetHitSound (GameObject target)
	{
		CW_SG_ShootingTarget targetScript = target.GetComponent<CW_SG_ShootingTarget> ();
		AudioClip clip = new AudioClip ();
		if (targetScript.type == TargetTypes.MarqueeBalloon) {
			clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (SFX_path + "SG_baloon_pop_0" + UnityEngine.Random.Range (2, 6));
		} else {
			clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (SFX_path + "SG_clang_0" + UnityEngine.Random.Range (1, 2));
		}
		audio.PlayOneShot (clip);
	}

	public void playBonusBallHitSFX ()
	{
		AudioClip clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (SFX_path + "SG_bonus_success_0" + UnityEngine.Random.Range (1, 2));
		CW_SoundManager.playSFX (clip);
	}

	public void playTrainWhistleSound ()
	{
		AudioClip clip = new AudioClip ();
		clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (SFX_path + "SG_train_whistle_02");
		audio.PlayOneShot (clip);
	}

	public void playIckyHitSound ()
	{
		AudioClip clip = new AudioClip ();
		clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (SFX_path + "SG_Icky_ouch_01");
		audio.PlayOneShot (clip);
	}

	/// <summary>
	/// With a visual letter reference the voice names the letter; without one it plays the letter's
	/// sound, because the player cannot see which letter to find.
	/// </summary>
	private void playInstructionSound ()
	{
		if (dataManager.showLetterReference) {
			playInstructionSoundWithVisualReferent ();
		} else {
			playInstructionSoundWithAudioReferent ();
		}
	}

	private void playInstructionSoundWithVisualReferent ()
	{
		resetIdleSound ();
		listOfClips = new List<AudioClip> ();
		string letter = dataManager.currentLetterToFind;
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "all_find_todo_4_1"));
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "word_letter"));
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letter_path + "letter_" + letter));
		CW_SoundManager.playAudioList (listOfClips);
	}

	private void playInstructionSoundWithAudioReferent ()
	{
		resetIdleSound ();
		listOfClips = new List<AudioClip> ();
		string letter = dataManager.currentLetterToFind;
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "letter_todo_1"));
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letterSound_path + "sound_" + letter));
		CW_SoundManager.playAudioList (listOfClips);
	}

	private void playAfterInstructionIfNoAction ()
	{
		resetIdleSound ();
		listOfClips = new List<AudioClip> ();
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "all_collect_help_1"));
		CW_SoundManager.playAudioList (listOfClips);
	}

	/// <summary>
	/// Restarts the idle prompt timer at 10 to 14 s. Every instruction and wrong-answer voice calls
	/// this, so the idle prompt plays only after a stretch with no such voice.
	/// </summary>
	private void resetIdleSound ()
	{
		CancelInvoke ("playIdleSound");
		Invoke ("playIdleSound", UnityEngine.Random.Range (10, 15));
	}

	/// <summary>
	/// Reschedules itself first, so prompts repeat until checkIfQuestionCompleted cancels them.
	/// Half of the prompts repeat the letter sound, a quarter count the balls left, and a quarter
	/// play the longer phoneme explanation.
	/// </summary>
	private void playIdleSound ()
	{
		resetIdleSound ();
		string letter = dataManager.currentLetterToFind;
		listOfClips = new List<AudioClip> ();
		int rand = UnityEngine.Random.Range (0, 100);
		if (rand < 50) {
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "letter_todo_1"));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letterSound_path + "sound_" + letter));
		} else if (rand < 75) {
			// Compares against the configured shot count rather than the list length, which bonus
			// balls can increase.
			if (dataManager.noOfShotsAllowed == (ballNumberToHit + 1)) {
				listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "all_count_lastone_1"));
			} else {
				// For example, 10 balls with 3 fired gives the clip number_7.
				int remainingAlienBalls = allShootingBallsList.Count - ballNumberToHit;
				listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (numberSound_path + "number_" + remainingAlienBalls));
				listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "all_progress_help_1"));
			}
		} else {
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "phonemes_info_3_1"));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letterSound_path + "sound_" + letter));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "phonemes_info_3_2"));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letter_path + "letter_" + letter));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "phonemes_info_3_3"));
		}
		CW_SoundManager.playAudioList (listOfClips);
	}

	/// <summary>
	/// Two spoken variants with even odds; both contrast the sound of the tapped letter with the
	/// sound of the target letter.
	/// </summary>
	private void playWrongSound (string tappedLetter)
	{
		resetIdleSound ();
		string letter = dataManager.currentLetterToFind;
		string letterTapped = tappedLetter;
		listOfClips = new List<AudioClip> ();
		if (UnityEngine.Random.Range (0, 100) < 50) {
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letter_path + "letter_" + letterTapped));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "phonemes_wrong_1_1"));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letterSound_path + "sound_" + letterTapped));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "phonemes_wrong_1_2"));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letterSound_path + "sound_" + letter));
		} else {
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letter_path + "letter_" + letter));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "phonemes_wrong_2"));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letterSound_path + "sound_" + letterTapped));
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "word_sound"));
		}
		CW_SoundManager.playAudioList (listOfClips);
	}

	private void playGenericWrongSound ()
	{
		listOfClips = new List<AudioClip> ();
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "alien_wrong_1"));
		CW_SoundManager.playAudioList (listOfClips);
	}

	private void playRightSound ()
	{
		listOfClips = new List<AudioClip> ();
		string letter = dataManager.currentLetterToFind;
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (letterSound_path + "sound_" + letter));
		// This relies on corrects having already been incremented for the current hit.
		if (corrects == dataManager.noOfTargetsToHit) {
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "all_correct_5"));
		}
		CW_SoundManager.playAudioList (listOfClips);
	}

	public void playBonusBallsSound ()
	{
		listOfClips = new List<AudioClip> ();
		listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (VO_path + "alien_win_1"));
		CW_SoundManager.playAudioList (listOfClips);
	}
	#endregion

	/// <summary>
	/// Adds three bonus balls to the end of the queue. Each starts at half scale at pos, in the
	/// ShootingBalls local space, and grows back to full scale over 0.5 s, with each ball starting
	/// 0.1 s after the previous one. Shooting stays blocked until one of the ball tweens clears
	/// bonusBallAnimating.
	/// </summary>
	public void addBonusBalls (Vector3 pos)
	{
		bonusBallAnimating = true;
		playBonusBallsSound ();
		playBonusBallHitSFX ();
		float duration = 0.5f;
		for (int i = 0; i < 3; i++) {
			{
				GameObject ballArt = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_ShootingGallery/Prefabs/ball") as GameObject;
				GameObject ball = UnityEngine.Object.Instantiate (ballArt) as GameObject;
				string ballSheet = "CW_ShootingGallery/Sprites/ShootingGunAndBalls/ShootingGallery_Ball0" + UnityEngine.Random.Range (0, 5);
				ball.SetShader ("Unlit/Transparent");
				ball.renderer.material.mainTexture = (Texture2D)LoadLocalGame.getAssetAccordingToAvailableResource (ballSheet);
				ball.transform.parent = shootingBalls.transform;
				allShootingBallsList.Add (ball);

				Vector3 scale = ball.transform.localScale;
				ball.transform.localScale = new Vector3 (scale.x * 0.5f, scale.y * 0.5f, 1);
				iTween.ScaleTo (ball, iTween.Hash ("delay", 0.1f * i, "scale", scale, "time", duration));

				ball.transform.localPosition = new Vector3 (pos.x, pos.y, 0);

				int remainingAlienBalls = allShootingBallsList.Count - ballNumberToHit;
				// When more than eight balls remain, the new ball cannot be seen in the queue. It
				// flies to the gun, and setBallCorrectPosition then places it in its slot, hidden.
				if (remainingAlienBalls > 8) {
					Vector3 newPos = new Vector3 (shootingGun.transform.position.x, -360, ballArt.transform.position.z);

					iTween.MoveTo (ball, iTween.Hash ("delay", 0.1f * i, "position", newPos, "time", duration, "islocal", true, "oncomplete", "setBallCorrectPosition", "oncompletetarget", this.gameObject, "oncompleteparams", ball));
				} else {
					// The slot for the last ball is -42*(remaining - 1), because the next ball
					// sits at x = 0. With 11 balls and 5 fired, remaining is 6 and the ball lands
					// at x = -210.
					Vector3 loadPos = new Vector3 (-42 * (remainingAlienBalls - 1), ballArt.transform.position.y, ballArt.transform.position.z);

					iTween.MoveTo (ball, iTween.Hash ("delay", 0.1f * i, "position", loadPos, "time", duration, "islocal", true, "oncomplete", "enableBallHit", "oncompletetarget", this.gameObject));
				}
			}
		}
	}

	/// <summary>
	/// Receives the ball through oncompleteparams and puts it in its queue slot 42 units per place
	/// behind the next ball, deactivated. When it moves up into the first eight places,
	/// loadNextBall shows it again.
	/// </summary>
	private void setBallCorrectPosition (GameObject ball)
	{
		int ballNum = allShootingBallsList.IndexOf (ball);
		ball.transform.localPosition = new Vector3 ((-42)*(ballNum - ballNumberToHit), -360, 0);
		ball.SetActive (false);
		enableBallHit ();
	}

	private void enableBallHit ()
	{
		bonusBallAnimating = false;
	}

	#region UTILITY
	/// <summary>
	/// Removes random elements one at a time into a new list. The input list is left empty, so
	/// callers must use the returned list. An empty input returns an empty list.
	/// </summary>
	private List<GameObject> ShuffleGameObjectList (List<GameObject> _list)
	{
		List<GameObject> newList = new List<GameObject> ();
		while (_list.Count > 0) {
			int i = UnityEngine.Random.Range (0, _list.Count);
			newList.Add (_list [i]);
			_list.RemoveAt (i);
		}
		return newList;
	}

	/// <summary>
	/// Returns the first collider hit by a ray from the main camera through the screen point within
	/// 10000 units, or null if nothing is hit.
	/// </summary>
	GameObject PickObject (Vector3 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		RaycastHit hit;

		if (Physics.Raycast (ray, out hit, 10000)) {
			return hit.collider.gameObject;
		}

		return null;
	}

	/// <summary>
	/// Finds where the camera ray crosses the z = 0 plane, which is the plane the shot and band
	/// checks use.
	/// </summary>
	public static Vector3 GetWorldPos (Vector2 screenPos)
	{
		Ray camRay = Camera.main.ScreenPointToRay (screenPos);
		// The distance along the ray that brings z to 0. For example, a ray starting at z = -1000
		// with direction z = 1 gives d = 1000.
		float d = -camRay.origin.z / camRay.direction.z;
		return camRay.GetPoint (d);
	}
	#endregion





}
