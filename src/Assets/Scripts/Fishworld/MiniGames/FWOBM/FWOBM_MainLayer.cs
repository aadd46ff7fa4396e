/*
 * Runs the whale game one question at a time. Each round reads the next level and question from
 * the shared data manager, retextures the background and whale for the math operation, plays the
 * spoken instruction and spawns fish bubbles. Bubble sizes depend on the operation and on whether
 * the level uses one bubble size or several. Spawned bubbles are kept in bubblesList and question
 * bubbles in QuestionBubbleList; both are emptied and their objects destroyed when a question
 * ends. QuestionCheck decides when a question is over, and after a delay the round is torn down,
 * then either InvokeNextLevel starts the next level or the game hands off to the next game once
 * gameIterations reaches the teacher-set frequency. Start must run first, since it fetches the
 * data manager and camera components that every later step uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class FWOBM_MainLayer : MonoBehaviour 
{
	/// <summary>
	/// Scene object that carries the drag trail; Start reads its FWOBM_DragTrail component into
	/// DragTrail, so this must be assigned before the scene runs.
	/// </summary>
	public GameObject DragTrailObj;
	public FWOBM_DragTrail DragTrail;
	/// <summary>
	/// Shared data manager, taken from FWOBM_DataManager.getSharedInstance in Start; it supplies
	/// the level, the question number, the bubble and fish ranges, and computes the pass result.
	/// </summary>
	public FWOBM_DataManager DataInstance;
	/// <summary>
	/// This and the next two fields are components fetched from the main camera in Start: the hand
	/// animation drives the tutorial gestures, while the background controller and whale receive
	/// new textures each question.
	/// </summary>
	private FWOBM_TutorialHandAnimation HandAnimInst;
	private FWOBM_BackGroundCountroller SetBG;
	private FWOBM_Whale WhRenderInst;

	/// <summary>
	/// Parent GameObjects of every fish bubble spawned for the current question; EmptyBubbleList
	/// sets it to null and initialBubbleGeneration recreates it.
	/// </summary>
	public ArrayList bubblesList;
	/// <summary>
	/// Question bubble objects for the current question; this class only clears the list and
	/// destroys its entries.
	/// </summary>
	public ArrayList QuestionBubbleList;

	private GameObject bubbleParticleEffect;
	private GameObject sprayParticleEffect;

	//Whether success or failure
	public bool GoodSuccess;
	/// <summary>
	/// Target number of the current question, copied from the data manager after nextQuestion;
	/// every generator sizes bubbles from it.
	/// </summary>
	public int randomQuestionNumber;
	
	//All the attempts are calculated here
	private int levelAttempts;
	private int levelCorrects;
	/// <summary>
	/// Number of sets the player must complete; QuestionCheck ends the question once correct
	/// attempts equal it. InitializeRequiredData draws it first, and some generators draw it again.
	/// </summary>
	private int _totalNumberOfBubbleSets;
	private int questionsPlayed;

	/// <summary>
	/// Comma-separated list of the bubble sizes allowed at this level, filtered per mode before
	/// use.
	/// </summary>
	private string _startingBubbleSizeData;
	private string _questionAndLevelMode;
	/// <summary>
	/// Comma-separated set-count bounds from the data manager; only the first and last entries are
	/// used, as the range for _totalNumberOfBubbleSets.
	/// </summary>
	private string _bubbleSet;
	private string [] _bubbleSetElements;

	/// <summary>
	/// Static, so it keeps counting questions across reloads of this component; it is reset to zero
	/// only when the game hands off to the next game in the loop.
	/// </summary>
	private static int gameIterations = 0;
	void Start () 
	{
		DragTrail = DragTrailObj.GetComponent<FWOBM_DragTrail>();
		// Loads the sprite frames from this texture data into the shared frame cache before any
		// bubble is created.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile ("FW_ObjectBasedMath/Textures/FWOBM_YellowFishData");

		DataInstance = FWOBM_DataManager.getSharedInstance();
		HandAnimInst = Camera.main.GetComponent<FWOBM_TutorialHandAnimation>();

		SetBG = Camera.main.GetComponent<FWOBM_BackGroundCountroller>();
		WhRenderInst = Camera.main.GetComponent<FWOBM_Whale>();

		// nextLevel runs before the first question so that InitializeRequiredData reads that
		// level's settings; InvokeNextLevel repeats the same pairing for later questions.
		DataInstance.nextLevel();
		SetBG.RenderBackGround();
		WhRenderInst.FWOBM_CreateWhale();
		InitializeRequiredData();
	}
	void Update () 
	{
	
	}
	public int GetGameLevelNumber()
	{
		return DataInstance.currentLevel;
	}
	/// <summary>
	/// Initializes the required data.
	/// </summary>
	public void InitializeRequiredData()
	{
		// Prepares and starts one question. The static attempt counters on FWOBM_Bubble are shared
		// by all bubbles, so they are zeroed before any new bubble exists.
		questionsPlayed++;
		FWOBM_Bubble.correctAttempts = FWOBM_Bubble.wrongAttempts = FWOBM_Bubble.totalAttempts = 0;

		// MathOperation selects the textures, the voice-over and the generator: 1 addition, 2
		// subtraction, 3 multiplication, 4 division (see ModeName).
		int _setType = DataInstance.MathOperation;

		SetBackgroundTextures(_setType);
		WhRenderInst.SetTextureNumber(_setType);
		SetWhaleTexture(_setType);
		//This list is meant for refreshing the question bubble as well as the data in it
		if(QuestionBubbleList == null)
		{
			QuestionBubbleList = new ArrayList();
		}
		QuestionBubbleList.RemoveRange(0,QuestionBubbleList.Count);

		// nextQuestion must run before the question fields below are read; otherwise they would
		// still describe the previous question.
		DataInstance.nextQuestion();

		gameIterations++; 

		// The question bubble is created a tenth of a second later, after this method has finished
		// spawning the fish bubbles.
		Invoke("CreateQuestionBubble",0.1f);
		randomQuestionNumber = DataInstance.RandomQuestionNumber;
		_startingBubbleSizeData = DataInstance.StartingBubbleSizeData;
		_bubbleSet = DataInstance.NoOfBubbles;
		_bubbleSetElements = _bubbleSet.Split(',');
		// Unity's integer Random.Range excludes its upper bound, so with NoOfBubbles "2,3,4" this
		// draws 2 or 3; middle entries of the list are never read.
		_totalNumberOfBubbleSets =  Random.Range(int.Parse(_bubbleSetElements[0]),int.Parse(_bubbleSetElements[_bubbleSetElements.Length-1]));
		
		Debug.Log("Set Chosen              = "+_totalNumberOfBubbleSets);
		// Copied into the static field on FWOBM_Bubble; the multiplication generator and the
		// different-numbered subtraction generator redraw and republish it.
		FWOBM_Bubble.totalNumberOfBubbleSets = _totalNumberOfBubbleSets;
		_questionAndLevelMode = ModeName(DataInstance.MathOperation);

		initialBubbleGeneration();
	}
	/// <summary>
	/// This funciton invoked the question bubble scripts
	/// </summary>
	private void CreateQuestionBubble()
	{
		FWOBM_QuestionBubbles QuestionBubblesInstance = Camera.main.GetComponent<FWOBM_QuestionBubbles>();

		QuestionBubblesInstance.CreateAndRunBubble();
	}
	private void initialBubbleGeneration()
	{
		// A new pair of particle effects is created for every question, and InvokeNextLevel
		// destroys the previous pair before this runs again. Both sit at one point derived from
		// the screen size plus the device offsets, at depth -40.
		bubbleParticleEffect = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_whale_bubblesPrefab"))as GameObject;
		sprayParticleEffect = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_whale_steamPrefab"))as GameObject;

		bubbleParticleEffect.transform.position = new Vector3(FWOBM_Constants.screenWidth * 0.42578125f+AGUtility.DeviceWidthOffset(),-FWOBM_Constants.screenHeight * 0.28125f-AGUtility.DeviceHeightOffset(),-40);
		sprayParticleEffect.transform.position = new Vector3(FWOBM_Constants.screenWidth * 0.42578125f+AGUtility.DeviceWidthOffset(),-FWOBM_Constants.screenHeight * 0.28125f-AGUtility.DeviceHeightOffset(),-40);

		// The list is null after EmptyBubbleList, so it is recreated here before use.
		if(bubblesList == null)
		{
			bubblesList = new ArrayList();
		}
		bubblesList.RemoveRange(0,bubblesList.Count);

		// Inclusive draw between MinBubbleSize and MaxBubbleSize, where the +1 offsets the
		// exclusive upper bound; only the same-size generators use it.
		int bubbleSizeForSameNumberOfBubbles = Random.Range(DataInstance.MinBubbleSize,DataInstance.MaxBubbleSize+1);

		// The instruction audio is queued before the bubbles are built; for Division,
		// PlayVoiceOvers plays nothing.
		PlayVoiceOvers(_questionAndLevelMode,DataInstance.currentLevel,DataInstance.RandomQuestionNumber);

		// SameNumberedBubble "n" selects mixed-size bubbles, and any other value gives one size
		// for all; the mode strings come from ModeName.
		if(DataInstance.SameNumberedBubble == "n")
		{
			if(_questionAndLevelMode == "Addition")
			{
				Debug.Log("BubbleGenerationForDifferentNumberedAndAdditionMode Method Called");
				BubbleGenerationForDifferentNumberedAndAdditionMode();
			}
			else if(_questionAndLevelMode == "Subtraction")
			{
				Debug.Log("Bubbles Generation For Different Numbered And Subtraction Level");
				BubbleGenerationForDifferentNumberedAndSubtractionMode();
			}
			else if(_questionAndLevelMode == "Multiplication")
			{
				Debug.Log("Multliplication Mode(different Numbered Bubbles) implemented");
				BubbleGenerationForDifferentBubbleAndMultiplicationMode();
			}
			else
			{
				Debug.Log("Implementation of Division Mode Pending");
				return;
			}
		}
		else
		{
			if(_questionAndLevelMode == "Addition")
			{
				Debug.Log("BubbleGenerationForSameBubbleAndAdditionMode Method Called");
				BubbleGenerationForSameBubbleAndAdditionMode(bubbleSizeForSameNumberOfBubbles);
			}
			else if(_questionAndLevelMode == "Subtraction")
			{
				Debug.Log("BubbleGenerationForSameBubbleAndSubtractionMode Method Called");
				BubbleGenerationForSameBubbleAndSubtractionMode(bubbleSizeForSameNumberOfBubbles);
			}
			else if(_questionAndLevelMode == "Multiplication")
			{
				Debug.Log("BubbleGenerationForSameBubbleAndMultiplicationMode Mode implemented");
				BubbleGenerationForSameBubbleAndMultiplicationMode(bubbleSizeForSameNumberOfBubbles);
			}
			else
			{
				Debug.Log("Implementation of Division Mode Pending");
				return;
			}
		}



	}
	/// <summary>
	/// Hands layout to a new FWOBM_BubblesPositions each time; every generator calls this after
	/// filling bubblesList.
	/// </summary>
	private void BubblePositioning()
	{
		FWOBM_BubblesPositions BubblePositions = new FWOBM_BubblesPositions();
		BubblePositions.SetBubblesPositions();
	}
	/// <summary>
	/// This function is for multiplication mode using different bubbles
	/// </summary>
	private void BubbleGenerationForDifferentBubbleAndMultiplicationMode()
	{
		FWOBM_BubbleMultiSizes BubbleMulitInst = new FWOBM_BubbleMultiSizes();
		int _fishesInEachBubble = 0;
		// Redraws the set count until question × sets falls inside the level's fish range, e.g.
		// question 3 with fish range 6–12 accepts 2 sets (6) or 3 sets (9). The level data must
		// allow at least one such count, or the loop keeps repeating.
		do
		{
			_totalNumberOfBubbleSets = Random.Range(int.Parse(_bubbleSetElements[0]),int.Parse(_bubbleSetElements[_bubbleSetElements.Length-1]));

			Debug.Log("Set Chosen              = "+_totalNumberOfBubbleSets);
			FWOBM_Bubble.totalNumberOfBubbleSets = _totalNumberOfBubbleSets;

			_fishesInEachBubble = randomQuestionNumber * _totalNumberOfBubbleSets ;
		}while(_fishesInEachBubble < DataInstance.MinNoOfFishes || _fishesInEachBubble > DataInstance.MaxNoOfFishes);

		// Candidate bubble sizes for the asked number, filtered by BubbleCombinationCheck to the
		// sizes the level allows; each entry is later parsed as one integer.
		ArrayList multiAllCombosForAskedNumber = BubbleMulitInst.FishCombinationRequired(randomQuestionNumber);

		string multiMathBubblesComboArrayAccToLevel = _startingBubbleSizeData;
		Debug.Log("Max Number Asked"+DataInstance.MaxNumberAsked);
		multiAllCombosForAskedNumber = BubbleCombinationCheck(multiAllCombosForAskedNumber,_startingBubbleSizeData);
		Debug.Log(multiMathBubblesComboArrayAccToLevel);
		foreach(string num in multiAllCombosForAskedNumber)
		{
			Debug.Log(num);
		}
		for(int i = 0 ; i < _totalNumberOfBubbleSets; i++)
		{
			// For each set, one allowed size is drawn and the set is filled with question / size
			// bubbles of that size, e.g. question 6 and size 2 give three bubbles of two fish.
			// Integer division drops any remainder.
			int numberOfBubbles = int.Parse((string)multiAllCombosForAskedNumber[Random.Range(0,multiAllCombosForAskedNumber.Count)]);

			int numberOfBubblesPerSet = randomQuestionNumber/numberOfBubbles;

			Debug.Log("numberOfBubblesPerSet = "+numberOfBubblesPerSet);
			for(int j = 0; j < numberOfBubblesPerSet ; j++)
			{
				GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
				FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
				instanceOFFWOBM_Bubble.parentLayer = this;
				instanceOFFWOBM_Bubble.initializeBubble(numberOfBubbles);
				
				bubblesList.Add(bubbleParentGameObject);

			}
			// Layout runs once per set, after that set's bubbles are added.
			BubblePositioning();
		}
	}
	private void CheckIfNumberIsPrime()
	{

	}
	/// <summary>
	/// This method is for multination mode using same bubbles
	/// </summary>
	/// <param name="bubbleSizeForSameNumberOfBubbles">Bubble size for same number of bubbles.</param>
	private void BubbleGenerationForSameBubbleAndMultiplicationMode(int bubbleSizeForSameNumberOfBubbles)
	{
		// With a single allowed size, the drawn size equals MaxBubbleSize, which is the value each
		// bubble is initialised with.
		if(DataInstance.MinBubbleSize == DataInstance.MaxBubbleSize)
		{
			Debug.Log("Same Number bubbles");
		

			if(bubbleSizeForSameNumberOfBubbles < randomQuestionNumber)
			{
				Debug.Log("Bubble Size lesser than NUmber Asked");

				// Bubbles smaller than the target: each set needs question / size bubbles, e.g.
				// question 6, size 2 and 3 sets give 9 bubbles.
				int totalNumberOfBubbles = (randomQuestionNumber/bubbleSizeForSameNumberOfBubbles)*_totalNumberOfBubbleSets;

				for(int i = 0; i < totalNumberOfBubbles;i++)
				{
					GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
					FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
					instanceOFFWOBM_Bubble.parentLayer = this;
					instanceOFFWOBM_Bubble.initializeBubble(DataInstance.MaxBubbleSize);
					
					bubblesList.Add(bubbleParentGameObject);
				}
				BubblePositioning();
			}
			else if(bubbleSizeForSameNumberOfBubbles > randomQuestionNumber)
			{
				Debug.Log("Bubble Size greater than NUmber Asked");

				// Bubbles bigger than the target: the count is (question / sets) × size, using
				// integer division, e.g. question 4, 2 sets and size 5 give 10 bubbles.
				int totalNumberOfFishes = (randomQuestionNumber/_totalNumberOfBubbleSets)*bubbleSizeForSameNumberOfBubbles;

				for(int j = 0; j < totalNumberOfFishes;j++)
				{
					GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
					FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
					instanceOFFWOBM_Bubble.parentLayer = this;
					instanceOFFWOBM_Bubble.initializeBubble(DataInstance.MaxBubbleSize);
					
					bubblesList.Add(bubbleParentGameObject);
				}
				BubblePositioning();
			}
			else
			{
				Debug.Log("Bubble Size Equal To Number Asked");
				// Size equal to the target: one full bubble per set.
				for(int i = 0; i < _totalNumberOfBubbleSets;i++)
				{
					Debug.Log("Bubble Creation = "+i);
					GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
					FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
					instanceOFFWOBM_Bubble.parentLayer = this;
					instanceOFFWOBM_Bubble.initializeBubble(DataInstance.MaxBubbleSize);
					
					bubblesList.Add(bubbleParentGameObject);
				}
				BubblePositioning();
			}
		}
		else
		{

		}
	}
	/// <summary>
	/// This funciton is used for : bubble generation(using same bubble size for Subtraction Mode) & correct bubble positioning, depending on question mode
	/// </summary>
	/// <param name="bubbleSizeForSameNumberOfBubbles">Bubble size for same number of bubbles.</param>

	private void BubbleGenerationForSameBubbleAndSubtractionMode(int bubbleSizeForSameNumberOfBubbles)
	{
		//Bubble Generation
		int totalNumberOfBubbles = 0;
		// With fewer sets than the bubble size, there is one bubble per set, each holding more
		// fish than needed. Otherwise the bubble count makes the fish total about question × sets,
		// e.g. question 3, 4 sets and size 2 give 6 bubbles and 12 fish.
		if(_totalNumberOfBubbleSets < bubbleSizeForSameNumberOfBubbles)
		{
			totalNumberOfBubbles = _totalNumberOfBubbleSets;
		}
		else
		{
			totalNumberOfBubbles = ((randomQuestionNumber * _totalNumberOfBubbleSets)/bubbleSizeForSameNumberOfBubbles);
		}
		for(int i = 0; i < totalNumberOfBubbles;i++)
		{
			GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
			FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
			instanceOFFWOBM_Bubble.parentLayer = this;
			instanceOFFWOBM_Bubble.initializeBubble(bubbleSizeForSameNumberOfBubbles);

			bubblesList.Add(bubbleParentGameObject);
		}
		BubblePositioning();
		// On level 1 or lower, the tutorial hand shows a slash over the first bubble, using the
		// scale of its Bubble child as the size; this needs at least one bubble in the list.
		if(DataInstance.currentLevel <= 1)
		{
			GameObject touchHandBubble = (GameObject)bubblesList[0];
			FWOBM_Bubble scriptHandBubble = touchHandBubble.GetComponent<FWOBM_Bubble>();

			FWOBM_TutorialHandAnimation HandAnimLInst = Camera.main.GetComponent<FWOBM_TutorialHandAnimation>();
			Vector2 sizeOfBubbleToBeSplitted = new Vector2(scriptHandBubble.Bubble.transform.localScale.x,scriptHandBubble.Bubble.transform.localScale.y);
			HandAnimLInst.SlashToSpiltHandAnimation(scriptHandBubble.transform.localPosition,sizeOfBubbleToBeSplitted);
		}
	}
	/// <summary>
	/// This function is here to generate different sized bubbles for same number and also can handle the logic for same number bubbles
	/// </summary>
	private void BubbleGenerationForDifferentNumberedAndSubtractionMode()
	{
		// Keeps only the allowed sizes at least as large as the target, e.g. sizes "1,2,3,5" and
		// target 3 give "3,5", so no drawn bubble holds fewer fish than the target.
		string subMathBubblesComboArrayAccToLevel = GenerateRangeFromAskedNoToMaxBS(randomQuestionNumber,_startingBubbleSizeData);
		string [] subMathBubblesComboAccToLevelArray = subMathBubblesComboArrayAccToLevel.Split(',');

		ArrayList subtractionRequiredCombinationsArray = new ArrayList();
		
		int totalFishesInRandomBubbles = 0;
		// Each try clears the draw, redraws the set count and a bubble count, and sums the fish of
		// randomly drawn sizes. It repeats until the total lies in the fish range and is at least
		// question × sets, e.g. 6 or more fish for target 3 with 2 sets. Level data that cannot
		// meet this keeps the loop running.
		do
		{
			subtractionRequiredCombinationsArray.RemoveRange(0,subtractionRequiredCombinationsArray.Count);
			_totalNumberOfBubbleSets = Random.Range(int.Parse(_bubbleSetElements[0]),int.Parse(_bubbleSetElements[_bubbleSetElements.Length-1]));
			
			Debug.Log("Set Chosen              = "+_totalNumberOfBubbleSets);
			FWOBM_Bubble.totalNumberOfBubbleSets = _totalNumberOfBubbleSets;
			int numberOfBubblesInOneSet = Random.Range(DataInstance.MinNoOfBubbles, DataInstance.MaxNoOfBubbles+1);

			totalFishesInRandomBubbles = 0;
			for(int i = 0; i < numberOfBubblesInOneSet; i++)
			{
				int arrayIndexOfRandomBubble = Random.Range(0,subMathBubblesComboAccToLevelArray.Length-1);
				subtractionRequiredCombinationsArray.Add(subMathBubblesComboAccToLevelArray[arrayIndexOfRandomBubble]);

				totalFishesInRandomBubbles += int.Parse(subMathBubblesComboAccToLevelArray[arrayIndexOfRandomBubble]);
			}
		}while(totalFishesInRandomBubbles < DataInstance.MinNoOfFishes || 
		       totalFishesInRandomBubbles > DataInstance.MaxNoOfFishes || 
		       totalFishesInRandomBubbles < randomQuestionNumber*_totalNumberOfBubbleSets);
		
		// Bubbles are built from the accepted draw, one per recorded size.
		foreach(string eachArrayElement in subtractionRequiredCombinationsArray)
		{
			GameObject subtractionBubbleParentGameObject = Instantiate
				(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
			FWOBM_Bubble instanceOFFWOBM_Bubble = subtractionBubbleParentGameObject.GetComponent<FWOBM_Bubble>();
			instanceOFFWOBM_Bubble.parentLayer = this;
			instanceOFFWOBM_Bubble.initializeBubble(int.Parse(eachArrayElement));
			
			bubblesList.Add(subtractionBubbleParentGameObject);
			subtractionBubbleParentGameObject = null;
		}
		BubblePositioning();
		
	}
	/// <summary>
	/// This function is here to generate a same size bubble for all bubbles used : depending on the bubble size range from level methods
	/// </summary>
	/// <param name="bubbleSizeForSameNumberOfBubbles">Bubble size for same number of bubbles.</param>
	private void BubbleGenerationForSameBubbleAndAdditionMode(int bubbleSizeForSameNumberOfBubbles)
	{
		// Follows the same three cases as the same-size multiplication generator; every bubble
		// gets MaxBubbleSize fish because the allowed range is a single value.
		if(DataInstance.MinBubbleSize == DataInstance.MaxBubbleSize)
		{
			if(bubbleSizeForSameNumberOfBubbles < randomQuestionNumber)
			{
				int totalNumberOfBubbles = (randomQuestionNumber/bubbleSizeForSameNumberOfBubbles)*_totalNumberOfBubbleSets;

				for(int i = 0; i < totalNumberOfBubbles;i++)
				{
					GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
					FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
					instanceOFFWOBM_Bubble.parentLayer = this;
					instanceOFFWOBM_Bubble.initializeBubble(DataInstance.MaxBubbleSize);

					bubblesList.Add(bubbleParentGameObject);
				}
				BubblePositioning();

			}
			else if(bubbleSizeForSameNumberOfBubbles > randomQuestionNumber)
			{
				int totalNumberOfBubbles = (randomQuestionNumber/_totalNumberOfBubbleSets)*bubbleSizeForSameNumberOfBubbles;

				for(int i = 0; i < totalNumberOfBubbles;i++)
				{
					GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
					FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
					instanceOFFWOBM_Bubble.parentLayer = this;
					instanceOFFWOBM_Bubble.initializeBubble(DataInstance.MaxBubbleSize);
					bubblesList.Add(bubbleParentGameObject);
				}
				BubblePositioning();
			}
			else
			{
				for(int i = 0; i < _totalNumberOfBubbleSets;i++)
				{
					GameObject bubbleParentGameObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
					FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
					instanceOFFWOBM_Bubble.parentLayer = this;
					instanceOFFWOBM_Bubble.initializeBubble(DataInstance.MaxBubbleSize);
					bubblesList.Add(bubbleParentGameObject);
				}
				BubblePositioning();
				// On level 1 or lower, with size equal to target, a random bubble is moved to 15%
				// of screen width on the vertical centre line, keeping its depth, and the hand
				// demonstrates dragging it.
				if(DataInstance.currentLevel <= 1)
				{
					int indexOfRandomBubbleForHandAnim = Random.Range(0,bubblesList.Count);
					GameObject handAnimBubble = (GameObject) bubblesList[indexOfRandomBubbleForHandAnim];
					float originalLocalZPos = handAnimBubble.transform.localPosition.z;
					handAnimBubble.transform.localPosition = new Vector3(FWOBM_Constants.screenWidth * 0.15f, FWOBM_Constants.screenHeight*0f, originalLocalZPos); 
					
					
					HandAnimInst.DragOnlyHandAnimation(handAnimBubble.transform.localPosition);
					
					
				}
			}
		}
		else
		{

		}
	}
	//This function is for different numbered bubbles for generation and proper positioning
	private void BubbleGenerationForDifferentNumberedAndAdditionMode()
	{
		// Partitions of the target come from the FWOBM_BubbleSizes component on the main camera,
		// as comma-separated strings.
		FWOBM_BubbleSizes instanceOFFWOBM_BubbleSizes = Camera.main.GetComponent<FWOBM_BubbleSizes>();
		ArrayList differentNumberedBubbleAllCombinations = new ArrayList();
		int numberOfBubblesInOneSet = Random.Range(DataInstance.MinNoOfBubbles, DataInstance.MaxNoOfBubbles+1);

		differentNumberedBubbleAllCombinations = instanceOFFWOBM_BubbleSizes.PartitionOfBubbles(randomQuestionNumber) ;

		string mathBubblesComboArrayAccToLevel = _startingBubbleSizeData;
		
		// When the target is below the largest size, sizes above the target are dropped first,
		// e.g. target 3 and sizes "1,2,3,5" keep "1,2,3".
		if(randomQuestionNumber < DataInstance.MaxBubbleSize)
		{
			mathBubblesComboArrayAccToLevel = GenerateRangeIfAskedNoIsLessThanMaxBS(randomQuestionNumber,mathBubblesComboArrayAccToLevel);
		}
		// Only partitions built entirely from allowed sizes survive; the list must not be empty,
		// since one entry is drawn from it next.
		differentNumberedBubbleAllCombinations = BubbleCombinationCheck(differentNumberedBubbleAllCombinations,mathBubblesComboArrayAccToLevel);
		
		
		
		int arrayIndexOfRandomCombo = Random.Range(0,differentNumberedBubbleAllCombinations.Count);
		string selectedRandomCombo = (string)differentNumberedBubbleAllCombinations[arrayIndexOfRandomCombo]; 
		
		ArrayList requiredCombos = new ArrayList();
		// requiredCombos holds the unfiltered partitions; each value of the chosen partition is
		// used as a part count to pick one of these.
		requiredCombos = instanceOFFWOBM_BubbleSizes.PartitionOfBubbles(randomQuestionNumber) ;
		
		string [] selectedRandomComboArray = selectedRandomCombo.Split(',');
		
		
		// For each value n in the chosen partition, a partition of the target with n parts is
		// picked and one bubble is made per part, so the chosen partition's length gives the
		// number of sets. For example, target 4 and chosen "2,2" yield two sets such as "1,3" and
		// "2,2", four bubbles in all.
		foreach(string eachArrayElement in selectedRandomComboArray)
		{
			string selectedComboPerElement = SelectionComboTypeAtRandom(eachArrayElement,requiredCombos);
			string [] selectedComboPerElementArray = selectedComboPerElement.Split(',');
			foreach(string eachComboElement in selectedComboPerElementArray)
			{
				GameObject bubbleParentGameObject = Instantiate
					(LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
				FWOBM_Bubble instanceOFFWOBM_Bubble = bubbleParentGameObject.GetComponent<FWOBM_Bubble>();
				instanceOFFWOBM_Bubble.parentLayer = this;
				instanceOFFWOBM_Bubble.initializeBubble(int.Parse(eachComboElement));
				
				bubblesList.Add(bubbleParentGameObject);
				bubbleParentGameObject = null;
			}
		}
		BubblePositioning();
		// Tutorial for levels up to 2; it reads bubblesList[0] and bubblesList[1], so at least two
		// bubbles must exist.
		if(DataInstance.currentLevel <= 2)
		{
			int firstIndexToHandAnim = 0;
			GameObject zeroIndexBubble = (GameObject)bubblesList[firstIndexToHandAnim];
			GameObject closestBubble = (GameObject)bubblesList[1];
			GameObject recordingClosestBubble = closestBubble;
			FWOBM_Bubble scriptFWOBM_Bubble1 = zeroIndexBubble.GetComponent<FWOBM_Bubble>();
			FWOBM_Bubble scriptFWOBM_Bubble2 = closestBubble.GetComponent<FWOBM_Bubble>();

			// Steps from index 0 to the first bubble whose fish count differs from the target,
			// stopping at index 1 at the latest.
			do
			{
				zeroIndexBubble = (GameObject)bubblesList[firstIndexToHandAnim];
				scriptFWOBM_Bubble1 = zeroIndexBubble.GetComponent<FWOBM_Bubble>();
				firstIndexToHandAnim++;
			}while(scriptFWOBM_Bubble1.fishesInABubble.Count == randomQuestionNumber && zeroIndexBubble != closestBubble);

			// Searches for the nearest other bubble with the same fish count as the chosen one; if
			// none is strictly nearer than bubblesList[1], that bubble stays as the partner.
			float closestBubbleDistance = Vector3.Distance(zeroIndexBubble.transform.localPosition,closestBubble.transform.localPosition);
			for(int i = 1; i < bubblesList.Count; i++)
			{
				closestBubble = (GameObject)bubblesList[i];
				scriptFWOBM_Bubble2 = closestBubble.GetComponent<FWOBM_Bubble>();
				float getTempDistance = Vector3.Distance(zeroIndexBubble.transform.localPosition,closestBubble.transform.localPosition);
				if(zeroIndexBubble != closestBubble && 
				   getTempDistance < closestBubbleDistance && 
				   scriptFWOBM_Bubble1.fishesInABubble.Count == scriptFWOBM_Bubble2.fishesInABubble.Count)
				{
					closestBubbleDistance = getTempDistance;
					recordingClosestBubble = closestBubble;
				}
			}
			// The pair is moved to 7.5% and 12.5% of screen width, keeping their heights and
			// depth, and the hand then drags from the left bubble onto the right one.
			zeroIndexBubble.transform.localPosition = new Vector3(FWOBM_Constants.screenWidth*0.075f ,zeroIndexBubble.transform.localPosition.y ,zeroIndexBubble.transform.localPosition.z );
			recordingClosestBubble.transform.localPosition = new Vector3(FWOBM_Constants.screenWidth*0.125f ,recordingClosestBubble.transform.localPosition.y ,recordingClosestBubble.transform.localPosition.z );
			if(zeroIndexBubble.transform.localPosition.x < recordingClosestBubble.transform.localPosition.x)
			{
				HandAnimInst.DragToCombinehandAnimation(zeroIndexBubble.transform.localPosition,recordingClosestBubble.transform.localPosition);
			}
			else
			{
				HandAnimInst.DragToCombinehandAnimation(recordingClosestBubble.transform.localPosition,zeroIndexBubble.transform.localPosition);
			}
		}
	}
	/// <summary>
	/// Plaies the voice overs for each questions based on mode and level selected.
	/// </summary>
	/// <param name="_operand">_operand.</param>
	/// <param name="_levelNumber">_level number.</param>
	private void PlayVoiceOvers(string _operand, int _levelNumber, int _randomQuestionNumber)
	{
		// Builds the spoken instruction as a clip list. Addition up to level 2 speaks only the
		// number; other addition levels, subtraction and multiplication play the operation word,
		// then the "to make" phrase, then the number. Any other mode returns without playing.
		List<AudioClip> _instructionSequence = new List<AudioClip>();
		AudioClip _commonFirstClip = LoadLocalGame.getAssetAccordingToAvailableResource
			("FW_ObjectBasedMath/Sounds/phrase_to_make") as AudioClip;
		AudioClip _commonModeClip = null;
		string _numberFilePath = randomQuestionNumber.ToString();

		// The number clip path is built from randomQuestionNumber, e.g. 7 gives
		// FW_ObjectBasedMath/Sounds/number_7.
		_numberFilePath = "FW_ObjectBasedMath/Sounds/number_" + _numberFilePath;
		AudioClip _numberAudioClip = LoadLocalGame.getAssetAccordingToAvailableResource(_numberFilePath) as AudioClip;

		if(_operand == "Addition")
		{
			if(_levelNumber <= 2)
			{
				_instructionSequence.Add(_numberAudioClip);
			}
			else
			{
				_commonModeClip = LoadLocalGame.getAssetAccordingToAvailableResource
					("FW_ObjectBasedMath/Sounds/word_add") as AudioClip;
				_instructionSequence.Add(_commonModeClip);
				_instructionSequence.Add(_commonFirstClip);
				_instructionSequence.Add(_numberAudioClip);
			}
		}
		else if(_operand == "Subtraction")
		{
			_commonModeClip = LoadLocalGame.getAssetAccordingToAvailableResource
				("FW_ObjectBasedMath/Sounds/word_minus") as AudioClip;
			_instructionSequence.Add(_commonModeClip);
			_instructionSequence.Add(_commonFirstClip);
			_instructionSequence.Add(_numberAudioClip);
		}
		else if(_operand == "Multiplication")
		{
			_commonModeClip = LoadLocalGame.getAssetAccordingToAvailableResource
				("FW_ObjectBasedMath/Sounds/word_multiply") as AudioClip;
			_instructionSequence.Add(_commonModeClip);
			_instructionSequence.Add(_commonFirstClip);
			_instructionSequence.Add(_numberAudioClip);
		}
		else
		{
			return;
		}
		FWOBM_SoundManager.playAudioList(_instructionSequence);
	}
	/// <summary>
	/// Method for checking when the player should be passed is done here
	/// </summary>
	public void QuestionCheck(int _correctAttempts, int _wrongAttempts, int _totalAttempts)
	{
		// Ends the question when correct attempts reach the set count or wrong attempts reach 5;
		// otherwise nothing happens. The stored counts go to CalculateResult, whose pass flag is
		// passed on to the teardown.
		levelAttempts = _totalAttempts;
		levelCorrects = _correctAttempts;
		if(_correctAttempts == _totalNumberOfBubbleSets || _wrongAttempts >= 5)
		{
			bool getPassOrFail = DataInstance.CalculateResult(levelAttempts,levelCorrects);
			StartCoroutine(DestroyAllBubbles(getPassOrFail));
		}
		else
		{
			return;
		}
	}


	private IEnumerator DestroyAllBubbles(bool isNextQuestion)
	{	
		
		// After exactly five wrong attempts the teardown runs on the next frame; otherwise it
		// waits 3.6 seconds first. This check reads the static counter on FWOBM_Bubble, not the
		// values passed to QuestionCheck.
		if(FWOBM_Bubble.wrongAttempts == 5)
		{
			
			yield return new WaitForSeconds(0f);
		}
		else
		{
			
			yield return new WaitForSeconds(3.6f);
		}
		
		
		EmptyBubbleList(isNextQuestion);
		
	}


	/// <summary>
	/// Empties the bubble list.
	/// </summary>
	public void EmptyBubbleList(bool isNextQuestion)
	{
		// Destroys each bubble object and then drops the list; initialBubbleGeneration creates a
		// new one for the next question. Question bubbles are cleared afterwards.
		foreach(GameObject eachBubble in bubblesList)
		{
			Destroy(eachBubble);
		}
		bubblesList.RemoveRange(0,bubblesList.Count);
		bubblesList = null;
		EmptyQuestionBubbleList(isNextQuestion);
	}
	/// <summary>
	/// Empties the question bubble list.
	/// </summary>
	public void EmptyQuestionBubbleList(bool isNextQuestion)
	{
		foreach(GameObject eachBubble in QuestionBubbleList)
		{
			Destroy(eachBubble);
		}
		// Pending invokes on the question bubble component are cancelled so that no delayed
		// question-bubble work fires after its objects are destroyed.
		FWOBM_QuestionBubbles QuestionBubblesInstance = Camera.main.GetComponent<FWOBM_QuestionBubbles>();
		QuestionBubblesInstance.CancelInvokeForQuestionBubble();
		QuestionBubblesInstance.CancleInvokeForBubblePopAnimation();
		QuestionBubbleList.RemoveRange(0,QuestionBubbleList.Count);
		if(isNextQuestion == true)
		{
			// gameIterations counts questions since the last hand-off. Below the teacher frequency
			// for the current category, the next level starts after 2.5 seconds; otherwise the
			// counter resets and the next game in the loop loads. With frequency 3, questions 1
			// and 2 continue and the third hands off.
			if(gameIterations < AGGameState.TeacherTabFrequencyForSkillID(DataInstance.currentCategoryID))
			{
				Invoke("InvokeNextLevel",2.5f);
			}
			else
			{
				gameIterations = 0;
				AGGameState.loadNextGameInLoop(AGGameIndex.k_FishWorld_WhaleGame);
			}
		}
		else
		{
			if(gameIterations < AGGameState.TeacherTabFrequencyForSkillID(DataInstance.currentCategoryID))
			{
				Invoke("InvokeNextLevel",2.5f);
			}
			else
			{
				gameIterations = 0;
				AGGameState.loadNextGameInLoop(AGGameIndex.k_FishWorld_WhaleGame);
			}
		}

	}
	private void InvokeNextLevel()
	{
		// Destroys the previous question's particle effects before initialBubbleGeneration makes
		// new ones, then advances the level so that InitializeRequiredData reads its settings.
		destroyParticleEffects();
		DataInstance.nextLevel();
		
		InitializeRequiredData();
	}

	private void destroyParticleEffects()
	{
		UnityEngine.Object.Destroy(bubbleParticleEffect);
		UnityEngine.Object.Destroy(sprayParticleEffect);
	}
	//INITIALBUBBLEGENERATION RELATED METHODS
	private ArrayList BubbleCombinationCheck(ArrayList _bubblesComboArray, string _startingBubbleSizeData)
	{
		Debug.Log("In BubbleCombinationCheck Method");
		foreach (string mathBubbleCombos in _bubblesComboArray)
		{
			Debug.Log("Array Element = "+mathBubbleCombos);
		}
		
		Debug.Log("_startingBubbleSizeData = "+_startingBubbleSizeData);
		ArrayList _bubblesComboArrayFinalData = new ArrayList();
		
		// Keeps each combination whose every comma-separated element matches one of the allowed
		// sizes by exact string comparison, so spaces around values matter; e.g. allowed "1,2,3"
		// keeps "1,3" and drops "1,4". Input order is preserved.
		string[] _startingBubblesSizeData = _startingBubbleSizeData.Split(',');
		foreach (string _comboCheck in _bubblesComboArray)
		{
			string[] _comboCheckArray = _comboCheck.Split(',');
			
			int _comboCheckCorrectCount = 0;
			foreach (string _comboCheckArrayElement in _comboCheckArray)
			{
				
				foreach (string _BubbleSizeDataElement in _startingBubblesSizeData)
				{
					
					if (_comboCheckArrayElement == _BubbleSizeDataElement)
					{
						
						_comboCheckCorrectCount++;
						break;
					}
				}
				// The count can reach the element total only on the last element, and only if all
				// elements matched, so each passing combination is added once.
				if (_comboCheckCorrectCount == _comboCheckArray.Length)
				{
					_bubblesComboArrayFinalData.Add(_comboCheck);
				}
				
			}
		}
		
		foreach (string mathBubbleCombos in _bubblesComboArrayFinalData)
		{
			Debug.Log("_bubblesComboArrayFinalData = "+mathBubbleCombos);
		}
		return _bubblesComboArrayFinalData;
	}
	/// <summary>
	/// This function is used to generate distinct numbers each time a level is loaded ,randomly
	/// </summary>
	/// <returns>The number asked each time.</returns>
	/// <param name="_listOfNumbers">_list of numbers.</param>
	private int DistinctNumberAskedEachTime(ArrayList _listOfNumbers)
	{
		// Returns a random entry of the list; entries must be boxed ints, or the cast throws.
		int arrayIndex = Random.Range(0, _listOfNumbers.Count);
		int intNumberToBeUsed = (int)_listOfNumbers[arrayIndex];
		return intNumberToBeUsed;
	}
	/// <summary>
	/// Getting the mode name
	/// </summary>
	/// <returns>The name.</returns>
	private string ModeName(int _modeNumber)
	{
		// Codes outside 1–4 leave the result null, which matches none of the generator or
		// voice-over branches.
		string _nextMode = null;
		switch(_modeNumber)
		{
		case 1:	_nextMode = "Addition";
			break;
		case 2:	_nextMode = "Subtraction";
			break;
		case 3:	_nextMode = "Multiplication";
			break;
		case 4:	_nextMode = "Division";
			break;
		}
		return _nextMode;
	}
	/// <summary>
	/// This funciton is to select the required numbers of combinations, based on the total number of bubbles present per set
	/// </summary>
	/// <returns>The this questions number.</returns>
	/// <param name="_allCombos">_all combos.</param>
	/// <param name="_totalNoOfSets">_total no of sets.</param>
	private ArrayList GenerateRequiredCombosForTotalNoOfSets(ArrayList _allCombos, int _totalNoOfSets)
	{
		// Keeps combinations with exactly the given number of elements, e.g. 2 keeps "1,3" and
		// drops "1,1,2".
		ArrayList requiredCombosForTotalNumberOfSets = new ArrayList();
		
		foreach(string eachCombo in _allCombos)
		{
			string [] eachComboArray = eachCombo.Split(',');
			if(eachComboArray.Length == _totalNoOfSets)
			{
				requiredCombosForTotalNumberOfSets.Add(eachCombo);
			}
		}
		return requiredCombosForTotalNumberOfSets;
	}
	/// <summary>
	/// This function is used to generate a new string rangewise, depending upon the asked number.
	/// </summary>
	/// <param name="_requiredNumberAsked">_required number asked.</param>
	/// <param name="_startingBubblesSizeData">_starting bubbles size data.</param>
	private string GenerateRangeIfAskedNoIsLessThanMaxBS(int _requiredNumberAsked, string _startingBubblesSizeData)
	{
		string rangeBasedOnNoAsked = null;
		string[] startingBubblesSizeDataArray = null;
		
		// Removes sizes larger than the asked number from a copy, keeping order. The loop reads
		// the original array, so removing from the copy does not disturb it, and every entry must
		// parse as an integer.
		startingBubblesSizeDataArray = _startingBubblesSizeData.Split(',');
		List<string> newStartingBubblesSizeData = new List<string>(startingBubblesSizeDataArray);
		
		foreach (string  currentBubbleData in startingBubblesSizeDataArray)
		{
			if (int.Parse(currentBubbleData) > _requiredNumberAsked)
			{
				newStartingBubblesSizeData.Remove(currentBubbleData);
			}
		}
		startingBubblesSizeDataArray = newStartingBubblesSizeData.ToArray();
		rangeBasedOnNoAsked = string.Join(",", startingBubblesSizeDataArray);
		
		return rangeBasedOnNoAsked;
	}

	private string SelectionComboTypeAtRandom(string _noOfBubblesPerSet ,ArrayList _allCombosForRequiredQuestionsNumber)
	{
		// Collects the combinations with exactly the requested number of parts, then returns one
		// at random; at least one must match, or indexing into the empty list throws.
		string eachSubArray = null;
		ArrayList subArrayOfSame = new ArrayList();

		foreach(string eachArray in _allCombosForRequiredQuestionsNumber)
		{
			string [] eachArrayElement = eachArray.Split(',');
			if(int.Parse(_noOfBubblesPerSet) == eachArrayElement.Length)
			{
				subArrayOfSame.Add(eachArray);
			}
		}
		
		int index = (int)Random.Range(0, subArrayOfSame.Count - 1);
		eachSubArray = (string)subArrayOfSame[index];
		
		return eachSubArray;
	}

	/// <summary>
	/// This function is used to generate a new string rangewise, depending upon the asked number.
	/// </summary>
	/// <param name="_requiredNumberAsked">_required number asked.</param>
	/// <param name="_startingBubblesSizeData">_starting bubbles size data.</param>
	private string GenerateRangeFromAskedNoToMaxBS(int _requiredNumberAsked, string _startingBubblesSizeData)
	{
		string rangeBasedOnNoAsked = null;
		string[] startingBubblesSizeDataArray = null;

		// Removes sizes smaller than the asked number, keeping order; the sizes are read from the
		// _startingBubbleSizeData field, and every entry must parse as an integer.
		startingBubblesSizeDataArray = _startingBubbleSizeData.Split(',');
		List<string> newStartingBubblesSizeData = new List<string>(startingBubblesSizeDataArray);

		foreach (string  currentBubbleData in startingBubblesSizeDataArray)
		{
			if (int.Parse(currentBubbleData) < _requiredNumberAsked)
			{
				newStartingBubblesSizeData.Remove(currentBubbleData);
			}
		}
		startingBubblesSizeDataArray = newStartingBubblesSizeData.ToArray();
		rangeBasedOnNoAsked = string.Join(",", startingBubblesSizeDataArray);
		
		return rangeBasedOnNoAsked;
	}
	private IEnumerator SetBubblesActive(ArrayList duplicatBubbleList)
	{
		
		// After a two-second delay, hands the given bubbles to SetBubbleMotionActive.
		yield return new WaitForSeconds(2f);
		SetBubbleMotionActive(duplicatBubbleList);
	}
	private void SetBubbleMotionActive(ArrayList duplicatBubbleList)
	{
		//Set Bubbles Active
		foreach(GameObject eachBubble in duplicatBubbleList)
		{
			// Clears motionCheck on each bubble and fishAnimationCheck on every fish it holds;
			// each entry must carry an FWOBM_Bubble component.
			FWOBM_Bubble bubbleScript = eachBubble.GetComponent<FWOBM_Bubble>();
			bubbleScript.motionCheck = false;
			foreach(GameObject eachFish in bubbleScript.fishesInABubble)
			{
				FWOBM_Fish fishScript = eachFish.GetComponent<FWOBM_Fish>();
				fishScript.fishAnimationCheck = false;
			}
		}
	}

	/// <summary>
	/// Sets the background textures.
	/// </summary>
	/// <param name="_bgScheme">_bg scheme.</param>
	private void SetBackgroundTextures(int _bgScheme)
	{
		// Scheme 3 (multiplication) reuses the scheme 1 textures, and any other code is used as
		// is, e.g. 2 loads FW_WSbg_Top2, FW_WSbg_Bottom2 and FW_WSWave2.
		if (_bgScheme == 3)
		{
			_bgScheme = 1;	
		}


		
		string _scheme = _bgScheme.ToString();
		string _topTexturePath = "FW_ObjectBasedMath/Textures/FW_WSbg_Top" + _scheme;
		string _bottomTexturePath = "FW_ObjectBasedMath/Textures/FW_WSbg_Bottom" + _scheme;
		string _waveTexturePath = "FW_ObjectBasedMath/Textures/FW_WSWave" + _scheme;

		//Sea Base BG
		Texture2D _newTexture = LoadLocalGame.getAssetAccordingToAvailableResource(_topTexturePath) as Texture2D;
		// The top texture goes to seaBase and the bottom one to skyBase; both wave objects share
		// one texture.
		SetBG.seaBase.renderer.material.mainTexture = _newTexture;
		//Sky Base BG
		_newTexture = LoadLocalGame.getAssetAccordingToAvailableResource(_bottomTexturePath) as Texture2D;
		SetBG.skyBase.renderer.material.mainTexture = _newTexture;
		//Wave Textures
		_newTexture = LoadLocalGame.getAssetAccordingToAvailableResource(_waveTexturePath) as Texture2D;
		SetBG.wave1.renderer.material.mainTexture = _newTexture;
		SetBG.wave2.renderer.material.mainTexture = _newTexture;

		// Wave motion is switched on after the new textures are in place.
		SetBG.waveMotion = true;
	}


	/// <summary>
	/// Sets the whale texture.
	/// </summary>
	/// <param name="_whScheme">_wh scheme.</param>
	private void SetWhaleTexture(int _whScheme)
	{
		// Unlike the background, no scheme is remapped here, so each operation code loads its own
		// FW_Whale texture, e.g. 3 loads FW_Whale3.
		string _scheme = _whScheme.ToString();
		string _textureFileName = "FW_ObjectBasedMath/Textures/FW_Whale" + _scheme;
		
		Texture2D _newTexture = LoadLocalGame.getAssetAccordingToAvailableResource(_textureFileName) as Texture2D;
		WhRenderInst.whale.renderer.material.mainTexture = _newTexture;
	}
}
