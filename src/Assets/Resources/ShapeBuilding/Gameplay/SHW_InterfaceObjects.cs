/*
 * Runs the drag-and-drop part of a shape-building puzzle. CreateShapes takes a list of hidden
 * target shapes, lays out a row of draggable copies, and turns on touch and completion checking. A
 * drag that starts on one of those copies selects it and records which targets share its name.
 * While a copy is selected, Update snaps it onto a matching target once it comes close enough.
 * When every target is filled, the level is scored and QuestionCompleted plays the exit rotation.
 * SendMessageToManager then undoes that rotation and asks the game manager for the next level.
 */
using UnityEngine;
using System.Collections;
using System;

public class SHW_InterfaceObjects : SampleBase {
    public GameObject SHAPE_TEXT;
	public bool IsTouchEnable;
	/// <summary>
	/// Gates the snapping check in Update. CreateShapes sets it and QuestionCompleted clears it, so
	/// no snapping happens between levels.
	/// </summary>
	bool CHECKFORCOMPLETEION = false;
	int totalCorrectMoved = 0;
	public GameObject currentSelectedObject;
	Vector3 oldPosition;
	/// <summary>
	/// Holds the same list object passed to CreateShapes, not a copy. Each filled target is removed
	/// from it, so a target can't be matched twice.
	/// </summary>
	ArrayList orignalShapes;
	/// <summary>
	/// Holds the targets whose names match the piece being dragged. It is refilled at every drag
	/// start.
	/// </summary>
	ArrayList currentShapeToMatch ;
	int totalShapes = 0;
	/// <summary>
	/// A value of -1 means no finger is dragging. Otherwise it holds the index of the finger whose
	/// move and end events are honoured.
	/// </summary>
	int dragFingerIndex = -1;
	SHW_GameManager gameManager;
	public AudioClip LevelCompletion;
	public AudioClip CorrectShapePlacementSound;
	public string currentShapeName{
		get;
		set;
	}
	void OnEnable()
	{
		// Register our event handlers
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
		
	}
	
