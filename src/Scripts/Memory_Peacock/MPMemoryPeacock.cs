using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Memory game: peacocks come in pairs, and the player taps two of them to find a matching pair. A
/// pair is judged only by GameObject name, so both peacocks made for one letter must end up with
/// the same name.
/// </summary>
public class MPMemoryPeacock : MonoBehaviour {
	
	public TextAsset gameData, progression;			// To store HIT data..
	Hashtable gameDataTable;						// Hashtable to hold the data parsed from plist..
	ArrayList allPositions;						// All avilable positions for the peacocks.. 
	
	ArrayList allFreePositions;					// All the avilable free positions for the peacocks.,
	
	public MPDataManager dataManager;						// To Handle the Data Management for the game...
	
	int totalSlots;								// Total Slots available for current game.. what has been already played...
	int questionsPlayed;							// Total Question/ problems played in a single game...
	
	public GameObject vinesParent;					// Parent Object holding all the vines.. Required mostlty to play the initial bouncy effect...
	public GameObject allPeacocksObj;				// Parent Object holding all the Peacocks.. So as to remove all the available peacocks at the end of the game.. 
	
	public GameObject currentSelection;				// The first selected peacock...
	
	int attempts;									// Attempt count.. In this game it is same as peacock selections...
	int corrects;									// Attempt count.. In this game it is same as correct peacocks match selections...
	int wrongAttempts;								// Attempt count.. In this game it is same as all wrong peacock selections...
	bool isTouchEnabled;							// Flag to disable touch..
	
	ArrayList peacocks;								// An list of all peacock objects..
	ArrayList tempSelections;						// To hold the temporary selected peacocks..
	/********************* MPMemoryPeacock :: Touch Detection ******************************/
	
	void OnDisable()
	{
		// OnDisable undoes the event subscriptions made in Start, so gesture callbacks stop
		// reaching this object.
		if (allPeacocksObj != null) 
		{
			allPeacocksObj.SetActive(false);
		}
		
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
		
		CancelInvoke("idleSound");
	}
	
	
	
	void Start ()
	{
		// Load the Data..Get all Possible positions for the available peacocks..
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
		
		dataManager = new MPDataManager(AGGameIndex.k_MemoryPeacock, 0, null);
		
		// If parsing fails, play moves on to the next game in the loop.
		Boolean allOk = PListManager.ParsePListFile (gameData.text, ref gameDataTable); 
		
		if (allOk) 
		{
			allPositions = (ArrayList)gameDataTable ["positions"];
		}
		else
		{
			AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID);
			AGGameState.loadNextGameInLoop(AGGameIndex.k_MemoryPeacock);
		}
		
		nextQuestion ();
		
