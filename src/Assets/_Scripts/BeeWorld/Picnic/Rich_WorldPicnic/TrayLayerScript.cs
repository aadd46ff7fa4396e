/*
 * Runs one picnic tray. It picks a food unit size, fills itself with food items totalling six
 * units, and lays them out in fixed slots. It tracks an optional question with a countdown and
 * reports removals, timeouts and dialler answers to the shared PicnicEventHandler. deleteFoodItem
 * refills the tray once it empties, and each new batch may swap a sauce tray to suit the new food.
 * A self-restarting no-interaction coroutine is reset on each interaction. The vibration helpers
 * throb foods one by one (type 2) or all together (type 1), and FoodLayer calls back
 * foodLayerDidStopVibration when each one ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TrayLayerScript : MonoBehaviour 
{
	/// <summary>
	/// This list is static and shared by all trays. Each Awake draws one size from it without
	/// replacement, so three trays get 1, 2 and 3 in some order; if the first tray draws 2, the
	/// list becomes [1, 3].
	/// </summary>
	public static List<int> foodsSizeArray = new List<int>{1,2,3};
	/// <summary>
	/// Only the first animateFood waits for the per-tray stagger; later refills arrive at once.
	/// </summary>
	private bool shouldWait = true;
	public List<GameObject>  foods; 
	public int foodType;
	public int foodUnitSize;
	public int trayIndexNumber;
	public int foodReplacedCount;
	private bool shouldPlayCountingVO;
	private int tempArrayIndex;
	private int sauceTrayIndex;
	private int animationType;
	private bool isTutorialRunning;
	private bool isQuestionExpired;
	
	private BWPQuestion quest;
	
	private List<FoodLayer> animationFoods;
	void Awake () 
	{
	    int randomNumber = UnityEngine.Random.Range(0, foodsSizeArray.Count);
		foodUnitSize = foodsSizeArray[randomNumber];
		foodsSizeArray.RemoveAt(randomNumber);
		
		// The list is refilled after the third draw, so a fourth tray starts a new round of all
		// three sizes.
		if(foodsSizeArray.Count ==0)
		{
			foodsSizeArray = new List<int>{1,2,3};
		}
		
		foods = new List<GameObject>();	
		
		// This starts the idle timer as soon as the tray exists.
		hadInteraction(); //Starting of the game. 
	}
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public BWPQuestion question
	{
		get { return quest; }
		set 
		{  
			// Setting null removes the dialler, and a non-null value links the tray, marks a
			// question as in progress and shows it; both paths end by storing value.
			if(value == null)
				PicnicEventHandler.sharedHandlre().mainLayer.removeNumberDialler();
			else
			{
				quest = value;
				quest.container = this.gameObject; // Associate tray with question....
				PicnicEventHandler.sharedHandlre().setQuestionInProgress();
				showQuestion();
			}
			quest = value; 
		}
	}
	
	private void showQuestion()
	{
		// Only quantity questions get a dialler, and a questionFoodType of 0 or less is passed as
		// 0.
		if(question.type == (int)BWPQuestion.BWQuestionType.BWQuestionTypeQuantity)
		{
			if(question.questionFoodType > 0)
				PicnicEventHandler.sharedHandlre().mainLayer.addNumerDialler(this.gameObject, question.questionFoodType, question.number);
			else
				PicnicEventHandler.sharedHandlre().mainLayer.addNumerDialler(this.gameObject, 0, question.number);
		}
	}
	
	public  void removeQuestion()
	{
		question = null;
	}
	// Update is called once per frame
	void Update () 
	{
		if(question != null)
		{
			// questionExpired is called on each frame the time is at or below zero, until the
			// question is replaced or cleared.
			question.remainingTime -= Time.deltaTime;
			if(question.remainingTime <= 0)
			{
				question.questionExpired();
			}
		}
	}
	
	public void fillTray()
	{
	 	bool shouldAnimate = false;
		if(foods.Count == 0)
		{
			// The counter goes up once per new batch and is reduced mod 2 below, so batches choose
			// sauceTrays[1], then [0], then [1], and so on.
			sauceTrayIndex++;
			
			shouldAnimate = true;
		    FoodDataObject dataObject = FoodDataObject.foodDataWithSize(foodUnitSize);
			foodType = dataObject.foodType;
			bool sauceExists = PicnicEventHandler.sharedHandlre().mainLayer.sauceExistsofType(dataObject.prefferredSauceType);
			// A sauce tray is swapped only when the food wants a sauce (type above 0) and no dish
			// of that type is on screen.
			if(dataObject.prefferredSauceType > 0 && sauceExists == false)
			{
				// Only useful only when there are 2 sauce trays on the screen///
				sauceTrayIndex = sauceTrayIndex%2;
				SauceTrayScript sauceTray = PicnicEventHandler.sharedHandlre().mainLayer.sauceTrays[sauceTrayIndex];
				sauceTray.replaceSauceWithType(dataObject.prefferredSauceType);
			}
		}
		// The tray always holds six units' worth. With size 2 and one item left, 6/2 - 1 = 2 new
		// items are made.
		int foodcount = 6/foodUnitSize - foods.Count;
		for(int i =0; i < foodcount; i++)
		{
			//Instantiate the food...
			GameObject food = FoodLayer.foodWithType(foodType);
			food.transform.parent =  this.gameObject.transform;
			// All foods start at the tray's centre, slightly in front of it.
			food.transform.localPosition = new Vector3(0,0,-1); // All foods start with their parent at the center...
			food.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			
			BoxCollider2D collider = food.GetComponent<BoxCollider2D>();
			foods.Add(food);
			
			FoodLayer foodScript = food.GetComponent<FoodLayer>();
			foodScript.tray = this.gameObject;
			foodScript.appearWithAnimation = shouldAnimate;
			
			// The collider shapes match the slot layout: size-2 food types 3 and 17 use the same
			// wide box as size 3.
			if(foodScript.foodData.foodUnitSize == 1)
			{
				collider.size = new Vector2(1.75f, 1.75f);
			}
			else if(foodScript.foodData.foodUnitSize == 2)
			{
				if(foodScript.foodData.foodType == 3 || foodScript.foodData.foodType == 17)
				{
					collider.size = new Vector2(3.5f, 1.5f);
				}
				else
				{
					collider.size = new Vector2(2f, 2.5f);
				}
			}
			else
			{
				collider.size = new Vector2(3.5f, 1.5f);
			}
		}
		
		// This gives 6, 3, 3 or 2 slots, matching 6/foodUnitSize, so foods[i] lines up with
		// placements[i] once the tray is full.
		ArrayList placements = getFoodPlacement(foodType, foodUnitSize); // The placement will only valid if the count is supplied according to the unitSize..(1,2,3,6)
		//Arrange them in an array
		if(shouldAnimate)
		{
			for(int i = 0; i < placements.Count; i++)
			{
				GameObject food = foods[i];
				Vector3 placement = (Vector3)placements[i];
				// New batches start 20 units above their slot so animateFood can drop them in.
				placement.y +=20f;
				food.transform.localPosition = placement;
			}
			
			StartCoroutine("animateFood", placements);
		}
		else
		{
			for(int i = 0; i < placements.Count; i++)
			{
				GameObject food = foods[i];
				food.transform.localPosition = (Vector3)placements[i];
			}
		}
	}
	
	IEnumerator animateFood(ArrayList placements)
	{
		if(shouldWait)
		{
			// The stagger is by tray: tray 0 waits 0.5 s and tray 1 waits 1.0 s.
			yield return new WaitForSeconds(0.5f*(trayIndexNumber+1));
			shouldWait = false;
		}
		PicnicSoundManager.getSoundManager().playSoundEffect("RWM_newfood_arrival_01");
		
		
		int count = 0;
		while(count < foods.Count)
		{
			GameObject foodLayer = foods[count];
			iTween.MoveTo(foodLayer, iTween.Hash("position", placements[count], "time", 0.5f, "islocal", true));	
			count++;
			yield return new WaitForSeconds(0.1f);
			
			// After the second item, the tray dips 0.6 units and moveUp lifts it back, giving a
			// bounce.
			if(count == 2)
			{
				iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(0,-0.6f, 0), "time", 0.18f, "oncompletetarget", this.gameObject, "oncomplete", "moveUp"));
			}
		}
		// A new question is allowed only after every item has been sent to its slot.
		PicnicEventHandler.sharedHandlre().makeNewQuestionPossible();
	}
	
	void moveUp()
	{
		iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(0,0.6f, 0), "time", 0.18f));
	}
	
	ArrayList getFoodPlacement(int foodtype, int foodSize)
	{
		ArrayList placements = new ArrayList();
		if(foodSize == 1)
		{
			placements.Add(new Vector3(-1.5f,0.875f,-1));
			placements.Add(new Vector3(0,0.875f,-1));
			placements.Add(new Vector3(1.5f,0.875f,-1));
			placements.Add(new Vector3(-1.5f,-0.3f,-1));
			placements.Add(new Vector3(0,-0.3f,-1));
			placements.Add(new Vector3(1.5f,-0.3f,-1));
		}
		else if(foodSize == 2) 
		{	
			if(foodtype == 3 || foodtype == 17)
			{
				placements.Add(new Vector3(-1f,0.65f,-1));
				placements.Add(new Vector3(1f,0.65f,-1));
				placements.Add(new Vector3(0,-0.25f,-1));
			}
			else
			{
				placements.Add(new Vector3(-1.75f,0.3f,-1));
				placements.Add(new Vector3(0,0.3f,-1));
				placements.Add(new Vector3(1.75f,0.3f,-1));
			}
		}
		else
		{	
			placements.Add(new Vector3(-0.95f,0.4f,-1));
			placements.Add(new Vector3(1.167f,0.4f,-1));
		}
		return placements;
	}
	
	public void foodRemoved(GameObject foodLayer)
	{
		FoodLayer script = foodLayer.GetComponent<FoodLayer>();
		PicnicEventHandler.sharedHandlre().foodRemovedFromTray(script.foodData, this.gameObject);
		foods.Remove(foodLayer);
		
		if(question != null)
		{
			// The question's number counts down as items leave the tray.
			question.number--;
		}
		
		hadInteraction();
		
		// The removed food is dropped from any running animation list so the vibration sequence
		// does not touch it.
		if(animationFoods != null && animationFoods.Contains(script))
			animationFoods.Remove(script);
	}
	
	public int numberOfFood()
	{
		return foods.Count;
	}
	
	public void hadInteraction()
	{
		// Stopping first means each interaction pushes the idle callback a full
		// NO_INTERACTION_TIME away.
		StopCoroutine("noInteractionMethod");
		StartCoroutine("noInteractionMethod", PicnicConstants.NO_INTERACTION_TIME);
	}
	
	IEnumerator noInteractionMethod(float timeVal)
	{
		yield return new WaitForSeconds(timeVal);
		PicnicEventHandler.sharedHandlre().noInteractionWithTray(this.gameObject);
		// The coroutine restarts itself, so an idle tray reports again every NO_INTERACTION_TIME.
		StartCoroutine("noInteractionMethod", PicnicConstants.NO_INTERACTION_TIME);
	}
	
	public void questionExpired(BWPQuestion _question)
	{
		// A stale question is ignored, and expiry during a tutorial is left for tutorialEnded to
		// handle.
		if(question == _question && isTutorialRunning == false)
		{
		    PicnicEventHandler.sharedHandlre().mainLayer.removeNumberDialler();
			PicnicEventHandler.sharedHandlre().questionExpired(question, this.gameObject); 
			hadInteraction();
		}	
	}
	
	public void setQuestion(BWPQuestion _questtion)
	{
		question = _questtion;
	}
	
	public int getFoodQuantity()
	{
		int foodQuantity = 0;
		foreach(GameObject food in foods)
		{
			FoodLayer foodScript = food.GetComponent<FoodLayer>();
			foodQuantity +=foodScript.foodData.foodUnitSize;
		}
		return foodQuantity;
	}
	
	public void replaceAllFoodItems()
	{
		//Individual Couroutines are for the wait time and animation time
		foreach(GameObject food in foods)
		{
			food.SendMessage("flushFoodObject");
		}		
	}
	
	public void deleteFoodItem(GameObject food)
	{
		foods.Remove(food);
		GameObject.Destroy(food);
		// When the last item is deleted, a new batch is made, which may also swap a sauce tray.
		if(foods.Count ==0)
			fillTray();
	}
	
	public void diallerNumberTapped(bool correct)
	{
		if(correct)
		{
			PicnicEventHandler.sharedHandlre().questionComplete(question, this.gameObject); 
			StopCoroutine("noInteractionMethod");
			// After a correct answer the idle prompt waits three times as long.
			StartCoroutine("noInteractionMethod", 3.0f*PicnicConstants.NO_INTERACTION_TIME);
		}
		else
		{
			// A wrong answer restarts the question's countdown before the failure is reported.
			question.resetExpiryTimer();
			PicnicEventHandler.sharedHandlre().questionFailed(question, this.gameObject);
		}
	}
	
	/// <summary>
	/// Sorts by x ascending, then by y: (0,5) comes before (1,0), and (1,0) comes before (1,2).
	/// </summary>
	public static int compareFoods(GameObject aObject, GameObject bObject)
	{
		float aXPos = aObject.transform.position.x;
		float bXPos =  bObject.transform.position.x;
		float aYPos = aObject.transform.position.y;
		float bYPos =  bObject.transform.position.y;
		if( aXPos > bXPos)
		{
			return 1;
		}
		else if(aXPos < bXPos )
		{
			return -1;
		}
		else
		{
			if(aYPos > bYPos)
			{
				return 1;
			}
			else if(aYPos < bYPos)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}
	
	private void triggerVibrationForType(int _foodType, int number, bool runVO)
	{
		isTutorialRunning = true;
		shouldPlayCountingVO = runVO;
		// Type 2 is the one-by-one mode; each finished throb steps to the next food through
		// foodLayerDidStopVibration.
		animationType = 2;
		tempArrayIndex = 0;
		animationFoods = new List<FoodLayer>();
		foreach(GameObject food in foods)
		{
			FoodLayer script = food.GetComponent<FoodLayer>();
			animationFoods.Add(script);
		}
		vibrateNextFood();
	}
	
	public void runSimultaniousVibrationForFoodType(int _foodType, int quantity)
	{
		animationType = 1;
		// _foods is the same list as foods, so the sort reorders the tray's own foods.
		List<GameObject> _foods = foods;
		
		_foods.Sort(compareFoods);
		
		// GetRange throws if quantity is more than the number of foods.
		List<GameObject> tempFoods = _foods.GetRange(0,quantity);
		
		animationFoods = new List<FoodLayer>();
		foreach(GameObject food in tempFoods)
		{
			FoodLayer script = food.GetComponent<FoodLayer>();
			animationFoods.Add(script);
		}
		
		tempArrayIndex = 0;
				
		for(int i = 0; i < tempFoods.Count; i++)
		{	
			FoodLayer script = animationFoods[i];
			script.animationDelegate = this.gameObject;
			script.runThrobbingAnimation();				
		}
	}
	
	private void vibrateNextFood()
	{
		if(animationFoods != null)
		{
			if(tempArrayIndex < animationFoods.Count)
			{
				FoodLayer foodScript = animationFoods[tempArrayIndex];
				tempArrayIndex++;
				if(shouldPlayCountingVO )
				{
					// The index is raised before this line, so the first food plays "number_1".
					PicnicSoundManager.getSoundManager().playSoundEffect("number_"+(tempArrayIndex));
				}
				foodScript.animationDelegate = this.gameObject;
				foodScript.runThrobbingAnimation();
			}
			else
			{
				// When the sequence ends, the list is cleared and a quantity question's dialler is
				// animated with the remaining number.
				shouldPlayCountingVO = false;
				animationFoods.Clear();
				animationFoods = null;
				if(question != null && question.type == (int)BWPQuestion.BWQuestionType.BWQuestionTypeQuantity)
				{
					PicnicEventHandler.sharedHandlre().mainLayer.animteDiallerWithDigit(question.number);
				}
			}	
		}
		else
		{
			shouldPlayCountingVO = false;
			animationFoods = null;
			if(question != null && question.type == (int)BWPQuestion.BWQuestionType.BWQuestionTypeQuantity)
			{
				PicnicEventHandler.sharedHandlre().mainLayer.animteDiallerWithDigit(question.number);
			}
		}
	}
	
	public void foodLayerDidStopVibration(FoodLayer foodLayer)
	{
		if(animationType == 2)
		{
			vibrateNextFood();
		}
		else
		{
			// In type 1 mode, finishes are counted; once every food has stopped, the last one is
			// reported and the guide tutorial runs.
			tempArrayIndex++;
			if(tempArrayIndex == animationFoods.Count)
			{
				animationFoods.Clear();
				animationFoods = null;
				PicnicEventHandler.sharedHandlre().mainLayer.setLastVibratingFood(foodLayer);
				PicnicEventHandler.sharedHandlre().mainLayer.runGuideTutorial();
			}
		}	
	}
	
	public void setIsTutorialRunning(bool running)
	{
		isTutorialRunning = running;
	}
	
	public void triggerVibration(Hashtable hash)
	{
		// The hash must hold a bool under "ShouldCountVo" and an int under "foodType", or the
		// unboxing casts throw.
		bool shouldCountVo = (bool)hash["ShouldCountVo"];
		int _foodType = (int) hash["foodType"];
		
		triggerVibrationForType(_foodType, 2,shouldCountVo);
	}
	
	public void tutorialEnded()
	{
		isTutorialRunning = false;
		
		// This handles an expiry that questionExpired skipped while the tutorial was running.
		if(question.remainingTime <= 0.0f)
		{
			PicnicEventHandler.sharedHandlre().mainLayer.removeNumberDialler();
			PicnicEventHandler.sharedHandlre().questionExpired(question, this.gameObject); 
		}
	}
	
	public void removeTutorial()
	{
		PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
		if(animationFoods != null)
		{
			// Each food in the sequence is stopped before the list is dropped, so no callback
			// continues it.
			foreach(FoodLayer voa in animationFoods)
				voa.stopAllActions();
			
			animationFoods.Clear();
			animationFoods = null;
		}
	}
}
