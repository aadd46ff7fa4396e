    /*
     * Runs one hide-and-seek round at a time in a Unity scene. It parses a plist of scene hiding
     * spots and animal pools, then asks the data manager for the mode, the scene complexity and
     * the hide and find counts. It places animals at shuffled spots and slides the Olly prefab up;
     * when that tween completes, animalsToFind builds the reference bubbles. Taps then update the
     * counters until the round resets or the next game loads. The hidden animals, the bubble
     * candidates and the bubble entries share the same string keys, so a bubble, its hidden animal
     * and the tapped object's name can be matched.
     */
    using UnityEngine;
    using System.Collections;
	using System.Collections.Generic;
    using HashTable = System.Collections.Hashtable;
    using ArrayList = System.Collections.ArrayList;
	
	public class HS_GameController : MonoBehaviour {
		
		/// <summary>
		/// Parsed as a plist with PListManager; the "Scenes" and "Animals" keys feed allScenesData
		/// and the three animal pools.
		/// </summary>
		public TextAsset	hidingSpots; // reference of txt 
		/// <summary>
		/// Replaced with a new list each time a voice-over plays, so it only holds the clips of the
		/// latest call.
		/// </summary>
		List<AudioClip> listOfClips;
		
		GameObject HiddenAnimalsContainer;
		GameObject RefAnimalContainer;
		GameObject Background;
		
		/// <summary>
		/// loadQuestion trims the shuffled hiding spots down to this count; if the scene has fewer
		/// spots, all of them are kept.
		/// </summary>
		int thingsHiding;   // it will be either same as thingsToFind or more
		int thingsToFind;
		
		int animalsFound; // how many animals have player found till now?

		/// <summary>
		/// Counts the bubbles sent to the row in the current question; the bubble that makes it
		/// equal thingsToFind triggers resetZIndex when its move ends.
		/// </summary>
		int referenceCount; // how many ref animal have been animated??
		
		/// <summary>
		/// Counts taps on hidden animals only; taps on bubbles are not counted. It is passed with
		/// corrects to dataManager.calculateResult.
		/// </summary>
		int attempts;
		/// <summary>
		/// Reset to 0 by each correct tap, so only five wrong taps in a row end the question.
		/// </summary>
		int wrongAttempts;
		int corrects;
		
		/// <summary>
		/// Incremented once per loadQuestion and compared with the teacher-tab frequency to decide
		/// between another question and the next game in the loop.
		/// </summary>
		int questionsPlayed;
		string gameMode;
		string sceneComplexity;
		private const string GAME_MODE_ITEM="Items";
		private const string GAME_MODE_COUNT="Count";
		
		/// <summary>
		/// Starting x of the next bubble. animalsToFind sets it for the row, and each
		/// animateRefBubbleAnimals call advances it by that call's step.
		/// </summary>
		float xOffset = 0;
		/// <summary>
		/// Target y of the bubble row; Start lowers it by the device height offset when topMenu is
		/// assigned.
		/// </summary>
		private float finalRefContainerPos  = 341;
		/// <summary>
		/// Decremented before each bubble moves, so every bubble lands at its own depth;
		/// resetZIndex restores -20.
		/// </summary>
		private float zIndex = -20;
		
		/// <summary>
		/// Static and public, so other classes can also read and set it. Every tap is ignored while
		/// it is false.
		/// </summary>
		public	static	bool touchEnabled;
		bool isLevelDone;
		/// <summary>
		/// Only the first Items-mode question plays the longer intro, which then chains into the
		/// regular intro.
		/// </summary>
		bool isToPlayIntroClip;
		
		/// <summary>
		/// getAnimalToHide removes picked entries, so these pools are parsed again for every
		/// question to refill them.
		/// </summary>
		ArrayList	smallAnimals ;	// List of hash = animalName,xScale,yScale
		ArrayList	largeAnimals ;
		ArrayList	allAnimals ;
		
		ArrayList   currentSceneData ;
		
		HashTable	allScenesData ;
		/// <summary>
		/// Key to the hidden GameObject; an entry is removed once its animal is found.
		/// </summary>
		HashTable	animalsYouSee ; //animal you need to find it
		/// <summary>
		/// Starts with the same keys and objects as animalsYouSee; animalsToFind trims it to
		/// thingsToFind entries.
		/// </summary>
		HashTable	animalsYouFind ; // animal shows up in ref bubble

		HashTable	progressionData ;
		
		/// <summary>
		/// Key to the animal object inside each bubble; FadeReferenceAnimal removes an entry once
		/// it is found.
		/// </summary>
		HashTable allReferenceAnimalsForLevel = new HashTable(); // these will be in ref bubble
		
		HS_DataManager 	dataManager;
		
		public Transform	topMenu;
		GameObject OllyObj;
		
		void	Start ()
		{
			//load data 
			dataManager	 =	new HS_DataManager(AGGameIndex.k_JungleWorld_HideNSeek,HS_Constants._JW_HS_CATID,null);
			
			HiddenAnimalsContainer = GameObject.Find("HiddenAnimalsContainer");
			RefAnimalContainer = GameObject.Find("RefAnimalContainer");
			Background = GameObject.Find("Background");
			questionsPlayed = 0;
			
			if(topMenu != null)
			{
				// Recomputed from 341 rather than subtracted from the field, so the offset is
				// applied only once.
				finalRefContainerPos = 341;
				finalRefContainerPos -= AGUtility.DeviceHeightOffset();					
			}			
			
			enableFingerGestures();
			loadAllScenesHidingSpots();
			questionsPlayed=0;
			wrongAttempts=0;
			isToPlayIntroClip=true;
			isLevelDone=false;
			// The gesture handler is subscribed and the plist is parsed before the first question
			// is built.
			loadQuestion();
		}
		
		void loadAllScenesHidingSpots()
		{
			// Cleared before parsing; if parsing fails, the scene and pool fields keep their
			// earlier values.
			progressionData=null;
			bool flag=PListManager.ParsePListFile(hidingSpots.text , ref progressionData);
			HashTable Animals;
			if(flag)
			{
				allScenesData = (HashTable)progressionData["Scenes"];
				Animals	=	(HashTable)progressionData["Animals"];
				// If the "Animals" key is missing, the pools keep their earlier values, or stay
				// null on the first load.
				if(Animals!=null)
				{
					smallAnimals	=	(ArrayList)Animals["Small_Animals"]; 					
					largeAnimals 	= 	(ArrayList)Animals["Large_Animals"]; 	
					allAnimals 		= 	(ArrayList)Animals["All_Animals"]; 										
				}
			}else
				Debug.Log("cannot access progression data");
		}		
		
		
		void	loadQuestion(){
			
// Reset values					
			attempts		=	0;
			corrects		=	0;
			wrongAttempts	=	0;
			animalsFound	= 	0; // how many animals have player found till now?
			thingsToFind 	= 	0; // things of "thingsHiding" that we need to find
			
			HashTable eachHiddenAnimal	=	null;
			
			touchEnabled=true;
			ArrayList allHidingSpots = new ArrayList();			
			ArrayList allHidingSpotz = null;
			
			// The data manager must fetch and load its question before the getters below are read.
			dataManager.fetchLevelData();
			dataManager.loadQuestion();
			
			// Refills the animal pools that the previous question used up.
			loadAllScenesHidingSpots();
			
			thingsHiding	=	dataManager.getThingsHiding();
			thingsToFind	=	dataManager.getThingsToFind();
			gameMode		=	dataManager.getGameMode();
			sceneComplexity	=	dataManager.getSceneComplexity();
			
			GameObject backGround	=	GameObject.Find("Background");
			// Loads the prefab named after the complexity plus "Scene" and parents it under
			// Background, which resetLevelSpecificData clears.
			GameObject backGroundRef	=	Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._prefabs+sceneComplexity+"Scene")) as GameObject;
			backGroundRef.transform.parent = backGround.transform;

			Debug.Log("thingsHiding: "+thingsHiding);
			Debug.Log("thingsToFind: "+thingsToFind);
			Debug.Log("gameMode: "+gameMode);
			Debug.Log("sceneComplexity: "+sceneComplexity);
			
			// Only the first entry of the scene list for this complexity is used for hiding spots.
			if(allScenesData!=null)
				currentSceneData = (ArrayList)allScenesData[sceneComplexity];
			
			if(currentSceneData!=null && currentSceneData.Count>0)					
				eachHiddenAnimal	=	(HashTable)currentSceneData[0];			
			
			if(eachHiddenAnimal!=null)
			allHidingSpotz = (ArrayList)eachHiddenAnimal["HidingSpotLocations"];
			
			// The parsed scene data would otherwise give the same order each time, so the spots
			// are shuffled before they are copied.
			allHidingSpotz = HS_Constants.ShuffleList(allHidingSpotz);
			
			// as scene data is static - we need to shuffle the data .. then we run copy into new ArrayList of "allHidingSpot"
			for (int j = 0; j < allHidingSpotz.Count; j++){				
				allHidingSpots.Add(allHidingSpotz[j]);	
			}		
			
			// Drops spots from the front of the shuffled list. For example, 10 spots with
			// thingsHiding 6 removes the first 4.
			while(allHidingSpots.Count > thingsHiding)
			allHidingSpots.RemoveAt(0);
			
			// Animals must be placed first, because Olly's tween finishes by calling
			// animalsToFind, which reads animalsYouFind.
			showAnimalsInScene(allHidingSpots);
			InstantiateAndAnimateOlly();
			
			touchEnabled=true;	
			questionsPlayed++;									
		}
		
		
		void showAnimalsInScene(ArrayList allHidingSpots)
		{
			
			// New tables each question, so keys from the previous round cannot collide.
			animalsYouSee		= new HashTable();
			animalsYouFind		= new HashTable();
			allReferenceAnimalsForLevel = new HashTable();
			
			HashTable eachAnim		=	null;
			string animalName		= 	null;
			
			int ind;

			// In Count mode one random animal is read, without removal, from allAnimals and used
			// for every spot.
			if (gameMode==GAME_MODE_COUNT) {
				ind = UnityEngine.Random.Range(0,allAnimals.Count);
				eachAnim = allAnimals[ind] as HashTable;
				animalName = (string)eachAnim["animalName"];
				}

			// intro vo animals
			if (gameMode==GAME_MODE_ITEM) {
				if (isToPlayIntroClip) {
					playARPlayingHSVO();
					isToPlayIntroClip = false;
				} else  {
					playIntroAnimalsVO();
				}
			}
			else{
				playIntroAnimalsVOForCountMode(animalName);
			}
			int count=0;
			foreach (HashTable placeHolder in allHidingSpots) {
				
				GameObject anim		=	Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._animalPrefab)) as GameObject;
				anim.transform.parent = 	HiddenAnimalsContainer.transform;
				
				//	position of hiding spot on scene
				float xPosition		=	HS_Constants.GetAsFloat(placeHolder["x"]);
				float yPosition		=	HS_Constants.GetAsFloat(placeHolder["y"]);
				float zPosition		=	HS_Constants.GetAsFloat(placeHolder["z"]);
				anim.transform.position		=	new Vector3	(xPosition, yPosition, zPosition); // put animal at place holder position
				float scaleFactor	=	HS_Constants.GetAsFloat(placeHolder["ScaleFactor"]); // scale factor		
				
				// animal you are going to find 
				
				if (gameMode==GAME_MODE_ITEM)
				{
					// The spot names which pool to draw from. An empty pool or an unknown name
					// gives null, and then any remaining pool is tried.
					string possibleAnimals=(string)placeHolder["possibleAnimals"];
					eachAnim = getAnimalToHide(possibleAnimals);
					if (eachAnim==null) {
						eachAnim=getRandAnimalToHide();
					}
					if(eachAnim!=null){
						animalName		=	(string)eachAnim["animalName"];
						
						// Items mode keeps animal names unique in the scene; it keeps drawing from
						// the pools until an unused name appears.
						while(animalsYouSee.ContainsKey(animalName)){ 	// if already has the chosen animal in scene
							
							// removing animal from original list.. so that we can pick diff animal
							eachAnim = getRandAnimalToHide();
							if (eachAnim==null) {
								// With every pool empty, placing stops and the remaining spots get
								// no animal.
								return;
							}
							animalName		=	(string)eachAnim["animalName"];	
						}
					}else{
						return;
					}
				}
								
				// Scale animal
				float xScale = HS_Constants.GetAsFloat(eachAnim["xScale"]) * scaleFactor;
				float yScale = HS_Constants.GetAsFloat(eachAnim["yScale"]) * scaleFactor;
				anim.renderer.material.mainTexture = (LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._animals+animalName)) as Texture2D ; // assign animal oanto gameobject

				// In Count mode the spot index makes each key unique, for example X0 and X1 for
				// animal X. Removing digits and hyphens later recovers X.
				string key = (gameMode==GAME_MODE_ITEM)?animalName:animalName+count.ToString();
				anim.name = key;
				
				// to flip tail.
				if ((bool)placeHolder["isFlipX"]) {
					// negative scaling would flip mirrored (basically flip it)
					anim.transform.localScale = new Vector3(-1*xScale,yScale,1f);
				}else{
					anim.transform.localScale = new Vector3(xScale,yScale,1f);
				}
				Debug.Log("animal name "+eachAnim["animalName"]);
				
				// add animal to hash table
				animalsYouSee.Add(key, anim);
				animalsYouFind.Add(key,anim);
				
				count++;				
			}
		}
		
		/// <summary>
		/// Picks a random entry from the named pool and removes it, so no entry is hidden twice in
		/// one question. An empty pool or an unknown name returns null.
		/// </summary>
		HashTable getAnimalToHide(string possibleAnimals)
		{
			HashTable animal=null;
			int ind=0;
			switch (possibleAnimals) {
				case "Small_Animals":
					if(smallAnimals.Count>0)
					{
						ind	     =	UnityEngine.Random.Range(0,smallAnimals.Count);
						animal   =	(HashTable)smallAnimals[ind];;
						smallAnimals.RemoveAt(ind);
					}else
					{						
						return null;
					}
				break;
				
				case "Large_Animals":
					if(largeAnimals.Count>0)
					{
						ind	 	 =	UnityEngine.Random.Range(0,largeAnimals.Count);
						animal   =	(HashTable)largeAnimals[ind];
						largeAnimals.RemoveAt(ind);
					}else
					{						
						return null;
					}
				break;
				
				case "All_Animals":
					if(allAnimals.Count>0)
					{
						ind	     =	UnityEngine.Random.Range(0,allAnimals.Count);
						animal   =	(HashTable)allAnimals[ind];
						allAnimals.RemoveAt(ind);
					}else
					{						
						return null;
					}
				break;
			}
			return animal;
		}
		
		/// <summary>
		/// Tries All_Animals first, then Large_Animals, then Small_Animals, and returns null only
		/// when all three are empty.
		/// </summary>
		HashTable getRandAnimalToHide()
		{
			HashTable animal=null;
			if(allAnimals.Count>0)
			{
				animal = getAnimalToHide("All_Animals");
			}else if(largeAnimals.Count>0)
			{
				animal = getAnimalToHide("Large_Animals");
			}else if(smallAnimals.Count>0)
			{
				animal = getAnimalToHide("Small_Animals");
			}
				return animal;
		}
		
		void animalsToFind(){
			// Iterates over a copy, because removing from a Hashtable while enumerating it throws.
			DictionaryEntry[] myArr = new DictionaryEntry[animalsYouFind.Count];  
			animalsYouFind.CopyTo(myArr, 0);
			
			foreach (DictionaryEntry kvp in myArr) {
			    // Removes entries in Hashtable order, not scene order, until only thingsToFind
			    // remain.
			    if (animalsYouFind.Count>thingsToFind) {
			       animalsYouFind.Remove(kvp.Key);
				} else{
				 break;   
				} 
			}
			
			// Sets the starting x of the row. For example, with 3 to find the row starts at -160
			// and advances 160 each time: -160, 0, 160. Above 8 no branch applies and xOffset
			// keeps its value.
			if (thingsToFind <= 4) {
				xOffset = -80*(animalsYouFind.Count-1);
			}else if (thingsToFind <= 6) {
					xOffset = -55*(animalsYouFind.Count-1);
				}else if (thingsToFind <= 8) {
						xOffset = -40*(animalsYouFind.Count-1);
				}
			// Copied again after trimming; the index passed on staggers each bubble's move delay.
			myArr = new DictionaryEntry[animalsYouFind.Count];  
			animalsYouFind.CopyTo(myArr, 0);
			int count=0;
			foreach (DictionaryEntry kvp in myArr) {			     
				 animateRefBubbleAnimals((string)kvp.Key, count);
				 count++;
			}
		}
		
		
		
		void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
		{		
			// Any tap cancels the pending idle prompt; it is rescheduled below only for taps on an
			// animal.
			CancelInvoke("playIdleVO");
			GameObject selection 	=	PickObject(fingerPos);
			if (selection == null || !touchEnabled) {
				return;
			}
	
			if (!isAnimal(selection) || !touchEnabled) {
				return;
			}else{
				CancelInvoke("playIdleVO");
				// When one animal is left, the prompt returns after 4 seconds instead of 10.
				if(animalsFound==(thingsToFind-1)){
					Invoke("playIdleVO",4f);
				}else{
					Invoke("playIdleVO",10f);
				}
				
			}
			
			// bring name of animal w/o any #
			string nameOfAnimal		= 	System.Text.RegularExpressions.Regex.Replace(selection.name, @"[\d-]", string.Empty);
			HS_Animal themeAnimal  	=   null;
			
			
			// The tapped object sits in a bubble, because animateRefBubbleAnimals names each
			// bubble container "RefAnimal".
			if (selection.transform.parent.name.Equals("RefAnimal")) {
						GameObject obj=null;
				
				// In Count mode all hidden animals are alike, so any one still in animalsYouSee is
				// lifted as the hint.
				if (gameMode==GAME_MODE_COUNT) {
					//select a random animal from hashtable and call it's script.
					List<string>keys = new List<string>(); 
					Debug.Log("Total animal"+animalsYouSee.Count);
					
					foreach (string key in animalsYouSee.Keys) { 
    					keys.Add(key); 
					} 
					int total = animalsYouSee.Count;
					string randAnim = keys [UnityEngine.Random.Range (0, total)];
					obj = (GameObject)animalsYouSee [randAnim]; 
				}else{
					// In Items mode a bubble shares its key with its hidden animal; a missing key
					// gives null and the hint is skipped.
					obj = (GameObject)animalsYouSee[selection.name];
				}
					
			if (obj != null) {
				themeAnimal 	=   obj.GetComponent<HS_Animal>();
							
				themeAnimal.moveAnimalUp();
								
				// scale up the selected Hidden animal
				
				GameObject refAniMe		  =   	selection.transform.parent.gameObject;
				HS_Animal themeRefAnimal  =   	refAniMe.GetComponent<HS_Animal>();
				themeRefAnimal.scaleUp();
						
				// disable all touches as well as timer
					
				touchEnabled			  =		false;
			 }
				playWhereIsTheAnimalHiding(nameOfAnimal);
			}else
			{		
						
				// count attempts
				attempts++;
				
				// A hidden animal is correct when its key still has a bubble entry. In Count mode
				// any hidden animal is correct, and its collider is removed afterwards so it
				// cannot score twice.
				if(allReferenceAnimalsForLevel.Contains(selection.name) || gameMode==GAME_MODE_COUNT){ 
					
					animalsFound++;
					corrects++;
					
					// play narration animal name
					narrateTappedAnimalName(nameOfAnimal, corrects);
					
					// count wrong attempts
					wrongAttempts	=	0;
					// disable all touches as well as timer
					touchEnabled			=		false;
					// Touches come back after 0.2 seconds unless this tap completed the round.
					if (animalsFound < thingsToFind)
						Invoke ("enableTouches", 0.2f);
					//selected animal name matches with the image icon in the scene
					themeAnimal 	=   selection.GetComponent<HS_Animal>();
					
					if (gameMode==GAME_MODE_COUNT) {
						makeNumber(corrects,themeAnimal);
					}
					
					// make the selected animal move up and right
					themeAnimal.moveUpRightSelectedAnimal();
					
					// Removed so that bubble hints and idle prompts stop targeting it.
					animalsYouSee.Remove(selection.name);
					
					// make a flower like effect on the selected animal
					
					makeParticleEffect(themeAnimal);
					
					//disable collider for animal;
					themeAnimal.removeCollider();
					
					// In Count mode this fades the first remaining bubble rather than one matched
					// by name.
					FadeReferenceAnimal(selection.name, corrects);
					
					// check if it is time to call Question Completed
					if(animalsFound>= thingsToFind)
					{
					  	isLevelDone=dataManager.calculateResult (attempts, corrects) ; // this decides whether to go to level complete or generic play VO
						Invoke("playQuestionCompletedVO",1f);
				  		AnimateStarIncrement(selection.transform.position);
						// When questionsPlayed reaches the teacher-tab frequency, the counter
						// resets and the next game loads after the celebration; otherwise the
						// scene is rebuilt after 2.3 seconds.
						int freq=AGGameState.TeacherTabFrequencyForSkillID(HS_Constants._JW_HS_CATID);	 // look for loop and activate talk to playmore
						if(questionsPlayed>=freq){
							questionsPlayed=0;
							Invoke("playLoopCompleteVO",2f);
							Invoke("loadNextGameInLoop",3.6f);
				   		}
						else{
				  			Invoke("resetLevelSpecificData",2.3f);
				  		}				  			
				   }
				   
				}else
				{
					// correct from wrong/ timer attempts
					wrongAttempts++;
					
					// play wrong attempts narration VO
					playWrongAttempVO();
				}
				// Checked after every hidden-animal tap. Five wrong taps in a row lock touches and
				// either rebuild the question or load the next game.
				if(wrongAttempts>=5)
				  {	
				  	touchEnabled			=		false;
					wrongAttempts=	0; //update
					// if wrong attemps > {#define in constants} => go to next question else play narration Animal name
				  int freq=AGGameState.TeacherTabFrequencyForSkillID(HS_Constants._JW_HS_CATID);	 // look for loop and activate talk to playmore
					if(questionsPlayed<freq){
						Invoke("resetLevelSpecificData",3f);
				  }
				  else{
				  	Invoke("loadNextGameInLoop",2.7f);
				  }
				  }
		  } 
		}
		
		void makeParticleEffect(HS_Animal animalScript)
		{
			GameObject animOb 	=	animalScript.gameObject;
			// The leaf effect spawns one unit further along z than the animal and is destroyed
			// after one second.
			GameObject leafEffect	=	Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._prefabs+"JW_HnS_LeafParticle")) as GameObject;
			leafEffect.transform.position = new Vector3(animOb.transform.position.x,animOb.transform.position.y,animOb.transform.position.z+1);		
			Destroy(leafEffect,1f);			
		}
		
		void makeNumber(int correctCount,HS_Animal animalScript)
		{
			GameObject animOb 	=	animalScript.gameObject;
			GameObject number	=	Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._prefabs+"Number")) as GameObject;

      // Picks the sprite for the running correct count, for example HnS_3 on the third find.
      Texture2D numberTexture = LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants.numberSp+"HnS_"+correctCount.ToString()) as Texture2D;
			number.renderer.material.mainTexture = numberTexture;
			
			number.transform.position = new Vector3(animOb.transform.position.x,animOb.transform.position.y,-125);			
			// Grows the number to 78 over 0.5 seconds, then calls destroyNumber with the number
			// itself as the parameter.
			iTween.ScaleTo(number, iTween.Hash("scale", new Vector3(78,78, 0),"time", 0.5,"easetype", iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete", "destroyNumber","oncompleteparams", number));
			
		}
		
		void destroyNumber(Object numberObj)
		{
			Destroy(numberObj,0.2f);
		}
		void AnimateStarIncrement(Vector3 position)
		{
			AGGameState.AnimateStarFromPosition(position);
		}

		void incrementStarCount()
		{
			AGGameState.incrementStarCount();
		}
		void loadNextGameInLoop()
		{
			AGGameState.loadNextGameInLoop(AGGameIndex.k_JungleWorld_HideNSeek);
		}
		/// <summary>
		/// Only objects whose direct parent is named HiddenAnimalsContainer or RefAnimal count as
		/// animals.
		/// </summary>
		bool isAnimal( GameObject selection) 
		{
			
			if (selection != null && selection.transform.parent != null) {
				if (selection.transform.parent.name.Equals("HiddenAnimalsContainer") || selection.transform.parent.name.Equals("RefAnimal")) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Plays the Count intro, then the number clip for thingsToFind, then the animal's word,
		/// and schedules the idle prompt.
		/// </summary>
		void playIntroAnimalsVOForCountMode(string animalName)
		{
			Debug.Log ("playIntroAnimalsVOForCountMode");
			AudioClip	clip	= null;
			listOfClips		= new List<AudioClip>();
			// play intro VO
			string pondCountToDo = HS_Constants._narration_VO+"pond_count_todo_1a";	
			clip = LoadLocalGame.getAssetAccordingToAvailableResource(pondCountToDo) as AudioClip ;
			listOfClips.Add(clip);
			
			string numbers=HS_Constants._numbers+"number_"+thingsToFind.ToString();
			clip = LoadLocalGame.getAssetAccordingToAvailableResource(numbers) as AudioClip ;
			listOfClips.Add(clip);
			
			string narrationTopcoWhere = HS_Constants._farmAnimals_Audio+"word_"+animalName;
			clip = LoadLocalGame.getAssetAccordingToAvailableResource(narrationTopcoWhere) as AudioClip ;
			listOfClips.Add(clip);
			
			CW_SoundManager.playAudioList(listOfClips);
			Invoke("playIdleVO",10f);
		}
		
		void playIntroAnimalsVO()
		{
			AudioClip	clip	= null;
			int ind;
						// play intro VO
			ind	 =	UnityEngine.Random.Range(1,5);	
			listOfClips		= new List<AudioClip>();
			string narrationTopcoWhere = HS_Constants._narration_VO+"hideseek_todo_3";
			clip = LoadLocalGame.getAssetAccordingToAvailableResource(narrationTopcoWhere) as AudioClip ;
			listOfClips.Add(clip);
			
			CW_SoundManager.playAudioList(listOfClips);
			Invoke("playIdleVO",10f);
		}
		
		/// <summary>
		/// Plays the first intro, then the regular intro after 3 seconds, which in turn schedules
		/// the idle prompt.
		/// </summary>
		void playARPlayingHSVO()
		{
			AudioClip	clip	= null;
			// play intro VO
			listOfClips		= new List<AudioClip>();
			string narrationTopcoWhere = HS_Constants._VO+"pairs_animals_intro_1";
			clip = LoadLocalGame.getAssetAccordingToAvailableResource(narrationTopcoWhere) as AudioClip ;
			listOfClips.Add(clip);
			
			CW_SoundManager.playAudioList(listOfClips);
			Invoke("playIntroAnimalsVO",3f);
		}
		
		void playLoopCompleteVO()
		{
			AudioClip	clip	= null;
			// play intro VO
			listOfClips		= new List<AudioClip>();
			string narrationTopcoWhere = HS_Constants._narration_VO+"celebration";
			clip = LoadLocalGame.getAssetAccordingToAvailableResource(narrationTopcoWhere) as AudioClip ;
			listOfClips.Add(clip);
			
			CW_SoundManager.playAudioList(listOfClips);
		}
		void narrateTappedAnimalName(string nameOfAnimal, int correctCount)
		{
			// play narration Animal name
			listOfClips		= new List<AudioClip>();
			// In Count mode the running count is spoken before the name, for example number_3 and
			// then the word.
			if (gameMode==GAME_MODE_COUNT) {
				string numbers=HS_Constants._numbers+"number_"+correctCount;
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(numbers) as AudioClip);			
			}
			string narrationTopcoWhere = HS_Constants._farmAnimals_Audio+"word_"+nameOfAnimal;
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(narrationTopcoWhere) as AudioClip);			
			CW_SoundManager.playAudioList(listOfClips);
		}
		
		void playWhereIsTheAnimalHiding(string nameOfAnimal)
		{
			// player will be playing it more often
			listOfClips = new List<AudioClip>();
			
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._narration_VO+"hideseek_todo_1a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._farmAnimals_Audio+"word_"+nameOfAnimal) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._narration_VO+"hideseek_todo_1b") as AudioClip);
			CW_SoundManager.playAudioList(listOfClips);
		}
		
		
		void playWrongAttempVO()
		{	
			// Always the same clip, wrong_3.
			int randClip =	3;
			listOfClips = new List<AudioClip>();
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._narration_VO+"wrong_"+randClip) as AudioClip);
			CW_SoundManager.playAudioList(listOfClips);
		}
		
		void playQuestionCompletedVO()
		{
			// Random.Range with int bounds excludes the maximum, so one of win_1 to win_4 plays.
			int randClip	=	UnityEngine.Random.Range(1,5);
			listOfClips = new List<AudioClip>();
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._VO+"win_"+randClip) as AudioClip);
			CW_SoundManager.playAudioList(listOfClips);
		}
		

		void playOneMoreClip()
		{
			listOfClips = new List<AudioClip>();
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._narration_VO+"all_count_lastone_1") as AudioClip);
			CW_SoundManager.playAudioList(listOfClips);
		}
		
		void playIdleVO()// if player doesnt do anything
		{
			// Cancelled first, so only one idle prompt is ever pending.
			CancelInvoke("playIdleVO");
			// With one animal left, the last-one clip repeats every 10 seconds.
			if(animalsFound==thingsToFind-1){
				playOneMoreClip();
				Invoke("playIdleVO",10f);
			}else{
				DictionaryEntry[] myArr = new DictionaryEntry[allReferenceAnimalsForLevel.Count];  
				allReferenceAnimalsForLevel.CopyTo(myArr, 0);
				// Gives 0 to 9, so 30 percent of prompts exclaim and lift an animal, and 70
				// percent name the animal.
				int randIdleVO	=	UnityEngine.Random.Range(0,10);
	
				if(randIdleVO<=2){
					listOfClips = new List<AudioClip>();

					listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._narration_VO+"exclaim_whats_that") as AudioClip)	;
					CW_SoundManager.playAudioList(listOfClips);
					if(myArr.Length>0)
					{
						DictionaryEntry arrEl = myArr[0];
						HS_Animal themeAnimal;
						// Uses the first bubble entry in Hashtable order; the null check covers a
						// key whose hidden animal is no longer in animalsYouSee.
						GameObject	obj	=	(GameObject)animalsYouSee[(string)arrEl.Key];
						if(obj!=null)
						{
						 	themeAnimal =	obj.GetComponent<HS_Animal>();
							themeAnimal.moveAnimalUp();
						}
				 	}

				}else{
					//play animals name
					if(myArr.Length>0)
						{
						DictionaryEntry arrEl = myArr[0];
						// bring name of animal w/o any #
						string nameOfAnimal		= 	System.Text.RegularExpressions.Regex.Replace((string)arrEl.Key, @"[\d-]", string.Empty);
					
						playWhereIsTheAnimalHiding(nameOfAnimal);
				 	}
				}
				Invoke("playIdleVO",10f);
			}
		}
		
		
		void resetLevelSpecificData()
		{
			// Destroy takes effect at the end of the frame, so the children of the new question
			// built by loadQuestion below are not removed.
			foreach (Transform child in HiddenAnimalsContainer.transform) {
  				Destroy(child.gameObject);
			}
			foreach (Transform child in RefAnimalContainer.transform) {
  				Destroy(child.gameObject);
			}
			foreach (Transform child in Background.transform) {
  				Destroy(child.gameObject);
			}
			xOffset=0;
			attempts = 0;
			corrects = 0;
			loadQuestion();
		}
		
		GameObject PickObject(Vector2 screenPos)
		{
			// Casts a ray from the main camera through the tap point and returns the closest
			// collider's object, or null when nothing is hit.
			Ray ray = Camera.main.ScreenPointToRay(screenPos);
			
			RaycastHit hitInfo;
			if (Physics.Raycast(ray, out hitInfo)) {
				return hitInfo.collider.gameObject;
			}

			
			return null;
		}
		
		
	
		void enableFingerGestures()
		{
			FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
			touchEnabled				= 	true;
		}
		
		void disableFingerGestures()
		{
			// OnDisable calls this, so the static tap event stops reaching a disabled controller.
			FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
			touchEnabled				= 	false;
		}
		void enableTouches()
		{
			touchEnabled = true; 
		}
		
		/// <summary>
		/// Olly rises 227 units in 1 second and then calls animalsToFind. A second tween, delayed 2
		/// seconds, lowers it again and then destroys it.
		/// </summary>
		void InstantiateAndAnimateOlly()
		{
			OllyObj = 	Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._prefabs+"Olly")) as GameObject;
			iTween.MoveBy(OllyObj,iTween.Hash("amount",new Vector3(0,227,0),"time",1,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"onComplete","animalsToFind"));
			iTween.MoveBy(OllyObj,iTween.Hash("delay",2.0f,"amount",new Vector3(0,-227,0),"time",1,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"onComplete","destroyOlly"));
			
			
		}
		
		void destroyOlly()
		{
			Destroy(OllyObj);
		}
		
		void animateRefBubbleAnimals(string animalNameKey, int iterCount)
		{
			float xOffsetInc = 0;
			float scaleFactor = 0;
			// Size and spacing shrink as the find count grows, for example 0.5 and 130 for 5 or 6
			// animals. Above 8 both stay 0.
			if (thingsToFind <= 4) {
				scaleFactor = 0.6f;
				xOffsetInc = 160;
			} else if (thingsToFind <= 6) {
				scaleFactor = 0.5f;
				xOffsetInc=130;
			}else if (thingsToFind <= 8) {
				scaleFactor = 0.45f;
				xOffsetInc = 95;
			}
			Vector3 position = new Vector3(OllyObj.transform.position.x, OllyObj.transform.position.y-25, OllyObj.transform.position.y-iterCount);
			GameObject refAnimalContainer = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._refBubbleAnimalPrefab)) as GameObject;
			
			Vector3 scale =  refAnimalContainer.transform.localScale;
			scale.x = scale.x*scaleFactor*1.5f;
			scale.y = scale.y*scaleFactor*1.5f;
			refAnimalContainer.transform.localScale = scale;
			 
			Transform[] components  = refAnimalContainer.GetComponentsInChildren<Transform>();		
			// GetComponentsInChildren includes the root at index 0, so index 2 is the animal image
			// used by the bubble.
			GameObject refAnimal = components[2].gameObject;
			
			string animalName = System.Text.RegularExpressions.Regex.Replace(animalNameKey, @"[\d-]", string.Empty);
			refAnimal.name = animalNameKey;
			
      Texture2D animalTexture = LoadLocalGame.getAssetAccordingToAvailableResource(HS_Constants._animals+animalName) as Texture2D;
			refAnimal.renderer.material.mainTexture =  animalTexture; 

			// With HD assets the texture's pixel size is halved. For example, a 200 pixel wide
			// texture at scale 0.6 gives 60 with HD assets and 120 otherwise.
			if(AGUtility.UseHDAssets())       
           refAnimal.transform.localScale  = new Vector3(scaleFactor*animalTexture.width/2, scaleFactor*animalTexture.height/2,1);	
      else
			refAnimal.transform.localScale 	= new Vector3(scaleFactor*animalTexture.width, scaleFactor*animalTexture.height,1);	
			
			
			components[1].gameObject.name = animalName;
			
			// Gives the bubble the name that isAnimal and the tap handler test for.
			refAnimalContainer.name = "RefAnimal";
			refAnimalContainer.transform.parent = RefAnimalContainer.transform;
			
			refAnimalContainer.transform.position = position;
			
			zIndex--;
			referenceCount++;
			// Only the bubble that completes the row resets the depth and the counter when its
			// move finishes. The delay of 0.1 times the index sends bubbles out one after another.
			if (referenceCount == thingsToFind) {
				iTween.MoveTo(refAnimalContainer,iTween.Hash("delay",(0.1f*iterCount),"time",1f,"position",new Vector3(xOffset ,finalRefContainerPos, zIndex),"oncompletetarget",this.gameObject,"easetype",iTween.EaseType.easeInOutQuad , "oncomplete","resetZIndex"));
			}else{
				iTween.MoveTo(refAnimalContainer,iTween.Hash("delay",(0.1f*iterCount),"time",1f,"position",new Vector3(xOffset ,finalRefContainerPos, zIndex),"oncompletetarget",this.gameObject,"easetype",iTween.EaseType.easeInOutQuad));
			}
			xOffset = xOffset + xOffsetInc;
														
			allReferenceAnimalsForLevel.Add(animalNameKey, refAnimal);
		}		
		
		
		void resetZIndex()
		{
			zIndex = -20;
			referenceCount = 0;
		}
		
		/// <summary>
		/// Dims the bubble animal to 40 percent alpha and destroys its collider and the collider of
		/// the bubble's child at index 1, so neither can be tapped again. It then removes the entry
		/// so later correctness checks and idle prompts skip it.
		/// </summary>
		void FadeReferenceAnimal(string nameOfAnimal, int correctCount)
		{
		 GameObject animalGameObjRef = null;	
			
			if (gameMode==GAME_MODE_COUNT) {
				foreach (string key in allReferenceAnimalsForLevel.Keys) { 
					nameOfAnimal = key;
					animalGameObjRef = (GameObject)allReferenceAnimalsForLevel[key]; 
					break;
				} 	
			}else{
				// In Items mode the tapped hidden animal's name is the bubble key.
				animalGameObjRef = (GameObject) allReferenceAnimalsForLevel[nameOfAnimal];
			}
			animalGameObjRef.renderer.material.color = new Color(1, 1, 1, 0.4f);
			
			GameObject bubble = animalGameObjRef.transform.parent.gameObject; 
			Transform[] components = bubble.GetComponentsInChildren<Transform>();
			
			Transform keyGameObj = components[1];
			
			Destroy(animalGameObjRef.collider);
			Destroy(keyGameObj.gameObject.collider);
			allReferenceAnimalsForLevel.Remove(nameOfAnimal);

		}
		
		/// <summary>
		/// Unsubscribing here stops the static gesture event from calling this controller after it
		/// is disabled.
		/// </summary>
		void OnDisable ()
		{		
			disableFingerGestures();
		}
	}
