/*
 * Runs a shape-colouring screen: a level's shape drops in, the child paints or bucket-fills its
 * pieces, and a camera button saves a framed snapshot before the next shape or game loads. Start
 * fetches level data, builds the shape and the colour deck. The shape's drop animation then calls
 * initialSetupOfEnvironment, which subscribes the FingerGestures handlers and turns on touch. Tap
 * and drag handlers raycast to the object under the finger and map the touch into texture pixels
 * on the material picked by the piece's numeric name. The camera path hides the UI, grabs the
 * screen with a coroutine, animates the picture away, restores the UI and calls loadNextShape.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;using System.Collections;using System.Collections.Generic;using System;
public class SHW_DS_GameController : MonoBehaviour {
	List<GameObject> colorButtonList = new List<GameObject>();
	/// <summary>
	/// Stays -1 while no drag is active; only the finger stored here may paint in the drag-move
	/// handler, so a second finger cannot start another stroke.
	/// </summary>
	int dragFingerIndex = -1;    // Keeps track of which finger is being used for dragging
	public GameObject dataPath;
	public GameObject deck;    public GameObject colors_Parent;    public GameObject ui_PaintBrush;    public GameObject ui_BucketFill;    public GameObject ui_Camera;    public GameObject ui_shapesMenu;    public GameObject ui_backButton;    public GameObject _MenuObject;    public GameObject childInfo;    GameObject shape;        GameObject colorLabel;    public GameObject drawingObj;    public Texture2D baseTex;    GameObject screenShotFrame;    GameObject shapeTextObj;    GameObject screenShot;
	Samples AntiAlias = Samples.Samples4;    bool touchEnabled;    DS_BrushTool brush; DS_EraserTool eraser;    Vector3 lastPosition = Vector3.zero;
	Vector2 dragStart;
	Vector2 dragEnd;
	Vector2 preDrag;
	Rect endingRect;
	GameObject selectedColorButton;
	GameObject selectedColorIndicator;
	string presentedColorsMode;
	Texture2D texture;
	float animDelay;
	float duration;
	Vector3 startPoint;
	Vector3 MidPoint;
	Vector3 EndPoint;
	int shapeIndexNumber;
	SHW_DS_CreateMeshes createMeshesScript;
	SHW_DS_DataManager dataManager;
	int questionCount;
	/// <summary>
	/// Lowers the object's world Y by the device height offset. takeScreenShot uses it to size and
	/// place the screenshot frame.
	/// </summary>
	private float getPosOF_Y_ToSetGameObjectAccordingToDevice(GameObject obj){
		float tempYpos = obj.transform.position.y;
		tempYpos -= AGUtility.DeviceHeightOffset();
		return tempYpos;
	}
	/// <summary>
	/// Lowers world Y by half the device height offset. It is used for the menu tools and the
	/// colour buttons.
	/// </summary>
	private float forMenu_getPosOF_Y_ToSetGameObjectAccordingToDevice(GameObject obj){
		float tempYpos = obj.transform.position.y;
		tempYpos -= AGUtility.DeviceHeightOffset()/2;
		return tempYpos;
	}
	/// <summary>
	/// Moves world X right by the full device width offset. The variable holds an X value despite
	/// its name.
	/// </summary>
	private float forMenu_getPosOF_X_ToSetGameObjectAccordingToDevice(GameObject obj){
		float tempYpos = obj.transform.position.x;
		tempYpos += AGUtility.DeviceWidthOffset();
		return tempYpos;
	}
	/// <summary>
	/// Lays out the UI for the device before Start runs. childInfo is created from its prefab when
	/// none was assigned in the inspector.
	/// </summary>
	void Awake(){
		if (childInfo == null) {
			childInfo = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._prefabsPath + "ChildInfo"), Vector3.zero, Quaternion.identity) as GameObject;
		}
		// The back button and the shapes-menu button get the same fixed position. Only one of them
		// is shown at a time.
		float yPosOfButtons = -370;
		float xPostionOfButtons = 370;
		// The camera button keeps its local X minus the width offset, but gets the same Y as the
		// menu buttons.
		float posXOfCamera = (ui_Camera.transform.localPosition.x - AGUtility.DeviceWidthOffset());
		ui_shapesMenu.transform.position = new Vector3(xPostionOfButtons,yPosOfButtons,ui_shapesMenu.transform.position.z);
		// The negative Y scale flips both button quads vertically.
		ui_shapesMenu.transform.localScale = new Vector3(67,-61.5f,1);
		ui_backButton.transform.position = new Vector3(xPostionOfButtons,yPosOfButtons,ui_backButton.transform.position.z);
		ui_backButton.transform.localScale = new Vector3(67,-61.5f,1);
		ui_Camera.transform.position = new Vector3(posXOfCamera,yPosOfButtons,ui_Camera.transform.position.z);
		// The deck only moves on X. The two tools also move by half the height offset.
		deck.transform.localPosition = new Vector3(forMenu_getPosOF_X_ToSetGameObjectAccordingToDevice(deck),deck.transform.localPosition.y, deck.transform.localPosition.z);
		ui_BucketFill.transform.localPosition = new Vector3(forMenu_getPosOF_X_ToSetGameObjectAccordingToDevice(ui_BucketFill),forMenu_getPosOF_Y_ToSetGameObjectAccordingToDevice(ui_BucketFill),ui_BucketFill.transform.localPosition.z);
		ui_PaintBrush.transform.localPosition = new Vector3(forMenu_getPosOF_X_ToSetGameObjectAccordingToDevice(ui_PaintBrush),forMenu_getPosOF_Y_ToSetGameObjectAccordingToDevice(ui_PaintBrush),ui_PaintBrush.transform.localPosition.z);
	}
	/// <summary>
	/// Order matters here. getDataForCurrentLevel needs the fetched level data, and
	/// createColorButtonsOnDeck creates the colour indicator that setColorForButton later moves.
	/// </summary>
	void Start () {
		// Every controller session starts the data manager for this game index with 0 and null
		// arguments. fetchLevelData then fills currentLevelData.
		dataManager = new SHW_DS_DataManager(AGGameIndex.k_ShapeWorld_DrawingShapes,0,null);
		dataManager.fetchLevelData();
		getDataForCurrentLevel();
		createColorButtonsOnDeck();
		// Both menu buttons get a half-transparent white highlight and a collider, so the raycasts
		// in the tap handler can hit them.
		AGButtonStateColor buttonState = ui_backButton.AddComponent<AGButtonStateColor>();
		buttonState.highlightColor = new Color(1f,1f,1f,0.5f);
		buttonState.hasCollider = true;
		AGButtonStateColor buttonState2 = ui_shapesMenu.AddComponent<AGButtonStateColor>();
		buttonState2.highlightColor = new Color(1f,1f,1f,0.5f);
		buttonState2.hasCollider = true;
	}
	/// <summary>
	/// Subscribes every gesture handler. Calling this twice without removeFingureGesture in between
	/// would subscribe each handler twice.
	/// </summary>
	void addFingureGesture(){
		FingerGestures.OnTap += FingureGestures_OnTap;        
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;        
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;        
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;        
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	/// <summary>
	/// Removing a handler that is not subscribed is harmless for C# events. That is why this can
	/// run before addFingureGesture.
	/// </summary>
	void removeFingureGesture(){
		FingerGestures.OnTap -= FingureGestures_OnTap;        
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;        
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;        
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;        
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	/// <summary>
	/// Unsubscribing here stops the static FingerGestures events from calling into a disabled or
	/// destroyed controller.
	/// </summary>
	void OnDisable(){
		removeFingureGesture();
	}
	/// <summary>
	/// Creates a fresh shape object and then walks the level's "shapes" list. Each entry's values
	/// are copied into the shared public fields below and handed to the mesh script through
	/// introAnimationOfShape.
	/// </summary>
	void getDataForCurrentLevel(){
		createShape();		
		shapeName = dataManager.currentLevelData["shapeName"] as string;
		textImage = dataManager.currentLevelData["textImage"] as string;
		iconImage = dataManager.currentLevelData["iconImage"] as string;
		shapes = dataManager.currentLevelData["shapes"] as ArrayList;		
		// Each element is read as a Hashtable whose "type" decides which fields are read.
		for(int i=0;i< shapes.Count;i++){			System.Collections.Hashtable tempData = shapes[i] as System.Collections.Hashtable;
			s_name = tempData["name"] as string;
			s_type = tempData["type"] as string;
			s_image = tempData["image"] as string;
			// Primitive collider entries set the size, radius and centre fields. s_Vertices is not
			// touched here, so it keeps whatever an earlier entry left in it.
			if(s_type == "BoxCollider"||s_type == "CapsuleCollider"||s_type == "SphereCollider"){
				xSize = SHW_DS_Constants.GetAsFloat(tempData["xSize"]);
				ySize = SHW_DS_Constants.GetAsFloat(tempData["ySize"]);
				radius = SHW_DS_Constants.GetAsFloat(tempData["radius"]);
				xCenter = SHW_DS_Constants.GetAsFloat(tempData["xCenter"]);
				yCenter = SHW_DS_Constants.GetAsFloat(tempData["yCenter"]);
			}else if(s_type == "MeshCollider"){
				// MeshCollider entries turn each vertex string into a point with z fixed to 1. The
				// size and centre fields keep their earlier values.
				ArrayList verticesList = tempData["Vertices"] as ArrayList;
				s_Vertices = new Vector3[verticesList.Count];
				for(int j=0 ; j < verticesList.Count;j++){
					string vertice = verticesList[j] as string;
					Vector2 vertices = Cocos2DExtensions.ToVector2FromNSStringPos(vertice);
					Vector3 tmpVertex = new Vector3(vertices.x,vertices.y,1);
					s_Vertices[j] = tmpVertex;
				}
			}
			// i is the piece index. The tap and drag handlers later parse piece names as material
			// indices.
			introAnimationOfShape(i);
		}
	}
	/// <summary>
	/// Shared scratch state for the entry being processed: the level-wide name and images, plus the
	/// collider data of the current piece.
	/// </summary>
	public string shapeName;	public string textImage;	public string iconImage;	public string s_name;	public string s_type;    public string s_image;	public float radius;	public float xSize;	public float ySize;	public float xCenter;	public float yCenter;	public Vector3[] s_Vertices;
	public ArrayList shapes = new ArrayList();
	/// <summary>
	/// The shape spawns 700 units above its resting place at z -300. introAnimationOfShape then
	/// drops it down to y 0.
	/// </summary>
	private void createShape(){		shape = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._prefabsPath + "ShapeObject"), new Vector3(0,700,-300), Quaternion.identity) as GameObject;
	}
	/// <summary>
	/// Passes the current piece's fields to the mesh script. It then starts a one-second bouncing
	/// move to (0,0,-300), whose completion calls initialSetupOfEnvironment on this controller.
	/// </summary>
	private void introAnimationOfShape(int shapeIndex){		createMeshesScript = shape.GetComponent<SHW_DS_CreateMeshes> ();
		createMeshesScript.createMeshesProperties(shapeIndex,shapeName,s_image,s_type,xSize,ySize,radius,xCenter,yCenter,s_Vertices);
		iTween.MoveTo(shape,iTween.Hash("position",new Vector3(0,0,-300),"time",1.0f,"onComplete","initialSetupOfEnvironment","oncompletetarget",gameObject,"easetype",iTween.EaseType.easeOutBounce));
		// Half a second into the drop, the landing sound plays, roughly when the bounce easing
		// first reaches the bottom.
		Invoke("playIntroShapeDroppingSFX",0.5f);
	}
	/// <summary>
	/// Runs when the drop finishes. Touch is only turned on here, so input before the shape lands
	/// is ignored by the drag handlers.
	/// </summary>
	private void initialSetupOfEnvironment(){		playGameIntroVO();		touchEnabled = true;
		// Unsubscribing before subscribing keeps each handler registered once, even when this
		// method runs several times.
		removeFingureGesture();
		addFingureGesture();
		// The painting texture and the brush and eraser settings are created fresh for each shape.
		createBaseTextureForPainting();		brush = new DS_BrushTool ();		eraser = new DS_EraserTool ();
		// Clears any pending idle prompt and starts a new 10-second one.
		base.CancelInvoke("playIdleSound");
		Invoke("playIdleSound",10.0f);	}
	/// <summary>
	/// selectedMenu starts at the enum's default value, paint (0). With no tool chosen, the
	/// controller is already in brush mode.
	/// </summary>
	GameObject selectedModeIndicator;	public enum DS_Menu { unknown = -1, paint = 0, bucketFill = 1, camera = 2 };
	DS_Menu selectedMenu;
	/// <summary>
	/// At most one mode indicator exists at a time. It sits 25 right of, 30 below and 5 in front of
	/// the given button.
	/// </summary>
	private void createSelectedModeIndicator(GameObject modeButton){		if (selectedModeIndicator != null) {			Destroy (selectedModeIndicator);		}
		selectedModeIndicator = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._prefabsPath + "Indicator"), Vector3.zero, Quaternion.identity) as GameObject;
		selectedModeIndicator.transform.position = new Vector3(modeButton.transform.position.x+25,modeButton.transform.position.y-30,modeButton.transform.position.z-5);
	}
	/// <summary>
	/// Switching to the mode already selected does nothing. This is why destroyScreenShot has to
	/// move selectedMenu off camera before the next camera press can take effect.
	/// </summary>
	void menuController(DS_Menu menuState){		if (selectedMenu == menuState) {			return;		}
		selectedMenu = menuState;
		// presentedColorsMode remembers the last painting tool, so destroyScreenShot can return to
		// it after a photo. It stays null until a tool is changed away from the starting paint
		// mode.
		if (menuState == DS_Menu.paint) {			presentedColorsMode = "Brush";			} else if (menuState == DS_Menu.bucketFill) {			presentedColorsMode = "Bucket";
		} else if (menuState == DS_Menu.camera) {
			// Camera mode plays praise audio, starts the capture and counts one more finished
			// picture for loadNextShape.
			playCameraSFX ();
			takeScreenShot();
			questionCount++;
		} else {			Debug.Log ("State is Unknown");
		}
	}
	/// <summary>
	/// A new copy of the empty tracing texture is put on the drawing object. This is also how
	/// clearPaintingTexture wipes it.
	/// </summary>
	void createBaseTextureForPainting(){
		baseTex = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("SHW_DrawingShapes/Sprites/DS_emtpyTracing")) as Texture2D;
		drawingObj.renderer.material.mainTexture = baseTex;
	}
	/// <summary>
	/// Stops gesture input and tears down the current shape's meshes before a new level or shape is
	/// loaded.
	/// </summary>
	void resetAllObjects(){		removeFingureGesture ();
		createMeshesScript.destroyShape ();		clearPaintingTexture ();
	}
	/// <summary>
	/// Turns a screen point into texture pixel coordinates. It finds the world point on the z=0
	/// plane, halves it and shifts it by half the texture size, then rounds. Example: world
	/// (100,-40) with 512x282 gives (50+256, -20+141) = (306,121).
	/// </summary>
	Vector2 GetFillTexturePosition(Vector2 fingerPos, float width, float height)    {
		Vector3 worldPos = GetWorldPos (fingerPos);
		float halfWidth = width / 2f;        // half the width of the gameobject texture
		float halfHeight = height / 2f;        // half the height of the gameobject texture
		float conversionFactor = 0.5f;
		return new Vector2(Mathf.Round(worldPos.x*conversionFactor+halfWidth),Mathf.Round(worldPos.y*conversionFactor+halfHeight));
	}
	/// <summary>
	/// Flood-fills the piece's main texture from the start pixel with the fill colour, stopping at
	/// pixels of the border colour. Apply then uploads the changed pixels so they show on screen.
	/// </summary>
	void fillTheShape(int textureIndex, Color _fillColor, Color _borderColor,int centerX,int centerY){
		Debug.Log ("TexturePos: "+centerX+"__"+centerY);
		Debug.Log (shape.renderer.materials[textureIndex]);
		Texture2D _my2DTex = (Texture2D)shape.renderer.materials[textureIndex].GetTexture ("_MainTex");
		_my2DTex.FloodFillBorder(centerX,centerY,_fillColor,_borderColor);		_my2DTex.Apply();
	}
	void clearPaintingTexture(){		createBaseTextureForPainting();
	}
	/// <summary>
	/// A zero end point is treated as "no previous point", so the stroke becomes a single dab at
	/// p1.
	/// </summary>
	void DS_Brush(Vector2 p1, Vector2 p2,int textureIndex) {		Drawing.NumSamples = AntiAlias;		if (p2 == Vector2.zero) { p2 = p1; }
		Texture2D _my2DTex = (Texture2D)(object)shape.renderer.materials[textureIndex].GetTexture ("_MainTex");
		_my2DTex = Drawing.PaintLine(p1, p2, brush.width, currentColor, brush.hardness,_my2DTex);
		_my2DTex.Apply();
	}
	/// <summary>
	/// Paints one dab with the current brush colour, width and hardness, and plays the tap brush
	/// sound.
	/// </summary>
	void DS_DrawDot(Vector2 p1, int textureIndex) {		brushPaintingSFX_OnTap();
		Drawing.NumSamples = AntiAlias;
		Texture2D _my2DTex = (Texture2D)(object)shape.renderer.materials[textureIndex].GetTexture ("_MainTex");
		_my2DTex = Drawing.Paint(p1, brush.width, currentColor, brush.hardness,_my2DTex);
		_my2DTex.Apply();
	}
	/// <summary>
	/// Erases by drawing white with the eraser's width of 1. A zero end point is handled the same
	/// way as in DS_Brush.
	/// </summary>
	void DS_Eraser(Vector2 p1, Vector2 p2,int textureIndex){		Drawing.NumSamples = AntiAlias;		if (p2 == Vector2.zero) { p2 = p1; }
		Texture2D _my2DTex = (Texture2D)(object)shape.renderer.materials[textureIndex].GetTexture ("_MainTex");
		_my2DTex = Drawing.PaintLine(p1, p2, eraser.width, Color.white,eraser.hardness,_my2DTex);
		_my2DTex.Apply();	}
	/// <summary>
	/// Eraser settings: a 1-pixel line at hardness 1.
	/// </summary>
	public class DS_EraserTool{		public float width = 1;		public float hardness = 1;	}
	/// <summary>
	/// Brush settings are width 10 and hardness 16. PickObject returns the first collider the
	/// camera ray hits, or null when the ray hits nothing.
	/// </summary>
	public class DS_BrushTool{		public float width = 10;		public float hardness = 16;		public float spacing = 1;	}	GameObject PickObject (Vector2 screenPos){		Ray ray = Camera.main.ScreenPointToRay(screenPos);		RaycastHit hit;		if (Physics.Raycast(ray,out hit))	return hit.collider.gameObject;		return null;	}
	/// <summary>
	/// Finds where the camera ray crosses z=0. Example: origin z -10 with direction z 1 gives dist
	/// 10, so the returned point lies on the plane.
	/// </summary>
	Vector3 GetWorldPos (Vector2 screenPos){		Ray ray = Camera.main.ScreenPointToRay(screenPos);		float dist = -ray.origin.z / ray.direction.z;		return ray.GetPoint(dist);	}
	/// <summary>
	/// Painting starts with a near-black grey until a colour button is chosen. borderColor is the
	/// outline colour that stops bucket fills.
	/// </summary>
	Color currentColor = new Color(20.0f/255.0f,20.0f/255.0f,20.0f/255.0f,1);	Color borderColor = new Color(88.0f/255.0f,89.0f/255.0f,91.0f/255.0f,1);
	/// <summary>
	/// Loads the level picked in the menu. It saves the level under "DS_currentLevel" in
	/// PlayerPrefs, then rebuilds the shape the same way Start does.
	/// </summary>
	public void selectShapeFromMenu(int level){		isMenuVisible = false;		ui_shapesMenu.SetActive(true);		ui_backButton.SetActive (false);		resetAllObjects();		dataManager.currentLevel = level;
		PlayerPrefs.SetInt ("DS_currentLevel", dataManager.currentLevel);
		dataManager.fetchLevelData();
		getDataForCurrentLevel ();	}
	/// <summary>
	/// Runs when the menu slide-in finishes. It fills the menu with this game's shapes and gives
	/// the menu a link back here, so it can call selectShapeFromMenu.
	/// </summary>
	public void showMenu(){		ui_backButton.SetActive (true);
		SHW_DS_MainMenu tempMenu = _MenuObject.GetComponent<SHW_DS_MainMenu> () as SHW_DS_MainMenu;		tempMenu.currentLevelPlayed = dataManager.currentLevel;		tempMenu.ISCategoryComplete = false;
		tempMenu.CreateMenuWithShapes (dataManager.getShapesArray());		tempMenu.gameController = this;	}
	/// <summary>
	/// enableMenuButton is scheduled 0.6 s after the back button closes the menu, which brings the
	/// shapes-menu button back.
	/// </summary>
	Rect emptyImageRect = new Rect(0,0,512,512);	void enableMenuButton(){		ui_shapesMenu.SetActive(true);	}
	/// <summary>
	/// Loads the default child portrait. A null or empty image name falls back to index "0".
	/// </summary>
	Texture2D getDefaultChildTexture(){
		string imgIndex = AGGameState.getChildDefaultImageName ();
		if (imgIndex == null || imgIndex.Equals (string.Empty)) {imgIndex = "0";}
		string assetPath = "HomeScreen/Sprites/child_default_image_" + imgIndex;
		Texture2D tex = Resources.Load (assetPath) as Texture2D;
		return tex;
	}
	/// <summary>
	/// Builds the child's name and portrait card on the screenshot frame. screenShotFrame must
	/// already exist, so takeScreenShot creates it first.
	/// </summary>
	void addChildInfo(){
		childInfo = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._prefabsPath + "ChildInfo"), Vector3.zero, Quaternion.identity) as GameObject;
		// LoadImage replaces this 1024x768 placeholder with the stored image's own size. Without
		// stored bytes, the default portrait is used instead.
		Texture2D textureImage = new Texture2D(1024,768);
		byte[] imageBytes = AGGameState.getChildImage();
		if (imageBytes != null && imageBytes.Length > 0) { 	textureImage.LoadImage(imageBytes);	} else { textureImage = getDefaultChildTexture();}
		if(childInfo!=null){GameObject imageObj = childInfo.transform.FindChild("ChildImage").gameObject; imageObj.SetActive(true);imageObj.renderer.material.mainTexture = textureImage;
			GameObject textObj = childInfo.transform.FindChild("ChildName").gameObject;textObj.SetActive(true);
			String childName = AGGameState.getChildName();
			textObj.gameObject.GetComponent<TextMesh>().text = childName;
			// Parenting to the frame means the card moves and scales with it, and is destroyed
			// with it in destroyScreenShot.
			childInfo.transform.parent = screenShotFrame.transform;
			// Local units are fractions of the frame's scale, so the card sits up and left of
			// centre whatever the frame's pixel size is.
			childInfo.transform.localPosition = new Vector3(-1.0f*(0.45f),1.0f*(0.4f),-10);
		}
	}
	/// <summary>
	/// Pressing on an interface object cancels the idle prompt. Pressing the camera button swaps in
	/// its active image.
	/// </summary>
	void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos){		GameObject tmpObject = PickObject(fingerPos);		if(tmpObject != null && tmpObject.tag == "DS_Interface"){			base.CancelInvoke("playIdleSound");			if(tmpObject.name == "UI_Camera"){				ui_Camera.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._optionsImagesPath + "SW-Coloring_06_camera-active-ipad-hd") as Texture2D;
			}		}
	}
	/// <summary>
	/// Releasing over the camera button restores its image and starts the capture through
	/// menuController.
	/// </summary>
	void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown){		GameObject tmpObject = PickObject(fingerPos);		if(tmpObject != null && tmpObject.tag == "DS_Interface"){			base.CancelInvoke("playIdleSound");			if(tmpObject.name == "UI_Camera"){				ui_Camera.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._optionsImagesPath + "SW-Coloring_07_camera-inactive-ipad-hd") as Texture2D;
				menuController(DS_Menu.camera);			}		}		
	}bool isMenuVisible = false;GameObject selectedObject;
	/// <summary>
	/// While the menu is open, only the back button is handled. Any other hit object ends the tap.
	/// An empty hit falls through, but nothing below acts on it.
	/// </summary>
	void FingureGestures_OnTap (Vector2 fingerPos, int tapCount) {
		if (isMenuVisible) {
			selectedObject = PickObject (fingerPos);
			if (selectedObject != null) {
				if (selectedObject.name == "UI_BackButton") {
					SHW_DS_MainMenu tempMenu = _MenuObject.GetComponent<SHW_DS_MainMenu> () as SHW_DS_MainMenu;
					tempMenu.animateToTop ();
					ui_backButton.SetActive (false);
					isMenuVisible = false;
					// The shapes-menu button comes back after 0.6 s, once the menu's slide to the
					// top is under way.
					Invoke ("enableMenuButton", 0.6f);
				} else {
					return;
				}
			}
		}
		// Taps on the shape, the tool buttons or the colour buttons are all found with a second
		// raycast.
		selectedObject = PickObject(fingerPos);		if (selectedObject != null) {			base.CancelInvoke("playIdleSound");
			// Shape pieces are children of an object named after the shape, and each piece is
			// named by its material index. int.Parse throws if a piece name is not a number.
			if (selectedObject.transform.parent != null && selectedObject.transform.parent.name == shapeName) {
				if(selectedMenu == DS_Menu.bucketFill){
					// 512x282 is the texture size used for every piece when mapping the touch to
					// pixels.
					Vector2 texturePos = GetFillTexturePosition(fingerPos,512,282);
					bucketFillSFX();
					int textureIndex = int.Parse (selectedObject.name);
					string textureName = shape.renderer.materials [textureIndex].mainTexture.name;
					textureName = textureName.Replace("(Clone)", string.Empty);
					string textureNameToClone = SHW_DS_Constants._Shapes_1_10 + textureName;
					// Before filling, the piece's texture is re-cloned from the asset named by its
					// current name minus Unity's "(Clone)" suffix under the shapes path.
					createMeshesScript.cloneTexturesForShape(textureIndex,textureNameToClone);
					fillTheShape(textureIndex,currentColor,borderColor,(int)texturePos.x,(int)texturePos.y);
				}
				else if(selectedMenu == DS_Menu.paint){
					Vector3 worldPos = GetWorldPos(fingerPos);  // Get the Object in 3d Point in respect with the screen touch.
					Vector2 texturePos = GetFillTexturePosition(fingerPos,512,282);
					int textureIndex = int.Parse (selectedObject.name);
					DS_DrawDot(texturePos,textureIndex);
				}			}
			else if (selectedObject.tag == "DS_Interface") {				if(selectedObject.name == "UI_MenuButton"){					isMenuVisible = true;					base.CancelInvoke("playIdleSound");					BELLERO_SoundManager.stopAudioList();					ui_shapesMenu.SetActive(false);					SHW_DS_MainMenu tempMenu = _MenuObject.GetComponent<SHW_DS_MainMenu> () as SHW_DS_MainMenu; //this is to enable disable child picture_.
					tempMenu.disableChildImageObject();
					// The menu slides to z -475 over one second. Its completion calls showMenu
					// here.
					iTween.MoveTo(_MenuObject , iTween.Hash("position",new Vector3(0,0,-475),"time",1.0f,"oncomplete","showMenu","oncompletetarget",gameObject,"easetype",iTween.EaseType.easeInOutSine));
				}
				else if(selectedObject.name == "UI_Brush"){					ui_PaintBrush.renderer.material.mainTexture	= LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._optionsImagesPath + "SW-Coloring_05_icon-pencil-color-active-ipad-hd") as Texture2D;					ui_BucketFill.renderer.material.mainTexture	= LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._optionsImagesPath + "SW-Coloring__icon-paint-bucket-inactive-ipad-hd") as Texture2D;
					// The sound is chosen from selectedMenu before menuController changes it.
					playInterfaceButtonSFX();					menuController(DS_Menu.paint);				}
				else if(selectedObject.name == "UI_Bucket"){					ui_PaintBrush.renderer.material.mainTexture	= LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._optionsImagesPath + "SW-Coloring_04_icon-pencil-color-inactive-ipad-hd") as Texture2D;					ui_BucketFill.renderer.material.mainTexture	= LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._optionsImagesPath + "SW-Coloring_01_icon-paint-bucket-active-ipad-hd") as Texture2D;					playInterfaceButtonSFX();					menuController(DS_Menu.bucketFill);				}
			}
			else if (selectedObject.tag == "DS_Color_Button") {
				// Colour buttons are found by their tag. Their object names are the colour names
				// that setColorForButton looks up.
				setColorForButton(selectedObject);			}
		}
		// Every tap outside the menu restarts the 10-second idle timer.
		if(!isMenuVisible){			base.CancelInvoke("playIdleSound");			Invoke("playIdleSound",10.0f);		}
	}
	/// <summary>
	/// A drag that starts while the menu is open only silences audio. Otherwise it needs touch
	/// enabled, an object under the start point, and no other finger already dragging.
	/// </summary>
	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
		if (isMenuVisible) {
			base.CancelInvoke ("playIdleSound");
			BELLERO_SoundManager.stopAudioList();
			return;
		}
		selectedObject = PickObject(startPos);		if(!touchEnabled || selectedObject == null || dragFingerIndex != -1)	return;
		base.CancelInvoke("playIdleSound");
		if (selectedMenu == DS_Menu.paint) {
			Vector3 worldPos = GetWorldPos(fingerPos);  // Get the Object in 3d Point in respect with the screen touch.
			// The finger is only claimed in paint mode. In bucket mode dragFingerIndex stays -1,
			// so the move handler ignores the drag.
			dragFingerIndex = fingerIndex;
			dragTextPosition = GetFillTexturePosition(fingerPos,512,282);
			lastPosition = worldPos;
		}
	}
	/// <summary>
	/// Last texture point of the stroke. Vector2.zero means there is no previous point, so a stroke
	/// restarts there.
	/// </summary>
	Vector2 dragTextPosition;

	/// <summary>
	/// Draws line segments while the claimed finger stays over the piece the drag began on.
	/// </summary>
	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta) {
		if(!touchEnabled || selectedObject == null || dragFingerIndex != fingerIndex)			return;
		if (selectedMenu == DS_Menu.paint) {
			GameObject tmpObj = PickObject(fingerPos);
			// Leaving every collider, or moving onto another object, resets the previous point.
			// Re-entering then starts a new stroke instead of drawing a line across the gap.
			if(tmpObj == null){
				dragTextPosition = Vector2.zero;
				return;
			}
			if(selectedObject.name != tmpObj.name){
				dragTextPosition = Vector2.zero;
				return;
			}

			Vector3 worldPos = GetWorldPos(fingerPos);  // Get the Object in 3d Point in respect with the screen touch.
			Vector2 texturePos = GetFillTexturePosition(fingerPos,512,282);

			int textureIndex;
			// TryParse skips objects with non-numeric names, unlike the int.Parse in the tap
			// handler.
			if(!int.TryParse (tmpObj.name, out textureIndex)){
				return;
			}

			brushPaintingSFX_OnMove();
			// The first valid move after a reset uses the current point as both ends, so only a
			// dab is drawn.
			if(dragTextPosition == Vector2.zero){
				dragTextPosition = texturePos;
			}
			// Joins the previous point to this one. Storing this point afterwards makes the next
			// move continue the line.
			DS_Brush(dragTextPosition,texturePos,textureIndex);

			dragTextPosition = texturePos;
			
			lastPosition = worldPos;
		}
	}


	/// <summary>
	/// Only the claimed finger ends the drag. Releasing it frees the slot for a new drag and clears
	/// the picked object.
	/// </summary>
	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos) {		if(dragFingerIndex != fingerIndex)	return;
		if (fingerIndex == dragFingerIndex) {
			dragFingerIndex = -1;
			selectedObject = null;
		}
		if(!touchEnabled)	return;
		
		// Restarts the idle prompt unless the menu is open.
		if(!isMenuVisible){			Invoke("playIdleSound",10.0f);		}
    }
	/// <summary>
	/// Captures the screen into a new texture. It waits for the end of the frame so ReadPixels
	/// reads a finished frame. The capture contains the frame, shape text and child card, but not
	/// the hidden screenShot quad.
	/// </summary>
	IEnumerator ScreenshotEncode() {
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		// create a texture to pass to encoding
		texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// put buffer into texture
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		// Apply uploads the read pixels before assignScreenShot shows them on the quad.
		texture.Apply();
		// The picture is shown and animated at once. The PNG encoding waits one frame, which
		// spreads the cost of the two heavy steps.
		assignScreenShot ();
		// split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
		yield return 0;
		// encode the file
		byte[] bytes = texture.EncodeToPNG();
		// The same PNG bytes go to the data manager for this shape and to the device gallery.
		dataManager.saveDataWithScreenShot(shapeName, bytes);AGGameState.saveImageToGallery(bytes, "DrawingShapes_Screenshot", shapeName);
	}
	/// <summary>
	/// Records a result of 1 for the shape and completes the level. It then loads another shape
	/// while questionCount is below the teacher's frequency for the category; otherwise it hands
	/// over to the next game in the loop. Example: with frequency 3, photos one and two load new
	/// shapes and the third moves on.
	/// </summary>
	void loadNextShape(){
		if (questionCount < AGGameState.TeacherTabFrequencyForSkillID (dataManager.currentCategoryID)) {
			resetAllObjects ();
			dataManager.calculateResult (1, shapeName);
			dataManager.levelCompleteWithThreshold ();
			dataManager.fetchLevelData ();
			getDataForCurrentLevel ();
		} else {
			// The last shape is still scored and completed before the game switch.
			dataManager.calculateResult (1, shapeName);
			dataManager.levelCompleteWithThreshold ();
			AGGameState.loadNextGameInLoop (AGGameIndex.k_ShapeWorld_DrawingShapes);
		}
	}
	/// <summary>
	/// Hides the live frame graphic and the child card, and shows the captured image with an unlit
	/// shader in their place.
	/// </summary>
	void assignScreenShot(){
		screenShotFrame.renderer.enabled = false;
		childInfo.SetActive(false);
		screenShot.SetActive (true);
		// Unlit/Texture shows the capture at its captured colours, whatever the scene lighting.
		screenShot.renderer.material.mainTexture = texture;		Cocos2DExtensions.SetShader (screenShot, "Unlit/Texture");
		animateScreenShotAndThenDelete ();
	}
	/// <summary>
	/// One switch for the photo mode. false hides every control and the top-menu child image and
	/// blocks drawing input; true brings them all back.
	/// </summary>
	void changeAllObjectsRendererSettings(bool status){
		touchEnabled = status;
		for (int i=0; i<colorButtonList.Count; i++) {
			GameObject obj = colorButtonList[i];
			obj.SetActive(status);
		}

		selectedColorIndicator.renderer.enabled = status;
		ui_PaintBrush.SetActive (status);
		ui_BucketFill.SetActive (status);
		ui_Camera.SetActive (status);
		ui_shapesMenu.SetActive(status);		
		deck.renderer.enabled = status;
		// These two buttons are looked up by name at call time. GameObject.Find only finds active
		// objects.
		GameObject tmpBtn = GameObject.Find ("dorvoriaHomeButton");
		tmpBtn.renderer.enabled = status;
		GameObject tmpBtn2 = GameObject.Find ("ShapeMenuIconPrefab");
		tmpBtn2.renderer.enabled = status;

		AGTopMenu tempCameraTopMenu =  Camera.main.camera.GetComponent<AGTopMenu>() as AGTopMenu;
		tempCameraTopMenu.childImage.SetActive(status);
	}
	/// <summary>
	/// Runs when the screenshot's fall-away animation ends. Destroying the frame also destroys its
	/// children, including the screenshot quad and the child card. The capture texture is freed
	/// separately.
	/// </summary>
	void destroyScreenShot(){
		Destroy (screenShotFrame);
		screenShotFrame = null;
		screenShot = null;
		shapeTextObj = null;
		DestroyObject(texture);
		// Puts the last painting tool back into selectedMenu, or paint if none was chosen. Leaving
		// the camera mode here lets the next camera press get past menuController's same-state
		// check.
		if (presentedColorsMode == "Brush") {
			selectedMenu = DS_Menu.paint;		} else if (presentedColorsMode == "Bucket") {
			selectedMenu = DS_Menu.bucketFill;		} else if (selectedMenu == DS_Menu.camera) {
			selectedMenu = DS_Menu.paint;
		}
		changeAllObjectsRendererSettings(true);
		menuController(selectedMenu);
		// The next shape or game loads 0.2 s after the UI returns.
		Invoke ("loadNextShape", 0.2f);
	}
	/// <summary>
	/// After 0.5 s, the frame turns to 25° and shrinks to half size over 1.75 s. From 1.5 s it
	/// slides 1000 units down over 1.5 s, so destroyScreenShot runs about 3 s after the start.
	/// </summary>
	void animateScreenShotAndThenDelete(){		iTween.RotateTo(screenShotFrame,iTween.Hash("delay",0.5f,"rotation",new Vector3(0,0,25),"time",1.75f));		iTween.ScaleTo(screenShotFrame,iTween.Hash("delay",0.5f,"scale",new Vector3((screenShotFrame.transform.localScale.x/2),(screenShotFrame.transform.localScale.y/2),1),"time",1.75f));		iTween.MoveTo(screenShotFrame,iTween.Hash("delay",1.5f,"position",new Vector3(screenShotFrame.transform.localPosition.x ,screenShotFrame.transform.localPosition.y-1000, screenShotFrame.transform.localPosition.z),"time",1.5f,"onComplete","destroyScreenShot","oncompletetarget",gameObject,"easetype", iTween.EaseType.linear));
	}
	/// <summary>
	/// Starts the same capture coroutine that takeScreenShot starts directly.
	/// </summary>
	void callScreenShotMethodWithDelay(){
		StartCoroutine (ScreenshotEncode ());
	}	void takeScreenShot(){		changeAllObjectsRendererSettings(false);
		// takeScreenShot hides the UI, builds the frame with the shape's name image and the child
		// card, and then captures. The screenshot quad stays hidden until assignScreenShot fills
		// it.
		screenShotFrame = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._prefabsPath + "Frame"), Vector3.zero, Quaternion.identity) as GameObject;
		screenShot = screenShotFrame.transform.FindChild ("ScreenShot").gameObject;
		shapeTextObj = screenShotFrame.transform.FindChild ("Text").gameObject;		shapeTextObj.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._Shapes_1_10_Text + textImage) as Texture;		addChildInfo();
		// The frame is created at the origin, so this is minus the device height offset. Example:
		// an offset of 100 gives ssPos -100.
		float ssPos = getPosOF_Y_ToSetGameObjectAccordingToDevice(screenShotFrame);
		Debug.Log("Value of ssPos:"+ssPos);
		// With ssPos -100, the frame is scaled to 1280x700 and centred 50 units down, so it fills
		// the shortened screen.
		screenShotFrame.transform.localScale = new Vector3(1280,800+ssPos,1);
		screenShotFrame.transform.localPosition = new Vector3(0,ssPos/2,-875);		screenShot.SetActive (false);
		screenShotProcessingSFX ();
		// The coroutine waits for the frame to finish rendering, so the UI hidden above is already
		// gone from the capture.
		StartCoroutine (ScreenshotEncode ());
	}
	/// <summary>
	/// Plays the spoken colour name, loaded as "word_" plus the button's name.
	/// </summary>
	void playSelectedColorName(){
		listOfClips = new List<AudioClip> ();
		AudioClip audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "word_" + selectedColorButton.name) as AudioClip;
		listOfClips.Add (audClip);
		BELLERO_SoundManager.playAudioList (listOfClips);
	}
	/// <summary>
	/// listOfClips is replaced on each call, so every playback gets a new list. The intro plays a
	/// prompt and then the shape's name.
	/// </summary>
	List<AudioClip> listOfClips = new List<AudioClip>();	void playGameIntroVO(){
		listOfClips = new List<AudioClip> ();
		AudioClip commonVO = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath+ "art_todo_1") as AudioClip;
		AudioClip audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "SHW_word_" + shapeName) as AudioClip;
		listOfClips.Add (commonVO);
		listOfClips.Add (audClip);
		BELLERO_SoundManager.playAudioList (listOfClips);
	}	void playIdleSound(){		listOfClips = new List<AudioClip> ();
		// playIdleSound chooses one of two prompts at random. Range(0,2) on integers returns 0 or
		// 1, giving either two clips or one.
		AudioClip comVo1 = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "all_pick_2") as AudioClip;
		AudioClip colorVo = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "word_color") as AudioClip;
		AudioClip moveHereVO = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "all_pick_color") as AudioClip;
		int val = UnityEngine.Random.Range (0, 2);
		if (val == 0) {
			listOfClips.Add (comVo1);
			listOfClips.Add (colorVo);
		} else {
			listOfClips.Add (moveHereVO);		}		BELLERO_SoundManager.playAudioList (listOfClips);
		// Reschedules itself every 20 s until a handler cancels it with CancelInvoke.
		base.Invoke("playIdleSound",20.0f);	}
	/// <summary>
	/// Landing sound for the shape drop, played half a second after the drop starts.
	/// </summary>
	void playIntroShapeDroppingSFX(){		AudioClip audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "BumperCar_SFX_Intro_A_01") as AudioClip;		BELLERO_SoundManager.playSFX (audClip);
	}
	void screenShotProcessingSFX(){
		AudioClip audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "Colors_SFX_camera_02") as AudioClip;		
		BELLERO_SoundManager.playSFX (audClip);
	}
	void playCameraSFX(){
		listOfClips = new List<AudioClip> ();
		AudioClip cameraClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "Colors_SFX_camera_03") as AudioClip;
		AudioClip commonVO = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "all_praise_1") as AudioClip;
		AudioClip audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "SHW_word_" + shapeName) as AudioClip;
		listOfClips.Add (cameraClip);
		listOfClips.Add (commonVO);
		listOfClips.Add (audClip);		
		BELLERO_SoundManager.playAudioList (listOfClips);
	}
	void playShapeNameVO(){
		listOfClips = new List<AudioClip> ();
		AudioClip audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "SHW_word_" + shapeName) as AudioClip;
		listOfClips.Add (audClip);		
		BELLERO_SoundManager.playAudioList (listOfClips);
	}
	/// <summary>
	/// Picks the click sound for the current mode. For other modes the clip stays null.
	/// </summary>
	void playInterfaceButtonSFX(){
		AudioClip audClip = null;
		if (selectedMenu == DS_Menu.paint) {
			audClip = LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._soundsPath + "Colors_SFX_brush_click_01") as AudioClip;
		}else if (selectedMenu == DS_Menu.bucketFill) {
			audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "Colors_SFX_bucket_click_01") as AudioClip;
		}
		BELLERO_SoundManager.playSFX (audClip);
	}
	void bucketFillSFX(){		AudioClip audClip;		audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "bucket_splash_04") as AudioClip;		BELLERO_SoundManager.playSFX (audClip);
	}
	/// <summary>
	/// Drag strokes use playWithDelay, while single dabs use playSFX.
	/// </summary>
	void brushPaintingSFX_OnMove(){		AudioClip audClip;		audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "paint_brush_02(New)") as AudioClip;		BELLERO_SoundManager.playWithDelay (audClip);
	}
	void brushPaintingSFX_OnTap(){		AudioClip audClip;		audClip = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._soundsPath + "paint_brush_02(New)") as AudioClip;		BELLERO_SoundManager.playSFX (audClip);
	}
	void fadeOutColor(){
		iTween.FadeTo (colorLabel,0.0f,1.5f);
	}
	/// <summary>
	/// Only one colour label exists at a time. It appears 70.5 units above the selected button and
	/// fades over 1.5 s, starting 1.5 s after it appears.
	/// </summary>
	void showLabelOnSelectedColor(){
		if (colorLabel != null) {
			Destroy(colorLabel);
		}
		Vector3 colorLabelPos = new Vector3 (selectedColorButton.transform.position.x, selectedColorButton.transform.position.y + 70.5f, selectedColorButton.transform.position.z);
		colorLabel = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._prefabsPath + "colorsLabel"), colorLabelPos, Quaternion.identity) as GameObject;
		colorLabel.transform.FindChild ("colorText").GetComponent<TextMesh> ().text = selectedColorButton.name;

		Invoke ("fadeOutColor", 1.5f);
	}
	/// <summary>
	/// Marks the starting colour button with a selection indicator at the button's position.
	/// currentColor is not changed here.
	/// </summary>
	void setFirstDefaultColor(GameObject defaultColor){
		selectedColorButton = defaultColor;
		selectedColorIndicator  = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._prefabsPath + "ColorSelState"), Vector3.zero, Quaternion.identity) as GameObject;
		selectedColorIndicator.transform.position = new Vector3(selectedColorButton.transform.position.x,selectedColorButton.transform.position.y,selectedColorButton.transform.position.z);
	}
	/// <summary>
	/// Fixed Y positions used by highlightSelectedButton: -330 for the selected button and -350 for
	/// its indicator.
	/// </summary>
	private float selectedYPos = -330;
	private float buttonYPos = -350;
	/// <summary>
	/// Does nothing until a default colour exists. Picking the current colour again only repeats
	/// its spoken name.
	/// </summary>
	void setColorForButton(GameObject button){
		if (selectedColorButton != null) {
			if(selectedColorButton.name == button.name){
				playSelectedColorName();				return;
			}			selectedColorButton = button;			selectedColorIndicator.transform.position = new Vector3(selectedColorButton.transform.position.x,selectedColorButton.transform.position.y,selectedColorButton.transform.position.z);
			// The three looked-up values are used in order as red, green and blue out of 255.
			// Example: Orange (255,116,0) gives (1, 0.455, 0). createColorFromName returns black
			// for any name it does not know.
			playSelectedColorName();			ArrayList tempColorArr = new ArrayList();			tempColorArr = createColorFromName(selectedColorButton.name);			float RedColor 		= (float)tempColorArr[0];			float BlueColor		= (float)tempColorArr[1];			float YellowColor	= (float)tempColorArr[2];			currentColor = new Color (RedColor/255,BlueColor/255,YellowColor/255,1);
		}
	}	ArrayList createColorFromName(string k_name){		ArrayList tempArr = new ArrayList() ;		switch (k_name) {		case "White":			tempArr.Add((float)255);			tempArr.Add((float)255);			tempArr.Add((float)255);			break;		case "Black":			tempArr.Add((float)0);			tempArr.Add((float)0);			tempArr.Add((float)0);			break;		case "Red":			tempArr.Add((float)219);			tempArr.Add((float)5);			tempArr.Add((float)0);			break;		case "Orange":			tempArr.Add((float)255);			tempArr.Add((float)116);			tempArr.Add((float)0);			break;		case "Yellow":			tempArr.Add((float)255);			tempArr.Add((float)222);			tempArr.Add((float)0);			break;		case "Gray":			tempArr.Add((float)152);			tempArr.Add((float)152);			tempArr.Add((float)152);			break;		case "Green":			tempArr.Add((float)86);			tempArr.Add((float)191);			tempArr.Add((float)0);			break;		case "Pink":			tempArr.Add((float)255);			tempArr.Add((float)166);			tempArr.Add((float)172);			break;		case "Blue":			tempArr.Add((float)29);			tempArr.Add((float)55);			tempArr.Add((float)166);			break;		case "Purple":			tempArr.Add((float)144);			tempArr.Add((float)0);			tempArr.Add((float)142);			break;		case "Cyan":			tempArr.Add((float)0);			tempArr.Add((float)255);			tempArr.Add((float)255);			break;		case "Brown":			tempArr.Add((float)117);			tempArr.Add((float)76);			tempArr.Add((float)41);			break;		default:			tempArr.Add((float)0);			tempArr.Add((float)0);			tempArr.Add((float)0);			break;		}		return tempArr;	}

	
	/// <summary>
	/// Button names in creation order: the first six belong to the first column, the last six to
	/// the second, matching the two texture arrays.
	/// </summary>
	string[] colorsLabel = new string[]{"Purple","Blue","Green","Red","Gray","White","Pink","Cyan","Yellow","Orange","Brown","Black"};

	/// <summary>
	/// Textures for the first column, in the same order as the first six names in colorsLabel.
	/// </summary>
	string [] firstColumnColorNames = new string[]{
		"SW-Coloring_09_Color-purple-144-0-142-ipad-hd",//1
		"SW-Coloring_11_Color-blue-dark-29-55-166-ipad-hd",//2
		"SW-Coloring_14_Color-green-86-191-0-ipad-hd",//3
		"SW-Coloring_15_Color-Red-219-5-0-ipad-hd",//4
		"SW-Coloring_22_Color-Gray-152-152-152-ipad-hd",//5
		"SW-Coloring_19_Color-white-255-255-255-ipad-hd"};//6

	/// <summary>
	/// Textures for the second column, matching colorsLabel entries 6 to 11.
	/// </summary>
	string [] secondColumnColorNames = new string[]{
		"SW-Coloring_10_Color-baby-pink-255-166-172-ipad-hd",//7
		"SW-Coloring_21_Color-Cyan-0-255-255-ipad-hd",//8
		"SW-Coloring_13_Color-yellow-255-222-0-ipad-hd",//9
		"SW-Coloring_16_Color-Orange-255-116-0-ipad-hd",//10
		"SW-Coloring_18_Color-brown-dark-117-76-41-ipad-hd",//11
		"SW-Coloring_20_Color-black-0-0-0-ipad-hd"};//12

	/// <summary>
	/// Six Y rows, 75 units apart, shared by both columns. createColorButtonsOnDeck builds the
	/// first column at x 545. Each button is shifted by the width offset and half the height
	/// offset, named, textured and parented under colors_Parent.
	/// </summary>
	private float[] yPosOfColorButtons = new float[] {250f,175f,100f,25f,-50f,-125f};	void createColorButtonsOnDeck(){		colorButtonList = new List<GameObject>();		for (int i = 0; i < 6; i++) {			GameObject tempColorObj = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._newColorObjPath), new Vector3 (545, yPosOfColorButtons [i], -50), Quaternion.identity) as GameObject;			float xPosOfColorBtn = forMenu_getPosOF_X_ToSetGameObjectAccordingToDevice(tempColorObj);			float yPosOfColorBtn = forMenu_getPosOF_Y_ToSetGameObjectAccordingToDevice(tempColorObj);			tempColorObj.transform.position = new Vector3(xPosOfColorBtn,yPosOfColorBtn,tempColorObj.transform.position.z);			tempColorObj.name = colorsLabel [i];			tempColorObj.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._newColorImagesPath+ firstColumnColorNames [i]) as Texture;			tempColorObj.transform.parent = colors_Parent.transform;			colorButtonList.Add(tempColorObj);		}		for (int i = 0; i < 6; i++) {
			// The second column at x 610 is built the same way.
			GameObject tempColorObj = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._newColorObjPath), new Vector3 (610, yPosOfColorButtons [i], -50), Quaternion.identity) as GameObject;
			float xPosOfColorBtn = forMenu_getPosOF_X_ToSetGameObjectAccordingToDevice(tempColorObj);
			float yPosOfColorBtn = forMenu_getPosOF_Y_ToSetGameObjectAccordingToDevice(tempColorObj);
			tempColorObj.transform.position = new Vector3(xPosOfColorBtn,yPosOfColorBtn,tempColorObj.transform.position.z);
			// Index i+6 takes the second half of colorsLabel for this column.
			tempColorObj.name = colorsLabel [(i+6)];
			tempColorObj.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource (SHW_DS_Constants._newColorImagesPath+ secondColumnColorNames [i]) as Texture;
			tempColorObj.transform.parent = colors_Parent.transform;			colorButtonList.Add(tempColorObj);
		}

		// Index 11 is the last button of the second column, named "Black".
		setFirstDefaultColor (colorButtonList[11]);
	}
	/// <summary>
	/// Moves the selected button and its indicator to the fixed Y positions above, then shows the
	/// colour's label.
	/// </summary>
	void highlightSelectedButton(){		selectedColorButton.transform.position = new Vector3(selectedColorButton.transform.position.x,selectedYPos,selectedColorButton.transform.position.z);		Debug.Log("Sel Buton:"+selectedColorButton.transform.position);		selectedColorIndicator.transform.position = new Vector3(selectedColorButton.transform.position.x,buttonYPos,selectedColorButton.transform.position.z);		Debug.Log("Sel Ind:"+selectedColorIndicator.transform.position);		showLabelOnSelectedColor();	}}
