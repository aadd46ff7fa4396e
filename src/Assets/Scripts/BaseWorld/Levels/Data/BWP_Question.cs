/*
 * Represents one picnic question and builds it from a question dictionary plus the food state of
 * the container it targets: a tray, a plate or the game manager. QuestionWithData chooses a
 * concrete type, derives the number the player must reach from food already present and from level
 * limits, and returns null whenever no fitting question can be made. Questions link to parallel
 * questions under a main question; expiry and removal cascade along those links and clear the
 * question reference held by the container's component. Expiry time depends on the current level
 * reported by PicnicEventHandler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BWPQuestion {
	public int specificItem;
	public string askedBy;
	public int type;
	public int number;
	public int questionFoodType;
	public ArrayList foodArray;
	public GameObject container;
	public Hashtable eventDictionary;
	public ArrayList parallelQuestions;
	public BWPQuestion nextQuestion;
	public Hashtable nextQuestionDictionary;
	public float remainingTime;
	public string questionString;
	public bool isPArallelQuestion = false;
	public bool isComplete = false;
	public bool isExchangeQuestion;
	public int parallelQuestionsCount;
	public int previousContainerIndex;
	public BWPQuestion mainQuestion;
	public int detailReportType;
	public enum BWPItemSpecification
	{
		BWPItemSpecificationItem = 0,
		BWPItemSpecificationAll,
		BWPItemSpecificationMix,
	};
	
	public enum BWQuestionType
	{
		BWQuestionTypeQuantity = 0,
		BWQuestionTypeAdd,
		BWQuestionTypeSubtract,
		BWQuestionTypeValue,
	};
	
	
	/// <summary>
	/// Any unrecognised string, including null, falls back to Quantity.
	/// </summary>
	public static int questionTypeFromString(string _string)
	{
		if(_string == "quantity")
			return (int)BWQuestionType.BWQuestionTypeQuantity;
		else if(_string == "add")
			return (int)BWQuestionType.BWQuestionTypeAdd;
		else if(_string == "subtract")
			return (int)BWQuestionType.BWQuestionTypeSubtract;
		else if(_string == "value")
			return (int)BWQuestionType.BWQuestionTypeValue;
		return (int)BWQuestionType.BWQuestionTypeQuantity;
	}
	
	/// <summary>
	/// Unrecognised strings, including null, map to a specific item.
	/// </summary>
	public static int itemSpecificationFromString(string _string)
	{
		if(_string == "specific") {
			return (int)BWPItemSpecification.BWPItemSpecificationItem;
		}
		else if(_string == "all") {
			return (int)BWPItemSpecification.BWPItemSpecificationAll;
		}
		else if(_string == "mix") {
			return (int)BWPItemSpecification.BWPItemSpecificationMix;
		}
		return (int)BWPItemSpecification.BWPItemSpecificationItem;
	}
	
	public static float getExpirtyTimeInterval() {
		// Levels above 12 use the shared expiry constant; levels up to 12 get 25 seconds.
		if (PicnicEventHandler.sharedHandlre().getCurrentLevelNumber() > 12)
		{
			return PicnicConstants.QUESTION_EXPIRY_TIME;
		}
		return 25.0f;
	}

	public void resetExpiryTimer() {
		remainingTime = getExpirtyTimeInterval();
	}
	
	public void questionExpired() {
		// A parallel question removes all siblings through its main question, so mainQuestion must
		// be set; a main question removes its own parallels. Only a main question notifies its
		// container, sending questionExpired with itself as the argument.
		if (isPArallelQuestion)
		{
			foreach (BWPQuestion Item in mainQuestion.parallelQuestions) {
				Item.removeQuestion();
			}
		}
		else
			foreach (BWPQuestion Item in parallelQuestions) {
				Item.removeQuestion();
			}
		if (container != null && !isPArallelQuestion)
			container.SendMessage("questionExpired", this);
	}
	
	public void removeQuestion()
	{
		// Children are removed first, then the question field is cleared on whichever of plate,
		// tray or game manager the container carries, checked in that order.
		foreach (BWPQuestion Item in parallelQuestions) {
			Item.removeQuestion();
		}
		
		PlateLayerScript plate = container.GetComponent<PlateLayerScript>();
		TrayLayerScript tray = container.GetComponent<TrayLayerScript>();
		PicnicGameManager gameManager = container.GetComponent<PicnicGameManager>();
		
		if (plate != null) {
			plate.question = null;
			return;
		}
		else if (tray != null) {
			tray.question = null;
		}
		else if (gameManager != null) {
			gameManager.question = null;
		}
		container = null;
	}
	
	void parallelQuestionDidFinishedWithSuccess(BWPQuestion question, bool isSuccessful) {
		
	}

	/// <summary>
	/// True only when this question and every parallel question are complete; with no parallel
	/// questions it reduces to isComplete.
	/// </summary>
	public bool checkAllQuestions()
	{	
		bool parallelQuestionCompletion = true;
		foreach (BWPQuestion question in parallelQuestions)
		{
			if (!question.isComplete)
			{
				parallelQuestionCompletion = false;
				break;
			}
		}
		
		return parallelQuestionCompletion && isComplete;
	}
	
	public static BWPQuestion QuestionWithData(Hashtable _dictionary, GameObject _container, FoodDataObject _food, Hashtable _event) {
		int levelNumber = PicnicEventHandler.sharedHandlre().getCurrentLevelNumber();
		TrayLayerScript tray = null;
		PlateLayerScript plate = null;
		PicnicGameManager gameManager = null;
		// The container's role is chosen by GameObject name: "tray", "Plate", and anything else is
		// treated as the game manager.
		if (_container.name == "tray") {
			tray = _container.GetComponent<TrayLayerScript>();
		} else if (_container.name == "Plate") {
			plate = _container.GetComponent<PlateLayerScript>();
		} else {
			gameManager = _container.GetComponent<PicnicGameManager>();
		}
		if(_dictionary == null)
			return null;
		BWPQuestion question  = new BWPQuestion();
		
		if(question == null)
			return question;
		
		question.eventDictionary = _event;
		
		// Missing type or itemVariation strings become null and fall back to Quantity and specific
		// item.
		question.specificItem = itemSpecificationFromString((string)_dictionary["itemVariation"]);
		question.type = questionTypeFromString((string)_dictionary["type"]);
		question.askedBy = (string)_dictionary["askedBy"];
		question.parallelQuestions = new ArrayList();
		if (_dictionary.ContainsKey("isExchangeQuestion")) {
			question.isExchangeQuestion = (bool)_dictionary["isExchangeQuestion"];
		}
		
		if (_dictionary.ContainsKey("reportType")) {
			question.detailReportType = int.Parse((string)_dictionary["reportType"]);
		}
		
		// A value question first becomes a random add or subtract, forced to add when
		// plate.numberOfFoodAvailableForType(0) is 0. The value type is restored near the end,
		// once the target total is known.
		if (question.type == (int)BWQuestionType.BWQuestionTypeValue) {
			int questionRand = Random.Range(0, 2);
			question.type = questionRand == 0 ? (int)BWQuestionType.BWQuestionTypeAdd : (int)BWQuestionType.BWQuestionTypeSubtract;
			
			if (plate != null && plate.numberOfFoodAvailableForType(0) == 0) {
				question.type = (int)BWQuestionType.BWQuestionTypeAdd;
			}
		}
		
		if (question.type == (int)BWQuestionType.BWQuestionTypeQuantity) {
			
			if (tray != null) {
				question.number = tray.numberOfFood();
			} else if (plate != null) {
				int num = 0;
				
				// Below level 13, if the requested food is absent, another available food is
				// substituted so the count isn't zero.
				if (question.specificItem == (int)BWPItemSpecification.BWPItemSpecificationItem && _food != null) {
					
					num = plate.numberOfFood(_food.foodType);
					
					if ( num == 0 && levelNumber < 13 ) {
						FoodDataObject differenetFood = plate.getAnyAvailableFood();
						
						if (differenetFood != null ) {
							num += plate.numberOfFood(differenetFood.foodType);
							_food = differenetFood;
						}
						
					}
					
				} else {
					num = plate.foods.Count;
				}
				
				question.number = num;
				
				// A zero count rejects the question below level 13; from level 13 on it is
				// allowed.
				if (question.number == 0 && levelNumber < 13) {
					question = null;
					return null;
				}
			}
			else if (gameManager != null) {
				int num = 0;
				
				if (question.specificItem == (int)BWPItemSpecification.BWPItemSpecificationItem && _food != null) {
					
					num = gameManager.numberOfFood(_food.foodType);
					
					if ( num == 0 && levelNumber < 13 ) {
						FoodDataObject differenetFood = gameManager.getAnyAvailableFood();
						
						if (differenetFood != null ) {
							num = gameManager.numberOfFood(differenetFood.foodType);
							_food = differenetFood;
						}
						else {
							question = null;
							return null;
						}
						
					}
					
				} else {
					// Mixed questions on the game manager count every food on every plate.
					foreach (PlateLayerScript platedata in gameManager.plates) {
						num += platedata.foods.Count;
					}
				}
				
				question.number = num;
				
				if (question.number == 0 && levelNumber < 13) {
					question = null;
					return null;
				}
			}
			
			
			if (question.specificItem == (int)BWPItemSpecification.BWPItemSpecificationItem && _food != null)
				question.questionFoodType = _food.foodType;
			else 
				question.questionFoodType = -1;
			
			// Counts above 9 are rejected.
			if (question.number > 9) {
				question = null;
				return null;
			}
		}
		else if (question.type == (int)BWQuestionType.BWQuestionTypeAdd) {
		
			question.questionFoodType = -1;
			if (plate != null) {
		
				if (question.specificItem == (int)BWPItemSpecification.BWPItemSpecificationItem && _food != null) {
			
					// The subtraction and division are integer, so 5 free units with a unit size
					// of 2 give 5/2 = 2.
					int availableSpace = (int)Mathf.Ceil((float)((PicnicConstants.kPlateLimit - plate.getFoodQuantity())/_food.foodUnitSize));
		
					// PicnicEventHandler caps how many of this food may be asked for; a 0 from
					// either value means nothing fits.
					int maxAvailableQuantity = PicnicEventHandler.sharedHandlre().checkForFoodValidation(_food.foodType,availableSpace,_container);
					
					if (availableSpace == 0 || maxAvailableQuantity == 0) {
						return null;
					}
		
					bool toFull = false;
					bool useOldContainerFood = false;
					if (_dictionary.ContainsKey("isToFull")) {
						toFull = (bool) _dictionary["isToFull"];
					}
					if (_dictionary.ContainsKey("useOldContainerFood")) {
						useOldContainerFood = (bool) _dictionary["useOldContainerFood"];
					}
			
					// With both flags, the question asks for exactly the total left from the last
					// tray.
					if (toFull && useOldContainerFood) {
						int totalFoodQuantity = PicnicEventHandler.sharedHandlre().getTotalFoodFromLastTray();
						question.number = totalFoodQuantity;
					}
					else if (_dictionary.ContainsKey("foodPortion")) {
						// Asks for a fraction of the last tray's total: a total of 9 with
						// foodPortion "3" gives 3. Totals below 3 are rejected, and so is a
						// portion larger than the free space; a divisor of 0 or less leaves number
						// at 0, which is rejected below.
						int totalFoodQuantity = PicnicEventHandler.sharedHandlre().getTotalFoodFromLastTray();
						if (totalFoodQuantity <= 0 || totalFoodQuantity / 3 <= 0) {
							question = null;
							return null;
						}
						int divisionNumber = int.Parse((string)_dictionary["foodPortion"]);
						if (divisionNumber > 0) {
							question.number = totalFoodQuantity / divisionNumber;
							if (question.number > availableSpace) {
								question = null;
								return null;
							}
						}
					}
					else {
						
						// Picks from 1 up to the smaller of free space and allowed quantity,
						// inclusive: space 4 and allowed 3 give Random.Range(1, 4), so 1 to 3. A
						// positive level maxQuantity lowers it further.
						if (availableSpace < maxAvailableQuantity) {
							maxAvailableQuantity = availableSpace;
						}
						 
						int randomQuantity = Random.Range(1, maxAvailableQuantity + 1);
						
						question.number = randomQuantity;
						
						
						if (PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity > 0 && 
							PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity < question.number) {
							question.number = PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity;
						}
						
					}
					
					// Rejects a number above the allowed quantity, which only the tray-based
					// branches can produce.
					if (maxAvailableQuantity < question.number) {
						question = null;
						return null;
					}
					
					// Keeps total units at 6 or less: unit size 4 and number 2 give 8, reduced to
					// 6/4 = 1.
					if (question.number * _food.foodUnitSize > 6) {
						question.number = 6 / _food.foodUnitSize;
					}
					
					question.questionFoodType = _food.foodType;
				}
				else {
			
					// Mixed foods measure free space in raw units.
					int availableSpace = PicnicConstants.kPlateLimit - plate.getFoodQuantity();
					int limit = 0;
					if (availableSpace == 0) {
						question  = null;
						return null;
					}
			
					// rando is always 0, so sizes 6, 3, 2, 1 are tried in that order until one
					// fits at least once; limit is how many of that size fit. Example: 5 free
					// units give 0 for 6, then 1 for 3, so limit 1 and largeNumber 3.
					List<int> bigQuantities = new List<int>() { 6, 3, 2, 1};
					
					int largeNumber = 0;
					
					do {
						int rando = 0;
						int bigNumber = bigQuantities[rando];
						limit = (int)Mathf.Floor((float)availableSpace / (float)bigNumber);
						bigQuantities.RemoveAt(rando);
						
						largeNumber = bigNumber;
					}while(limit == 0 && bigQuantities.Count > 0);
				
					if (limit == 0) {
						return null;
					}
			
					// Keeps limit times size within 6: size 1 with 8 free gives 8, reduced to 6.
					if (largeNumber > 0 && limit * largeNumber > 6) {
						limit = 6 / largeNumber;
					}
					
					question.number = limit;
					
					if (PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity > 0 && 
						PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity < question.number) {
						question.number = PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity;
					}
					question.questionFoodType = -1;
					
					question.foodArray = null;
					
				}
			} else { 
				// Add questions need a plate.
				return null;
			}
			
			// A non-positive number can't be added, so the question is dropped.
			if( question.number <= 0)
			{
				return null;
			}
			
		}
		else if (question.type == (int)BWQuestionType.BWQuestionTypeSubtract) {
			// For subtraction, limit is how many items may be taken away.
			int limit = 0;
			question.questionFoodType = -1;
			// A plate qualifies only when plate.numberOfFood(0) is positive; otherwise a tray is
			// used, and with neither the question is dropped.
			if (plate != null && plate.numberOfFood(0) > 0) {
				if (question.specificItem == (int)BWPItemSpecification.BWPItemSpecificationItem) {
					if (_food == null) {
						// With no food given, any available plate food is used and recorded as
						// questionFoodType.
						FoodDataObject differentFood = plate.getAnyAvailableFood();
						_food = differentFood;
					}
					limit = plate.numberOfFood(_food.foodType);
					question.questionFoodType = _food.foodType;
				} else {
					limit = plate.numberOfFoodAvailableForType(0);
				}
			} else if (tray != null) {
				limit = tray.numberOfFood();
			} else {
				return null;
			}
	
			if (limit == 0) {
				return null;
			}	
			
			int randomQuantity = 0;
			// Random.Range excludes its upper bound, so this picks 1 to limit inclusive.
			randomQuantity = Random.Range(1, limit + 1);
			
			bool subtractAll = false;
			if (_dictionary.ContainsKey("subtractAll")) {
				subtractAll = (bool) _dictionary["subtractAll"];
			}
			// subtractAll takes everything, but is rejected above 6 units of a specific food or
			// when the plate holds more than 6 units.
			if (subtractAll) {
				randomQuantity = limit;
				if (question.questionFoodType > 0 && randomQuantity * _food.foodUnitSize > 6) {
					return null;
				}
				if (plate != null && plate.getFoodQuantity() > 6) {
					return null;
				}
			}
			
			question.number = randomQuantity;
			
			// When questionFoodType is positive, total units are capped at 6, as for add.
			if (question.questionFoodType > 0 && question.number * _food.foodUnitSize > 6) {
				question.number = 6 / _food.foodUnitSize;
			}
	
			if (PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity > 0 && 
				PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity < question.number) {
				question.number = PicnicEventHandler.sharedHandlre().dataManager.level.maxQuantity;
			}
		}
		
		// The raw type is read again because question.type was changed above. A value question's
		// number becomes the target total after the operation: a plate holding 4 with subtract 3
		// targets 1, and with add 2 targets 6.
		if (questionTypeFromString((string)_dictionary["type"]) == (int)BWQuestionType.BWQuestionTypeValue) {
			if (plate != null) {
				int num = 0;
				if (question.questionFoodType > 0) {
					num = plate.numberOfFood(question.questionFoodType);
				} else {
					num = plate.numberOfFoodAvailableForType(0);
				}
				if (question.type == (int)BWQuestionType.BWQuestionTypeSubtract) {
					question.number = num - question.number; 
				} else if (question.type == (int)BWQuestionType.BWQuestionTypeAdd) {
					question.number += num;
				}
				
				// After capping, a target equal to the current count would need no change, so it
				// is rejected.
				if (question.questionFoodType > 0 && question.number * _food.foodUnitSize > 6) {
					question.number = 6 / _food.foodUnitSize;
					if (num == question.number) {
						return null;
					}
				}
				
				question.type = (int)BWQuestionType.BWQuestionTypeValue;
				
				// A target of zero is rejected.
				if (question.number == 0) {
					return null;
				}
				
			} else {
				return null;
			}
		}
		
		// A missing nextQuestion entry leaves this null.
		question.nextQuestionDictionary = (Hashtable)_dictionary["nextQuestion"];
		
		question.container = _container;
		
		if (question == null) 
			Debug.Log("question in null");
		// The expiry timer starts full.
		question.remainingTime = getExpirtyTimeInterval();
		return question;
	
	}


}
