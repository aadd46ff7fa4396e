/*
 * Runs one scene's level loop. Start parses the Plist text into SOA_DataHandler, spawns the ship
 * prefab and builds a SOA_LevelHandler for the current level. Each frame, Update asks the level
 * handler whether the level is complete from the bounds of the ship's top and body colliders. On
 * success it plays the end animation, sails the ship off to the right, then shows a star-rated end
 * screen with voice-overs. Taps, menu toggling, idle prompts and tutorial hints run on
 * FingerGestures events, Invoke timers and coroutines, while the public MovingStarted,
 * incrementMovesCount and MovingStoped pause completion checks and count moves for scoring.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SOA_GameManager : MonoBehaviour {

		
	/// <summary>
	/// ShowLevelEndScreen picks the banner by star count: 1 gives WellDone, 2 gives NiceJob, and
	/// any other value gives GreatJob.
	/// </summary>
	private const string PrefabWellDonePath = "SOA/SuccessScreen/Prefab/WellDone";
	private const string PrefabGreatJobPath = "SOA/SuccessScreen/Prefab/GreatJob";
	private const string PrefabNiceJobPath = "SOA/SuccessScreen/Prefab/NiceJob";
	private const string PrefabStar1 = "SOA/SuccessScreen/Prefab/SuccessStar1";
	private const string PrefabStar2 = "SOA/SuccessScreen/Prefab/SuccessStar2";
	private const string PrefabStar3 = "SOA/SuccessScreen/Prefab/SuccessStar3";
	/// <summary>
	/// Numbered clips are loaded by appending an integer to this prefix, so 7 gives "SHW_number_7".
	/// The prefix is used for spoken object counts and move counts.
	/// </summary>
	private const string numbersVoiceOverPath = "SOA/Sounds/Numbers/SHW_number_";
    private const string animObjectsPrefabPath = "SOA/Environment/AnimatedObjectsPrefabs/";

	//=======special for ship and water =======
	const string _shipPrefabsPath = "SOA/Ship/";
		/// <summary>
		/// Parent of the end-screen banner and stars. It is created lazily at z -50 and destroyed
		/// by LoadNextLevel after its delay.
		/// </summary>
		GameObject _LevelEndScreenObject;
  public	TextAsset Plist;
	/// <summary>
	/// Both are reassigned from the "tuggy" child of each new ship instance and set to null by
	/// ClearPreviousLevel. While they are null, Update skips the completion test.
	/// </summary>
	public GameObject _shipTopCollider,
				_shipBodyCollider;
	public GameObject ShipGameObjectPrefab,RightWallGameObject;
	//==================
	public GameObject _MenuObject;

	GameObject ShipGameObject;
	SOA_Ship shipScript ;
	SOA_DataHandler _dataHandler;
	SOA_LevelHandler _levelHandler;
	/// <summary>
	/// Gates the per-frame completion test. It is true after a level loads or a move stops, and
	/// false while something moves or once completion is found.
	/// </summary>
	bool checkForLevelCompletion = false;
	/// <summary>
	/// StartLevelEndAnimation sets this after its 2 second wait. While it is true, Update drives
	/// the ship right until its x passes 25.
	/// </summary>
	bool startShipanimation=false;
	/// <summary>
	/// Holds the level objects not yet inside the ship. checkLevelObjectsAddedInTuggy removes
	/// entries, and playTutorialAnimation demonstrates a random remaining one.
	/// </summary>
	ArrayList levelObjForTutorial;
	private int _totalObjects = 0;
	/// <summary>
	/// Raised by incrementMovesCount, reset in ClearPreviousLevel, and compared with _totalObjects
	/// in calculateStarCountResult.
	/// </summary>
	public int _totalMoves { get; private set; }
	public GameObject tutorialLayer;

	GameObject birdy;
	GameObject fish;


	private int _starCount;
	private int _LevelNumber;

	/// <summary>
	/// Counts levels finished in this session. Once it reaches the teacher frequency for the
	/// current category, the end screen hands off to the next game instead of the next level.
	/// </summary>
	private int _questionPlayedCount = 0;
	//============ demo menu object
	public SOA_Menu _MenuScript;
	public GameObject _MenuButton;
	public GameObject _MenuBackButton;
	public GameObject _MenuPGIndicator;


	//=========for sound

	public AudioSource audioSource1,audioSource2;
	public AudioClip todo1,todo2a,todo2b, celebration, YouColledTreasureIn, Move, Moves;
	public AudioQueue audioQueue;
	GameObject baseWaterParticles;
	// for avoiding some weird touches that get registered if clicked

	public bool isTouchEnabled ;
	
	void OnEnable()
	{
		// Subscribing here and removing the handler in OnDisable keeps the static event from
		// calling a disabled manager.
		FingerGestures.OnFingerTap += FingerGestures_OnTFingerTap;

	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnTFingerTap;
	}
	void Start () {
		
		_totalMoves = 0;
		// The data handler must exist before LoadLevel, which reads currentLevel and level data
		// from it.
		_dataHandler = new SOA_DataHandler(Plist.text);

		LoadLevel();

		_MenuObject.SetActive(false);
		
		// The menu and back buttons share one position shifted by device offsets, so swapping
		// which one is active keeps the button in the same spot.
		float posY = getPosOF_Y_ToSetGameObjectAccordingToDevice(_MenuButton);
		float posX = getPosOF_X_ToSetGameObjectAccordingToDevice(_MenuButton);
		
		_MenuButton.transform.position = new Vector3(posX,posY,_MenuButton.transform.position.z);
		_MenuBackButton.transform.position = new Vector3(posX,posY,_MenuBackButton.transform.position.z);
		
		
		//===========================
		baseWaterParticles = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("SOA/SOA_ParticleEffect/Prefabs/SOS_base01")) as GameObject;
		// EnableMenu hides these particles and DisableMenu shows them again.
		baseWaterParticles.transform.position = new Vector3(0,-10,0);
		
	}
	void Update()
	{
		if (checkForLevelCompletion && _shipBodyCollider!=null && _shipTopCollider != null) {
			// The test is switched off and touch is disabled before the coroutine starts, so this
			// branch runs only once per level.
			if (_levelHandler.isLevelCompleted(_shipBodyCollider.renderer.bounds,_shipTopCollider.renderer.bounds)) {
				Debug.Log("check for level completion");
				checkForLevelCompletion = false;
				isTouchEnabled = false;
				StartCoroutine(StartLevelEndAnimation());
			} else {
				// While the level is unfinished, each frame removes at most one object that has
				// entered the ship.
				checkLevelObjectsAddedInTuggy();	
			}
		}
		if (startShipanimation) {
			// The velocity (20,1) is reapplied every frame until x passes 25. The flag is cleared
			// first, so the end screen is shown once.
			ShipGameObject.rigidbody2D.velocity = new Vector2(20,1);
			if (ShipGameObject.transform.position.x>25.0f) {
				startShipanimation = false;
				ShowLevelEndScreen();
			}
		}
	}
	/// <summary>
	/// Tests the centre of each object's renderer bounds against either collider's renderer bounds.
	/// It removes the first match and stops at once, because RemoveAt shifts the later indices.
	/// </summary>
	void checkLevelObjectsAddedInTuggy () {
		
		for(int i=0;i<levelObjForTutorial.Count;i++)
		{
			GameObject levelObj = (GameObject)levelObjForTutorial[i];
			if(_shipBodyCollider.renderer.bounds.Contains(levelObj.renderer.bounds.center)
				 || _shipTopCollider.renderer.bounds.Contains(levelObj.renderer.bounds.center))
			{
				levelObjForTutorial.RemoveAt(i);
				break;
			}
		}		
		
	}

	/// <summary>
	/// Reschedules itself every 10 seconds and spawns a bird or fish only when its field is null,
	/// so neither is duplicated. The integer Range(0,2) returns 0 or 1, giving the octafish for 0
	/// and the orange fish for 1.
	/// </summary>
	public void addAnimatedEnvrionmentObjects()
	{
		int random = UnityEngine.Random.Range(0,2);
		if(birdy == null )
		{
			birdy = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(animObjectsPrefabPath+"AnimatedBirdy"), new Vector3(20,7.5f,-1.0f), Quaternion.identity) as GameObject;
		}
		if(fish == null)
		{
			if(random == 0)
			{
				fish = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(animObjectsPrefabPath+"AnimatedOctaFish"), new Vector3(0,0.0f,0.5f), Quaternion.identity) as GameObject;
			} else {
				fish = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(animObjectsPrefabPath+"AnimatedOrangeFish"), new Vector3(20,-7.5f,0.5f), Quaternion.identity) as GameObject;
			}
		}
		// Cancelling before Invoke leaves a single pending call even when LoadLevel has also
		// scheduled one.
		CancelInvoke("addAnimatedEnvrionmentObjects");
		Invoke("addAnimatedEnvrionmentObjects",10.0f);		
	}
	/// <summary>
	/// The ship script drops kinematic mode, stops idling and counts its star. After 2 seconds,
	/// physics runs with zero gravity and the right wall is switched off so the push from Update
	/// can carry the ship off-screen.
	/// </summary>
	IEnumerator StartLevelEndAnimation () {
		shipScript = ShipGameObject.GetComponent<SOA_Ship>();
		shipScript.disableIsKinematicOfShipBody();
		shipScript.StopIdleAnimation();
		shipScript.incrementStarCountWhenLevelDone();
		yield return new WaitForSeconds(2.0f);
		startShipanimation = true;
		shipScript.enableWaterStreamWhenLevelDone();
		ShipGameObject.rigidbody2D.gravityScale = 0.0f;
		ShipGameObject.rigidbody2D.isKinematic = false;
		Animator shipanimatior = ShipGameObject.GetComponent<Animator>();
		shipanimatior.SetBool("LevelEnded",true);	
		RightWallGameObject.SetActive(false);

	}
	void ShowLevelEndScreen () {
		
		// The star count must be computed first, so IncrementLevel stores the same value that
		// picks the banner and stars.
		calculateStarCountResult();
		// show end screen animation
		IncrementLevel();
			StopIdleSoundTimer();
			if (_LevelEndScreenObject == null) {
				 _LevelEndScreenObject = new GameObject("LevelEndScreen");

				_LevelEndScreenObject.transform.position = new Vector3(0,0,-50);
				
			}
			string prefabPathURL;


			
			switch (_starCount) {
				case 1:
					prefabPathURL = PrefabWellDonePath;
					break;
				case 2:
					prefabPathURL = PrefabNiceJobPath;
					break;
				default:
					prefabPathURL = PrefabGreatJobPath;
					break;
			}
			GameObject EndScreenObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(prefabPathURL)) as GameObject;
			EndScreenObject.transform.position = new Vector3(0,0,-9);
			
			EndScreenObject.transform.parent = _LevelEndScreenObject.transform;
			
			// One, two or three star prefabs are parented under the end-screen root to match
			// _starCount, which calculateStarCountResult always sets to 1, 2 or 3.
			if (_starCount == 3) {
				GameObject _star1 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PrefabStar1)) as GameObject;
				GameObject _star2 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PrefabStar2)) as GameObject;
				GameObject _star3 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PrefabStar3)) as GameObject;
				
				_star3.transform.parent = _LevelEndScreenObject.transform;
				_star2.transform.parent = _LevelEndScreenObject.transform;
				_star1.transform.parent = _LevelEndScreenObject.transform;
				
			} else if (_starCount == 2) {
				GameObject _star1 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PrefabStar1)) as GameObject;
				GameObject _star2 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PrefabStar2)) as GameObject;

				_star2.transform.parent = _LevelEndScreenObject.transform;
				_star1.transform.parent = _LevelEndScreenObject.transform;
				
			} else {
				GameObject _star1 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PrefabStar1)) as GameObject;
				
				_star1.transform.parent = _LevelEndScreenObject.transform;
				
			}

			PlayFinaleVoiceOvers();
		 _questionPlayedCount++;
		 // With a frequency of 3, the first two completions load the next level after 5 seconds,
		 // and the third calls loadNextGameInLoop instead.
		 if(_questionPlayedCount < AGGameState.TeacherTabFrequencyForSkillID(_dataHandler.currentCategoryID))
		 {
			 StartCoroutine(LoadNextLevel(5.0f));	
		 }
		 else
		 {
			 Invoke("loadNextGameInLoop",5.0f);
		 }
		
	}

	void loadNextGameInLoop () {
		CancelInvoke("loadNextGameInLoop");
		AGGameState.loadNextGameInLoop(AGGameIndex.k_ShapeWorld_SenseOfSpace);
	}

	/// <summary>
	/// Silences idle prompts, removes any thought bubble and stops environment spawns before
	/// swapping to the menu and refreshing its stars and level number.
	/// </summary>
	void EnableMenu () {
		
		StopIdleSoundTimer();

		GameObject thoughtObj = GameObject.Find("ThoughtBubble");
		if(thoughtObj!=null) {
			Destroy(thoughtObj);
		}
		CancelInvoke("addAnimatedEnvrionmentObjects");
		baseWaterParticles.SetActive(false);
		_MenuButton.SetActive(false);
		_MenuBackButton.SetActive(true);
		_MenuObject.SetActive(true);
		_MenuPGIndicator.SetActive(true);
		
		_MenuScript.showMenuBackgroundElements();
		_MenuScript.CreateMenuObjects();
		
		UpdateMenuObjects();
		
	}
	
	void DisableMenu () {
		
		_MenuScript.hideMenuBackgroundElements();
		baseWaterParticles.SetActive(true);
		_MenuPGIndicator.SetActive(false);
		_MenuObject.SetActive(false);
		_MenuButton.SetActive(true);
		_MenuBackButton.SetActive(false);
	}
	
	void UpdateMenuObjects () {
		_MenuScript.UpdateMenuWithStarsAndLevelNumber(_dataHandler.GetCurrentLevelInCore(),_dataHandler.GetStarsForAllLevels());
	}
	
	/// <summary>
	/// Clears the old ship and level data, restores the right wall that the end animation turned
	/// off, and stores the chosen level. It hides the menu before LoadLevel, so PlayIntroSound
	/// finds the menu inactive and plays the intro.
	/// </summary>
	public void LoadLevelFromMenu (int levelNumber) {
		
		ClearPreviousLevel();
		
		RightWallGameObject.SetActive(true);
		
		_dataHandler.currentLevel = levelNumber;
		_dataHandler.setCurrentLevelToCore();
		DisableMenu();
		LoadLevel();
	}
	/// <summary>
	/// Unlike LoadNextLevel, this builds a new SOA_LevelHandler and also schedules environment
	/// spawns after 1 second.
	/// </summary>
	void LoadLevel () {

		isTouchEnabled = false;

		audioSource2.Play();
		
		ShipGameObject = Instantiate(ShipGameObjectPrefab) as GameObject;
		GameObject tuggy = ShipGameObject.transform.FindChild("tuggy").gameObject;
 		_shipTopCollider = tuggy.transform.FindChild("TopCollider").gameObject;
 		_shipBodyCollider = tuggy.transform.FindChild("BodyCollider").gameObject;
 		// The body collider gets a fixed local offset and scale on each new ship, and its bounds
 		// drive both the completion and tutorial checks.
 		_shipBodyCollider.transform.localPosition = new Vector3(-0.31f,0.45f,-2f);
 		_shipBodyCollider.transform.localScale = new Vector3(7,7.45f,1);
		
		shipScript = ShipGameObject.GetComponent<SOA_Ship>();
		
		_levelHandler = new SOA_LevelHandler(_dataHandler.currentLevel,_dataHandler.GetDataForLevelNumber());
		
		checkForLevelCompletion = true;
		
		shipScript.showWireFrameForLevelNumber(_dataHandler.currentLevel);
		shipScript.StartIdleAnimation();

		levelObjForTutorial = _levelHandler.getAllLevelObjects();
		_totalObjects = _levelHandler.TotalObjectsInCurrentLevel();
		
		StartCoroutine(PlayIntroSound(2));
		
		IdleSoundTimer();

		CancelInvoke("addAnimatedEnvrionmentObjects");
		Invoke("addAnimatedEnvrionmentObjects",1.0f);		

	}
	//=====================================
	IEnumerator LoadNextLevel (float waitTime) {

		// After the end-screen delay, removes the banner, rebuilds the ship and reuses the
		// existing level handler through LoadLevelWithData.
		yield return new WaitForSeconds(waitTime);
		if (_LevelEndScreenObject != null) {
			Destroy(_LevelEndScreenObject);
		}

		ClearPreviousLevel();

		isTouchEnabled = false;

		RightWallGameObject.SetActive(true);
		

		ShipGameObject = Instantiate(ShipGameObjectPrefab) as GameObject;
		GameObject tuggy = ShipGameObject.transform.FindChild("tuggy").gameObject;
 		_shipTopCollider = tuggy.transform.FindChild("TopCollider").gameObject;
 		_shipBodyCollider = tuggy.transform.FindChild("BodyCollider").gameObject;
 		_shipBodyCollider.transform.localPosition = new Vector3(-0.31f,0.45f,-2f);
 		_shipBodyCollider.transform.localScale = new Vector3(7,7.45f,1);
		shipScript = ShipGameObject.GetComponent<SOA_Ship>();

		_levelHandler.LoadLevelWithData(_dataHandler.currentLevel,_dataHandler.GetDataForLevelNumber());

		checkForLevelCompletion = true;

		audioSource2.Play();

		shipScript.showWireFrameForLevelNumber(_dataHandler.currentLevel);
		shipScript.StartIdleAnimation();
		
		levelObjForTutorial = _levelHandler.getAllLevelObjects();
		_totalObjects = _levelHandler.TotalObjectsInCurrentLevel();
		
		StartCoroutine(PlayIntroSound(2));
		
		IdleSoundTimer();

	}
	void enableTouch()
	{
		isTouchEnabled = true;
	}
	//======================================
	void ClearPreviousLevel () {
		// Runs before every new ship is created, so the move count and object total start from
		// zero.
		_totalMoves = 0;
		_totalObjects = 0;
		Destroy(ShipGameObject);
		_shipTopCollider = null;
		_shipBodyCollider = null;
		if (_levelHandler != null) {
			_levelHandler.ClearCurrentLevelData();
		}
	}
	/// <summary>
	/// With 8 objects, the thresholds are ceil(2)=2 and ceil(4)=4, so 10 moves or fewer give 3
	/// stars, 11 or 12 give 2, and 13 or more give 1. With 0 objects, both thresholds are 0.
	/// </summary>
	void calculateStarCountResult () {
		float oneStarThreshold = Mathf.Ceil(_totalObjects*0.25f);
		float twoStarThreshold = Mathf.Ceil(_totalObjects*0.5f);
		
		if (_totalMoves <= _totalObjects+oneStarThreshold) {
			_starCount = 3;
		} else if (_totalMoves <= _totalObjects+twoStarThreshold) {
			_starCount = 2;
		} else {
			_starCount = 1;
		}
	}
	
	void IncrementLevel () {
		
		_dataHandler.calculateResult(_starCount, _totalMoves);
		
	}
	
	
	float getPosOF_Y_ToSetGameObjectAccordingToDevice (GameObject obj) {
		float posY = obj.transform.position.y;
		// Moves the object down by 2.5% of the device height offset; the X version moves it right
		// by 2.5% of the width offset.
		posY -= (AGUtility.DeviceHeightOffset()*0.025f);
		return posY;
	}
	float getPosOF_X_ToSetGameObjectAccordingToDevice (GameObject obj) {
		float posX = obj.transform.position.x;
		posX += (AGUtility.DeviceWidthOffset()*0.025f);
		return posX;
	}


	//======================
	  void FingerGestures_OnTFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount )
		{
			if (!isTouchEnabled) {
				return;
			}
					
			// Only the menu and back buttons respond. Opening the menu pauses both audio sources,
			// and closing it resumes audioSource2.
			GameObject _obj = PickObject(fingerPos);
			
			if (_obj!=null) {
				if (_obj == _MenuButton) {
					audioSource2.Pause();
					audioSource1.Pause();
					EnableMenu();
				} else if (_obj == _MenuBackButton) {
					DisableMenu();
					audioSource2.Play();
				} 
			}
		}
  
  
  
  /// <summary>
  /// Uses a 3D Physics.Raycast from the main camera, so only objects with 3D colliders can be
  /// picked. It returns the first collider hit, or null.
  /// </summary>
  public static GameObject PickObject( Vector2 screenPos )
  {
    Ray ray = Camera.main.ScreenPointToRay( screenPos );
    RaycastHit hit;
    if( Physics.Raycast( ray, out hit ) )
    {
      return hit.collider.gameObject;
    }
  
    return null;
  }


	//=============otherStuffs
  //=====================
   	
   	public IEnumerator PlayIntroSound (float waitTime) {
   		
		yield return new WaitForSeconds(waitTime);
   		// Levels 1 to 4 show a tutorial after 1 second and enable touch after 5 seconds, while
   		// other levels enable touch at once.
   		if(_dataHandler.currentLevel >=1 && _dataHandler.currentLevel < 5) {
   			Invoke("playTutorialAnimation", 1.0f);
   			Invoke("enableTouch",5.0f);
   		} else {
   			enableTouch();
   		}
   		if(!_MenuObject.activeSelf) {
   			int random = UnityEngine.Random.Range(0,100);
			if(random < 50) {
				audioSource1.clip = todo1;
				audioSource1.Play();   				
   			} else{
   				audioQueue.AddToQueue(todo2a);
   				audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+_totalObjects) as AudioClip);
   				audioQueue.AddToQueue(todo2b);
   				audioQueue.PlayQueue();
   			}
   		}
   		
   	}

   	/// <summary>
   	/// 23 moves become 20 plus a last digit of 3, played as two number clips. 20 moves stay 20 with
   	/// no last digit, because only counts above 20 are split. 0 becomes 1 so the singular Move clip
   	/// is used.
   	/// </summary>
   	void PlayFinaleVoiceOvers () {
   		int movesCount = _totalMoves;
   		int lastDigit = 0;
   		if(_totalMoves > 20) {
   			movesCount = (_totalMoves/10)*10;
   			lastDigit = _totalMoves % 10;
   		}
   		if(movesCount == 0) {
   			movesCount = 1;
   		}
   		// The branch for 1 star omits the celebration clip, and the other branches prepend it. The
   		// move phrase is otherwise identical.
   		switch (_starCount) {
   			case 1:
   				if(lastDigit == 0) {
   					if(movesCount == 1) {
   						audioQueue.AddToQueue(YouColledTreasureIn);
	   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
	   					audioQueue.AddToQueue(Move);
   					} else {
   						audioQueue.AddToQueue(YouColledTreasureIn);
	   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
	   					audioQueue.AddToQueue(Moves);
   					}
   				}else {
   					audioQueue.AddToQueue(YouColledTreasureIn);
   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+lastDigit) as AudioClip);
   					audioQueue.AddToQueue(Moves);
   				}
   				break;
   			case 2:
   				if(lastDigit == 0) {
   					if(movesCount == 1) {
   						audioQueue.AddToQueue(celebration);
   						audioQueue.AddToQueue(YouColledTreasureIn);
	   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
	   					audioQueue.AddToQueue(Move);
   					} else {
   						audioQueue.AddToQueue(celebration);
   						audioQueue.AddToQueue(YouColledTreasureIn);
	   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
	   					audioQueue.AddToQueue(Moves);
   					}
   				}else {
   					audioQueue.AddToQueue(celebration);
   					audioQueue.AddToQueue(YouColledTreasureIn);
   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+lastDigit) as AudioClip);
   					audioQueue.AddToQueue(Moves);
   				}
   				break;
   			default:
   				if(lastDigit == 0) {
   					if(movesCount == 1) {
   						audioQueue.AddToQueue(celebration);
   						audioQueue.AddToQueue(YouColledTreasureIn);
	   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
	   					audioQueue.AddToQueue(Move);
   					} else {
   						audioQueue.AddToQueue(celebration);
   						audioQueue.AddToQueue(YouColledTreasureIn);
	   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
	   					audioQueue.AddToQueue(Moves);
   					}
   				}else {
   					audioQueue.AddToQueue(celebration);
   					audioQueue.AddToQueue(YouColledTreasureIn);
   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+movesCount) as AudioClip);
   					audioQueue.AddToQueue(LoadLocalGame.getAssetAccordingToAvailableResource(numbersVoiceOverPath+lastDigit) as AudioClip);
   					audioQueue.AddToQueue(Moves);
   				}
   				break;
   		}
   		audioQueue.PlayQueue();
   	}

   	void cancelTutorial () {
   		SOA_TutorialLayer _tutorialLayer = tutorialLayer.GetComponent<SOA_TutorialLayer>();
		_tutorialLayer.destroyTutorialObj();
   	}

   	void StopIdleSoundTimer () {
   		// Stopping idle prompts also removes any running tutorial object.
   		cancelTutorial();
		CancelInvoke("PlayIdleSound");
	}

	void IdleSoundTimer () {
		// The first delay and the repeat interval are the same random value between 10 and 20
		// seconds.
		float randomTime = 10 + UnityEngine.Random.Range(0.0f,10.0f);
		InvokeRepeating("PlayIdleSound",randomTime,randomTime);
	}

	void _showThoughBubble() {
		// The lookup by name keeps a second thought bubble from being created.
		GameObject thoughtObj = GameObject.Find("ThoughtBubble");
		if(thoughtObj==null) {
			shipScript.ShowThoughtBubble(_dataHandler.currentLevel);
		}
	}

	void playTutorialAnimation () {
		SOA_TutorialLayer _tutorialLayer = tutorialLayer.GetComponent<SOA_TutorialLayer>();
		if(_tutorialLayer.isPlayingTutorial) return;
		ArrayList positions = new ArrayList();
		// Animates a random remaining object from its position at z -1 toward the fixed point
		// (-7.5, 0, -5).
		GameObject levelObj = (GameObject)levelObjForTutorial[UnityEngine.Random.Range(0,levelObjForTutorial.Count)];
		Vector3 fromObj = levelObj.transform.position;
		fromObj.z = -1f;
		positions.Add(fromObj);
		Vector3 moveTo = new Vector3(-7.5f,0,-5);
		positions.Add(moveTo);
		_tutorialLayer.positions = positions;
		_tutorialLayer.objPref = levelObj;
		_tutorialLayer.playTutorial();
	}

	void PlayIdleSound () {
		// Levels below 5 get a tutorial and levels 5 to 10 get a thought bubble at once. Levels 11
		// to 16 get one after a rescheduled 20 seconds, and higher levels hear only the voice
		// prompt.
		if(_MenuObject.activeSelf) return;
		audioSource1.clip = todo1;
		audioSource1.Play();
		
		if(_dataHandler.currentLevel < 5) {
			Invoke("playTutorialAnimation",1.0f);
		}
		else if(_dataHandler.currentLevel >=5 && _dataHandler.currentLevel <= 10){
			_showThoughBubble();
		} else if(_dataHandler.currentLevel > 10 && _dataHandler.currentLevel <= 16) {
			CancelInvoke("_showThoughBubble");
			Invoke("_showThoughBubble",20.0f);
		}
		
	}

	public void MovingStarted (Vector3 tapPosition) {

		GameObject tapParticle = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("SOA/SOA_ParticleEffect/Prefabs/SOS_tap01")) as GameObject;
		tapParticle.transform.position = tapPosition;
		// The particle is destroyed after its system duration. Idle prompts and completion checks
		// pause while the move lasts.
		Destroy(tapParticle,tapParticle.particleSystem.duration);
		
		StopIdleSoundTimer();
		checkForLevelCompletion = false;
	}

	public void incrementMovesCount () {
		_totalMoves++;
	}


	public void MovingStoped (Vector3 tapPosition) {
		// Restarts the idle prompts and completion checks once movement ends, then plays an emerge
		// effect at the tap position.
		IdleSoundTimer ();
		checkForLevelCompletion = true;

		GameObject emergeParticle = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("SOA/SOA_ParticleEffect/Prefabs/SOA_emerge01")) as GameObject;
		emergeParticle.transform.position = tapPosition;
		Destroy(emergeParticle,emergeParticle.particleSystem.duration);
	}	
	
}
