/*
 * Runs one round of a fish-counting game in one of two modes picked from the loaded question data.
 * In "Grouping" mode the player drags a fish bubble onto a single sea bus whose seat count must
 * match. In the other mode buses scroll past, the player drags fish out of a bus, and drops them
 * on a moving home with the matching number. FingerGestures drag events drive play, and shared
 * fields such as selectedBubble, selectedBus and fingerIndex carry state from drag begin to drag
 * end. The round ends through Reset, which tears down the scene objects, clears counters and loads
 * a new random level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SOQ_MainGameController : MonoBehaviour
{
	private SOQ_BubbleController bubbleController;	
	private SOQ_SeaBus seaBus;
	/// <summary>
	/// Buses in the scrolling mode, in creation order; CheckForQuestionEnded and
	/// DestroyAllGameObjects walk this list.
	/// </summary>
	private ArrayList seaBuses;
	/// <summary>
	/// Homes on screen, oldest first; homeReachedAtLeftMostPosition relies on that order when it
	/// removes index 0.
	/// </summary>
	private ArrayList homes;
	private SOQ_SeaBus selectedBus;
	/// <summary>
	/// Set after a wrong drop so drag begin ignores bus touches until reFitBubbleForScrollingMode
	/// puts the fish back and clears it.
	/// </summary>
	private SOQ_SeaBus selectedBusTemp;
	private short noOfWrongsInARow;
	private SOQ_Home selectedHome;
	private GameObject background;
	private SOQ_Bubble selectedBubble;
    private SOQ_QuestionData questionData;
	private SOQ_ScoreController scoreController;
	private int levelNo;
	private int noOfAttempts;
	private int noOfCorrects=0;
	private CoreDataManager coreManager;
	private Hashtable allCategoriesCoreData;
	private int lastHomeCreated = -1;
	/// <summary>
	/// Index of the finger that owns the current drag, or -1 when no drag is active; other fingers
	/// are ignored while it is set.
	/// </summary>
	private int fingerIndex = -1;
	private GameObject bubbleParticlesObj;
    /// <summary>
    /// Seconds of no drag before the idle voice-over plays, and the interval between repeats.
    /// </summary>
    private float idleVOTime = 13f;
    
	void Awake ()
	{   
		loadSpriteSheet ();
                         
	}
        
	void Destroy ()
	{
		// Releases the three sheets that loadSpriteSheet added in Awake.
		unLoadSpriteSheet ();
	}
	
	// Use this for initialization
	void Start ()
	{   
		// Static counter, so it must be cleared here or a previous scene's count carries over.
		SOQ_ScoreController.numberOfQuestionsPlayed=0;
        
		SOQ_SoundManager.getSoundManager ().initializeAudioSources ();
		resetCurrentLevelData ();
		loadGame ();
	}
	void OnEnable ()
	{
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FG_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FG_OnFingerDragEnd;

	}
	void OnDisable ()
	{
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FG_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FG_OnFingerDragEnd;
	}
	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
        // Restarting the repeat on every touch makes the idle prompt play only after idleVOTime
        // seconds without a drag.
        CancelInvoke("playIdleVO");
        InvokeRepeating("playIdleVO", idleVOTime, idleVOTime);
        
        Debug.Log("FingerGestures_OnFingerDragBegin =>>>>>>>> enter ");
		// Only the first finger claims the drag; a second finger touching mid-drag returns here
		// and leaves the state untouched.
		if (this.fingerIndex == -1) {
			this.fingerIndex = fingerIndex;
		} else {
			return;
		}
		
		if (bubbleParticlesObj != null) {
			Destroy (bubbleParticlesObj);
			bubbleParticlesObj = null;
		}
        // A touch always spawns particles at the finger, even when nothing is hit.
        // stopParticleLoop turns looping off 0.1 s later, so only one burst plays.
        bubbleParticlesObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH + "/BubbleParticlesPrefab")) as GameObject;
        playBubbleParticleSound();
        Invoke("stopParticleLoop", 0.1f);
		Vector3 tempPos = bubbleParticlesObj.transform.position;
		Vector3 bubblePos = SOQ_Utils.getWorldPos (fingerPos);
		bubblePos.z = tempPos.z;
		bubbleParticlesObj.transform.position = bubblePos;
        
        
		GameObject obj = SOQ_Utils.pickObject (fingerPos);
		if (obj == null) {
			// Early exits clear fingerIndex so the next touch can start a fresh drag.
			this.fingerIndex = -1;
			return;
		}
		if (questionData.Type.Equals("Grouping"))
        {   
            // The name test is case-insensitive because both sides are upper-cased.
            if(!obj.name.ToUpper().Contains("BUBBLE"))
            {
                this.fingerIndex = -1;
                return;
            }
            Debug.Log("==>>>>>>>>> mode 1 ");		
			for (int i = 0; i<bubbleController.getBubblesCount (); i++) {
				if (obj == ((SOQ_Bubble)bubbleController.getBubbles () [i]).getBubble ().gameObject) {
					SOQ_SoundManager.getSoundManager().playSoundEffect("Bubble_touch");
					selectedBubble = (SOQ_Bubble)bubbleController.getBubbles () [i];
					// Halts the bubble's tween on its parent so the drag can move it freely; drag
					// end sends it back if it is not accepted.
					iTween.Stop(selectedBubble.getBubble().transform.parent.transform.gameObject);
					break;
				}
			}
		} else {
			if (!obj.name.Contains ("SeaBusDriver") && !obj.name.Contains ("SeaBusSeat")) {
				this.fingerIndex = -1;
				return;
			}
		
			// While a wrongly dropped bubble is still returning to its bus, touches on buses start
			// nothing.
			if (selectedBusTemp==null) {
				
				
				if (obj.name.Contains ("SeaBusDriver") || obj.name.Contains ("SeaBusSeat")) {
					if (obj.name.Contains ("SeaBusSeat")) {
						// A seat hit is redirected to its parent so it compares equal to the bus
						// driver object.
						obj = obj.transform.parent.gameObject;
					}
					for (int i=0; i< seaBuses.Count; i++) {
						SOQ_SeaBus seaBus=(SOQ_SeaBus)seaBuses [i];
						if (seaBus.getBusDriver () == obj) {
							selectedBus = (SOQ_SeaBus)seaBuses [i];
							selectedBus.runAnimationOnAllSeats ("open");
							selectedBus.removeFishes ();
							// The bus's fish are removed and re-created as a bubble holding one
							// fish per seat of the same type, placed under the finger.
							selectedBubble = new SOQ_Bubble (selectedBus.getBusSeatsCount (), seaBus.BusType);
							selectedBubble.getBubble ().transform.parent.transform.position = SOQ_Utils.getWorldPos (fingerPos);
						}
					}
				}
			}
		}
	}
	
	
	void FG_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{

		if (this.fingerIndex != fingerIndex) {
			return;
		}
		
		// If no bubble was picked, selectedBubble is the empty SOQ_Bubble from loadGame or drag
		// end, so this null check makes moves do nothing.
		if (selectedBubble.getBubble () != null) {
			Vector3 tempPos = selectedBubble.getBubble ().transform.position;
			Vector3 bubblePos = SOQ_Utils.getWorldPos (fingerPos);
			bubblePos.z = tempPos.z;
            selectedBubble.getBubble().transform.parent.transform.position = bubblePos;
		}
	}	
	void FG_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
	{

		if (this.fingerIndex != fingerIndex) {
			return;
		}
		if (questionData.Type.Equals("Grouping"))
        {   
            if (selectedBubble.getBubble () != null) {
                
                // fingerPos is in screen pixels measured from the bottom, so only drops in the
                // bottom quarter count. For example, with a 1080-pixel-high resolution a drop must
                // have y below 270.
                if((Screen.currentResolution.height/4) > fingerPos.y)
                {
    				noOfAttempts++;
    				// Correct when the bubble's fish count equals the bus's seat count.
    				if (selectedBubble.getumberOfFishes () == seaBus.getBusSeatsCount ()) {
    					noOfCorrects++;
    					AGGameState.AnimateStarFromPosition(seaBus.getBusDriver().transform.position);
    					SOQ_SoundManager.getSoundManager().playOneShotVO(UnityEngine.Random.Range(0,2)==0 ? "all_correct_1": "all_correct_2");
    					scoreController.updateCategoryResultandSubType(seaBus.getBusSeatsCount(),true);
    					seaBus.runAnimationOnAllSeats ("close");
    					seaBus.rideFishesInToSeaBus (selectedBubble);
    					selectedBubble.getAnimator ().SetTrigger ("destroy");
    					Destroy (selectedBubble.getBubble (), 0.3f);
    					// The bus leaves toward x = -1600 with no callback name, while the
    					// wrong-answer path below passes "mode1WrongAtt".
    					seaBus.moveBus (new Vector3(-1600,seaBus.getBusDriver().transform.position.y,seaBus.getBusDriver().transform.position.z), gameObject, "", 1.5f, seaBus.getBusSeatsCount ());
                        seaBus.getAnimator().SetTrigger("run");
                        ResetFingerIndex();
				    
    					             
    				} else {
    					                     
                        SOQ_SoundManager.getSoundManager().playOneShotVO(UnityEngine.Random.Range(0,2)==0? "all_wrong_1": "all_wrong_2");
                        scoreController.updateCategoryResultandSubType(seaBus.getBusSeatsCount(),false);
    					// After MaxQ attempts the round is scored and restarted, and the return
    					// skips the bubble clean-up below.
    					if (noOfAttempts >=questionData.MaxQ) {
    						
    							seaBus.moveBus (new Vector3(-1600,seaBus.getBusDriver().transform.position.y,seaBus.getBusDriver().transform.position.z ), gameObject, "mode1WrongAtt", 1, seaBus.getBusSeatsCount ());
    							scoreController.calculateLevelResult();
    							Reset ();
    							return;
    					
    					}
    				}
                }
                // Reached on both a correct and a wrong drop inside the bottom quarter, and also
                // for drops above it.
                selectedBubble.moveToInitialPosition();
                ResetFingerIndex();
			}
			// Replaces the reference with an empty bubble so later drag moves fail the getBubble
			// null check.
			selectedBubble = new SOQ_Bubble ();
			ResetFingerIndex ();
		} else {
            if (selectedBubble.getBubble () != null) {
				bool isPlacedInHome = false;
				for (int i=0, count = homes.Count; i < count; i++) {
					SOQ_Home home = (SOQ_Home)homes [i];
					Vector3 centerOfHome = home.getHome ().transform.position;
					Vector3 centerOfBubble = selectedBubble.getBubble ().transform.position;
					float distance = Vector3.Distance (centerOfHome, centerOfBubble);
		
					// A hit is a centre distance up to the home's full collider width. For
					// example, extents.x 100 gives a limit of 200, so a bubble 150 away counts.
					float limitIfColliding = 2 * home.getHome ().gameObject.collider.bounds.extents.x;
					if (distance <= limitIfColliding) {
						// The first home in range decides the drop; both branches break, so later
						// homes are never checked.
						if (selectedBubble.getumberOfFishes () == home.getHomeNo ()) {
								
							AGGameState.AnimateStarFromPosition(home.getHome().transform.position);
							SOQ_SoundManager.getSoundManager().playOneShotVO(UnityEngine.Random.Range(0,2) ==0 ? "all_correct_1": "all_correct_2");
							home.openDoor ();
							selectedHome = home;
							// The door shuts and the particle burst plays one second after it
							// opens, using selectedHome.
							Invoke ("closeDoor", 1f);
							selectedBus.moveBus (Vector3.zero, gameObject, "mode2EndMovement", 1f, selectedBus.getBusSeatsCount ());
							selectedBubble.getAnimator ().SetTrigger ("destroy");
							Destroy (selectedBubble.getBubble ().transform.parent.transform.gameObject, 0.3f);
							selectedBubble = new SOQ_Bubble ();
							scoreController.updateCategoryResultandSubType (selectedBus.getBusSeatsCount (), true);
							SOQ_SeaBus.TotalBussesDestroyed++;
							noOfWrongsInARow = 0;
							// Reuses the same row number for the replacement bus, so the number of
							// visible rows stays the same.
							LoadNewBusAfterCalculation (selectedBus.getBusNo ());
							CheckForQuestionEnded ();
							ResetFingerIndex ();
							isPlacedInHome = true;
							break;
                        } else
                        {
							SOQ_SoundManager.getSoundManager().playOneShotVO(UnityEngine.Random.Range(0,2)==0? "all_wrong_1": "all_wrong_2");
                            scoreController.updateCategoryResultandSubType (selectedBus.getBusSeatsCount (), false);
                            
                            // Counted per bus; noOfWrongsInARow is counted across buses and only a
                            // correct drop resets it.
                            selectedBus.NoOfWrongAttempts++;
							selectedBusTemp = selectedBus;
                            noOfWrongsInARow++;
                            
                            // On the third wrong drop for this bus, the bus is removed like a
                            // solved one (counted as destroyed and replaced) but without a correct
                            // score.
                            if (selectedBus.NoOfWrongAttempts >=3)
                            {   
                                selectedBusTemp=null;
								selectedBus.moveBus (Vector3.zero, gameObject, "mode2EndMovement", 1f, selectedBus.getBusSeatsCount ());
								selectedBubble.getAnimator ().SetTrigger ("destroy");
								Destroy (selectedBubble.getBubble ().transform.parent.transform.gameObject, 0.3f);
								selectedBubble = new SOQ_Bubble ();
								SOQ_SeaBus.TotalBussesDestroyed++;
								LoadNewBusAfterCalculation (selectedBus.getBusNo ());
                                ResetFingerIndex();
                                isPlacedInHome = true;
                            }
                            
                            CheckForQuestionEnded();
                            break;
						}
					}
				}
				   
				// A wrong drop that leaves the bus in play falls through here. selectedBusTemp
				// stays set until reFitBubbleForScrollingMode refits the fish.
				if (!isPlacedInHome) {
					selectedBusTemp = selectedBus;
					selectedBubble.moveBackToBus (selectedBus);
				}
			}
		}
	}


	void loadSpriteSheet ()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (SOQ_Utils.SPRITE_PATH + "/SOQCharactersSheet_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (SOQ_Utils.SPRITE_PATH + "/SOQBubblesAndSeaBus-data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (SOQ_Utils.SPRITE_PATH + "/SOQNumbersAndHouse1to8-data");
	}
	
	void unLoadSpriteSheet ()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile (SOQ_Utils.SPRITE_PATH + "/SOQCharactersSheet_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile (SOQ_Utils.SPRITE_PATH + "/SOQBubblesAndSeaBus-data");
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile (SOQ_Utils.SPRITE_PATH + "/SOQNumbersAndHouse1to8-data");
	}
	void loadGame ()
	{
		Debug.Log("Game loaded ");       
            
		// Random.Range with ints excludes the upper bound, so the requested level is 1 to 24. The
		// question data may settle on another level, so the number is read back.
		levelNo = UnityEngine.Random.Range (1, 25);
		questionData = new SOQ_QuestionData (levelNo, allCategoriesCoreData);
		levelNo = questionData.getCurrentLevelNo ();
		
		scoreController = new SOQ_ScoreController ();
		// Starts with an empty bubble so the null checks in the drag handlers work before any
		// pick.
		selectedBubble = new SOQ_Bubble ();
		if (questionData.Type.Equals (SOQ_Utils.GAME_TYPE_GROUPING)) {
			Debug.LogWarning("PREFEB_PATH : "+SOQ_Utils.PREFEB_PATH);
            background = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource (SOQ_Utils.PREFEB_PATH+"/Background")) as GameObject;
			loadBusAndBubbles ();
			
		} else {
			
			background = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource (SOQ_Utils.PREFEB_PATH+"/BackgroundController")) as GameObject;
			loadHomesAndBuses ();
		}

		// The starting voice-over waits 0.5 s, and it also starts the idle repeat.
		Invoke ("startingVO", 0.5f);
	}
	void loadHomesAndBuses ()
	{
		seaBuses = new ArrayList ();
		homes = new ArrayList ();
		// Only the first NoOfBusAtATime options create buses, in rows 1 to n, each showing
		// answers[TotalBussesAdded]. For example, with three at a time, rows 1, 2 and 3 show
		// answers[0], answers[1] and answers[2].
		for (int i=0; i<questionData.allQuestionOptionsInPlistAtLevel.Count; i++) {
			
			SOQ_NumberStatus numberStatus = new SOQ_NumberStatus (int.Parse (questionData.allQuestionOptionsInPlistAtLevel [i].ToString ()), 0, 0);
			if (i < questionData.NoOfBusAtATime) {
				StartCoroutine (createBus ((short)(i + 1), 0f, int.Parse (questionData.answers [SOQ_SeaBus.TotalBussesAdded].ToString ())));
                // Marked on the status object only; the object is printed and then dropped.
                numberStatus.IsNumberOnScreen = true;
                SOQ_SeaBus.TotalBussesAdded++;
            }
			numberStatus.print ();
		}

		createHome ();
		float time=7f;
		
		// The repeat also starts at time zero, so a third home follows right after the first pair,
		// then one every 7 seconds.
		InvokeRepeating ("createHome", 0f, time);
	}
	IEnumerator createBus (short busNo, float delay, int displayedNo)
	{
		
		// Lets replacement buses arrive after a pause; initial buses pass delay 0.
		yield return new WaitForSeconds (delay);
		SOQ_SeaBus seaBus=new SOQ_SeaBus (displayedNo, true, busNo,SOQ_BubbleController.calculateFishType(),false);
		
		// Each bus gets a random speed argument from 2 to 6, because the int upper bound is
		// excluded.
		seaBus.moveBus (Vector3.zero, gameObject, "mode2NormalMovement", UnityEngine.Random.Range (2, 7), seaBus.getBusSeatsCount ());
		seaBuses.Add (seaBus);
    }
	void createHome ()
	{
        
		// lastHomeCreated cycles through noOnHomes and wraps to 0. For example, with 3 entries the
		// first call uses 0 and 1, and later calls use 2, 0, 1 and so on.
		lastHomeCreated++;
		if (lastHomeCreated >= questionData.noOnHomes.Count) {
			lastHomeCreated = 0;
		}
		// The first call fills an empty screen with two homes at x 0 and 500, each with its own
		// move target. Later homes use the prefab's position and target -900.
		if (homes.Count == 0) {
			SOQ_Home home1 = new SOQ_Home (int.Parse (questionData.noOnHomes [lastHomeCreated].ToString ()));
			home1.getHome ().transform.position = new Vector3 (0, home1.getHome ().transform.position.y, home1.getHome ().transform.position.z);
			home1.moveHomeRightToLeft (gameObject, -2220.32f);
			homes.Add (home1);
			lastHomeCreated++;
			if (lastHomeCreated >= questionData.noOnHomes.Count) {
				lastHomeCreated = 0;
			}
			home1 = new SOQ_Home (int.Parse (questionData.noOnHomes [lastHomeCreated].ToString ()));
			home1.getHome ().transform.position = new Vector3 (500, home1.getHome ().transform.position.y, home1.getHome ().transform.position.z);
			home1.moveHomeRightToLeft (gameObject, -500 + (-1220.32f));
			homes.Add (home1);
		} else {
			SOQ_Home home = new SOQ_Home (int.Parse (questionData.noOnHomes [lastHomeCreated].ToString ()));

			home.moveHomeRightToLeft (gameObject, -900);
			homes.Add (home);
		}
	}
	void loadBusAndBubbles ()
	{


		ArrayList availableGroups = new ArrayList ();
		for (int i=0; i< questionData.NumberOfGroupsAtATime; i++)
			availableGroups.Add (questionData.availableGroups [i]);

		// Moves the target group (index 0, the one the bus shows) to the end or to a random
		// earlier slot. For example, [4,2,5] becomes [2,5,4], [4,2,5] or [2,4,5].
		int obj = (int)availableGroups [0];
		availableGroups.RemoveAt (0);
		if (UnityEngine.Random.Range (0, 2) == 0) {
			availableGroups.Add (obj);
		} else {
			availableGroups.Insert (UnityEngine.Random.Range (0, availableGroups.Count), obj);
		}

		bubbleController = new SOQ_BubbleController (availableGroups);

		// The bus uses questionData.availableGroups[0], the group before shuffling, so exactly one
		// bubble matches it.
		seaBus = new SOQ_SeaBus (int.Parse (questionData.availableGroups [0].ToString ()), false, -1,SOQ_BubbleController.calculateFishType (),questionData.ShowReferent);
		seaBus.moveBus (new Vector3(0,0,0), gameObject, "comingIn", 1.0f, seaBus.getBusSeatsCount ());		
        
	}
	void LoadNewBusAfterCalculation (int busRowNo)
	{
		
		
		// Adds a bus only while unused answers remain; once they run out, TotalBussesDestroyed can
		// catch up with TotalBussesAdded and end the question.
		if (SOQ_SeaBus.TotalBussesAdded < questionData.answers.Count) {
			StartCoroutine (createBus ((short)busRowNo, 1, int.Parse (questionData.answers [SOQ_SeaBus.TotalBussesAdded].ToString ())));
			SOQ_SeaBus.TotalBussesAdded++;
		}
	}
	void resetCurrentLevelData ()
	{
        Debug.Log("resetCurrentLevelDatat() ");
        // Both repeating invokes are cancelled, or a new level would keep spawning homes and
        // voice-overs from the old one.
        CancelInvoke("playIdleVO");
        CancelInvoke("createHome");
        
        noOfAttempts = 0;
		noOfCorrects = 0;
		lastHomeCreated = -1;
		// These counters are static on SOQ_SeaBus and shared across rounds, so each level must
		// zero them.
		SOQ_SeaBus.TotalBussesAdded = 0;
		SOQ_SeaBus.TotalBussesDestroyed = 0;
        noOfWrongsInARow = 0;
        
        seaBus = null;
        selectedBus = null;
		selectedBusTemp = null;
		bubbleParticlesObj=null;
        
		fingerIndex = -1;
	}
	
	public void Reset ()
	{
        // Must run before resetCurrentLevelData, because it reads seaBus, homes, seaBuses and
        // selectedBubble, which the reset clears or replaces.
        DestroyAllGameObjects();
        resetCurrentLevelData ();
		loadGame ();
    }
    
    void DestroyAllGameObjects()
    {
        if (bubbleParticlesObj != null) {
            Destroy (bubbleParticlesObj);
            bubbleParticlesObj = null;
        }
        if (questionData.Type.Equals ("Grouping")) {
            for (int i = 0; i < bubbleController.getBubblesCount (); i++) {
                GameObject b = ((SOQ_Bubble)bubbleController.getBubbles () [i]).getBubble ();
                if (b != null)
                    Destroy (b.transform.parent.transform.gameObject);
            }
            Destroy (seaBus.getBusDriver ());
            Destroy (background);
        } else {
            for (int i =0; i < homes.Count; i++) {
                if (((SOQ_Home)homes [i]).getHome () != null) {
                    Destroy (((SOQ_Home)homes [i]).getHome ());
                }	
            }
            for (int i=0; i < seaBuses.Count; i++) {
                if (((SOQ_SeaBus)seaBuses [i]).getBusDriver () != null) {
                    Destroy (((SOQ_SeaBus)seaBuses [i]).getBusDriver ());
                }
            }
            // Removes a bubble that is mid-drag or returning, since it is owned by no bus or home
            // list.
            if (selectedBubble.getBubble () != null && selectedBubble.getBubble ().transform.parent.gameObject != null) {
                Destroy (selectedBubble.getBubble ().transform.parent.gameObject);
            }
            Destroy (background);
      }


    }
	void stopParticleLoop ()
	{
        
		if (bubbleParticlesObj != null)
			bubbleParticlesObj.GetComponent<ParticleSystem> ().loop = false;
    }
    
    void CheckForQuestionEnded()
    {
        // Ends when every added bus has been removed or after five wrong drops in a row. For
        // example, with 4 answers and 3 buses at a time, Added starts at 3 and becomes 4 on the
        // first removal; Destroyed reaches 4 on the last one.
        if(SOQ_SeaBus.TotalBussesAdded==SOQ_SeaBus.TotalBussesDestroyed||noOfWrongsInARow>=5)
        {
            Debug.Log("Q U E S T I O N    E N D E D");
            if(noOfWrongsInARow>=5)
            {
                // A losing streak scores the level here and sends every remaining bus off. The
                // normal finish only stops home spawning, and both paths restart after one second.
                scoreController.calculateLevelResult();
                
                
                for(int i=0;i<seaBuses.Count;i++)
                {
                    SOQ_SeaBus bus=(SOQ_SeaBus)seaBuses[i];
                    if(bus.getBusDriver()!=null)
                    {
                        bus.moveBus (Vector3.zero, gameObject, "mode2EndMovement", 1.0f, bus.getBusSeatsCount ());
                    }
                    
                }
                
                
            }
            else
            {
                CancelInvoke("createHome");
            }
            Invoke("Reset",1);
            
        }
    }
    void ResetFingerIndex ()
	{
		fingerIndex = -1;
	}
    public void homeReachedAtLeftMostPosition()
    {
        // Homes are added in spawn order, so index 0 is the one that reached the left edge first.
        Destroy(((SOQ_Home)homes [0]).getHome ());
        homes.RemoveAt (0);
    }
    void closeDoor ()
	{
		SOQ_SoundManager.getSoundManager().playSoundEffect ("DoorClose");
		
		if (bubbleParticlesObj != null) {
			Destroy (bubbleParticlesObj);
			bubbleParticlesObj = null;
		}
        // Particles spawn at the door's x and y with z = -100, and their loop is turned off after
        // 0.05 s so only one burst plays.
        bubbleParticlesObj = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource (SOQ_Utils.PREFEB_PATH+"/BubbleParticlesPrefab"), new Vector3 (selectedHome.getDoor().transform.position.x, selectedHome.getDoor().transform.position.y, -100), Quaternion.identity) as GameObject;
		playBubbleParticleSound ();
		Invoke ("stopParticleLoop", 0.05f);
		selectedHome.closeDoor ();
		// Cleared so a later closeDoor call cannot act on this home again.
		selectedHome = null;
        
	}
	public void runBusIdleAnimation()
	{
		SOQ_SoundManager.getSoundManager ().playInstructionVoiceOversWithDelay (new string[2]{"Bus_Horn_01","counting_fish_intro_1"},0f);
		seaBus.runAnimationOnAllSeats("open");
		seaBus.getAnimator().SetTrigger("idle");
        
	}

	public void questionEnded()
	{
		Reset ();
	}

	public void reFitBubbleForScrollingMode()
	{
		// Needs selectedBusTemp set by a wrong drop; the fish go back into that bus, its seats
		// close, and bus touches are accepted again.
		selectedBusTemp.rideFishesInToSeaBusMode2 (selectedBubble);
		selectedBusTemp.runAnimationOnAllSeats("close");
		Destroy(selectedBubble.getBubble().transform.parent.gameObject);
		selectedBusTemp = null;
		ResetFingerIndex ();
	}
	void playIdleVO()
	{
        if(questionData.Type.Equals("Grouping"))
        {
            if(UnityEngine.Random.Range(0,2)==0)
            {   
                // One of two prompts is chosen at random; in grouping mode, the first one names
                // the target group's fish count.
                SOQ_SoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[]{"counting_fish_todo_2a","PD_number_"+ questionData.availableGroups[0].ToString(),"word_fish","counting_fish_todo_2b"},0f);
            }
            else
            {
                SOQ_SoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[]{"counting_fish_todo_3a","word_fish","counting_fish_todo_3b"},0f);
            }
            
        }
        else
        {
            if(UnityEngine.Random.Range(0,2)==0)
            {
                SOQ_SoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[]{"pairs_all_todo","word_numbers"},0f);
            }
            else
            {
                SOQ_SoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[]{"counting_fish_todo_9"},0f);
            }
        }
    }
	void startingVO()
	{
        if(questionData.Type.Equals("Grouping"))
        {
           
        }
        else
         {
            SOQ_SoundManager.getSoundManager().playInstructionVoiceOversWithDelay(new string[]{"counting_fish_todo_7_A", "counting_fish_todo_7_B"},0f);
         }
        // Starts the idle prompt cycle; drag begin cancels and restarts it, so it plays only after
        // idleVOTime seconds without a drag.
        InvokeRepeating ("playIdleVO", idleVOTime, idleVOTime);
        
	}

	void playBubbleParticleSound ()
	{
		// Random.Range(0, 2) gives 0 or 1, so each bubble sound has an even chance.
		if (UnityEngine.Random.Range (0, 2) == 1) {
			SOQ_SoundManager.getSoundManager ().playSoundEffect ("SOQ_" + "bubble_01");
		} else {
			SOQ_SoundManager.getSoundManager ().playSoundEffect ("SOQ_" + "bubble_02");
		}
	}

	
}
