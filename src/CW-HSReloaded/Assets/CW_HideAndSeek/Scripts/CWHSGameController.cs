/*
 * Runs one hide-and-seek letter round after another. Each question creates characters that hide
 * letters and a row of stage slots for the letters to find, then plays a short intro in which
 * tinted clones of the target characters fly off before play starts. Taps arrive in
 * FingerGestures_OnFingerTap, which raycasts to the touched object and branches on its name: the
 * character named like the required letter flies onto the next free slot, any other character
 * counts as a wrong try, and scenery plays effects. Progress lives in shared fields:
 * correctLettersRequired and finalStageObjHolder shrink together from the front, Dindex counts
 * filled slots, and the flags selectionDelayer, endChecker, merryGRChecker and doorChecker gate
 * taps while animations run. Long sequences are chained through Invoke timers and iTween
 * oncomplete callbacks named by string, so a renamed method must be renamed in those strings too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CWHSGameController : MonoBehaviour {
	/// <summary>
	/// Public, but DarkStuff overwrites it with each intro clone it creates, so it ends up holding
	/// the last clone made.
	/// </summary>
	public GameObject darkObj;
	/// <summary>
	/// Intro clones of the target characters; stageToChar flies each one and darkStage runs as each
	/// lands.
	/// </summary>
	private ArrayList tempArrayDarkChar;
	/// <summary>
	/// Pressed-slot copies made by DarkStuff, one per slot in slot order; destroyed when the intro
	/// flights start.
	/// </summary>
	private ArrayList anotherArray;
	/// <summary>
	/// Vaporize effects spawned by DestroyElements over each pressed slot; destroyAllObjs removes
	/// them 0.5 s later.
	/// </summary>
	private ArrayList particleArray;
	/// <summary>
	/// Tint read back from each target character during DarkStuff, in slot order; latestStage
	/// indexes it with Dindex, so entry i colours slot i.
	/// </summary>
	private ArrayList RequiredStageColors;
	/// <summary>
	/// Full-screen backdrop created for each question and destroyed when an intro clone lands.
	/// </summary>
	private GameObject blackBackground;
	public TextAsset dataList;
	/// <summary>
	/// Filled by PListManager.ParsePListFile from the Progression/CWHideAndSeek text asset.
	/// </summary>
	private Hashtable gameDataTable;
	/// <summary>
	/// This and the next two tables stay null if parsing fails; they are handed to the character
	/// script when characters are built and recoloured.
	/// </summary>
	private Hashtable availableCharacters;
	private Hashtable RGB_Values;
	private Hashtable HidingSpots;
	/// <summary>
	/// Result of the plist parse; it only gates reading the three sub-tables.
	/// </summary>
	private bool noError;
	/// <summary>
	/// True from CharToStage until latestStage runs, so no tap is handled while a character is
	/// flying to its slot.
	/// </summary>
	private bool selectionDelayer;
	/// <summary>
	/// Blocks the Olley, hint, merry-go-round and stall branches of the tap handler; set during the
	/// intro and after a question ends, cleared by darkStage.
	/// </summary>
	private bool merryGRChecker;
	/// <summary>
	/// Taps are ignored entirely until darkStage sets this after the intro; correctGuess and
	/// allWrongs clear it again.
	/// </summary>
	private bool endChecker;
	/// <summary>
	/// Set while the stall doors wobble, so a new tap cannot start a wobble from a mid-move
	/// position.
	/// </summary>
	private bool doorChecker;
	/// <summary>
	/// Reset to 0 for each question and passed to CorrectRequired, so the first target is entry 0
	/// of the queue.
	/// </summary>
	private int number;
	private int randColor;
	/// <summary>
	/// Both defaults are replaced in nextQuestion by the lengths of the level data arrays.
	/// </summary>
	private int charactersNeeded=5;
	private int stagesNeeded=3;
	
	public GameObject CharObj;
	public GameObject bg_blinks01;
	public GameObject bg_blinks02;
	public GameObject bg_blinks03;
	private GameObject StageObj;
	private GameObject stage;
	private GameObject tempobj;
	private ArrayList positioningArray;
	/// <summary>
	/// Letters still to be placed, in slot order; the front entry is the current target and is
	/// removed on each correct pick.
	/// </summary>
	private ArrayList correctLettersRequired;
	/// <summary>
	/// Target letters after the random case change; DarkStuff matches character names against them.
	/// </summary>
	private ArrayList lettersToFind;
	public GameObject characterContainer;
	public GameObject stageContainer;
	public GameObject RequiredLetterObject;
	public GameObject merryGoRoundObj;
	public GameObject bubble;
	public GameObject ollyModel;
	private CWOlley olley;
	public GameObject leftStall;
	public GameObject rightStall;
	/// <summary>
	/// Every character built for the question, including those moved onto slots; all are destroyed
	/// at question end.
	/// </summary>
	private ArrayList characterObjHolder;
	/// <summary>
	/// All slots of the question; finalStageObjHolder is the copy that shrinks as slots are filled.
	/// </summary>
	private ArrayList stageObjHolder;
	private ArrayList finalStageObjHolder;
	/// <summary>
	/// Characters that reached a slot; DestroyElements fades them out.
	/// </summary>
	private ArrayList finalSuccessfulObj;
	/// <summary>
	/// Pressed slots that replaced filled ones, in fill order.
	/// </summary>
	private ArrayList stagePressedHolder;
	/// <summary>
	/// Everything the intro shows for a moment: pressed copies, clones and the dark slot copies;
	/// destroyDarkStageObjects removes them all.
	/// </summary>
	private ArrayList darkStageArray;
	/// <summary>
	/// Random order of the colour numbers 1 to 5, one per target slot.
	/// </summary>
	private ArrayList tempColorsRequiredChar;
	private CWHSDataManager dataManager;
	/// <summary>
	/// Current target letter; the sound calls and the result reporting both use it.
	/// </summary>
	private string alwaysChangingLetter;
	/// <summary>
	/// Dindex counts filled slots within the question; attempts, corrects and wrongs are per-letter
	/// tallies for calculateResult, and wrongs reaching 5 triggers allWrongs.
	/// </summary>
	private int Dindex,attempts,corrects,wrongs;
	/// <summary>
	/// Questions started in this session, compared with the teacher frequency to decide whether the
	/// game ends.
	/// </summary>
	private int questionPlayed;
	/// <summary>
	/// Seconds Olley has spent idle, summed from Time.deltaTime in Update.
	/// </summary>
	private float olleyIdleFrameCount;
	/// <summary>
	/// Step counter of the wrong-answer shake chain, shared by the incorrectShake methods.
	/// </summary>
	private int counter;
	
	// Use this for initialization
	void Start () {
		// Register the finger tap event
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		
		// dataList is replaced by this resource load, so a value set in the inspector is not used.
		dataList = Resources.Load("Progression/CWHideAndSeek") as TextAsset;
		// ParsePListFile fills gameDataTable by ref and reports whether parsing succeeded.
		noError = PListManager.ParsePListFile(dataList.text, ref gameDataTable);
		dataManager = new CWHSDataManager();
		if(noError)
		{
		
			availableCharacters = (Hashtable)gameDataTable["availableCharacters"];
			RGB_Values = (Hashtable)gameDataTable["RGB_Values"];
			HidingSpots = (Hashtable)gameDataTable["HidingSpots"]; 
		}
		// Sprite frames are cached before nextQuestion builds the characters that draw from them.
		loadCharacterSheets();
		nextQuestion();
		
		CWHSSoundManager.getSoundManager().initializesources();
		CWHSSoundManager.getSoundManager().startIntroductionSound();
		// Runs after nextQuestion, as does the olley lookup below; Update checks olley for null
		// before using it.
		positionAdjustments();
		//Olley Model
		olley = ollyModel.GetComponent<CWOlley>();
		//Set merry go round scale
		HS_MerryGoRound merryGoRoundScript = merryGoRoundObj.GetComponent<HS_MerryGoRound>();
		merryGoRoundScript.MerryGoRoundTexture();
	}
	
	/// <summary>
	/// Undoes the subscription made in Start so a disabled controller gets no taps, then clears the
	/// cached sprite frames.
	/// </summary>
	void OnDisable () {
		// Unregister the finger tap event
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		removeSpriteSheets();
	}
	/// <summary>
	/// Sets only x, shifted by the device width offset, and leaves y and z from the scene.
	/// </summary>
	private void positionAdjustments()
	{
		Vector3 tempOlley=ollyModel.transform.position;
		tempOlley.x=-532.6f-AGUtility.DeviceWidthOffset();
		ollyModel.transform.position=tempOlley;
		
		Vector3 tempBubble=bubble.transform.position;
		tempBubble.x=-400f-AGUtility.DeviceWidthOffset();
		bubble.transform.position=tempBubble;
				
	}
	//*************************************blinking_front_characters_1_Close******************************
	void blinkingEyes_Close01()
	{
		// Each close method shows a blink overlay and schedules its own open 0.2 s later;
		// darkStage drives them with InvokeRepeating.
		bg_blinks01.SetActive(true);
		Invoke("blinkingEyes_Open01",0.2f);
	}
	//*************************************blinking_front_characters_1_Open******************************
	void blinkingEyes_Open01()
	{
		bg_blinks01.SetActive(false);
	}
	//*************************************blinking_front_characters_2_Close******************************
	void blinkingEyes_Close02()
	{
		bg_blinks02.SetActive(true);
		Invoke("blinkingEyes_Open02",0.2f);
	}
	//*************************************blinking_front_characters_2_Open******************************
	void blinkingEyes_Open02()
	{
		bg_blinks02.SetActive(false);
	}
	//*************************************blinking_front_characters_3_Close******************************
	void blinkingEyes_Close03()
	{
		bg_blinks03.SetActive(true);
		Invoke("blinkingEyes_Open03",0.2f);
	}
	//*************************************blinking_front_characters_3_Open******************************
	void blinkingEyes_Open03()
	{
		bg_blinks03.SetActive(false);
	}
	//**********************************Loading_Character_SpriteSheet*********************************
	void loadCharacterSheets()
	{
		// Registers body, eyelid and eye frames for five character sets, plus the merry-go-round
		// frames, in the shared frame cache.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Macho/Macho_BodyData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Macho/Macho_EyeLidsData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Macho/Macho_EyesData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Fly/Fly_BodyData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Fly/Fly_EyeLidsData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Fly/Fly_EyesData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Sleepy/Sleepy_BodyData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Sleepy/Sleepy_EyeLidsData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Sleepy/Sleepy_EyesData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Dumbo/Dumbo_BodyData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Dumbo/Dumbo_EyeLidsData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Dumbo/Dumbo_EyesData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Chicken/Chicken_BodyData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Chicken/Chicken_EyeLidsData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/Chicken/Chicken_EyesData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(@"CW_HideAndSeek/Sprites/AnimationImages/MerryGoRound/merryGoRoundData");
	}
	//*************************************Destorying_SpriteSheets*********************************
	void removeSpriteSheets()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveSpriteFrames();
	}
	/// <summary>
	/// Builds one question from dataManager's level data: shuffles colours and character picks,
	/// randomises letter case, creates characters and slots, lays them out, and starts the intro
	/// through DarkStuff. The tap handler and the intro read every field rebuilt here.
	/// </summary>
	void nextQuestion()
	{
		dataManager.fetchLevelData();
		positioningArray=new ArrayList();
		ArrayList tempCharArray=new ArrayList();
		ArrayList tempCharacterArray=new ArrayList();
		correctLettersRequired=new ArrayList();
		characterObjHolder=new ArrayList();
		stageObjHolder=new ArrayList();
		finalStageObjHolder=new ArrayList();
		stagePressedHolder=new ArrayList();
		finalSuccessfulObj=new ArrayList();
		tempColorsRequiredChar=new ArrayList();
		// One slot per letter to find and one character per hiding letter.
		stagesNeeded=dataManager.letterToFind.Length;
		charactersNeeded=dataManager.letterHiding.Length;
		number=0;
		Dindex=0;
		questionPlayed += 1;
		attempts= 0;
		corrects=0;
		wrongs=0;
		//************Stage_Colors***************
		ArrayList tempCharColors=new ArrayList();
		// Draws the five colour numbers without replacement. For example, from {1,2,3,4,5} the
		// picks 2 then 0 give 3 then 1. Only five exist, so DarkStuff can colour at most five
		// target characters.
		for(int a1=1;a1<6;a1++)
		{
			tempCharColors.Add(a1);
		}
		for(int b=1;b<6;b++)
		{
			int index=Random.Range(0,tempCharColors.Count);
			tempColorsRequiredChar.Add(tempCharColors[index]);
			tempCharColors.RemoveAt(index);
		}
		//************************************Checking_Character_Numbers**********************
		for(int i=1;i<=22;i++)
		{
			tempCharArray.Add(i);
		}
		// Picks charactersNeeded distinct character numbers out of 1 to 22, so there can be no
		// more than 22 hiding letters.
		for(int c=0; c < charactersNeeded; c++)
		{
			int index=Random.Range(0,tempCharArray.Count);
			tempCharacterArray.Add(tempCharArray[index]);
			tempCharArray.RemoveAt(index);
		}
		//*************************Alpahbet_Case_Handling*******************************
		ArrayList temp1LetterArray= new ArrayList();
		lettersToFind=new ArrayList();
		foreach(string letter in  dataManager.letterToFind)
		{
			lettersToFind.Add(letter);
		}
		
		ArrayList temp2LetterArray= new ArrayList();
		foreach(string letter in  dataManager.letterHiding)
		{
			temp2LetterArray.Add(letter);
		}
		
		// Each hiding letter is lowercased on a coin flip, and so is the first target still equal
		// to it, so the targets keep the case of a hiding letter; the tap handler and DarkStuff
		// match object names against these strings. Targets already lowercased no longer match, so
		// duplicate letters pair off one to one. Example: targets {A,B} and hiding {A,C,B}; if
		// only A's flip is 0, the targets become {a,B} and the hiding letters {a,C,B}.
		for(int k=0; k<temp2LetterArray.Count;k++)
		{
			string tempTwoString=(string)temp2LetterArray[k];
			int check=Random.Range(0,2);
			if(check==0)
			{
				for(int j=0;j<lettersToFind.Count;j++)
				{
					string tempStr=(string)lettersToFind[j];
					if(tempStr.Equals(tempTwoString))
					{
						int index=lettersToFind.IndexOf(tempStr);
						lettersToFind[index]=tempStr.ToLower();
						break;
					}
				}
				temp2LetterArray[k]=tempTwoString.ToLower();
			}
		}
		foreach(string letter  in lettersToFind)
		{
			correctLettersRequired.Add(letter);
		}
		foreach(string letter in temp2LetterArray)
		{
			temp1LetterArray.Add(letter);
		}
		
		//full Stage blackBckground
		blackBackground=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CW_HideAndSeek/Prefabs/blackBackground")))as GameObject;
		blackBackground.transform.position=new Vector3(0,0,-230);
		
		bubble.transform.parent = characterContainer.transform;
		
		//*************************Creating_Characters**************************
		
		for(int d1=0;d1<charactersNeeded;d1++)
		{
			// Prefab number and colour are each random in 1 to 5 for every character (int
			// Random.Range excludes the upper bound), while the character number comes from the
			// distinct picks above.
			string charletter=(string)temp1LetterArray[d1];
			int charnum=Random.Range(1,6);
			randColor=Random.Range(1,6);
			
			CharObj= Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CW_HideAndSeek/Prefabs/character_"+charnum)))as GameObject;
			//Setting_character_Texture**********************************************
			HS_CharacterScriptMain characterScript = CharObj.GetComponent<HS_CharacterScriptMain>();
			characterScript.setCharacterTexture(availableCharacters,HidingSpots,randColor,charletter,(int)tempCharacterArray[d1],RGB_Values);
			//**************************************Setting RequiredLetterObject********************************
			RequiredLetterObject.transform.position=new Vector3(-395-AGUtility.DeviceWidthOffset(),-189,-270);
			RequiredLetterObject.transform.parent = characterContainer.transform;
			//****************************************************************************
			CharObj.transform.parent = characterContainer.transform;
			characterObjHolder.Add(CharObj);
		}
		//*************************Creating_Stage Parts**************************
		for(int i=0;i<stagesNeeded;i++)
		{
			StageObj=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_HideAndSeek/Prefabs/stageObj"))as GameObject;
			StageObj.transform.parent = stageContainer.transform;
			// Slots are named 1, 2, 3 and so on in creation order, which is also the order they
			// are filled and tinted.
			StageObj.name=(i+1).ToString();
			positioningArray.Add(StageObj);
			stageObjHolder.Add(StageObj);
		}
		// The slot row now moves with characterContainer, so setStagePosition's z push and
		// darkStage's reset move it too.
		stageContainer.transform.parent=characterContainer.transform;
		foreach(GameObject finalPosStage in stageObjHolder)
		{
			finalStageObjHolder.Add(finalPosStage);
		}
		// Slots must be laid out before DarkStuff reads their positions for the intro copies.
		setStagePosition();
		CorrectRequired(number);
		DarkStuff();
	}
	//*************************Required_Letter_Function**************************
	void CorrectRequired(int num2)
	{
		// Makes entry num2 the current target: clears the per-letter tallies, shows the letter on
		// the label, and restarts the hint sound so it first plays 12 s after this call and then
		// every 15 s.
		attempts= 0;
		corrects=0;
		wrongs=0;
		string alwaysNoChange=correctLettersRequired[num2].ToString();
		RequiredLetterObject.GetComponent<TextMesh>().text =correctLettersRequired[num2].ToString();
		alwaysChangingLetter=alwaysNoChange;
		CancelInvoke("hintSound");
		InvokeRepeating("hintSound",12f,15f);
	}
	//*************************Required_Letter_Sound**************************
	void findLetter ()	{
		// Announces the current target; scheduled after a slot fills and after the intro lands.
		CWHSSoundManager.getSoundManager().playFindLetterSound(alwaysChangingLetter);
	}
	void hintSound()
	{
		CWHSSoundManager.getSoundManager().hintSound(alwaysChangingLetter);
	}
	//*************************setting_StagePart_Position**************************
	void setStagePosition()
	{
		// Places slots 140 units apart: width grows by 70 per slot, but the offset is twice the
		// width before it grows, so three slots sit at x 0, 140 and 280. The row is then shifted
		// by -45 per slot (-135 for three), and characterContainer is pushed to z 1000 until
		// darkStage brings it back.
		float width=0;
		for(int i=0; i<stagesNeeded; i++)
		{
			float ScaleOffset=0;
			float tempAdjust=0;
			
			ScaleOffset=width+width;
			width+=70;
			tempAdjust=-320;
			//********************************
			stage=(GameObject)positioningArray[i]; 
			stage.transform.localPosition=new Vector3(ScaleOffset,tempAdjust,-270);
		}
		
		stageContainer.transform.position=new Vector3(stagesNeeded*-45,-30,0);
		characterContainer.transform.position=new Vector3(0,0,1000);
	}
	//*************************Sound_Checker**************************
	void Update(){
		// Once Olley has been idle for more than 5 s, plays a random hat, bow or blink animation,
		// with the matching sound 0.1 s later. The timer clears only when olley is null or in a
		// non-idle state.
		if(olley != null && olley.animationState==CWOlleyStates.CWOlleyIdle)
		{
			olleyIdleFrameCount += Time.deltaTime;
			if(olleyIdleFrameCount>5)
			{
				int ollyRand=Random.Range(0,3);
				switch(ollyRand)
				{
				case 0:
					olley.playhatAnimation();
					Invoke("olleyHatSpinSound",0.1f);
					break;
				case 1:
					olley.playBowAnimation();
					Invoke("olleyBowSound",0.1f);
					break;
				case 2:
					olley.playBlinkAnimation();
					break;
				default:
					olley.playBlinkAnimation();
					break;
				}
			}
		}else
		{
			olleyIdleFrameCount =0;
		}
				
	}
	
	void olleyHatSpinSound()
	{
		CWHSSoundManager.getSoundManager().effectHatSpin();
	}
	
	void olleyBowSound()
	{
		CWHSSoundManager.getSoundManager().effectBowAdjust();
	}
	//*************************************************************
	private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
    	// Ignores taps that hit nothing, that arrive while a character is flying, or that come
    	// before the intro has finished; otherwise it branches on the name of the hit object.
    	GameObject goUnderFinger = PickObject(fingerPos);
		if(goUnderFinger == null)
		{
			return;
		}
		
		if(selectionDelayer)
		{
			return;
		}
		
		if(!endChecker)
		{
			return;
		}
		
		//**********************************************************If_Different_then_Same
		if(goUnderFinger.transform.name == RequiredLetterObject.GetComponent<TextMesh>().text)
		{
			
			HS_CharacterScriptMain charControllerScript = goUnderFinger.GetComponent<HS_CharacterScriptMain>();
			// A placed character keeps its name, so without this check it would match again when a
			// later target is the same letter.
			if(charControllerScript.isAnswered)
			{
				return;
			}
			//******************************************************
			string playAlphSound=goUnderFinger.transform.name;
			Vector3 charAnswPos = goUnderFinger.transform.position;
			// Pulls the chosen character to z -290 before it flies.
			charAnswPos.z = -290;
			goUnderFinger.transform.position = charAnswPos;
			if((string)goUnderFinger.transform.name != "RequiredLetter")
			{
				// Both queues shrink from the front, so the front letter always goes to the front
				// free slot. With more than one letter left, the pick is scored and placed, and
				// CorrectRequired(0) makes the next letter current.
				if(correctLettersRequired.Count>1 && finalStageObjHolder.Count>1)
				{
					attempts= attempts + 1;
					corrects=corrects+1;
					wrongs=0;
					dataManager.calculateResult(alwaysChangingLetter,attempts,corrects);
					CharToStage(goUnderFinger,(GameObject)finalStageObjHolder[0]);
					finalStageObjHolder.RemoveAt(0);
					CWHSSoundManager.getSoundManager().correctLettersound(playAlphSound,0);
					correctLettersRequired.RemoveAt(0);
					CorrectRequired(0);
				}
				else if(correctLettersRequired.Count ==1 && finalStageObjHolder.Count==1)
				{
					// Last letter: it is placed with the final sound variant, then correctGuess
					// ends the question.
					CharToStage(goUnderFinger,(GameObject)finalStageObjHolder[0]);
					
					CWHSSoundManager.getSoundManager().correctLettersound(playAlphSound,1);
					goUnderFinger = null;
					attempts= attempts + 1;
					corrects=corrects+1;
					wrongs=0;
					Debug.Log("Ending Area");
					correctGuess(alwaysChangingLetter);
				}
				// Olley nods after any correct pick, including the last one.
				olley.playYesAnimation();
				
			}
		}//************If other than required Letter******************
		else if(goUnderFinger.transform.name== "OllyObject")
		{
			if(merryGRChecker)
			{
				return;
			}
			// Reacts only if a descendant of the tapped object is named Olley, playing one
			// animation and sound for each such descendant.
			Transform[] mychilds = goUnderFinger.GetComponentsInChildren<Transform>();
			foreach(Transform ollyPart in mychilds)
			{
				if(ollyPart.name=="Olley")
				{
					int ollyRand=Random.Range(0,2);
					switch(ollyRand)
					{
					case 0:
						olley.playhatAnimation();
						CWHSSoundManager.getSoundManager().effectHatSpin();
						break;
					case 1:
						olley.playBowAnimation();
						CWHSSoundManager.getSoundManager().effectBowAdjust();
						break;
					}
				}
			}
		}
		else if(goUnderFinger.transform.name== "RequiredLetter")
		{
			if(merryGRChecker)
			{
				return;
			}
			// Hint: finds an active object named like the current target and makes it hop, while
			// Olley plays a random animation.
			GameObject objInstance=GameObject.Find(RequiredLetterObject.GetComponent<TextMesh>().text);
			hintJump(objInstance);
			int ollyRand=Random.Range(0,2);
			switch(ollyRand)
			{
			case 0:
				olley.playhatAnimation();
				CWHSSoundManager.getSoundManager().effectHatSpin();
				break;
			case 1:
				olley.playBowAnimation();
				CWHSSoundManager.getSoundManager().effectBowAdjust();
			break;
			}
		}
		//************Mery GO Round******************
		else if(goUnderFinger.transform.name== "ABC-HidenSeek_MGoRound")
		{
			if(merryGRChecker)
			{
				return;
			}
			HS_MerryGoRound merryGoRoundScript = merryGoRoundObj.GetComponent<HS_MerryGoRound>();
			merryGoRoundScript.moveRound();//Moves Merry Go Round
		}
		//***********Stall door***********************
		else if(goUnderFinger.transform.name== "Stall")
		{
			if(merryGRChecker)
			{
				return;
			}
			if(doorChecker)
			{
				return;
			}
			// Both doors wobble together; only the left chain clears doorChecker, and each chain
			// lasts 0.2 s.
			StallDoorMoveLeft(leftStall);
			StallDoorMoveRight(rightStall);
		}
		else if((string)goUnderFinger.transform.name != "RequiredLetter")
		{
			//********************if_Different_then_characters************
			HS_CharacterScriptMain charControllerScript = goUnderFinger.GetComponent<HS_CharacterScriptMain>();
			// Taps on objects that have no character script and are not named above are ignored.
			if(charControllerScript == null)
			{
				return;
			}
			if(charControllerScript.isAnswered)
			{
				return;
			}
			// A wrong pick adds an attempt, breaks the correct streak and shakes the tapped
			// character. Five wrong picks in a row on one letter end the question through
			// allWrongs, since a correct pick and CorrectRequired both reset wrongs.
			attempts=attempts+1;
			corrects=0;
			CWHSSoundManager.getSoundManager().playWrongSound(alwaysChangingLetter);
			olley.playNoAnimation();
			incorrectShake1(goUnderFinger);
			wrongs=wrongs+1;
			if(wrongs >= 5)
			{
				allWrongs(alwaysChangingLetter);
			}
		}
		
	}//********************************Destroy_Sequence_First***************
	//***********************************Destroy_Sequence1*************
	void DestroyElements()
	{
		// First step of the cleanup that correctGuess starts: characters go after 1 s, each
		// pressed slot gets a vaporize effect at z -400 tinted with its own colour, placed
		// characters fade over 0.5 s, and destroyAllObjs follows at 0.5 s.
		particleArray=new ArrayList();
		for(int i=0; i< characterObjHolder.Count;i++)
		{
			Destroy((GameObject)characterObjHolder[i],1);
		}
		//Vaporting_Objects
		for(int i=0; i< stagePressedHolder.Count;i++)
		{
			Vector3 tempParticlePos=((GameObject)stagePressedHolder[i]).transform.position;
		 	GameObject particleObj=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CW_HideAndSeek/ParticleEffect/CW_ABC_HideSeek_VaporizeEffect")))as GameObject;
			Color tempColor=((GameObject)stagePressedHolder[i]).renderer.material.GetColor("_Tint");
			particleObj.SetShader("Unlit/ColorAdd");
			particleObj.renderer.material.SetColor("_Tint",tempColor);
			particleObj.renderer.material.SetColor("_Color", new Color(0, 0, 0, 0.5f));
			particleObj.transform.position=new Vector3(tempParticlePos.x,tempParticlePos.y,-400);
			particleArray.Add(particleObj);
		}
		foreach(GameObject individualFinalStage in finalSuccessfulObj)
		{
			iTween.FadeTo(individualFinalStage,0,0.5f);
		}
		Invoke("destroyAllObjs",0.5f);
	}
	//***********************************Destroy_Sequence2*************
	void destroyAllObjs()
	{
		// Removes the effects and pressed slots when the fades end, then schedules letterBackwards
		// 0.5 s later.
		for(int i=0; i< particleArray.Count;i++)
		{
			Destroy((GameObject)particleArray[i]);
		}
		for(int i=0; i< stagePressedHolder.Count;i++)
		{
			Destroy((GameObject)stagePressedHolder[i]);
		}
		Invoke("letterBackwards",0.5f);
	}
	//***********************************Destroy_Sequence3*************
	void letterBackwards()
	{
		// Moves the label to z 1000; nextQuestion brings it back to z -270.
		RequiredLetterObject.transform.position=new Vector3(-395-AGUtility.DeviceWidthOffset(),-189,1000);
	}
	//***********************************Destroy_for_Level*************
	void destroyForLevel()
	{
		// Immediate cleanup for a lost question: removes slots and characters, and pressed slots
		// after 1 s, with no effects.
		for(int i=0; i< stageObjHolder.Count;i++)
		{
			Destroy((GameObject)stageObjHolder[i]);
		}
		for(int i=0; i< characterObjHolder.Count;i++)
		{
			Destroy((GameObject)characterObjHolder[i]);
		}
		for(int i=0; i< stagePressedHolder.Count;i++)
		{
			Destroy((GameObject)stagePressedHolder[i],1);
		}
	}
	//*************************************Celebration_Sound******************
	void celebrate(){
		// Cancels the findLetter queued for the last letter. The tap starts a 0.7 s flight whose
		// end queues findLetter 1 s later, at 1.7 s, while celebrate runs at 1.5 s.
		CancelInvoke("findLetter");
		CWHSSoundManager.getSoundManager().celebrationSound();
	}
	//*************************************InocorrectAnim******************
	void incorrectShake1(GameObject name)
	{
		// Starts the shake chain with a 20-unit hop up from the stored original position; then
		// shake2 and shake3 swing left and right. Trace from x0: shake2 with counter 0 goes to
		// x0-10, shake3 to x0+10, shake2 to x0-10, shake3 with counter 2 back to x0, and shake4
		// drops 20 to the original height.
		counter = 0;
		HS_CharacterScriptMain charControllerScript = name.GetComponent<HS_CharacterScriptMain>();
		if(charControllerScript == null)
		{
			return;
		}
		Vector3 tempPos = charControllerScript.originalCharacterPos;
		iTween.MoveTo( name, iTween.Hash("position",new Vector3(tempPos.x,tempPos.y+20,tempPos.z),"time",0.1,"onComplete","incorrectShake2","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", name ));
	}
	//*************************************InocorrectAnim******************
	void incorrectShake2(GameObject name)
	{
		// Swings 10 left on the first call and 20 on later ones, counting each swing.
		Vector3 tempPos = name.transform.position;
		if(counter == 0)
		{
			tempPos.x-=10;
		}else
		{
			tempPos.x-=20;
		}
		counter++;
		iTween.MoveTo( name, iTween.Hash("position",tempPos,"time",0.08,"oncomplete","incorrectShake3","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", name ));
	}
	//*************************************InocorrectAnim******************
	void incorrectShake3(GameObject name)
	{
		
		// After two swings it returns to centre and hands over to incorrectShake4; otherwise it
		// swings 20 right and loops back to incorrectShake2.
		Vector3 tempPos = name.transform.position;
		string completeFunc = "incorrectShake2";
		if(counter == 2)
		{
			tempPos.x+=10;
			completeFunc = "incorrectShake4";
		}else
		{
			tempPos.x+=20;
		}
		iTween.MoveTo( name, iTween.Hash("position",tempPos,"time",0.08,"oncomplete",completeFunc,"easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", name ));
	}
	//*************************************InocorrectAnim******************
	void incorrectShake4(GameObject name)
	{
		
		Vector3 tempPos = name.transform.position;
		tempPos.y-=20;
		iTween.MoveTo( name, iTween.Hash("position",tempPos,"time",0.1,"oncomplete","incorrectShake5","easetype",iTween.EaseType.easeOutSine,
										"oncompletetarget",gameObject,"oncompleteparams", name ));
	}
	//*************************************InocorrectAnim******************
	void incorrectShake5(GameObject name){
		// End of the chain; no further tween is started.
		name=null;
	}
	//******************************Stall door function***************************
	//*************************************Stall door animation******************
	void StallDoorMoveLeft(GameObject leftName){
		// Wobbles the left door 15 left and back, holding doorChecker until it returns.
		doorChecker=true;
		Vector3 tempPos = leftName.transform.position;
		//******left******
		iTween.MoveTo( leftName, iTween.Hash("position",new Vector3(tempPos.x-15,tempPos.y,tempPos.z),"time",0.1,"onComplete","StallDoorMoveLeft2","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", leftName ));
	}
	void StallDoorMoveLeft2(GameObject leftName){
		Vector3 tempPos = leftName.transform.position;
		iTween.MoveTo( leftName, iTween.Hash("position",new Vector3(tempPos.x+15,tempPos.y,tempPos.z),"time",0.1,"onComplete","StallDoorMoveLeft3","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", leftName ));
	}
	void StallDoorMoveLeft3(GameObject leftName){
		leftName=null;
		doorChecker=false;
	}
	//*************************************Stall door animation Right******************
	void StallDoorMoveRight(GameObject rightName){
		// Mirror of the left door, 15 right and back; its last step leaves doorChecker alone.
		Vector3 tempPos = rightName.transform.position;
		iTween.MoveTo( rightName, iTween.Hash("position",new Vector3(tempPos.x+15,tempPos.y,tempPos.z),"time",0.1,"onComplete","StallDoorMoveRight2","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", rightName ));
	}
	void StallDoorMoveRight2(GameObject rightName)
	{
		Vector3 tempPos = rightName.transform.position;
		iTween.MoveTo( rightName, iTween.Hash("position",new Vector3(tempPos.x-15,tempPos.y,tempPos.z),"time",0.1,"onComplete","StallDoorMoveRight3","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", rightName ));
	}
	void StallDoorMoveRight3(GameObject rightName)
	{
		rightName=null;
	}
	//*************************************Hint******************
	void hintJump(GameObject name)
	{
		// Hops the character 20 up from its stored original position; hintJump2 then moves it 20
		// down from wherever it is.
		HS_CharacterScriptMain charControllerScript = name.GetComponent<HS_CharacterScriptMain>();
		if(charControllerScript == null)
		{
			return;
		}
		Vector3 tempPos = charControllerScript.originalCharacterPos;
		iTween.MoveTo( name, iTween.Hash("position",new Vector3(tempPos.x,tempPos.y+20,tempPos.z),"time",0.1,"onComplete","hintJump2","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", name ));
	}
	void hintJump2(GameObject name){
		Vector3 tempPos = name.transform.position;
		iTween.MoveTo( name, iTween.Hash("position",new Vector3(tempPos.x,tempPos.y-20,tempPos.z),"time",0.1,"onComplete","hintJump3","easetype",iTween.EaseType.linear,
										"oncompletetarget",gameObject,"oncompleteparams", name ));
	}
	void hintJump3(GameObject name){
		name=null;
	}
	
	//*************************************Character_Near_Stage************************************
	void CharToStage(GameObject characterobjs, GameObject objStage)
	{
		// Flies the picked character to a slot along a Bezier curve through four points: its
		// start, 100 above it, above the slot at that height, and 65 above the slot, all at the
		// character's own z. Move, rotation to zero and scale to 0.9 each take 0.7 s, and the end
		// of the move calls latestStage with [slot, character].
		Vector3 posStage=objStage.transform.position;
		tempobj=objStage;
		
		List<Vector3> controlPointList = new List<Vector3>();	
		controlPointList.Add(characterobjs.transform.position);
		controlPointList.Add(new Vector3(characterobjs.transform.position.x,characterobjs.transform.position.y+100,characterobjs.transform.position.z));
		controlPointList.Add(new Vector3(posStage.x,characterobjs.transform.position.y+100,characterobjs.transform.position.z));
		controlPointList.Add(new Vector3(posStage.x,posStage.y+65,characterobjs.transform.position.z));
		
		
		BezierPath mypath = new BezierPath();
		mypath.SetControlPoints(controlPointList);
		
		// iTween takes the path as an array, so the sampled points are copied into one.
		List<Vector3> drawingPointsList = mypath.GetDrawingPoints0();
		Vector3[] pathArray = new Vector3[drawingPointsList.Count];
		for(int i = 0; i < drawingPointsList.Count; i++)
		{
	    	pathArray[i] = drawingPointsList[i];
		}//********************************************************************************************
		// latestStage reads index 0 as the slot and index 1 as the character.
		ArrayList arrHolder=new ArrayList();
		arrHolder.Add(objStage);
		arrHolder.Add(characterobjs);
		// Cleared in latestStage when the flight ends.
		selectionDelayer=true;
		iTween.MoveTo(characterobjs,iTween.Hash("path",pathArray,"time",0.7f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,
		                                         "oncomplete","latestStage","oncompleteparams",arrHolder));
		iTween.RotateTo(characterobjs,iTween.Hash("rotation",new Vector3(0,0,0),"time",0.7f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject));
		iTween.ScaleTo(characterobjs,iTween.Hash("scale",new Vector3(0.9f,0.9f,1f),"time",0.7f,"easetype",iTween.EaseType.easeOutSine,"oncompletetarget",gameObject));
		
		HS_CharacterScriptMain charControllerScript = characterobjs.GetComponent<HS_CharacterScriptMain>();
		if(charControllerScript == null)
		{
			return;
		}
		charControllerScript.isAnswered = true;
	}//***********************************End_Character_Near_Stage************************************
	//***********************************Character_to_Right_Stage************************************
	void latestStage(ArrayList _array)
	{
		// Runs when a flight ends: the character celebrates, and the plain slot is replaced by a
		// pressed slot at the same spot tinted with RequiredStageColors[Dindex]. Slots fill in
		// creation order, so Dindex equals the slot's index. It is then advanced, taps are allowed
		// again, and the next target is announced after 1 s.
		GameObject tempChar=(GameObject)_array[1];
		GameObject tempStage=(GameObject)_array[0];
		HS_CharacterScriptMain charControllerScript = tempChar.GetComponent<HS_CharacterScriptMain>();
		charControllerScript.yesAnimation();
		finalSuccessfulObj.Add(tempChar);
		HS_CharacterScriptMain characterScript = tempChar.GetComponent<HS_CharacterScriptMain>();
		characterScript.playCelebrationSound();
		
		//**************************Destory_Initial_StageObj**********************
		Vector3 tempStagePos=tempStage.transform.position;
		Destroy(tempStage);
		//*******************createStagePressed********************************************
		GameObject tempStagePressed=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_HideAndSeek/Prefabs/stageObjPressed"))as GameObject;
		tempStagePressed.transform.position=new Vector3(tempStagePos.x,tempStagePos.y,tempStagePos.z);
		tempStagePressed.SetShader("Unlit/ColorAdd");
		tempStagePressed.renderer.material.SetColor("_Tint",(Color)RequiredStageColors[Dindex]);
		tempStagePressed.renderer.material.SetColor("_Color", new Color(1.0f,1.0f,1.0f,1));
		HS_CharacterScriptMain charScript = tempChar.GetComponent<HS_CharacterScriptMain>();
		charScript.isAnswered = true;
		stagePressedHolder.Add(tempStagePressed);
		tempobj=null;
		selectionDelayer=false;
		Invoke("findLetter",1.0f);
		Dindex++;
	}
	//***********************************AfterToLevel************************************
	void DarkStuff()
	{
		// Intro setup: each slot gets a pressed copy moved 1020 toward negative z, and the point
		// 60 above it and a further 200 toward negative z is saved for a clone. Each target
		// character is cloned onto its point, and the original is recoloured with the next
		// shuffled colour, which is read back to tint the slot and its copy. stageToChar starts 3
		// s later.
		darkStageArray=new ArrayList();
		anotherArray=new ArrayList();
		tempArrayDarkChar=new ArrayList();
		RequiredStageColors=new ArrayList();
		Vector3 tempPos=new Vector3(0,0,0);
		merryGRChecker=true;
		Vector3[] specArray=new Vector3[finalStageObjHolder.Count];
		int index1234=0;
		
		foreach(GameObject obj in finalStageObjHolder)
		{
			tempPos=obj.transform.position;
			tempPos.z=tempPos.z-1020;
			GameObject stagePressedObj=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_HideAndSeek/Prefabs/stageObjPressed"))as GameObject;
			darkStageArray.Add(stagePressedObj);
			stagePressedObj.transform.position=new Vector3(tempPos.x,tempPos.y,tempPos.z);
			tempPos.y=tempPos.y+60;
			tempPos.z=tempPos.z-200;
			specArray[index1234]=tempPos;
			anotherArray.Add(stagePressedObj);
			index1234++;
		}
		Transform[] mypart=characterContainer.GetComponentsInChildren<Transform>();
		// index counts matches, not letters, so colours, points and slots stay aligned only when
		// each target letter matches exactly one object under characterContainer.
		int index=0;
		Debug.Log("Letters to Find"+lettersToFind.Count);
		foreach(string letter in lettersToFind)
		{
			Debug.Log("String "+letter);
			foreach(Transform childTrans in mypart)
			{
				if(childTrans.gameObject.name==letter)	
				{
					darkObj=Instantiate(childTrans.gameObject) as GameObject;
					Debug.Log("index"+index);
					darkObj.transform.position=specArray[index];
					HS_CharacterScriptMain charScript = childTrans.gameObject.GetComponent<HS_CharacterScriptMain>();
					// Reads the tint back from the child named character; one such child per
					// character keeps RequiredStageColors aligned with the slots.
					charScript.setCharColor((int)tempColorsRequiredChar[index],RGB_Values);
					Transform[] find = childTrans.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform objChilds in find)
					{ 
						if(objChilds.gameObject.name=="character")
						{
							Color matColor = objChilds.gameObject.renderer.material.GetColor("_Tint");
							RequiredStageColors.Add(matColor);
						}
					}
					GameObject tempG=(GameObject)anotherArray[index];
					
					darkObj.transform.localScale=new Vector3(0.9f,0.9f,1f);
					darkObj.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.0f);
					GameObject obj=(GameObject)finalStageObjHolder[index];
					obj.SetShader("Unlit/ColorAdd");
					obj.renderer.material.SetColor("_Tint",(Color)RequiredStageColors[index]);
					obj.renderer.material.SetColor("_Color", new Color(1.0f,1.0f,1.0f,1));
					GameObject darkStageObj=(GameObject)darkStageArray[index];
					darkStageObj.SetShader("Unlit/ColorAdd");
					darkStageObj.renderer.material.SetColor("_Tint",(Color)RequiredStageColors[index]);
					darkStageObj.renderer.material.SetColor("_Color", new Color(1.0f,1.0f,1.0f,1));
					// Removing the clone's collider keeps PickObject from hitting it.
					BoxCollider charCollider=darkObj.GetComponent<BoxCollider>() as BoxCollider;
					Destroy(charCollider);
					darkStageArray.Add(darkObj);
					tempArrayDarkChar.Add(darkObj);
					index=index+1;
				}
			}
		}
		
		Invoke("stageToChar",3);
	}
	/// <summary>
	/// Sends each clone on a 1.5 s Bezier flight: up 900, across to a random x in -400..399 at 300
	/// above its start, then down to y -100, keeping its z while shrinking to half size. A
	/// zero-time RotateTo calls normalDarkStage right away to attach a trail, and the end of the
	/// move calls darkStage.
	/// </summary>
	void stageToChar()
	{
		foreach(GameObject dictEntry in tempArrayDarkChar)
		{	
			int tempX=Random.Range(-400,400);
			int tempY=-100;
			int tempZ=-300;
			
			Vector3 finalPos=new Vector3(tempX,tempY,tempZ);
			
			List<Vector3> controlPointList = new List<Vector3>();	
			controlPointList.Add(dictEntry.transform.position);
			
			controlPointList.Add(new Vector3(dictEntry.transform.position.x,dictEntry.transform.position.y+900,dictEntry.transform.position.z));
			controlPointList.Add(new Vector3(finalPos.x,dictEntry.transform.position.y+300,dictEntry.transform.position.z));
			controlPointList.Add(new Vector3(finalPos.x,finalPos.y,dictEntry.transform.position.z));
			BezierPath mypath = new BezierPath();
			mypath.SetControlPoints(controlPointList);
			
			List<Vector3> drawingPointsList = mypath.GetDrawingPoints0();
			Vector3[] pathArray = new Vector3[drawingPointsList.Count];
			for(int i = 0; i < drawingPointsList.Count; i++)
			{
		    	pathArray[i] = drawingPointsList[i];
			}
			//*****************************************************************************************
			iTween.MoveTo(dictEntry,iTween.Hash("path",pathArray,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,
			              "oncomplete","darkStage","oncompleteparams",dictEntry));
			iTween.RotateTo(dictEntry,iTween.Hash("rotation",new Vector3(0,0,0),"time",0,"easetype",iTween.EaseType.linear,"oncomplete","normalDarkStage","oncompleteparams",dictEntry,"oncompletetarget",gameObject));
			iTween.ScaleTo(dictEntry,iTween.Hash("scale",new Vector3(0.5f,0.5f,1f),"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject));
			CWHSSoundManager.getSoundManager().jumpSound();
			// The pressed copies go as soon as the first clone launches; later passes repeat the
			// call on the same list.
			foreach(GameObject removeObj in anotherArray)
			{
				Destroy(removeObj);
			}
		}
		// At 1.6 s, just after the 1.5 s flights, every temporary intro object is removed,
		// including the dark slots made below.
		Invoke("destroyDarkStageObjects",1.6f);
		int a=0;
		Vector3 temp=new Vector3(0,0,0);
		// Dark slot copies tinted in slot order and moved 1002 toward negative z; they last only
		// until that cleanup.
		foreach (GameObject finalObj in finalStageObjHolder)
		{
			temp=finalObj.transform.position;
			temp.z=temp.z-1002;
			GameObject finalDarkStage=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_HideAndSeek/Prefabs/stageObj"))as GameObject;
			finalDarkStage.SetShader("Unlit/ColorAdd");
			finalDarkStage.renderer.material.SetColor("_Tint",(Color)RequiredStageColors[a]);
			finalDarkStage.renderer.material.SetColor("_Color", new Color(1.0f,1.0f,1.0f,1));
			darkStageArray.Add(finalDarkStage);
			finalDarkStage.transform.position=new Vector3(temp.x,temp.y,temp.z);
			a++;
		}
		
	}
	
	//*************************************Cloud****************************************************
	void normalDarkStage(GameObject characterPart)
	{
		// Makes the trail effect a child of the flying clone so it follows it.
		GameObject cloudObj=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_HideAndSeek/ParticleEffect/trail"))as GameObject;
		Vector3 parPos=characterPart.transform.position;
		cloudObj.transform.parent = characterPart.transform;
		cloudObj.transform.position =parPos;
	}
	
	//*************************************Destroy_Dark_StageObjects************************************
	void destroyDarkStageObjects()
	{
		foreach(GameObject element in darkStageArray)
		{
			Destroy(element);
		}
	}
	//*************************************Explode_Character_on_Destination************************************
	void darkStage(GameObject characterPart)
	{
		// Runs once for each clone that lands. It ends the intro by allowing taps, removing the
		// backdrop and bringing characterContainer back to z 0, shows an explosion at the landing
		// spot for 1 s, and announces the target after 1 s. It then restarts the three blink loops
		// with whole-second periods of 6-9, 5-9 and 2-9 s.
		merryGRChecker=false;
		endChecker=true;
		
		Destroy(blackBackground);
		characterContainer.transform.position=new Vector3(0,0,0);
		GameObject explodeObj=Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_HideAndSeek/ParticleEffect/explode"))as GameObject;
		Vector3 tempPos=new Vector3(0,0,0);
		tempPos=characterPart.transform.position;
		explodeObj.transform.position=tempPos;
		Destroy(explodeObj,1);
		Invoke("findLetter",1);
		
		// Opening first hides any blink overlay still showing.
		blinkingEyes_Open01();
		blinkingEyes_Open02();
		blinkingEyes_Open03();
		int rand3=Random.Range(6,10);
		int rand2=Random.Range(5,10);
		int rand1=Random.Range(2,10);
		
		InvokeRepeating("blinkingEyes_Close01",rand3,rand3);
		InvokeRepeating("blinkingEyes_Close02",rand2,rand2);
		InvokeRepeating("blinkingEyes_Close03",rand1,rand1);
		
	}
	/// <summary>
	/// Full Correct Answer
	/// </summary>
	void correctGuess(string alphabet)
	{
		// Records the final tally, then ends the question. Once the played count reaches the
		// teacher frequency for skill 130, the next game loads at 5 s. Otherwise cleanup starts at
		// 1.5 s, characters are gone and the label has moved by 2.5 s, and nextQuestion builds the
		// next question at 3.5 s.
		dataManager.calculateResult(alphabet,attempts,corrects);
		int levelsAskedCheck =AGGameState.TeacherTabFrequencyForSkillID(130);
		if(questionPlayed >= levelsAskedCheck ){
			CancelInvoke("hintSound");
			CancelInvoke("olleyHatSpinSound");
			CancelInvoke("olleyBowSound");
			merryGRChecker=true;
			endChecker=false;
			Invoke("celebrate",1.5f);
			Invoke("nextGameWin",5.0f);
			Invoke("DestroyElements",1.5f);
			AGGameState.AnimateStarFromPosition(new UnityEngine.Vector3(35f,204f,-20f));
		}
		else{
			AGGameState.AnimateStarFromPosition(new UnityEngine.Vector3(35f,204f,-20f));
			CancelInvoke("hintSound");
			CancelInvoke("olleyHatSpinSound");
			CancelInvoke("olleyBowSound");
			merryGRChecker=true;
			endChecker=false;
			Invoke("celebrate",1.5f);
			Invoke("DestroyElements",1.5f);
			Invoke("nextQuestion",3.5f);
		}
	}
	/// <summary>
	/// Same end test as correctGuess, with no star or celebration. On the last question nothing is
	/// destroyed before the next game loads at 5 s; otherwise destroyForLevel clears everything at
	/// once and the next question comes at 3.5 s.
	/// </summary>
	void allWrongs(string alphabet)
	{
		dataManager.calculateResult(alphabet,attempts,corrects);
		int levelsAskedCheck =AGGameState.TeacherTabFrequencyForSkillID(130);
		if(questionPlayed >= levelsAskedCheck ){
			CancelInvoke("hintSound");
			CancelInvoke("olleyHatSpinSound");
			CancelInvoke("olleyBowSound");
			merryGRChecker=true;
			endChecker=false;
			Invoke("nextGameLose",5.0f);
		}
		else{
			CancelInvoke("hintSound");
			CancelInvoke("olleyHatSpinSound");
			CancelInvoke("olleyBowSound");
			merryGRChecker=true;
			endChecker=false;
			destroyForLevel();
			Invoke("nextQuestion",3.5f);
		}
	}
	//*********************next game********************************
	void nextGameWin()	{
		AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_ABCHidenSeek);
	}
	
	void nextGameLose()	{
		AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_ABCHidenSeek);
	}
	/// <summary>
	/// Casts a ray from the main camera through the tap point and returns the object of the first
	/// collider hit, or null when nothing is hit.
	/// </summary>
	GameObject PickObject(Vector2 screenpos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenpos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
}
