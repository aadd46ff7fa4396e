/*
 * Builds a draggable, edible food item from a FoodDataObject and handles its touch, plate, tray
 * and sauce behaviour. The static factories instantiate a prefab, attach a child sprite named
 * after the food and set the bite count to twice the food's unit size. Touch events arrive as
 * Hashtables in touchBegan, touchMoved, touchEnded and objectTapped. The trigger callbacks record
 * a candidate plate in newPlate or set shouldMoveBackToOrigionalPosition, and touchEnded reads
 * both to move the food onto the new plate, fit it inside its current plate, or tween it back.
 * Dipping into a sauce tray adds splatter sprites that are parented to the food sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FoodLayer : MonoBehaviour {
  /// <summary>
  /// Multiplies the scale of the food sprite and of each splatter, and scales the throb amount in
  /// runThrobbingAnimation.
  /// </summary>
  private const float scalingFactor = 0.025f;

  /// <summary>
  /// plate is the plate that currently holds the food, and only food with a non-null plate can be
  /// bitten. tray is set while the food sits in a tray, and removeFoodFromContainer checks tray
  /// before plate.
  /// </summary>
  public GameObject plate;
  public GameObject tray;
  public GameObject newPlate;
  public GameObject animationDelegate;
  public GameObject mainLayer;
  public List<GameObject> sauceSplatters;

  /// <summary>
  /// Starts at 2 * foodUnitSize. While it still equals that value the food counts as uneaten, so
  /// touchMoved lets it follow the finger and hasBeenTakenBites returns false.
  /// </summary>
  public int numberOfBitesLeft;
  public int previousContainerIndex;
  public FoodDataObject foodData;
  public GameObject foodSprite;

  /// <summary>
  /// Loaded on first use and then shared by every FoodLayer instance.
  /// </summary>
  private static Texture2D spriteSheetTexture;
  public static Texture2D getSpriteSheetTexture() {
    if (spriteSheetTexture == null) {
      spriteSheetTexture = LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.texturePath + "SpriteSheet1") as Texture2D;
    }

    return spriteSheetTexture;
  }

  private Vector2 boxColliderSize;
	/// <summary>
	/// -1 means no finger owns this food. Otherwise it holds the finger index claimed through the
	/// main layer.
	/// </summary>
	private int touchIndex = -1; 
	private bool hasBeenDragged;
	public bool appearWithAnimation;
  
  private Vector3 touchPosition;
  private Vector3 differenceBWAnchor;
  private Vector3 origionalPosition;
  private Camera cam;

	private int sauceType;
	private int actualSauceType;
	private bool isApplyingSauce;
	private bool isDipped;
	private bool shouldMoveBackToOrigionalPosition;

  public static GameObject foodWithType(int foodWithType = 0) {
    FoodDataObject data = FoodDataObject.foodDataWithType(foodWithType);
    return createFoodlayerObjectWithData(data);
  }

  public static GameObject foodWithsize(int foodSize) {
    FoodDataObject data = FoodDataObject.foodDataWithSize(foodSize);
    return createFoodlayerObjectWithData(data);
  }

  /// <summary>
  /// The food's data and sprite are stored on the prefab's FoodLayer component. The sprite is
  /// parented at z -1 so it draws in front of its parent, then scaled down.
  /// </summary>
  public static GameObject createFoodlayerObjectWithData(FoodDataObject data) {
    GameObject returnValue = null;

    GameObject foodGameObject = GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "foodLAyer")) as GameObject;
    
    string spriteFrameName = data.foodName + "-1.png";
    GameObject foodSprite = returnValue.CreateSpriteWithFrameName(data.foodName, spriteFrameName, PicnicConstants.texturePath + "SpriteSheet1", true, false);
    
    FoodLayer foodLayerComponent = foodGameObject.GetComponent<FoodLayer>();

    foodLayerComponent.foodData = data;
    foodLayerComponent.foodSprite = foodSprite;

    foodSprite.transform.parent = foodGameObject.transform;
    foodSprite.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
    foodSprite.transform.localScale *= scalingFactor;

    foodSprite.SetShader("Unlit/Transparent");

    // For example, a unit size of 2 gives 4 bites.
    foodLayerComponent.numberOfBitesLeft = foodLayerComponent.foodData.foodUnitSize * 2;

    return foodGameObject;
  }

  void Start() {
    cam = Camera.main;
    BoxCollider2D r = gameObject.GetComponent<BoxCollider2D>();
    boxColliderSize = r.size;
  }

  /// <summary>
  /// Releases the finger claim if the food is destroyed mid-touch, for example when it is eaten
  /// while held, so the main layer drops its reference.
  /// </summary>
  void OnDestroy() {
    if (touchIndex > -1) {
      PicnicEventHandler.sharedHandlre().mainLayer.touchesReleased(touchIndex, gameObject);
    }
  }

  // Update is called once per frame
  void Update () {}

  void objectTapped(Hashtable table) {
    //remove Food from Plate -- we cannot change the food in tray
    if (plate != null) {
			// The first bite strips any sauce splatters.
			if (!hasBeenTakenBites()) {
				removeSauce();
			}

      numberOfBitesLeft--;

      PlateLayerScript plateLayerScript = plate.GetComponent<PlateLayerScript>();
      plateLayerScript.foodbiteTaken(foodData);

        // The bite counter is kept in PlayerPrefs so the munch sound rotates across foods. A
        // stored 2 becomes 3, is bumped to 4 and plays munching4. A stored 5 becomes 6, plays
        // munching6 and is saved as 0. So the sounds cycle through 1, 2, 4, 5 and 6.
        int biteNumber = PlayerPrefs.GetInt("biteNumber");

        biteNumber++;
        if (biteNumber == 3)
        {
            biteNumber++;
        }
        string sound = "munching" + biteNumber;

        PicnicSoundManager.getSoundManager().playSoundEffect(sound);

      if (biteNumber == 6)
      {
          biteNumber = 0;
      }
      PlayerPrefs.SetInt("biteNumber", biteNumber);

      if (numberOfBitesLeft <= 0) {
        removeFoodFromContainer(true);
        Destroy(gameObject);
      } else {
        // Frame index = 2 * unit - (left - 1). With unit 2 and 3 bites left this gives 4 - 2 = 2,
        // so "-2.png" is used. With 1 bite left it gives 4 - 0 = 4. Frame 1 is the whole food set
        // at creation.
        string spriteName = string.Format("{0}-{1}.png", foodData.foodName, (2 * foodData.foodUnitSize) - (numberOfBitesLeft - 1));
        CCSpriteFrameCache.sharedSpriteFrameCache.setTextureForSpriteWithSpriteFrameName(foodSprite, spriteName, getSpriteSheetTexture());
        foodSprite.SetShader("Unlit/Transparent");
      }
    }
  }
  
  /// <summary>
  /// Only claims the touch if no finger already owns it. The food is pulled 25 units toward the
  /// camera so it draws above other items, and origionalPosition is saved after that shift.
  /// </summary>
  void touchBegan(Hashtable table) {
    //backup
    if (touchIndex == -1) {
      gameObject.transform.Translate(new Vector3(0, 0, -25));
      origionalPosition = gameObject.transform.position;

      // Expects the keys fingerIndex, Position and delta in the table.
      int fingerIndex = (int) table[@"fingerIndex"];
      Vector2 position = (Vector2) table[@"Position"];
      Vector2 delta = (Vector2) table[@"delta"];


      touchIndex = fingerIndex;
      hasBeenDragged = false;
      touchPosition = gameObject.transform.position;
      shouldMoveBackToOrigionalPosition = false ;

      // The claim made here is released in touchEnded or OnDestroy.
      PicnicEventHandler.sharedHandlre().mainLayer.toucheClaimed(touchIndex, gameObject);
        
        PicnicSoundManager.getSoundManager().playSoundEffect("RWM_pick_food");
    }
  }

  void touchMoved(Hashtable table) {
    int fingerIndex = (int) table[@"fingerIndex"];
		
    if (fingerIndex == touchIndex) {
      Vector2 position = (Vector2) table[@"Position"];
      Vector2 delta = (Vector2) table[@"delta"];

      //code for moving up a single sprite according to our finger
      Vector3 actualPosition = new Vector3(position.x, position.y, gameObject.transform.position.z);
      // Converts the screen point to world space at the food's own depth, keeps the current z,
      // then clamps x and y to a fixed rectangle.
      Vector3 worldPosition = cam.ScreenToWorldPoint(actualPosition);
      worldPosition = new Vector3(worldPosition.x, worldPosition.y, gameObject.transform.position.z);
      
      if (worldPosition.x > 14.25f) {
        worldPosition.x = 14.25f;
      }

      if (worldPosition.x < -14.3f) {
        worldPosition.x = -14.3f;
      }

      if (worldPosition.y > 8.85f) {
        worldPosition.y = 8.85f;
      }

      if (worldPosition.y < -8.85f) {
        worldPosition.y = -8.85f;
      }

      
      Vector3 realDifference = worldPosition - touchPosition;
      // hasBeenDragged becomes true once the finger has moved farther than dragMargin from the
      // start position, and it stays true for the rest of the touch.
      if (realDifference.magnitude > PicnicGameManager.dragMargin && hasBeenDragged == false) {
        hasBeenDragged = true;
      }
      
      // Food that has been bitten stays where it is.
      if (numberOfBitesLeft == (2 * foodData.foodUnitSize)) {
        gameObject.transform.position = worldPosition;
      }

    }
  }
  
  void touchEnded(Hashtable table) {
    int fingerIndex = (int) table[@"fingerIndex"];
    
    if (fingerIndex == touchIndex) {
      // Undoes the -25 z shift made in touchBegan.
      gameObject.transform.Translate(new Vector3(0, 0, 25));

      PicnicEventHandler.sharedHandlre().mainLayer.touchesReleased(touchIndex, gameObject);
      touchIndex = -1;
      
      //moved to new plateLayer
      if (newPlate != null) {
        gameObject.transform.Translate(new Vector3(0, 0, 25));
				
				isApplyingSauce = false;
        StopAllCoroutines();
        removeFoodFromContainer();
        plate = newPlate;
        gameObject.transform.parent = newPlate.transform;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        newPlate = null;

        plate.SendMessage("foodAdded", gameObject);
				shouldMoveBackToOrigionalPosition = false;
				
				PicnicSoundManager.getSoundManager().playSoundEffect("RWM_food_plate03");
      } else if(plate == null) {
        gameObject.transform.Translate(new Vector3(0, 0, -25));
        iTween.MoveTo(gameObject, iTween.Hash("position", origionalPosition, "time", 0.5f, "islocal", false));
      }

      if (plate == null) {
        return;
      }
      
      
      
      Vector3 position1 = gameObject.transform.position;
      BoxCollider2D plateSize = plate.GetComponent<BoxCollider2D>();
      
      
      // isBelow is measured in local space relative to the plate before any repositioning.
      float foodHeight = gameObject.transform.localPosition.y;
      bool isBelow = foodHeight < 0;
      
      //check whether the box is above the plate
      if (gameObject.transform.position.y - boxColliderSize.y / 2.0f < plate.transform.position.y - plateSize.size.y / 2.0f) {
        foodHeight = (boxColliderSize.y / 2.0f + plate.transform.position.y - plateSize.size.y / 2.0f + 0.3f);
        position1 = new Vector3(gameObject.transform.position.x, foodHeight, gameObject.transform.position.z);
      } else if (gameObject.transform.position.y + 0 * boxColliderSize.y / 4.0f > plate.transform.position.y + plateSize.size.y / 2.0f) {
        foodHeight = plate.transform.position.y + plateSize.size.y / 2.0f  - 0 * boxColliderSize.y / 4.0f;
        position1 = new Vector3(gameObject.transform.position.x, foodHeight, gameObject.transform.position.z);
      }
      
      // foodHeight1 is the absolute height capped at 1 and used as an extra x inset. For example,
      // -2.4 becomes 2.4 and then 1.
      float foodHeight1 = foodHeight;
      
      if (foodHeight1 < 0) {
        foodHeight1 *= -1;
      }

      if (foodHeight1 < -1) {
        foodHeight1 = -1;
      }

      if (foodHeight1 > 1) {
        foodHeight1 = 1;
      }
      
      // If the left edge is outside the plate, the food is shifted so its left edge sits
      // foodHeight1 + 0.5 inside the plate. The right edge is handled the same way.
      if (gameObject.transform.position.x - boxColliderSize.x / 2.0f < plate.transform.position.x - plateSize.size.x / 2.0f) {
        Debug.Log("Fixing X");
        float newX = boxColliderSize.x / 2.0f + plate.transform.position.x - plateSize.size.x / 2.0f + foodHeight1 + 0.5f;
        position1 = new Vector3(newX, position1.y, gameObject.transform.position.z);
      } else if (gameObject.transform.position.x + boxColliderSize.x / 2.0f > plate.transform.position.x + plateSize.size.x / 2.0f) {
        Debug.Log("Fixing X");
        float newX = plate.transform.position.x + plateSize.size.x / 2.0f - boxColliderSize.x / 2.0f - foodHeight1 - 0.5f;
        position1 = new Vector3(newX, position1.y, gameObject.transform.position.z);
      } else if (isBelow) {
        Debug.Log("Not Fixing");
        if (position1.x < plate.transform.position.x) {
          position1 = new Vector3(position1.x + foodHeight1 * 1.6f, position1.y, gameObject.transform.position.z);
        }
        if(position1.x > plate.transform.position.x) {
          position1 = new Vector3(position1.x - foodHeight1 * 1.6f, position1.y, gameObject.transform.position.z);
        }

      }
      
      // The flag is set when the food left its plate's collider. The return tween's callback
      // undoes the -25 z shift. Otherwise the food snaps to the fitted position, raised by 0.2.
      if (shouldMoveBackToOrigionalPosition) {
        gameObject.transform.Translate(new Vector3(0, 0, -25));

        iTween.MoveTo(gameObject, iTween.Hash("position", origionalPosition, "time", 0.5f, "islocal", false, "oncompletetarget", gameObject, "oncomplete", "DidFinishedMovingToOrigionalPosition"));
      } else {
        gameObject.transform.position = position1;
        gameObject.transform.Translate(new Vector3(0, 0.2f, 0));
      }
      

      
      if (plate != null) {
        PlateLayerScript plateLayerScript = plate.GetComponent<PlateLayerScript>();
        // Plate foods are reordered after every drop.
        PlateLayerScript.reorderFoods(plateLayerScript.foods);
      }
    }
  }

  void DidFinishedMovingToOrigionalPosition() {
    gameObject.transform.Translate(new Vector3(0, 0, 25));
  }

  /// <summary>
  /// When tray is null, plate must be set. isEaten picks foodEaten over foodRemoved, and tray is
  /// cleared so later calls go to the plate.
  /// </summary>
  void removeFoodFromContainer(bool isEaten = false) {
    if (tray != null) {
      TrayLayerScript trayLayerScript = tray.GetComponent<TrayLayerScript>();
      trayLayerScript.foodRemoved(gameObject);
      tray = null;
    } else {
      PlateLayerScript plateLayerScript = plate.GetComponent<PlateLayerScript>();
      if (isEaten) {
        plateLayerScript.foodEaten(gameObject);
      } else {
        plateLayerScript.foodRemoved(gameObject);
      }
    }
  }

  public bool hasBeenTakenBites() {
    return !(numberOfBitesLeft == (2 * foodData.foodUnitSize));
  }


  /// <summary>
  /// Fades the sprite over 0.2 s, then foodDidFadeOut asks the tray to delete the item. A food on a
  /// plate is only faded.
  /// </summary>
  public void flushFoodObject() {
    //fade out the food lets flush it instead!

    iTween.FadeTo(foodSprite, iTween.Hash("time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "foodDidFadeOut"));
  }

  public void foodDidFadeOut() {
    if (tray != null) {
      tray.SendMessage("deleteFoodItem", gameObject);
    }
  }

	//Sauce
	void addSauce() {
	  // The splatter is scaled by scalingFactor * sauceScale and placed at sauceLocation. It is
	  // then shifted left by a quarter of the sprite width plus 5/80 per earlier splatter, and
	  // down a quarter of the height. Finally it is reparented to the food sprite at the same
	  // world position, so it follows the punch animation. isApplyingSauce blocks further dips
	  // until finishApplyingSauce runs.
	  PicnicSoundManager.getSoundManager().playSoundEffect("RWM_sauce_dip");
		GameObject returnValue = null;
		
		string spriteSheetname = getSauceSpotNameForType(sauceType);
		Debug.Log("splatter with name" + spriteSheetname);
		
		GameObject sauceSplatter = returnValue.CreateSpriteWithFrameName(spriteSheetname, spriteSheetname, PicnicConstants.texturePath + "SpriteSheet1", true, false);	
		sauceSplatters.Add(sauceSplatter);
		
		isApplyingSauce = true;
		
		sauceSplatter.transform.localScale *= scalingFactor * foodData.sauceScale;
		sauceSplatter.transform.parent = transform;
		sauceSplatter.transform.localPosition = foodData.sauceLocation;
		
		
		
		//this move the sauce to top left corner
		sauceSplatter.transform.Translate(
			new Vector3 (-foodSprite.renderer.bounds.size.x / 4.0f - (sauceSplatters.Count - 1) * 5.0f / 80.0f, 
									 -foodSprite.renderer.bounds.size.y / 4.0f, -1.0f));
		
		Vector3 position = sauceSplatter.transform.position;
		
		sauceSplatter.transform.parent = foodSprite.transform;
		sauceSplatter.transform.position = position;
		sauceSplatter.transform.Translate(new Vector3(0, 0, -1));
		
		// Punches the food sprite for 1.5 s, and its callback applaySauce starts the final reset.
		iTween.PunchScale(foodSprite, iTween.Hash("time", 1.5f, "amount", foodSprite.transform.localScale * 1.3f, "oncompletetarget", gameObject, "oncomplete", "applaySauce"));
		iTween.PunchScale(sauceSplatter, iTween.Hash("time", 0.2f, "amount", sauceSplatter.transform.localScale * 0.5f));
	}
	
	/// <summary>
	/// Maps a sauce type to a frame name, and half the time appends "2" before ".png". Type 9 gives
	/// only the suffix plus ".png", and unknown types fall back to blintz-jam.
	/// </summary>
	string getSauceSpotNameForType(int type) {
		string index = string.Empty;
		if(Random.Range(0, 2) == 0) {
			index = "2";
		}
		
		string export = "blintz-jam";
		
		switch (type) {
		case 0:
			export = "apple-sauce-latke";
			break;
		case 1:
			export = "salsa-tamale";
			break;
		case 2:
			export = "blintz-jam";
			break;
		case 3:
			export = "sushi-wasabi";
			break;
		case 4:
			export = "spring-roll-peanut-sauce";
			break;
		case 5:
			export = "sour-cream-pierogi";
			break;
		case 6:
			export = "sushi-soy-sauce";
			break;
		case 7:
			export = "samosa-tamarind-chutney";
			break;
		case 9:
			export = string.Empty;
			break;
		default:
			export = "blintz-jam";
			break;
		}
		
		return export + index + ".png";
	}
	
	void applaySauce() {
		if (sauceSplatters.Count > 0) {
			StartCoroutine("finishApplyingSauce");
		}
	}
	
	
	/// <summary>
	/// Waits 0.2 s, restores unit scale if the food is on a plate, then allows dipping again.
	/// </summary>
	IEnumerator finishApplyingSauce()
	{
		yield return new WaitForSeconds(0.2f);
		
		if (plate != null) {
			gameObject.transform.localScale = new Vector3(1, 1, 1);
		}	
		isApplyingSauce = false;
	}
	
	/// <summary>
	/// Destroys every splatter object and empties the list, so the next addSauce starts its offset
	/// from zero.
	/// </summary>
	void removeSauce()
	{
		foreach (GameObject sauceSplatter in sauceSplatters) {
			Destroy(sauceSplatter);
		}
		
		sauceSplatters.Clear();
	}
	

	//Collision
	void OnTriggerExit2D(Collider2D collider) {
		// Leaving a candidate plate cancels the pending transfer, and leaving the current plate
		// marks the food to return on release.
		if (collider.gameObject == newPlate) {
			newPlate = null;
		}
		if (collider.gameObject == plate) {
			shouldMoveBackToOrigionalPosition = true;
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		// Another plate that accepts this food type becomes the transfer target. Re-entering its
		// own plate, or touching a plate that refuses the food, clears the return flag. Sauce
		// trays react only while a finger holds the food.
		if (collider.gameObject.name == "Plate") {
			PlateLayerScript plateLayerScript = collider.gameObject.GetComponent<PlateLayerScript>();
			
			if(collider.gameObject != plate && plateLayerScript.canAdjustFood(foodData.foodType)) {
				newPlate = collider.gameObject;
			} else {
				shouldMoveBackToOrigionalPosition = false;
			}
			
		} else if (touchIndex != -1){
			if (collider.gameObject.name == "MintTarmindSauceTray") {
				BoxCollider2D[] sauces =  collider.gameObject.GetComponents<BoxCollider2D>();
				
				for (int i = 0; i < sauces.Length; i++) {
					BoxCollider2D sauce = sauces[i];
					
					if(i == 0){
						continue;
					}
				}
			} else if (collider.gameObject.name == "SamosaSauceTray(Clone)") {
				if (!isApplyingSauce) {
					BoxCollider2D[] sauces =  collider.gameObject.GetComponents<BoxCollider2D>();
					SauceTrayScript sauceTrayScript = collider.gameObject.GetComponent<SauceTrayScript>();
					
					actualSauceType = sauceTrayScript.sauceType;
					
					for (int i = 0; i < sauces.Length; i++) {
						BoxCollider2D sauce = sauces[i];
						
						// The index of the tray collider that was hit picks the sauce: collider 1
						// gives type 3, any other gives type 7. The dip is skipped when the single
						// existing splatter's name matches the generated name.
						if(sauce == collider) {
							if(i == 1){
								sauceType = 3;
							} else {
								sauceType = 7;
							}
							
							if (sauceSplatters.Count == 1) {
								GameObject sauceSplatter = sauceSplatters[0];
								if (sauceSplatter.name == getSauceSpotNameForType(sauceType)) {
									return;
								}
							}
						}
					}
					
					// actualSauceType was just copied from this tray at the line above, so old
					// splatters are cleared only when two are present. Otherwise the new splatter
					// stacks beside the first.
					if((actualSauceType == sauceTrayScript.sauceType && sauceSplatters.Count == 2) || actualSauceType != sauceTrayScript.sauceType) {
						removeSauce();
					}
					addSauce();
					sauceTrayScript.runZoomInOutAnimation();
				}
				
				
			} else if (collider.gameObject.name == "sauceTray" && !isApplyingSauce){
				// actualSauceType still holds the previous dip's type here. For types 8 and 6,
				// isDipped depends on whether a splatter already exists. The tray's type is read
				// afterwards, and all splatters are replaced by one.
				if (actualSauceType == 8 || actualSauceType == 6) {
					if (sauceSplatters.Count < 1) {
						isDipped = false;
					} else {
						isDipped = true;
					}
				} else {
					isDipped = true;
				}
				
				SauceTrayScript sauceTrayScript = collider.gameObject.GetComponent<SauceTrayScript>();

				sauceType = sauceTrayScript.sauceType;
				actualSauceType = sauceTrayScript.sauceType;
				
				
				removeSauce();
				addSauce();
				
				
				sauceTrayScript.runZoomInOutAnimation();
				
			}

			
		}
	}

  /************ ANIMATION ************/

	IEnumerator runAnimation() {
    // Grows the scale to 1.5 times its start at 4 units per second and shrinks it back, three
    // times. It then restores the exact starting scale and notifies the delegate.
    float requiredScale = gameObject.transform.localScale.x * 1.5f;
    float actualScale = gameObject.transform.localScale.x;
    Vector3 initialScale = gameObject.transform.localScale;
    float speed = 4;
    
    for (int i = 0; i < 3; i++) {
      while (gameObject.transform.localScale.x < requiredScale) {
        gameObject.transform.localScale += new Vector3(1, 1, 1) * Time.deltaTime * speed;
        yield return null;
      }
      
      while (gameObject.transform.localScale.x > actualScale) {
        gameObject.transform.localScale -= new Vector3(1, 1, 1) * Time.deltaTime * speed;
        yield return null;
      }
      yield return null;
    }
    
    gameObject.transform.localScale = initialScale;
    foodFinishedVibrating();
  }
  
  
  public void runThrobbingAnimation() {
		// Punches the sprite by 0.75 * scalingFactor for 1 s and notifies the delegate on
		// completion, as runAnimation does.
		iTween.PunchScale(foodSprite, iTween.Hash("time", 1.0f, "amount", new Vector3(0.75f, 0.75f, 0) * scalingFactor, "oncompletetarget", gameObject, "oncomplete", "foodFinishedVibrating"));
  }
	
  void foodFinishedVibrating() {
    // The delegate receives this component through SendMessage.
    if (animationDelegate != null) {
      animationDelegate.SendMessage("foodLayerDidStopVibration", this);
    }
  }

  /// <summary>
  /// Cancels sauce coroutines and resets scale: 1 on a plate, 0.8 in a tray, and unchanged
  /// otherwise.
  /// </summary>
  public void stopAllActions() {
		isApplyingSauce = false;
    StopAllCoroutines();
    
    if (plate != null) {
      gameObject.transform.localScale = new Vector3(1, 1, 1);
    } else if (tray != null) {
      gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }
  }
}
