/*
 * Runs one picnic counting scene. On Start it gathers every plate, tray, jug and sauce tray in the
 * scene, registers itself with the shared PicnicEventHandler and fills the trays. Finger gestures
 * are ray-picked to a scene object and forwarded by SendMessage, and touchesTable maps each finger
 * index to the object that claimed it so later drag moves and ends reach that object. Setting a
 * question shows a number dialler for type 0 questions, and Update counts down its time. A
 * self-restarting idle coroutine, reset by hadInteraction, drives idle events, while the tutorial
 * routines share the voice-over flags, animationFoods and the guide sprite.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PicnicGameManager : MonoBehaviour
{
	//Reference To all the plates of this questLayer;
	public PlateLayerScript[] plates;
	public TrayLayerScript[] trays;
	/// <summary>
	/// Start appends the scene's sauce trays here, so the list must exist before Start runs;
	/// replaceSauceForType and addNewSauceofType keep it in step with the trays in the scene.
	/// </summary>
	public List<SauceTrayScript> sauceTrays;
	public JugLayerScript[] jugs;
	/// <summary>
	/// Set in Start to 0.4 scaled by screen width over 1024, so a 2048-pixel-wide screen gives 0.8.
	/// </summary>
	public static float dragMargin;
	public Camera cam;
	
	/// <summary>
	/// When true, vibrateNextFood plays a numbered sound for each food it throbs.
	/// </summary>
	private bool shouldPlayCountingVO;


	private PicnicEventHandler sharedEventHandlre;
	/// <summary>
	/// Finger index to the GameObject claimed through toucheClaimed; drag moves and ends are routed
	/// by this table, and drag begin refuses objects already held by another finger.
	/// </summary>
	Hashtable touchesTable;
	/// <summary>
	/// The one dialler currently shown, or null; addNumerDialler destroys the previous one before
	/// making a new one.
	/// </summary>
	private NumberDiallerScript diallerScript;

	/// <summary>
	/// Next position in animationFoods; after the increment it also equals the 1-based count spoken
	/// for that food.
	/// </summary>
	private int tempArrayIndex;
	/// <summary>
	/// Foods queued for the counting throb, sorted left to right; null whenever no counting
	/// sequence is running.
	/// </summary>
	private List<FoodLayer> animationFoods;

	/// <summary>
	/// runGuideAnimationForFoodWithType copies this food's type and starts at its position, so it
	/// must be set first.
	/// </summary>
	private FoodLayer lastVibratingFood;
	
	/// <summary>
	/// Root of the guide animation; while non-null, new guide checks are not scheduled and
	/// runGuideTutorial does nothing.
	/// </summary>
	private GameObject guideAnimationSprite;
	private GameObject handSprite;
	
	/// <summary>
	/// Set true only by idleForVoiceOverHappned and cleared by resetIdleForVoiceOver; it picks the
	/// branch in checkForDiallerAnimation and checkForGuideTutorial.
	/// </summary>
	private bool shouldPlayVoiceOver;
	/// <summary>
	/// Lets scheduleIdleForVoiceOvers run even past level 13.
	/// </summary>
	private bool shouldResetIdleForVoiceOver;
	private bool shouldResetIdleFoTutorial;
	/// <summary>
	/// While true, questionExpired is ignored and tutorialEnded handles any expiry afterwards.
	/// </summary>
	private bool isTutorialRunning;

	void Awake()
	{
		// Sprite frames are registered in Awake so the sheets are ready before any Start or
		// question setup creates sprites from them.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("BW_Picnic/Textures/SpriteSheet2_Data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("BW_Picnic/Textures/SpriteSheet1_Data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("BW_Picnic/Textures/SpriteSheet3_Data");
			
	}
	
	//Question management;
	private BWPQuestion quest;
	/// <summary>
	/// Assigning a non-null question links it to this object, marks it in progress with the
	/// handler, shows its dialler and restarts the idle timer; quest is set before showQuestion
	/// because showQuestion reads it back.
	/// </summary>
	public BWPQuestion question
	{
		get
		{
			return quest;
		}
		set
		{
			// For null, only the final assignment runs, so clearing the question leaves any
			// existing dialler in place.
			if(value == null)
			{
			}
			else
			{
				quest = value;
				quest.container = gameObject;
				PicnicEventHandler.sharedHandlre().setQuestionInProgress();
				showQuestion();

				hadInteraction();

			}
			
			quest = value;
		}
	}
	
    //Changes the question in the scene and sets the plates and sandwiches to question state; 
	public void setQuestion(BWPQuestion _questtion)
	{
		question = _questtion;
	}
	
	public void removeQuestion()
	{
		question = null;
	}
	
	public void questionExpired(BWPQuestion _question)
	{
		// Expiry is ignored for a question that has since been replaced, and deferred while a
		// tutorial runs.
		if(question == _question && isTutorialRunning == false)
		{	
			removeNumberDialler();
			PicnicEventHandler.sharedHandlre().questionExpired(question, gameObject);
			hadInteraction();
		}
	}
	
	public bool sauceExistsofType(int _type)
	{
		foreach (SauceTrayScript tray in sauceTrays) 
		{
			if(tray.sauceType == _type)
			{
				return true;
			}
		
		}
		return false;
	}
	
	/// <summary>
	/// A value of -1 accepts any sauce, so nothing is replaced. Otherwise, when no tray holds the
	/// preferred type, a random tray is switched to it; Random.Range(0, Count) gives an index in
	/// [0, Count), so at least one tray must exist.
	/// </summary>
	public void replaceSauceForType(int prefferedSauceType)
	{
		bool noSauceExistsForPrefferedType = true;
		foreach (SauceTrayScript tray in sauceTrays) 
		{
			if(tray.sauceType == prefferedSauceType || prefferedSauceType == -1)
			{
				noSauceExistsForPrefferedType = false;
				break;
			}
			
		}
		if(noSauceExistsForPrefferedType == true)
		{
			SauceTrayScript tray = sauceTrays[UnityEngine.Random.Range(0,sauceTrays.Count)];
			tray.replaceSauceWithType(prefferedSauceType);
		}
		
	}
	
	private void showQuestion()
	{
		// Only type 0 questions get a dialler; a food type of 0 or less is passed as 0.
		if(question.type == 0 )
		{
			if(question.questionFoodType > 0)
			{			
				addNumerDialler(gameObject, question.questionFoodType, question.number);
			}
			else
			{
				addNumerDialler(gameObject, 0, question.number);
			}
		}
	}
	
	/// <summary>
	/// The dialler type is 1 when the container is this manager, which puts it at a fixed x of 2.40
	/// with its own z. Any other container gets type 0, is shifted (0, 0.5, -50) in its own space
	/// from the container's position and is parented to it so it follows.
	/// </summary>
	public void addNumerDialler(GameObject _container, int foodType, int correctNumber)
	{
		removeNumberDialler();
		
		int gameObjectType = 0;
		
		if(_container == gameObject)
		{
			gameObjectType = 1;
		}
		GameObject numberDialler = NumberDiallerScript.getNumberDialler(gameObjectType, foodType);
		
		diallerScript = numberDialler.GetComponent<NumberDiallerScript>();
		diallerScript.container = _container;
		
		if(_container == gameObject)
		{
			numberDialler.transform.position = new Vector3(2.40f, 0, numberDialler.transform.position.z);
		}
		else
		{
			numberDialler.transform.position = _container.transform.position;
			numberDialler.transform.Translate(new Vector3(0, 0.5f, -50));
			numberDialler.transform.parent = _container.transform;
		}
		Debug.Log (_container.name);

	}
	
	
	public void removeNumberDialler()
	{
		if(diallerScript != null)
		{
			UnityEngine.Object.Destroy(diallerScript.gameObject);
			diallerScript = null;
		}
	}
	
	void Start ()
	{
		touchesTable = new Hashtable();

		
		// The array order is whatever FindObjectsOfType returns; allPlatesHaveSameItems reads the
		// first three plates by index.
		plates = FindObjectsOfType(typeof (PlateLayerScript)) as PlateLayerScript[];
		trays = FindObjectsOfType(typeof (TrayLayerScript)) as TrayLayerScript[];
		jugs = FindObjectsOfType(typeof (JugLayerScript)) as JugLayerScript[];
		
		SauceTrayScript[] tarySauceTrays = FindObjectsOfType(typeof (SauceTrayScript)) as SauceTrayScript[];
		
		foreach(SauceTrayScript tray in tarySauceTrays)
		{
			sauceTrays.Add(tray);
		}
		
		dragMargin = 0.4f * Screen.currentResolution.width/1024;

		cam = Camera.main;
		
		sharedEventHandlre = PicnicEventHandler.sharedHandlre();

		// Registers this manager as the handler's main layer, which tutorialEnded later reaches
		// through the handler.
		sharedEventHandlre.mainLayer = this;

		// Starts the idle timer that hadInteraction restarts on each input.
		StartCoroutine("noInteractionMethod",PicnicConstants.NO_INTERACTION_TIME);

		foreach(TrayLayerScript tray in trays)
		{
			tray.fillTray();
		}



		GameObject leftWall = GameObject.Find("leftWall");
		GameObject rightWall = GameObject.Find("rightWall");
		
		// Viewport x values 0 and 1 are the left and right screen edges, converted at depth 1 so
		// the walls sit at those edges whatever the aspect ratio.
		Vector3 leftPos = cam.ViewportToWorldPoint(new Vector3(0, 0, 1));
		Vector3 rightPos = cam.ViewportToWorldPoint(new Vector3(1, 1, 1));
		
		leftWall.transform.position = new Vector3(leftPos.x,0,1);
		rightWall.transform.position = new Vector3(rightPos.x,0,1);
		
	}
	
	public void makeQuestionPossibleWithDelay()
	{
		// Invoke calls by method name, so renaming makeQuestionPossible would silently stop the
		// delayed call.
		Invoke("makeQuestionPossible", 2.0f);
	}
	
	private void makeQuestionPossible()
	{
		PicnicEventHandler.sharedHandlre().makeNewQuestionPossible();
	}
	
	void Update ()
	{
		if(question != null)
		{
			// The question's timer runs on frame time, and the question's own questionExpired is
			// called once it reaches zero or below.
			question.remainingTime -=Time.deltaTime;
			if(question.remainingTime <= 0.0f)
			{
				question.questionExpired();
			}
		}
	}

	#region FingerGestures Example
	
	void OnEnable()
	{
		// Each handler is subscribed in OnEnable and removed in OnDisable, so a disabled manager
		// receives no gestures.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTapped;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FG_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FG_OnFingerDragEnd;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTapped;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FG_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FG_OnFingerDragEnd;
	}
	
	/// <summary>
	/// A 3D raycast is tried first. If nothing is hit, a 2D cast with zero direction returns the 2D
	/// collider at that world point, or null.
	/// </summary>
	GameObject PickObject( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
		RaycastHit rayHit;
		
		if( Physics.Raycast( ray, out rayHit ) )
		{
			return rayHit.collider.gameObject;
		}
		else
		{
			RaycastHit2D hit = Physics2D.Raycast((Vector2)(Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x,screenPos.y, 0.0f))), Vector2.zero);
			
			if (hit.collider != null)
			{
				return hit.collider.gameObject;
			}

		}
		return null;
	}

	void FingerGestures_OnFingerTapped (int fingerindex, Vector2 fingerPos, int tapCount)
	{
		// Any tap counts as interaction, even one that hits nothing.
		hadInteraction();

		PicnicEventHandler.sharedHandlre().checkAllConditionalEvents();
		
		GameObject selectedObj = PickObject( fingerPos );
		
		if(selectedObj == null)
		{
			Debug.Log("selectedObj = return ");
			return;
		}

		Hashtable passingObject = new Hashtable();
		passingObject.Add("Position", fingerPos);
		passingObject.Add("tapCount", tapCount);
		// DontRequireReceiver lets objects without an objectTapped method ignore taps silently.
		selectedObj.SendMessage("objectTapped", passingObject, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Overwrites any earlier claim for this finger, so each finger holds at most one object.
	/// </summary>
	public void toucheClaimed(int fingerIndex, GameObject touchedObject)
	{
		if(touchesTable.ContainsKey(fingerIndex))
		{
			GameObject go = (GameObject)touchesTable[fingerIndex];
			print(go.name);
		}
		touchesTable[fingerIndex] = touchedObject;

	}

	public void touchesReleased(int fingerIndex, GameObject touchedObject)
	{
		// Clears the claim by finger index alone; the object argument is not checked.
		touchesTable.Remove(fingerIndex);

	}
	
	void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		hadInteraction();

		GameObject selectedObj = PickObject( fingerPos );
		
		// Drags start only on objects with one of these exact names, including the "(Clone)"
		// suffix Unity adds to instantiated prefabs.
		if(selectedObj == null || (selectedObj.name != "Plate" && selectedObj.name != "jug" && selectedObj.name != "glass" && selectedObj.name != "foodLAyer(Clone)" && selectedObj.name != "sauceTray" && selectedObj.name != "napkinLayer" && selectedObj.name != "SamosaSauceTray(Clone)") )
		{
			Debug.Log("selectedObj = return " );
			return;
		}
		
		if(touchesTable.ContainsValue(selectedObj))
		{
			print ("contains Object");
			return;
		}
		
		Hashtable passingObject = new Hashtable();
		passingObject.Add("fingerIndex", fingerIndex);
		passingObject.Add("Position", fingerPos);
		passingObject.Add("delta", delta);
		
		// Only touchBegan is sent here; the object must claim the finger through toucheClaimed
		// before later moves and ends reach it.
		selectedObj.SendMessage("touchBegan", passingObject);
	}
	
	void FG_OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{
		// The Hashtable indexer gives null for a missing key, so fingers with no claimed object
		// are ignored.
		GameObject lastTouchedObj = (GameObject)touchesTable[fingerIndex];


		if(lastTouchedObj != null)
		{
				Hashtable passingObject = new Hashtable();
				passingObject.Add("fingerIndex", fingerIndex);
				passingObject.Add("Position", fingerPos);
				passingObject.Add("delta", delta);
				lastTouchedObj.SendMessage("touchMoved", passingObject);
		}
	}

	/// <summary>
	/// Ending a drag does not remove the claim; that happens only through touchesReleased.
	/// </summary>
	void FG_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		GameObject lastTouchedObj = (GameObject)touchesTable[fingerIndex];



		if(lastTouchedObj != null)
		{
			Hashtable passingObject = new Hashtable();
			passingObject.Add("fingerIndex", fingerIndex);
			passingObject.Add("Position", fingerPos);
			
			lastTouchedObj.SendMessage("touchEnded", passingObject);
		}
	}

	#endregion

	/// <summary>
	/// Returns false when any plate is empty or any food type on one plate also appears on another.
	/// With plate A holding types 1 and 1 and plate B holding type 2 the result is true, but if B
	/// also held type 1 it would be false.
	/// </summary>
	public bool allPlatesHaveDifferentItems()
	{
		foreach(PlateLayerScript plate in plates)
		{
			if(plate.foods.Count == 0)
			{
				return false;
			}

			foreach(GameObject foodObj in plate.foods)
				{
					FoodLayer food = foodObj.GetComponent<FoodLayer>();

					foreach(PlateLayerScript phPlate in plates)
					{
						if(phPlate != plate)
						{
							if(phPlate.numberOfFood(food.foodData.foodType) > 0)
							{
								return false;
							}
						}
					}

				}
		}
		return true;
	}

	public bool allPlatesHaveSingleTypeOfFood()
	{
		// With no plates the loop never runs and the result is true.
		foreach(PlateLayerScript plate in plates)
		{
			if(plate.containsOneTypeOfFood() == false)
			{
				return false;
			}
		}
		return true;
	}
	
	public bool allPlatesHaveSameItems()
	{
		// Needs at least three plates and looks only at the first three, comparing the type of
		// each plate's first food.
		PlateLayerScript plate1 = plates[0];
		PlateLayerScript plate2 = plates[1];
		PlateLayerScript plate3 = plates[2];

		if(plate1.containsOneTypeOfFood() && plate2.containsOneTypeOfFood() && plate3.containsOneTypeOfFood() )
		{
			GameObject foodObj1 = plate1.foods[0];
			FoodLayer foodLayer1 = foodObj1.GetComponent<FoodLayer>();

			GameObject foodObj2 = plate2.foods[0];
			FoodLayer foodLayer2 = foodObj2.GetComponent<FoodLayer>();

			GameObject foodObj3 = plate3.foods[0];
			FoodLayer foodLayer3 = foodObj3.GetComponent<FoodLayer>();

			if(foodLayer1.foodData.foodType == foodLayer2.foodData.foodType && foodLayer1.foodData.foodType == foodLayer3.foodData.foodType)
			{
				return true;
			}
		}
		return false;

	}
	
	public void hadInteraction()
	{
		// Coroutines started by name can only be stopped by name, so the string must match
		// noInteractionMethod.
		StopCoroutine("noInteractionMethod");
		StartCoroutine("noInteractionMethod", PicnicConstants.NO_INTERACTION_TIME);
	}
	
	/// <summary>
	/// Restarts itself after each report, so noInteraction fires once every NO_INTERACTION_TIME
	/// until hadInteraction restarts the wait.
	/// </summary>
	private IEnumerator noInteractionMethod(float timeVal)
	{
		yield return new WaitForSeconds(timeVal);
		PicnicEventHandler.sharedHandlre().noInteraction();
		StartCoroutine("noInteractionMethod", PicnicConstants.NO_INTERACTION_TIME);
	}
	
	public int numberOfFood(int foodType)
	{
		int availableQuantityForFood = 0;
		foreach(PlateLayerScript plate in plates)
		{
			availableQuantityForFood += plate.numberOfFood(foodType);
		}
		
		return availableQuantityForFood;
	}
		
	public int getCorrectAnswerForQuanitity()
	{
		int number = 0;
		// Only type 0 questions have a counted answer; otherwise 0 is returned.
		if(question != null )
		{
			if(question.type == 0)
			{
				foreach(PlateLayerScript plate in plates)
				{
					number += plate.numberOfFood(question.questionFoodType);
				}
			}
		}
		
		return number;
	}

	public int getNumberOfFoodItemsOnTable()
	{
		int number = 0;
		foreach(PlateLayerScript plate in plates)
		{
			// Food type 0 is passed for every type, as in getAnyAvailableFood.
			number += plate.numberOfFood(0);
		}

		return number;
	}
	
	//ForGeneration
	
	public FoodDataObject getAnyAvailableFood()
	{
		// Returns null when no plate has food. Otherwise it keeps choosing random plates until one
		// returns food, so it only ends if some plate's getAnyAvailableFood returns non-null when
		// numberOfFood(0) is positive. For example, with 3 plates a roll of 742 picks plate 742 %
		// 3 = 1.
		int totalFoodCount = 0;
		foreach(PlateLayerScript plate in plates)
		{
			totalFoodCount += plate.numberOfFood(0);
		}
		
		if(totalFoodCount == 0 )
		{
			Debug.Log("Returning null for any available food");
			return null;
		}
		
		FoodDataObject foodData = null;
		do {
			int platearryIndex = UnityEngine.Random.Range(0, 1000) % plates.Length;

			PlateLayerScript foodplate = plates[platearryIndex];
			foodData = foodplate.getAnyAvailableFood();			
		} while (foodData == null);


		return foodData;
	}
	
	public bool allTraysAreFull()
	{
		foreach(TrayLayerScript tray in trays)
		{
			// Capacity uses integer division. If kTrayLimit were 12 and foodUnitSize 5, capacity
			// would be 2, and a tray with 2 foods counts as full.
			int availableQuantity = (PicnicConstants.kTrayLimit/tray.foodUnitSize) - tray.getFoodQuantity();
			if(availableQuantity > 0)
			{
				return false;
			}
		}
		return true;
	}
	
	public void diallerNumberTapped(bool correct)
	{
		if(correct)
		{
			PicnicEventHandler.sharedHandlre().questionComplete(question, gameObject);
		}
		else
		{
			// A wrong answer restarts the question's expiry time before the failure is reported.
			question.resetExpiryTimer();
			PicnicEventHandler.sharedHandlre().questionFailed(question, gameObject);
		}
	}
	
	public void checkValidationForQuantityQuestion()
	{
		if( question != null)
		{
			int correctAnswer = 0;
			foreach(PlateLayerScript plate in plates)
			{
				correctAnswer += plate.numberOfFood(question.questionFoodType);
			}
			// The stored answer is refreshed from the plates. A total above 9, such as 4 + 3 + 5 =
			// 12, invalidates the question.
			question.number = correctAnswer;
			if(correctAnswer > 9)
			{
				PicnicEventHandler.sharedHandlre().questionInvalidated(question, gameObject);
			}
		}
	}
	
	public void addNewSauceofType(int _SauceType, SauceTrayScript previousTray)
	{

		// The replacement takes the old tray's parent, position and original position. Making it
		// kinematic and a trigger keeps physics from moving it.
		GameObject newTray = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath+"SamosaSauceTray")) as GameObject;

		SauceTrayScript tray = newTray.GetComponent<SauceTrayScript>();
		newTray.transform.parent = previousTray.gameObject.transform.parent;
		newTray.transform.position = previousTray.gameObject.transform.position;
		tray.origionalPosition = previousTray.origionalPosition;
		
		BoxCollider2D col = newTray.GetComponent<BoxCollider2D>();
		Rigidbody2D rigid = newTray.GetComponent<Rigidbody2D>();
		rigid.isKinematic = true;
		col.isTrigger = true;
		
		// The old tray leaves the list before the new one joins, so the tray count stays the same.
		sauceTrays.Remove(previousTray);
		UnityEngine.Object.Destroy(previousTray.gameObject);

		tray.sauceType = _SauceType;
		
		tray.runAppearingAnimation();
		
		sauceTrays.Add(tray);
		
	}
	
	public void checkForQuestionValidationForFood(FoodDataObject food)
	{
		// Totals the available quantity of this type over all plates, then lets each plate check
		// it, stopping at the first plate that fails.
		int totalQuantity = 0;
		foreach(PlateLayerScript plate in plates)
		{
			totalQuantity += plate.numberOfFoodAvailableForType(food.foodType);
		}
		
			foreach(PlateLayerScript plate in plates)
			{
			bool passedValidRange = plate.checkQuestionValidation(food.foodType, totalQuantity);
				if(passedValidRange == false)
				{
					return;
				}
			}
		
		return;
	}

	public void setLastVibratingFood(FoodLayer foodlLAyer)
	{
		lastVibratingFood = foodlLAyer;
	}

	
	public void animteDiallerWithDigit(int digit)
	{
		// Requires a dialler to exist.
		diallerScript.animateNumberDigit(digit);
	}

	public IEnumerator scheduleDialerAnimationWithInterval(object  interval)
	{
		// The argument is unboxed straight to float, so it must be a boxed float; this routine
		// also waits one extra frame.
		yield return new WaitForSeconds((float)interval);
		yield return null;
		checkForDiallerAnimation();
		
	}
	public void scheduleDialerAnimationWithInterval(float interval)
	{
		// Restarts scheduleDiallerAnimation by name, so only one delayed dialler check is pending
		// at a time.
		StopCoroutine("scheduleDiallerAnimation");
		StartCoroutine("scheduleDiallerAnimation", interval);
	}
	
	private IEnumerator scheduleDiallerAnimation(float interval)
	{
		yield return new WaitForSeconds(interval);
		checkForDiallerAnimation();
	}
	
	public void unScheduleDiallerAnimation()
	{
		// Also cancels the voice-over idle wait and strips any tutorial animation from the
		// dialler.
		StopCoroutine("scheduleDiallerAnimation");
		resetIdleForVoiceOver();
		
		if(diallerScript != null)
		{
			diallerScript.removediallerAnimationForTutorial();
		}
	}
	
	public void checkForDiallerAnimation()	
	{
		
		// Does nothing without a dialler or after level 13.
		if(diallerScript == null || PicnicEventHandler.sharedHandlre().getCurrentLevelNumber() > 13)
		{
			return;
		}
		
		if(shouldPlayVoiceOver == true)
		{
			// If the dialler plays no idle voice-over, its tutorial animation runs; otherwise its
			// container is told by SendMessage that a tutorial is running.
			if(diallerScript.checkForVoiceOverAfterIdle() == false)
			{
				diallerScript.runDialerTutorialAnimation();
			}
			else
			{
				diallerScript.container.SendMessage("setIsTutorialRunning", true);
			}
		}
		else
		{
			// Without a pending voice-over, counting sounds are turned off before the animation
			// runs.
			diallerScript.setShouldPlayCountingVoiceOver(false);
			diallerScript.runDialerTutorialAnimation();
		}
	}

	public void setResetIdleForTutorial(bool shouldReset)
	{
		shouldResetIdleFoTutorial = shouldReset;
	}

	public void setshouldResetIdleForVoiceOver(bool shouldReset)
	{
		shouldResetIdleForVoiceOver = shouldReset;
	}
	
	public void setShouldPlayCountingVoiceOver(bool play)
	{
		shouldPlayVoiceOver = play;
	}

	public void scheduleIdleForVoiceOvers()
	{
		// Past level 13, idle voice-overs are scheduled only when shouldResetIdleForVoiceOver is
		// set.
		if(PicnicEventHandler.sharedHandlre().getCurrentLevelNumber() > 13 && shouldResetIdleForVoiceOver == false)
		{
			return;
		}

		shouldResetIdleFoTutorial = false;
		

		// Restarting the coroutine makes the 3-second idle wait start over.
		StopCoroutine("WaitidleForVoiceOverToHappned");
		StartCoroutine("WaitidleForVoiceOverToHappned");
	}
	
	private IEnumerator WaitidleForVoiceOverToHappned()
	{
		yield return new WaitForSeconds(3);
		idleForVoiceOverHappned();
	}
	
	/// <summary>
	/// Sets shouldPlayVoiceOver when any plate with a question reports false from
	/// getshouldScheduleIdleVoiceOver, or when the dialler reports its idle was reset; it never
	/// clears the flag.
	/// </summary>
	private void idleForVoiceOverHappned()
	{
		//check for plate-- check for Dialler;

		foreach(PlateLayerScript plate in plates)
		{
			if(plate.question != null)
			{
				if(plate.getshouldScheduleIdleVoiceOver() == false)
				{
					shouldPlayVoiceOver = true;
				}
			}
		}

		if(diallerScript != null)
		{
			if(diallerScript.getidleHasBeenReset() == true)
			{
				shouldPlayVoiceOver = true;
			}
		}
	}
	
	public void resetIdleForVoiceOver()
	{
		StopCoroutine("WaitidleForVoiceOverToHappned");
		shouldPlayVoiceOver = false;
	}

	
	               
	public void setIsTutorialRunning(bool running)
	{
		isTutorialRunning = running;
	}

	public void triggerVibration(Hashtable hash)
	{
		// Unboxing needs both keys present with bool and int values; a missing key or another type
		// throws here.
		bool shouldCountVO = (bool)hash["ShouldCountVo"];
		int foodType = (int)hash["foodType"];

		triggerVibrationForType(foodType, shouldCountVO);
	}
	
	public void triggerVibrationForType(int _foodType, bool run)
	{

		// Marks a tutorial running so question expiry waits for tutorialEnded.
		isTutorialRunning = true;

		shouldPlayCountingVO = run;

		animationFoods = new List<FoodLayer>();
		
		
		foreach(PlateLayerScript plate in plates)
		{
			// A type above 0 queues only foods of that type; 0 or less queues every food on every
			// plate.
			if(_foodType > 0)
			{ 
				
				foreach(GameObject obj in plate.foods)
				{
					FoodLayer foodLayer = obj.GetComponent<FoodLayer>();
					if(foodLayer.foodData.foodType == _foodType)
					{
						animationFoods.Add(foodLayer);
					}
				}
			}
			else
			{
				foreach(GameObject obj in plate.foods)
				{
					FoodLayer foodLayer = obj.GetComponent<FoodLayer>();
						{
							animationFoods.Add(foodLayer);
						}
				}
			}
		}
		
		// Sorting by x makes the count run left to right; each food's finished throb reaches
		// foodLayerDidStopVibration, which calls vibrateNextFood for the next one.
		animationFoods.Sort(compareFoodsForVibration);
		tempArrayIndex = 0;
		vibrateNextFood();
	}

	public void foodLayerDidStopVibration(FoodLayer foodLayer)
	{
		vibrateNextFood();
	}
	
	public void removeDialerTutorial()
	{
		unScheduleDiallerAnimation();
		if(diallerScript != null)
		{
			diallerScript.container.SendMessage("removeTutorial");
		}
	}
	
	public void generateQuestionFailedEvent()
	{
	}
	
	/// <summary>
	/// Orders by ascending world x, so a food at x -1.2 comes before one at x 0.5; equal x values
	/// compare as 0.
	/// </summary>
	public static int compareFoodsForVibration(FoodLayer aObject, FoodLayer bObject)
	{
		
		float aX = aObject.gameObject.transform.position.x;
		float bX = bObject.gameObject.transform.position.x;
		
		if(aX > bX)
		{
			return 1;
		}
		else if( aX < bX)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}
	
	private void vibrateNextFood()
	{
		
		if(animationFoods != null)
		{
			if(tempArrayIndex < animationFoods.Count)
			{
			
			FoodLayer food = animationFoods[tempArrayIndex];
			// The index is advanced before the sound, so the first food plays "number_1", the
			// second "number_2" and so on.
			tempArrayIndex += 1;

			if(shouldPlayCountingVO)
				{
					PicnicSoundManager.getSoundManager().playSoundEffect("number_"+tempArrayIndex);
				}

			food.animationDelegate = gameObject;
			food.runThrobbingAnimation();
			}
			else
			{
				// When the queue is used up, the sequence clears itself and the dialler shows the
				// question's number.
				shouldPlayCountingVO = false;
				animationFoods.Clear();
				animationFoods = null;
				getCorrectAnswerForQuanitity();
				if( question != null)
				{
					if(question.type == 0)
					{
						animteDiallerWithDigit(question.number);
					}
				}
			}
		}
		else
		{
			// The queue may already be null after foodRemovedFromTable or removeTutorial, and that
			// case ends the same way.
			shouldPlayCountingVO = false;
			animationFoods = null;
			getCorrectAnswerForQuanitity();

			if( question != null)
			{
				if(question.type == 0)
				{
					animteDiallerWithDigit(question.number);
				}
			}
		}
	

	}

	public void foodRemovedFromTable(FoodLayer food)
	{
		if(animationFoods != null)
			{
			if(animationFoods.Contains(food))
			{
				animationFoods.Remove(food);
				// Removing the last queued food nulls the list, so the next vibrateNextFood goes
				// straight to the dialler step.
				if(animationFoods.Count == 0)
				{
					animationFoods = null;
				}
			}
		}
	}
	
	public void tutorialEnded()
	{
		isTutorialRunning = false;
		
		// Handles an expiry that questionExpired skipped while the tutorial ran; question must be
		// set when this is called.
		if(question.remainingTime <= 0.0f)
		{
			PicnicEventHandler.sharedHandlre().mainLayer.removeNumberDialler();
			PicnicEventHandler.sharedHandlre().questionExpired(question, gameObject);

			hadInteraction();
		}
	}
		
	public int animateTrayFoodsWithType(int foodType, int quantity)
	{
		TrayLayerScript animatingTray = null;
		if(foodType > 0)
		{
			// Picks the first tray of the type (or any tray when foodType is 0 or less) holding at
			// least quantity foods, and returns that tray's food type, or -1 when none qualifies.
			foreach(TrayLayerScript tray in trays)
			{
				if(tray.foodType == foodType && tray.foods.Count >= quantity)
				{
					animatingTray = tray;
					break;
				}
			}
		}
		else
		{
			foreach(TrayLayerScript tray in trays)
			{
				if(tray.foods.Count >= quantity)
				{
					animatingTray = tray;
					break;
				}
			}
		}
		
		
		if(animatingTray != null)
		{
			animatingTray.runSimultaniousVibrationForFoodType(foodType, quantity);
			return animatingTray.foodType;
		}
		
		return -1;
	}
	
	public bool foodHasBeenTouchedWithType(int foodType)
	{


		foreach(TrayLayerScript tray in trays)
		{
			// Food type 0 checks every tray; true means some finger currently holds one of its
			// foods.
			if(foodType == 0 || tray.foodType == foodType)
			{
				foreach(GameObject foodObj in tray.foods)
				{
					FoodLayer foodLayer = foodObj.GetComponent<FoodLayer>();
					if(touchesTable.ContainsValue(foodLayer.gameObject))
					{
						return true;
					}
				}
			}
		}

		return false;
	}
	
	public void removeTutorial()
	{
		// Halts all phrase sounds, then stops each queued food's coroutines and restores its scale
		// to 1, so the counting chain ends.
		PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
		
		if(animationFoods != null)
		{
			foreach(FoodLayer animatingFood in animationFoods)
			{
				animatingFood.StopAllCoroutines();
				animatingFood.gameObject.transform.localScale = new Vector3(1,1,1);
			}
			
			animationFoods.Clear();
			animationFoods = null;
		}
	}
	
	public void scheduleGuideAnimationWithInterval(float interval)
	{
		if(guideAnimationSprite == null)
		{
			// Restarting the coroutine means only the latest interval applies.
			StopCoroutine("checkForGuideTutorial");
			StartCoroutine("checkForGuideTutorial", interval);
		}
	}
	
	public void removeGuideTutorial()
	{
		StopCoroutine("checkForGuideTutorial");
		if(guideAnimationSprite != null)
		{
			
			UnityEngine.Object.Destroy(guideAnimationSprite);
			handSprite = null;
			guideAnimationSprite = null;
		}
	}
	
	public void removeEatingTutorial()
	{
		StopCoroutine("checkForGuideTutorial");
		
		if(guideAnimationSprite != null)
		{
			UnityEngine.Object.Destroy(guideAnimationSprite);
			handSprite = null;
			guideAnimationSprite = null;
		}
	}
	
	private IEnumerator checkForGuideTutorial(float interval)
	{
		yield return new WaitForSeconds(interval);
		
		if(guideAnimationSprite == null)
		{
			foreach(PlateLayerScript plate in plates)
			{
				// After the wait, each plate checks whether to vibrate and, when a voice-over is
				// pending, whether to play one.
				plate.checkForVibration();
				if(shouldPlayVoiceOver)
				{
					plate.checkForVoiceOversAfterIdle();
				}
			}
		}
	}
	
	public void runGuideAnimationForFoodWithType(int foodType, GameObject node)
	{
		
		// Uses the first tray of the given type and assumes one exists.
		TrayLayerScript platenode = null;
		foreach(TrayLayerScript plateLayer in trays)
		{
			if(plateLayer.foodType == foodType)
			{
				platenode = plateLayer;
				break;
			}
		}
		
		FoodDataObject data = FoodDataObject.foodDataWithType(foodType);
		
		if(platenode.foods.Count > 0)
		{
			guideAnimationSprite = new GameObject();
			
			GameObject node1 = null;
			
			GameObject foodImageSprite = Cocos2DExtensions.CreateSpriteWithFrameName (node1, "hand", "hand.png", PicnicConstants.texturePath+"SpriteSheet2", true, false);
			Cocos2DExtensions.SetShader(foodImageSprite, "Unlit/UnlitAlphaWithFade");

			foodImageSprite.transform.localScale *= 0.025f;
			
			handSprite = foodImageSprite;
			
			// The faded copy takes lastVibratingFood's type; removing its collider and rigidbody
			// keeps it from being picked by touches or moved by physics.
			GameObject foodFoodSprite = FoodLayer.foodWithType(lastVibratingFood.foodData.foodType);
			
			Destroy(foodFoodSprite.GetComponent<BoxCollider2D>());
			Destroy(foodFoodSprite.GetComponent<Rigidbody2D>());
			
			
			
			foodFoodSprite.transform.parent = guideAnimationSprite.transform;
			SpriteRenderer sRender = foodFoodSprite.GetComponent<SpriteRenderer>();
			sRender.color = new Vector4(sRender.color.r, sRender.color.g, sRender.color.b, 0.75f);
			foodFoodSprite.transform.localPosition = new Vector3(0,0,-2);
			
			
			foodImageSprite.transform.parent = guideAnimationSprite.transform;
			foodImageSprite.transform.localPosition = new Vector3(3, -3,-4);
			
			Color color = handSprite.renderer.material.color;
			// The hand starts fully transparent at local (3, -3, -4) and fades in as it slides.
			handSprite.renderer.material.color = new Vector4(color.r, color.g, color.b, 0);
			
			guideAnimationSprite.transform.parent = gameObject.transform;
			guideAnimationSprite.transform.position = lastVibratingFood.gameObject.transform.position;
			
			iTween.FadeTo(handSprite, 1, 0.3f);
			
			// Each step is chained through iTween's oncomplete by method name: MoveHandWithFood,
			// then fadeOutGuideSprite, then removeGuideSprite.
			iTween.MoveTo(handSprite, iTween.Hash("position", new Vector3( 0.75f, -0.75f, -4),
			                                      "time", 0.75f,
			                                      "oncompletetarget", gameObject, "oncomplete", "MoveHandWithFood",
			                                      "islocal", true ));
		}
	}
	
	
	private void MoveHandWithFood()
	{
		GameObject foodPlateNode = null;
		
		foreach(PlateLayerScript plate in plates)
		{
			if(plate.question != null)
			{
				foodPlateNode = plate.gameObject;
				break;
			}
		}
		
		// Without a plate holding a question the chain stops here and the guide stays until
		// removeGuideTutorial or removeEatingTutorial.
		if(foodPlateNode != null)
		{
			// The target is moved 20 units along -z from the plate's position.
			Vector3 moveTo = new Vector3(foodPlateNode.transform.position.x, foodPlateNode.transform.position.y, foodPlateNode.transform.position.z-20);
			iTween.MoveTo(guideAnimationSprite, iTween.Hash("time", 1.5f, 
			                                                "position", moveTo,
			                                                "oncompletetarget",gameObject, "oncomplete", "fadeOutGuideSprite" ));
		}
	}
	
	private void fadeOutGuideSprite()
	{
		iTween.FadeTo(handSprite, 0, 0.75f);
		// Slides the hand back to its start offset while fading it out.
		iTween.MoveTo(handSprite, iTween.Hash("position", new Vector3( 3,-3,-4),
		                                      "time", 0.75f,
		                                      "oncompletetarget",gameObject, "oncomplete", "removeGuideSprite",
		                                      "islocal", true ));
		
	}
	
	private void removeGuideSprite()
	{
		UnityEngine.Object.Destroy(guideAnimationSprite);
		handSprite = null;
		guideAnimationSprite = null;
		
		
		foreach(PlateLayerScript plate in plates)
		{
			if(plate.question != null)
			{
				plate.tutorialEnded();
			}
		}

		// Schedules the next guide check after 1 second, so the guide repeats while questions
		// remain.
		scheduleGuideAnimationWithInterval(1);
	}
	
	public void runGuideTutorial()
	{
		if(guideAnimationSprite == null)
		{
			foreach(PlateLayerScript plate in plates)
			{
				plate.checkForGuideTutorial();
			}
		}
	}
	
	public void cupLayerGotEmpty()
	{
		// PlayerPrefs keeps this count across sessions, and GetInt gives 0 when the key is
		// missing; after 500 runs the jug animation stops.
		int count = PlayerPrefs.GetInt("JugTutorialCount");
		if(count >= 500)
		{
			return;
		}
		bool shouldRun = true;
		foreach(JugLayerScript jug in jugs)
		{
			if(jug.isAnimating == true)
			{
				shouldRun = false;
				break;
			}
		}
		
		if(shouldRun)
		{
			// Runs only when no jug is already animating, on a randomly chosen jug.
			JugLayerScript jug = jugs[UnityEngine.Random.Range(0, jugs.Length)];
			jug.runTutorialAnimation();
			count++;
			PlayerPrefs.SetInt("JugTutorialCount", count);
		}
	}
}