	void OnDisable()
	{
		// Unregister our event handlers
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	/// <summary>
	/// Counts drags that start on one of this object's pieces since the last CreateShapes, whether
	/// or not they end in a match.
	/// </summary>
	int _totalAttempts = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update()
	{
		// This runs on every frame while a piece is selected, so a piece snaps as soon as it
		// passes over a match mid-drag, without waiting for release.
		if( CHECKFORCOMPLETEION &&  currentSelectedObject != null && currentShapeToMatch.Count > 0)
		{
			foreach(GameObject shape in currentShapeToMatch )
			{
				// The snap radius is half of the target's half-width. For example, a target whose
				// bounds extents.x is 40 accepts any piece whose centre lies within 20 units of
				// its own, with z ignored.
				float correctDistance = shape.renderer.bounds.extents.x/2f;
				if(Vector2.Distance(currentSelectedObject.transform.position,shape.transform.position) <= correctDistance )
				{
					// Clearing the finger index here makes the coming drag-end event skip its
					// reset, because that reset would touch the destroyed piece.
					dragFingerIndex = -1;
					// The target takes the piece's material, then becomes visible, so it appears
					// filled in the piece's colour.
					shape.renderer.material = currentSelectedObject.renderer.material;
					Destroy(currentSelectedObject);
					currentSelectedObject = null;
					shape.SetActive(true);
					totalCorrectMoved++;
					audio.Play();
					if(totalCorrectMoved == totalShapes)
					{
						//LEVEL COMPLETED 					
						gameManager.SetMenuButtonStat(false);
						AGGameState.AnimateStarFromPosition(new Vector3(0,125,0));
						SHAPE_TEXT.SetActive(true);
						audio.clip = LevelCompletion;
						audio.Play();
						Destroy(GameObject.Find("dotted_shape"));
						Invoke("QuestionCompleted",2);
						Debug.Log("currentshape: "+currentShapeName);

						// A level counts as well played when the number of drags is at most twice
						// the number of targets. For example, 7 targets allow up to 14 drags.
						gameManager.UpdateCoreData(currentShapeName, _totalAttempts<=totalShapes*2?true:false );
					}
					// Removing from the list while the foreach is looping over a different list is
					// allowed. The break then ends the search after one match per frame.
					orignalShapes.Remove(shape);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Called through Invoke 2 seconds after the last target is filled.
	/// </summary>
	public void QuestionCompleted()
	{	
		// Once the manager's QuestionPlayed count reaches this threshold, the next game in the
		// loop loads and none of the reset below runs.
		if(gameManager.QuestionPlayed >= 300000000)
		{
			
			AGGameState.loadNextGameInLoop(AGGameIndex.k_ShapeWorld_ShapeBuilding);			
			return;
		}
		
		IsTouchEnable = false;
		CHECKFORCOMPLETEION = false;
		totalCorrectMoved = 0;
		totalShapes = 0;
		dragFingerIndex = -1;
		currentSelectedObject = null;
		oldPosition = Vector3.zero;
		orignalShapes.Clear();
		currentShapeToMatch.Clear();
		
		transform.localPosition = new Vector3(0,0,-50);
		// The 1.4 second delay is longer than the 1.2 second rotations below. This lets them
		// finish before SendMessageToManager snaps everything back upright.
		Invoke("SendMessageToManager",1.4f);
		
		GameObject globe = GameObject.Find("globeGround");
		iTween.RotateTo(globe, new Vector3(0,0, -120),1.2f);
		
		// A temporary pivot at the globe's x and y. The puzzle layers are re-parented under it so
		// that they swing around the globe along with it. SendMessageToManager finds it by this
		// name and destroys it.
		GameObject frameHolder = new GameObject("mainRotater");
		frameHolder.transform.position = new Vector3(globe.transform.position.x,globe.transform.position.y,0);
		
		GameObject wireFrameElements = GameObject.Find("WireFrame");
		wireFrameElements.transform.parent = frameHolder.transform;
		
		iTween.RotateTo(frameHolder, new Vector3(0,0, -120),1.2f);
		
		
		SHAPE_TEXT.transform.parent = frameHolder.transform;
		GameObject TextureShapeElements = GameObject.Find("TextureShapes");
		TextureShapeElements.transform.parent = frameHolder.transform;
		GameObject FrontLayerElements = GameObject.Find("FrontLayerElements");
		FrontLayerElements.transform.parent = frameHolder.transform;
		
		
		GameObject wireFrameShadow =  GameObject.Find("WireframeShadow");
		Cocos2DExtensions.SetOpacity(wireFrameShadow,0);
		
		gameManager.playAnimationEndOfLayer3();
		
		GameObject Background = GameObject.Find("Backgrounds");
		Background.SendMessage("QuestionCompleteAnimation");
		
	}
	
	/// <summary>
	/// Undoes QuestionCompleted's re-parenting and rotation, and recentres the front layer on x and
	/// y. Only after that does it ask the manager for the next level.
	/// </summary>
	public void SendMessageToManager()
	{
		GameObject globe = GameObject.Find("globeGround");
		globe.transform.rotation = Quaternion.Euler(Vector3.zero);
		
		GameObject wireFrameElements = GameObject.Find("WireFrame");
		wireFrameElements.transform.parent = null;
		wireFrameElements.transform.rotation = Quaternion.Euler(Vector3.zero);
		
		GameObject TextureShapeElements = GameObject.Find("TextureShapes");
		TextureShapeElements.transform.parent = null;
		TextureShapeElements.transform.rotation = Quaternion.Euler(Vector3.zero);
		
		GameObject FrontLayerElements = GameObject.Find("FrontLayerElements");
		FrontLayerElements.transform.parent = null;
		FrontLayerElements.transform.rotation = Quaternion.Euler(Vector3.zero);
		FrontLayerElements.transform.position =new Vector3(0,0,FrontLayerElements.transform.position.z);
		
		
		SHAPE_TEXT.transform.parent = null;
		SHAPE_TEXT.transform.rotation = Quaternion.Euler(Vector3.zero);
		
		GameObject frameHolder = GameObject.Find("mainRotater");
		
		Destroy(frameHolder);
		
		gameManager.LoadNextLevel();
	}
	
	/// <summary>
	/// The pieces are laid out in a row. Each piece's centre sits one half-width to the right of
	/// the previous piece's right edge plus a 15 unit gap.
	/// </summary>
	public void CreateShapes(ArrayList shapesArray)
	{
		// Assigning the placement sound here lets the plain audio.Play in Update use it. Level
		// completion replaces it with LevelCompletion.
		audio.clip = CorrectShapePlacementSound;
		_totalAttempts =0;
		totalShapes = shapesArray.Count;
		orignalShapes = shapesArray;
		
		
		currentShapeToMatch = new ArrayList();
		
		Vector3 initialPosition= new Vector3(0,80,0);
		initialPosition = Cocos2DExtensions.Cocos2dToUnity(initialPosition);
		
		float xOffSet = 0f;
		float gapBetweenShapes = 15f;
		for(int i= 0; i < shapesArray.Count ; i++)
		{
			
			GameObject clip = shapesArray[i] as GameObject;
			GameObject obj = Instantiate(clip) as GameObject;
			Cocos2DExtensions.SetShader(obj,"Transparent/Unlit");
			Vector3 position;
			if(i == 0)
			{
				position = new Vector3(obj.renderer.bounds.extents.x,initialPosition.y,0);
			}
			else
			{
				position = new Vector3(xOffSet+obj.renderer.bounds.extents.x,initialPosition.y,0);
			}
			
			// For example, with half-widths of 20 and 30, the first piece sits at x 20 and the
			// offset becomes 55. The second sits at 85 and the offset becomes 130.
			xOffSet = position.x+obj.renderer.bounds.extents.x + gapBetweenShapes;
			
			
			obj.transform.parent = transform;
			obj.transform.localPosition = position;
			obj.SetActive(true);
			// A lone piece with a y scale of at least 1 is flattened to y 1, and x loses the same
			// amount. For example, (1.5, 1.5, 1) becomes (1.0, 1, 1).
			if(shapesArray.Count == 1)
			{
				if(obj.transform.localScale.y >= 1)
				{
					Vector3 scaledPosition = obj.transform.localScale;
					float multiple  = scaledPosition.y -1;
					
					Vector3 newPositon = new Vector3(scaledPosition.x-multiple,
					                                 1,
					                                 scaledPosition.z);
					
					obj.transform.localScale = newPositon;
					
					if(obj.name.Equals("crescentMoon01(Clone)"))
						obj.transform.localScale = new Vector2(0.8f,0.8f);
				}
			}
		}
		// Shifting the holder left by half the row width centres the row. With the example above,
		// it moves left by 65.
		if(shapesArray.Count > 0)
		{
			Vector3 position = transform.localPosition;
			position.x = position.x- xOffSet/2;
			transform.localPosition = position;
		}
		IsTouchEnable = true;
		CHECKFORCOMPLETEION = true;
	}
	
	/// <summary>
	/// Unity names an instantiated copy after its source with "(Clone)" appended. The drag handler
	/// strips that suffix, so only targets with exactly the piece's name qualify.
	/// </summary>
	void SetCurrentShapesToMatchOfID(string shapeID)
	{
		currentShapeToMatch.Clear();
		foreach(GameObject obj in orignalShapes)
		{
			if(obj.name == shapeID)
			{
				currentShapeToMatch.Add(obj);
			}
		}
	}
	// Trigerred when finger1 starts dragging
	private void FingerGestures_OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
		
		if(dragFingerIndex == -1 && IsTouchEnable)
		{
			currentSelectedObject = PickObject( fingerPos ) ;
			// The parent check limits dragging to the pieces made by CreateShapes. Anything else
			// that is picked clears the selection.
			if(currentSelectedObject != null && currentSelectedObject.transform.parent == transform)	
			{
				_totalAttempts++;
				dragFingerIndex = fingerIndex;
				oldPosition = currentSelectedObject.transform.position;
				SetCurrentShapesToMatchOfID(currentSelectedObject.name.Replace("(Clone)",string.Empty));
				
			}
			else
			{
				currentSelectedObject = null;
			}
		}
	}
	
	// Trigerred when finger1 moves over the screen
	private void FingerGestures_OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{
		if( fingerIndex == dragFingerIndex  ) {
			Vector2 worldPos = GetWorldPos( fingerPos ) ;
			// The z of -500 keeps the dragged piece in front of everything it passes over.
			currentSelectedObject.transform.position = new Vector3(worldPos.x,worldPos.y,-500);
		}		
		
	}
	
	// Trigerred when finger1 is no longer touching the screen
	private void FingerGestures_OnFingerDragEnd( int fingerIndex, Vector2 fingerPos )
	{
		if( fingerIndex == dragFingerIndex  ) {
			// A drag that ends without a snap puts the piece back where the drag began, with z
			// returned to 0.
			currentSelectedObject.transform.position = new Vector3(oldPosition.x,oldPosition.y,0);
			dragFingerIndex = -1;
		}		
	}
	public void SetGameManager(SHW_GameManager Manager)
	{
		gameManager = Manager;
	}
}
