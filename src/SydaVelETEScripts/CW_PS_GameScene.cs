/*
 * Runs one round of a spelling puzzle. A phrase from the data manager, with '|' splitting an upper
 * word from a lower one and '-' marking gaps, is laid out as characters on ropes and a pole, while
 * its letters float on a grid for the player to drag onto them. Start loads sprite sheets and
 * plists, then LoadNewQuestion computes slot positions, picks colours, builds the characters,
 * ropes and pole, and schedules the floating letters and idle prompts with Invoke. Drags are
 * judged through isRightAnswer and the respondTo methods, which keep the attempt counters.
 * changeQuestion reports those counters to the data manager, unloads the round, and either reloads
 * or moves on to the next game.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CW_PS_GameScene : MonoBehaviour {

	/// <summary>
	/// Overwritten in Start to 1280 x 800; all layout maths works in these units, centring slots on
	/// the origin by subtracting half the width or height.
	/// </summary>
	public int DEVICE_WIDTH;
	public int DEVICE_HEIGHT;

	/// <summary>
	/// Frame rate passed to the pole animation in animatePole.
	/// </summary>
	public int fps = 30;

	public float introAnimationTime = 5;
	/// <summary>
	/// Floating letters appear at half this delay; idle prompts are scheduled and upper ropes
	/// removed at the full delay.
	/// </summary>
	public float introDuration = 5;

	public TextAsset gameData;
	public CW_PS_DataManager dataManager;

	public List<AudioClip> listOfClips;

	/// <summary>
	/// One slot per phrase character other than '|', with the upper word first and then the lower
	/// one; allAngles holds the matching z rotations at the same indices.
	/// </summary>
	Vector3[] allPositions;
	Vector3[] allAngles;
	public GameObject allCharacters;     // put a gameobject in editor where all the characters will be added
	/// <summary>
	/// Character objects in phrase order, without the '-' gap characters, which are destroyed; it
	/// drives answer checks, idle prompts, the pole shake and unloading.
	/// </summary>
	ArrayList allCharactersList;

	public GameObject allFloatingALphabtes;

	/// <summary>
	/// Set from the "CharacterAnimationSheets" entry, and only when the animation list parses.
	/// </summary>
	public Hashtable animationPlist;
	/// <summary>
	/// Parsed from gameData; it supplies "backgroundInfo" to chooseColorTheme and "possibleObjects"
	/// to getPossibleCharactersForString.
	/// </summary>
	Hashtable gameDataTable;

	GameObject poleWire;

	GameObject upperRopes;

	public Color vowelColor;
	public Color consonantColor;

	/// <summary>
	/// attempts and corrects are per question; consecutiveWrongs is cleared by a right answer or a
	/// question change; iterationsPlayed counts questions for the whole scene and decides when to
	/// leave the game.
	/// </summary>
	int attempts;
	int corrects;
	int consecutiveWrongs;
	int iterationsPlayed;

	// Use this for initialization
	void Start () {

		dataManager = new CW_PS_DataManager();

		DEVICE_WIDTH = 1280;
		DEVICE_HEIGHT = 800;

		// The plists must be parsed before LoadNewQuestion, because chooseColorTheme and character
		// creation read gameDataTable.
		loadCharacterSheets();
		loadPlists();
		LoadNewQuestion();
	}

	void loadCharacterSheets () {
		string pathPrefix = "CW_PuzzleSpelling/Sprites/Characters/";

		// Eyelid and wing frames for every character type go into the shared cache; OnDisable
		// clears the whole cache in one call.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Chicken_EyeLids_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Fly_EyeLids_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Macho_EyeLids_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Dumbo_EyeLids_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Sleepy_EyeLids_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Bachelor_EyeLids_data");	
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Fly_Wings_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (pathPrefix + "Chicken_Wings_data");
	}

	void LoadNewQuestion () {

		attempts = 0;
		corrects = 0;

		// Positions come first because createAllCharacters and createUpperRopes index
		// allPositions; createUpperRopes also reads allCharactersList, so it must follow
		// createAllCharacters.
		populateAllPositionsArray();
		chooseColorTheme();	
		createAllCharacters();		
		createUpperRopes();
		createPole();

		playInstructionSound();
		// With introDuration 5, the letters appear after 2.5 s and the idle cycle starts at 5 s,
		// with its first prompt 10 s after that.
		Invoke("createFloatingALphabets", introDuration /2);			
		Invoke("scheduleIdleSound",introDuration);

	}

	void loadPlists () {

		TextAsset animListFile = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Animations/FTLAnimList") as TextAsset;
		Hashtable staticPlist = null;

		// The parser fills staticPlist by ref; if parsing fails, animationPlist keeps its previous
		// value.
		bool parseSuccess = PListManager.ParsePListFile(animListFile.text, ref staticPlist);
		if (parseSuccess) {
			animationPlist = (Hashtable) staticPlist["CharacterAnimationSheets"];
		}

		// The result is not checked; gameDataTable keeps whatever the parser leaves in it.
		bool gameDataParsed = PListManager.ParsePListFile(gameData.text, ref gameDataTable);
	}
	
	void populateAllPositionsArray () {

		// Only the first two '|' parts are used. Example: "CAT|DOG" gives lenWord1 3 and lenWord2
		// 3, while a single word "DOG" gives lenWord1 0, so all of its letters go to the lower
		// row. A '-' counts toward its word's length and so takes a slot.
		string[] wordsArray = dataManager.currentPhraseToFind.Split( new Char[] {'|'} );

		int lenWord1 = 0;
		int lenWord2 = 0;

		if (wordsArray.Length > 1) {
			lenWord1 = wordsArray[0].Length;			
			lenWord2 = wordsArray[1].Length;
		} else {
			lenWord1 = 0;
			lenWord2 = wordsArray[0].Length;
		}


		int spaceBetweenLettersX = 150;
		int spaceBetweenLettersY = 100;

		// temporary hack to fix the positioning issue
		if ((lenWord1 + lenWord2) <= 3) {
			spaceBetweenLettersY = 125 ;
		}


		int startY = 305;
		int startY2 = -285;
		// The margin is computed in integer maths so that the row centres on x = 0. Example:
		// lenWord1 3 gives (1280 - 300) / 2 = 490, so x = -640 + 490 + 150 * i, which yields -150,
		// 0 and 150.
		float startX = (DEVICE_WIDTH - (spaceBetweenLettersX * (lenWord1 - 1 ))) /2;
		float startX2 = (DEVICE_WIDTH - (spaceBetweenLettersY * (lenWord2 - 1 ))) /2;

		allPositions = new Vector3[lenWord1 + lenWord2];
		allAngles = new Vector3[lenWord1 + lenWord2];
	
		// upper sentence		
		for (int i=0; i<lenWord1; i++) {
			// Upper slots sit at y = 405 less the device height offset and are turned 180 degrees,
			// so those characters hang upside down.
			Vector3 tempPos = new Vector3((spaceBetweenLettersX * i) - DEVICE_WIDTH/2 + startX , startY+100, 0);
			tempPos = new Vector3 (tempPos.x, tempPos.y - AGUtility.DeviceHeightOffset (), tempPos.z);
			allPositions[i]  = tempPos;
			allAngles[i] = new Vector3(0, 0, 180);
		}
		

		// lower sentence
		int count = 0;
		for (int i=lenWord1; i< lenWord1 + lenWord2; i++) {

			// The lift grows with the distance from the middle slot, with lenWord2 / 2 in integer
			// maths. Example: for lenWord2 5 the middle is 2, the distances are 2, 1, 0, 1, 2, and
			// the offsets are 2*4 = 8, 2, 0, 2, 8, so the row curves up at both ends.
			float yOffset = Mathf.Abs((lenWord2 /2 ) - count ) * Mathf.Pow(2f, Mathf.Abs((lenWord2/2 )- count));
			// Even lengths 6 and 8 use a gentler base of 1.7 and add extra lift to the last
			// letter, and for 8 to the second-to-last too; other even lengths keep base 2.
			if (lenWord2 % 2 == 0) {
				if (lenWord2 == 6) {
					yOffset = Mathf.Abs((lenWord2 /2 ) - count ) * Mathf.Pow(1.7f, Mathf.Abs((lenWord2/2 )- count));
					
					if (i == (lenWord1 + lenWord2 - 1)) {
						yOffset += 10;
					}
					
				}

				if (lenWord2 == 8) {
					yOffset = Mathf.Abs((lenWord2 /2 ) - count ) * Mathf.Pow(1.7f, Mathf.Abs((lenWord2/2 )- count));

					if (i == (lenWord1 + lenWord2 - 1)) {
						yOffset += 20;
					}

					if (i == (lenWord1 + lenWord2 - 2)) {
						yOffset += 15;
					}
				}
				
			} else {
				// Odd lengths keep base 2; for 9 letters, the first and last are pulled down by
				// 25.
				yOffset = Mathf.Abs((lenWord2 /2 ) - count ) * Mathf.Pow(2f, Mathf.Abs((lenWord2/2 )- count));
				
				// for lenword2 more than 7
				if (lenWord2 == 9) {
					if (i == lenWord1 || i == (lenWord1 + lenWord2 - 1)) {
						yOffset -= 25;
					}
				}			
			}
			
			// lenWord2 / 2 is already a whole number when it reaches Ceil. Each slot then tilts
			// 1.9 degrees per step from the middle; for 5 letters that gives -3.8, -1.9, 0, 1.9
			// and 3.8.
			float angleOffset =  (count - Mathf.Ceil(lenWord2 / 2)) * 1.9f;
						
			// Lower slots start from y = -285 - 80 = -365 and are raised by the curve offset.
			Vector3 tempPos = new Vector3( (spaceBetweenLettersY * count) - DEVICE_WIDTH/2 + startX2 , startY2 + yOffset - 80, 0);			
			Vector3 tempAngle = new Vector3(0 , 0 , angleOffset);
			
						
			allPositions[i] = tempPos;
			allAngles[i] = tempAngle;
			
			count ++;			
		}
	}

	void createUpperRopes () {

		string[] wordsArray = dataManager.currentPhraseToFind.Split( new Char[] {'|'} );

		// A single-word phrase has no upper row, so no ropes are made.
		if (wordsArray.Length == 1) {
			return;
		}

		int lenWord1 = wordsArray[0].Length;

		upperRopes = new GameObject("UpperWire");

		// One rope per upper slot, grouped under "UpperWire" so that removeUpperRopes can destroy
		// them all together after introDuration.
		for (int i=0; i<lenWord1; i++) {
			GameObject ropes = GameObject.Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Prefabs/BG_UpperWire")) as GameObject;

			Vector3 ropePos = allPositions[i];
			ropes.transform.position = new Vector3(ropePos.x , ropePos.y - 5, ropes.transform.position.z);

			ropes.transform.parent = upperRopes.transform;

			// This matches the 0.8 scale that createAllCharacters applies when there are more than
			// three characters, so the ropes shrink and shift with them.
			if (allCharactersList.Count > 3) {
				ropes.transform.localScale = new Vector3 (ropes.transform.localScale.x * 0.8f, ropes.transform.localScale.y * 0.8f, ropes.transform.localScale.z);
				ropes.transform.position = new Vector3 (ropes.transform.position.x, ropes.transform.position.y - 3.5f, ropes.transform.position.z);
			}
		}

		Invoke("removeUpperRopes" , introDuration);
	}

	void removeUpperRopes () {
		Destroy(upperRopes);
	}

	void chooseColorTheme () {

		ArrayList allBackgrounds = (ArrayList) gameDataTable["backgroundInfo"];

		// The integer Range has an exclusive upper bound, so this picks background 0 or 1, and the
		// key below is one of colorSet0 to colorSet3.
		int randomNumber = UnityEngine.Random.Range(0,2);
		Hashtable colorSetInfo = (Hashtable) allBackgrounds[randomNumber];

		string key = "colorSet" + UnityEngine.Random.Range (0,4);
		Hashtable colorSet = (Hashtable) colorSetInfo[key];

		ArrayList vowelColorInfo = (ArrayList) colorSet["vowelColor"];		
		// Plist components run from 0 to 255 and are scaled to 0 to 1, with alpha fixed at 0.5.
		// Example: 255, 128, 0 gives about (1, 0.502, 0, 0.5).
		vowelColor =  new Color( GetAsFloat (vowelColorInfo[0]) / 255 , GetAsFloat(vowelColorInfo[1]) / 255, GetAsFloat(vowelColorInfo[2]) / 255, 0.5f);		

		ArrayList consonantColorInfo = (ArrayList) colorSet["consonantColor"];		
		consonantColor =  new Color( GetAsFloat (consonantColorInfo[0]) / 255 , GetAsFloat (consonantColorInfo[1]) / 255, GetAsFloat (consonantColorInfo[2]) / 255, 0.5f);		
	
	}

	void createAllCharacters () {

		char[] characters = dataManager.currentPhraseToFind.ToCharArray();

		allCharactersList = new ArrayList();

		GameObject currentWord = null;
		int charCount = 0;
		int wordCount = 0;

		// A new word object starts at index 0 and after each '|' or '-'. '|' takes no slot, but
		// '-' builds a character in its slot and is destroyed further down. Example: "AB-C|DE"
		// gives the words AB, C and DE, numbered 0, 1 and 2, and the slots A0, B1, gap 2, C3, D4,
		// E5, which matches the 4 + 2 slots made by populateAllPositionsArray.
		for (int i=0; i<characters.Length; i++) {

			string currentChar = characters[i].ToString();

			
			// new word
			if (i == 0 || (characters[i-1].ToString() == "|"|| characters[i-1].ToString() == "-")) {
				currentWord = new GameObject("word");
				currentWord.AddComponent<CW_PS_PhraseWord>();
				currentWord.transform.localPosition = new Vector3 (0, 0, 0);

				currentWord.GetComponent<CW_PS_PhraseWord>().isfirstLetterOfWord = true;
				currentWord.GetComponent<CW_PS_PhraseWord>().firstLetterOfWord = characters[i].ToString();
				currentWord.GetComponent<CW_PS_PhraseWord>().wordSeqNumber = wordCount;			// this seq number wil be used to manage sound pattern
				wordCount ++;
			}

			if (characters[i].ToString() != "|" && characters[i].ToString() != "-") {
				currentWord.GetComponent<CW_PS_PhraseWord>().word +=  characters[i].ToString();
			}
			

			if (currentChar == "|") 
				continue;

			// The data must list at least one object for every character in the phrase, '-'
			// included, since the random pick below indexes this list.
			ArrayList possibleCharacters = getPossibleCharactersForString (currentChar) ;		// return list of all the possible characters for the asked alphabet
			// The integer Range excludes Count, so each listed object is equally likely; the
			// lowercased name is the prefab to load.
			string selectedCharacter = possibleCharacters[UnityEngine.Random.Range(0 , possibleCharacters.Count)].ToString().ToLower();

			GameObject character = GameObject.Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Prefabs/" + selectedCharacter)) as GameObject;

			CW_PS_Character ch = character.GetComponent<CW_PS_Character>();
			ch.createCharacterWithAlphabet(currentChar);

			character.transform.parent = currentWord.transform;
			currentWord.transform.parent = allCharacters.transform;
			
			Vector3 charPosition = allPositions[charCount];
			
			ch.actualRotation = allAngles[charCount];
			// The z step uses the phrase index i rather than charCount, so a skipped '|' still
			// leaves a gap in depth.
			ch.actualPosition = new Vector3(charPosition.x , charPosition.y + ch.legPositionX ,  allCharacters.transform.position.z - i * 5);		// 5 is for z axis so that they dont overlap
			ch.isUpperCharacter = false;

			// upper character
			if (ch.actualPosition.y > 0.0f) {
				GameObject ropes = GameObject.Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Prefabs/BG_UpperWire")) as GameObject;			
				
				ropes.transform.parent = character.transform;
				ropes.transform.localPosition = new Vector3 (0, 5 - ropes.transform.localScale.y / 2 - ch.legPositionX, 0);
				ropes.transform.rotation = Quaternion.Euler(new Vector3 (0, 0, 180));
				ropes.SetActive (false);
				
				ch.actualPosition = new Vector3 (charPosition.x , charPosition.y - ropes.transform.localScale.y / 2  - ch.legPositionX , allCharacters.transform.position.z - i * 5);		// 5 is for z axis so that they dont overlap		
				ch.isUpperCharacter = true;
				
				// need to change the rotation of alphabet of upper character
				character.transform.FindChild("Alphabet").transform.rotation = Quaternion.Euler(new Vector3 (0, 0, 180));
				
				character.transform.FindChild("AlphabetGlow").transform.rotation = Quaternion.Euler(new Vector3 (0, 0, 180));
				
			}
			
			ch.characterIntroAnim();		
			// charCount advances before the '-' check, so a gap character still uses up its slot
			// even though it is destroyed and never listed.
			charCount ++;

			if (currentChar == "-") {
				Destroy(character);
				continue;
			}
			allCharactersList.Add(character);
			 
		}


		// Phrases with more than three real characters are shrunk to 0.8 scale.
		if (allCharactersList.Count > 3) {
			
			for (int i=0; i<allCharactersList.Count; i++) {
				
				GameObject tempGameObject = (GameObject) allCharactersList[i];
				CW_PS_Character ch = tempGameObject.GetComponent<CW_PS_Character>();

				ch.resetScale(0.8f);
			}
		}
	}

	void createFloatingALphabets () {

		char[] characters = dataManager.currentPhraseToFind.ToCharArray();

		// creating floating alphabets
		int spaceBetweenLettersX = 120;
		int spaceBetweenLettersY = 120;


		int startY = 250;
		int startX = 100;


		// Example: cols = (1280 - 300) / 120 = 8 and rows = (800 - 500) / 120 = 2, giving 16 slots
		// at x = -420 to 420 in steps of 120 and y = -30 or 90.
		int spaceRemainingX = (DEVICE_WIDTH - startX*3);
		int spaceRemainingY = (DEVICE_HEIGHT - startY*2);


		int cols = spaceRemainingX / spaceBetweenLettersX;
		int rows = spaceRemainingY / spaceBetweenLettersY;
		
		Vector2[] allFALphabetsPositions = new Vector2[  cols * rows];
		
		int count = 0;
		
		for (int i=0; i<rows; i++) {
			
			for (int j=0; j<cols; j++) {
				
				Vector2 faPos =  new Vector2 (startX +  spaceBetweenLettersX * (j + 1) - DEVICE_WIDTH /2 , startY + spaceBetweenLettersY * (i + 1) - DEVICE_HEIGHT/2);
				allFALphabetsPositions[count] = faPos;
				count ++;
			}
		}		
		
		// Shuffling the array to make characters appear at random positions
		allFALphabetsPositions = shuffleArray(allFALphabetsPositions);
		int slot = 0;

		for (int i=0; i<characters.Length;i ++) {
			
			if (characters[i].ToString() == "|"|| characters[i].ToString() == "-")
				continue;

			GameObject floatingChar = GameObject.Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Prefabs/FloatingAlphabet")) as GameObject;
			
			CW_PS_Alphabet charScript = floatingChar.GetComponent<CW_PS_Alphabet>();	
			charScript.setAlphabetString(characters[i].ToString().ToLower());

			floatingChar.transform.parent = allFloatingALphabtes.transform;
			// The modulo reuses slots when the phrase has more letters than the grid has, so with
			// 16 slots the 17th letter lands on the first shuffled slot.
			Vector2 slotPos = allFALphabetsPositions[slot % allFALphabetsPositions.Length];
			slot ++;
			// Each letter is lowercased and is placed i units nearer in z by its phrase index.
			floatingChar.transform.position = new Vector3 (slotPos.x, slotPos.y , allFloatingALphabtes.transform.position.z -i);

			charScript.appearAlphabet();
		}
	}

	ArrayList getPossibleCharactersForString (string alp) {

		ArrayList possibleCharacters = new ArrayList();

		ArrayList allCharactersData = (ArrayList) gameDataTable["possibleObjects"];

		for (int i=0; i< allCharactersData.Count; i++) {
			
			Hashtable alphabetInfo = (Hashtable) allCharactersData[i];
			// Entries are matched on their "letter" text in the form upper,lower; for "a" or "A"
			// that is "A,a". Every matching entry adds to the result, and if none match the list
			// is empty.
			string matchString = alp.ToUpper() + "," + alp.ToLower();
			
			string tempAlphabet = (string) alphabetInfo["letter"];
			if (tempAlphabet == matchString) {
				
				ArrayList possibleObjs = (ArrayList) alphabetInfo["possibleObjs"];
				
				for (int j=0; j<possibleObjs.Count; j++) {
					
					Hashtable chracterInfo = (Hashtable) possibleObjs[j];
					string character = (string) chracterInfo["character"];
					// The first two characters of each stored name are dropped to give the prefab
					// name.
					character = character.Substring(2);
	
					possibleCharacters.Add(character);				
				}				
			}
		}

		return possibleCharacters;
	}

	/// <summary>
	/// Each listed character is asked in order, and the first non-zero vector wins. A zero vector
	/// is the no-match result, both from compareAplhabets and from this method.
	/// </summary>
	public Vector3 isRightAnswer (string selectedAlphabet , Vector3 dragEndPos) {
		
		for (int i=0; i<allCharactersList.Count; i++) {
			
			GameObject tempGameObject = (GameObject) allCharactersList[i];
			CW_PS_Character ch = tempGameObject.gameObject.GetComponent<CW_PS_Character>();
			
			Vector3 exactPosition = ch.compareAplhabets(dragEndPos , selectedAlphabet);	
			
			if (exactPosition != new Vector3 (0 , 0 , 0)) {
				return exactPosition;
			}
		}

		return new Vector3 (0 , 0 , 0);
	}
	
	public void respondToWrongAnswer (string wrongAlphabet) {

		consecutiveWrongs ++;
		attempts++;
		playWrongSound (wrongAlphabet);

		// From the fifth wrong answer in a row, changeQuestion is scheduled 1 s later.
		if (consecutiveWrongs >= 5) {
			Invoke ("changeQuestion", 1);
		}
	}

	public void respondToRightAnswer (GameObject selectedCharacter) {
		
		attempts ++;
		corrects ++;
		consecutiveWrongs = 0;		// reset everytime you answer correct


		// Restarting the timer means the full-completion check runs 2 s after the latest right
		// answer, not after each one.
		CancelInvoke("checkIfAllAnswersGuessed");
		Invoke("checkIfAllAnswersGuessed", 2);
		
		// Each right answer pushes the next idle prompt 10 s out.
		scheduleIdleSound();

		// checking if all the upper and lower chracters are guesssed in case of 2 word. Since wordWiseCharacters 
		// script is having all the boxcolldiers
		bool wordComplete = true;
		BoxCollider[] allCols = selectedCharacter.transform.parent.GetComponentsInChildren<BoxCollider>();

		for (int i=0; i< allCols.Length; i++) {

			GameObject tempGameObject = allCols[i].gameObject;
			CW_PS_Character ch = tempGameObject.gameObject.GetComponent<CW_PS_Character>();

			if (! ch.isGuessed) {
				wordComplete = false;
				break;
			}
		}
		// When several characters celebrate, this ends up as the time returned by the last one
		// processed.
		float totalCelebrationTime = 0;

		if (!wordComplete) {
			CW_PS_Character ch = selectedCharacter.gameObject.GetComponent<CW_PS_Character>();
			totalCelebrationTime = ch.characterYesAction();

		} else {
			// Both branches celebrate every character of the word; only a completed lower-row word
			// also shakes the pole once the celebration ends.
			if (selectedCharacter.gameObject.GetComponent<CW_PS_Character>().isUpperCharacter) {
				for (int i=0; i< allCols.Length; i++) {
					
					GameObject tempGameObject = allCols[i].gameObject;
					CW_PS_Character ch = tempGameObject.gameObject.GetComponent<CW_PS_Character>();

					totalCelebrationTime = ch.characterYesAction();
				}

			} else {

				for (int i=0; i< allCols.Length; i++) {
					
					GameObject tempGameObject = allCols[i].gameObject;
					CW_PS_Character ch = tempGameObject.gameObject.GetComponent<CW_PS_Character>();
					
					totalCelebrationTime = ch.characterYesAction();
				}
				
				// animate only once for lower character since it iterates for two chracters of a single word (upper and lower)
				Invoke("animatePole", totalCelebrationTime);
			}
		}

		// wordComplete picks between the letter-plus-word sound and the single-letter sound.
		playRightSound (selectedCharacter, wordComplete);
	}

	void checkIfAllAnswersGuessed () {
		
		// The phrase counts as done once no floating letter has a BoxCollider left.
		if (allFloatingALphabtes.GetComponentsInChildren<BoxCollider>().Length == 0) {
			
			for (int i=0; i<allCharactersList.Count; i++) {
				
				GameObject tempGameObject = (GameObject) allCharactersList[i];
				CW_PS_Character ch = tempGameObject.gameObject.GetComponent<CW_PS_Character>();
				CW_PS_PhraseWord wordWiseChars = tempGameObject.transform.parent.GetComponent<CW_PS_PhraseWord>();
				
				// The fly-out delay and the word sound delay are both the word's sequence number,
				// so word 0 goes at once and word 1 after 1 s.
				ch.alphabetflyOutWithDelay(wordWiseChars.wordSeqNumber);
				
				if (wordWiseChars.isfirstLetterOfWord) {
					StartCoroutine(playWordSound(wordWiseChars.wordSeqNumber, wordWiseChars.word));
				}
			}
			
			// particle effect on the screen			
			AGGameState.AnimateStarFromPosition(new Vector3(0,0,0));

			// A star burst plays, and the next question follows 5 s later.
			Invoke ("changeQuestion", 5);
		}
	}

	void changeQuestion () {
		
		// The data manager decides from the counts whether to restart on a new skill or fetch the
		// next question.
		bool changeSkill = dataManager.calculateItemResult(attempts , corrects);

		if (changeSkill) {
			dataManager.initiateDataMgr();

		} else {
			dataManager.fetchQuestionData();
		}
		
		attempts = 0;
		corrects = 0;
		consecutiveWrongs = 0;		// reset at the time of change question

		iterationsPlayed ++;
		// CancelInvoke() with no name drops every pending Invoke on this component, including the
		// idle repeat, rope removal and the completion check, before the next step is scheduled.
		CancelInvoke();

		unloadQuestion();        // 2 seconds for unload question
		// After 2 s the scene either leaves the game, once iterationsPlayed reaches the teacher
		// frequency for the current category, or loads another question.
		Invoke (iterationsPlayed >= AGGameState.TeacherTabFrequencyForSkillID (dataManager.currentCategoryID) ? "changeGame" : "LoadNewQuestion", 2f);
		
	}

	void changeGame () {
		
		AGGameState.TeacherTabFrequencyForSkillID (dataManager.currentCategoryID);
		
		// Moves on to the next game in the loop, passing this game's index.
		AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_PuzzleSpelling);
	}

	void unloadQuestion () {

		// Leftover floating letters are destroyed only if at least one still has a collider.
		if (allFloatingALphabtes.GetComponentsInChildren<BoxCollider>().Length > 0) {
			
			
			//On Exit, Destroy all invisible alphabets
			foreach (Transform child in allFloatingALphabtes.transform) {
				GameObject.Destroy(child.gameObject);
			}
		}



		// allCharactersList is not cleared here; createAllCharacters replaces it for the next
		// question.
		for (int i=0; i<allCharactersList.Count; i++) {
			
			GameObject tempObject = (GameObject) allCharactersList[i];
			CW_PS_Character ch = tempObject.gameObject.GetComponent<CW_PS_Character>();

			ch.jumpOutAndDestroy();
		}

		// destroying all the ropes
		GameObject bg = GameObject.Find("Backgrounds");

		// Every rope clone found under "Backgrounds", matched by its instantiated name, is
		// removed.
		MeshRenderer[] allBgMeshRnd = bg.GetComponentsInChildren<MeshRenderer>();

		for (int i=0; i<allBgMeshRnd.Length; i++) {

			if (allBgMeshRnd[i].gameObject.name == ("BG_UpperWire(Clone)")) {
				GameObject.Destroy(allBgMeshRnd[i].gameObject);
			}
		}

		// The pole is rebuilt by createPole on the next question.
		Destroy(poleWire);
	}

	void removeSpriteSheets () {
		// This clears the whole shared cache, including the pole sheet that createPole adds.
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveSpriteFrames();
	}

	void OnDisable() {
		removeSpriteSheets();
	}

	Vector2[] shuffleArray (Vector2[] _array) {
		
		// Each position swaps in place with a random index anywhere in the array, and the same
		// array is returned.
		for (int i=0; i< _array.Length; i++) {
			Vector2 tempPos = _array[i];
			int rand = UnityEngine.Random.Range(0, _array.Length);
			_array[i] = _array[rand];
			_array[rand] = tempPos;
		}
		
		return _array;
	}

	public float GetAsFloat (object theObject) {
		// Plist numbers can come back as int, long, float or double; null reads as 0.
		if (theObject == null) {
			return 0.0f;
		}
		
		if (theObject.GetType () == typeof(int)) {
			return (int) theObject;
		}
		if (theObject.GetType () == typeof(long)) {
			return (long) theObject;
		}
		if (theObject.GetType () == typeof(float)) {
			return (float) theObject;
		}
		if (theObject.GetType () == typeof(double)) {
			return (float)(double) theObject;
		}
		return (float)theObject;
	}

	
	void createPole () {
		// Called on every question; it registers the pole sheet and creates the pole on its first
		// frame under "Backgrounds".
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_PuzzleSpelling/Sprites/CW_PS_PoleWire_data");		

		poleWire = Cocos2DExtensions.CreateSpriteWithFrameName (poleWire, "poleWire", "SOL_PoleWire_1.png", "CW_PuzzleSpelling/Sprites/CW_PS_PoleWire", true, false);
		poleWire.transform.parent = GameObject.Find("Backgrounds").transform;
		poleWire.SetShader("Unlit/Transparent");

		poleWire.transform.localPosition = new Vector3(0 , -322 , -10);
	}

	public void animatePole () {
			// Frames go 1 to 4 and back, twice, for 13 frames, which is about 0.43 s at 30 fps.
			int[] poleFrames = new int[] {1, 2, 3, 4, 3, 2, 1,
											2, 3, 4, 3, 2, 1
			};
			List<string> poleSequence = new List<string>();
			foreach (int frame in poleFrames)
			{
				poleSequence.Add("SOL_PoleWire_" + frame + ".png");
			}
			
			poleWire.AnimateWithFrames(poleSequence, fps, true);

		for (int i=0; i<allCharactersList.Count; i++) {
			
			GameObject tempObject = (GameObject) allCharactersList[i];
			CW_PS_Character ch = tempObject.gameObject.GetComponent<CW_PS_Character>();
			
			// Only lower-row characters shake with the pole.
			if (! ch.isUpperCharacter) {
				ch.characterVibrateAction();
			}
		}
	}

	void playInstructionSound () {
		
		listOfClips = new List<AudioClip>();		
		// Range(1, 100) yields 1 to 99, so 49 values pick the first instruction clip and 50 pick
		// the second.
		int randSound = UnityEngine.Random.Range(1, 100);
		
		if (randSound < 50) {			
			AudioClip instructionSound = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/phonics_spelling_todo_2") as AudioClip;

			if (instructionSound != null) {
				Debug.Log ("Audio clip is not null");
			} else {
				Debug.Log ("Audio clip is null null null");
			}
			listOfClips.Add(instructionSound);
		} else {
			AudioClip instructionSound = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/phonics_spelling_todo_3") as AudioClip;			
			if (instructionSound != null) {
				Debug.Log ("Audio clip is not null");
			} else {
				Debug.Log ("Audio clip is null null null");
			}
			listOfClips.Add(instructionSound);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}

	void scheduleIdleSound () {		
		// Cancelling first keeps only one repeat cycle running; the first prompt comes 10 s after
		// each call.
		CancelInvoke ("playIdleSound");		
		InvokeRepeating ("playIdleSound", 10, 10);
	}

	void playIdleSound () {
				
		string alphabet = null;
		bool isFirstAlphabet = false;
		string word = null;
		
		// The prompt is about the first unguessed character in list order: its letter, whether it
		// matches its word's first letter, and its word.
		for (int i=0; i<allCharactersList.Count; i++) {
			
			GameObject tempGameObject = (GameObject) allCharactersList[i];
			CW_PS_Character ch = tempGameObject.gameObject.GetComponent<CW_PS_Character>();
			
			if (! ch.isGuessed) {
				alphabet = ch.alphabet;
								
				CW_PS_PhraseWord wordWiseChars = tempGameObject.transform.parent.GetComponent<CW_PS_PhraseWord>();
				if (alphabet == wordWiseChars.firstLetterOfWord) {
					isFirstAlphabet = true;
				} else {
					isFirstAlphabet = false;
				}
								
				word = wordWiseChars.word;
				break;
			}
		}
		
		// IMPORTANT//
		// used parent's GetComponent since at the time of creation of all the characters, 
		// it is already populated with one more componenet look at GameScene's createAllCharacters method
		
		
		// if we have alphabets on wall
		listOfClips = new List<AudioClip>();
		
		int randomSound = UnityEngine.Random.Range(1, 100);
		
		// Of the values 1 to 99, 32 give a single clip, 33 give a three-clip prompt, and 34 give
		// the letter-in-word sequence.
		if (randomSound < 33) {	
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/phonics_spelling_todo_2") as AudioClip);
		} else if (randomSound < 66) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/ordinal_todo_2a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/word_letters") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/ordinal_todo_2b") as AudioClip);
		} else {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/Letters/" + alphabet) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/phonics_spelling_info_1a") as AudioClip);
			if (isFirstAlphabet) {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/First") as AudioClip);	
			} else {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/next") as AudioClip);
			}
			
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/word_letter") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/word_in") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/word_" + word) as AudioClip);
		}
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	void playRightSound (GameObject selectedCharacter, bool wordComplete) {

		listOfClips = new List<AudioClip>();
		
		CW_PS_Character ch = selectedCharacter.gameObject.GetComponent<CW_PS_Character>();

		// IMPORTANT//
		// used parent's GetComponent since at the time of creation of all the characters, 
		// it is already populated with one more componenet look at GameScene's createAllCharacters method
		CW_PS_PhraseWord wordWiseChars = selectedCharacter.transform.parent.GetComponent<CW_PS_PhraseWord>();
		
		if (wordComplete) {

			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/Letters/" + ch.alphabet.ToLower()) as AudioClip);
			
			// A one-letter word skips the word clip after the letter.
			if (wordWiseChars.word.Length != 1) {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/word_" + wordWiseChars.word) as AudioClip);	
			}
		} else {			
			int randomSound = UnityEngine.Random.Range(1 , 100);
			
			// Of the values 1 to 99, 69 play the letter name and 30 play the pattern clip.
			if (randomSound < 70) {				
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/Letters/" + ch.alphabet.ToLower()) as AudioClip);
			} else {				
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/patterns_todo_1") as AudioClip);				
			}
		}
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	void playWrongSound (string wrongAlphabet) {
		
		listOfClips = new List<AudioClip>();
		
		// The wrong letter's name plays first, then the wrong-answer clip.
		listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/Letters/" + wrongAlphabet.ToLower()) as AudioClip);
		listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/phonics_spelling_wrong_1") as AudioClip);
		
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	IEnumerator playWordSound (float delay, string word) {
		// The delay is in seconds and receives the word's sequence number from
		// checkIfAllAnswersGuessed.
		yield return new WaitForSeconds(delay);

		listOfClips = new List<AudioClip>();
		listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/word_" + word) as AudioClip);		
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	void playCharacterCelebrationSound () {
		
		AudioClip clip = new AudioClip();		
		
		// There are four clips, each for 25 of the values 0 to 99. This one plays through this
		// component's AudioSource rather than the sound manager.
		int randomSound = UnityEngine.Random.Range(0 , 100);		
		if (randomSound < 25) {			
			clip = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/PS_minion_cute_a") as AudioClip;
		} else if (randomSound < 50) {
			clip = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/PS_minion_cute_b") as AudioClip;
		} else if (randomSound < 75) {
			clip = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/PS_minion_cute_e") as AudioClip;	
		} else {
			clip = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/PS_minion_cute_g") as AudioClip;		
		}
		
		audio.PlayOneShot(clip);
	}
	
	public void playCharacterSoundEffect (string characterSound) {
		
		// The name is a clip under Sounds/, such as "PS_minion_cute_c" returned by the Macho
		// character's getCharacterSound.
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/" + characterSound) as AudioClip;
		CW_SoundManager.playSFX(clip);
	}
	
	public void playAlphabetPickSound () {		
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_PuzzleSpelling/Sounds/PS_letter_pick") as AudioClip;
		CW_SoundManager.playSFX(clip);
	}
}
