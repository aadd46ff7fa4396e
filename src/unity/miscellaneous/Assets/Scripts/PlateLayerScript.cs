/*
 * Tracks the food GameObjects on one plate and runs the question assigned to that plate. Assigning
 * the `question` property shows a number dialler for type 0 or a bubble for types 1 to 3, and
 * starts first-time guide, vibration and voice-over sequences through the shared main layer.
 * `foodAdded`, `foodRemoved` and `foodEaten` keep `foods` and the summed unit size `foodQuantity`
 * in step, then change `question.number`, invalidate the question through `PicnicEventHandler` or
 * schedule the bubble's removal once the target is met. Bites add crumbs and three fish, and
 * napkin swipes clear them. A repeating coroutine reports plates left idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlateLayerScript : MonoBehaviour
{

	/// <summary>
	/// Food objects currently on the plate, each expected to carry a `FoodLayer`. `Start` replaces
	/// the list with an empty one, `foodAdded` appends, and `foodRemoved` and `foodEaten` remove.
	/// </summary>
	public List<GameObject> foods;
	/// <summary>
	/// Bubble created by `setBubble` for question types 1 to 3.
	/// `removeBubbleReferrantWithAnimation` dereferences it, so that path relies on a bubble having
	/// been built.
	/// </summary>
	private BubbleReferrant bubbleRefferant;
	/// <summary>
	/// Food type of the most recently added, removed or eaten item.
	/// </summary>
	public int lastFoodType;
	/// <summary>
	/// Running sum of `foodUnitSize` over added items minus removed or eaten ones. The add checks
	/// and `canAdjustFood` compare it with `PicnicConstants.kPlateLimit`.
	/// </summary>
	public int foodQuantity;
	/// <summary>
	/// The single crumbs sprite. It stays null while there are no crumbs, and `foodbiteTaken` only
	/// spawns crumbs while it is null.
	/// </summary>
	private GameObject crums;
	/// <summary>
	/// Copied into each removed food's `previousContainerIndex` so an exchange question on another
	/// plate can tell where the food came from.
	/// </summary>
	public int plateIndexNumber;
	public int lastSpecificFoodAsked;
	/// <summary>
	/// True from `scheduleSimultaniousFoodSelector` until the bubble is removed. Any food change
	/// during that window cancels the removal and invalidates the question.
	/// </summary>
	bool selectorScheduled;
	BWPQuestion quest;
	int bitesCount;
	/// <summary>
	/// Bite count at which crumbs appear. `Start` draws it as 5 to 7.
	/// </summary>
	int bitesForCrums;
	/// <summary>
	/// Set to 2 only by `triggerVibrationForType`. With 2, each finished throb chains to the next
	/// food.
	/// </summary>
	int animationType;
	int swipeCount;
	/// <summary>
	/// Position in `animationFoods`. After the increment in `vibrateNextFood` it is also the
	/// 1-based number spoken.
	/// </summary>
	int tempArrayIndex;
	/// <summary>
	/// While true, `questionExpired` ignores expiry. `tutorialEnded` then handles any expiry that
	/// happened in the meantime.
	/// </summary>
	bool isTutorialRunning;
	bool shouldPlayCountingVO;
	bool shouldScheduleIdleVoiceOver;
	/// <summary>
	/// Foods queued for the throbbing count animation. Null when no animation is running.
	/// </summary>
	List<FoodLayer> animationFoods;
	/// <summary>
	/// Food type returned by the main layer's tray animation. `checkForVibration` maps -1 to 0, and
	/// `checkForGuideTutorial` reuses the value.
	/// </summary>
	int foodTypeForAnimation;
	GameObject eatingFoodSprite;
	List <GameObject> fishes;

	/// <summary>
	/// `Random.Range` with int bounds excludes the upper bound, so `bitesForCrums` is 5, 6 or 7.
	/// `hadInteraction` starts the idle-report coroutine for this plate.
	/// </summary>
	void Start () {
		foods = new List<GameObject>();
		hadInteraction();
		foodQuantity =0;
		bitesForCrums = 5 + Random.Range(0, 3);
		bitesCount = 0;
		fishes = new List<GameObject>();
	}
	
	/// <summary>
	/// Every assignment clears `selectorScheduled`. Null tears down the dialler, the eating
	/// tutorial and the bubble. A non-null value resets the main layer's idle voice-over and
	/// tutorial state, binds the question to this plate and displays it.
	/// </summary>
	public BWPQuestion question {
		get {
			return quest;
		}
		set {
			selectorScheduled = false;
			if(value==null ){
				// `CancelInvoke()` with no arguments stops every pending `Invoke` on this
				// component. That includes a queued `checkForVibration`, eating tutorial or
				// `removeCrumsCompletely`.
				this.CancelInvoke();
				PicnicEventHandler.sharedHandlre().mainLayer.removeNumberDialler();
				PicnicEventHandler.sharedHandlre().mainLayer.removeEatingTutorial();
				removeBubbleReferrant();

			}
			else{
				PicnicGameManager mainLayer = PicnicEventHandler.sharedHandlre().mainLayer;
				mainLayer.unScheduleDiallerAnimation();
				mainLayer.resetIdleForVoiceOver();
				mainLayer.setResetIdleForTutorial(false);
				mainLayer.setshouldResetIdleForVoiceOver(false);
				shouldScheduleIdleVoiceOver = true;
				// `quest` must be set before `showQuestion`, because `showQuestion` and
				// `setBubble` read it through the getter.
				quest = value;

				quest.container = gameObject;
				PicnicEventHandler.sharedHandlre().setQuestionInProgress();
				showQuestion();
				Debug.Log("Question being asked now plate");
			}
			
			quest = value;
		}
	}

	public void setQuestion(BWPQuestion _questtion){
		question = _questtion;
	}

	public void removeQuestion(){
		question = null;
	}

	/// <summary>
	/// True for type 2 questions, and for type 3 questions whose target is below the current count
	/// of the asked food. Example: type 3 with number 2 while 4 matching foods are on the plate
	/// gives true, because food has to be taken away. A `questionFoodType` of 0 counts every food.
	/// </summary>
	bool hasSubtractionQuestion(){
		if(question == null){
			return false;
		}
		int foodType = 0;
		bool status = false;
		if(question.questionFoodType > 0){
			foodType = question.questionFoodType;
		}
		if(question.type == 2 || (question.type == 3 && question.number < numberOfFood(foodType))){
			status = true;
		}
		return status;
	}

	/// <summary>
	/// Counts the question's `remainingTime` down by frame time. Once it reaches zero,
	/// `questionExpired` is called on the question every frame for as long as that question stays
	/// assigned.
	/// </summary>
	void Update() {
		if(question != null){
			question.remainingTime -= Time.deltaTime;
			if(question.remainingTime<=0f){
				question.questionExpired();
			}
		}
	}

	/// <summary>
	/// Every bite is reported to the main layer and counted. When the count hits `bitesForCrums`
	/// and no crumbs exist, a crumbs sprite is created. Example: with `bitesForCrums` at 6, the
	/// sixth bite spawns crumbs. Later bites push the count to 7, 8 and so on, which never match
	/// again until `napkinLayerSwiped` resets it to zero.
	/// </summary>
	public void foodbiteTaken(FoodDataObject food){
		PicnicEventHandler.sharedHandlre().mainLayer.checkForQuestionValidationForFood(food);
		bitesCount++;

		if(bitesCount == bitesForCrums && crums == null){
			bitesCount = 0;
			
			string crumsType = getCrumNameWithType(food.crumsType, false);

			GameObject spriteForCrums = null;
			// The sprite frame comes from SpriteSheet3, with a frame name built from the food's
			// `crumsType` in the dry variant.
			crums = Cocos2DExtensions.CreateSpriteWithFrameName(spriteForCrums, crumsType, crumsType, PicnicConstants.texturePath + "SpriteSheet3", true, false);

			// Parented at the plate's origin, pulled by -1 on z and shrunk to 2.5% of its created
			// scale.
			crums.transform.parent = transform;
			crums.transform.localPosition = new Vector3(0f,0f,-1f);
			crums.transform.localScale *= 0.025f;

			addFishForCrums();
		}
	}

	/// <summary>
	/// Four swipes are needed while crumbs exist. The fourth moves the crumbs down, tilts and
	/// shrinks them, and reparents them to the plate's parent so they stop following the plate.
	/// Destruction follows 1.5 s later. Until then `crums` stays non-null, so bites cannot spawn
	/// new crumbs.
	/// </summary>
	public void napkinLayerSwiped(){
		if(crums != null){
			swipeCount++;
			if(swipeCount>=4){
				bitesCount =0;
				swipeCount=0;
				crums.transform.Translate(new Vector3(-0f,-2.5f,0f));			
				crums.transform.eulerAngles = new Vector3(0,0,-20);
				crums.transform.localScale *= 0.8f;

				Vector3 pos = crums.transform.position;
				crums.transform.parent = gameObject.transform.parent;

				Invoke("removeCrumsCompletely",1.5f);
			}
		}
	}

	/// <summary>
	/// Stops the 30-second fish timer by name, makes every listed fish jump at once, then destroys
	/// the crumbs and clears the reference so bites can spawn them again.
	/// </summary>
	public void removeCrumsCompletely(){
		StopCoroutine("triggerFishJump");
		if(fishes.Count > 0){
			foreach (GameObject fish in fishes) 
			{
				FishScript fishScript = fish.GetComponentInChildren<FishScript>();
				fishScript.startJumpAnimation();				
			}
		}
		Destroy(crums);
		crums = null;
	}

	/// <summary>
	/// Maps crumb types 1 to 4 to fixed colour names and anything else to brown, then appends the
	/// wet or dry suffix. Example: type 2 with `inWater` false gives "green-crumbs.png".
	/// </summary>
	string getCrumNameWithType(int crumType,bool inWater){
		
		string crumsType = string.Empty;

		if(crumType == 3){
			crumsType = "white-crumbs";
		}
		else if (crumType == 2) {
			crumsType = "green-crumbs";
		}else if (crumType == 1) {
			crumsType = "red-crumbs";
		}else if (crumType == 4) {
			crumsType = "juicy-crumbs";
		}else{
			crumsType = "brown-crumbs";
		}

		if(inWater){
			crumsType += "-in-water.png";
		}
		else{
			crumsType += ".png";
		}

		return crumsType;
	}
	
	/// <summary>
	/// Removing food counts down type 0 and type 2 questions and invalidates type 1. For type 3 it
	/// checks whether the plate now holds exactly the target count. When a type 2 or 3 target is
	/// met, bubble removal is scheduled 0.2 s later. If a removal arrives while that is pending,
	/// the question is invalidated instead and the method returns early.
	/// </summary>
	public void foodRemoved(GameObject foodLayer){
		FoodLayer layer = foodLayer.GetComponent<FoodLayer>();
		FoodDataObject foodData = layer.foodData;
		PicnicEventHandler.sharedHandlre().foodRemovedFromPlate(layer.foodData, gameObject);
		foodQuantity -= layer.foodData.foodUnitSize;
		hadInteraction();
		// Stamps this plate's index on the food so `foodAdded` on another plate can check an
		// exchange question's source.
		layer.previousContainerIndex = this.plateIndexNumber;
		lastFoodType = foodData.foodType;
		// Removed before the question checks so `foods.Count` and `numberOfFood` already exclude
		// this item for type 3.
		foods.Remove(foodLayer);


		if(question !=null){
			if(question.type == 0){
				if(question.questionFoodType > 0){
					if(question.questionFoodType == foodData.foodType){
						question.number = question.number-1;
						Debug.Log("Question number updated: " + question.number);
					}
				}else{
					question.number = question.number-1;
					Debug.Log("Question number updated: " + question.number);
				}
				
			} else if(question.type == 1){
				if(question.questionFoodType > 0){
					if(question.questionFoodType == foodData.foodType){
						PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
					}
				}else{
					PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
				}
			}
			else if(question.type == 2){
				if(selectorScheduled){
					unScheduleSimultaniousFoodSelector();
					return;
				}
				else{
					// `specificItem` 0 with a positive `questionFoodType` means only that food
					// type counts. Example: number 3 asked for type 5. Removing a type 5 item
					// leaves 2, and removing another type leaves 3.
					if(question.specificItem == 0 && question.questionFoodType > 0){
						if(question.questionFoodType == foodData.foodType){
							question.number = question.number - 1;							
							question.resetExpiryTimer();
						}
					}
					else{
						question.number = question.number - 1;						
						question.resetExpiryTimer();
					}
					// Exchange questions are not completed here. Their completion is decided when
					// the food lands on the other plate.
					if(question.number==0 && !question.isExchangeQuestion){
						scheduleSimultaniousFoodSelector();
					}
				}
				
			}
			else if(question.type == 3){
				if(selectorScheduled){
					unScheduleSimultaniousFoodSelector();
					return;
				}
				else{
					// The count compared with the target is the asked type's count for specific
					// questions and every food otherwise. Example: target 2 with 3 matching items;
					// removing one makes 2 and schedules completion.
					int tempNumber = 0;
					if(question.specificItem == 0 && question.questionFoodType > 0){
						tempNumber = numberOfFood(question.questionFoodType);
					}
					else{
						tempNumber = foods.Count;
					}
					
					if(tempNumber == question.number){
						scheduleSimultaniousFoodSelector();
					}
				}
			}
		}
		// Runs only when no question is assigned and the summed unit size has dropped to zero or
		// below. It passes the same food and plate as the earlier notification.
		if(question == null && foodQuantity <= 0){
			PicnicEventHandler.sharedHandlre().foodRemovedFromPlate(foodData, gameObject);
		}
	}

	/// <summary>
	/// Eating mirrors removal, but a met type 2 or 3 target removes the bubble straight away
	/// instead of through the 0.2 s selector. An exchange-type subtraction that reaches zero by
	/// eating is invalidated. `hadInteraction` is not called here.
	/// </summary>
	public void foodEaten(GameObject foodLayer){
		FoodLayer layer = foodLayer.GetComponent<FoodLayer>();
		PicnicEventHandler.sharedHandlre().foodEatenFromPlate(layer.foodData, gameObject);
		PicnicEventHandler.sharedHandlre().mainLayer.checkValidationForQuantityQuestion();
		FoodDataObject foodData = layer.foodData;
		foodQuantity -= layer.foodData.foodUnitSize;
		lastFoodType = foodData.foodType;
		PicnicEventHandler.sharedHandlre().mainLayer.foodRemovedFromTable(layer);
		foods.Remove(foodLayer);
		
		if(question !=null){			
			if(question.type == 1){
				if(question.questionFoodType > 0){
					if(question.questionFoodType == foodData.foodType){
						PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
					}
				}else{
					PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
				}
			}
			else if(question.type == 2){
				if(question.specificItem == 0 && question.questionFoodType > 0){
					if(question.questionFoodType == foodData.foodType){
						question.number = question.number - 1;
						question.resetExpiryTimer();
					}
				}
				else{
					question.number = question.number - 1;                    
					question.resetExpiryTimer();
				}
				if(!question.isExchangeQuestion){
					if(question.number == 0){
						removeBubbleReferrantWithAnimation();
					}
				}
				else
				{
					if (question.number == 0)
					{
						PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
					}
				}
			}
			else if(question.type == 3){
				int tempNumber = 0;
				if(question.specificItem == 0 && question.questionFoodType > 0){
					tempNumber = numberOfFood(question.questionFoodType);
				}
				else{
					tempNumber = foods.Count;
				}
				
				if(tempNumber == question.number){
					removeBubbleReferrantWithAnimation();
				}
			}else if(question.type == 0){
				if(question.questionFoodType > 0){
					if(question.questionFoodType == foodData.foodType){
						question.number = question.number-1;						
					}
				}else{
					question.number = question.number-1;						
				}
				
			}
		}

	}

	/// <summary>
	/// Adding food invalidates a type 2 question and counts up type 0. For type 1 it counts down
	/// and checks that the remaining items still fit under the plate limit. For type 3 it checks
	/// fit and whether the target count is reached. The early returns skip the two notifications at
	/// the end.
	/// </summary>
	public void foodAdded(GameObject foodLayer){
		foods.Add(foodLayer);
		FoodLayer layer = foodLayer.GetComponent<FoodLayer>();
		foodQuantity += layer.foodData.foodUnitSize;
		hadInteraction();
		lastFoodType = layer.foodData.foodType;
		if(question !=null){
			if(question.type == 2){
				if(question.questionFoodType > 0){
					if(layer.foodData.foodType == question.questionFoodType){
						PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
					}
				}else{
					PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
				}
			}
			else if(question.type == 1){
				if(selectorScheduled){
					unScheduleSimultaniousFoodSelector();
					return;
				}
				else{
					if(question.specificItem == 0 && question.questionFoodType > 0){
						if(question.questionFoodType == layer.foodData.foodType){
							question.number--;
							question.resetExpiryTimer();
						}
						else{
							// A non-matching food takes plate space, so the method checks whether
							// the still-needed items of the asked type fit. Example: asked type
							// has unit size 2 and 3 are still needed, so 6 units must fit. If only
							// 4 units remain under `kPlateLimit`, the question is invalidated.
							Debug.Log(question.questionFoodType + "" + layer.foodData.foodType);
							FoodDataObject qFood = FoodDataObject.foodDataWithType(question.questionFoodType);
							int queNumber = question.number * qFood.foodUnitSize;
						
							int tempPlateUnitFood = PicnicConstants.kPlateLimit - foodQuantity;
							
							if(queNumber > tempPlateUnitFood){
								PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
								return;
							}
						}
						
					}
					else{
						question.number--;
						question.resetExpiryTimer();
						FoodDataObject qFood = FoodDataObject.foodDataWithType(question.questionFoodType);
						// For non-specific questions each still-needed item is counted as one unit
						// against the free space.
						int queNumber = question.number;
						
						int tempPlateUnitFood = PicnicConstants.kPlateLimit - foodQuantity;
						
						if(queNumber > tempPlateUnitFood){
							PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
							return;
						}
						
					}

					if(question.number == 0){
						if(question.isExchangeQuestion){
							// An exchange question completes only if the last item came from the
							// plate recorded in `question.previousContainerIndex`. Otherwise it is
							// invalidated.
							if(layer.previousContainerIndex == question.previousContainerIndex){
								scheduleSimultaniousFoodSelector();
							}else{
								PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
							}							
						}
						else{
							scheduleSimultaniousFoodSelector();
						}
					}
				}

			}
			else if(question.type == 3){
				if(selectorScheduled){
					unScheduleSimultaniousFoodSelector();
					return;
				}
				else{
					question.resetExpiryTimer();
					int tempNumber = 0;
					if(question.specificItem == 0 && question.questionFoodType > 0){
						FoodDataObject qFood = FoodDataObject.foodDataWithType(question.questionFoodType);
						tempNumber = numberOfFood(qFood.foodType);
						// Units still required are (target minus current matching count) times the
						// asked type's unit size. Example: target 5, 2 on the plate, unit size 1
						// gives 3 units; with 2 units of room the question is invalidated. Once
						// the plate holds more than the target, the value is negative and never
						// invalidates.
						int queNumber = (question.number - tempNumber) * qFood.foodUnitSize;

						int tempPlateUnitFood = PicnicConstants.kPlateLimit - foodQuantity;

						if(queNumber > tempPlateUnitFood){
							PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
							return;
						}
					}
					else{
						tempNumber = foods.Count;
					}
					
					if(tempNumber == question.number){
						scheduleSimultaniousFoodSelector();
					}
				}

			}
			else if(question.type == 0){
				if(question.questionFoodType > 0){
					if(question.questionFoodType == layer.foodData.foodType){
						question.number = question.number+1;
						Debug.Log("Question number updated: " + question.number);
					}
				}else{
					question.number = question.number+1;
					Debug.Log("Question number updated: " + question.number);
				}
				
			}
		}
		// Reached only when no early return above fired.
		PicnicEventHandler.sharedHandlre().foodAddedToPlate(layer.foodData, gameObject);
		PicnicEventHandler.sharedHandlre().mainLayer.checkValidationForQuantityQuestion();
	}

	/// <summary>
	/// Started by string name so `unScheduleSimultaniousFoodSelector` can stop it with
	/// `StopCoroutine(string)`.
	/// </summary>
	void scheduleSimultaniousFoodSelector(){
		selectorScheduled = true;
		StartCoroutine("removeBubbleRefferent");
	}

	/// <summary>
	/// The 0.2 s wait is the window in which a further food change cancels completion instead.
	/// </summary>
	IEnumerator removeBubbleRefferent(){
		yield return new WaitForSeconds(0.2f);		
		removeBubbleReferrantWithAnimation();
	}

	/// <summary>
	/// Stops any spoken phrase and animates the bubble away. Completion is reported later through
	/// `bubbleRefferentDidStopAnimating`.
	/// </summary>
	void removeBubbleReferrantWithAnimation(){
		PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
		bubbleRefferant.removeWithAnimation(true);
		selectorScheduled = false;
	}

	/// <summary>
	/// Does nothing unless a removal is pending. Otherwise it stops the delayed removal and
	/// invalidates the current question.
	/// </summary>
	void unScheduleSimultaniousFoodSelector(){
		if(selectorScheduled){
			selectorScheduled = false;
			StopCoroutine("removeBubbleRefferent");
			PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
		}
	}

	/// <summary>
	/// Builds the bubble from the question's food type and target, links it back to this plate and
	/// places it above the plate at local (0, 3.42, -15). It then runs the zoom-finished logic
	/// immediately.
	/// </summary>
	void setBubble(bool isValueQuestion, bool isAdditionQuestion){
		GameObject bubble = BubbleReferrant.createBubbleRefferent(question.questionFoodType, question.number, isValueQuestion, isAdditionQuestion);
		bubbleRefferant = bubble.GetComponent<BubbleReferrant>();
		bubbleRefferant.plate = this;
		
		bubble.transform.parent = gameObject.transform;
		bubble.transform.localPosition = new Vector3(0,3.42f,-15);

		PicnicSoundManager.getSoundManager().playSoundEffect("asking8a");

		bubbleRefferentDidStopZooming();
	}

	/// <summary>
	/// `PlayerPrefs` key that counts how often the guide was shown for this question type and
	/// specificity. Empty for type 0 or when there is no question.
	/// </summary>
	string getKeyName(){
		string keyName = string.Empty;

		if(question != null && question.type == 1){
			if( question.specificItem == 0){
				keyName = "SpecifFoodGuide";
			}
			else{
				keyName = "NonSpecifFoodGuide";
			}
		}
		else if(question != null && question.type == 2){
			if( question.specificItem == 0){
				keyName = "SpecifFoodGuideSubtract";
			}
			else{
				keyName = "NonSpecifFoodGuideSubtract";
			}
		}
		else if(question != null && question.type == 3){
			if( question.specificItem == 0){
				keyName = "SpecifFoodGuideValue";
			}
			else{
				keyName = "NonSpecifFoodGuideValue";
			}
		}
		
		return keyName;
	}

	
	/// <summary>
	/// Resets the shared "Iterations" counter. For levels up to 13, it reads how many times this
	/// guide key has run. Under 2 runs with no removal needed, it schedules `checkForVibration`
	/// after 1 s. Otherwise it schedules the main layer's guide after 6 s when removal is needed,
	/// or 3 s when it is not. Example: the third type 1 question with nothing to remove gets the 3
	/// s guide. The counter is then stored incremented.
	/// </summary>
	void bubbleRefferentDidStopZooming(){
		PlayerPrefs.SetInt("Iterations",0);
		int levelNumber = PicnicEventHandler.sharedHandlre().getCurrentLevelNumber();
		PicnicGameManager mainLayer = PicnicEventHandler.sharedHandlre().mainLayer;
		if(question != null && levelNumber<=13){
			string keyName = getKeyName();			
			shouldScheduleIdleVoiceOver = true;
			int keyValue = PlayerPrefs.GetInt(keyName);			
			bool runAnimationMoreTimes = false;
			int foodType = 0;
			if(question.questionFoodType > 0){
				foodType = question.questionFoodType;
			}
			// Same test as `hasSubtractionQuestion`: type 2, or type 3 with more matching food on
			// the plate than the target.
			if(question.type == 2 || (question.type == 3 && question.number < numberOfFood(foodType))){
				runAnimationMoreTimes = true;
			}
			if(keyValue < 2){
				if(runAnimationMoreTimes){
					mainLayer.setResetIdleForTutorial(true);
					mainLayer.scheduleGuideAnimationWithInterval(6f);
				}else{
					Invoke("checkForVibration",1.0f);
				}
			}
			else{
				if(runAnimationMoreTimes){
					mainLayer.setResetIdleForTutorial(true);
					mainLayer.scheduleGuideAnimationWithInterval(6f);
				}
				else{
					mainLayer.setResetIdleForTutorial(true);
					mainLayer.scheduleGuideAnimationWithInterval(3f);
				}
			}
			keyValue++;
			PlayerPrefs.SetInt(keyName, keyValue);
		}
		
	}

	/// <summary>
	/// Type 0 gets a dialler (food type 0 means any food). Type 1 gets a bubble with only the
	/// addition flag, type 2 with neither flag, and type 3 with both.
	/// </summary>
	void showQuestion(){
		if(question.type == 0){
			if(question.questionFoodType > 0){
				PicnicEventHandler.sharedHandlre().mainLayer.addNumerDialler(gameObject, question.questionFoodType, question.number);
			}
			else{
				PicnicEventHandler.sharedHandlre().mainLayer.addNumerDialler(gameObject, 0, question.number);
			}
		}else if(question.type == 1){
			setBubble(false, true);		
		}else if(question.type == 2){
			setBubble(false, false);		
		}else if(question.type == 3){
			setBubble(true, true);			
		}		
	}

	/// <summary>
	/// True if one more item of the given type still fits. Example: 2 units below the limit allows
	/// a unit size of 2 but not 3.
	/// </summary>
	public bool canAdjustFood(int foodType){
		FoodDataObject tempFood = FoodDataObject.foodDataWithType(foodType);

		return (foodQuantity <= (PicnicConstants.kPlateLimit - tempFood.foodUnitSize));
	}

	/// <summary>
	/// Returns the type of a randomly picked food on the plate, or 0 for an empty plate.
	/// </summary>
	int getAvailableFoodType(int type){
		if(foods.Count > 0){
			GameObject food = foods[Random.Range(0,foods.Count)];
			FoodLayer foodLayer = food.GetComponent<FoodLayer>();

			return foodLayer.foodData.foodType;
		}
		return 0;
	}

	/// <summary>
	/// A correct dialler answer completes the question and restarts the idle report with three
	/// times the normal delay. A wrong one restarts the question's expiry timer and reports a
	/// failure.
	/// </summary>
	public void diallerNumberTapped(bool correct){
		if(correct){
			PicnicEventHandler.sharedHandlre().questionComplete(question,gameObject);
			StopCoroutine("noInteractionMethod");
			StartCoroutine("noInteractionMethod",(3f * PicnicConstants.NO_INTERACTION_TIME));
		}else{
			question.resetExpiryTimer();
			PicnicEventHandler.sharedHandlre().questionFailed(question,gameObject);
		}
	}
	
	void setBubble(int foodType, int foodQuantity,bool isValueQuestion, bool isAddition){
	}
	
	float calculateScaleForBubbleWithQuantity(int quantity, int type){
		return 1;
	}

	void animateBubbleRefferant(){
	}
	
	/// <summary>
	/// Destroys the bubble's GameObject if one exists and always clears the reference.
	/// </summary>
	void removeBubbleReferrant(){
		if(bubbleRefferant != null)
			Destroy(bubbleRefferant.gameObject);
		bubbleRefferant = null;
		
	}
	
	string getCrumName(int crumType,bool inWater){
		return string.Empty;
	}
	
	void addCrums(int crumType, GameObject food){
	}
	
	
	/// <summary>
	/// For non-dialler questions, adds the plate's bitten items of that type to the caller's
	/// quantity. It then adds tray counts, only for trays of the asked type when the question is
	/// specific. If the target exceeds that total, the question is invalidated and false is
	/// returned. Example: target 4, quantity 1, 1 bitten item and a tray holding 1 gives 3, which
	/// invalidates.
	/// </summary>
	public bool checkQuestionValidation(int foodType, int quantity){
		if(question == null){
			return true;
		}else{
			PicnicGameManager tempMainLayer = PicnicEventHandler.sharedHandlre().mainLayer;
			if(question.type != 0){
				if(numberOfFoodAvailableForType(foodType) != numberOfFood(foodType)){
					quantity += numberOfFood(foodType) - numberOfFoodAvailableForType(foodType);
				}
				if(question.specificItem == 0 && foodType > 0){
					foreach (TrayLayerScript layer in tempMainLayer.trays) {
						if(question.questionFoodType == layer.foodType){							
							quantity += layer.numberOfFood();
						}
					}
					int foodTypeNeeded = question.questionFoodType;
					if(foodTypeNeeded == foodType){
						if(question.number > quantity){
							PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
							return false;
						}
						return true;
					}else{
						return true;
					}
				}else{
					foreach (TrayLayerScript layer in tempMainLayer.trays) {							
						quantity += layer.numberOfFood();
					}
					
					if(question.number > quantity){
						PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
						return false;
					}
					else{
						return true;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// False for an empty plate. Otherwise it compares every item's type with the first one's.
	/// </summary>
	public bool containsOneTypeOfFood(){
		if(foods.Count > 0){
			GameObject obj1 = foods[0];
			FoodLayer layer1 = obj1.GetComponent<FoodLayer>();
			int type1 = layer1.foodData.foodType;

			foreach (GameObject obj in foods) {
				FoodLayer layer = obj.GetComponent<FoodLayer>();
				if(layer.foodData.foodType != type1){
					return false;
				}
			}
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// A type of 0 or below counts every item. Any other type counts only items of that type.
	/// </summary>
	public int numberOfFood(int foodType){
		int count =0;

		if(foodType > 0){
			foreach (GameObject obj in foods) {
				FoodLayer layer = obj.GetComponent<FoodLayer>();
				if(layer.foodData.foodType == foodType){
					count++;
				}
			}
			return count;
		}
		else{
			return foods.Count;
		}
	}

	/// <summary>
	/// Like `numberOfFood`, but skips items that already have a bite taken.
	/// </summary>
	public int numberOfFoodAvailableForType(int _foodType){
		if(_foodType < 1){
			int count =0;
			foreach (GameObject obj in foods) {
				FoodLayer layer = obj.GetComponent<FoodLayer>();
				if(layer.hasBeenTakenBites() == false){
					count++;
				}
			}
			return count;
		}
		else{
			int count =0;
			foreach (GameObject obj in foods) {
				FoodLayer layer = obj.GetComponent<FoodLayer>();
				if(layer.foodData.foodType == _foodType && layer.hasBeenTakenBites() == false){
					count++;
				}
			}
			return count;
		}
	}

	/// <summary>
	/// Like `checkQuestionValidation`, but adds at most 1 for bitten items and ignores trays.
	/// </summary>
	bool checkQuestionValidationForFoodType(int foodType , int quantity){
		if(question == null){
			return true;
		}else{

			if(question.type != 0){
				if(numberOfFoodAvailableForType(foodType) != numberOfFood(foodType)){
					quantity += 1;
				}

				if(question.questionFoodType > 0 && foodType > 0){
					if(question.questionFoodType == foodType){
						if(question.number > quantity){
							PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
							return false;
						}
						return true;
					}else{
						return true;
					}
				}else{
					if(question.number > quantity){
						PicnicEventHandler.sharedHandlre().questionInvalidated(question,gameObject);
						return false;
					}
					return true;
				}
			}
			return true;
		}
	}

	void finishQuestion(){
	}

	/// <summary>
	/// Restarts the idle timer. Any food add or removal, and each expiry, pushes the next
	/// no-interaction report back.
	/// </summary>
	public void hadInteraction(){
		StopCoroutine("noInteractionMethod");
		StartCoroutine("noInteractionMethod",PicnicConstants.NO_INTERACTION_TIME);
	}
	
	/// <summary>
	/// After the wait it reports the idle plate, then restarts itself with the normal delay.
	/// Reports therefore repeat until `hadInteraction` stops the chain.
	/// </summary>
	IEnumerator noInteractionMethod(float timeVal){
		yield return new WaitForSeconds(timeVal);
		PicnicEventHandler.sharedHandlre().noInteractionWithPlate(gameObject);
		StartCoroutine("noInteractionMethod",PicnicConstants.NO_INTERACTION_TIME);
	}
	
	void foodBiteEaten(GameObject foodLayer){

	}

	void removeCrums(GameObject crum){
		
	}

	/// <summary>
	/// Ignores expiry of a stale question object and expiry during a tutorial.
	/// </summary>
	public void questionExpired(BWPQuestion _question){
		if( (_question == question) && !isTutorialRunning){
			PicnicEventHandler.sharedHandlre().mainLayer.removeNumberDialler();
			PicnicEventHandler.sharedHandlre().questionExpired(question, gameObject);
			hadInteraction();
		}
	}

	public bool getshouldScheduleIdleVoiceOver(){
		if(question != null){
			return shouldScheduleIdleVoiceOver;
		}
		return false;
	}

	/// <summary>
	/// Returns the data of a randomly chosen item, or null for an empty plate.
	/// </summary>
	public FoodDataObject getAnyAvailableFood(){
		if(foods.Count > 0){
			int random = Random.Range(0,foods.Count);
			GameObject food = foods[random];
			FoodLayer foodLayer = food.GetComponent<FoodLayer>();
			return foodLayer.foodData;
		}
		return null;		
	}

	/// <summary>
	/// For dialler questions the answer is the plate's count of the asked type, or of all food when
	/// the type is 0. Other types give 0.
	/// </summary>
	public int getCorrectAnswerForQuanitity(){
		int answer =0;
		if(question != null && question.type == 0){
			answer = numberOfFood(question.questionFoodType);
		}	
		return answer;
	}

	/// <summary>
	/// Recomputes the unit-size sum from `foods` instead of reading the running `foodQuantity`.
	/// </summary>
	public int getFoodQuantity(){
		int quan = 0;
		foreach (GameObject obj in foods) {
			FoodLayer layer = obj.GetComponent<FoodLayer>();
			quan += layer.foodData.foodUnitSize;
		}
		return quan;
	}

	public void bubbleRefferentDidStopAnimating(){
		PicnicEventHandler.sharedHandlre().questionComplete(question,gameObject);
	}

	/// <summary>
	/// Sorts largest collider area first, breaking ties by higher world y. It then resets each
	/// item's local z to -3 and moves it along its own z by -(i+1). Example: for three unrotated
	/// items, local z becomes -4, -5 and -6 in sorted order.
	/// </summary>
	public static void reorderFoods(List <GameObject> tempArray){
		// Sort array in descending order
		tempArray.Sort(compareFoods);
		
		// Set the Z position for all the foods depending 
		// on the position they hold in in the sorted array
		for (int i=0; i<tempArray.Count; i++)
		{
			GameObject myEgg = tempArray[i];
			myEgg.transform.localPosition = new Vector3(myEgg.transform.localPosition.x , myEgg.transform.localPosition.y , - 3);
			myEgg.transform.Translate(0.0f,0.0f,-i-1);
		}
	}
	
	/// <summary>
	/// Ordering is by collider area (width times height) descending, then by world y descending for
	/// equal areas.
	/// </summary>
	public static int compareFoods(GameObject a, GameObject b){
		BoxCollider2D aCollider = a.GetComponent<BoxCollider2D>();
		BoxCollider2D bCollider = b.GetComponent<BoxCollider2D>();

		if(a == b){
			return 0;
		}
		if((aCollider.size.x * aCollider.size.y) > (bCollider.size.x * bCollider.size.y)){
			return -1;
		}
		if((aCollider.size.x * aCollider.size.y) < (bCollider.size.x * bCollider.size.y)){
			return 1;
		}
		else{
			if(a.transform.position.y > b.transform.position.y){
				return -1;
			}
		}
		return 1;
	}

	/// <summary>
	/// Called back by a `FoodLayer` whose `animationDelegate` is this plate. In chained mode it
	/// throbs the next item. Otherwise it counts finished items and drops the list once all are
	/// done.
	/// </summary>
	public void foodLayerDidStopVibration(FoodLayer foodLayer){
		if(animationType == 2){
			vibrateNextFood();
		}
		else{
			tempArrayIndex++;
			if(tempArrayIndex == animationFoods.Count){
				animationFoods.Clear();
				animationFoods = null;
			}
		}
	}

	public void setIsTutorialRunning(bool running){
		isTutorialRunning = running;
	}

	/// <summary>
	/// Each key must be present and boxed as exactly bool and int, or the unboxing casts throw.
	/// </summary>
	public void triggerVibration(Hashtable hash){
		bool count = (bool) hash["ShouldCountVo"];
		int type = (int)hash["foodType"];
		triggerVibrationForType(type, count);
	}
	
	/// <summary>
	/// Marks a tutorial as running and collects the matching items, or all items for a type of 0 or
	/// below. It orders them left to right by world x and starts the one-at-a-time throb chain.
	/// </summary>
	void triggerVibrationForType(int _foodType, bool run){
		isTutorialRunning = true;
		shouldPlayCountingVO = run;
		animationType = 2;
		animationFoods = new List<FoodLayer>();
		if(_foodType > 0){
			foreach (GameObject food in foods) {
				FoodLayer layer = food.GetComponent<FoodLayer>();
				if(layer.foodData.foodType == _foodType){
					animationFoods.Add(layer);
				}
			}
		}else{
			foreach (GameObject food in foods) {
				FoodLayer layer = food.GetComponent<FoodLayer>();
				animationFoods.Add(layer);
			}
		}
		
		animationFoods.Sort(compareFoodsForVibration);
		tempArrayIndex = 0;
		vibrateNextFood();
	}
	
	public static int compareFoodsForVibration(FoodLayer aObject, FoodLayer bObject){
		float x1 = aObject.gameObject.transform.position.x;
		float x2 = bObject.gameObject.transform.position.x;
				
		if(x1 < x2){
			return -1;
		}
		if(x1 > x2){
			return 1;
		}
		else{
			return 0;
		}
	}
	
	
	
	/// <summary>
	/// Throbs the next item and, when counting is on, plays the number clip for its 1-based
	/// position. Example: the third item plays "number_3". After the last item it clears the list,
	/// and for a dialler question it animates the dialler with the target digit.
	/// </summary>
	void vibrateNextFood(){
		
		if(animationFoods != null){
			if(tempArrayIndex < animationFoods.Count){
				FoodLayer food = animationFoods[tempArrayIndex];
				tempArrayIndex++;
				if(shouldPlayCountingVO ){		
					PicnicSoundManager.getSoundManager().playSoundEffect("number_" + tempArrayIndex);
				}
				food.animationDelegate = gameObject;
				food.runThrobbingAnimation();
			}else{
				shouldPlayCountingVO = false;
				animationFoods.Clear();
				animationFoods = null;
				if(question != null && question.type == 0){
					PicnicEventHandler.sharedHandlre().mainLayer.animteDiallerWithDigit(question.number);
				}
			}
		}else{
			shouldPlayCountingVO = false;
			animationFoods = null;
			if(question != null && question.type == 0){
				PicnicEventHandler.sharedHandlre().mainLayer.animteDiallerWithDigit(question.number);
			}
		}
	}
	
	/// <summary>
	/// Expects a question to be assigned. An expiry that was ignored while the tutorial ran is
	/// processed here instead.
	/// </summary>
	public void tutorialEnded(){
		isTutorialRunning = false;
		if(question.remainingTime <= 0f){
			PicnicEventHandler.sharedHandlre().mainLayer.removeNumberDialler();
			PicnicEventHandler.sharedHandlre().questionExpired(question, gameObject);
		}
	}

	/// <summary>
	/// Cancels pending invokes and phrases, then stops each queued item's coroutines and snaps its
	/// scale back to 1 so no throb is left mid-way.
	/// </summary>
	public void removeTutorial(){
		this.CancelInvoke();
		PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
		if(animationFoods!=null){
			foreach (FoodLayer food in animationFoods) {
				food.StopAllCoroutines();
				food.gameObject.transform.localScale = new Vector3(1f,1f, 1f);
			}
			animationFoods.Clear();
			animationFoods = null;
		}
	}

	/// <summary>
	/// Invoked 1 s after a bubble appears during its first two showings. The idle voice-over is
	/// scheduled only once per question. An unfinished type 1 question, or a type 3 question
	/// needing more food than the plate holds, bumps "Iterations" and animates matching tray foods,
	/// ending the tutorial if the main layer returns -1. Otherwise it falls back to a 10 s guide.
	/// </summary>
	public void checkForVibration(){
		PicnicGameManager mainLayer = PicnicEventHandler.sharedHandlre().mainLayer;
		if(question == null){
			return;
		}
		if(question.type == 0){
			return;
		}
		mainLayer.setResetIdleForTutorial(false);
		if(shouldScheduleIdleVoiceOver){
			shouldScheduleIdleVoiceOver = false;
			mainLayer.setshouldResetIdleForVoiceOver(true);
			mainLayer.scheduleIdleForVoiceOvers();
		}
		if(question != null && question.type == 1 && question.number != 0){
			int foodType = 0;
			isTutorialRunning = true;
			if(question.questionFoodType > 0){
				foodType = question.questionFoodType;
			}			
			int iterations = PlayerPrefs.GetInt("Iterations");
			iterations += 1;
			PlayerPrefs.SetInt("Iterations",iterations);
			foodTypeForAnimation = mainLayer.animateTrayFoodsWithType(foodType,question.number);
			if(foodTypeForAnimation == -1){
				foodTypeForAnimation = 0;
				tutorialEnded();
			}
		}else if(question != null && question.type == 3 && question.number != 0){
			int foodType = 0;
			if(question.questionFoodType > 0){
				foodType = question.questionFoodType;
			}
			int foodOnTable = numberOfFood(foodType);
			if(question.number > foodOnTable){
				int iterations = PlayerPrefs.GetInt("Iterations");
				iterations += 1;
				PlayerPrefs.SetInt("Iterations",iterations);
				isTutorialRunning = true;
				foodTypeForAnimation = mainLayer.animateTrayFoodsWithType(foodType,question.number);
				if(foodTypeForAnimation == -1){
					foodTypeForAnimation = 0;
					tutorialEnded();
				}
			}
			else{
				mainLayer.setResetIdleForTutorial(true);
				checkForVoiceOversAfterIdle();
				mainLayer.scheduleGuideAnimationWithInterval(10f);
			}			
		}else{
			mainLayer.setResetIdleForTutorial(true);
			checkForVoiceOversAfterIdle();
			mainLayer.scheduleGuideAnimationWithInterval(10f);
		}
	}

	/// <summary>
	/// Plays level-specific spoken prompts that include the question's number. It uses the
	/// persisted "Iterations" count, which `checkForVibration` raises each time it runs the tray
	/// animation.
	/// </summary>
	public void checkForVoiceOversAfterIdle(){
		if(question == null){			
			return;
		}
		
		int levelNumber = PicnicEventHandler.sharedHandlre().getCurrentLevelNumber();
		PicnicGameManager mainLayer = PicnicEventHandler.sharedHandlre().mainLayer;
		int iterations = PlayerPrefs.GetInt("Iterations");
		if(question.type == 1){
			int foodType = 0;
			if(question.questionFoodType > 0){
				foodType = question.questionFoodType;
			}
			// No prompt if the player has already touched food of the asked type.
			bool fType = mainLayer.foodHasBeenTouchedWithType(foodType);
			if(fType){
				return;
			}
			if(iterations >= 4 && levelNumber == 1){
				PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
				List <string> phraseList = new List<string>();
				phraseList.Add("math_picnic_add_todo_1A");
				phraseList.Add("number_" + question.number);
				phraseList.Add("math_picnic_add_todo_1B");
				PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
			}
			else if(iterations >= 4 && levelNumber == 2){
				PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
				List <string> phraseList = new List<string>();
				phraseList.Add("math_picnic_add_todo_2A");
				phraseList.Add("number_" + question.number);
				phraseList.Add("math_picnic_add_todo_2B");
				PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
			}
			else if(iterations >= 3){
				if(levelNumber == 1 || levelNumber == 2){
					PicnicSoundManager.getSoundManager().playSoundEffect("math_picnic_todo_1");
				}
			}
		}
		if(question != null && question.type == 3){
			int foodType = 0;
			if(question.questionFoodType > 0){
				foodType = question.questionFoodType;
			}
			if(question.number < numberOfFood(foodType)){
				// Raises only the local count to 4, so the level 5 and 6 prompts play at once. The
				// stored "Iterations" value is unchanged.
				iterations = 4;
				Invoke("runEatingTutorialForQuestion", 2.5f);
			}
			if(iterations >= 4 && levelNumber == 6){
				if(question.number < numberOfFood(foodType)){
					isTutorialRunning = true;
				}
				PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
				List <string> phraseList = new List<string>();
				phraseList.Add("math_picnic_add_todo3A");
				phraseList.Add("number_" + question.number);
				phraseList.Add("math_picnic_add_todo3B");
				PicnicSoundManager.getSoundManager().soundManagerFinishSelector = null;
				// Assigning null and then adding makes `soundManagerFinished` the only finish
				// listener for this phrase.
				PicnicSoundManager.getSoundManager().soundManagerFinishSelector += new PicnicSoundManager.soundDelegate(soundManagerFinished);
				PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
			}
			else if(iterations >= 4 && levelNumber == 5){
				if(question.number < numberOfFood(foodType)){
					isTutorialRunning = true;
				}
				PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
				List <string> phraseList = new List<string>();
				phraseList.Add("math_picnic_todo_2A");
				phraseList.Add("number_" + question.number);
				phraseList.Add("math_picnic_todo_2B");	
				
				PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
				Invoke("vibrateBubbleReferrantFoods",2f);
			}
			else if(question.number > numberOfFood(foodTypeForAnimation)  && question.type == 3 && iterations >= 3){
				if(levelNumber == 5 || levelNumber == 6){
					PicnicSoundManager.getSoundManager().playSoundEffect("math_picnic_todo_1");
				}
			}			
		}
		if(question != null && question.type == 2){
			// For subtraction the local count is fixed at 2, so the level 7 and 8 branches always
			// pass their iteration test.
			iterations = 2;
			Invoke("runEatingTutorialForQuestion", 2.5f);
			if(iterations >= 1 && levelNumber == 7){
				// The int overload excludes the upper bound, so this picks 1 or 2, and the level 8
				// draw below picks 1, 2 or 3.
				int random = Random.Range(1,3);
				if(random == 1){
					isTutorialRunning = true;
					PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
					List <string> phraseList = new List<string>();
					phraseList.Add("Take");
					phraseList.Add("number_" + question.number);
					phraseList.Add("of_these_away");
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector = null;
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector += new PicnicSoundManager.soundDelegate(soundManagerFinished);
					PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
				}
				else{
					isTutorialRunning = true;
					PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
					List <string> phraseList = new List<string>();
					phraseList.Add("Give");
					phraseList.Add("number_" + question.number);
					phraseList.Add("of_these_away");
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector = null;
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector += new PicnicSoundManager.soundDelegate(soundManagerFinished);
					PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
				}
				Invoke("vibrateBubbleReferrantFoods",1f);
			}
			else if(iterations >= 1 && levelNumber == 8){
				int random = Random.Range(1,4);
				if(random == 1){
					isTutorialRunning = true;
					PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
					List <string> phraseList = new List<string>();
					phraseList.Add("Give");
					phraseList.Add("number_" + question.number);
					phraseList.Add("Away");
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector = null;
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector += new PicnicSoundManager.soundDelegate(soundManagerFinished);
					PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
				}
				else if(random == 2){
					isTutorialRunning = true;
					PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
					List <string> phraseList = new List<string>();
					phraseList.Add("Take");
					phraseList.Add("number_" + question.number);
					phraseList.Add("Away");
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector = null;
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector += new PicnicSoundManager.soundDelegate(soundManagerFinished);
					PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
				}
				else{
					isTutorialRunning = true;
					PicnicSoundManager.getSoundManager().stopAllPhraseSounds();
					List <string> phraseList = new List<string>();
					phraseList.Add("math_picnic_subtract_todo_1A");
					phraseList.Add("number_" + question.number);
					phraseList.Add("math_picnic_subtract_todo_1B");
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector = null;
					PicnicSoundManager.getSoundManager().soundManagerFinishSelector += new PicnicSoundManager.soundDelegate(soundManagerFinished);
					PicnicSoundManager.getSoundManager().playVoiceOverWithList(phraseList);
				}
			}
		}

	}

	void runEatingTutorialForQuestion(){

	}

	void vibrateBubbleReferrantFoods(){

	}

	/// <summary>
	/// Reuses the food type chosen by `checkForVibration`. For type 3 the guide runs only while the
	/// plate holds fewer of that type than the target.
	/// </summary>
	public void checkForGuideTutorial(){
		if(question != null && question.type == 1 && question.number != 0){
			int foodType = 0;
			if(question.questionFoodType > 0){
				foodType = question.questionFoodType;
			}
			PicnicEventHandler.sharedHandlre().mainLayer.runGuideAnimationForFoodWithType(foodTypeForAnimation, gameObject);
		}else if(question != null && question.type == 3 && question.number != 0){
			int foodOnTable = numberOfFood(foodTypeForAnimation);
			if(question.number > foodOnTable){
				PicnicEventHandler.sharedHandlre().mainLayer.runGuideAnimationForFoodWithType(foodTypeForAnimation, gameObject);
			}
		}
	}

	/// <summary>
	/// Clears the listener so it fires once. The tutorial ends only when the question still needs
	/// food removed.
	/// </summary>
	void soundManagerFinished(){		
		PicnicSoundManager.getSoundManager().soundManagerFinishSelector = null;
		Debug.Log("Sound manager Did Finish");
		int levelNumber = PicnicEventHandler.sharedHandlre().getCurrentLevelNumber();
		if(hasSubtractionQuestion()){
			tutorialEnded();
		}
	}

	/// <summary>
	/// Spawns three fish prefabs offset from the plate, two on the right and one on the left turned
	/// 180 degrees about y. Each gets a back-reference to this plate. If the crumbs are not cleared
	/// first, all three are made to jump after 30 s.
	/// </summary>
	void addFishForCrums(){
		fishes.Clear();
		GameObject go1 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "fish")) as GameObject;
		go1.transform.position = transform.position;
		go1.transform.Translate(3.6f,-2.5f,-10.0f);
		FishScript script1 = go1.GetComponentInChildren<FishScript>();
		script1.plate = this;

		GameObject go2 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "fish")) as GameObject;
		go2.transform.position = transform.position;
		go2.transform.Translate(2.5f,-2.6f,-10.0f);
		FishScript script2 = go2.GetComponentInChildren<FishScript>();
		script2.plate = this;

		GameObject go3 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "fish")) as GameObject;
		go3.transform.position = transform.position;
		go3.transform.Translate(-2.5f,-2.5f,-10.0f);go3.transform.eulerAngles = new Vector3(0f,-180f,0f);
		FishScript script3 = go3.GetComponentInChildren<FishScript>();
		script3.plate = this;

		fishes.Add(go1);
		fishes.Add(go2);
		fishes.Add(go3);
		StartCoroutine("triggerFishJump");
	}

	/// <summary>
	/// Destroys only the fish that finished, but empties the whole list, so later jump triggers
	/// reach no fish.
	/// </summary>
	public void fishFinishedDisappearingInWater(FishScript fish){
		fish.plate = null;
		fishes.Clear();
		Destroy(fish.gameObject);
		Debug.Log("Fish Disappeared");
	}

	/// <summary>
	/// Started and stopped by string name. `removeCrumsCompletely` stops it when the crumbs are
	/// swept away first.
	/// </summary>
	IEnumerator triggerFishJump(){
		yield return new WaitForSeconds(30f);
		foreach (GameObject fish in fishes) 
		{
			FishScript fishScript = fish.GetComponentInChildren<FishScript>();
			fishScript.startJumpAnimation();				
		}
	}

	void OnTriggerEnter2D (Collider2D collider) {
		Debug.Log("Trigger with" + collider.gameObject.name);
		// `Instantiate` names copies with a "(Clone)" suffix, so this matches the spawned fish.
		// Every fish jumps, and the list is then emptied so no later trigger repeats it.
		if(collider.gameObject.name == "fish(Clone)"){
			foreach (GameObject fish in fishes) 
			{
				FishScript fishScript = fish.GetComponentInChildren<FishScript>();
				fishScript.startJumpAnimation();				
			}
			fishes.Clear();
		}
	}
}
