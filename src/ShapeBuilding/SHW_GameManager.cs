/*
 * Runs the shape building game: it parses level data from a text asset, builds each level's shapes
 * through a level handler and interface object, adds a random front scenery piece, queues the
 * level's audio and spawns flying objects over time. The saved index in PlayerPrefs picks the
 * starting level, and a one-shot flag can open the level menu instead, which calls
 * LoadLevelWithNumber back. LoadNextLevel does not advance the number itself, so UpdateCoreData
 * must run first or the same level loads again.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
using System.Collections;

public class SHW_GameManager : MonoBehaviour
{
	/// <summary>
	/// Highest level index: UpdateCoreData wraps anything above it to 0, so indexes 0 to 15 are
	/// used.
	/// </summary>
	private const int TOTAL_LEVELS = 15;
	
	public TextAsset LevelsDataPlist;
	
	private SHW_Parser _plistParser;
	
	private SHW_LevelHandler _levelHandler;
	
	public GameObject _interfaceGameObject;
	
	public GameObject _MenuObject;
	
	private SHW_InterfaceObjects _InterfaceObjects;
	
	private ArrayList _shapesBoundingBox;
	
	private int currentCategoryID = 53;
	
	private string currentCategoryName = "Shape Building";
	
	private int _currentLevelNumber  ;
	
	public  int CurrentLevelNumber{
		get{
			return _currentLevelNumber;
		}
	}
	
	private GameObject currentFrontElement;
	
	public GameObject frontLayerParent;
	
	private int currentQuestionindex;
	public int QuestionPlayed{
		get{
			return currentQuestionindex;
		}
	}
	private bool isMenuVisible;
	
	// flying object 
	
	private GameObject currentFlyingObject;
	
	private bool isFirstFlyingObject = true;
	
	public CoreDataManager coreManager {get; set;}
	
	//data
	public AudioQueue audioqueue;
	
	private Hashtable allCategoriesCoreData;
	
	
	// Use this for initialization
	void Start () {
		// GetInt gives 0 when the key has never been saved, so a first run starts at level 0.
		_currentLevelNumber = PlayerPrefs.GetInt("ShapeBuildingIndex");
		
		_plistParser = new SHW_Parser(LevelsDataPlist.text);
		
		_MenuObject.SetActive(false);
		
		_levelHandler = new SHW_LevelHandler(_plistParser);	
		
		_InterfaceObjects = _interfaceGameObject.GetComponent<SHW_InterfaceObjects>();
		_InterfaceObjects.SetGameManager(this);
		// The flag is reset before showing the menu, so it opens the menu only once each time it
		// is set.
		if(PlayerPrefs.GetInt("ShapeBuildingFromMenu") == 1)
		{
			PlayerPrefs.SetInt("ShapeBuildingFromMenu", 0);
			_MenuObject.SetActive(true);
			showMenu();
			return;
		}
		LoadLevel();
	}
	
	public void showMenu()
	{
		SHW_Menu menuSc = _MenuObject.GetComponent<SHW_Menu>();
		menuSc.currentLevelPlayed  = _currentLevelNumber;
		menuSc.ISCategoryComplete = false;
		menuSc.CreateMenuWithShapes(_plistParser.GetDataForMenu());
		
		menuSc.parentManager = this;
		
		isMenuVisible = true;
	}
	
	public void LoadLevelWithNumber(int levelindex)
	{
		isMenuVisible = false;
		
		_currentLevelNumber = levelindex;
		
		_MenuObject.SetActive(false);
		
		// A fresh level handler is made for the chosen level, and the interface is relinked before
		// LoadLevel uses both.
		_levelHandler = new SHW_LevelHandler(_plistParser);	
		
		_InterfaceObjects = _interfaceGameObject.GetComponent<SHW_InterfaceObjects>();
		_InterfaceObjects.SetGameManager(this);
		
		LoadLevel();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// coroutine that spawns a random flying object after a delay
	
	IEnumerator FlyingObjects()
	{
		// The first object waits 15 s, later ones 30 s. Each LoadLevel starts another run of this
		// coroutine, and currentFlyingObject keeps only the latest spawn.
		if(isFirstFlyingObject)
		{
			yield return new WaitForSeconds(15);
		}
		else
		{
			yield return new WaitForSeconds(30);
		}
		
		isFirstFlyingObject = false;
		int RandomFlyingObjectNo =UnityEngine.Random.Range(0,4);
		switch(RandomFlyingObjectNo)
		{
			case 0:
				currentFlyingObject = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/FlyingObjects/Plane/SHW_PlanePrefab"));
				break;
			case 1:
				currentFlyingObject = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/FlyingObjects/Satellite/SatellitePrefab"));
				break;
			case 2:
				currentFlyingObject = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/FlyingObjects/AlienShip/AlienshipPrefab"));
				break;
			default:
				currentFlyingObject = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/FlyingObjects/Rocket/RocketPrefab"));
				break;
		}
	}
	public GameObject menuButton;
	/// <summary>
	/// Loads teh randomly generated level of shapes 
	/// To load the level we need 
	/// 1. Front layer element 
	/// 2. Shapes
	/// 3. A backGround audio clip 
	/// </summary>
	private void LoadLevel()
	{
		menuButton.SetActive(true);
		
		
		_levelHandler.LoadLevelNumberWithData(getLevelNumberToLoad(),_plistParser.GetDataForLevelNumber(getLevelNumberToLoad()));	
		
		_InterfaceObjects.CreateShapes(_levelHandler.GetCurrentUsedShapesList());
		
		_InterfaceObjects.currentShapeName = _levelHandler.currentShapeName;
		int RandomFrontLayerElement =UnityEngine.Random.Range(0,4);
		switch(RandomFrontLayerElement)
		{
			case 0:
				currentFrontElement = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer1/Tree/TreePrefab"));
				// Local position is set before parenting, so the piece sits at the world origin
				// and keeps that world position when moved under frontLayerParent.
				currentFrontElement.transform.localPosition = Vector3.zero;
				break;
			case 1:
				currentFrontElement = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer1/SnowTree/SnowTreePrefab"));
				currentFrontElement.transform.localPosition = Vector3.zero;
				break;
			case 2:
				currentFrontElement = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer1/GreenTree/GreenTreePrefab"));
				currentFrontElement.transform.localPosition = Vector3.zero;
				break;
			default:
				currentFrontElement = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Layer1/House/HouseMainPrefab"));
				currentFrontElement.transform.localPosition = Vector3.zero;
				break;
		}
		currentFrontElement.transform.parent = frontLayerParent.transform;
		// Counts levels loaded in this session, read through QuestionPlayed.
		currentQuestionindex++;
		
		Debug.Log("total = " + currentQuestionindex);
		
		audioqueue.AddToQueue(_levelHandler.getClipList());
		// The queued clips start 1.5 s after the level is built.
		audioqueue.Invoke("PlayQueue",1.5f);
		StartCoroutine(FlyingObjects());
	}
	
	private int getLevelNumberToLoad ()
	{
		return _currentLevelNumber;
	}
	
	public void LoadNextLevel()
	{
		// Destroying the front piece also lets it clean up, such as the tree piece removing its
		// background piece. The level number is not changed here.
		Destroy(currentFrontElement);
		currentFrontElement = null;
		_levelHandler.ClearAllDataOfCurrentLevel();
		LoadLevel();
	}
	
	public void UpdateCoreData(string shapeName,bool isSolved)
	{
		// Saved progress moves only when the current level is the saved one, so replaying an
		// earlier level from the menu advances play but not the stored index. Example: at level 15
		// the number becomes 16, which wraps to 0.
		if(UnityEngine.PlayerPrefs.GetInt("ShapeBuildingIndex") == _currentLevelNumber)
		{
			_currentLevelNumber++;
			if(_currentLevelNumber>TOTAL_LEVELS)
			{
				_currentLevelNumber = 0;
			}
			UnityEngine.PlayerPrefs.SetInt("ShapeBuildingIndex",_currentLevelNumber);
		}
		else
		{
			_currentLevelNumber++;
			if(_currentLevelNumber>TOTAL_LEVELS)
			{
				_currentLevelNumber = 0;
			}
		}
	}
	
	/// <summary>
	/// Truncates toward zero for float and double, so 2.9 gives 2 and -2.9 gives -2; null gives 0.
	/// Any other boxed type makes the last cast throw InvalidCastException.
	/// </summary>
	public int GetAsInt (object theObject) {
		if (theObject == null) {
			return 0;
		}
		if (theObject.GetType () == typeof (int)) {
			return ((int)theObject);
		} 
		if (theObject.GetType () == typeof (long)) {
			return (int)((long)theObject);
		} 
		if (theObject.GetType () == typeof (float)) {
			return (int)((float)theObject);
		} 
		if (theObject.GetType () == typeof (double)) {
			return (int)((double)theObject);
		} 

		// something has gone wrong ;)
		return (int)theObject;
	}
	
	/// <summary>
	/// This methods sets the button state 
	/// </summary>
	public void SetMenuButtonStat(bool value)
	{
		menuButton.SetActive(value);
	}
	
	// calls the end animation of the layer3 element
	public void playAnimationEndOfLayer3()
	{
		// Needs a loaded level, since currentFrontElement is unset before the first LoadLevel; the
		// tree piece forwards this to its background piece as DisappearAnimation.
		currentFrontElement.SendMessage("PlayLayer3EndAnimation");
	}
}
