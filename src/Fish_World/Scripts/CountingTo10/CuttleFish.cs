/*
 * Every fish subscribes to the global FingerGestures events while enabled, and each handler first
 * checks with its own raycast that the gesture is on this fish. A drag follows one finger index,
 * and on release the scene is asked which seat lies under the fish. Seat 0 sends the fish back;
 * otherwise lunch-box mode counts it and bus mode seats it. Both paths add to the scene's attempts
 * and corrects, and the scene schedules changeQuestion by name once the question is complete or
 * too many answers in a row are wrong.
 */
using UnityEngine;

// A numbered cuttlefish of Counting up to 10. Bus mode: the child drags it onto the open seat of the bus of its type.
// Lunch-box mode: the child taps it, or drags it onto a bowl, counting the referent's kind in order 1, 2, 3...
public class CuttleFish : MonoBehaviour 
{
	public string type;
	/// <summary>
	/// Gestures start only from idle, so a seated fish ignores later taps and drags; grabbed lasts
	/// only from drag begin to drag end.
	/// </summary>
	public FishAnimationStates state = FishAnimationStates.idle;
	
	int fishNumber;
	/// <summary>
	/// Stays -1 while no finger holds this fish, so drag moves and ends from other fingers are
	/// ignored.
	/// </summary>
	int fingerIndex = -1;
	/// <summary>
	/// Set when a tap or drag starts; moveBack returns the fish here, and its z is kept while
	/// dragging.
	/// </summary>
	Vector3 startPosition;
	CountingTo10Scene game;
	
	/// <summary>
	/// The scene's consecutive-wrong counter must reach this value before the question changes.
	/// </summary>
	const int WRONGS_FOR_QUESTION_CHANGE = 5;
	
	void Start () 
	{
		game = Camera.main.GetComponent<CountingTo10Scene>();
	}
	
	void OnEnable ()
	{
		// The events are static and reach every fish, which is why each handler checks the
		// raycast. Removing them in OnDisable stops disabled fish from reacting.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	
	void OnDisable ()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	
	public void setFishTagNumber (int number)
	{
		fishNumber = number;
		gameObject.name = "Fish" + number;
		transform.FindChild("ShellNumberTag").GetComponent<TextMesh>().text = number.ToString();
		transform.FindChild("FishNumber").GetComponent<TextMesh>().text = number.ToString();
	}
	
	bool isTouched (Vector2 screenPos)
	{
		RaycastHit hit;
		// Only the nearest collider on the ray counts, so a fish covered by another collider
		// cannot be touched.
		return Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit) && hit.collider.gameObject == gameObject;
	}
	
	void FingerGestures_OnFingerTap (int index, Vector2 pos, int tapCount)
	{
		// Taps count only in lunch-box mode; in bus mode a fish is placed only by dragging it.
		if (state != FishAnimationStates.idle || !game.isCountingMode || !isTouched(pos)) {
			return;
		}
		startPosition = transform.position;
		countFish();
	}
	
	void FingerGestures_OnFingerDragBegin (int index, Vector2 pos, Vector2 startPos)
	{
		// The hit test uses the point where the drag began, not the finger's current point.
		if (state != FishAnimationStates.idle || !isTouched(startPos)) {
			return;
		}
		fingerIndex = index;
		startPosition = transform.position;
		state = FishAnimationStates.grabbed;
	}
	
	void FingerGestures_OnFingerDragMove (int index, Vector2 pos, Vector2 delta)
	{
		if (index != fingerIndex) {
			return;
		}
		Vector3 worldPos = CountingTo10Scene.GetWorldPos(pos);
		transform.position = new Vector3(worldPos.x, worldPos.y, startPosition.z);
	}
	
	void FingerGestures_OnFingerDragEnd (int index, Vector2 pos)
	{
		if (index != fingerIndex) {
			return;
		}
		fingerIndex = -1;
		state = FishAnimationStates.idle;
		
		// Seat 0 means no seat or bowl is under the fish. It goes back without counting an
		// attempt.
		if (game.getSlectedSeatNumber(gameObject) == 0) {
			moveBack();
			game.playFishDragEndSound(fishNumber, type);
		}
		else if (game.isCountingMode) {
			countFish();
		}
		else {
			seatFishOnBus();
		}
	}
	
	// bus mode: the seat under the fish must be the open seat of the bus of its type
	void seatFishOnBus ()
	{
		int seatNumber = game.getSlectedSeatNumber(gameObject);
		string busType = game.getSlectedBusType(gameObject);
		bool isLidOpen = game.getSelectedSeatState(seatNumber, busType);
		game.attempts++;
		if (busType == type && isLidOpen) {
			game.corrects++;
			game.playRightSound(fishNumber, type);
			state = FishAnimationStates.seated;
			Vector3 seatPosition = game.getFishSeatedOnBus(gameObject, type);
			// Five units less z puts the fish in front of its seat.
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(seatPosition.x, seatPosition.y, seatPosition.z - 5), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
			checkQuestionComplete();
		}
		else {
			moveBack();
			game.playWrongSoundBusMode(isLidOpen, busType);
			checkWrongsForQuestionChange();
		}
	}
	
	// lunch-box mode: the fish of the referent's kind whose number comes next goes to its bowl
	void countFish ()
	{
		LunchBoxMode lunchBox = game.modeObject.GetComponent<LunchBoxMode>();
		int nextNumber = 0;
		// The first bowl still untagged as occupied gives the expected number. For example, with
		// bowls 1 and 2 served, only the fish numbered 3 is right.
		for (int i = 0; i < lunchBox.allBowlsList.Count; i++) {
			if ((lunchBox.allBowlsList[i] as GameObject).tag == "FW_Counting_BowlNotOccupied") {
				nextNumber = i + 1;
				break;
			}
		}
		game.attempts++;
		if (type == game.dataManager.selectedCharacterTypes[0] && fishNumber == nextNumber) {
			game.corrects++;
			game.playRightSound(fishNumber, type);
			state = FishAnimationStates.seated;
			game.getFishSeatedOnTable(gameObject, fishNumber, type);
			lunchBox.getCorrectSeatObjForFish(fishNumber).tag = "FW_Counting_BowlOccupied";
			// The completed question first plays the star animation, then checkQuestionComplete
			// schedules the change.
			if (game.checkIfQuestionComplete()) {
				game.starAnimation();
			}
			checkQuestionComplete();
		}
		else {
			moveBack();
			game.playWrongSoundCrabMode(fishNumber);
			checkWrongsForQuestionChange();
		}
	}
	
	void checkQuestionComplete ()
	{
		if (game.checkIfQuestionComplete()) {
			game.Invoke("changeQuestion", 3.0f);
		}
	}
	
	void checkWrongsForQuestionChange ()
	{
		// The counter is reset before scheduling, so the next wrong answer does not schedule a
		// second change.
		if (game.consectuiveWrongAttemptsForQuestionChange >= WRONGS_FOR_QUESTION_CHANGE) {
			game.consectuiveWrongAttemptsForQuestionChange = 0;
			if (!game.isCountingMode) {
				game.moveOutAllBuses();
			}
			game.Invoke("changeQuestion", 2.0f);
		}
	}
	
	void moveBack ()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", startPosition, "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
	}
}
