/*
 * Awake prepares the sound sources. Start then builds the data manager, makes one balloon for each
 * object to play, and starts the introduction. Taps and drags raycast for a balloon that is not
 * yet popped: a tap selects it at once, and a drag selects it when the finger lifts. selectBalloon
 * counts every attempt. When the correct picks reach the level's number of right answers, the
 * question ends: results are calculated and input stops. After 4 seconds, loadNextQuestion reloads
 * the scene or moves to the next game.
 */
using UnityEngine;
using System.Collections;

// What Else Starts With: balloons float with the level's objects; the child pops the ones whose names start with the letter.
public class GameplayLayer : MonoBehaviour {

	public enum WESW_BackGroundColor {
		k_Red,
		k_Green
	}

	public WESW_BackGroundColor backgroundColor;
	public CW_WESW_DataManager dataManager;
	public GameObject balloonPrefab;

	private CW_WESW_SoundManager soundManager;
	private GameObject draggedBalloon;
	private bool isQuestionCompleted;

	void Awake () {
		// Awake runs before Start, so the sources already exist when Start plays the introduction.
		soundManager = gameObject.GetComponent<CW_WESW_SoundManager>();
		soundManager.initializesources();
	}

	void Start () {
		dataManager = new CW_WESW_DataManager();
		createBalloons();
		soundManager.startIntroductionSound(dataManager.introObj, dataManager.letterToPlay);
		soundManager.PlayBubbleSound();
	}

	void OnEnable () {
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}

	void OnDisable () {
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}

	private void createBalloons () {
		for (int i = 0; i < dataManager.objectsToPlay.Count; i++) {
			string objectName = (string)dataManager.objectsToPlay[i];
			// Balloons sit 5 units apart from x = -7.5, so four balloons get -7.5, -2.5, 2.5 and
			// 7.5. Their heights alternate between 2 and -1.
			Vector3 pos = new Vector3(-7.5f + 5.0f * i, (i % 2 == 0) ? 2.0f : -1.0f, 0);
			GameObject balloon = Instantiate(balloonPrefab, pos, Quaternion.identity) as GameObject;
			balloon.name = objectName;
			// objectsScaleList is read with the same index, so it needs an entry for each object.
			balloon.GetComponent<gameObjectController>().createObjectWithName(objectName, AGGameState.GetAsFloat(dataManager.objectsScaleList[i]));
		}
	}

	GameObject PickBalloon (Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		// A popped balloon is ignored, so it cannot be picked a second time.
		if (Physics.Raycast(ray, out hit)) {
			gameObjectController balloonCtrl = hit.collider.gameObject.GetComponent<gameObjectController>();
			if (balloonCtrl != null && !balloonCtrl.balloonPoped) {
				return balloonCtrl.gameObject;
			}
		}
		return null;
	}

	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount) {
		selectBalloon(PickBalloon(fingerPos));
	}

	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
		// The balloon is chosen where the drag began, not where the finger is now.
		draggedBalloon = PickBalloon(startPos);
		if (draggedBalloon != null) {
			draggedBalloon.GetComponent<gameObjectController>().balloonMovingWithTouch = true;
		}
	}

	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos) {
		if (draggedBalloon != null) {
			draggedBalloon.GetComponent<gameObjectController>().balloonMovingWithTouch = false;
			// Ending a drag counts as choosing the dragged balloon.
			selectBalloon(draggedBalloon);
			draggedBalloon = null;
		}
	}

	// the child's choice: a right object's balloon pops and the object falls, a wrong one gets a cross
	private void selectBalloon (GameObject balloon) {
		// This flag blocks any choice in the seconds between the question's end and the next load.
		if (balloon == null || isQuestionCompleted) {
			return;
		}
		soundManager.resetIdleCounter();
		gameObjectController balloonCtrl = balloon.GetComponent<gameObjectController>();
		balloonCtrl.showLabel();
		dataManager.attempts++;

		// The comparison is case-sensitive. With the letter "b", "ball" counts but "Ball" does
		// not.
		if (balloonCtrl.objectName.StartsWith(dataManager.letterToPlay)) {
			dataManager.correctAttempts++;
			balloonCtrl.balloonPoped = true;
			balloonCtrl.popBubble();
			soundManager.playBallonPopupSound();
			Invoke("playWaterSplash", 1.3f);
			bool isLastObject = dataManager.correctAttempts >= dataManager.correctAnswers;
			soundManager.playCorrectObjectSound(balloonCtrl.objectName, isLastObject, false);
			if (isLastObject) {
				questionCompleted(balloon.transform.position);
			}
		} else {
			balloonCtrl.tapAnimation();
			balloonCtrl.ShowCrossMark();
			soundManager.playWrongSound(balloonCtrl.objectName, dataManager.letterToPlay);
		}
	}

	// the object falls into the water
	private void playWaterSplash () {
		soundManager.playWaterSplashSound();
	}

	private void questionCompleted (Vector3 position) {
		isQuestionCompleted = true;
		dataManager.calculateResult();
		soundManager.stopBubbleSound();
		AGGameState.AnimateStarPhysicsCameraFromPosition(position);
		Invoke("loadNextQuestion", 4.0f);
	}

	// the next level in this scene, or after the teacher's count the next game
	private void loadNextQuestion () {
		// The count is kept in PlayerPrefs so it survives the scene reload. With a frequency of 3,
		// the first two questions reload this scene, and the third resets the count to 0 and loads
		// the next game.
		int questionsPlayed = PlayerPrefs.GetInt("WESW_QuestionCount") + 1;
		if (questionsPlayed >= AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID)) {
			PlayerPrefs.SetInt("WESW_QuestionCount", 0);
			AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_WhatElseStartsWith);
		} else {
			PlayerPrefs.SetInt("WESW_QuestionCount", questionsPlayed);
			Application.LoadLevel("WhatElseStartWith");
		}
	}
}
