/*
 * Runs one sorting game: columns of stacked stones, one per value of the current question, start
 * in shuffled slots, and the player drags them sideways until they stand in ascending or
 * descending order. Start loads level data and calls generateQuestion, which works out the order
 * from the values, lays out the end blocks, slots, hint bubble, pillars and optional pinata, and
 * queues the intro audio. Drag handlers swap slot numbers between pillars, and lockCorrectShapes,
 * run on drag end and in Update, locks correct pillars from the front of pillarList and sets off
 * the character's jump onto newly locked ones. pillarList, slotList and slotList_2 are indexed
 * together; resetLevelObjects empties them and generateQuestion rebuilds them. loadNextQuestion
 * advances the saved level and then either rebuilds after a celebration clip or, on the last
 * question, makes the pinata tappable, and its third hit loads the next game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BELLERO_GameController : MonoBehaviour
{
	public GameObject homeButton;
	public GameObject worldButton;
	public Texture2D[] instructionaltextures;

	public GameObject pinataObject;
	public GameObject instructionalScreen;

	public GameObject rightBlock;
	public GameObject leftBlock;
	public GameObject ollyModelParent;

	public GameObject thoughtBubble;

	public GameObject stonePrefab;
	private GameObject stoneObj;
	public GameObject slotObject;

	/// <summary>
	/// Values of the current question, one per column in the order received; slots and pillars are
	/// named after these values.
	/// </summary>
	private ArrayList questionArray;
	/// <summary>
	/// Pillar parents built in question order, so pillarList[i] holds questionArray[i] stones and
	/// belongs in the slot named after that value.
	/// </summary>
	private ArrayList pillarList;
	/// <summary>
	/// Slot objects; after createPillarsFromStones this list is in shuffled order, so slotList[i]
	/// is the slot pillarList[i] started in.
	/// </summary>
	private ArrayList slotList;
	/// <summary>
	/// Slot number the dragged pillar held when the drag began; OnDragEnd compares against it to
	/// tell whether the drag moved the pillar to another slot.
	/// </summary>
	private int selectedSlotNumber;

	public GameObject _allPillarsParent;
	public GameObject _pillarParent;

	public int[] numberOfPillars;
	public int numberOfstoneObj;

	public int maxPillarValue;
	public int minPillarValue;

	public bool isAscendingOrder;
	private int shiftPosX;

	private Ray ray;
	private RaycastHit hit;
	private GameObject selectedPillar;
	private GameObject adjacentPillar;
	private bool hasIntroAnimationPlayed;
	private bool performJump;
	/// <summary>
	/// Seconds each instructional texture stays on screen before setTextureOfInstruction shows the
	/// next one.
	/// </summary>
	private float duration = 1.0f; //in seconds;

	private GameObject allPillarsParentObj;

	/// <summary>
	/// Vertical gap between stones, 75 for layouts whose tallest pillar has 7 or 8 stones and 100
	/// when it has fewer than 7; setOllyStateToJump also uses it to find a pillar's top. It keeps
	/// its previous value when neither case matches.
	/// </summary>
	private int multiplierForSpacing_Y;
	private List<AudioClip> listOfClips;
	//Pinata members
	public bool showPinata;
	public string pinataTextureName;
	/// <summary>
	/// Counts finished stone drags; resetLevelObjects sets it back to zero.
	/// </summary>
	private int swapCount;
	/// <summary>
	/// Questions completed since Start; generateQuestion compares it with questionLimit to decide
	/// whether the current question is the pinata one.
	/// </summary>
	private int questionPlayedCount;
	private int questionLimit;

	/// <summary>
	/// Finger that is dragging, or -1 while no drag runs; drag-begin ignores other fingers until
	/// drag-end puts it back to -1.
	/// </summary>
	public int dragFingerIndex = -1;
	private bool isIntroAnimProcessing = true;
	private BELLERO_DataManager dataManager;
	private GameObject pinataPivot;
	private GameObject pinata;
	private int pinataHitCount;
	private bool isTouchEnabled;
	private bool showHint;
	private int timePressure;
	private int crackCount;

	/// <summary>
	/// Length of the last non-pinata celebration clip; loadNextQuestion waits this long before
	/// rebuilding.
	/// </summary>
	private float correctClipLength;

	/// <summary>
	/// Number of columns in the current question, equal to questionArray.Count.
	/// </summary>
	private int NO_Of_Columns;

	/// <summary>
	/// Unshuffled copy of the slots. For a question already in order it runs from smallest to
	/// largest value in both orders. Slot lookups by name and lockCorrectShapes rely on this fixed
	/// order.
	/// </summary>
	ArrayList slotList_2;
	private AudioSource stoneSlidingAS;

	/// <summary>
	/// Set once the restart after the pillars fall has run, so the per-pillar tween callbacks
	/// restart the question only once; generateQuestion clears it.
	/// </summary>
	private bool firstPillarDown;
	private bool allCracked;

	/// <summary>
	/// X position for the pinata, set by the block-layout tables; combinations they do not list
	/// leave the previous value.
	/// </summary>
	private float pinataXPosition;

	// Use this for initialization
	void Start () 
	{
		// A separate source, so the sliding sound can be checked with isPlaying and is not
		// restarted on every swap.
		stoneSlidingAS = gameObject.AddComponent<AudioSource>();
		addFingureGestures();
		// Random.Range with ints excludes the upper bound, so either two or three questions are
		// played.
		questionLimit = UnityEngine.Random.Range(2,4);
		dataManager = new BELLERO_DataManager(AGGameIndex.k_ShapeSortBySize);
		dataManager.fetchLevelData();
		showHint = dataManager.isShowHint();
		timePressure = dataManager.whatsTheTimePressure();
		UnityEngine.Debug.Log ("Time Pressure:" + timePressure);
		setTexturesOfPillars ();
		generateQuestion();
	}

	/// <summary>
	/// Gives both end blocks the same pillar texture; loadNextQuestion and
	/// restartQuestionAfterCracks call it again before each rebuild.
	/// </summary>
	private void setTexturesOfPillars()
	{
		rightBlock.renderer.material.mainTexture = 
				LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pillarPath + "Pillar-extended-hd") as Texture;

		leftBlock.renderer.material.mainTexture =
				LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pillarPath + "Pillar-extended-hd") as Texture;
	}

	/// <summary>
	/// Unsubscribes first, so repeated calls never register a handler twice; removing a delegate
	/// that was never added does nothing in C#.
	/// </summary>
	public void addFingureGestures()
	{
		removeFingureGesture();
		UnityEngine.Debug.Log ("add FG");
		isTouchEnabled = true;
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnTap += FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin += FingureGestures_OnDragBegin;
		FingerGestures.OnFingerDragMove += FingureGestures_OnDragMove;
		FingerGestures.OnFingerDragEnd += FingureGestures_OnDragEnd;
	}

	/// <summary>
	/// Chooses one of two pinata textures and, only on the pinata question, spawns the pinata above
	/// the right block with its collider off, so taps cannot reach it until loadNextQuestion turns
	/// the collider on.
	/// </summary>
	private void showPinataOnScreen()
	{
		int yAxis_Value = 0;
		string[] pinataArray = new string[2];

		pinataArray[0] = "Pinata_01_1";
		pinataArray[1] = "Pinata_02";
		int randomNumber = UnityEngine.Random.Range(0,2);
		pinataTextureName = pinataArray[randomNumber];

		if(showPinata)
		{
			pinataPivot = (GameObject)Instantiate(pinataObject, pinataObject.transform.position, Quaternion.identity);
			pinata = pinataPivot.transform.FindChild("Pinata").gameObject;
			pinata.collider.enabled = false;

			pinata.renderer.material.mainTexture = 
					LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pinataPath + pinataTextureName) as Texture;

			// Each texture has its own vertical offset; texture 0 sits 10 units higher.
			if (randomNumber == 0) {
				yAxis_Value = 365;
			} else {
				yAxis_Value = 355;
			}

			// Height follows the right block: its y plus its y scale, minus 30, plus the texture
			// offset. For example, a block at y -190 with scale 400 and texture 1 gives -190 + 400
			// - 30 + 355 = 535.
			pinataPivot.transform.position = 
				new Vector3(pinataXPosition, 
					rightBlock.transform.position.y + rightBlock.transform.localScale.y - 30f + yAxis_Value,
					rightBlock.transform.position.z - 25f);
		}
	}

	/// <summary>
	/// Builds a whole question, and the order of the calls matters. getOrderOfPillars must run
	/// first, because it sets isAscendingOrder and maxPillarValue, which the block layout, the slot
	/// layout and the stone sizing read. The slots must exist before createPillarsFromStones places
	/// pillars in them. The block layout sets pinataXPosition, which showPinataOnScreen reads.
	/// </summary>
	private void generateQuestion()
	{
		firstPillarDown = false;
		// Starts the idle prompt loop, which repeats every 10 seconds until Update or OnDragEnd
		// cancels it by name.
		Invoke("playInitialIdleSound", 10f);
		questionArray = dataManager.fetchNextQuestionData();
		pillarList = new ArrayList();
		slotList = new ArrayList();

		// With questionLimit 3 this is true on the third question (count 2), and finishing that
		// question takes the count to 3, the limit.
		if(questionPlayedCount == questionLimit - 1)
		{
			showPinata = true;
		}

		getOrderOfPillars(questionArray);
		NO_Of_Columns = questionArray.Count;
		string pillarOrder;

		if(isAscendingOrder)
		{
			ascendingOrder_PositionOfBlocks();
			pillarOrder = "ScrollGame_REFERENTBUBBLE-ascending-b";
		}
		else
		{	
			descendingOrder_PositionOfBlocks();
			pillarOrder = "ScrollGame_REFERENTBUBBLE-descending";
		}

		setPositionOfBlocks();
		createThoughtBubble(pillarOrder);
		createPillarsFromStones();
		// Runs after the block layout, which is what sets pinataXPosition.
		showPinataOnScreen();
		playIntroSound();
	}

	public void playPinataHitSound()
	{
		if (showPinata) 
		{
			AudioClip hitSound = 
				(AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "pinata-hit");
			BELLERO_SoundManager.playSFX(hitSound);
		}
	}

	private void playSoundForPinata()
	{
		listOfClips = new List<AudioClip>();	

		listOfClips.Add((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "stairway_finale_1"));
		BELLERO_SoundManager.playAudioList(listOfClips);	
	}

	/// <summary>
	/// The pinata question plays only the finale clip; any other question queues the intro clip
	/// followed by the to-do clip.
	/// </summary>
	private void playIntroSound()
	{
		AudioClip introClip;
		AudioClip toDoClip;
		float totalClipLength = 0f;
		if(showPinata)
		{
			playSoundForPinata();
		}
		else
		{
			string[] audioNames = {	"stairway_intro_1",
									"stairway_intro_2"
								 };

			listOfClips = new List<AudioClip>();	

			introClip = 
				(AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + audioNames[0]);
			
			toDoClip = 
				(AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + audioNames[1]);

			listOfClips.Add(introClip);
			listOfClips.Add(toDoClip);

			totalClipLength = introClip.length + toDoClip.length;
			BELLERO_SoundManager.playAudioList(listOfClips);
		}
	}

	/// <summary>
	/// Plays the hint and schedules itself again, so it repeats every 5 seconds until cancelled by
	/// name.
	/// </summary>
	private void introAnimationVO()
	{
		playHintSound();
		Invoke("introAnimationVO", 5f);
	}

	private void playHintSound()
	{
		listOfClips = new List<AudioClip>();
		listOfClips.Add((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "stairway_todo_1"));

		BELLERO_SoundManager.playAudioList(listOfClips);
	}

	/// <summary>
	/// Prompt that schedules itself again every 10 seconds: the finale clip on the pinata question,
	/// the to-do hint otherwise.
	/// </summary>
	private void playInitialIdleSound()
	{
		if(showPinata)
		{
			playSoundForPinata();
		}
		else
		{
			playHintSound();
		}

		Invoke ("playInitialIdleSound", 10f);
	}

	private void playIdleSound()
	{
	}

	/// <summary>
	/// Sets the clip every time but starts playback only when nothing is already playing, so quick
	/// successive swaps do not cut the sound off.
	/// </summary>
	private void playStoneSlidingSound()
	{
		AudioClip stoneSlideOff = 
				(AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "stone-slideoff");

		stoneSlidingAS.clip = stoneSlideOff;
		stoneSlidingAS.playOnAwake = true;
		if(!stoneSlidingAS.isPlaying)
			stoneSlidingAS.Play();
	}

	/// <summary>
	/// The clip name is "number_" plus the given name; for example, "3" loads number_3.
	/// </summary>
	public void playPillarNumberSound(string nameOfPillar)
	{
		listOfClips = new List<AudioClip>();
		listOfClips.Add((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "number_" + nameOfPillar));
		BELLERO_SoundManager.playAudioList(listOfClips);
	}

	public void playPinataTapSound()
	{
		listOfClips = new List<AudioClip>();	
		listOfClips.Add((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "stairway_win_2"));

		BELLERO_SoundManager.playAudioList(listOfClips);	
	}

	private void playCrackStoneSound()
	{
		listOfClips = new List<AudioClip>();
		listOfClips.Add((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "stairway_hurry_1"));		

		BELLERO_SoundManager.playAudioList(listOfClips);
	}

	/// <summary>
	/// The pinata question plays one fixed clip and leaves correctClipLength unchanged. Otherwise
	/// one of all_correct_1 to all_correct_3 is picked (the int Range excludes 4), and its length
	/// is stored for the rebuild delay in loadNextQuestion.
	/// </summary>
	private void playCelebrationSound()
	{
		if (showPinata) 
		{
			listOfClips = new List<AudioClip> ();
			listOfClips.Add ((AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource (BELLERO_Constants._soundsPath + "celebrationOld"));

			BELLERO_SoundManager.playAudioList (listOfClips);
		} else 
		{
			int randomTrivial = UnityEngine.Random.Range(1,4);
			AudioClip clipPlaying = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "all_correct_" + randomTrivial.ToString());
			correctClipLength = clipPlaying.length;
		
			listOfClips = new List<AudioClip> ();
			listOfClips.Add(clipPlaying);
			BELLERO_SoundManager.playAudioList(listOfClips);
		}
	}

	/// <summary>
	/// Cancels the pending playIdleSound timer that initializeIdleSound schedules.
	/// </summary>
	public void cancelIdleSound()
	{
		CancelInvoke("playIdleSound");
	}

	public void initializeIdleSound()
	{
		Invoke("playIdleSound", 10f);
	}

	/// <summary>
	/// Tears down the current question. Destroying allPillarsParentObj removes the pillars and
	/// slots, because createPillarsFromStones parented both to it. While pillarList is empty,
	/// Update returns early until generateQuestion fills the list again.
	/// </summary>
	private void resetLevelObjects()
	{
		firstPillarDown = false;
		//resetting
		Destroy(allPillarsParentObj);

		// Both lists hold NO_Of_Columns entries, so one index clears both.
		for(int i=pillarList.Count-1;i>=0;i--)
		{
			pillarList.RemoveAt(i);
			slotList.RemoveAt(i);
		}

		if(thoughtBubble != null)
		{
			Destroy(thoughtBubble);
		}
		
		//Assigning Inital State to Olly
		BELLERO_OllyAnimations ollyClips = ollyModelParent.GetComponentInChildren<BELLERO_OllyAnimations>();
		// dropOllyWithAllPillars moves Olly down only when this value is not 0.
		ollyClips.currentPillarName = 0;
		swapCount = 0;
		pinataHitCount = 0;

		if(pinataPivot != null)
			Destroy(pinataPivot);
	}

	/// <summary>
	/// Ends the pinata round: it turns touch off, plays the celebration, sets Olly to idle, and
	/// calls callNextGame after 2.25 seconds.
	/// </summary>
	public void switchGameAfterPinata()
	{
		removeFingureGesture();
		playCelebrationSound ();

		BELLERO_OllyAnimations ollyClips = ollyModelParent.GetComponentInChildren<BELLERO_OllyAnimations>();
		ollyClips.ollyAnimState = BELLERO_OllyStates.idle;
		ollyClips.currentPillarName = 0;
		Invoke ("callNextGame", 2.25f);
	}

	public void playPinataWobbleAnim()
	{
		BELLERO_PinataController pinataController = pinata.GetComponent<BELLERO_PinataController>();		
		pinataController.stopPinataSwing();
		pinataController.scale_Up();
	}

	private void callNextGame()
	{
		BELLERO_PinataController pinataController = pinata.GetComponent<BELLERO_PinataController>();	
		pinataController.destroyGiftParticles();

		if (ollyModelParent != null) 
		{
			ollyModelParent.SetActive(false);
		}

		AGGameState.loadNextGameInLoop(AGGameIndex.k_ShapeSortBySize);
	}

	/// <summary>
	/// Moves past a solved question. The level index cycles through 0..11 and is saved to
	/// PlayerPrefs before the level data is reloaded. If the question that reaches questionLimit
	/// has the pinata, the only step is enabling the pinata's collider, and the round then ends
	/// through taps. On an ordinary question the celebration plays and four rebuild steps are
	/// scheduled. When the pinata is shown but the limit is not reached, neither branch runs.
	/// </summary>
	public void loadNextQuestion()
	{
		questionPlayedCount++;

		// Level 11 wraps to 0, so 10 becomes 11 and 11 becomes 0.
		if(dataManager.currentLevel == 11)
		{
			dataManager.currentLevel = 0;
			PlayerPrefs.SetInt("BELLERO_CurrentLevel", dataManager.currentLevel);
			dataManager.fetchLevelData ();
		}
		else
		{
			dataManager.currentLevel ++;
			PlayerPrefs.SetInt("BELLERO_CurrentLevel", dataManager.currentLevel);
			dataManager.fetchLevelData ();
		}

		if(questionPlayedCount == questionLimit && showPinata)
		{
			// Picking needs a collider, so the pinata becomes tappable only from this point.
			pinata.collider.enabled= true;
		}
		else if(!showPinata)
		{
			playCelebrationSound();

			// All four steps use the same delay, correctClipLength, which playCelebrationSound has
			// just set.
			Invoke ("setTexturesOfPillars", correctClipLength);
			Invoke("resetLevelObjects", correctClipLength);
			Invoke("generateQuestion", correctClipLength);
			Invoke("addFingureGestures", correctClipLength);			
		}
	}

	private void disableInstructionalScreen()
	{
		instructionalScreen.SetActive(false);
		CancelInvoke("disableInstructionalScreen");
	}

	/// <summary>
	/// Coroutine that cycles through the instructional textures without end, one every duration
	/// seconds; the index wraps by modulo, so 3 textures show as 0, 1, 2, 0 and so on.
	/// </summary>
	IEnumerator setTextureOfInstruction()
	{
		int textureIndex = 0;

		while(true)
		{
			instructionalScreen.renderer.material.mainTexture = instructionaltextures[textureIndex];
			textureIndex = (textureIndex + 1) % instructionaltextures.Length;
			yield return new WaitForSeconds(duration);
		}
	}

	private void introAnimationForInstructions()
	{
		instructionalScreen.SetActive(true);
		StartCoroutine("setTextureOfInstruction");
	}

	/// <summary>
	/// Draws random elements from _list until it is empty and returns them in the order drawn. The
	/// argument is emptied in the process, so callers must use the returned list.
	/// </summary>
	private ArrayList ShuffleList(ArrayList _list)
	{
		ArrayList newList = new ArrayList();

		while(_list.Count>0)
		{
			int randomIndex = UnityEngine.Random.Range(0,_list.Count);
			newList.Add(_list[randomIndex]);
			_list.RemoveAt(randomIndex);
		}

		return newList;
	}

	private void createThoughtBubble(string refTextureName)
	{
		// With hints off, thoughtBubble stays null; the tap handler and the destroy calls test for
		// null before using it.
		if(!showHint)
		{
			thoughtBubble = null;
			return;
		}
		thoughtBubble =	(GameObject)Instantiate((GameObject)
							LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._prefabsPath + "refBubble"), Vector3.zero, Quaternion.identity);
		GameObject refTextureObj = thoughtBubble.transform.FindChild("Referent").gameObject;

		refTextureObj.renderer.material.mainTexture = 
			LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._refPath + refTextureName) as Texture;

		// The bubble is offset from Olly: 100 right and 75 up when ascending, 120 right at the
		// same height when descending.
		if(isAscendingOrder)
		{
			thoughtBubble.transform.position = 
				new Vector3(ollyModelParent.transform.position.x + 100f, ollyModelParent.transform.position.y + 75f, ollyModelParent.transform.position.z);
		}
		else 
		{
			thoughtBubble.transform.position = 
				new Vector3(ollyModelParent.transform.position.x + 120f, ollyModelParent.transform.position.y, ollyModelParent.transform.position.z);
		}
	}

	/// <summary>
	/// Sets isAscendingOrder and the min and max values by comparing neighbouring pairs. Each
	/// increasing pair sets ascending with min = first and max = last. The first pair that does not
	/// increase sets descending with max = first and min = last, and ends the loop. For example,
	/// [2,3,4] gives ascending with min 2 and max 4, and [5,4,3] gives descending with max 5 and
	/// min 3. A one-value question leaves all three fields unchanged.
	/// </summary>
	private void getOrderOfPillars(ArrayList questionArrayList)
	{
		for(int i=0;i<questionArrayList.Count-1;i++)
		{
			int currentPillarNo = BELLERO_Constants.GetAsInt(questionArrayList[i]);
			int nextPillarNo = BELLERO_Constants.GetAsInt(questionArrayList[i+1]);

			if(currentPillarNo < nextPillarNo)
			{
				isAscendingOrder = true;
				minPillarValue = BELLERO_Constants.GetAsInt(questionArrayList[0]);
				maxPillarValue = BELLERO_Constants.GetAsInt(questionArrayList[questionArrayList.Count-1]);
			}
			else 
			{
				isAscendingOrder = false;
				maxPillarValue = BELLERO_Constants.GetAsInt(questionArrayList[0]);
				minPillarValue = BELLERO_Constants.GetAsInt(questionArrayList[questionArrayList.Count-1]);
				break;
			}
		}
	}

	//Setting Position of Slots
	private void setPositionOfBlocks()
	{
		// Slot x is shiftBy * (i+1) + shiftPosX; for example, 3 columns give -100, 25 and 150,
		// while 7 or 8 columns use a 90-unit step. A column count outside 3..8 gives shiftBy 0,
		// which puts every slot at shiftPosX's previous value.
		int shiftBy;
		switch(NO_Of_Columns)
		{
			case 3: shiftPosX = -225;
					shiftBy = 125;
					break;
			
			case 4: shiftPosX = -275;
					shiftBy = 125;
					break;
			
			case 5: shiftPosX = -350;
					shiftBy = 125;
					break;

			case 6: shiftPosX = -420;
					shiftBy = 125;
					break;

			case 7: shiftPosX = -375;
					shiftBy = 90;
					break;

			case 8: shiftPosX = -450;
					shiftBy = 90;
					break;
		
			default: shiftBy = 0;
					break;
		}

		// Both branches put slot i at the x for index i. The descending branch only adds them in
		// reverse, so for a descending question slotList also runs from smallest value to largest.
		if(isAscendingOrder)
		{
			for(int i=0;i<NO_Of_Columns;i++)
			{
				GameObject newSlot = Instantiate(slotObject) as GameObject; 
				
				newSlot.name = questionArray[i].ToString();
				// Every slot sits on the same baseline, at y -425 and z 700.
				newSlot.transform.position = new Vector3((shiftBy * (i+1)) + shiftPosX , -425, 700);
				slotList.Add(newSlot);
			}
		}
		else
		{
			for(int i=NO_Of_Columns-1;i>=0;i--)
			{
				GameObject newSlot = Instantiate(slotObject) as GameObject; 
				
				newSlot.name = questionArray[i].ToString();
				newSlot.transform.position = new Vector3((shiftBy * (i+1)) + shiftPosX , -425, 700);
				slotList.Add(newSlot);
			}
		}
	}

	/// <summary>
	/// Hand-tuned table placing the two end blocks and setting the pinata x for ascending layouts.
	/// The left block stays low and the right block rises with the tallest pillar; for example, 5
	/// columns with max 5 put the right block at y -275. Combinations not listed leave the blocks
	/// and pinataXPosition where they were.
	/// </summary>
	private void ascendingOrder_PositionOfBlocks()
	{
		if(NO_Of_Columns == maxPillarValue)
		{
			if(maxPillarValue == 3)
			{
				pinataXPosition = 470f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 508;
				vector.y = -475f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -460f;
				vector_1.y = -700f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 4)
			{
				pinataXPosition = 480f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 520;
				vector.y = -375f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -460f;
				vector_1.y = -700f;
				leftBlock.transform.position = vector_1;	
			}
			else if(maxPillarValue == 5)
			{
				pinataXPosition = 500f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 550f;
				vector.y = -275f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -520f;
				vector_1.y = -700f;
				leftBlock.transform.position = vector_1;				
			}
			else if(maxPillarValue == 6)
			{
				pinataXPosition = 500f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 585f;
				vector.y = -190f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -560f;
				vector_1.y = -700f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 7)
			{
				pinataXPosition = 485f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 500f;
				vector.y = -250f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -540f;
				vector_1.y = -710f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 8)
			{
				pinataXPosition = 495f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 525f;
				vector.y = -190f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -600f;
				vector_1.y = -710f;
				leftBlock.transform.position = vector_1;
			}
		}
		else if(NO_Of_Columns == 3)
		{
			if(maxPillarValue == 6)
			{
				pinataXPosition = 450f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 475f;
				vector.y = -190f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -450f;
				vector_1.y = -400f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 7)
			{
				pinataXPosition = 450f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 475f;
				vector.y = -250f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -452.5f;
				vector_1.y = -415f;
				leftBlock.transform.position = vector_1;

			}
		}
		else if(NO_Of_Columns == 4)
		{
			if(maxPillarValue == 6)
			{
				pinataXPosition = 475f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 500f;
				vector.y = -190f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -455f;
				vector_1.y = -300f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 7)
			{
				pinataXPosition = 475f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 500f;
				vector.y = -250f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -455f;
				vector_1.y = -500f;
				leftBlock.transform.position = vector_1;
			}
		}
		else if(NO_Of_Columns == 5)
		{
			if(maxPillarValue == 8)
			{
				pinataXPosition = 475f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 500f;
				vector.y = -200f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -545f;
				vector_1.y = -700f;
				leftBlock.transform.position = vector_1;
			}
		}
		else if(NO_Of_Columns == 6)
		{
			if(maxPillarValue == 8)
			{
				pinataXPosition = 550f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 575f;
				vector.y = -210f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -545f;
				vector_1.y = -700f;
				leftBlock.transform.position = vector_1;
			}
		}
		// Olly stands on the left block, 125 right of its centre and half its y scale plus 92.5
		// above its centre. For example, a block at y -700 with scale 400 gives -700 + 200 + 92.5
		// = -407.5.
		ollyModelParent.transform.position = new Vector3(leftBlock.transform.position.x + 125f, 
		                          leftBlock.transform.position.y + (leftBlock.transform.localScale.y/2f) + (92.5f), 
		                          ollyModelParent.transform.position.z);
	}

	/// <summary>
	/// Mirror of the ascending table: the left block, where Olly is placed, is raised to the high
	/// end and the right block is lowered.
	/// </summary>
	private void descendingOrder_PositionOfBlocks()
	{

		float ollyPos_Y = 92.5f;
		if(NO_Of_Columns == maxPillarValue)
		{
			if(maxPillarValue == 3)
			{
				pinataXPosition = 470f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 508;
				vector.y = -700f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -460f;
				vector_1.y = -475f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 4)
			{
				pinataXPosition = 480f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 520;
				vector.y = -700f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -460f;
				vector_1.y = -375f;
				leftBlock.transform.position = vector_1;	
			}
			else if(maxPillarValue == 5)
			{
				pinataXPosition = 500f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 550f;
				vector.y = -700f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -520f;
				vector_1.y = -275f;
				leftBlock.transform.position = vector_1;				
			}
			else if(maxPillarValue == 6)
			{
				pinataXPosition = 500f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 585f;
				vector.y = -700f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -560f;
				vector_1.y = -190f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 7)
			{
				pinataXPosition = 485f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 500f;
				vector.y = -710f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -540f;
				vector_1.y = -250f;
				leftBlock.transform.position = vector_1;
			}
			else if(maxPillarValue == 8)
			{
				pinataXPosition = 495f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 525f;
				vector.y = -710f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -600f;
				vector_1.y = -205f;
				leftBlock.transform.position = vector_1;
				// Only the layout with 8 columns and max 8 lifts Olly to 95 instead of 92.5.
				ollyPos_Y = 95f;
			}
		}
		else if(NO_Of_Columns == 3)
		{
			if(maxPillarValue == 6)
			{
				pinataXPosition = 450f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 475f;
				vector.y = -400f;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -450f;
				vector_1.y = -190f;
				leftBlock.transform.position = vector_1;
			}
		}
		else if(NO_Of_Columns == 4)
		{
			if(maxPillarValue == 6)
			{
				pinataXPosition = 475f;
				Vector3 vector = rightBlock.transform.position;
				vector.x = 500f;
				vector.y = -495;
				rightBlock.transform.position = vector;

				Vector3 vector_1 = leftBlock.transform.position;
				vector_1.x = -455f;
				vector_1.y = -190f;
				leftBlock.transform.position = vector_1;
			}
		}
		
		ollyModelParent.transform.position = new Vector3(leftBlock.transform.position.x + 125f, 
		                                                 leftBlock.transform.position.y + (leftBlock.transform.localScale.y/2f) + (ollyPos_Y), 
		                                                 ollyModelParent.transform.position.z);
	}

	/// <summary>
	/// Checks only the first element: true when it is smaller than both the second and the last
	/// element, false for lists shorter than two. For example, [3,5,4] gives true and [4,3,5] gives
	/// false. With 3 columns, true means the smallest value comes first, so the first pillar would
	/// start in its own slot.
	/// </summary>
	bool listOrderIfAscending(ArrayList _list)
	{
		for(int i=0;i<_list.Count;i++)
		{
			if(i+1 >= _list.Count)
				break;

			GameObject currentObject = (GameObject)_list[i];
			GameObject nextObject = (GameObject)_list[i+1];
			GameObject lastObject = (GameObject)_list[_list.Count-1];

			int currentObjectValue = int.Parse(currentObject.name);
			int nextObjectValue = int.Parse(nextObject.name);
			int lastObjectValue = int.Parse(lastObject.name);
			
			if(currentObjectValue < nextObjectValue && currentObjectValue < lastObjectValue)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return false;
	}

	/// <summary>
	/// The same first-element test with the comparisons reversed: true when the first element is
	/// larger than both the second and the last, as in [5,3,4]. With 3 columns that means the
	/// largest value, which pillar 0 carries in a descending question, is already in place.
	/// </summary>
	bool listOrderIfDescending(ArrayList _list)
	{
		for(int i=0;i<_list.Count;i++)
		{
			if(i+1 >= _list.Count)
				break;
			
			GameObject currentObject = (GameObject)_list[i];
			GameObject nextObject = (GameObject)_list[i+1];
			GameObject lastObject = (GameObject)_list[_list.Count-1];
			
			int currentObjectValue = int.Parse(currentObject.name);
			int nextObjectValue = int.Parse(nextObject.name);
			int lastObjectValue = int.Parse(lastObject.name);
			
			if(currentObjectValue > nextObjectValue && currentObjectValue > lastObjectValue)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		return false;
	}

	//Creating Columns (with inital position) and also locating columns to their slots
	private void createPillarsFromStones()
	{
		// Builds one pillar per question value from that many stones, shuffles the slots, and puts
		// pillar i in shuffled slot i. Pillars and slots are parented to allPillarsParentObj so
		// that resetLevelObjects can destroy them together.
		allPillarsParentObj = (GameObject)Instantiate(_allPillarsParent, Vector3.zero, Quaternion.identity);
		for(int i=0;i<NO_Of_Columns;i++)
		{
			GameObject parentPillar = (GameObject)Instantiate(_pillarParent, _pillarParent.transform.position, Quaternion.identity);
			int getStoneNoInTheColumn = BELLERO_Constants.GetAsInt(questionArray[i]);
			for(int stone_No=1;stone_No<=getStoneNoInTheColumn;stone_No++)
			{
				stoneObj = (GameObject)Instantiate(stonePrefab, stonePrefab.transform.position, Quaternion.identity);
				BELLERO_StoneController stoneControllerScript = stoneObj.GetComponent<BELLERO_StoneController>();
				stoneControllerScript.setTextureWithLowOpacity(0.75f);

				// Layouts whose tallest pillar has 7 or 8 stones use 77-unit stones spaced 75
				// apart; a tallest pillar below 7 uses 102-unit stones spaced 100 apart. Any other
				// case keeps the prefab's scale and the previous spacing.
				if(NO_Of_Columns >= 3 && (maxPillarValue >= 7 && maxPillarValue <= 8))
				{
					stoneObj.transform.localScale = new Vector3(77f, 77f, 1f);
					multiplierForSpacing_Y = 75;
				}
				else if(maxPillarValue < 7)
				{
					stoneObj.transform.localScale = new Vector3(102f, 102f, 1f);
					multiplierForSpacing_Y = 100;
				}
				
				// Set while the stone has no parent, so this is its world position, with stone n
				// placed n spacings up (stone 3 is at y 300 with spacing 100). Parenting keeps
				// that position, and the stone then moves with its pillar onto the slot.
				stoneObj.transform.localPosition = new Vector3(0, multiplierForSpacing_Y*stone_No, 700);

				stoneObj.transform.parent = parentPillar.transform;

				//Setting the topNo on every pillar
				if(stone_No == getStoneNoInTheColumn)
				{
					string pillarNumber = stone_No.ToString();
					GameObject labelObject = parentPillar.transform.FindChild("Label").gameObject;
					labelObject.renderer.material.mainTexture =
							(LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pillarLabelsPath + pillarNumber)) as Texture;
					
					BELLERO_LabelController labelController = labelObject.GetComponent<BELLERO_LabelController>();
					labelController.myLabelNumber = pillarNumber;

					Vector3 vector = labelObject.transform.position;
					// The label takes the top stone's position, but with z 690, 10 less than the
					// stones' 700.
					vector = stoneObj.transform.position;
					vector.z = 690;
					labelObject.transform.position = vector;

					//Setting the column name
					parentPillar.name = pillarNumber;
				}
			}
			pillarList.Add(parentPillar);
		}

		//Shuffling the pillarList order with slotList
		slotList_2 = (ArrayList)slotList.Clone();
		
		slotList = ShuffleList(slotList);
		if(isAscendingOrder)
		{
			// Shuffles again for as long as the order check flags the result; with 3 columns this
			// keeps the first pillar out of its own slot.
			while(listOrderIfAscending(slotList))
			{
				slotList = ShuffleList(slotList);
			}
		}
		else
		{
			while(listOrderIfDescending(slotList))
			{
				slotList = ShuffleList(slotList);
			}
		}

		for(int i=0;i<NO_Of_Columns;i++)
		{
			GameObject currentPillar = (GameObject)pillarList[i];
			GameObject slot = (GameObject)slotList[i];
			
			currentPillar.transform.position = slot.transform.position;

			slot.transform.parent = allPillarsParentObj.transform;
			currentPillar.transform.parent = allPillarsParentObj.transform;

			BELLERO_Pillars pillarControllerScript = currentPillar.GetComponent<BELLERO_Pillars>();
			// Slot names are question values, so a pillar is in place exactly when mySlotNumber
			// equals its own value.
			pillarControllerScript.mySlotNumber = int.Parse(slot.name);
		}
	}


	//Remove All Colliders from Stone
	public void removeAllCollidersFromStone()
	{
		// Switches off the pillar and label colliders on every pillar, so nothing can be picked
		// any more.
		for(int i=0;i<pillarList.Count;i++)
		{
			GameObject currentColumn = (GameObject)pillarList[i];
			GameObject labelObject = currentColumn.transform.FindChild("Label").gameObject;

			BELLERO_Pillars pillarControllerScript = currentColumn.GetComponent<BELLERO_Pillars>();
			BELLERO_LabelController labelContollerScript = labelObject.GetComponent<BELLERO_LabelController>();

			pillarControllerScript.disableBoxColliders();
			labelContollerScript.disableLabelCollider();
		}
	}

	/// <summary>
	/// Matches pillars by name, which is the pillar's value, and stops at the first match.
	/// </summary>
	public void removeAllCollidersFromSpecificPillar(string pillarName)
	{
		for(int i=0;i<pillarList.Count;i++)
		{
			GameObject currentPillar = (GameObject)pillarList[i];
			GameObject labelObject = currentPillar.transform.FindChild("Label").gameObject;
			if(currentPillar.name == pillarName)
			{
				BELLERO_Pillars pillarControllerScript = currentPillar.GetComponent<BELLERO_Pillars>();
				BELLERO_LabelController labelContollerScript = labelObject.GetComponent<BELLERO_LabelController>();
				pillarControllerScript.disableBoxColliders();
				labelContollerScript.disableLabelCollider();
				break;
			}
		}
	}

	/// <summary>
	/// droppedPillars calls this once for every falling pillar, but the firstPillarDown guard lets
	/// only the first call through. It clears the level, turns touch back on and builds a question
	/// again after 2 seconds; generateQuestion then clears the flag.
	/// </summary>
	public void restartQuestionAfterCracks()
	{
		if(!firstPillarDown)
		{
			UnityEngine.Debug.Log("Reload the question again");
			resetLevelObjects();
			setTexturesOfPillars ();
			addFingureGestures();
			Invoke("generateQuestion", 2f);
			firstPillarDown = true;
		}
	}

	//Call on Cracking of stones
	//Drop Pillars
	public void dropOllyWithAllPillars()
	{
		// Each pillar's tweens are stopped and it sinks 500 units at a random speed between 75 and
		// 100, calling droppedPillars on this object when it arrives. Olly sinks with them only
		// when standing on a pillar, at the speed drawn for the last pillar.
		UnityEngine.Debug.Log("Drop all pillars into water");
		float speedForFalling = 0;
		for(int i=0;i<pillarList.Count;i++)
		{
			speedForFalling = UnityEngine.Random.Range(75f, 100f);
			GameObject currentPillar = (GameObject)pillarList[i];
			iTween.Stop(currentPillar);
			Vector3 currentPillarPos = currentPillar.transform.position;
			currentPillarPos.y = currentPillarPos.y - 500;
			iTween.MoveTo(currentPillar, iTween.Hash("position", currentPillarPos, 
			                                         "speed", speedForFalling,
			                                         "onComplete", "droppedPillars",
			                                         "oncompletetarget", gameObject,
			                                         "easetype", iTween.EaseType.linear));
		}

		BELLERO_OllyAnimations ollyClips = ollyModelParent.GetComponentInChildren<BELLERO_OllyAnimations>();
		if(ollyClips.currentPillarName != 0)
		{
			iTween.MoveTo(ollyModelParent, 
			              iTween.Hash("position", 
			            		 new Vector3(ollyModelParent.transform.position.x, ollyModelParent.transform.position.y - 500, 
			              ollyModelParent.transform.position.z),
			              			"speed", speedForFalling,
			              			"easetype", iTween.EaseType.linear));
		}
	}

	private void droppedPillars()
	{
		// Goes through the controller found on the main camera.
		BELLERO_GameController gameScript = Camera.main.camera.GetComponent<BELLERO_GameController>();
		gameScript.restartQuestionAfterCracks();
	}

	//call to make Pillar Jump to set point
	private void setOllyStateToJump()
	{
		// Collects a landing point for each locked pillar that has not been jumped on yet and
		// marks it, so later calls skip it. If Olly is not already jumping, it switches on the
		// labels of the locked pillars and hands the points to Olly.
		if(thoughtBubble != null)
		{
			Destroy(thoughtBubble);
		}

		ArrayList jumpPositions = new ArrayList();
		BELLERO_OllyAnimations ollyClips = ollyModelParent.GetComponentInChildren<BELLERO_OllyAnimations>();

		int ollyTopPositionFactor = 0;
		for(int i=0;i<NO_Of_Columns;i++)
		{
			int no = 0;
			GameObject pillar = (GameObject)pillarList[i];
			BELLERO_Pillars pillarControllerScript = pillar.GetComponent<BELLERO_Pillars>();
			if(pillarControllerScript.checkIfPillarLocked())
			{
				if(!pillarControllerScript.jumpPerformed)
				{
					UnityEngine.Debug.Log("JumpOnPillar:" + pillarControllerScript.myPillarNumber);

					pillarControllerScript.jumpPerformed = true;

					iTween.Stop(pillar);
					Vector3 jumpPosition = pillarControllerScript.myPillarPosition;

					// Both branches give the same height: (value - 1) * spacing plus 40 (or plus 5
					// at spacing 75). For example, value 3, spacing 100, a pillar at y -425 and
					// Olly's y scale s give -425 + s + 300 - 60 - 95 = s - 280 when ascending, and
					// -425 + s + 200 + 40 - 95 = s - 280 when descending.
					if(isAscendingOrder)
					{
						no = BELLERO_Constants.GetAsInt(questionArray[i]);
						ollyTopPositionFactor = multiplierForSpacing_Y;
					}
					else
					{
						no = BELLERO_Constants.GetAsInt(questionArray[i]) - 1;
					}

					if(multiplierForSpacing_Y < 100)
					{
						jumpPosition.y = jumpPosition.y + ollyModelParent.transform.FindChild("Olly").transform.localScale.y + (no*multiplierForSpacing_Y) - (ollyTopPositionFactor - (5));
					}
					else
					{
						jumpPosition.y = jumpPosition.y + ollyModelParent.transform.FindChild("Olly").transform.localScale.y + (no*multiplierForSpacing_Y) - (ollyTopPositionFactor - (40));
					}
					jumpPosition.z = ollyModelParent.transform.position.z;
				
					jumpPosition.x = jumpPosition.x;
					jumpPosition.y = jumpPosition.y - 95f;

					jumpPositions.Add(jumpPosition);
				}
			}
		}

		if(!ollyClips.jumpState)
		{
			//starting jump sequence
			for(int i=0;i<NO_Of_Columns;i++)
			{
				GameObject pillar= (GameObject)pillarList[i];
				BELLERO_Pillars pillarControllerScript = pillar.GetComponent<BELLERO_Pillars>();
				if(pillarControllerScript.checkIfPillarLocked())
				{
					GameObject labelObj = pillar.transform.FindChild("Label").gameObject;
					BELLERO_LabelController labelControllerScript = labelObj.GetComponent<BELLERO_LabelController>();
					// Label colliders of the locked pillars are switched on as the jump sequence
					// starts.
					labelControllerScript.enableLabelCollider();
				}
			}
			ollyClips.jumpState = true;
			ollyClips.passJumpPositionsToOlly(jumpPositions,isAscendingOrder);
		}
	}

	/// <summary>
	/// True when every pillar that is not null reports locked; an empty list also gives true.
	/// </summary>
	public bool isSortedStatus()
	{
		bool isSortedStatus = true;

		for(int i=0;i<pillarList.Count;i++)
		{
			GameObject tempPillar = (GameObject)pillarList[i];
			if(tempPillar != null)
			{
				BELLERO_Pillars pillarControllerScript = tempPillar.GetComponent<BELLERO_Pillars>();
				if(!pillarControllerScript.checkIfPillarLocked())
				{
					isSortedStatus = false;
					break;
				}
			}
		}

		return isSortedStatus;
	}
	
	void setITweenStatus(GameObject obj, bool status)
	{
		iTween tweenScript = obj.GetComponent<iTween>();
		tweenScript.enabled = status;
	}

	void Update()
	{
		// Returns while touch is off or the lists are empty, for example between resetLevelObjects
		// and the next generateQuestion.
		if(!isTouchEnabled || (pillarList != null && pillarList.Count == 0))
		{
			return;
		}

		// lockCorrectShapes locks at most one more pillar per call. Once every pillar is locked it
		// returns false, so the steps below run only in the frame that locks the last pillar.
		bool shapesLocked = lockCorrectShapes();
		bool sorted = isSortedStatus();
		if(!sorted || !shapesLocked)
		{
			return;
		}

		CancelInvoke("playInitialIdleSound");
		cancelIdleSound();

		stopFloatingOfPillars();
		setOllyStateToJump();

		for(int i=0;i<pillarList.Count;i++)
		{
			GameObject tempPillar = (GameObject)pillarList[i];
			BELLERO_Pillars pillarControllerScript = tempPillar.GetComponent<BELLERO_Pillars>();
			pillarControllerScript.setFullOpacityOfStone();
		}
	}

	#region FingerGestures
	//Function called  when user will first start his finger gesture on the screen or draw the first finger on the target
	void OnFingerDown( int fingerIndex, Vector2 fingerPos)
	{

		if(!isTouchEnabled )
		{
			return;
		}
		
		GameObject touchedObj = PickObject(fingerPos);
		
		if(touchedObj != null)
		{
			
			
		}
	}

    //Function called on tap
	void FingureGestures_OnTap(Vector2 fingerPos, int tapCount)
	{
		if(!isTouchEnabled )
		{
			return;
		}

		Debug.Log("Ontap");
		GameObject touchedObj = PickObject(fingerPos);

		if(touchedObj != null)
		{

			// Taps are matched by object name; a tap on the home button only hides Olly here.
			if(homeButton != null && touchedObj.name.Equals(homeButton.name))
			{
				if (ollyModelParent != null) 
				{
					ollyModelParent.SetActive(false);
				}
				return;
			}

            //Play sound for rule button
			if(thoughtBubble != null && touchedObj.name == thoughtBubble.name)
			{
				playHintSound();
			}
            //Break Pinata on tap
			else if(pinata != null && touchedObj.name == pinata.name)
			{
				// Hit particles follow after 0.4 seconds. Only the third hit schedules the gift
				// and the switch to the next game; later hits schedule nothing more.
				BELLERO_PinataController pinataController = pinata.GetComponent<BELLERO_PinataController>();			
				pinataController.stopWobbleAnimation();
				Invoke("createPinataParticle", 0.4f);
				pinataHitCount++;

				BELLERO_OllyAnimations ollyClips = ollyModelParent.GetComponentInChildren<BELLERO_OllyAnimations>();

				ollyClips.setOllyStateToHit();
				playPinataHitSound();
				UnityEngine.Debug.Log("PinataHitCount:" + pinataHitCount);
				if(pinataHitCount == 3 )
				{
					UnityEngine.Debug.Log("PinataHitCount:" + pinataHitCount);
					Invoke ("createGiftParticle", 0.5f);
				}
			}
		}
	}

	void createGiftParticle()
	{
		BELLERO_PinataController pinataController = pinata.GetComponent<BELLERO_PinataController>();			
		pinataController.generateParticleEffect();
		switchGameAfterPinata ();
	}

	void createPinataParticle()
	{
		BELLERO_PinataController pinataController = pinata.GetComponent<BELLERO_PinataController>();			
		pinataController.generateHitParticles();
	}

	//Function called  on click of target
	void FingureGestures_OnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		//Preventing multi drag as the fingerIndex param was always 0 even for more than 1 finger
		if(!isTouchEnabled )
		{
			return;
		}
		if (dragFingerIndex != -1)
		{
			return;
		}
		dragFingerIndex = fingerIndex;
		
		//fingerPos holds the position of the touch on the screen
		selectedPillar = PickObject(fingerPos);
		//pickObj will be the current target every time
		if(selectedPillar != null)
		{
			// Only stones start a drag; the pillar that moves is the stone's parent.
			if(selectedPillar.tag.Equals("BELLERO_Stone"))
			{
				Vector3 vector = selectedPillar.transform.parent.position;
				// Brings the dragged pillar 10 units lower on z; OnDragEnd adds the 10 back.
				vector.z = vector.z - 10;
				selectedPillar.transform.parent.position = vector;

				BELLERO_Pillars pillarControllerScript = selectedPillar.transform.parent.GetComponent<BELLERO_Pillars>();
				
				pillarControllerScript.isDragging = true;
				selectedSlotNumber = pillarControllerScript.mySlotNumber;
				
				if(!pillarControllerScript.checkIfPillarLocked())
				{
					//Decrease opacity while dragging if not locked already
					pillarControllerScript.onSelectionSetLowOpacity();
				}
				
				pillarControllerScript.stopFloatingPillar();
			}
		}
	}

    //Function called when we drag target
	void FingureGestures_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{	
		if(!isTouchEnabled )
		{
			return;
		}
		
		if(fingerIndex == dragFingerIndex)
		{
			// Only x is applied, so the pillar follows the finger sideways along the plane z = 0.
			Vector2 screenPosToWorldPos = (Vector2)GetWorldPos(fingerPos);

			if(selectedPillar != null)
			{
				if(selectedPillar.tag.Equals("BELLERO_Stone"))
				{
					//**Pillar**
					Vector3 updateSetPos = selectedPillar.transform.parent.position;
					updateSetPos.x = screenPosToWorldPos.x;
					selectedPillar.transform.parent.position = updateSetPos;
					
					for(int i=0;i<pillarList.Count;i++)
					{
						GameObject tempPillar = (GameObject)pillarList[i];

						BELLERO_Pillars pillarWhichIsSelected = selectedPillar.transform.parent.GetComponent<BELLERO_Pillars>();
						BELLERO_Pillars tempPillarControllerScript = tempPillar.GetComponent<BELLERO_Pillars>();

						// An unlocked pillar whose x lies strictly within 50 units of the dragged
						// one swaps slot numbers with it. The other pillar snaps to the slot named
						// by its new number, while the dragged pillar only has its stored position
						// updated and keeps following the finger. For example, dragging slot 4
						// over slot 5 leaves the dragged pillar with 5 and snaps the other one to
						// slot "4".
						if(pillarWhichIsSelected != tempPillarControllerScript && 
						   tempPillarControllerScript.mySlotNumber != pillarWhichIsSelected.mySlotNumber)
						{
							//Swapping
							if(tempPillar.transform.position.x < selectedPillar.transform.parent.position.x + 50)
							{
								if(tempPillar.transform.position.x > selectedPillar.transform.parent.position.x - 50)
								{
									bool isTempPillarLocked = tempPillarControllerScript.checkIfPillarLocked();
									
									if(!isTempPillarLocked )
									{
										tempPillarControllerScript.stopFloatingPillar();
										
										Vector3 tempColObjPos = tempPillarControllerScript.myPillarPosition;
										
										int tempColObjSlotNumber = tempPillarControllerScript.mySlotNumber;
										tempPillarControllerScript.mySlotNumber = pillarWhichIsSelected.mySlotNumber;
										pillarWhichIsSelected.mySlotNumber = tempColObjSlotNumber;
										
										//Finding the positions and swapping for right position
										for(int j=0;j < slotList_2.Count;j++)
										{
											GameObject tempSlotObj = (GameObject)slotList_2[j];
											
											if(tempSlotObj.name == tempPillarControllerScript.mySlotNumber.ToString())
											{
												tempPillarControllerScript.myPillarPosition = tempSlotObj.transform.position;
												tempPillar.transform.position = tempSlotObj.transform.position;

												break;
											}
										}
										
										for(int j=0;j < slotList_2.Count;j++)
										{
											
											GameObject tempSlotObj = (GameObject)slotList_2[j];
											
											if(tempSlotObj.name == pillarWhichIsSelected.mySlotNumber.ToString())
											{
												pillarWhichIsSelected.myPillarPosition = tempSlotObj.transform.position;

												playStoneSlidingSound();
												break;
											}
										}
									}
									
									// Only the first pillar in range is considered, whether it is
									// locked or not.
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Unlocked pillars go back to their stored position and start floating again.
	/// </summary>
	void resumeFloatingOfPillars()
	{
		for(int i=0;i<pillarList.Count;i++)
		{
			GameObject currentPillar = (GameObject)pillarList[i];
			BELLERO_Pillars currentPillarControllerScript = 
				currentPillar.transform.GetComponent<BELLERO_Pillars>();
			if(!currentPillarControllerScript.checkIfPillarLocked())
			{
				currentPillarControllerScript.setPillarPosition();
				currentPillarControllerScript.startFloatingPillar();
			}
		}
	}

	/// <summary>
	/// Only locked pillars are snapped into place and stopped; unlocked pillars keep floating.
	/// </summary>
	void stopFloatingOfPillars()
	{
		for(int i=0;i<pillarList.Count;i++)
		{
			GameObject currentPillar = (GameObject)pillarList[i];
			BELLERO_Pillars currentPillarControllerScript = 
				currentPillar.transform.GetComponent<BELLERO_Pillars>();
			if(currentPillarControllerScript.checkIfPillarLocked())
			{
				currentPillarControllerScript.setPillarPosition();
				currentPillarControllerScript.stopFloatingPillar();
			}
		}
	}

    //Function called when you leave the target
	void FingureGestures_OnDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		if(!isTouchEnabled )
		{
			return;
		}
		if(fingerIndex == dragFingerIndex)
		{
			if(selectedPillar != null)
			{
				if(selectedPillar.tag.Equals("BELLERO_Stone"))
				{
					//	Increasing the %question for crack
					swapCount++;

					// Undoes the 10-unit z shift applied when the drag began.
					Vector3 vector = selectedPillar.transform.parent.position;
					vector.z = vector.z + 10;
					selectedPillar.transform.parent.position = vector;

					BELLERO_Pillars pillarControllerScript = selectedPillar.transform.parent.GetComponent<BELLERO_Pillars>();

					pillarControllerScript.startFloatingPillar();
					
					string tempPillarSlotNumber = pillarControllerScript.mySlotNumber.ToString();
					// A pillar that ends in a different slot from the one it started in is
					// unlocked and dimmed until lockCorrectShapes checks it again.
					if(!tempPillarSlotNumber.Equals(selectedSlotNumber.ToString()))
					{
						pillarControllerScript.setIsLocked(false);
						pillarControllerScript.setLowOpacityOfStone();
					}
					
					pillarControllerScript.isDragging = false;

					// True only when a pillar was newly locked. In that case the idle prompts
					// stop, Olly jumps onto it, and full opacity is applied if every pillar is
					// locked. Otherwise the unlocked pillars return to their slots and float.
					performJump = lockCorrectShapes();
					if(performJump)
					{
						CancelInvoke("playInitialIdleSound");
						cancelIdleSound();

						stopFloatingOfPillars();
						setOllyStateToJump();

						if(isSortedStatus())
						{
							for(int i=0;i<pillarList.Count;i++)
							{
								GameObject tempPillar = (GameObject)pillarList[i];
								BELLERO_Pillars pillarControllerScript_2 = tempPillar.GetComponent<BELLERO_Pillars>();
								pillarControllerScript_2.setFullOpacityOfStone();
							}
						}
					}
					else
					{
						resumeFloatingOfPillars();
					}

				    selectedPillar = null;
				}
			}
			
			// Reset whether or not a stone was selected, so the next drag can start.
			dragFingerIndex = -1;
		}
	}

	/// <summary>
	/// Walks the pillars in list order, pairing pillar i with slotList_2[i] when ascending or with
	/// the mirrored index when descending; either way this is the slot named after the pillar's
	/// value. For descending [5,4,3], slotList_2 is [3,4,5], so pillar 0 is paired with index 2,
	/// slot "5". Locked pillars already in place are skipped. The first unlocked pillar in place is
	/// locked and lit, and the method returns true. The first misplaced pillar is unlocked and
	/// dimmed, and it returns false, so nothing behind a misplaced pillar locks.
	/// </summary>
	bool lockCorrectShapes()
	{
		//Validation of correct slotNumber for both Column and Shape Drag And Drop

		bool returnValue = false;
		
		for(int i=0; i < slotList.Count;i++)
		{
			//currentStoneObj is Column in this case
			GameObject currentStoneObj = (GameObject)pillarList[i];


			//For accessing the slot from both sides (descending and ascending case) shifted to a locally created slotList_2
			GameObject currentSlot;
			if(isAscendingOrder)
			{
				currentSlot = (GameObject)slotList_2[i];
			}
			else
			{
				currentSlot = (GameObject)slotList_2[slotList.Count -1 -i];
			}

			if(currentStoneObj != null)
			{
				BELLERO_Pillars currentColumnControllerScript = currentStoneObj.GetComponent<BELLERO_Pillars>();
				string tempStonesSlotNumber = currentColumnControllerScript.mySlotNumber.ToString();
				
				if(tempStonesSlotNumber.Equals(currentSlot.name))
				{
					if(!currentColumnControllerScript.checkIfPillarLocked())
					{
						returnValue = true;
						currentColumnControllerScript.setIsLocked(true);
						currentColumnControllerScript.setFullOpacityOfStone();
						break;
					}
				}
				else
				{
					returnValue = false;
					currentColumnControllerScript.setIsLocked(false);
					currentColumnControllerScript.setLowOpacityOfStone();
					break;
				}
			}
		}

		return returnValue;
	}
	
	/// <summary>
	/// Returns the point where the camera ray through the screen position crosses z = 0, using dist
	/// = -origin.z / direction.z; for example, origin z -1000 and direction z 1 give 1000.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
		float dist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(dist);
	}

	/// <summary>
	/// Raycasts up to 10000 units and returns the object of the collider hit, or null, so objects
	/// without a collider cannot be picked.
	/// </summary>
	GameObject PickObject( Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000))
		{
			return hit.collider.gameObject;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// The FingerGestures events are static, so the handlers must be removed or the events keep
	/// calling this component.
	/// </summary>
	void removeFingureGesture()
	{
		isTouchEnabled = false;
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnTap -= FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin -= FingureGestures_OnDragBegin;
		FingerGestures.OnFingerDragMove -= FingureGestures_OnDragMove;
		FingerGestures.OnFingerDragEnd -= FingureGestures_OnDragEnd;
	}

	/// <summary>
	/// Hides Olly and removes the gesture handlers whenever the component is disabled.
	/// </summary>
	void OnDisable()
	{
		if (ollyModelParent != null) 
		{
			ollyModelParent.SetActive(false);
		}
		removeFingureGesture();
	}
	#endregion
}
