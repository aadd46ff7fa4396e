/*
 * Builds the speech bubble that shows a plate's order, and later plays its removal.
 * createBubbleRefferent instantiates the bubble prefab and adds a background frame that
 * getBubbleName picks from the food type and quantity. It then either lays out that many scaled
 * food copies or writes the number, adding a plus or minus sign when the bubble is part of a sum.
 * removeWithAnimation plays a rotating thank-you sound and pops a tick sprite in and out through
 * chained iTween callbacks that share the tickCrossSprite field. It then shrinks the bubble to
 * zero and finally tells the plate through bubbleRefferentDidStopAnimating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BubbleReferrant : MonoBehaviour
{
		private List<GameObject> foods;
		public PlateLayerScript plate;
		/// <summary>
		/// Tick sprite created in removeWithAnimation and destroyed by the zoom-out callback; it is
		/// null outside that window.
		/// </summary>
		private GameObject tickCrossSprite;
	
	    // Use this for initialization
	    void Start ()
	    {
				foods = new List<GameObject>();
		}
	
		// Update is called once per frame
		void Update()
		{
		}
	
		/// <summary>
		/// A foodType of zero or less gives a number bubble showing Quantity as text; a positive
		/// type draws Quantity copies of that food instead.
		/// </summary>
		public static GameObject createBubbleRefferent(int foodType, int Quantity, bool isValueQuestion, bool isAdditionQuestion)
		{
				GameObject parent = null;
				GameObject bubbleRefferent = UnityEngine.Object.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "BubbleReferrent")) as GameObject;

				string bubbleName = getBubbleName(foodType, Quantity);
				GameObject background = parent.CreateSpriteWithFrameName("BubbleRefferant", bubbleName, PicnicConstants.texturePath + "SpriteSheet2", true, false);
				background.transform.parent = bubbleRefferent.transform;
				background.transform.localPosition = new Vector3(0, 0, -1);
				// Shrinks the sprite to 2.5% of its native scale, the same base factor the tick
				// sprite uses.
				background.transform.localScale = background.transform.localScale * 0.025f;
				background.SetShader("Unlit/Transparent");

				if (isValueQuestion == false)
				{
					//for addition subtraction question
					GameObject textGameobject =
						UnityEngine.Object.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "Text"))
							as GameObject;
					TextMesh textMesh = textGameobject.GetComponent<TextMesh>();
					textMesh.text = "+";
					// Value questions never reach here; the sign is plus for addition and minus
					// otherwise.
					if (!isAdditionQuestion)
					{
						textMesh.text = "-";
					}
					if (foodType > 0)
					{
						// In a food bubble the sign sits 0.75 units in from the background's left
						// edge; number bubbles use a fixed x of -0.75.
						textGameobject.transform.localPosition = new Vector3(0.75f - background.renderer.bounds.size.x / 2, 0.5f, -2);
					}
					else
					{
						textGameobject.transform.localPosition = new Vector3(-0.75f, 0.5f, -2);
					}
					textGameobject.transform.parent = bubbleRefferent.transform;
				}

				if (foodType > 0)
				{
						float distY = 0.125f;
						int ry = 0;
						if (Quantity > 1)
						{
							ry = 1;
						}
						// Unit sizes 1 and 3 use two rows, so the column count is half the
						// quantity rounded up: 3 items give rx 2 and remainX 1 gap. ry is 1 only
						// when there is more than one item, which enables the row offset below.
						int rx = (Quantity + 1) / 2;
						int remainX = rx - 1;
						for (int i = 0; i < Quantity; i++)
						{

								GameObject foodGameObject = FoodLayer.foodWithType(foodType);
								// Removing the collider and rigidbody keeps these display copies
								// out of the physics simulation.
								UnityEngine.Object.Destroy(foodGameObject.GetComponent<BoxCollider2D>());
								UnityEngine.Object.Destroy(foodGameObject.GetComponent<Rigidbody2D>());
								FoodLayer foodLayer = foodGameObject.GetComponentInChildren<FoodLayer>();
								// The child named after the food carries the renderer whose bounds
								// size each slot.
								Transform foodChild = foodGameObject.transform.Find(foodLayer.foodData.foodName);
								foodGameObject.transform.parent = bubbleRefferent.transform;	
					
								foodGameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
								float ddx = 0;
								if(foodLayer.foodData.foodUnitSize == 3 || foodLayer.foodData.foodType == 3 || foodLayer.foodData.foodType == 17)
								{
									foodGameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);	
									// distY is declared outside the loop, so this negative spacing
									// also holds for every later item; for unit size 3 the ddx set
									// here is replaced below.
									ddx = distY = -0.125f;
								}
								Vector3 childSize = foodChild.gameObject.renderer.bounds.size;
								Vector3 bgSize = background.renderer.bounds.size;
								float y = 0;
								float px = 0;
								int count = i;
								if(foodLayer.foodData.foodUnitSize == 1 || foodLayer.foodData.foodUnitSize == 3)
								{

									// Even i goes on the top row at +childSize.y/2, and odd i one
									// row lower by childSize.y + 0.0625; count = i/2 makes each
									// pair share a column. With 3 items: i0 is top in column 0, i1
									// is bottom in column 0, and i2 is top in column 1.
									px = ry * childSize.y/2 - ((i % 2) * (childSize.y + 0.0625f));
									ddx = 0.5f * rx;
									count = i/ 2;
								}
								else
								{
									// Other unit sizes use a single row with one column per item,
									// so rx and remainX are recomputed from Quantity.
									rx = Quantity;
									remainX = rx - 1;
									ddx = 0.5f * rx;
									if(foodLayer.foodData.foodType == 3 || foodLayer.foodData.foodType == 17)
									{
										if(Quantity > 1)
											ddx = 0.25f * rx;
									}
								}
								// xStart centres the row against half the background width after
								// subtracting the item widths and gaps; xr then steps right by
								// childSize.x + distY per column and shifts left by ddx.
								float xStart = (bgSize.x / 2 - childSize.x * rx - distY * remainX) / 2;
								float xr = xStart + count * (childSize.x + distY) - ddx;
								foodGameObject.transform.localPosition = new Vector3(xr, px, -1);
						}
				}

				else//number bubble
				{
						GameObject textGameobject =
								UnityEngine.Object.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "Text"))
								as GameObject;
						TextMesh textMesh = textGameobject.GetComponent<TextMesh>();
						textMesh.text = string.Empty + Quantity;
						textMesh.fontSize = 36;
						float x = 0;
						if (isValueQuestion)
						{
								// Value questions move the number 0.3 units left.
								x = x - 0.3f;
						}

						textGameobject.transform.localPosition = new Vector3(x, 0.75f, -2);
						textGameobject.transform.parent = bubbleRefferent.transform;
				}

				return bubbleRefferent;
		}
	
		/// <summary>
		/// Picks the frame size from how many items must fit. Unit size 1 gives 1 for up to 2
		/// items, 1.5 for 3 or 4, and 2.2 for 5 or more. Unit size 2 gives 2.2 for 3, 1.5 for 2 or
		/// for types 3 and 17, and 1 otherwise. Any other unit size gives 1.5, and a type of 0 or
		/// below stays at 1.
		/// </summary>
		public static String getBubbleName(int type, int quantity)
		{
				float scale = 1;
				if (type <= 0)
				{
					scale = 1;
				} else
				{
						FoodDataObject fdo = FoodDataObject.foodDataWithType(type);
						if (fdo.foodUnitSize == 1)
						{
								if (quantity > 2)
								{
									scale = 1.5f;
								}
		
								if (quantity >= 5)
								{
									scale = 2.2f;
								}
						} else if (fdo.foodUnitSize == 2)
						{
								if (quantity == 3)
								{
									scale = 2.2f;
								} else if (quantity == 2 || fdo.foodType == 17 || fdo.foodType == 3)
								{
									scale = 1.5f;
								}
						}
						else
						{
							scale = 1.5f;	
						}
				}
				string color = "orange-bubble-";
				if (BWPicnicDataManager.getBubbleColorId() == 1)
				{
					color = "purple-bubble-";	
				}
				// Scale 1 is spelled out as 1.0 because concatenating the float 1 would give just
				// 1.
				if (scale == 1)
				{
					return color + "1.0.png";
				}
				return color + scale + ".png";
		}
	
		/// <summary>
		/// The sound suffix cycles a, b, c per plate through the ThankYouNumber PlayerPrefs key: a
		/// stored 0 plays a and saves 1, 1 plays b and saves 2, and 2 plays c and saves 0.
		/// plateNumber adds 5 to the index, so plate 1 plays liking6a first.
		/// </summary>
		public void removeWithAnimation(bool correct)
		{
				//animate tick or cross first
				int thankYouNumber = PlayerPrefs.GetInt("ThankYouNumber" + plate.plateIndexNumber);
				thankYouNumber++;
				int plateNumber = 5 + plate.plateIndexNumber;


				String soundEffectType = "liking" + plateNumber;
				if (thankYouNumber == 1)
				{
						String soundName = soundEffectType + "a";
						PicnicSoundManager.getSoundManager().playSoundEffect(soundName);
				} else if (thankYouNumber == 2)
				{
						String soundName = soundEffectType + "b";
						PicnicSoundManager.getSoundManager().playSoundEffect(soundName);
				} else
				{
						String soundName = soundEffectType + "c";
						PicnicSoundManager.getSoundManager().playSoundEffect(soundName);
				}

				if (thankYouNumber == 3)
				{
						//reset the thankyou number
						thankYouNumber = 0;
				}
		
				PlayerPrefs.SetInt("ThankYouNumber" + plate.plateIndexNumber, thankYouNumber);
		
				string tickCrossSpriteName = "CP_tick.png";
 				GameObject parent = null;
				tickCrossSprite = parent.CreateSpriteWithFrameName("TickCross", tickCrossSpriteName, PicnicConstants.texturePath + "SpriteSheet3", true, false);
				tickCrossSprite.transform.localScale = tickCrossSprite.transform.localScale * 0.025f;
				tickCrossSprite.transform.parent = this.gameObject.transform;
				tickCrossSprite.transform.localPosition = new Vector3(0, 0, -3);
				// After the 0.3 s zoom to 1.5 times the base scale, iTween calls
				// symbolFinishedZooming by name on this object, which drives the rest of the
				// chain.
				iTween.
        ScaleTo( 
                tickCrossSprite, 
                iTween.Hash( 
                        "scale", new Vector3(1.0f, 1.0f, 1.0f) * 0.025f * 1.5f, 
                        "oncomplete", "symbolFinishedZooming", 
                        "time", 0.3f,
                        "oncompletetarget", this.gameObject) 
                ); 
		}
	
		/// <summary>
		/// Last step of the chain, run by iTween once the bubble has shrunk to zero.
		/// </summary>
		void removeBubbleRefferent()
		{
				plate.bubbleRefferentDidStopAnimating();
		}
	
		void symbolFinishedZooming()
		{
				UnityEngine.Debug.Log("symbolFinishedZooming");
				// Returns the tick to its 0.025 base scale before the next callback removes it.
				iTween.
        ScaleTo( 
                tickCrossSprite, 
                iTween.Hash( 
                        "scale", new Vector3(1.0f, 1.0f, 1.0f) * 0.025f * 1.0f, 
                        "time", 0.3f,
                        "oncomplete", "symbolFinishedZoomingOut", 
                        "oncompletetarget", this.gameObject) 
                ); 
		}
	
		void symbolFinishedZoomingOut()
		{
				UnityEngine.Debug.Log("symbolFinishedZoomingOut");
				// The tick is destroyed before the bubble starts shrinking, and the field is
				// cleared so nothing refers to the destroyed object.
				UnityEngine.Object.Destroy(tickCrossSprite);
				tickCrossSprite = null;
				iTween.
        ScaleTo( 
                gameObject, 
                iTween.Hash( 
                        "scale", new Vector3(1.0f, 1.0f, 1.0f) * 0.00f, 
                        "oncomplete", "removeBubbleRefferent", 
                        "time", 0.5f,
                        "oncompletetarget", this.gameObject) 
                ); 
		}
	
}
