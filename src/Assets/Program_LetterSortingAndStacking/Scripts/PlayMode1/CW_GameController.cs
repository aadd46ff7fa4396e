/*
 * Runs a letter-sorting question: three carts roll in, section boxes, stars and platforms are
 * built for the layout CW_DataManager reports, and objects appear in fixed slots or ride a
 * conveyor belt until the player drags each onto the section matching its letter. Awake builds the
 * carts, and the arrival callback cartAnimationDone calls generateQuestion, which fills the
 * parallel name and letter queues and starts spawning. Drop handling raycasts onto section
 * triggers, places or rejects the object and counts results per letter. When all objects are
 * placed, or after five wrong drops in a row, loadNextQuestion reports results and picks the next
 * cart, a restart or the next game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Expects the scene to hold a "Carts" object with children Whole_Cart_1 to Whole_Cart_3, a
/// CB_Control child under Whole_Cart_2 and wheel objects tagged CW_wheel; the four mask fields are
/// public and read but not assigned here. Several methods are reached only by name strings through
/// iTween onComplete, Invoke and StartCoroutine, so renaming them breaks those calls without a
/// compile error.
/// </summary>
public class CW_GameController : MonoBehaviour {
    /// <summary>
    /// -1 means no finger is dragging; OnDragBegin ignores new drags while this holds another
    /// finger's index, and OnDragEnd sets it back to -1 when that finger lifts.
    /// </summary>
    public int dragFingerIndex = -1;
    /// <summary>
    /// Last star instantiated by addPlatformsOnCartWithStar; resetLevelObjects only checks it for
    /// null before destroying every object tagged CW_star.
    /// </summary>
    GameObject star;
    GameObject platform;
    GameObject bulb;
    GameObject ss_ObjectParent;
    GameObject ss_Objects;
    GameObject ss_ObjText;
    GameObject hint_Letter;
    /// <summary>
    /// The picked collider child, not the draggable object itself; the code reaches the object
    /// (tagged CW_Objects, carrying CW_ObjectsController) through transform.parent.
    /// </summary>
    GameObject selObjectDrag;
    GameObject cross;
    /// <summary>
    /// All objects tagged CW_wheel at setup; their wheelRotation animation runs while the carts
    /// move and stops in cartAnimationDone.
    /// </summary>
    GameObject[] wheel;
    GameObject carts;
    GameObject wholeCart_1;
    GameObject wholeCart_2;
    GameObject wholeCart_3;
    /// <summary>
    /// Conveyor controller on the second cart; its ConveyerSliderAnim is stopped, moved to the
    /// origin and replayed each time belt spawning restarts.
    /// </summary>
    GameObject cbCtrl;
    public GameObject upperMaskCB;
    public GameObject lowerMaskCB;
    public GameObject upperMaskShades;
    public GameObject lowerMaskShades;
    /// <summary>
    /// Copied from the data manager; together with cartHasConveyorBelt it selects one of five
    /// layouts: 2, 3 or 4 sections without a belt, or 2 or 4 with a belt.
    /// </summary>
    public int sectionsCount;
    string textureNameOfObject;
    string objectName;
    string idleObjectName;
    /// <summary>
    /// Correct drops in this question; the question ends when it equals generatedQCount.
    /// </summary>
    int correctAttempts = 0;
    /// <summary>
    /// Counts wrong drops since the last correct one, because a correct drop resets it to 0;
    /// reaching 5 ends the question early.
    /// </summary>
    int wrongAttempts = 0;
    int questionAttempts = 0;
    /// <summary>
    /// Total objects queued by generateQuestion, including the repeats added for game index 18.
    /// </summary>
    int generatedQCount = 0;
    /// <summary>
    /// Objects still in play; a correct drop removes its object here but keeps it in
    /// generatedObjArray, which the tap and drag handlers search and resetLevelObjects destroys.
    /// </summary>
    List<GameObject> generatedObjectsList;
    string repLetterForObject;
    GameObject correctPlatform;
    GameObject nextPlatform;
    GameObject selectedStar;
    /// <summary>
    /// How many objects addObjectOnQuestionSlot spawns per call.
    /// </summary>
    int numberOfChoiceATime = 0;
    int questionPlayedCount = 0;
    /// <summary>
    /// Combined length of the letter sound and word clip last played for a correct drop; it delays
    /// loadNextQuestion after the final object.
    /// </summary>
    float lenOfAudioList;

    ArrayList objectsToPlay = new ArrayList();
    /// <summary>
    /// objectsArray holds object names and objectsArrayLetters the matching representing letters at
    /// the same index; addObject takes index 0 from both and ShuffleListLetter reorders both the
    /// same way, so the two must grow and shrink together.
    /// </summary>
    ArrayList objectsArray = new ArrayList();
    ArrayList objectsArrayLetters = new ArrayList();
    ArrayList generatedObjArray = new ArrayList();
    ArrayList bulbsArrayLeft = new ArrayList();
    ArrayList bulbsArrayRight = new ArrayList();
    ArrayList hintLettersArray = new ArrayList();
    ArrayList hintLetterPosition = new ArrayList();
    /// <summary>
    /// Section trigger boxes; index i pairs with sectionAlphabetArray[i] and hintLetterPosition[i]
    /// in showHintLetters.
    /// </summary>
    ArrayList cartBoundaryBoxes = new ArrayList();
    /// <summary>
    /// Spawn slots without a belt; objPositionWConveyorBelt holds belt entry points instead.
    /// </summary>
    ArrayList objPosition = new ArrayList();
    ArrayList objPositionWConveyorBelt = new ArrayList();
    /// <summary>
    /// Slot indices currently taken, stored as strings so listContainsString can check them.
    /// </summary>
    ArrayList indexArray = new ArrayList();
    ArrayList sectionAlphabetArray = new ArrayList();
    /// <summary>
    /// Boxed LetterResult values, one per section letter.
    /// </summary>
    ArrayList letterResultArray = new ArrayList();
	/// <summary>
	/// Platforms of the second cart only, named Platform_&lt;Color&gt;_&lt;n&gt;; drop handling
	/// finds the target platform by that name.
	/// </summary>
	List<GameObject> platformsList = new List<GameObject> ();
	List<AudioClip> voiceOverList = new List<AudioClip> ();
	/// <summary>
	/// Maps each hint letter's name, which is the section letter, to its section box; a drop is
	/// correct when the box found from the object's letter is the trigger that was hit.
	/// </summary>
	Hashtable hintWithSection = new Hashtable();
	
	/// <summary>
	/// Stars of the second cart, enabled on arrival and destroyed on reset.
	/// </summary>
	List<GameObject> cart2Stars = new List<GameObject> ();
	
	/// <summary>
	/// Public, but overwritten in cartInformation from the data manager, so a value set beforehand
	/// does not survive setup.
	/// </summary>
	public bool cartHasConveyorBelt = false;
	bool showNameOfObject = false;
	int currAnswerCount;
	int objectPerSection;
	string nameOfCorrectPlatform;
	string nameOfNextPlatform;
	GameObject correctBox;
	CW_SectionController secCrtl;
    CW_DataManager dataManager;
    Vector3 initialPosOfDragObj;
    int totalGameLevels = 44;
    /// <summary>
    /// Seconds between belt spawns; halved when a correct or wrong drop leaves the belt empty.
    /// </summary>
    float spawnTime = 2.25f;
    /// <summary>
    /// Set false only in Awake, so the arrival success sound plays for the first cart and not after
    /// restarts or later carts.
    /// </summary>
    bool hasPlayedInitialSound = false;
    string playingLetter;
    bool introVOHasPlayed;
    /// <summary>
    /// Gates taps and drag starts; true only between generateQuestion and the end of the question
    /// or the next reset.
    /// </summary>
    bool isTouchEnabled;

    /// <summary>
    /// A value type stored boxed in an ArrayList, so updates must copy it out, change it and put it
    /// back, as the setLetterResult methods do.
    /// </summary>
    public struct LetterResult
    {
        public string letter;
        public int attempts;
        public int corrects;
    };

    /// <summary>
    /// Builds the carts here; gesture handlers are attached later, in Start.
    /// </summary>
    void Awake()
    {
        hasPlayedInitialSound = false;
        initialSetup();
    }

    // Use this for initialization
    void Start () {
        addFingureGesture();
    }

    /// <summary>
    /// The FingerGestures events are static, so without unsubscribing they would keep calling
    /// handlers of this disabled controller.
    /// </summary>
    void OnDisable() {
        removeFingureGesture();
    }

    /// <summary>
    /// Level data must be fetched before cartInformation, which reads the layout from the manager;
    /// touch stays off until generateQuestion turns it on.
    /// </summary>
    void initialSetup() {
        isTouchEnabled = false;
        dataManager = new CW_DataManager((AGGameIndex)AGGameState.currentGameIndex, 0, null);
        dataManager.fetchLevelData();
        // Game index 25 uses 56 levels, any other index 44.
        if (AGGameState.currentGameIndex == 25) {
            totalGameLevels = 56;
        } else {
            totalGameLevels = 44;
        }
        carts = GameObject.Find("Carts");
        wholeCart_1 = carts.transform.FindChild("Whole_Cart_1").gameObject;
        wholeCart_2 = carts.transform.FindChild("Whole_Cart_2").gameObject;
        wholeCart_3 = carts.transform.FindChild("Whole_Cart_3").gameObject;
        cbCtrl = wholeCart_2.transform.FindChild("CB_Control").gameObject;
        wheel = GameObject.FindGameObjectsWithTag("CW_wheel");
        cartInformation();
		// Rolls the carts to the origin over 3.5 s; iTween then calls cartAnimationDone on this
		// object.
		animateWholeCart(Vector3.zero, "cartAnimationDone", 3.5f);
    }

    /// <summary>
    /// The layout fields are copied from the manager first, since every method called after them
    /// branches on those fields; platformsList is recreated so a reset cart starts without old
    /// platform references.
    /// </summary>
    void cartInformation() {
        generatedObjectsList = new List<GameObject> ();
        platformsList = new List<GameObject>();
        sectionsCount = dataManager.sectionsCount;
        objectPerSection = dataManager.objectsPerSection;
        cartHasConveyorBelt = dataManager.cartHasConveyorBelt;
        numberOfChoiceATime = dataManager.numOfChoiceAtATime;
        showNameOfObject = dataManager.showNameOfObjects;
        changeCartBackground();
        addPlatformsOnCartWithStar(wholeCart_1);
        addPlatformsOnCartWithStar(wholeCart_2);
        addPlatformsOnCartWithStar(wholeCart_3);
        calculateObjectPosition();
    }

    /// <summary>
    /// Recreates both slot lists from the layout; only the combinations listed below add entries,
    /// e.g. 3 sections without a belt give three slots and 4 give four.
    /// </summary>
    void calculateObjectPosition() {
		objPosition = new ArrayList();
		objPositionWConveyorBelt = new ArrayList ();

		if (sectionsCount== 2 && cartHasConveyorBelt == false) {
			objPosition.Add (new Vector3 (0, 100, -50));
			objPosition.Add (new Vector3 (0, -73, -50));
		}

		// Fifteen identical entries at the upper mask's position, so every belt object enters at
		// the same point and indexArray only limits how many indices are marked taken.
		if ((sectionsCount == 2 || sectionsCount == 4) && cartHasConveyorBelt == true) {
			for(int i=0;i<15;i++){
				objPositionWConveyorBelt.Add (new Vector3 (upperMaskCB.transform.localPosition.x, upperMaskCB.transform.localPosition.y, -50));
			}
		} 
		
		if (sectionsCount== 3 && cartHasConveyorBelt == false) {
			objPosition.Add (new Vector3 (-84, 23, -50));
			objPosition.Add (new Vector3 (88, 23, -50));
			objPosition.Add (new Vector3 (0, 175, -50));
		} 

		else if (sectionsCount == 4 && cartHasConveyorBelt == false) {
			objPosition.Add (new Vector3 (130, 13.5f, -50));
			objPosition.Add (new Vector3 (-120, 13.5f, -50));
			objPosition.Add (new Vector3 (0, 125, -50));
			objPosition.Add (new Vector3 (0, -110, -50));
		}
	}

    /// <summary>
    /// One hint position per section, in the same order as cartBoundaryBoxes, because
    /// showHintLetters indexes both lists with the same i.
    /// </summary>
    void calculateHintPosition() {
		hintLetterPosition = new ArrayList();
		

		if (sectionsCount== 2 && cartHasConveyorBelt == false) {
			hintLetterPosition.Add (new Vector3 (125, -5, -50));
			hintLetterPosition.Add (new Vector3 (-125, -5, -50));
		} else if ((sectionsCount == 2 && cartHasConveyorBelt == true)) {
			hintLetterPosition.Add (new Vector3 (150, -10, -50));
			hintLetterPosition.Add (new Vector3 (-150, -10, -50));
		} else if (sectionsCount == 3 && cartHasConveyorBelt == false ) {
			hintLetterPosition.Add (new Vector3 (320, -65, -50));
			hintLetterPosition.Add (new Vector3 (-320, -65, -50));
			hintLetterPosition.Add (new Vector3 (0, -285, -50));
		} else if (sectionsCount == 4 && cartHasConveyorBelt == false) {
			hintLetterPosition.Add(new Vector3(145, 110, -50));
			hintLetterPosition.Add (new Vector3 (145, -135, -50));
			hintLetterPosition.Add (new Vector3 (-145, 110, -50));
			hintLetterPosition.Add (new Vector3 (-145, -135, -50));
		} else if (sectionsCount == 4 && cartHasConveyorBelt == true) {
			hintLetterPosition.Add (new Vector3 (145, 110, -50));
			hintLetterPosition.Add (new Vector3 (145, -135, -50));
			hintLetterPosition.Add (new Vector3 (-145, 110, -50));
			hintLetterPosition.Add (new Vector3 (-145, -135, -50));
		}

    }

    /// <summary>
    /// Chooses the cart texture and section box prefabs for the layout and instantiates one box per
    /// section, ordered blue, purple, pink, green where present; showHintLetters pairs that order
    /// with the section letters from the data.
    /// </summary>
    void changeCartBackground() {
        Texture textureToChange = null;
        // World position given to every new box.
        Vector3 initialPos = new Vector3(2350f, 0f, 25f);
        cartBoundaryBoxes = new ArrayList();
        if (sectionsCount == 2 && cartHasConveyorBelt == false) {
            textureToChange = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.cartPath) + "Sorting_Cart2_iPad-hd") as Texture;

            GameObject blueBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_2_Blue_Box")) as GameObject;
            GameObject pinkBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_2_Pink_Box")) as GameObject;
            cartBoundaryBoxes.Add(blueBox);
            cartBoundaryBoxes.Add(pinkBox);

        } else if (sectionsCount == 2 && cartHasConveyorBelt == true) {
            textureToChange = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.cartPath) + "Sorting-Cartframe-Belt2_iPad-hd") as Texture;

            GameObject blueBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Con_Sec_Blue_Box_2")) as GameObject;
            GameObject pinkBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Con_Sec_Pink_Box_2")) as GameObject;
            cartBoundaryBoxes.Add(blueBox);
            cartBoundaryBoxes.Add(pinkBox);
        } else if (sectionsCount == 3 && cartHasConveyorBelt == false ) {
            textureToChange = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.cartPath) + "Sorting_Cart3_iPad-hd") as Texture;

            GameObject blueBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_3_Blue_Box")) as GameObject;
            GameObject pinkBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_3_Pink_Box")) as GameObject;
            GameObject greenBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_3_Green_Box")) as GameObject;
            cartBoundaryBoxes.Add(blueBox);
            cartBoundaryBoxes.Add(pinkBox);
            cartBoundaryBoxes.Add(greenBox);
        } else if (sectionsCount == 4 && cartHasConveyorBelt == false) {
            textureToChange = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.cartPath) + "Sorting_Cart4_iPad-hd") as Texture;

            GameObject blueBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_4_Blue_Box")) as GameObject;
            GameObject purpleBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_4_Purple_Box")) as GameObject;
            GameObject pinkBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_4_Pink_Box")) as GameObject;
            GameObject greenBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Sec_4_Green_Box")) as GameObject;
            cartBoundaryBoxes.Add(blueBox);
            cartBoundaryBoxes.Add(purpleBox);
            cartBoundaryBoxes.Add(pinkBox);
            cartBoundaryBoxes.Add(greenBox);
        } else if (sectionsCount == 4 && cartHasConveyorBelt == true) {
            textureToChange = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.cartPath) + "Sorting-Cartframe-Belt4_iPad-hd") as Texture;

            GameObject blueBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Con_Sec_Blue_Box_4")) as GameObject;
            GameObject purpleBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Con_Sec_Purple_Box_4")) as GameObject;
            GameObject pinkBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Con_Sec_Pink_Box_4")) as GameObject;
            GameObject greenBox = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Con_Sec_Green_Box_4")) as GameObject;
            cartBoundaryBoxes.Add(blueBox);
            cartBoundaryBoxes.Add(purpleBox);
            cartBoundaryBoxes.Add(pinkBox);
            cartBoundaryBoxes.Add(greenBox);
        }

        // Each box is told how many correct answers it takes.
        for (int i = 0; i < cartBoundaryBoxes.Count; i++) {
            GameObject eachBix = (GameObject)cartBoundaryBoxes[i];
            eachBix.transform.position = initialPos;
            CW_SectionController secController = eachBix.GetComponent<CW_SectionController>();
            //for multiobject
            secController.setTotalAnswerCount(objectPerSection);
        }


        // All three carts get the same texture. In belt layouts the second cart gets the live
        // controller and masks while carts 1 and 3 only show their ConveyerBelt child; in other
        // layouts controller and masks are hidden on every pass.
        for (int i = 1; i <= 3; i++) {
            GameObject parentCart = carts.transform.FindChild("Whole_Cart_" + i).gameObject;
            GameObject cartBody = parentCart.transform.FindChild("Cart").gameObject;
            cartBody.renderer.material.mainTexture = (Texture)textureToChange;
            if ((sectionsCount == 2 || sectionsCount == 4)
                && cartHasConveyorBelt == true) {
                if (i == 2) {
                    cbCtrl.SetActive(true);
                    lowerMaskCB.SetActive(true);
                    upperMaskCB.SetActive(true);
                    lowerMaskShades.SetActive(true);
                    upperMaskShades.SetActive(true);
                } else {
                    parentCart.transform.FindChild("ConveyerBelt").gameObject.SetActive(true);
                }
            } else {
                cbCtrl.SetActive(false);
                lowerMaskCB.SetActive(false);
                upperMaskCB.SetActive(false);
                lowerMaskShades.SetActive(false);
                upperMaskShades.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Adds, for each section, a star and its platforms to one cart; only stars and platforms on
    /// the second cart are named and recorded, because drop handling looks them up as
    /// Star_&lt;Color&gt; and Platform_&lt;Color&gt;_&lt;n&gt;. Cart identity is tested by
    /// comparing names, so the three carts need distinct names.
    /// </summary>
    void addPlatformsOnCartWithStar(GameObject parentCart) {
        if (sectionsCount == 2 && cartHasConveyorBelt == false) {
            for (int i = 1; i <= sectionsCount; i++) {

                star = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Star"),
                                               Vector3.zero, Quaternion.identity) as GameObject;

                // Star controllers stay disabled until cartAnimationDone enables and sets up the
                // second cart's stars.
                star.GetComponent<CW_StarController>().enabled = false;

                star.transform.parent = parentCart.transform;
				
				
				
                // Two sections without a belt: the first platform is visible at y -150, and a
                // hidden second one at y 0 is added only when objectPerSection is above 1, so this
                // layout holds at most two objects per section.
                if (i == 1) {
                    star.transform.localPosition = new Vector3(260, 175, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Blue";
					}
					addAPlatform(parentCart, new Vector3(260, -150, -50), "Blue", 1, true, 255f);
					if(objectPerSection>1)
					{
						addAPlatform(parentCart, new Vector3(260, 0, -50), "Blue", 2, false, 255f);
					}
                } else {
                    star.transform.localPosition = new Vector3(-260, 175, -50);
					
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Pink";
					}	
                    
					addAPlatform(parentCart, new Vector3(-260, -150, -50), "Pink", 1, true, 255f);
					if(objectPerSection>1)
					{
						addAPlatform(parentCart, new Vector3(-260, 0, -50), "Pink", 2, false, 255f);
					}
                }

                
				
				if(parentCart.name == wholeCart_2.name)
				{
					cart2Stars.Add(star);
				}
				
            }
        } else if (sectionsCount == 2 && cartHasConveyorBelt == true) {
            // Two sections with a belt: three platforms per section are built whatever
            // objectPerSection is; only the first is visible.
            for (int i = 1; i <= sectionsCount; i++) {

                star = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Star"),
                                                 Vector3.zero, Quaternion.identity) as GameObject;

                star.GetComponent<CW_StarController>().enabled = false;
                
				star.transform.parent = parentCart.transform;
                if (i == 1) {
                    star.transform.localPosition = new Vector3(260, 265, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Blue";
					}
					addAPlatform(parentCart, new Vector3(260, -225, -50), "Blue", 1, true, 255f);
					addAPlatform(parentCart, new Vector3(260, -85, -50), "Blue", 2, false, 255f);
					addAPlatform(parentCart, new Vector3(260, 50, -50), "Blue", 3, false, 255f);
                } else {
                    star.transform.localPosition = new Vector3(-260, 265, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Pink";
					}
					addAPlatform(parentCart, new Vector3(-260, -225, -50), "Pink", 1, true, 255f);
					addAPlatform(parentCart, new Vector3(-260, -85, -50), "Pink", 2, false, 255f);
					addAPlatform(parentCart, new Vector3(-260, 50, -50), "Pink", 3, false, 255f);
                }
				
				 if(parentCart.name == wholeCart_2.name)
				{
					cart2Stars.Add(star);
				}
            }
        } else if (sectionsCount == 3 && cartHasConveyorBelt == false) {
            // Three sections: one platform each, at the right, left and bottom.
            for (int i = 1; i <= sectionsCount; i++) {

                star = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Star"),
                                                 Vector3.zero, Quaternion.identity) as GameObject;

                star.GetComponent<CW_StarController>().enabled = false;
                star.transform.parent = parentCart.transform;
                if (i == 1) {
                    star.transform.localPosition = new Vector3(320, 175, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Blue";
					}
					addAPlatform(parentCart, new Vector3(320, -15, -50), "Blue", 1, true, 255f);
                } else if (i == 2) {
                    star.transform.localPosition = new Vector3(-320, 175, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Pink";
					}
					 addAPlatform(parentCart, new Vector3(-320, -15, -50), "Pink", 1, true, 255f);
                } else {
                    star.transform.localPosition = new Vector3(0, -110, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Green";
					}
					addAPlatform(parentCart, new Vector3(0, -235, -50), "Green", 1, true, 255f);
                }
				
				if(parentCart.name == wholeCart_2.name)
				{
					cart2Stars.Add(star);
				}
            }
        } else if (sectionsCount == 4 && cartHasConveyorBelt == false) {
            // Four sections without a belt: with one object per section a single platform sits in
            // each quarter; otherwise two platforms are stacked and the star moves up slightly.
            for (int i = 1; i <= sectionsCount; i++) {

                star = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Star"),
                                      Vector3.zero, Quaternion.identity) as GameObject;

                star.GetComponent<CW_StarController>().enabled = false;
                star.transform.parent = parentCart.transform;
                if (i == 1) {
					if(objectPerSection==1)
					{
						star.transform.localPosition = new Vector3(315, 255, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Blue";

						}
						addAPlatform(parentCart, new Vector3(310, 80, -50), "Blue", 1, true, 255f);
					}
					else
					{
						star.transform.localPosition = new Vector3(315, 270, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Blue";
						}
						
						addAPlatform(parentCart, new Vector3(310, 30, -50), "Blue", 1, true, 255f);
						addAPlatform(parentCart, new Vector3(310, 165, -50), "Blue", 2, false, 255f);
					}
                } else if (i == 2) {
					if(objectPerSection==1)
					{
						star.transform.localPosition = new Vector3(315, -85, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Purple";	
						}				
	
						addAPlatform(parentCart, new Vector3(310, -265, -50), "Purple", 1, true, 255f);
					}
					else
					{
						star.transform.localPosition = new Vector3(315, -55, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Purple";
						}
						
						addAPlatform(parentCart, new Vector3(310, -285, -50), "Purple", 1, true, 255f);
						addAPlatform(parentCart, new Vector3(310, -150, -50), "Purple", 2, false, 255f);
					}
                } else if (i == 3) {
					if(objectPerSection==1)
					{
						star.transform.localPosition = new Vector3(-315, 255, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Pink";
						}	
						addAPlatform(parentCart, new Vector3(-310, 80, -50), "Pink", 1, true, 255f);
					}
					else
					{
						star.transform.localPosition = new Vector3(-315, 270, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Pink";
						}	
						addAPlatform(parentCart, new Vector3(-310, 30, -50), "Pink", 1, true, 255f);
						addAPlatform(parentCart, new Vector3(-310, 165, -50), "Pink", 2, false, 255f);
					}
                } else {
					if(objectPerSection==1)
					{
						star.transform.localPosition = new Vector3(-315, -85, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Green";
						}	
						addAPlatform(parentCart, new Vector3(-310, -265, -50), "Green", 1, true, 255f);
					}
					else
					{
						star.transform.localPosition = new Vector3(-315, -55, -50);
						if(parentCart.name == wholeCart_2.name)
						{
							star.gameObject.name = "Star_Green";
						}
						addAPlatform(parentCart, new Vector3(-310, -285, -50), "Green", 1, true, 255f);
						addAPlatform(parentCart, new Vector3(-310, -150, -50), "Green", 2, false, 255f);
					}
                   
                }

                
				
				 if(parentCart.name == wholeCart_2.name)
				{
					cart2Stars.Add(star);
				}
            }
        } else if (sectionsCount == 4 && cartHasConveyorBelt == true) {
            // Four sections with a belt: two platforms per section, in the same positions as the
            // multi-object layout without a belt.
            for (int i = 1; i <= sectionsCount; i++) {

                star = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Star"),
                                                 Vector3.zero, Quaternion.identity) as GameObject;

                star.GetComponent<CW_StarController>().enabled = false;
                star.transform.parent = parentCart.transform;
                if (i == 1) {
                    star.transform.localPosition = new Vector3(315, 270, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Blue";
					}
					addAPlatform(parentCart, new Vector3(310, 30, -50), "Blue", 1, true, 255f);
					addAPlatform(parentCart, new Vector3(310, 165, -50), "Blue", 2, false, 255f);
                } else if (i == 2) {
                    star.transform.localPosition = new Vector3(315, -55, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Purple";
					}
					addAPlatform(parentCart, new Vector3(310, -285, -50), "Purple", 1, true, 255f);
					addAPlatform(parentCart, new Vector3(310, -150, -50), "Purple", 2, false, 255f);
                } else if (i == 3) {
                    star.transform.localPosition = new Vector3(-315, 270, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Pink";
					}
					addAPlatform(parentCart, new Vector3(-310, 30, -50), "Pink", 1, true, 255f);
					addAPlatform(parentCart, new Vector3(-310, 165, -50), "Pink", 2, false, 255f);
                } else {
                    star.transform.localPosition = new Vector3(-315, -55, -50);
					if(parentCart.name == wholeCart_2.name)
					{
						star.gameObject.name = "Star_Green";
					}
					addAPlatform(parentCart, new Vector3(-310, -285, -50), "Green", 1, true, 255f);
					addAPlatform(parentCart, new Vector3(-310, -150, -50), "Green", 2, false, 255f);
                }

                
				if(parentCart.name == wholeCart_2.name)
				{
					cart2Stars.Add(star);
				}
            }
        }
    }

    /// <summary>
    /// Creates one platform under the cart with a colored texture: big platforms by default, small
    /// ones on belt layouts or when four sections each hold more than one object. Only second-cart
    /// platforms get the name Platform_&lt;color&gt;_&lt;number&gt; and join platformsList.
    /// </summary>
    void addAPlatform(GameObject parentCart, Vector3 destPosition, string platFormColor, int number, bool setEnableVal, float alpha) {
        string assetName;
        assetName = CW_Constants.assetsPathAccordingToIndex(CW_Constants.bigPlatformsPath) + "Sorting-Big-Platforms-" + platFormColor + "_iPad-hd";

		if(cartHasConveyorBelt == true || (objectPerSection>1 && sectionsCount==4 && !cartHasConveyorBelt))
		{
			assetName = CW_Constants.assetsPathAccordingToIndex(CW_Constants.smallPlatformsPath) + "Sorting-Platforms-" + platFormColor + "_iPad-hd";
		}
        platform = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Platform"), Vector3.zero, Quaternion.identity) as GameObject;
        platform.transform.parent = parentCart.transform;
        platform.transform.localPosition = destPosition;
        platform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(assetName) as Texture;

        // Hidden platforms stay in place until showNextPlatform reveals them.
        platform.renderer.enabled = setEnableVal;
		if (parentCart.name == wholeCart_2.name) {
			platform.name = "Platform_" + platFormColor + "_" + number;
			platformsList.Add (platform);
		}
    }

    /// <summary>
    /// iTween completion callback of animateWholeCart: stops the wheels, enables and sets up the
    /// second cart's stars, then starts the question.
    /// </summary>
    void cartAnimationDone() {
        for (int i = 0; i < wheel.Length; i++) {
            GameObject cart = wheel[i];
            cart.animation.Stop("wheelRotation");
        }
        if (!hasPlayedInitialSound) {
            playSuccessSfx();
            hasPlayedInitialSound = true;
        }
		if(cart2Stars.Count>0)
		{
			for(int i=0;i<cart2Stars.Count;i++)
			{
				GameObject currStar = (GameObject)cart2Stars[i];
				CW_StarController sc = currStar.GetComponent<CW_StarController> ();
				sc.enabled = true;
				sc.initialSetupForStar();
				
			}
		}
        
        generateQuestion();
    }

    /// <summary>
    /// Starts the wheel animations and moves the Carts parent linearly to the position; methodName
    /// must name a method on this object, which iTween invokes when the move finishes.
    /// voiceOverList is replaced, so a list queued before is dropped.
    /// </summary>
    void animateWholeCart(Vector3 position, string methodName, float time) {
        for (int i = 0; i < wheel.Length; i++) {
            GameObject cart = wheel[i];
            cart.animation.Play("wheelRotation");
        }
        iTween.MoveTo(carts, iTween.Hash("position", position,
                                         "time", time,
                                         "onComplete", methodName,
                                         "oncompletetarget", this.gameObject,
                                         "easetype", iTween.EaseType.linear));
		voiceOverList = new List<AudioClip> ();
		AudioClip carMovingfVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.sfxPath) + "Sorting_cart01");
		voiceOverList.Add(carMovingfVO);
		CW_SoundManager.playAudioList(voiceOverList);
    }

    void playSuccessSfx() {
        AudioClip trackClip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.sfxPath) + "Sorting_success_01");
        CW_SoundManager.playSFX(trackClip);
    }
	
    /// <summary>
    /// Plays the letter sound and word, then slides the object onto its platform and checks in
    /// popUpObjectWhenBothSlotMatched whether its section is full.
    /// </summary>
    void animateToCorrectPlatform(GameObject selObj, string repLetter, Vector3 position, float time) {
        playObjectLetterSoundAndName(selObj.name, repLetter);
        iTween.MoveTo(selObj, iTween.Hash("position", position,
                                          "time", time,
                                          "onComplete", "popUpObjectWhenBothSlotMatched",
                                          "oncompletetarget", this.gameObject,
                                          "easetype", iTween.EaseType.linear));
    }
	
	/// <summary>
	/// Completion callback after a belt return; the argument is the dragged collider child passed
	/// as oncompleteparams, and its parent resumes sliding down to y -450 at speed 60.
	/// </summary>
	void startAnimatingOnConveyorBelt(UnityEngine.Object dragObjCopy){
		if(dragObjCopy!=null)
		{
			GameObject myObject = (GameObject)(object)(dragObjCopy);
			iTween.MoveTo( myObject.transform.parent.gameObject, iTween.Hash( "islocal", true,  "position",  new Vector3(myObject.transform.parent.gameObject.transform.position.x, -450, myObject.transform.parent.gameObject.transform.position.z),
		              "speed", 60.0f, "easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// Without a belt the object goes back to the slot position its controller stored; with a belt
	/// it goes to the given local position, then startAnimatingOnConveyorBelt resumes its ride.
	/// Either way its heartbeat animation restarts.
	/// </summary>
	void moveObjectBackToConveyorBelt(GameObject draggedObjRef, Vector3 position){
		CW_ObjectsController objController = draggedObjRef.transform.parent.GetComponent<CW_ObjectsController>();
		if(!cartHasConveyorBelt){
			iTween.MoveTo( draggedObjRef.transform.parent.gameObject, objController.originalPos,0.25f);
		}else{
			iTween.MoveTo( draggedObjRef.transform.parent.gameObject, iTween.Hash("position", position, "islocal", true, "time", 0.25f,  "onComplete", "startAnimatingOnConveyorBelt", "oncompletetarget",
			                                                                     this.gameObject, "oncompleteparams",  draggedObjRef));
		}
		objController.playHeartBeatAnim();
	}

    /// <summary>
    /// Like moveObjectBackToConveyorBelt but moves selObj itself; on belt layouts it uses the local
    /// position saved when the drag began instead of the argument.
    /// </summary>
    void animateBackToOriginalPos(GameObject selObj, Vector3 position, float time) {
        if (!cartHasConveyorBelt) {
            iTween.MoveTo(selObj, position, time);
        } else {
			iTween.MoveTo(selObj, iTween.Hash("position", initialPosOfDragObj, "islocal", true, "time", time)); 
        }
		CW_ObjectsController objController = selObj.GetComponent<CW_ObjectsController>();
		objController.playHeartBeatAnim();
	}

    /// <summary>
    /// Shows a cross at crossPos with the fail sound and wrong-answer voice, then fades it to half
    /// alpha over 1 s and removes it.
    /// </summary>
    void addCrossSign(string letterName, Vector3 crossPos) {
        cross = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Cross"),
                                         Vector3.zero, Quaternion.identity) as GameObject;
        cross.transform.position = crossPos;
        AudioClip trackClip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.sfxPath) + "Sorting_fail1");
        CW_SoundManager.playSFX(trackClip);
        playWrongFeedback(letterName);
        iTween.FadeTo(cross, iTween.Hash("alpha", 0.5f,
                                          "time", 1.0f,
                                          "onComplete", "destroyCross",
                                          "oncompletetarget", this.gameObject,
                                          "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Destroys every object tagged CW_cross, not just the last one, so overlapping crosses all
    /// vanish when the first fade ends; resetLevelObjects calls it too.
    /// </summary>
    void destroyCross() {
        GameObject[] sArray = GameObject.FindGameObjectsWithTag("CW_cross");
        for (int i = 0; i < sArray.Length; i++) {
            Destroy(sArray[i]);
        }
    }

    //Sound Files

    void enableIntroVOBOOL() {
        introVOHasPlayed = true;
        CancelInvoke("enableIntroVOBOOL");
    }

    /// <summary>
    /// Plays the intro instruction at the start of each question; the flag timer is scheduled only
    /// while the flag is still false.
    /// </summary>
    void introTodo() {
        voiceOverList = new List<AudioClip>();
        AudioClip letterTodoVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "letter_todo_");
        voiceOverList.Add(letterTodoVO);
        CW_SoundManager.playAudioList(voiceOverList);
        if (!introVOHasPlayed) {
            Invoke("enableIntroVOBOOL", letterTodoVO.length);
        }
    }

    /// <summary>
    /// Plays one of three hint sequences, chosen by Random.Range(0, 3), which returns 0, 1 or 2,
    /// about the newest object in play; if none is in play it reuses the last name set by
    /// addObject. Pending calls are cancelled first so one hint is queued at a time.
    /// </summary>
    void playIdleHintSound() {
        CancelInvoke("playIdleHintSound");
        int randomPos = Random.Range(0, 3);
        if (generatedObjectsList.Count > 0) {
            GameObject name = generatedObjectsList[generatedObjectsList.Count - 1];
            idleObjectName = name.name;
        }

        if (randomPos == 0) {
            voiceOverList = new List<AudioClip>();
            AudioClip bellVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonics_initial_help_1_a");
            AudioClip wordVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.wordsPath) + idleObjectName + "Voice");
            AudioClip helpVO_1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonics_initial_help_1_b");
            voiceOverList.Add(bellVO);
            voiceOverList.Add(wordVO);
            voiceOverList.Add(helpVO_1);
        } else if (randomPos == 1) {
            voiceOverList = new List<AudioClip>();
            // The first character selects the phonics clip, e.g. a name "Ball" gives sound_B.
            string letter = idleObjectName[0].ToString();
            AudioClip todotVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonics_initial_todo_3_a"); ;
            AudioClip wordVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.wordsPath) + idleObjectName + "Voice");
            AudioClip commaVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonics_initial_todo_3_b");
            AudioClip letterSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.phonicsPath) + "sound_" + letter);
            voiceOverList.Add(todotVO);
            voiceOverList.Add(wordVO);
            voiceOverList.Add(commaVO);
            voiceOverList.Add(letterSound);
        } else {
            string letter = idleObjectName[0].ToString();
            AudioClip letterSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.phonicsPath) + "sound_" + letter);
            AudioClip clickVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonemes_todo_3_b_a");
            AudioClip wordVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.wordsPath) + idleObjectName + "Voice");
            AudioClip helpVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonemes_todo_3_b_b");
            AudioClip starsVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonemes_todo_3_b_c");
            voiceOverList = new List<AudioClip>();
            voiceOverList.Add(clickVO);
            voiceOverList.Add(wordVO);
            voiceOverList.Add(helpVO);
            voiceOverList.Add(letterSound);
            voiceOverList.Add(starsVO);
        }
        // Audio plays only if an object with that name still exists in the scene.
        GameObject gameObj = GameObject.Find(idleObjectName);
        if (gameObj != null) {
            CW_SoundManager.playAudioList(voiceOverList);
        }
        // Without a belt the hint repeats every 10 s; on belt layouts the next hint is scheduled
        // by addObject and the belt handlers instead.
        if (!cartHasConveyorBelt) {
            Invoke("playIdleHintSound", 10f);
        }
    }

    /// <summary>
    /// Plays the letter sound followed by the word, and records their total length for the
    /// end-of-question delay.
    /// </summary>
    void playObjectLetterSoundAndName(string name, string repLetter) {
        voiceOverList = new List<AudioClip>();
        AudioClip letterSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.phonicsPath) + "sound_" + repLetter);
        AudioClip objAudioClip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.wordsPath) + name + "Voice");
        lenOfAudioList = letterSound.length + objAudioClip.length;
        voiceOverList.Add(letterSound);
        voiceOverList.Add(objAudioClip);
        CW_SoundManager.playAudioList(voiceOverList);
    }

    void playObjectNameVO(string name) {
        voiceOverList = new List<AudioClip>();
        AudioClip objAudioClip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.wordsPath) + name + "Voice");
        voiceOverList.Add(objAudioClip);
        CW_SoundManager.playAudioList(voiceOverList);
    }

    void playSoundOfLetter(string name) {
        AudioClip letterSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.phonicsPath) + "sound_" + name);
        CW_SoundManager.playSFX(letterSound);
    }

    /// <summary>
    /// Plays the dragged object's word, a confusion line, then the sound of the first character of
    /// the section letter the object was wrongly dropped on; the word comes from objectName, set
    /// during the tap or drag.
    /// </summary>
    void playWrongFeedback(string letterName) {
        AudioClip letterSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.phonicsPath) + "sound_" + letterName[0].ToString());
        AudioClip objAudioClip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.wordsPath) + objectName + "Voice");
        AudioClip cnfuseVo = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.voPath) + "phonics_initial_wrong_1");

        voiceOverList = new List<AudioClip>();
        voiceOverList.Add(objAudioClip);
        voiceOverList.Add(cnfuseVo);
        voiceOverList.Add(letterSound);
        CW_SoundManager.playAudioList(voiceOverList);
    }

    //helper functions
    private bool listContainsString(ArrayList array, string name) {
        foreach (string entry in array) {
            if (entry.Equals(name)) {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Clears the belt: every object in play except the one being dragged is destroyed and its name
    /// and letter appended back to the queues so it can spawn again, then spawning restarts. The
    /// dragged object is rotated to the end, and the loop stops when it is the last one left.
    /// Example: [A, B dragged, C] → A requeued, [B, C] → B rotated, [C, B] → C requeued, [B] →
    /// stop.
    /// </summary>
    public void checkIfThereAreAnyObjectsOnConveyorBelt() {
        while (generatedObjectsList.Count > 0) {
            GameObject gameObj = generatedObjectsList[0];
            if (selObjectDrag != null && selObjectDrag.transform.parent != null) {
                if (selObjectDrag.transform.parent.gameObject.tag == "CW_Objects" && gameObj == selObjectDrag.transform.parent.gameObject) {
                    if (generatedObjectsList.IndexOf(gameObj) == generatedObjectsList.Count - 1) {
                        break;
                    } else {
                        generatedObjectsList.RemoveAt(0);
                        generatedObjectsList.Add(gameObj);
                    }
                    continue;
                } else {
                    CW_ObjectsController objController = gameObj.GetComponent<CW_ObjectsController>();
                    objectsArray.Add(gameObj.name);
                    objectsArrayLetters.Add(objController.representingLetter);
                    generatedObjectsList.Remove(gameObj);
                    generatedObjArray.Remove(gameObj);
                    Destroy(gameObj);
                }
            } else {
                CW_ObjectsController objController = gameObj.GetComponent<CW_ObjectsController>();
                objectsArray.Add(gameObj.name);
                objectsArrayLetters.Add(objController.representingLetter);
                generatedObjectsList.Remove(gameObj);
                generatedObjArray.Remove(gameObj);
                Destroy(gameObj);
            }
        }
        // A hint plays 1 s later; the slider animation is restarted from the origin so the belt
        // and the new spawns start together.
        CancelInvoke("playIdleHintSound");
        Invoke("playIdleHintSound", 1f);
        cbCtrl.animation.Stop("ConveyerSliderAnim");
        cbCtrl.transform.position = Vector3.zero;
        StartCoroutine("addObjectOnQuestionSlot", spawnTime);
        cbCtrl.animation.Play("ConveyerSliderAnim");
    }

    /// <summary>
    /// Removes one object that left the belt, requeueing its name and letter. Spawning restarts
    /// when the belt is empty, or when the only object left is the one being dragged.
    /// </summary>
    public void deleteObjectFromConveyerBelt(GameObject objOnBelt) {
        CW_ObjectsController objController = objOnBelt.GetComponent<CW_ObjectsController>();
        objectsArray.Add((string)objOnBelt.name);
        objectsArrayLetters.Add(objController.representingLetter);
        generatedObjectsList.Remove(objOnBelt);
        generatedObjArray.Remove(objOnBelt);
        Destroy(objOnBelt);
        if (generatedObjectsList.Count == 0) {
            selObjectDrag = null;
            CancelInvoke("playIdleHintSound");
            Invoke("playIdleHintSound", 1f);
            cbCtrl.animation.Stop("ConveyerSliderAnim");
            cbCtrl.transform.position = Vector3.zero;
            StartCoroutine("addObjectOnQuestionSlot", spawnTime);
            cbCtrl.animation.Play("ConveyerSliderAnim");
        } else if (selObjectDrag != null && generatedObjectsList.Count == 1 && selObjectDrag.transform.parent.gameObject.name == generatedObjectsList[0].name) {
            CancelInvoke("playIdleHintSound");
            Invoke("playIdleHintSound", 1f);
            cbCtrl.animation.Stop("ConveyerSliderAnim");
            cbCtrl.transform.position = Vector3.zero;
            StartCoroutine("addObjectOnQuestionSlot", spawnTime);
            cbCtrl.animation.Play("ConveyerSliderAnim");
        }
    }

    /// <summary>
    /// Random permutation built by repeatedly taking a random remaining element; it empties the
    /// list passed in.
    /// </summary>
    ArrayList ShuffleList(System.Collections.ArrayList _list) {
        ArrayList newList = new ArrayList();
        while (_list.Count > 0) {
            int i = Random.Range(0, _list.Count);
            newList.Add(_list[i]);
            _list.RemoveAt(i);
        }
        return newList;
    }

    /// <summary>
    /// Shuffles the names and moves the letters with the same random index each step, keeping pairs
    /// aligned; both inputs end empty and _refList is replaced by the new letter order. _refList
    /// needs at least as many entries as _list. Example: [X,Y,Z] and [x,y,z], pick 1 → Y,y; left
    /// [X,Z]/[x,z], pick 0 → X,x; then Z,z.
    /// </summary>
    ArrayList ShuffleListLetter(System.Collections.ArrayList _list, ref System.Collections.ArrayList _refList) {
        ArrayList newList = new ArrayList();
        ArrayList newLetterList = new ArrayList();

        while (_list.Count > 0) {
            int i = Random.Range(0, _list.Count);
            newList.Add(_list[i]);
            _list.RemoveAt(i);
            newLetterList.Add(_refList[i]);
            _refList.RemoveAt(i);
        }

        _refList = newLetterList;

        return newList;
    }

    /// <summary>
    /// Started by name so drop handling can cancel a pending spawn with
    /// StopCoroutine("addObjectWithDelay") before starting another.
    /// </summary>
    IEnumerator addObjectWithDelay(float delay) {
        yield return new WaitForSeconds(delay);
        addObject();
    }

    /// <summary>
    /// Spawns the front queue entry: creates an ObjectParent tagged CW_Objects, places it in a free
    /// slot, sets its texture, letter and label, then records it and pops both queues. With an
    /// empty queue nothing spawns, but the idle hint is still scheduled 10 s later.
    /// </summary>
    void addObject() {
        if (objectsArray.Count > 0) {
            string name = (string)objectsArray[0];
            string letter = (string)objectsArrayLetters[0];

            idleObjectName = name;
            // Game index 18 uses Sorting- textures; other games use StackSorting02_.
            if (AGGameState.currentGameIndex == 18) {
                textureNameOfObject = "Sorting-" + name + "_iPad-hd";
            } else {
                textureNameOfObject = "StackSorting02_" + name + "_iPad-hd";
            }
            ss_ObjectParent = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "ObjectParent"),
                                       Vector3.zero, Quaternion.identity) as GameObject;
            ss_ObjectParent.tag = "CW_Objects";
            ss_Objects = ss_ObjectParent.transform.FindChild("Object").gameObject;

            if (cartHasConveyorBelt) {
                int j = 0;
                // Draws slot indices until one is not in indexArray, giving up after 30 retries
                // and reusing a taken one. Example: three slots with "0" and "2" taken keep
                // drawing until 1 comes up.
                int random = Random.Range(0, objPositionWConveyorBelt.Count);
                while (listContainsString(indexArray, random.ToString()) && j < 30) {
                    random = Random.Range(0, objPositionWConveyorBelt.Count);
                    j++;
                }

                indexArray.Add(random.ToString());
                ss_ObjectParent.transform.position = (Vector3)(objPositionWConveyorBelt[random]);
                // Local z is forced to -10, then the object slides down to y -450 at speed 75.
                ss_ObjectParent.transform.localPosition = new Vector3(ss_ObjectParent.transform.localPosition.x, ss_ObjectParent.transform.localPosition.y, -10);
                iTween.MoveTo(ss_ObjectParent, iTween.Hash("islocal", true, "position", new Vector3(ss_ObjectParent.transform.position.x, -450, ss_ObjectParent.transform.position.z),
                          "speed", 75.0f, "easetype", iTween.EaseType.linear));
            } else {
                int j = 0;
                int random = Random.Range(0, objPosition.Count);
                while (listContainsString(indexArray, random.ToString()) && j < 30) {
                    random = Random.Range(0, objPosition.Count);
                    j++;
                }

                indexArray.Add(random.ToString());
                ss_ObjectParent.transform.position = (Vector3)(objPosition[random]);
            }


            ss_ObjText = ss_ObjectParent.transform.FindChild("ObjectText").gameObject;
            CW_ObjectsController objController = ss_ObjectParent.GetComponent<CW_ObjectsController>();
            objController.setPropertiesOfObject(name, textureNameOfObject);
            objController.setRepLetterForObject(letter);
            //place the text under the object
            ss_ObjText.transform.localPosition = new Vector3(ss_Objects.transform.localPosition.x, ss_Objects.transform.localPosition.y - 80, 0);
            // First letter in full color, the rest lowercased in translucent white; e.g. "Ball"
            // gives "b<color=#ffffff78>all</color>".
            string mainName = name[0].ToString().ToLower();
            name = name.Remove(0, 1);
            ss_ObjText.gameObject.GetComponent<TextMesh>().text = mainName + "<color=#ffffff78>" + name.ToString().ToLower() + "</color>";
            if (!showNameOfObject) {
                ss_ObjText.SetActive(false);
            }
            generatedObjectsList.Add(ss_ObjectParent);
            generatedObjArray.Add(ss_ObjectParent);
            objectsArray.RemoveAt(0);
            objectsArrayLetters.RemoveAt(0);
        }
        Invoke("playIdleHintSound", 10f);
    }

    /// <summary>
    /// Shuffles the queued pairs, then spawns numberOfChoiceATime objects: all at once without a
    /// belt, or one every `time` seconds on a belt. While a drag is in progress a belt iteration
    /// spawns nothing and waits no time, so that turn is skipped.
    /// </summary>
    IEnumerator addObjectOnQuestionSlot(float time) {
        objectsArray = ShuffleListLetter(objectsArray, ref objectsArrayLetters);
        if (objectsArray.Count > 0) {
            if (!cartHasConveyorBelt) {
                for (int i = 0; i < numberOfChoiceATime; i++) {
                    addObject();
                }
            } else {
                for (int i = 0; i < numberOfChoiceATime; i++) {
                    if (selObjectDrag != null && selObjectDrag.transform.parent != null) {
                        if (selObjectDrag.transform.parent.gameObject.tag == "CW_Objects" && objectName == selObjectDrag.transform.parent.name) {
                            UnityEngine.Debug.Log(objectName + " is already in use");
                        }
                    } else {
                        addObject();
                        yield return new WaitForSeconds(time);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds an attempt for playingLetter. The boxed struct is copied, changed, removed and
    /// appended, so the updated entry moves to the end of the list; the break stops after the first
    /// match, which keeps the loop from meeting the moved entry again.
    /// </summary>
    void setLetterResultAttempts() {
        for (int i = 0; i < letterResultArray.Count; i++) {
            LetterResult res = (LetterResult)letterResultArray[i];
            string letter = res.letter;
            if (letter.Equals(playingLetter)) {
                res.attempts = res.attempts + 1;
                letterResultArray.RemoveAt(i);
                letterResultArray.Add(res);
                break;
            }
        }
    }

    /// <summary>
    /// Same pattern as setLetterResultAttempts, counting a correct drop.
    /// </summary>
    void setLetterResultCorrectAttempts() {
        for (int i = 0; i < letterResultArray.Count; i++) {
            LetterResult res = (LetterResult)letterResultArray[i];
            string letter = res.letter;
            if (letter.Equals(playingLetter)) {
                res.corrects = res.corrects + 1;
                letterResultArray.RemoveAt(i);
                letterResultArray.Add(res);
                break;
            }
        }
    }

    /// <summary>
    /// One zeroed record per section letter, in section order.
    /// </summary>
    void createLetterStruct() {
        letterResultArray = new ArrayList();
        for (int i = 0; i < sectionAlphabetArray.Count; i++) {
            LetterResult res;
            res = new LetterResult();
            string letter = (string)sectionAlphabetArray[i];
            res.letter = letter;
            res.attempts = 0;
            res.corrects = 0;
            letterResultArray.Add(res);
        }
    }

    /// <summary>
    /// Creates one hint letter per section box, placed at the matching hint position before being
    /// parented to the box, so its world position is kept. Its name is the section letter, which
    /// becomes the hintWithSection key; Hashtable.Add throws if two sections share a letter. The
    /// box count must not exceed the section letters or hint positions.
    /// </summary>
    void showHintLetters() {
        calculateHintPosition();
        hintLettersArray = new ArrayList();
        hintWithSection = new Hashtable();
        for (int i = 0; i < cartBoundaryBoxes.Count; i++) {
			string letter = (string)sectionAlphabetArray[i];
            hint_Letter = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.prefabsPath) + "Letters"), Vector3.zero, Quaternion.identity) as GameObject;
            hint_Letter.transform.position = (Vector3)(hintLetterPosition[i]);
            hint_Letter.name = letter;
			// A one-character letter shows in both cases, "b" → "Bb"; longer ones show the first
			// character upper and the second lower, "sh" → "Sh".
			if (letter.Length == 1) {
				hint_Letter.gameObject.GetComponent<TextMesh>().text = letter[0].ToString().ToUpper() + letter[0].ToString().ToLower();
			} else {
				hint_Letter.gameObject.GetComponent<TextMesh>().text = letter[0].ToString().ToUpper() + letter[1].ToString().ToLower();
			}
			GameObject temp = (GameObject)cartBoundaryBoxes[i];
            hint_Letter.transform.parent = temp.transform;

            hintLettersArray.Add(hint_Letter);
            hintWithSection.Add(hint_Letter.name, temp);
        }
    }

    /// <summary>
    /// Builds the question: for each section from the data manager it records the letter and moves
    /// up to objectPerSection matching objects from objectsToPlay into the queues, then builds
    /// hints and result records, resets slot tracking and starts spawning.
    /// </summary>
    void generateQuestion() {
        int i = 0;
        introTodo();
        objectsArray = new ArrayList();
        objectsArrayLetters = new ArrayList();
        sectionAlphabetArray = new ArrayList();

        objectsToPlay = dataManager.fetchCorrectPlayingObjects();
        ArrayList sections = dataManager.sectionsArray;
        foreach (Hashtable section in sections) {
            int poi = objectPerSection;
            string letter = (string)section["alphabetName"];
            string stackColor = (string)section["stackcolor"];
            sectionAlphabetArray.Add(letter);
            if (objectsToPlay.Count > 0) {
                for (int j = 0; j < objectsToPlay.Count; j++) {
                    i = j;
                    Hashtable obj = (Hashtable)objectsToPlay[i];
                    string name = (string)obj["name"];
                    string resName;
                    // Names containing "Sorting" keep only the part after the first hyphen, e.g.
                    // "Sorting-Ball" → "Ball".
                    if (name.Contains("Sorting")) {
                        resName = name.Split('-')[1];
                    } else {
                        resName = name;
                    }
                    string repLetter = (string)obj["representingLetter"];
                    // Removing from the list being walked shifts the next item into index j, so
                    // j-- re-reads that index. Example: objectPerSection 2 and three objects for
                    // "b": the first two are taken, the third stays in objectsToPlay.
                    if (letter == repLetter && poi > 0) {
                        objectsArray.Add(resName);
                        objectsArrayLetters.Add(repLetter);
                        objectsToPlay.Remove(obj);
                        j--;
                        poi--;
                    }
                }
            }
        }
        showHintLetters();
        createLetterStruct();
        // In game 18 each chosen name is appended objectPerSection - 1 more times, its letter
        // taken from the name's first character lowercased. Example: [Ball, Cat] with 2 per
        // section → [Ball, Cat, Ball, Cat], extra letters "b", "c".
        if (AGGameState.currentGameIndex == 18) {
            if (objectPerSection > 1 && !cartHasConveyorBelt) {
                ArrayList tempArray = (ArrayList)objectsArray.Clone();
                for (int k = 0, l = objectPerSection - 1; k < l; k++) {
                    for (int j = 0; j < tempArray.Count; j++) {
                        string tempName = (string)tempArray[j];
                        objectsArray.Add(tempName);
                        string letter = tempName[0].ToString().ToLower();
                        objectsArrayLetters.Add(letter);
                    }
                }
            } else if ((sectionsCount == 2 || sectionsCount == 4)
                && cartHasConveyorBelt == true) {
                ArrayList tempArray = (ArrayList)objectsArray.Clone();
                for (int k = 0, l = objectPerSection - 1; k < l; k++) {
                    for (int j = 0; j < tempArray.Count; j++) {
                        string tempName = (string)tempArray[j];
                        objectsArray.Add(tempName);
                        string letter = tempName[0].ToString().ToLower();
                        objectsArrayLetters.Add(letter);
                    }
                }
            }
        }
        generatedObjArray = new ArrayList();
        indexArray = new ArrayList();
        calculateObjectPosition();
        // Counted after the repeats, so every repeat must be placed to finish the question.
        generatedQCount = objectsArray.Count;
        StartCoroutine("addObjectOnQuestionSlot", spawnTime);
        if (cartHasConveyorBelt) {
            cbCtrl.animation.Play("ConveyerSliderAnim");
        }
        isTouchEnabled = true;
    }

    /// <summary>
    /// Zeroes the shown count and each box's answer count.
    /// </summary>
    void resetSectionData() {
        currAnswerCount = 0;
        for (int i = 0; i < cartBoundaryBoxes.Count; i++) {
            GameObject eachBix = (GameObject)cartBoundaryBoxes[i];
            CW_SectionController secController = eachBix.GetComponent<CW_SectionController>();
            //for multiobject
            secController.resetAnswerCount();
        }
    }

    /// <summary>
    /// Tears down everything built for the last cart. Several lists are set to null here;
    /// cartInformation and generateQuestion reassign them before use, so new code running between a
    /// reset and the next generateQuestion must not touch them.
    /// </summary>
    void resetLevelObjects() {
        isTouchEnabled = false;
        selObjectDrag = null;

        wrongAttempts = 0;
        correctAttempts = 0;
        questionAttempts = 0;
        generatedQCount = 0;

        destroyCross();
        resetSectionData();
        if (hintLettersArray.Count > 0) {
            for (int i = 0; i < hintLettersArray.Count; i++) {
                GameObject dLetter = (GameObject)hintLettersArray[i];
                Destroy(dLetter);
            }
        }
        if (letterResultArray.Count > 0) {
            for (int i = 0; i < letterResultArray.Count; i++) {
                letterResultArray.Remove(i);
            }
            letterResultArray = null;
        }
        if (cartBoundaryBoxes.Count > 0) {
            for (int i = 0; i < cartBoundaryBoxes.Count; i++) {
                GameObject eachBix = (GameObject)cartBoundaryBoxes[i];
                Destroy(eachBix);
            }
        }
        if (objectsArray.Count > 0) {
            for (int i = 0; i < objectsArray.Count; i++) {
                objectsArray.RemoveAt(i);
            }
            objectsArray = null;
        }
        if (objectsArrayLetters.Count > 0) {
            for (int i = 0; i < objectsArrayLetters.Count; i++) {
                objectsArrayLetters.RemoveAt(i);
            }
            objectsArrayLetters = null;
        }
        if (sectionAlphabetArray.Count > 0) {
            for (int i = 0; i < sectionAlphabetArray.Count; i++) {
                sectionAlphabetArray.RemoveAt(i);
            }
            sectionAlphabetArray = null;
        }
        if (hintWithSection.Count > 0) {
            hintWithSection.Clear();
        }
        if (objPosition.Count > 0) {
            for (int i = 0; i < objPosition.Count; i++) {
                objPosition.RemoveAt(i);
            }
            objPosition = null;
        }
        if (indexArray.Count > 0) {
            for (int i = 0; i < indexArray.Count; i++) {
                indexArray.RemoveAt(i);
            }
            indexArray = null;
        }
        if (ss_Objects != null) {
            Destroy(ss_Objects);
        }
        if (ss_ObjText != null) {
            Destroy(ss_ObjText);
        }
		if(cart2Stars.Count>0)
		{
			for(int i=0;i<cart2Stars.Count;i++)
			{
				GameObject star = (GameObject)cart2Stars[i];
				Destroy(star);
			}
			cart2Stars = new List<GameObject>();
		}
        // Checking the star field then destroys every object tagged CW_star, including stars on
        // carts 1 and 3, which cart2Stars does not hold.
        if (star != null) {
            GameObject[] sArray = GameObject.FindGameObjectsWithTag("CW_star");
            foreach (GameObject mystar in sArray) {
                Destroy(mystar);
            }
        }
        if (platformsList.Count > 0) {
            for (int i = 0; i < platformsList.Count; i++) {
                GameObject platform = platformsList[i];
                Destroy(platform);
            }
        }
        if (generatedObjArray.Count > 0) {
            for (int i = 0; i < generatedObjArray.Count; i++) {
                GameObject genObj = (GameObject)generatedObjArray[i];
                Destroy(genObj);
            }
        }
        if (objectsToPlay.Count > 0) {
            for (int i = 0; i < objectsToPlay.Count; i++) {
                objectsToPlay.RemoveAt(i);
            }
            objectsToPlay = null;
        }
        if (generatedObjectsList.Count > 0) {
            for (int i = 0; i < generatedObjectsList.Count; i++) {
                GameObject eachGenObj = generatedObjectsList[i];
                Destroy(eachGenObj);
            }
            generatedObjectsList = null;
        }
        // Recreated at once because cartInformation and the belt handlers use it before
        // generateQuestion runs.
        generatedObjectsList = new List<GameObject>();

        if (bulbsArrayLeft.Count > 0) {
            for (int i = 0; i < bulbsArrayLeft.Count; i++) {
                GameObject eachBulb = (GameObject)bulbsArrayLeft[i];
                Destroy(eachBulb);
            }
        }
        if (bulbsArrayRight.Count > 0) {
            for (int i = 0; i < bulbsArrayRight.Count; i++) {
                GameObject eachBulb = (GameObject)bulbsArrayRight[i];
                Destroy(eachBulb);
            }
        }
    }

    /// <summary>
    /// Hands control to the game loop for the next game.
    /// </summary>
    void switchToNextGame() {
        AGGameState.loadNextGameInLoop((AGGameIndex)AGGameState.currentGameIndex);
    }

    /// <summary>
    /// Used after five wrong drops, which unsubscribed the gestures, so they are subscribed again
    /// here; the level data is refetched, the carts move back to x -1210 and roll in over 1 s.
    /// </summary>
    void restartQuestion() {
        addFingureGesture();
        resetLevelObjects();
        dataManager.fetchLevelData();
        carts.transform.position = new Vector3(-1210, 0, 0);
        cartInformation();
        animateWholeCart(Vector3.zero, "cartAnimationDone", 1.0f);
    }

    /// <summary>
    /// Same as restartQuestion but without refetching, because loadNextQuestion has just fetched
    /// the next level's data, and gestures were not removed on this path.
    /// </summary>
    void loadNextCart() {
        resetLevelObjects();
        carts.transform.position = new Vector3(-1210, 0, 0);
        cartInformation();
        animateWholeCart(Vector3.zero, "cartAnimationDone", 1.0f);
    }

    /// <summary>
    /// Ends the question: stops hints and the belt, sends each letter's attempts and corrects to
    /// the data manager, saves the current level under SS_CurrentLevel, then chooses what follows.
    /// Once questionPlayedCount equals the teacher frequency for the category the next game loads;
    /// otherwise five wrongs restart with fresh data and any other ending loads the next cart.
    /// Example: frequency 3 → the third call switches games.
    /// </summary>
    void loadNextQuestion() {
        CancelInvoke("playIdleHintSound");
        cbCtrl.animation.Stop("ConveyerSliderAnim");
        cbCtrl.transform.position = Vector3.zero;
        questionPlayedCount++;
        foreach (LetterResult res in letterResultArray) {
            dataManager.calculateLevelResult(res.attempts, res.corrects, res.letter);
        }
        dataManager.checkIfLevelDone();
        PlayerPrefs.SetInt("SS_CurrentLevel", dataManager.currentLevel);
        if (wrongAttempts == 5) {
            if (questionPlayedCount == AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID)) {
                Invoke("switchToNextGame", 0.25f);
                return;
            } else {
                Invoke("restartQuestion", 1.5f);
            }
        } else {
            if (questionPlayedCount == AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID)) {
                Invoke("switchToNextGame", 0.25f);
                return;
            } else {
                dataManager.fetchLevelData();
                Invoke("loadNextCart", 0.25f);
            }
        }
    }

    private Vector3 GetWorldPos(Vector2 screenPos) {
        // get a ray going through the touch position, and towards the scene
        Ray touchRay = Camera.main.ScreenPointToRay(screenPos);

        // Intersects the touch ray with the plane z = 0: origin z -1000 and direction z 1 give
        // distance 1000 and a point at z 0.
        float distance = -touchRay.origin.z / touchRay.direction.z;
        Vector3 currentTouchPos = touchRay.GetPoint(distance);
        return currentTouchPos;
    }

    /// <summary>
    /// Returns the first collider hit within 10000 units on any layer, or null.
    /// </summary>
    private GameObject PickObject(Vector2 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 10000)) {
            return hit.collider.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Each call adds the handlers again, so it must be paired with removeFingureGesture to avoid
    /// double handling; restartQuestion relies on the removal done by the fifth wrong drop.
    /// </summary>
    void addFingureGesture() {
        FingerGestures.OnTap += FingureGestures_OnTap;
        FingerGestures.OnFingerDragBegin += FingureGestures_OnDragBegin;
        FingerGestures.OnFingerDragMove += FingureGestures_OnDragMove;
        FingerGestures.OnFingerDragEnd += FingureGestures_OnDragEnd;
    }

    void removeFingureGesture() {
        FingerGestures.OnTap -= FingureGestures_OnTap;
        FingerGestures.OnFingerDragBegin -= FingureGestures_OnDragBegin;
        FingerGestures.OnFingerDragMove -= FingureGestures_OnDragMove;
        FingerGestures.OnFingerDragEnd -= FingureGestures_OnDragEnd;
    }

    public void setTextActice(GameObject text, bool status) {
        text.SetActive(status);
    }

    void playWiggleAnimation(GameObject selObj) {
        CW_ObjectsController objController = selObj.GetComponent<CW_ObjectsController>();
        objController.wiggleObjectOnTap();
    }

    /// <summary>
    /// Taps are ignored while touch is off. Tapping a star stops its bounce and spins it; tapping
    /// an object says its name and sets objectName; tapping a hint letter animates it and plays its
    /// sound. Objects match only when the hit collider's name equals a spawned object's name.
    /// </summary>
    void FingureGestures_OnTap(Vector2 fingerPos, int tapCount) {
        if (!isTouchEnabled) {
            return;
        }
        GameObject selObj = PickObject(fingerPos);
        if (selObj != null) {
			if ( selObj.tag == "CW_star" ){
				CW_StarController sc = selObj.GetComponent<CW_StarController> ();
				sc.stopBouncingStar ();
				AudioClip starTap = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (CW_Constants.assetsPathAccordingToIndex (CW_Constants.sfxPath) + "BumperCar_SFX_letter_sucker_short_02");
				CW_SoundManager.playSFX (starTap);
				sc.rotateStar ();
			}
            for (int i = 0; i < generatedObjArray.Count; i++) {
                GameObject genObj = (GameObject)generatedObjArray[i];
                if (selObj.name == genObj.name) {
                    objectName = selObj.name;
                    playObjectNameVO(selObj.name);
                }
            }
            for (int i = 0; i < hintLettersArray.Count; i++) {
                GameObject hintlet = (GameObject)hintLettersArray[i];
                if (selObj.name == hintlet.name) {
                    selObj.animation.Play("lettersAnim");
                    playSoundOfLetter(hintlet.name);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Starts a drag only with no other drag active, touch on and a picked collider whose parent is
    /// tagged CW_Objects. For a spawned object it stops any belt movement, records its letter for
    /// the result counters, cancels the idle hint, saves its local position for a later return and
    /// moves it to z -100 with its label hidden.
    /// </summary>
    void FingureGestures_OnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
        if (dragFingerIndex != -1 || !isTouchEnabled) {
            return;
        }

        GameObject selObj = PickObject(fingerPos);
        if (selObj != null
            && selObj.transform.parent != null && selObj.transform.parent.tag == "CW_Objects") {
            selObjectDrag = selObj;
            dragFingerIndex = fingerIndex;
            for (int i = 0; i < generatedObjArray.Count; i++) {
                GameObject genObj = (GameObject)generatedObjArray[i];
                GameObject objText = selObjectDrag.transform.parent.FindChild("ObjectText").gameObject;
                if (selObjectDrag.transform.parent.name == genObj.name) {
                    if (iTween.Count(selObjectDrag.transform.parent.gameObject) > 0) {
                        iTween.Stop(selObjectDrag.transform.parent.gameObject);
                    }
                    objectName = selObjectDrag.transform.parent.name;
                    CW_ObjectsController objController = selObjectDrag.transform.parent.GetComponent<CW_ObjectsController>();
                    playingLetter = objController.representingLetter;
                    CancelInvoke("playIdleHintSound");
                    AudioClip trackClip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.sfxPath) + "Sorting_drag");
                    CW_SoundManager.playSFX(trackClip);
                    initialPosOfDragObj = selObjectDrag.transform.parent.localPosition;
                    Vector3 storePos = selObjectDrag.transform.parent.position;
                    storePos.z = -100f;
                    selObjectDrag.transform.parent.position = storePos;
                    objText.SetActive(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only the finger that started the drag moves the object; it follows the finger on the z = 0
    /// plane, 60 units above the touch, keeping its z.
    /// </summary>
    void FingureGestures_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
        UnityEngine.Vector2 movePos = GetWorldPos(fingerPos);

        if (selObjectDrag != null && dragFingerIndex == fingerIndex && selObjectDrag.transform.parent.tag == "CW_Objects") {
            for (int i = 0; i < generatedObjArray.Count; i++) {
                GameObject genObj = (GameObject)generatedObjArray[i];
                if (selObjectDrag.transform.parent.name == genObj.name) {
                    Vector3 storePos = selObjectDrag.transform.parent.position;
                    storePos.x = movePos.x;
                    storePos.y = movePos.y + 60;
                    selObjectDrag.transform.parent.position = storePos;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Target point: the platform's x and y with the object's z, raised by half of the inner
    /// child's local y scale, e.g. platform y -150 and scale 100 give y -100. It marks the platform
    /// occupied and turns off the child's collider so the placed object can't be picked again.
    /// </summary>
    Vector3 getCorrectPlatformPosition(GameObject platform, GameObject selObject) {
        GameObject attachPos = selObject.transform.FindChild(selObject.name).gameObject;
        CW_PlatformController platController = platform.GetComponent<CW_PlatformController>();
        Vector3 final = new Vector3(platform.transform.position.x, platform.transform.position.y, selObject.transform.position.z);
        final.y = final.y + attachPos.transform.localScale.y / 2;
        if (!platController.isOccupied) {
            platController.setStatusOfPlatform(true);
        }
        attachPos.collider.enabled = false;
        return final;
    }

    /// <summary>
    /// Completion callback of animateToCorrectPlatform. The color is the second '_' segment of a
    /// platform name, e.g. Platform_Blue_2 → Blue; if no platform of the correct color is still
    /// free the section is full, so its star fades and every spawned object with the same letter
    /// plays its celebration.
    /// </summary>
    void popUpObjectWhenBothSlotMatched() {
        bool noOccupiedPlatform = true;
        for (int i = 0; i < platformsList.Count; i++) {
            GameObject platform = platformsList[i];
            CW_PlatformController platController = platform.GetComponent<CW_PlatformController>();
            string platformTag = platform.name.Split('_')[1];
            string correctPlatformTag = correctPlatform.name.Split('_')[1];
            if (platformTag == correctPlatformTag && !platController.isOccupied) {
                noOccupiedPlatform = false;
                break;
            }
        }
        if (noOccupiedPlatform) {
            CW_StarController sc = selectedStar.GetComponent<CW_StarController>();
            sc.fadeOutStar();
            for (int i = 0; i < generatedObjArray.Count; i++) {
                GameObject genObj = (GameObject)generatedObjArray[i];
                CW_ObjectsController objController = genObj.GetComponent<CW_ObjectsController>();
                if (repLetterForObject == objController.representingLetter) {
                    objController.objectCelebrationAnim();
                }
            }
        }
    }

    /// <summary>
    /// Frees a slot by finding the stored position equal to pos and removing its index string from
    /// indexArray, letting addObject reuse that slot.
    /// </summary>
    void removeObjectPositionWhenFree(Vector3 pos) {
        if (!cartHasConveyorBelt) {
            foreach (Vector3 ele in objPosition) {
                if (object.Equals(ele, pos)) {
                    int index = objPosition.IndexOf(ele);
                    indexArray.Remove(index.ToString());
                }
            }
        } else {
            foreach (Vector3 ele in objPositionWConveyorBelt) {
                if (object.Equals(ele, pos)) {
                    int index = objPositionWConveyorBelt.IndexOf(ele);
                    indexArray.Remove(index.ToString());
                }
            } 
        }
        
    }

    /// <summary>
    /// Completion callback of showNextPlatform's scale; the platform arrives as oncompleteparams.
    /// </summary>
    void setBulbBackToChildOfPlatform(UnityEngine.Object myObj) {
        GameObject platform = (GameObject)(object)(myObj);
        CW_PlatformController platController = platform.GetComponent<CW_PlatformController>();
        platController.setBulbParentToThisPlatform();
    }

    /// <summary>
    /// Finds the platform named in nameOfNextPlatform, shows it at unit scale and grows it to full
    /// size over 0.5 s; its bulb is unparented during the scale and reattached afterwards.
    /// </summary>
    void showNextPlatform() {
        foreach (GameObject eachPlate in platformsList) {
            if (eachPlate.name == nameOfNextPlatform) {
                nextPlatform = eachPlate;
                break;
            }
        }
        nextPlatform.renderer.enabled = true;
        nextPlatform.transform.localScale = new Vector3(1f, 1f, 1f);
        CW_PlatformController plateController = nextPlatform.GetComponent<CW_PlatformController>();
        plateController.setBulbParentToNull();
        iTween.ScaleTo(nextPlatform, iTween.Hash("scale", new Vector3(157.5f, 57.5f, 1.0f),
                                        "time", 0.5f,
                                        "onComplete", "setBulbBackToChildOfPlatform",
            "oncompleteparams", nextPlatform,
                                        "oncompletetarget", this.gameObject,
                                        "easetype", iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// Judges a drop. Only hits on layer 8 (mask 1 &lt;&lt; 8) count, and the loop stops at the
    /// first hit that is handled. A hit's parent is taken as a section box whose third '_' segment
    /// names its color, e.g. a box named a_b_Pink gives Pink. Hitting Conveyer_Collider returns the
    /// object to the belt; otherwise, if the object's letter is a section letter, an attempt is
    /// counted and the drop is correct when the hit box is the one mapped from that letter.
    /// </summary>
    void FingureGestures_OnDragEnd(int fingerIndex, Vector2 fingerPos) {
        if (fingerIndex == dragFingerIndex) {
            if (selObjectDrag != null && selObjectDrag.transform.parent.tag == "CW_Objects") {
                GameObject _hit = null;
                CW_ObjectsController objController = selObjectDrag.transform.parent.GetComponent<CW_ObjectsController>();
                objController.stopHeartBeatAnim();
                repLetterForObject = objController.representingLetter;
                Vector3 finalScale = selObjectDrag.transform.parent.position;
                var platPosition = finalScale;
                GameObject trigger = null;
                GameObject hitObj = null;
                Ray ray = Camera.main.ScreenPointToRay(fingerPos);
                RaycastHit[] hits;
                int layerMask = 1 << 8;
                hits = Physics.RaycastAll(ray, 10000, layerMask);
                string platName = string.Empty;
                string starName = string.Empty;
                for (int i = 0; i < hits.Length; i++) {
                    RaycastHit hitTemp = hits[i];
                    hitObj = hitTemp.transform.gameObject;
                    if (hitTemp.transform.parent != null) {
                        trigger = hitTemp.transform.parent.gameObject;
                        starName = trigger.name;
                        platName = starName.Split('_')[2];
                    }
                    if (hitObj.name == "Conveyer_Collider") {
						// Returns to its original local x and z but keeps its current height on
						// the belt.
						Vector3 posForBack = new Vector3(initialPosOfDragObj.x,selObjectDrag.transform.parent.transform.localPosition.y,initialPosOfDragObj.z);
    						moveObjectBackToConveyorBelt(selObjectDrag,posForBack);
    					break;
                    } else if (hintWithSection.ContainsKey(repLetterForObject)) {
                        questionAttempts++;
                        setLetterResultAttempts();
                        correctBox = (GameObject)hintWithSection[repLetterForObject];
                        secCrtl = correctBox.GetComponent<CW_SectionController>();
                        selectedStar = GameObject.Find("Star_" + platName);
                        if (trigger != null) {
                            string alphabetName = trigger.GetComponentInChildren<TextMesh>().gameObject.name;
                            if (correctBox.name == trigger.name) {
                                generatedObjectsList.Remove(selObjectDrag.transform.parent.gameObject);
                                removeObjectPositionWhenFree(objController.originalPos);
                                secCrtl.incrementCorrectAnswerCount();
                                currAnswerCount = secCrtl.getCorrectAnswerCount();
                                // The box's new count names the platform to fill, e.g. the second
                                // correct Pink drop targets Platform_Pink_2; with 3 per section,
                                // Platform_Pink_3 is revealed 0.5 s later.
                                nameOfCorrectPlatform = "Platform_" + platName + "_" + currAnswerCount;
                                if (objectPerSection > 1 && currAnswerCount < objectPerSection) {
                                    nameOfNextPlatform = "Platform_" + platName + "_" + (currAnswerCount + 1);
                                }
                                Debug.Log(platformsList.Count);
                                foreach (GameObject eachPlate in platformsList) {
                                    if (eachPlate.name == nameOfCorrectPlatform) {
                                        correctPlatform = eachPlate;
                                        break;
                                    }
                                }
                                CW_PlatformController platController = correctPlatform.GetComponent<CW_PlatformController>();
                                if (!platController.isOccupied) {
                                    platPosition = getCorrectPlatformPosition(correctPlatform, selObjectDrag.transform.parent.gameObject);
                                    platController.glowBulb();
                                    if (objectPerSection > 1 && currAnswerCount < objectPerSection) {
                                        Invoke("showNextPlatform", 0.5f);
                                    }
                                }
                                // Replacement spawns: on a belt that is now empty the slider
                                // restarts and one object comes after spawnTime / 2 (1.125 s),
                                // otherwise after spawnTime (2.25 s); stopping by name first keeps
                                // a single pending spawn. Without a belt a new object appears at
                                // once.
                                if (cartHasConveyorBelt) {
                                    if (generatedObjectsList.Count == 0) {
                                        cbCtrl.animation.Stop("ConveyerSliderAnim");
                                        cbCtrl.transform.position = Vector3.zero;
                                        StopCoroutine("addObjectWithDelay");
                                        StartCoroutine("addObjectWithDelay", spawnTime / 2);
                                        cbCtrl.animation.Play("ConveyerSliderAnim");
                                    } else if (generatedObjectsList.Count > 0) {
                                        StopCoroutine("addObjectWithDelay");
                                        StartCoroutine("addObjectWithDelay", spawnTime);
                                    }
                                } else {
                                    addObject();
                                    CancelInvoke("playIdleHintSound");
                                    Invoke("playIdleHintSound", 2.5f);
                                }
                                correctAttempts++;
                                setLetterResultCorrectAttempts();
                                wrongAttempts = 0;
                                animateToCorrectPlatform(selObjectDrag.transform.parent.gameObject, repLetterForObject, platPosition, 0.5f);
                                break;
                            } else if (correctBox.name != trigger.name) {
                                wrongAttempts++;
                                CancelInvoke("playIdleHintSound");
                                selObjectDrag.collider.enabled = false;
                                GameObject objText = selObjectDrag.transform.parent.FindChild("ObjectText").gameObject;
                                objText.SetActive(false);
                                addCrossSign(alphabetName, new Vector3(selObjectDrag.transform.parent.position.x + 50f,
                                                                       selObjectDrag.transform.parent.position.y,
                                                                       selObjectDrag.transform.parent.position.z));
                                objController.playFallingObjectAnimation(selObjectDrag.transform.parent.position);
                                // The fifth wrong drop in a row removes gestures and ends the
                                // question after 1.25 s; earlier ones requeue the object's name
                                // and letter at the end of the queues, free its slot and spawn a
                                // replacement.
                                if (wrongAttempts == 5) {
                                    removeFingureGesture();
                                    Invoke("loadNextQuestion", 1.25f);
                                } else {
                                    objectsArray.Add(selObjectDrag.transform.parent.name);
                                    objectsArrayLetters.Add(repLetterForObject);
                                    generatedObjectsList.Remove(selObjectDrag.transform.parent.gameObject);
                                    generatedObjArray.Remove(selObjectDrag.transform.parent.gameObject);
                                    removeObjectPositionWhenFree(objController.originalPos);
                                    if (cartHasConveyorBelt) {
                                        if (generatedObjectsList.Count == 0) {
                                            cbCtrl.animation.Stop("ConveyerSliderAnim");
                                            cbCtrl.transform.position = Vector3.zero;
                                            StopCoroutine("addObjectWithDelay");
                                            StartCoroutine("addObjectWithDelay", spawnTime / 2);
                                            cbCtrl.animation.Play("ConveyerSliderAnim");
                                        } else if (generatedObjectsList.Count > 0) {
                                            StopCoroutine("addObjectWithDelay");
                                            StartCoroutine("addObjectWithDelay", spawnTime);
                                        }
                                    } else {
                                        addObject();
                                        CancelInvoke("playIdleHintSound");
                                        Invoke("playIdleHintSound", 3.5f);
                                    }
                                }

                                break;
                            }
                        }
                    }
                }
                // A drop that hit nothing on layer 8 says the object's name, shows its label if
                // names are enabled and sends it back; on a belt it returns at local x 0 at its
                // current height.
                if (hits.Length == 0) {
                    CancelInvoke("playIdleHintSound");
                    if (showNameOfObject) {
                        GameObject objText = selObjectDrag.transform.parent.FindChild("ObjectText").gameObject;
                        objText.SetActive(true);
                    }
                    playObjectNameVO(selObjectDrag.transform.parent.name);
                    Vector3 posForBack = new Vector3(0, selObjectDrag.transform.parent.transform.localPosition.y, initialPosOfDragObj.z);
                    moveObjectBackToConveyorBelt(selObjectDrag, posForBack);
                }
                // Checked after every drop, so the last correct placement disables touch, calls
                // AGGameState.AnimateStarFromPosition at the selected star's position, and loads
                // the next question once the letter and word clips have had time to play.
                if (correctAttempts == generatedQCount) {
                    isTouchEnabled = false;
                    AGGameState.AnimateStarFromPosition(selectedStar.transform.position);
                    CancelInvoke("playIdleHintSound");
                    playSuccessSfx();
                    Invoke("loadNextQuestion", lenOfAudioList);
                }
            }
            // Drag state is cleared whatever the outcome.
            dragFingerIndex = -1;
            selObjectDrag = null;
        }
    }
}
