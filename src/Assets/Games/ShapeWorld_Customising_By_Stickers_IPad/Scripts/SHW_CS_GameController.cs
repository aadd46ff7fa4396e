/*
 * Runs a sticker-decorating scene. It loads sticker sprite sheets and level data, builds a
 * randomised backdrop for the current shape and plays an intro animation, then lets the player
 * place, drag, reorder and bin stickers. Touch arrives through static FingerGestures events
 * subscribed in OnEnable; each tap or drag raycasts to a collider and matches its name or tag
 * against the buttons, menu handle, environment collider and stickers. The isTouchEnabled flag
 * gates most input: it is cleared during the intro and the screenshot sequence and set again by
 * tween completion callbacks. The next button clears the stickers, advances the data manager's
 * level and rebuilds the scene; the camera button captures the screen, saves it and animates the
 * result away.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Main ‘game controller’ for the game. Responsible for:
/// 	• managing the overall flow of the game
/// 	• passing tasks to other controllers
/// </summary>
public class SHW_CS_GameController : MonoBehaviour
{

	public GameObject envrionmentObj; /** Main game object that contain backgound, foreground, shape, bin, shape menu **/
	public GameObject skyObj; /** Backgound object **/
	public GameObject foregroundObj; /** Foreground object **/
	public GameObject backgroundObj; /** Background object **/
	public GameObject shapeObj; /** Shape object **/
	public GameObject dustBinObj; /** Rubbish bin for delete stickers **/ 
	public GameObject stickerMenuObj; /** Shape where all sticker icons are present **/
	public GameObject stickerMenuHandle; /** Shape menu handle that will be used to slide-in and slide-out the menu **/
	public GameObject cameraButton; /** Camera button that will be use to take screenshot **/
	public GameObject nextButton; /** Next button that will be use to change the shapes **/ 
	public GameObject envCollider; /** This wall is use to close menu **/
	/// <summary>
	/// Replaced by a fresh instance each time addChildInfo runs for a screenshot, and parented to
	/// the screenshot frame so it is destroyed along with it.
	/// </summary>
	public GameObject childInfo;
	
	/// <summary>
	/// Read by the tap, drag and finger-down handlers. The open and close animations set it when
	/// they start; deleteMaskOnScreenWhenSliderMenu sets it to closed when a close tween ends.
	/// </summary>
	public SliderMenuStates menuStates = SliderMenuStates.isClose; /** Menu is close at game start **/
	
	/// <summary>
	/// Created per screenshot in takeScreenShot and destroyed in destroyScreenShot; screenShot is
	/// its child named ScreenShot, which displays the captured image.
	/// </summary>
	private GameObject screenShotFrame;
	private GameObject screenShot;

	/// <summary>
	/// Holds the captured frame from ScreenshotEncode until destroyScreenShot destroys it.
	/// </summary>
	private Texture2D texture;
	
	public string shapeName = string.Empty; /** Name of shape **/
	public List<AudioClip> listOfClips = new List<AudioClip>(); /** List of voices **/
	public List<GameObject> stickersList = new List<GameObject>(); /** Stickers list **/
	/// <summary>
	/// Maps a sticker id (the third underscore-separated part of an icon frame name) to its sticker
	/// type string. createStickersFromPlist fills it; it is read when a sticker is created or
	/// tapped.
	/// </summary>
	private Hashtable stickerTypeData = new Hashtable();

	/// <summary>
	/// Together with menuRightLimit, bounds the menu's x while its handle is dragged. The
	/// environment is placed at the finger x minus menuRightLimit, so at x 585 it sits at 0.
	/// </summary>
	private float menuLeftLimit = 115f; /** This value define the left limit of menu in world units **/
	private float menuRightLimit = 585f; /** Right limit are define in world units **/
	/// <summary>
	/// When a new sticker would go past this count, createASticker destroys the oldest one first.
	/// </summary>
	private int stickerLimit = 20; /** Limit of stickers that can be place in environment **/
	
	/** Variable use to deal with multi-touch **/
	private int dragFingerIndex = -1;
	
	private SHW_CS_DataManager dataManager;
	
	/// <summary>
	/// Cleared by the intro and by the camera button; set again by enableTouch and
	/// destroyScreenShot.
	/// </summary>
	private bool isTouchEnabled = false; /** Enable touch after animation or process are complete */
	
	private string iconSheetName;
	private string stickersSheetName;

	private bool isTweenPlaying = false;
	
	//Drag and drop related objects
	private GameObject draggedObj;
	private GameObject skewObj;
	/// <summary>
	/// The handle's world position when a drag on it starts; drag end compares it with the handle's
	/// final position to choose open or close.
	/// </summary>
	private Vector3 menuStartDragPos;
	private Vector3 orgObjPosition;
	
	/// <summary>
	/// Holds the last sticker controller looked up; each sticker creation or animation overwrites
	/// it.
	/// </summary>
	private SHW_CS_Sticker stickerCtrl;

	//Required limits while drag and drop stickers
	private float xLimit_Right = 625;
	/// <summary>
	/// These four bounds are tested against the finger's world position, not the sticker's. While
	/// the finger is outside them, the sticker stays where it was.
	/// </summary>
	private float yLimit_Top = 350;
	private float xLimit_Left = -625;
	private float yLimit_Bottom = -350;

	/// <summary>
	/// Finger-to-container offset captured at drag start, so the sticker keeps its grip point
	/// instead of snapping its origin to the finger.
	/// </summary>
	private float xOffset;
	private float yOffset;

	/// <summary>
	/// Limits the menu slide-out to the first intro after the object is enabled; OnDisable clears
	/// it.
	/// </summary>
	private bool hasIntroAnimPlayedOnce = false;
	
	/// <summary>
	/// Order matters here. The sprite sheets must be in the frame cache before stickers are built,
	/// and level data must be fetched before setupGameEnvironment reads dataManager.shapeName.
	/// </summary>
	void Awake ()
	{
		hasIntroAnimPlayedOnce = false;

		loadSheetsForStickers ();
		
		dataManager = new SHW_CS_DataManager (AGGameIndex.k_ShapeWorld_Stickers, 0, null);
		
		dataManager.fetchLevelData ();
		
		setupGameEnvironment ();
	}
	
	/// <summary>
	/// Lays out the menu, bin and buttons from the camera's landscape width. For example, a width
	/// of 1024 puts the menu at x 457, the bin at -452 and both buttons at 465.
	/// resetEnvrionmentPositions and the menu close tweens reuse the same formulas.
	/// </summary>
	void Start ()
	{
		float camSize = AGUtility.LandscapeUnityWidthWithFullCamera();
		stickerMenuObj.transform.localPosition = new Vector3(camSize/2 - 55,0,-250);
		dustBinObj.transform.localPosition = new Vector3(60 - camSize/2,dustBinObj.transform.localPosition.y,dustBinObj.transform.localPosition.z);
		cameraButton.transform.localPosition = new Vector3(camSize/2 - 47,cameraButton.transform.localPosition.y,cameraButton.transform.localPosition.z);
		nextButton.transform.localPosition = new Vector3(camSize/2 - 47,nextButton.transform.localPosition.y,nextButton.transform.localPosition.z);

		// Gives each button a half-transparent white highlight with collider handling.
		AGButtonStateColor cameraButtonStateColor = (AGButtonStateColor) cameraButton.AddComponent<AGButtonStateColor>();
		cameraButtonStateColor.highlightColor = new Color(1, 1, 1, 0.5f);
		cameraButtonStateColor.hasCollider = true;

		AGButtonStateColor nextButtonStateColor = (AGButtonStateColor) nextButton.AddComponent<AGButtonStateColor>();
		nextButtonStateColor.highlightColor = new Color(1, 1, 1, 0.5f);
		nextButtonStateColor.hasCollider = true;
	}

	/// <summary>
	/// Load sheet that contain sticker icons to place on sticker menu and actual sticker object to render.
	/// </summary>
	void loadSheetsForStickers ()
	{
		// Load stick icons to display on menu.
		iconSheetName = "SHW_CustomisingByStickers/StickerSheets/SHW_CS_StickerIcons";
		// Icons built by createStickersFromPlist take their frames from this sheet, so it must be
		// loaded before them.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (iconSheetName + "_DB");

		//Load actual sticker object for render in environment.
		stickersSheetName = "SHW_CustomisingByStickers/StickerSheets/SHW_CS_Stickers";
		// Sticker sprites placed in the scene by createASticker come from this second sheet.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile (stickersSheetName + "_DB");
	}

	/// <summary>
	/// This method is use to define environment on shape change.
	/// </summary>
	void setupGameEnvironment ()
	{
		// A fresh list replaces the old one. resetLevelObjects may have set it to null, so this
		// must run before anything adds a sticker.
		stickersList = new List<GameObject> ();

		shapeName = dataManager.shapeName;
		Debug.Log("ShapeName:" + shapeName);
		
		// The City layout hides the shape object, which also skips the shape's drop tween and
		// shadow in introAnimationOfEnvironment.
		if(shapeName == "City") {
			shapeObj.SetActive (false);
		}
		else {
			shapeObj.SetActive (true);
		}
		
		// Textures are set first, then positions reset to their off-screen starts, then the intro
		// tweens carry everything into place from those starts.
		randomSkyBackground ();
		randomGroundLayers ();
		resetEnvrionmentPositions ();
		introAnimationOfEnvironment ();
	}

	/// <summary>
	/// Change sky background on shape change
	/// </summary>
	void randomSkyBackground ()
	{
		string[] skyBkgList = {"ShapeWorld_Customising_Background01_iPad-hd", "ShapeWorld_Customising_Background02_iPad-hd", "ShapeWorld_Customising_Background03_iPad-hd"};

		// Integer Random.Range excludes its upper bound, so any of the indices 0 to 2 can be
		// picked.
		int randomSkyIndex = UnityEngine.Random.Range (0, skyBkgList.Length);

		(skyObj.renderer.material.mainTexture) = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.spritesPath + skyBkgList[randomSkyIndex]) as Texture2D;
	}

	/// <summary>
	/// Change backgound and foreground object on shape change
	/// </summary>
	void randomGroundLayers ()
	{
		string[] groundBkgList_A = {"ShapeWorld_Customising_layer2_iPad-hd", "ShapeWorld_Customising_layer2a_iPad-hd"};
		string[] groundBkgList_B = {"ShapeWorld_Customising_layer2-A_iPad-hd"};
		
		// Only Barn and City swap the ground layers; any other shape name keeps the textures
		// already on them.
		if(shapeName == "Barn") {
		
			int randomBackgroundIndex = UnityEngine.Random.Range (0, groundBkgList_A.Length);
			(backgroundObj.renderer.material.mainTexture) = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.spritesPath + groundBkgList_A[randomBackgroundIndex]) as Texture2D;				
			(foregroundObj.renderer.material.mainTexture) = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.spritesPath + "ShapeWorld_Customising_layer1_iPad-hd") as Texture2D;				
		}
		else if(shapeName == "City") {
		
			int randomBackgroundIndex = UnityEngine.Random.Range (0, groundBkgList_B.Length);
			(backgroundObj.renderer.material.mainTexture) = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.spritesPath + groundBkgList_B[randomBackgroundIndex]) as Texture2D;				
			(foregroundObj.renderer.material.mainTexture) = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.spritesPath + "ShapeWorld_Customising_layer1-A_iPad-hd") as Texture2D;
		}
	}
	
	// Move menu from initial open position to close position at game start.
	void openSliderMenuAnim ()
	{
		// On the first intro after enable, the menu slides out to twice environmentX and back. For
		// example, a width of 1024 gives environmentX -21 and a target x of -42. The buttons are
		// hidden during the slide and shown again in closeSliderMenuAnim; later calls only
		// re-enable touch.
		float camSize = AGUtility.LandscapeUnityWidthWithFullCamera();
		float environmentX = camSize/2 - 533;
		Vector3 menuPos = new Vector3 (environmentX * 2, 0, -250);

		if (!hasIntroAnimPlayedOnce) {

			changeActiveStatusOfIcons (false);
			iTween.MoveTo (stickerMenuObj, iTween.Hash ("delay", 0.5f, "position", menuPos, "time", 0.5f, "oncomplete", "closeSliderMenuAnim", "oncompletetarget", gameObject));
		} else {
			
			enableTouch ();
			return;
		}
	}

	/// <summary>
	/// Hide menu after slide-in animation completed
	/// </summary>
	void closeSliderMenuAnim ()
	{
		// Returns the menu to its closed x (width / 2 - 55). Touch is enabled only when this tween
		// finishes, so no input arrives mid-slide.
		float camSize = AGUtility.LandscapeUnityWidthWithFullCamera();
		Vector3 menuPos = new Vector3 (camSize/2 - 55, 0, -250);
		iTween.MoveTo (stickerMenuObj, iTween.Hash ("position", menuPos, "time", 0.5f, "oncomplete", "enableTouch", "oncompletetarget", gameObject));

		changeActiveStatusOfIcons (true);
	}
	
	// Enable touch when intro animation is complete
	void enableTouch ()
	{
		// Called as a tween completion target or directly from openSliderMenuAnim. Marking the
		// intro as played makes later shape changes skip the slide.
		isTouchEnabled = true;
		
		if (!hasIntroAnimPlayedOnce) {
			hasIntroAnimPlayedOnce = true;
		}
	}
	
	/// <summary>
	/// Shows the shape's child named Shadow once the shape has landed; an inactive shape is left
	/// alone.
	/// </summary>
	void setShadowOfObject ()
	{
		if (shapeObj.activeSelf) {
			(shapeObj.transform.FindChild ("Shadow")).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// This method is use to change env. positions on shape changes
	/// </summary>
	void resetEnvrionmentPositions ()
	{
		// Puts the layers back at their start positions before the intro: the shape at y 650 above
		// the scene and the ground layers at y -450 below it. This gives the intro tweens a fixed
		// distance to cover.
		float camSize = AGUtility.LandscapeUnityWidthWithFullCamera();
		stickerMenuObj.transform.localPosition = new Vector3(camSize/2 - 55,0,-250);
		dustBinObj.transform.localPosition = new Vector3(60 - camSize/2,dustBinObj.transform.localPosition.y,dustBinObj.transform.localPosition.z);
		shapeObj.transform.localPosition = new Vector3 (0, 650, -10);
		backgroundObj.transform.localPosition = new Vector3 (0,-450,-2);
		foregroundObj.transform.localPosition = new Vector3 (0, -450, -5);
	}

	/// <summary>
	/// This method is use to animate background, env., shape during start
	/// </summary>
	void introAnimationOfEnvironment ()
	{
		// Input stays off until the menu slide chain ends in enableTouch.
		isTouchEnabled = false;
		// The background rises linearly to y 75 in 0.5 s. A second tween starting at 0.5 s bounces
		// it down to 0 in 0.3 s, which gives an overshoot.
		iTween.MoveTo (backgroundObj, iTween.Hash (
			"position", new Vector3 (backgroundObj.transform.position.x, 75, backgroundObj.transform.position.z),
			"time", 0.5f,
			"easetype", iTween.EaseType.linear));

		iTween.MoveTo (backgroundObj, iTween.Hash (
			"delay", 0.5f,
			"position", new Vector3 (backgroundObj.transform.position.x, 0, backgroundObj.transform.position.z),
			"time", 0.3f,
			"easetype", iTween.EaseType.easeOutBounce));

		// The foreground's arrival at y 0 after 0.3 s starts openSliderMenuAnim, and that chain
		// leads to enableTouch.
		iTween.MoveTo (foregroundObj, iTween.Hash ("position", new Vector3 (foregroundObj.transform.position.x, 0, foregroundObj.transform.position.z),
            "time", 0.3f, 
            "easetype", iTween.EaseType.linear,
            "oncomplete", "openSliderMenuAnim",
            "oncompletetarget", gameObject));

		// The bin moves to y -285, then after 0.3 s bounces to its rest y of -340.
		iTween.MoveTo (dustBinObj, iTween.Hash (
			"position", new Vector3 (dustBinObj.transform.position.x, -285, dustBinObj.transform.position.z),
			"time", 0.3f,
			"easetype", iTween.EaseType.linear));
		
		iTween.MoveTo (dustBinObj, iTween.Hash (
			"delay", 0.3f,
			"position", new Vector3 (dustBinObj.transform.position.x, -340, dustBinObj.transform.position.z),
			"time", 0.3f,
			"easetype", iTween.EaseType.easeOutBounce));

		if (shapeObj.activeSelf) {
			// The shape falls from y 650 to 0 after a 0.5 s delay with a 0.75 s bounce, and then
			// its shadow is shown.
			iTween.MoveTo (shapeObj, iTween.Hash ("delay", 0.5f, "position", new Vector3 (shapeObj.transform.position.x, 0, shapeObj.transform.position.z), 
               "time", 0.75f, 
               "easetype", iTween.EaseType.easeOutBounce, 
               "oncomplete", "setShadowOfObject", 
               "oncompletetarget", gameObject));
		}

		// The first idle voice plays after one second; idleVO then reschedules itself every 10 s.
		Invoke ("idleVO", 1.0f);
	}

	void OnEnable ()
	{
		// FingerGestures events are static, so handlers are added here and removed in OnDisable;
		// this stops a disabled controller from receiving touches.
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
		FingerGestures.OnTap += FingureGestures_OnTap;
		FingerGestures.OnFingerDown += FingerGesturesOnFingerDown;
		
	}
	
	void OnDisable ()
	{
		// Clearing the flag makes the next intro after re-enable play the menu slide again.
		hasIntroAnimPlayedOnce = false;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
		FingerGestures.OnTap -= FingureGestures_OnTap;
		FingerGestures.OnFingerDown -= FingerGesturesOnFingerDown;
	}

	/// <summary>
	/// Create sticker game objects from plist
	/// </summary>
	public ArrayList createStickersFromPlist ()
	{
		// allStickersList is a list of lists of Hashtables; each inner entry needs stickerImage
		// and stickerType keys.
		ArrayList levelStickerList = dataManager.allStickersList;
		ArrayList stickerObjectList = new ArrayList ();
		
		for (int index = 0; index < levelStickerList.Count; index++) {
			ArrayList listOfStickers = (ArrayList)levelStickerList [index];
			
			for (int listIndex = 0; listIndex < listOfStickers.Count; listIndex++) {
				
				Hashtable stickerDataObj = (Hashtable)listOfStickers [listIndex];
				
				string stickerImage = (string)stickerDataObj ["stickerImage"];
				
				// The id is the third underscore-separated part of the image name; for example, a
				// name with parts a_b_c_d yields c. A name with fewer than three parts makes the
				// index throw.
				string[] splitStickerId = stickerImage.Split ('_');
				
				string kStickerType = (string)stickerDataObj ["stickerType"];

				string stickerId = splitStickerId[2].ToString ();

				// Hashtable.Add throws on a repeated key, so each id must appear only once across
				// all the lists.
				stickerTypeData.Add (stickerId, kStickerType);
				
				// Drops the space before "sticker" in the name before it is used as the sprite's
				// frame name.
				stickerImage = stickerImage.Replace (" sticker", "sticker");
				
				GameObject stickerObj = null;
				
				// Icons are built from the icon sheet and tagged CS_StickerIcon, which tells them
				// apart from placed stickers tagged CS_Sticker.
				stickerObj = Cocos2DExtensions.CreateSpriteWithFrameName (stickerObj, stickerImage, stickerImage + ".png", iconSheetName, true, true);

				stickerObj.tag = "CS_StickerIcon";
				
				stickerObjectList.Add (stickerObj);
			}
		}
		
		return stickerObjectList;
	}
	
	/// <summary>
	/// Create GameObject and attach stickers to it
	/// </summary>
	public GameObject createASticker (string stickerName, string stickerImage)
	{
		// This local GameObject, named after the sticker, hides the component's own gameObject
		// property. It becomes the container that stickersList stores and that drags move.
		GameObject gameObject = new GameObject (stickerName);
		GameObject stickerObj = null;
		
		// When the list holds 20 entries, the else branch drops the oldest entry at index 0,
		// destroys it and this empty container, and calls itself. The list then has 19 entries, so
		// the second call builds the sticker.
		if (stickersList.Count < stickerLimit) {
			stickerObj = Cocos2DExtensions.CreateSpriteWithFrameName (stickerObj, stickerName, stickerImage + ".png", stickersSheetName, true, true);

			// Alpha is reset to 1 on the material colour; stickerDeleteAnimation later fades it to
			// near zero.
			stickerObj.SetShader ("Unlit/UnlitAlphaWithFade");

			Color stickerColor = stickerObj.renderer.material.color;
			stickerObj.renderer.material.color = new Color(stickerColor.r, stickerColor.g, stickerColor.b, 1.0f) ;

			stickerObj.tag = "CS_Sticker";
			// SHW_CS_Sticker plays the sticker's animation. A kinematic rigidbody with gravity off
			// is not moved by physics, which leaves positioning to the drag code and the tweens.
			stickerObj.AddComponent ("SHW_CS_Sticker");
			stickerObj.AddComponent ("Animation");
			stickerObj.AddComponent ("Rigidbody");
			stickerObj.rigidbody.isKinematic = true;
			stickerObj.rigidbody.useGravity = false;
			
			stickerObj.transform.parent = gameObject.transform;

			// Scans stickerTypeData linearly for a key equal to the sprite's name. On a match, the
			// controller receives that name and type and adjusts its anchor point; with no match,
			// those fields are not set here.
			foreach (DictionaryEntry entry in stickerTypeData) {

				string stickerId = (string) entry.Key;
				if(stickerId == stickerObj.name) {

					stickerCtrl = stickerObj.gameObject.GetComponent<SHW_CS_Sticker> ();
					
					stickerCtrl.stickerName = stickerId;
					stickerCtrl.stickerType = (string) entry.Value;
					
					stickerCtrl.changeStickerAnchorPoint ();
					break;
				}
			}
			
			// The container, not the sprite, is recorded, so list order and z order work on
			// containers.
			stickersList.Add (gameObject);
			Debug.Log ("SListCount is:" + stickersList.Count);
		} else {
			
			GameObject removeStickerObj = stickersList [0];
			stickersList.Remove (removeStickerObj);

			Destroy (removeStickerObj);
			Destroy (gameObject);
			return createASticker (stickerName, stickerImage);
		}

		return gameObject;
	}
	
	/// <summary>
	/// This method is used to reset game object while scene exit or on Shape changes.
	/// </summary>
	void resetLevelObjects ()
	{
		// Destroy takes effect at the end of the frame, and destroyed entries compare equal to
		// null, so they are skipped. The list is set to null afterwards, so setupGameEnvironment
		// must run before any sticker is added.
		if (stickersList.Count > 0) {

			for (int index = 0; index < stickersList.Count; index++) {

				GameObject gameObj = stickersList [index];
				
				if (gameObj != null) {
					Debug.Log("StickerNameToDestroy:" + gameObj.name);
					Destroy (gameObj);
				}
			}
            
			stickersList = null;
		}
		
		// The bin goes back to its unfilled texture whether or not any sticker existed.
		resetDustBinTexture ();
	}
	
	/// <summary>
	/// Play animation of sticker according to sticker type.
	/// </summary>
	void animateStickerAccordingToItsType (GameObject stickerObj)
	{
		// Looks up the sticker's type by name, then hands playback to the SHW_CS_Sticker on the
		// same object. That object must have one, or GetComponent returns null.
		isTweenPlaying = false;
		
		string stickerType = string.Empty;
		string stickerName = stickerObj.name;
		
		foreach (DictionaryEntry entry in stickerTypeData) {

			string stickerId = (string)entry.Key;
			if(stickerId == stickerName) {

				stickerType = (string) entry.Value;
				break;
			}
		}
		
		stickerCtrl = stickerObj.gameObject.GetComponent<SHW_CS_Sticker> ();
		stickerCtrl.playStickerAnimation();
	}
	
	/// <summary>
	/// SFX - Screenshot camera
	/// </summary>
	void playCameraSFX ()
	{
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + "Colors_SFX_camera_03") as AudioClip;
		BELLERO_SoundManager.playSFX (clip);
	}

	/// <summary>
	/// SFX - Next button tap
	/// </summary>
	void nextButtonSFX ()
	{
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + "sticker_next_scene") as AudioClip;
		BELLERO_SoundManager.playSFX (clip);
	}

	/// <summary>
	/// SFX - Deleting sticker
	/// </summary>
	void stickerDeletingSFX ()
	{
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + "sticker_delete_c") as AudioClip;
		BELLERO_SoundManager.playSFX (clip);
	}
	
	/// <summary>
	/// SFX - When sticker menu open
	/// </summary>
	void scrollMenuOpeningSFX ()
	{
		// Random.Range(0, 2) yields 0 or 1, picking evenly between two opening sounds.
		int stickerSFXID = UnityEngine.Random.Range (0, 2);
		string stickerSFXName = string.Empty;
		
		if (stickerSFXID == 0) {
			stickerSFXName = "sticker_interface_open";
		} else {
			stickerSFXName = "sticker_interface_open_b";
		}
		
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + stickerSFXName) as AudioClip;
		BELLERO_SoundManager.playSFX (clip);
	}

	/// <summary>
	/// SFX - When sticker menu close
	/// </summary>
	void scrollMenuClosingSFX ()
	{
		// The same even pick, here between two closing sounds.
		int stickerSFXID = UnityEngine.Random.Range (0, 2);
		string stickerSFXName = string.Empty;
		
		if (stickerSFXID == 0) {
			stickerSFXName = "sticker_interface_close";
		} else {
			stickerSFXName = "sticker_interface_close_b";
		}
		
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + stickerSFXName) as AudioClip;
		BELLERO_SoundManager.playSFX (clip);
	}

	/// <summary>
	/// SFX - When slide menu to next
	/// </summary>
	public void playPageSlidingSFX ()
	{
		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + "sticker_interface_slide") as AudioClip;
		BELLERO_SoundManager.playSFX (clip);
	}

	/// <summary>
	/// Voice while IDLE
	/// </summary>
	public void idleVO ()
	{
		// The integer range 0 to 3 picks one of four voice sets. Sets 0 and 3 add the current
		// shape's own clip, loaded by shapeName, to fixed lines.
		int randomVO = UnityEngine.Random.Range (0, 4);

		if (randomVO == 0) {
			listOfClips = new List<AudioClip> ();
			AudioClip audioClip_1 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + "story_place_idle_1A") as AudioClip;
			AudioClip audioClip_2 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + shapeName) as AudioClip;
			AudioClip audioClip_3 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + "story_place_idle_1B") as AudioClip;
			
			listOfClips.Add (audioClip_1);
			listOfClips.Add (audioClip_2);
			listOfClips.Add (audioClip_3);
		} else if (randomVO == 1) {

			string[] storyIdleClips = { "story_place_idle_3", "story_place_idle_3_A"};
			
			listOfClips = new List<AudioClip> ();
			
			// Picks one of the two variants at random.
			AudioClip audioClip_4 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + storyIdleClips[UnityEngine.Random.Range (0, storyIdleClips.Length)]) as AudioClip;
			listOfClips.Add (audioClip_4);

		} else if (randomVO == 2) {
			
			string[] storyIdleClips_2 = { "story_place_idle_4", "story_place_idle_4_A" };
			
			listOfClips = new List<AudioClip> ();
			
			AudioClip audioClip_5 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + storyIdleClips_2[UnityEngine.Random.Range (0, storyIdleClips_2.Length)]) as AudioClip;
			listOfClips.Add (audioClip_5);

		} else {

			listOfClips = new List<AudioClip> ();
			
			AudioClip audioClip_6 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + "art_build_todo_1_A") as AudioClip;
			AudioClip audioClip_7 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + shapeName) as AudioClip;
			
			listOfClips.Add (audioClip_6);
			listOfClips.Add (audioClip_7);
			
		}

		// The chosen set is handed to the sound manager as a single list.
		BELLERO_SoundManager.playAudioList (listOfClips);
    
		// Cancelling first leaves only one pending call, so the 10 s loop does not multiply.
		CancelInvoke ("idleVO");
		Invoke ("idleVO", 10);
	}
	
	/// <summary>
	/// Voice on tap of sticker
	/// </summary>
	public void stickerObjectNameVO (string stickerName)
	{
		// The voice clip name is built from the tapped sticker's object name.
		string stickerKName = "ShapeWorld_Customising_" + stickerName + "_sticker_iPad";

		listOfClips = new List<AudioClip> ();
		AudioClip audioClip_1 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.soundsPath + stickerKName) as AudioClip;
		listOfClips.Add (audioClip_1);
			
		BELLERO_SoundManager.playAudioList (listOfClips);
	}
	
	/// <summary>
	/// Falls back to image 0 when no default name is stored. Resources.Load gives null when no
	/// texture exists at the path.
	/// </summary>
	Texture2D getDefaultChildTexture ()
	{
		string defautChildImageName = AGGameState.getChildDefaultImageName ();
		if (defautChildImageName == null || defautChildImageName.Equals (string.Empty)) {
			defautChildImageName = "0";
		} 
		
		String defaultTexturePath = "HomeScreen/Sprites/child_default_image_" + defautChildImageName;
		
		Texture2D texture = Resources.Load (defaultTexturePath) as Texture2D;
		
		
		return texture;
	}
	
	void addChildInfo ()
	{
		// A new ChildInfo prefab is instantiated for each screenshot and is destroyed later along
		// with the frame.
		childInfo = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.prefabsPath + "ChildInfo"), Vector3.zero, Quaternion.identity) as GameObject;
		
		// LoadImage resizes the texture to the decoded image, so 1024 x 768 is only a starting
		// size. With no stored bytes, the default child texture is used instead.
		Texture2D childImageRawTexture = new Texture2D (1024, 768);
		
		byte[] childImageByteArr = AGGameState.getChildImage ();
		if ((childImageByteArr != null) && (childImageByteArr.Length > 0)) {
			childImageRawTexture.LoadImage (childImageByteArr);
		} else {
			childImageRawTexture = getDefaultChildTexture ();
		}
		
		// The as cast yields null if the prefab did not load, and then the setup below is skipped.
		if (childInfo != null) {
			
			GameObject childImageObj = (childInfo.transform.FindChild ("ChildImage")).gameObject;
			
			childImageObj.SetActive (true);
			childImageObj.renderer.material.mainTexture = childImageRawTexture;
			
			GameObject childNameObj = (childInfo.transform.FindChild ("ChildName")).gameObject;
			childNameObj.SetActive (true);
			string childName = AGGameState.getChildName ();
			childNameObj.gameObject.GetComponent <TextMesh> ().text = childName;
			
			// The child info is parented before takeScreenShot scales the frame, so this local
			// offset scales with it. With a width of 1024 and a height of 800, -0.45 and 0.4 put
			// the child info about 461 units left of the frame centre and 320 up.
			childInfo.transform.parent = screenShotFrame.transform;
			childInfo.transform.localPosition = new Vector3 (-0.45f, 0.4f, -10);
		}
	}
	
	/// <summary>
	/// This method is used to position env. on screen according to device
	/// </summary>
	float getPosOF_Y_ToSetGameObjectAccordingToDevice (GameObject obj)
	{
		// Subtracts the device's height offset from the object's world y.
		float yPos = obj.transform.position.y;
		yPos -= AGUtility.DeviceHeightOffset ();
		
		return yPos;
	}
	
	/// <summary>
	/// This method is use to take screenshot of while env.
	/// </summary>
	IEnumerator ScreenshotEncode ()
	{
		// wait for graphics to render
		yield return new WaitForEndOfFrame ();
		
		// create a texture to pass to encoding
		texture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		// put buffer into texture
		texture.ReadPixels (new Rect (0f, 0f, Screen.width, Screen.height), 0, 0);
		// Waiting for the end of the frame lets ReadPixels see the finished frame. At that point
		// the buttons, bin and handle are already hidden by the tap handler, and the frame and
		// child info are in place.
		texture.Apply ();
		
		// Swaps the frame for the captured image and starts its exit animation before encoding.
		assignScreenShot ();
		
		yield return 0;
		// split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
		
		// convert texture to PNG
		byte[] bytes = texture.EncodeToPNG ();

		// Saves the PNG under a fixed title together with the shape name. The texture still exists
		// here, because destroyScreenShot runs only after the exit tweens end, about 3 s later.
		AGGameState.saveImageToGallery (bytes, "CustomisingByStickers_Screenshot", shapeName);
	}

	/// <summary>
	/// This method is used to assign screenshot.
	/// </summary>
	void assignScreenShot ()
	{
		// The buttons, bin and handle come back as soon as the capture is taken; touch stays off
		// until destroyScreenShot.
		changeActiveStatusOfDustBin (true);
		changeActiveStatusOfIcons (true);
		changeStickerMenuHandleStatus (true);
		
		// Hides the frame's own renderer and the child info, so only the screenshot child is seen,
		// now showing the capture with an unlit shader.
		screenShotFrame.renderer.enabled = false;
		childInfo.SetActive (false);
		
		screenShot.SetActive (true);
		screenShot.renderer.material.mainTexture = texture;
		
		screenShot.SetShader ("Unlit/Texture");
		
		animateScreenShotAndThenDelete ();
	}
	
	// Destroy screenshot frame and screenshot game object
	void destroyScreenShot ()
	{
		// Destroying the frame also destroys its children, the screenshot and the child info. The
		// runtime texture is destroyed separately.
		Destroy (screenShotFrame);
		screenShotFrame = null;
		screenShot = null;

		DestroyObject (texture);

		isTouchEnabled = true;
	}
	
	/// <summary>
	/// Animatie screenshot at the end of animation delete the screenshot and screen frame game object.
	/// </summary>
	void animateScreenShotAndThenDelete ()
	{
		// First restores the top menu's child image. After a 0.5 s delay, the frame tilts to 25
		// degrees and shrinks to half over 1.75 s. From 1.5 s it drops 1000 units over 1.5 s, and
		// then destroyScreenShot runs.
		changeActiveStatusOfChildImageObject (true);
		
		iTween.RotateTo (screenShotFrame, iTween.Hash ("delay", 0.5f, "rotation", new Vector3 (0f, 0f, 25f),
            "time", 1.75f));

		iTween.ScaleTo (screenShotFrame, iTween.Hash ("delay", 0.5f, "scale", new Vector3 (screenShotFrame.transform.localScale.x / 2, screenShotFrame.transform.localScale.y / 2, 1),
            "time", 1.75f));
		
		iTween.MoveTo (screenShotFrame, iTween.Hash ("delay", 1.5f, "position", new Vector3 (screenShotFrame.transform.localPosition.x, screenShotFrame.transform.localPosition.y - 1000, 
            screenShotFrame.transform.localPosition.z),
            "time", 1.5f, 
            "onComplete", "destroyScreenShot", 
            "oncompletetarget", gameObject,
            "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// This method is used to take screen shot.
	/// </summary>
	void takeScreenShot ()
	{
		// The frame is scaled to the full landscape width by 800 and placed at z -875. The
		// screenshot child stays inactive so that it is not part of the capture.
		screenShotFrame = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.prefabsPath + "Frame"), Vector3.zero, Quaternion.identity) as GameObject;
		
		screenShot = (screenShotFrame.transform.FindChild ("ScreenShot")).gameObject;

		addChildInfo ();
		
		float posY = getPosOF_Y_ToSetGameObjectAccordingToDevice (screenShotFrame);
		Debug.Log ("ssPos:" + posY);
		
		screenShotFrame.transform.localScale = new Vector3 (AGUtility.LandscapeUnityWidthWithFullCamera (), 800, 1);
		screenShotFrame.transform.localPosition = new Vector3 (0, 0, -875);
		
		screenShot.SetActive (false);

		StartCoroutine (ScreenshotEncode ());
	}

	/// <summary>
	/// Set Z-offset on each sticker
	/// </summary>
	void changeStickersZOrderWithOffset (float zValue)
	{
		// Gives each container a z of zValue minus its index. For example, with -75 the first gets
		// -75 and the third gets -77, so the last entry has the lowest z.
		if (stickersList.Count > 0) {

			for (int index = 0; index < stickersList.Count; index++) {
				GameObject sticker = stickersList [index];

				sticker.transform.localPosition = new Vector3 (sticker.transform.localPosition.x, sticker.transform.localPosition.y, zValue - index);
			}

			Debug.Log ("Changes stickes Z order");
		}
	}

	/// <summary>
	/// This method is used to create mask on env. when slider menu open.
	/// </summary>
	void setMaskOnScreenWhenSliderMenu ()
	{
		// Runs when the open tween ends. Enabling envCollider lets a press or drag on the scene
		// close the menu, and the slider menu gets its scroll layer and mask and shows only its
		// current page.
		menuStates = SliderMenuStates.isOpen;
		envCollider.collider.enabled = true;
		
		SHW_CS_SliderMenu sliderMenu = stickerMenuObj.GetComponent <SHW_CS_SliderMenu> ();
		sliderMenu.enableScrollLayer ();
		sliderMenu.createMask ();
		sliderMenu.showOnlyCurrentPageOnMenu ();
	}
	
	/// <summary>
	/// This method is use to delete mask on screen when slider menu close.
	/// </summary>
	void deleteMaskOnScreenWhenSliderMenu ()
	{
		// Runs when a close tween ends: it resets the state, turns the close collider off and
		// shows the buttons again.
		SHW_CS_SliderMenu sliderMenu = stickerMenuObj.GetComponent <SHW_CS_SliderMenu> ();
		sliderMenu.deleteMask ();
		
		menuStates = SliderMenuStates.isClose;
		envCollider.collider.enabled = false;
		
		sliderMenu.disableScrollLayer ();
		sliderMenu.showAllPagesOnMenu ();
		changeActiveStatusOfIcons (true);
	}

	/// <summary>
	/// This method is used to delete mask from env. only.
	/// </summary>
	void deleteMaskFromEnv ()
	{
		// Used when a handle drag starts while the menu is open. The mask and collider go, but
		// menuStates stays open and the buttons stay hidden until drag end decides.
		SHW_CS_SliderMenu sliderMenu = stickerMenuObj.GetComponent <SHW_CS_SliderMenu> ();
		sliderMenu.deleteMask ();
		
		envCollider.collider.enabled = false;
		
		sliderMenu.disableScrollLayer ();
		
		changeActiveStatusOfIcons (false);
	}

	/// <summary>
	/// Use to change active state of bin
	/// </summary>
	void changeActiveStatusOfDustBin (bool setStatus)
	{
		dustBinObj.SetActive (setStatus);
	}
	
	/// <summary>
	/// Use to change active status of screenshot button and next button
	/// </summary>
	void changeActiveStatusOfIcons (bool setStatus)
	{
		cameraButton.SetActive (setStatus);
		nextButton.SetActive (setStatus);
	}
	
	/// <summary>
	/// Use to change active status of child screenshot image
	/// </summary>
	void changeActiveStatusOfChildImageObject (bool setStatus)
	{
		// Expects an AGTopMenuFullCamera component on the main camera.
		AGTopMenuFullCamera iTopMenu = Camera.main.camera.GetComponent<AGTopMenuFullCamera>();
		iTopMenu.childImage.SetActive (setStatus);
	}

	/// <summary>
	/// This method is used to animate menu on open state
	/// </summary>
	void animateMenuToOpenState ()
	{
		// Puts the handle at z -50 while keeping its x and y.
		Vector3 originalObjScale = stickerMenuHandle.transform.localPosition;
		originalObjScale.z = -50;
		stickerMenuHandle.transform.localPosition = originalObjScale;

		scrollMenuOpeningSFX ();
		// The state flips to open at once, but the mask and collider arrive only when the tween
		// finishes. With a width of 1024, the menu goes to x -21 and the environment to -34, so
		// the scene slides left with the menu.
		menuStates = SliderMenuStates.isOpen;
		
		changeActiveStatusOfIcons (false);
		
		float camSize = AGUtility.LandscapeUnityWidthWithFullCamera();
		Vector3 sliderMenuPos = new Vector3 (camSize/2 - 533, 0, -250);
		
		iTween.MoveTo (stickerMenuObj, iTween.Hash (
			"position", sliderMenuPos,
			"time", 1.0f,
			"oncomplete", "setMaskOnScreenWhenSliderMenu", 
			"oncompletetarget", gameObject));
		
		iTween.MoveTo (envrionmentObj, iTween.Hash (
			"position", new Vector3 (478 - camSize / 2, 0, 0),
			"time", 1.0f));
		
	}
	
	/// <summary>
	/// Animate menu to close state
	/// </summary>
	void animateMenuToCloseState ()
	{
		// The state flips to closed at once, and the mask is removed before the tween. With a
		// width of 1024, the menu returns to x 457 and the environment to 0;
		// deleteMaskOnScreenWhenSliderMenu finishes the cleanup.
		Vector3 originalObjScale = stickerMenuHandle.transform.localPosition;
		originalObjScale.z = -50;
		stickerMenuHandle.transform.localPosition = originalObjScale;
		
		scrollMenuClosingSFX ();
		menuStates = SliderMenuStates.isClose;
		
		float camSize = AGUtility.LandscapeUnityWidthWithFullCamera();
		Vector3 sliderMenuPos = new Vector3 (camSize/2-55, 0, -250);
		
		SHW_CS_SliderMenu sliderMenu = stickerMenuObj.GetComponent <SHW_CS_SliderMenu> ();
		sliderMenu.deleteMask ();
		
		iTween.MoveTo (stickerMenuObj, iTween.Hash (
			"position", sliderMenuPos,
			"time", 1.0f, "oncomplete", "deleteMaskOnScreenWhenSliderMenu", 
			"oncompletetarget", gameObject));
		
		iTween.MoveTo (envrionmentObj, iTween.Hash (
			"position", new Vector3 (0, 0, 0),
			"time", 1.0f));
	}
	
	// Use to change active state of menu handle
	private void changeStickerMenuHandleStatus (bool setStatus)
	{
		stickerMenuHandle.renderer.enabled = setStatus;
	}
	
	//This method is use to pick game object.
	private GameObject PickObject (Vector2 screenPos)
	{
		// Returns the object of the first collider the ray hits, or null; all tap and drag routing
		// starts here.
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		RaycastHit hit;
		
		if (Physics.Raycast (ray, out hit)) {
			return hit.collider.gameObject;
		}
        
		return null;
	}
	
	//This method is use to get world position of object.
	private Vector3 GetWorldPos (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		// Computes the distance along the ray to the z = 0 plane. For example, an origin z of
		// -1000 with a direction z of 1 gives 1000, so the returned point has z 0.
		float dist =	-ray.origin.z / ray.direction.z;
		return ray.GetPoint (dist);
	}
	
	/// <summary>
	/// Method that is call on finger down event.
	/// </summary>
	private void FingerGesturesOnFingerDown (int fingerIndex, Vector2 fingerPos)
	{
		// Unlike the tap and drag handlers, this one ignores isTouchEnabled. envCollider's
		// collider is on only while the menu is open, so a press on the scene closes the menu.
		GameObject selectedObject = PickObject (fingerPos);
		if (selectedObject == null) {
			return;
		}
		
		if(selectedObject.name == envCollider.name && menuStates == SliderMenuStates.isOpen) 
		{
			animateMenuToCloseState();
		}
	}
	
	/// <summary>
	/// Execute logic on tap.
	/// </summary>
	void FingureGestures_OnTap (Vector2 fingerPos, int tapCount)
	{
		// A tap that passes this check cancels the idle voice and re-arms it for 10 s at the end.
		if (!isTouchEnabled) {
			return;
		}
		
		CancelInvoke ("idleVO");
		GameObject selectedObject = PickObject (fingerPos);
		
		if (selectedObject != null) {
			
			// Buttons and the handle are matched by object name, stickers by tag. The camera path
			// hides the UI, disables touch and starts the capture chain that ends in
			// destroyScreenShot.
			if (selectedObject.name == cameraButton.name) {
				isTouchEnabled = false;
				
				changeActiveStatusOfDustBin (false);
				changeActiveStatusOfIcons (false);
				changeStickerMenuHandleStatus (false);
				changeActiveStatusOfChildImageObject (false);
				
				playCameraSFX ();
				takeScreenShot ();
				
			} else if (selectedObject.name == nextButton.name) {
				
				// The order is needed: stickers are cleared, the level advances and new data is
				// fetched, and only then does setupGameEnvironment read the new shape name and
				// rebuild the list.
				nextButtonSFX ();

				resetLevelObjects ();
				dataManager.incrementLevel ();
				dataManager.fetchLevelData ();
				setupGameEnvironment ();
				
			} else if (selectedObject.name == stickerMenuHandle.name) {

				if (menuStates == SliderMenuStates.isClose) {
					animateMenuToOpenState ();
				} else {
					animateMenuToCloseState ();
				}
				
			} else if ((selectedObject.tag == "CS_Sticker") && menuStates == SliderMenuStates.isClose) {

				// Sticker taps count only while the menu is closed; the sticker says its name and
				// plays its animation.
				stickerObjectNameVO (selectedObject.name);
				animateStickerAccordingToItsType (selectedObject);
			}
		}

		Invoke ("idleVO", 10);
	}

	/// <summary>
	/// Restarts the 10 s idle timer for callers outside this class.
	/// </summary>
	public void invokeIDLEVO ()
	{
		CancelInvoke ("idleVO");
		Invoke ("idleVO", 10);
	}
	
	/// <summary>
	/// Delete sticker object.
	/// </summary>
	void deleteSticker (UnityEngine.Object obj)
	{
		// Called by the FadeTo completion with the sticker as its parameter. Removing it from
		// stickersList keeps the count used by the sticker limit in step.
		GameObject removeSticker = (GameObject)obj;

		Destroy (removeSticker);
		
		stickersList.Remove ((GameObject)obj);

		Debug.Log ("AfterDel_StickerListCount:" + stickersList.Count);
	}

	/// <summary>
	/// Reset dust bin texture to unfilled bin.
	/// </summary>
	void resetDustBinTexture ()
	{
		// Compares the current texture's name, so the asset is loaded only when a change is
		// needed.
		if ((dustBinObj.renderer.material.mainTexture).name != "ShapeWorld_Customising_Bin_unfilled_iPad-hd") {

			dustBinObj.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.spritesPath + "ShapeWorld_Customising_Bin_unfilled_iPad-hd") as Texture2D;
		}
	}
	
	/// <summary>
	/// Change dust bin texture to filled bin on swallow sticker.
	/// </summary>
	void changeDustBinTexture ()
	{
		if ((dustBinObj.renderer.material.mainTexture).name != "ShapeWorld_Customising_Bin_iPad") {

			dustBinObj.renderer.material.mainTexture = (LoadLocalGame.getAssetAccordingToAvailableResource (SHW_CS_Constants.spritesPath + "ShapeWorld_Customising_Bin_iPad-hd") as Texture2D);
		}

		// Turns physics back on for the bin's rigidbody once the filled texture is set.
		dustBinObj.rigidbody.isKinematic = false;
	}

	/// <summary>
	/// Sticker delete animation and sound.
	/// </summary>
	public void stickerDeleteAnimation (GameObject sticker) {

		// While the menu is open nothing is binned; the bin's rigidbody is only made
		// non-kinematic.
		if (menuStates == SliderMenuStates.isOpen) {

			Debug.Log ("Dont delete Sticker");
			dustBinObj.rigidbody.isKinematic = false;
		} else {
			
			Debug.Log ("Delete Sticker");
			// From 0 to 0.15 s the sticker moves above the bin (bin y plus bin height) and grows
			// to 1.1. From 0.15 s it shrinks to 0.2, drops to y -365 and fades to alpha 0.001 over
			// 0.35 s, after which deleteSticker removes it.
			iTween.MoveTo (
				sticker,
				new Vector3 (dustBinObj.transform.localPosition.x, (dustBinObj.transform.localPosition.y) + dustBinObj.transform.localScale.y, sticker.transform.position.z),
				0.15f);
			
			iTween.ScaleTo (sticker, iTween.Hash ("scale", new Vector3 (1.1f, 1.1f, 1f), "time", 0.15f));

			iTween.ScaleTo (sticker, iTween.Hash ("delay", 0.15f, "scale", new Vector3 (0.2f, 0.2f, 1f), "time", 0.15f));

			iTween.MoveTo (sticker, iTween.Hash ("delay", 0.15f,
				"position", new Vector3 (dustBinObj.transform.localPosition.x, -365f, sticker.transform.position.z),
				"time", 0.35f));
			
			iTween.FadeTo (
				sticker,
				iTween.Hash ("delay", 0.15f, 
				"alpha", 0.001f, 
				"time", 0.35f,
                "oncomplete", "deleteSticker",
                "oncompletetarget", gameObject,
                "oncompleteparams", sticker));

			// Captured before the bin tweens start, so the bin can return to its exact starting
			// scale and position.
			Vector3 scaleObj = dustBinObj.transform.localScale;
			Vector3 posObj = dustBinObj.transform.position;
			
			// The bin bounces: it rises 20 and scales by 1.2 for 0.2 s, then at 0.3 s squashes to
			// 0.8 width and returns home as the delete sound plays. At 0.5 s its scale is
			// restored, and then the filled texture is set.
			iTween.ScaleTo (dustBinObj, iTween.Hash ("scale", new Vector3 (scaleObj.x * 1.2f, scaleObj.y * 1.2f, 1f), "time", 0.2f));
			iTween.MoveTo (dustBinObj, iTween.Hash ("position", new Vector3 (dustBinObj.transform.localPosition.x, (dustBinObj.transform.localPosition.y) + 20, dustBinObj.transform.position.z), "time", 0.2f));
			
			iTween.ScaleTo (dustBinObj, iTween.Hash ( "delay", 0.3f, "scale", new Vector3 (scaleObj.x * 0.8f, scaleObj.y * 1f, 1f), "time", 0.2f));
			iTween.MoveTo (dustBinObj, iTween.Hash ("delay", 0.3f, "position", posObj, "time", 0.2f));

			Invoke ("stickerDeletingSFX", 0.3f);

			iTween.ScaleTo (dustBinObj, 
			               iTween.Hash ("delay", 0.5f, 
			             "scale", new Vector3 (scaleObj.x * 1f, scaleObj.y * 1f, 1f), 
			             "time", 0.2f,
				          "oncomplete", "changeDustBinTexture",
				          "oncompletetarget", gameObject));
		}
	}
	#region FingerEvents

	// Use to Gesture on finger drag begin.
	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		
		// Only one drag runs at a time. A dragFingerIndex of -1 means no drag is active, and other
		// fingers are ignored until the owning finger ends its drag.
		if (!isTouchEnabled || dragFingerIndex != -1) {
			return ;	
		}
		draggedObj = PickObject (fingerPos);
		
		if (draggedObj != null) {
			
			CancelInvoke ("idleVO");
			
			// The finger is claimed for any hit object, even one that no branch below handles.
			dragFingerIndex = fingerIndex;
			if ((draggedObj.tag == "CS_Sticker") && menuStates == SliderMenuStates.isClose) {

				Vector3 eventPosition = GetWorldPos (fingerPos);

				// Offsets are measured from the sticker's parent container, which is what drags
				// move.
				xOffset = eventPosition.x - draggedObj.transform.parent.position.x;
				yOffset = eventPosition.y - draggedObj.transform.parent.position.y;

				stickerObjectNameVO (draggedObj.name);
				Vector3 objPos = draggedObj.transform.parent.position;
				// Lifts the container to z -100, below the -75 to -94 range that
				// changeStickersZOrderWithOffset gives up to 20 stickers. The dragged sticker
				// therefore has the lowest z of all.
				objPos.z = -100;
				draggedObj.transform.parent.position = objPos;
				
			} else if (draggedObj.name == envCollider.name && menuStates == SliderMenuStates.isOpen) {
				
				// Performs the same close as animateMenuToCloseState, but without its sound.
				// menuStates becomes closed in deleteMaskOnScreenWhenSliderMenu when the tween
				// ends.
				SHW_CS_SliderMenu sliderMenu = stickerMenuObj.GetComponent <SHW_CS_SliderMenu> ();
				sliderMenu.deleteMask ();
				
				float camSize = AGUtility.LandscapeUnityWidthWithFullCamera();
				Vector3 sliderMenuPos = new Vector3 (camSize/2 - 55, 0, -250);
				
				iTween.MoveTo (stickerMenuObj, iTween.Hash (
					"position", sliderMenuPos,
					"time", 1.0f, "oncomplete", "deleteMaskOnScreenWhenSliderMenu", 
					"oncompletetarget", gameObject));
				
				iTween.MoveTo (envrionmentObj, iTween.Hash (
					"position", new Vector3 (0, 0, 0),
					"time", 1.0f));
				
			} else if (draggedObj.name == stickerMenuHandle.name) {
				
				menuStartDragPos = draggedObj.transform.position;
				
				if (menuStates == SliderMenuStates.isOpen) {
					deleteMaskFromEnv ();
				} else if (menuStates == SliderMenuStates.isClose) {
					changeActiveStatusOfIcons (false);
				}
				
			}
		}
    }

	/// <summary>
	/// Method that is call on finger drag move.
	/// </summary>
	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (!isTouchEnabled) {
			return;
		}
		
		// The world position is computed before the finger check and is used by both branches.
		Vector2 objPosIn2DSpace = GetWorldPos (fingerPos);
		
		if (dragFingerIndex == fingerIndex) {
			if ((draggedObj != null) && (draggedObj.tag == "CS_Sticker") && menuStates == SliderMenuStates.isClose) {

				Vector3 objPosition = new Vector3 (objPosIn2DSpace.x, objPosIn2DSpace.y, draggedObj.transform.parent.position.z);
				
				// The bound test uses the finger's world position, and the applied position
				// subtracts the grip offset. For example, a finger at (200, 100) with an offset of
				// (20, -10) puts the container at (180, 110).
				if (objPosition.x > xLimit_Left && objPosition.x < xLimit_Right && objPosition.y > yLimit_Bottom && objPosition.y < yLimit_Top) {

					objPosition.x = objPosIn2DSpace.x - xOffset;
					objPosition.y = objPosIn2DSpace.y - yOffset;
					
					draggedObj.transform.parent.position = objPosition;
				}
				
			} else if ((draggedObj != null) && (draggedObj.name == stickerMenuHandle.name)) {
				
				// The menu follows the finger's x directly, and the environment trails it by 585.
				// For example, a finger x of 300 puts the menu at 300 and the environment at -285;
				// moves outside 115 to 585 are ignored.
				Vector3 originalSliderMenuObjPos = stickerMenuObj.transform.position;
				Vector3 originalEnvObjPos = envrionmentObj.transform.position;
				
				originalSliderMenuObjPos.x = objPosIn2DSpace.x;
				originalEnvObjPos.x = objPosIn2DSpace.x - menuRightLimit;
				
				if (originalSliderMenuObjPos.x > menuLeftLimit && originalSliderMenuObjPos.x < menuRightLimit) {
					
					stickerMenuObj.transform.position = originalSliderMenuObjPos;
					envrionmentObj.transform.position = originalEnvObjPos;
				}
			}
		}
	}
	
	/// <summary>
	/// Method is call on finger drag end.
	/// </summary>
	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
	{
		// Even when touch is off, a drag owned by this finger is released so that the next drag
		// can begin.
		if (!isTouchEnabled) {
			if (dragFingerIndex == fingerIndex) {
				dragFingerIndex = -1;
				draggedObj = null;
			}
			return;
		}
		
		if (dragFingerIndex == fingerIndex) {
			
			if ((draggedObj != null)) {
				if ((draggedObj.tag == "CS_Sticker") && menuStates == SliderMenuStates.isClose) {
				
					animateStickerAccordingToItsType (draggedObj);
					
					// Moving the container to the end of the list puts it last in z order; then
					// every sticker is re-layered from -75.
					stickersList.Remove (draggedObj.transform.parent.gameObject);
					stickersList.Add (draggedObj.transform.parent.gameObject);
					changeStickersZOrderWithOffset (-75);

				} else if (draggedObj.name == stickerMenuHandle.name) {
					
					// A positive value means the handle ended at a smaller x than where the drag
					// began.
					float xOffset = menuStartDragPos.x - draggedObj.transform.position.x;

					Debug.Log ("State:" + menuStates + " " + xOffset);
					
					// A move of more than 50 units opens a closed menu, and one below -50 closes
					// an open menu. A small move between -50 and 50 replays the current state's
					// animation, so the menu snaps back.
					if (xOffset > 50 && menuStates == SliderMenuStates.isClose) {
						animateMenuToOpenState ();
					} else if (xOffset < -50 && menuStates == SliderMenuStates.isOpen) {
						animateMenuToCloseState ();
					} else if (xOffset > -50 && xOffset < 50) {
						
						if (menuStates == SliderMenuStates.isClose) {
							animateMenuToCloseState ();
						} else if (menuStates == SliderMenuStates.isOpen) {
							animateMenuToOpenState ();
						}
					}
				}
			}
			
			// Releases the drag lock so the next finger can start a drag.
			dragFingerIndex = -1;
			draggedObj = null;
		}
		
		// Re-arms the idle voice for 10 s after the drag ends.
		Invoke ("idleVO", 10);
	}
    #endregion
}