		animateClouds();
	}
	
	
	
	
	void Update () {
	}
	
	
	// Handles All the Touch Moves...
	void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		if(!isTouchEnabled) return;
		
		// Find out what type of object has been picked...
		
		GameObject selection = PickObject(fingerPos);		
		if(selection == null)
		{
			return;
		}
		
		// If vine is picked up..
		if(selection.tag == "MP_Vines")
		{
			vibrateVine(selection);
			
			// vine3 shakes visually but never shakes any peacock.
			if(selection.gameObject.name=="vine3")
			{
				return;
			}
			foreach(GameObject peacock in peacocks)
			{
				MPMoore peacockData = peacock.GetComponent<MPMoore>();
				// Peacocks whose wire spot is strictly within 100 units vertically of the vine
				// shake with it. The wire spot is used, not the current transform.
				if(peacockData.positionOnWire.y < selection.transform.position.y + 100f)
				{
					if(peacockData.positionOnWire.y > selection.transform.position.y - 100f)
					{
						peacockData.vibrateWithVine();
					}
				}
			}
		}	
	}
	
	
	
	// Handles all the tap positions...
	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		if(!isTouchEnabled) return;
		
		// Find out what type of object has been picked...
		GameObject selection = PickObject(fingerPos);
		
		if(selection == null)
		{
			return;
		}
		
		AGTopMenu guessTouchedScript = Camera.main.GetComponent<AGTopMenu>();
		
		// check for home button release and go back to main menu...
		if (guessTouchedScript.homeButton != null && selection.name.Equals(guessTouchedScript.homeButton.name)) 
		{
			if (allPeacocksObj != null) 
			{
				allPeacocksObj.SetActive(false);
			}
			
			return;
		}
			
		
		// Check if the selection is a peacock...
		if(isPeacock(selection))
		{
			// The first tap stores the selection. A second tap on the same peacock is ignored by
			// the else-if below.
			if(currentSelection == null)
			{
				// In preview mode the idle jumps stop while one peacock is open. The second tap
				// restarts them through scheduleIdleJumps.
				if(dataManager.preview == 1)
				{
				    CancelInvoke("peacockJumpAction");	
				}
				currentSelection = selection;
				
				MPMoore peacockData = currentSelection.GetComponent<MPMoore>();
				
				peacockData.CancelInvoke("playIdleAnimation");
				peacockData.showLetter();
				
				MPSoundManager.getSoundManager().playFindLetterSound(selection.name, dataManager.preview);
				
				CancelInvoke("idleSound");
				Invoke("idleSound", 7.5f);
			}
			else if(currentSelection != selection)
			{
				if(dataManager.preview == 1)
				{
					scheduleIdleJumps();
				}
				
				// This compares names only. The letter type (capital or small) plays no part, so a
				// capital-to-small pair matches the same way as a same-type pair.
				if(currentSelection.name.Equals(selection.name))
				{
					// Correct Peacock Guess...
					corrects++;
					attempts++;
					// A correct match resets this counter, so it counts consecutive wrong tries.
					// Five in a row ends the question in allWrongs.
					wrongAttempts=0;
					// Stop the currentSelection from playing its idle animation...
					MPMoore peacockData1 = currentSelection.GetComponent<MPMoore>();
					peacockData1.CancelInvoke("playIdleAnimation");
					peacockData1.showLetter();
					// Test The Selection Now...
					MPMoore peacockData2 = selection.GetComponent<MPMoore>();			
					peacockData2.showLetter();
					
					// Reset Touch...
					isTouchEnabled = false;
					
					// Add current two selections into temp List...
					tempSelections = new ArrayList();
					tempSelections.Add(selection);
					tempSelections.Add(currentSelection);
					
					// Call Correct Attempt...
					Invoke ("correctAttempt", 0.75f);
					
					MPSoundManager.getSoundManager().playSoundEffect("peacock_wingopen_reveal");
					MPSoundManager.getSoundManager().playRightSound();
					
					
					// Both matched peacocks give their wire spots back, so idle jumps can use
					// them.
					allFreePositions.Add(peacockData1.positionOnWire);
					allFreePositions.Add(peacockData2.positionOnWire);
				}
				else 
				{
					// Wrong Peacock Guess...
					MPSoundManager.getSoundManager().playWrongSound();
					MPSoundManager.getSoundManager ().playSoundEffect("peacock_wingopen_reveal");
				
					// Stop the currentSelection from playing its idle animation...
					MPMoore peacockData1 = currentSelection.GetComponent<MPMoore>();
					peacockData1.CancelInvoke("playIdleAnimation");
					peacockData1.noAnimation();
					
					// Test The Selection Now...
					MPMoore peacockData2 = selection.GetComponent<MPMoore>();
					peacockData2.noAnimation();
					
					peacockData1.scheduleIdleAnimation();
					peacockData2.scheduleIdleAnimation();
					
					// Disable the touch...
					isTouchEnabled = false;
					
					wrongAttempts++;
					attempts++;
					if(wrongAttempts >= 5)
					{	
						tempSelections = new ArrayList();
				    	isTouchEnabled = false;
						
						Invoke ("allWrongs", 2f);
					}
					else
					{
						// Reset currentSelection...						
						tempSelections = new ArrayList();
						tempSelections.Add(selection);
						tempSelections.Add(currentSelection);
							
						// Call wrong Guess..
						Invoke ("wrongAttempt", 1f);
						
						// Cleared now, but touch stays off until wrongAttempt turns it back on 1s
						// later.
						currentSelection = null;
					}
			    }
			}
		}
	}
	
	
	
	
	/********************* MPMemoryPeacock :: Object Vibration ******************************/
	
	public void vibrateVine(GameObject selectedVine)
	{
		// GetComponentsInChildren includes the vine itself, so more than one result means clones
		// from an earlier vibration still exist. A vine does not vibrate twice at once.
		if (selectedVine.GetComponentsInChildren<Transform>().Length>1) 
		{
			return;
		}
		
		float timeONOFF = 0.5f;
		float sizeX = 10f;//10 = 1cm
		// Each of the 7 flicker cycles lasts 2*0.033 = 0.066s. The last cycle starts at 0.396s and
		// ends before timeONOFF (0.5s).
		float vibrateFactor = 0.033f;//1/30f;
		
		
		// The two clones start 10 units above and below the vine, then slide back onto it over
		// 0.5s.
		GameObject leftClone = GameObject.Instantiate(selectedVine,new Vector3(selectedVine.transform.position.x,selectedVine.transform.position.y+sizeX,selectedVine.transform.position.z), Quaternion.identity) as GameObject;
		// Each clone gets its own material, so fading one clone does not change the other clone or
		// the vine.
		leftClone.renderer.material = new Material(selectedVine.renderer.material.shader);
		leftClone.renderer.material.mainTexture = selectedVine.renderer.material.mainTexture;
		
		// destroyChildren finds the clones by this name.
		leftClone.gameObject.name = "childVine";
		
		// The collider is removed so PickObject's raycasts cannot hit a clone.
		Destroy(
		    leftClone.GetComponent("PolygonCollider2D"));
		
		
		GameObject righClone = GameObject.Instantiate(selectedVine,new Vector3(selectedVine.transform.position.x,
			selectedVine.transform.position.y-sizeX,selectedVine.transform.position.z), Quaternion.identity) as GameObject;
		
		righClone.renderer.material = new Material(selectedVine.renderer.material.shader);
		righClone.renderer.material.mainTexture = selectedVine.renderer.material.mainTexture;
		
		 righClone.gameObject.name = "childVine";
		
		Destroy(
		    righClone.GetComponent("PolygonCollider2D"));
		
		
		righClone.transform.parent = selectedVine.transform;
		leftClone.transform.parent = selectedVine.transform;
		
		// The vine is hidden while its clones flicker. The fade back to alpha 1 ends by removing
		// the clones.
		selectedVine.SetOpacity(0);
		
		for(int loopS=0;loopS<7;loopS++)
		{
			// The left clone hides at the start of each cycle and shows halfway through. The right
			// clone does the opposite, so the two alternate.
			iTween.FadeTo(leftClone, iTween.Hash("delay", vibrateFactor*2*loopS , "alpha",  0
				, "time",  0, 
				 "easetype", iTween.EaseType.linear));
			
			iTween.FadeTo(leftClone, iTween.Hash("delay", vibrateFactor*2*(loopS+0.5f), "alpha",  1
				, "time",   0, 
				 "easetype", iTween.EaseType.linear));
		}	
		
		for(int loopS=0;loopS<7;loopS++)
		{
			iTween.FadeTo(righClone, iTween.Hash("delay", vibrateFactor*2*loopS , "alpha",  1
				, "time",  0, 
				 "easetype", iTween.EaseType.linear));
			
			iTween.FadeTo(righClone, iTween.Hash("delay", vibrateFactor*2*(loopS+0.5f), "alpha", 0
				, "time",   0, 
				 "easetype", iTween.EaseType.linear));
		}
		
		iTween.MoveTo(leftClone, iTween.Hash("position",selectedVine.transform.position,  "time", 
			timeONOFF, 
			 "easetype", iTween.EaseType.linear));
		
		iTween.MoveTo(righClone, iTween.Hash("position",selectedVine.transform.position, "time",
			 timeONOFF,  
			 "easetype", iTween.EaseType.linear));
		
		iTween.FadeTo(selectedVine, iTween.Hash("alpha", 1f
					, "time", timeONOFF 
					, "onComplete", "destroyChildren","oncompletetarget", this.gameObject,
					"oncompleteparams", selectedVine
					, "easetype", iTween.EaseType.linear));
	}
		
		/// <summary>
		/// Only objects named childVine are destroyed. The vine itself stays.
		/// </summary>
		private void destroyChildren(GameObject vine)
		{
			Transform[] k = vine.GetComponentsInChildren<Transform>();
			
			foreach (Transform tran in k) { 
				if (tran.gameObject.name=="childVine") 
				{
					Destroy(tran.gameObject);
				}
			}
		}
	
	
	/********************* MP Memory Peacock :: Guess Evaluation ******************************/
	
	//On wrong guess...
	public void wrongAttempt()
	{
		foreach(GameObject selection in tempSelections)
		{
			MPMoore skinData = selection.GetComponent<MPMoore>();

			skinData.shouldAnimateLetter = true;
			skinData.hideLetter();	
		}
		
			isTouchEnabled = true;
			CancelInvoke("idleSound");
			Invoke("idleSound", 7.5f);

	}
	public void correctAttempt()
	{
		// Correct Result Animation
		foreach(GameObject selection in tempSelections)
		{
			MPMoore data = selection.GetComponent<MPMoore>();
			data.yesAnimation();
		}

		// The pair has not been removed yet (correctGuess does that), so a count of 2 means this
		// is the last pair of the question.
		if( peacocks.Count==2 && tempSelections.Count==2)
		{
			if (currentSelection != null) 
			{
				AGGameState.AnimateStarFromPosition(currentSelection.transform.position);
			}
		}
		else
		{
			CancelInvoke("idleSound");
			Invoke("idleSound", 7.5f);
		}
		
		// This delay lets yesAnimation play before correctGuess destroys the pair.
		Invoke("correctGuess",0.6666667f);
	}
	public void allWrongs()
	{
			// Remove and destroy from the front until the list is empty. This leaves no peacocks
			// for peacockJumpAction to pick.
			while(peacocks.Count>0)
			{
				GameObject currentAwesome = (GameObject)peacocks[0];
				peacocks.Remove(currentAwesome);
				Destroy(currentAwesome);
			}
			currentSelection = null;
			tempSelections = null;
				
			questionsPlayed++;
			// The result is evaluated before the question count is checked, so level data can
			// change even when the session is about to end.
			if(dataManager.calculateResult(attempts,corrects))
			{
				dataManager.fetchLevelData();
			}
				
			if(questionsPlayed>=AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID))
			{
				if (allPeacocksObj != null) 
				{
					allPeacocksObj.SetActive(false);
				}
				Invoke("nextGame",1f);
			}
			else
			{
				nextQuestion();
			}
	}
	
	void nextGame()
	{
		AGGameState.loadNextGameInLoop(AGGameIndex.k_MemoryPeacock);
	}
	
	// On correct guess..
	public void correctGuess()
	{
		foreach(GameObject selection in tempSelections)
		{
			peacocks.Remove(selection);
			Destroy(selection);
		}
		
		// Zero peacocks left means every pair was found and the question is over.
		if(peacocks.Count == 0)
		{
			currentSelection = null;
			tempSelections = null;
			questionsPlayed++;
			if(dataManager.calculateResult(attempts,corrects))
			{
				dataManager.fetchLevelData();
			}
			
			if(questionsPlayed>=AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID))
			{
				Invoke("nextGame", 1f);
			}
			else
			{
				nextQuestion ();
			}
		}
		else
		{
			isTouchEnabled = true;
			currentSelection = null;
			tempSelections = null;
		}
	}	
	
	
	
	
	/********************* MPMemoryPeacock :: Object Picking ******************************/
	GameObject PickObject (Vector2 fingerPos)
	{
		// First Object Picking..		
		Ray ray  = Camera.main.ScreenPointToRay (fingerPos);
		RaycastHit hit;
		// A 3D collider is tried first. The 2D raycast with a zero direction then tests only the
		// point under the finger.
		if (Physics.Raycast (ray, out hit)) 
		{
			return hit.collider.gameObject;
		}
		
		// Second Object Picking..
		RaycastHit2D hit2D = Physics2D.Raycast ((Vector2)Camera.main.ScreenToWorldPoint (new Vector3 (fingerPos.x, fingerPos.y, 0))
			, Vector2.zero);
		
		if(hit2D.collider != null)
		{
			return hit2D.collider.gameObject;
		}
		
		return null;
	}	
	
	
	
	// Util To check if the selection is a peacock...
	public bool isPeacock(GameObject selection)
	{
		if(selection != null)
		{
			if(selection.transform.parent != null)
			{
				// Peacocks are recognised by their parent's name, so allPeacocksObj must be named
				// AllPeacocks.
				if(selection.transform.parent.name.Equals("AllPeacocks"))
				{
					return true;
				}
			}
		}
		
		return false;	
	}
	
	
	
	/********************* MPMemoryPeacock :: Game Control ******************************/
	// Next Question...
	private void nextQuestion()
	{
		attempts = 0;
		corrects = 0;
		wrongAttempts=0;
		
		dataManager.fetchNextQuestionData();
		
		totalSlots = dataManager.currentSlots;
		// Create the Letters...
		ArrayList letters = new ArrayList(totalSlots/2);
		
		for(int i=0; i<totalSlots/2; i++)
		{
			string newLetter = MPConstants.GetLetter();
			
			// Letters must be distinct. This loop only ends if GetLetter can produce at least
			// totalSlots/2 different letters.
			while(MPConstants.arrayContainsString(letters, newLetter))
			{
				newLetter = MPConstants.GetLetter();
			}
			
			letters.Add(newLetter);
		}
		
		// Create Peacocks...
		ArrayList tempPeacocks = new ArrayList();
		foreach(string eachLetter in letters)
		{
			// If matchingType is none of the three below, both peacocks default to small letters.
			MPPeacockLetterType type1 = MPPeacockLetterType.MPPeacockLetterTypeSmall;
			MPPeacockLetterType type2 = MPPeacockLetterType.MPPeacockLetterTypeSmall;
			
			if(dataManager.matchingType==MPMatchingType.MPMatchingCapitals)
			{
				type1 = MPPeacockLetterType.MPPeacockLetterTypeCapital;
				type2 = MPPeacockLetterType.MPPeacockLetterTypeCapital;
			}
			else if(dataManager.matchingType==MPMatchingType.MPMatchingSmalls)
			{
				type1 = MPPeacockLetterType.MPPeacockLetterTypeSmall;
				type2 = MPPeacockLetterType.MPPeacockLetterTypeSmall;
			}
			else if(dataManager.matchingType==MPMatchingType.MPMatchingCapitalToSmall)
			{
				type1 = MPPeacockLetterType.MPPeacockLetterTypeCapital;
				type2 = MPPeacockLetterType.MPPeacockLetterTypeSmall;
			}
			
			// Create First Peacock...
			GameObject peacock = (GameObject)(Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWMemoryPeacock/Prefabs/Peacock")));
			MPMoore peacockData = peacock.GetComponent<MPMoore>();
			
			peacockData.setLetter(eachLetter, type1, dataManager.preview);
			
			// Add It under all the peacocks and add to the to be shuffled List...
			peacock.transform.parent = allPeacocksObj.transform;
			tempPeacocks.Add(peacock);
			
			 
			
			// Create Second Peacock...
			GameObject peacock2 = (GameObject)(Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWMemoryPeacock/Prefabs/Peacock")));
			
			MPMoore peacockData2 = peacock2.GetComponent<MPMoore>();
			peacockData2.setLetter(eachLetter, type2, dataManager.preview);
			
			// Add It under all the peacocks and add to the to be shuffled List...
			peacock2.transform.parent = allPeacocksObj.transform;
			tempPeacocks.Add(peacock2);
		}
		
		// init a temp list...
		peacocks = MPConstants.ShuffleList(tempPeacocks);
		// Shuffle all positions...
		allPositions = MPConstants.ShuffleList(allPositions);
		
		// This is the same list as allPositions, not a copy. Peacock i takes position i, so
		// allPositions must hold at least as many entries as there are peacocks.
		ArrayList posTemp = allPositions;
		// For each peacock select a random position on the wire...
		foreach(GameObject peacock in peacocks)
		{
			Hashtable newPosition= (Hashtable)posTemp[peacocks.IndexOf(peacock)];
			
			Vector3 randomPosition= new Vector3(MPConstants.GetAsFloat(newPosition["x"]), 
				MPConstants.GetAsFloat(newPosition["y"]), -100);
			
			// add the position to the Peacock...
			MPMoore peacockData = peacock.GetComponent<MPMoore>();
			peacockData.positionOnWire = randomPosition;
			
			// Fly all peacock from random logical positions...
			Vector3 iniPosition = new Vector3(UnityEngine.Random.Range(-640f, 640f), -650, -100);
			peacock.transform.localPosition = iniPosition;
			peacockData.flyOnWire();
		}
		
		// add remaining free positions into a different array...
		allFreePositions = new ArrayList();
		// Positions past the last peacock's index stay unoccupied and become the pool for idle
		// jumps.
		for(int i=peacocks.Count; i<allPositions.Count; i++)
		{
			Hashtable newPosition= (Hashtable)posTemp[i];
			
			Vector3 randomPosition= new Vector3(MPConstants.GetAsFloat(newPosition["x"]), 
				MPConstants.GetAsFloat(newPosition["y"]), -100);
			
			allFreePositions.Add(randomPosition);
		}
			
		MPSoundManager.getSoundManager().playSoundEffectWithDelay("peacock_jump", 0.5f);
		// Timeline: letters are shown at 2.5s and hidden at 4s, when touch turns on. The first
		// idle prompt comes at 10s.
		Invoke("showAll", 2.5f);
		
		CancelInvoke("idleSound");
		Invoke("idleSound", 10f);
	}	
	
	public void vibrateAllVines()
	{
		vibrateVine(vinesParent.transform.FindChild("vine2").gameObject);
		
		vibrateVine(vinesParent.transform.FindChild("vine4").gameObject);
		
		vibrateVine(vinesParent.transform.FindChild("vine5").gameObject);
	}
	
	/********************* MPMemoryPeacock :: Initial Alive States ******************************/
	
	private void showAll()
	{
		foreach(GameObject peacock in peacocks)
		{
			MPMoore peacockData = peacock.GetComponent<MPMoore>();
			// Letter animation is off while all letters are revealed and back on once they are
			// hidden.
			peacockData.shouldAnimateLetter = false;
			peacockData.showLetter();
		}
		
		Invoke("hideAll", 1.5f);
	}
	
	private void hideAll()
	{
		foreach(GameObject peacock in peacocks)
		{
			MPMoore peacockData = peacock.GetComponent<MPMoore>();
			peacockData.shouldAnimateLetter = true;
			peacockData.hideLetter();
		}		
		isTouchEnabled = true;
		MPSoundManager.getSoundManager().playInstructionSound(dataManager.preview);
		
		if(dataManager.preview == 1)
		{
			scheduleIdleJumps();
		}
	}
	
	/// <summary>
	/// The instruction repeats every 10s until something reschedules it. Taps push the next prompt
	/// back to 7.5s.
	/// </summary>
	private void idleSound()
	{
		MPSoundManager.getSoundManager().playInstructionSound(dataManager.preview);
		
		CancelInvoke("idleSound");
		Invoke("idleSound", 10f);
	}	
	
	private void scheduleIdleJumps()
	{
		// Cancel before InvokeRepeating, otherwise repeated calls would stack several 8s jump
		// timers.
		CancelInvoke("peacockJumpAction");
		InvokeRepeating("peacockJumpAction", 8f, 8f);
	}
	
	private void peacockJumpAction()
	{
		// Don't do anything is free positions do not exist...
		if(allFreePositions.Count == 0)
		{
			return;
		}
		
		// Select a peacock to jump...
		GameObject peacock = (GameObject)peacocks[UnityEngine.Random.Range(0, peacocks.Count)];
		MPMoore peacockData = (MPMoore)peacock.GetComponent("MPMoore");
		
		// Select a free position to jump onto and get that position...
		int newPos = UnityEngine.Random.Range(0, allFreePositions.Count);
		// The target is taken out before the peacock's old spot is added back. A peacock never
		// jumps to its own spot, and the pool size stays the same.
		Vector3 actualPosition = (Vector3)allFreePositions[newPos];
		
		// Remove position from free position when occupied...
		allFreePositions.RemoveAt(newPos);
		
		//Move and add the last position to the free position for recycling...
		allFreePositions.Add(peacockData.positionOnWire);
		
		// Animate the peacock...
		peacockData.flyToPos(actualPosition);
	}
	
	private void animateClouds()
	{
		GameObject c1 = GameObject.Find ("Background").transform.FindChild ("cloud1").gameObject;
		c1.transform.position = new Vector3(-800,c1.transform.position.y,c1.transform.position.z);
		
		// Each crossing goes from x -800 to 800 in 50s. The second cloud starts 20.5 to 25.5s
		// later, so the two are spaced apart.
		iTween.MoveTo (c1, iTween.Hash ("x", 800 
			, "time", 50 
			, "onComplete", "resetCloudPos","oncompletetarget", this.gameObject
			, "oncompleteparams", c1
			, "easetype", iTween.EaseType.linear));
		
		
		GameObject c2 = GameObject.Find ("Background").transform.FindChild ("cloud2").gameObject;
		c2.transform.position = new Vector3(-800, c2.transform.position.y, c2.transform.position.z);
		
		iTween.MoveTo (c2, iTween.Hash ("delay",UnityEngine.Random.Range(20.5f,25.5f)
			,"x", 800 
			, "time", 50 
			, "onComplete", "resetCloudPos","oncompletetarget", this.gameObject
			, "oncompleteparams", c2
			, "easetype", iTween.EaseType.linear));
	}
	
	// callBacks...
	void resetCloudPos(GameObject cloud)
	{
			// The cloud returns to the left edge at a random height from 0 to 300. A new crossing
			// is scheduled 20.5 to 25.5s later.
			cloud.transform.position = new Vector3(-800, UnityEngine.Random.Range(0,300), cloud.transform.position.z);
			Invoke("animateClouds", UnityEngine.Random.Range(20.5f,25.5f));
	}
}
