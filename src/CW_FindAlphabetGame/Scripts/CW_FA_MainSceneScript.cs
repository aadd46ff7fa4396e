/*
 * Runs rounds of the letter question. Start loads the character sheets and animation list.
 * LoadNewQuestion then places charactersOnWire characters, one of them holding the asked letter,
 * and schedules the spoken instruction every 10 s and random idle animations. isRightAnswer
 * receives the tapped letter. On the right one, the others fall, a star flies and changeQuestion
 * runs 3 s later: it scores the round with the data manager, clears the wire, and loads either the
 * next question or, after enough rounds for the skill, the next game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Find the Alphabet: letter characters stand on a wire; the child taps the one holding the letter asked for.
// The right one celebrates and the others drop off the wire; a wrong one jumps off by itself (CW_Character).
public class CW_FA_MainSceneScript : MonoBehaviour {

	public int DEVICE_WIDTH;
	public int DEVICE_HEIGHT;

	public CW_FA_DataManager dataManager;

	public List<AudioClip> listOfClips;

	public GameObject allCharacters;     // put a gameobject in editor where all the characters will be added
	ArrayList allCharactersList;

	public Hashtable animationPlist;

	public Color vowelColor = new Color(1.0f, 0.4f, 0.4f, 0.5f);
	public Color consonantColor = new Color(0.3f, 0.6f, 1.0f, 0.5f);

	public bool rightAnswerFoundAlready;

	public int charactersOnWire = 4;

	bool isPreK;

	int attempts;
	int corrects;
	int iterationsPlayed;

	string[] characterNames = new string[] {"Chicken", "Dumbo", "Fly", "Macho", "Sleepy", "Bachelor"};
	string alphabets = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

	string soundsPath = "CW_FindAlphabetGame/Sounds/";
	string spriteSheetsPath = "CW_FindAlphabetGame/Sprites/Characters/";

	// Use this for initialization
	void Start () {
		// Every game index other than the K1 one counts as preK, and the data manager uses that to
		// pick levels and questions.
		isPreK = AGGameState.currentGameIndex != (int)AGGameIndex.k_CircusWorld_FindTheAlphabet_K1;
		dataManager = new CW_FA_DataManager(isPreK);

		DEVICE_WIDTH = 1280;
		DEVICE_HEIGHT = 800;

		loadCharacterSheets();
		loadPlists();
		LoadNewQuestion();
	}

	void loadCharacterSheets () {
		foreach (string characterName in characterNames) {
			CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (spriteSheetsPath + characterName + "_Body_data");
			CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (spriteSheetsPath + characterName + "_Eyes_data");
			CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (spriteSheetsPath + characterName + "_EyeLids_data");
		}
	}

	void loadPlists () {
		TextAsset animListFile = LoadLocalGame.getAssetAccordingToAvailableResource ("CW_FindAlphabetGame/Animations/FAAnimList") as TextAsset;
		Hashtable staticPlist = null;

		bool parseSuccess = PListManager.ParsePListFile(animListFile.text, ref staticPlist);
		if (parseSuccess) {
			animationPlist = (Hashtable) staticPlist["CharacterAnimationSheets"];
		}
	}

	void LoadNewQuestion () {
		attempts = 0;
		corrects = 0;
		rightAnswerFoundAlready = false;

		createAllCharacters();
		playInstructionSound();
		scheduleIdleSound();
		CancelInvoke("characterIdleAnimation");
		InvokeRepeating("characterIdleAnimation", 3, 4);
	}

	// the letter asked for and different letters, in random places on the wire
	void createAllCharacters () {
		ArrayList letters = new ArrayList();
		letters.Add(dataManager.currentLetterToFind);
		// Rejection draw of distinct letters; charactersOnWire must not exceed 26, the letters
		// available, or this loop cannot finish.
		while (letters.Count < charactersOnWire) {
			string other = alphabets[Random.Range(0, alphabets.Length)].ToString();
			if (!letters.Contains(other)) {
				letters.Add(other);
			}
		}

		allCharactersList = new ArrayList();
		// Integer division: with four characters, 1280 / 5 = 256, so the x values 256, 512, 768
		// and 1024, minus 640, become -384, -128, 128 and 384.
		float spaceBetweenCharacters = DEVICE_WIDTH / (charactersOnWire + 1);
		// Rotating by a random offset puts the asked letter (index 0) at slot (charactersOnWire -
		// place) % charactersOnWire, e.g. place 1 with four characters gives slot 3.
		int place = Random.Range(0, charactersOnWire);

		for (int i = 0; i < charactersOnWire; i++) {
			string characterName = characterNames[Random.Range(0, characterNames.Length)];
			GameObject character = GameObject.Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("CW_FindAlphabetGame/Prefabs/" + characterName.ToLower())) as GameObject;

			CW_Character ch = character.GetComponent<CW_Character>();
			ch.createCharacterWithAlphabet((string)letters[(i + place) % charactersOnWire]);

			character.transform.parent = allCharacters.transform;
			// Each character sits 5 lower in z than the one before, and y adds the character's
			// legPositionX offset.
			character.transform.position = new Vector3(spaceBetweenCharacters * (i + 1) - DEVICE_WIDTH / 2, allCharacters.transform.position.y + ch.legPositionX, allCharacters.transform.position.z - i * 5);

			allCharactersList.Add(character);
		}
	}

	public bool isRightAnswer (string selectedAlphabet) {
		// Every tap counts as an attempt and restarts the 10 s instruction timer.
		attempts++;
		scheduleIdleSound();

		if (selectedAlphabet != dataManager.currentLetterToFind) {
			playWrongSound(selectedAlphabet);
			return false;
		}

		corrects++;
		rightAnswerFoundAlready = true;

		for (int i = 0; i < allCharactersList.Count; i++) {
			GameObject tempGameObject = (GameObject) allCharactersList[i];
			// The != null check also skips characters that have already been destroyed.
			if (tempGameObject != null && tempGameObject.GetComponent<CW_Character>().alphabet != selectedAlphabet) {
				tempGameObject.GetComponent<CW_Character>().characterFallOnWireAction();
			}
		}

		playRightSound(selectedAlphabet);
		AGGameState.AnimateStarFromPosition(new Vector3(0, 0, -50));
		Invoke("changeQuestion", 3);
		return true;
	}

	void changeQuestion () {
		// The round's attempts and corrects may move the game to new level data before the next
		// question is fetched.
		bool changeSkill = dataManager.calculateItemResult(attempts, corrects, isPreK);
		if (changeSkill) {
			dataManager.fetchLevelData(isPreK);
		}
		dataManager.fetchQuestionData(isPreK);

		iterationsPlayed++;
		// CancelInvoke with no name also stops the instruction and idle-animation repeats, so
		// nothing plays during the gap; LoadNewQuestion starts them again.
		CancelInvoke();
		unloadQuestion();

		// iterationsPlayed counts questions in this scene and is compared with the teacher
		// frequency for the category as it stands after the fetch above.
		if (iterationsPlayed >= AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID)) {
			Invoke("changeGame", 1f);
			return;
		}
		Invoke("LoadNewQuestion", 2f);
	}

	void changeGame () {
		AGGameState.loadNextGameInLoop(dataManager.gameIndex);
	}

	void unloadQuestion () {
		for (int i = 0; i < allCharactersList.Count; i++) {
			GameObject tempObject = (GameObject) allCharactersList[i];
			if (tempObject != null) {
				Destroy(tempObject);
			}
		}
		allCharactersList = new ArrayList();
	}

	void characterIdleAnimation () {
		// Picks one character at random every 4 s, the first after 3 s; nothing animates once the
		// right answer is found.
		GameObject tempObject = (GameObject) allCharactersList[Random.Range(0, allCharactersList.Count)];
		if (tempObject != null && !rightAnswerFoundAlready) {
			if (Random.Range(0, 100) < 50) {
				tempObject.GetComponent<CW_Character>().blinkAnimation();
			} else {
				tempObject.GetComponent<CW_Character>().idleAnimation();
			}
		}
	}

	void removeSpriteSheets () {
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveSpriteFrames();
	}

	void OnDisable() {
		removeSpriteSheets();
	}

	void playInstructionSound () {
		listOfClips = new List<AudioClip>();
		string letter = dataManager.currentLetterToFind;
		// Letter mode asks by the letter's name in three clips; otherwise it asks by the lowercase
		// phonics sound in two clips, e.g. "B" plays "Phonics/sound_b".
		if (dataManager.isLetterMode) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "all_find_todo_4_1") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "word_letter") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "Letters/letter_" + letter) as AudioClip);
		} else {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "letter_todo_1") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "Phonics/sound_" + letter.ToLower()) as AudioClip);
		}
		CW_SoundManager.playAudioList(listOfClips);
	}

	void scheduleIdleSound () {
		CancelInvoke ("playInstructionSound");
		// Restarts the 10 s repeat, so the prompt replays 10 s after the last tap or new question
		// rather than on a fixed clock.
		InvokeRepeating ("playInstructionSound", 10, 10);
	}

	void playRightSound (string letter) {
		listOfClips = new List<AudioClip>();
		listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "Letters/letter_" + letter) as AudioClip);
		listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "all_correct_5") as AudioClip);
		CW_SoundManager.playAudioList(listOfClips);
	}

	void playWrongSound (string wrongAlphabet) {
		listOfClips = new List<AudioClip>();
		listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "Letters/letter_" + wrongAlphabet) as AudioClip);
		listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "phonemes_wrong_2") as AudioClip);
		CW_SoundManager.playAudioList(listOfClips);
	}

	public void playCharacterSoundEffect (string characterSound) {
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + characterSound) as AudioClip;
		CW_SoundManager.playSFX(clip);
	}

	public void playCharacterJumpOffSoundEffect () {
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (soundsPath + "ABCMenu_minion_jump_off") as AudioClip;
		CW_SoundManager.playSFX(clip);
	}
}
