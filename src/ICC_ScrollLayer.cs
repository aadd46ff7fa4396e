/*
 * Turns a list of pages into a horizontal pager driven by FingerGestures drag and tap events, in a
 * bounded mode or an infinite mode that wraps around. The touch handlers follow one finger, decide
 * from distance and angle whether a move is a page slide or a free drag, move the layer with the
 * finger while sliding, and on release pick a target page and tween there with iTween. Bounded
 * mode keeps pages in order and shifts the whole layer by scrollDistance per page. Infinite mode
 * keeps the current page at the middle index of layers; after each tween it rotates the list and
 * snaps the layer back, so a neighbour always waits on each side. SetupScrollLayer runs once from
 * Start, so fields set on an object returned by a factory take effect before the first layout, and
 * every stage is reported through the public events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ICC_ScrollLayer : ICC_Layer {
	
	public const int ICC_DEVICE_WIDTH = 800;
	public const int ICC_DEVICE_HEIGHT = 1280;
	
	/// <summary>
	/// One-based number of the current page; in infinite mode AdjustPagesForNewIndex keeps it
	/// wrapped into 1..layers.Count.
	/// </summary>
	public int currentPageNo =1;
	private Vector2 startPosition = Vector2.zero;

	/// <summary>
	/// Page order on screen: index i sits at x = i*scrollDistance. In infinite mode the list is
	/// rotated in place, so the order differs from pageNo order.
	/// </summary>
	public List<ICC_Page> layers = new List<ICC_Page>();
	
	/// <summary>
	/// Screen pixels the finger must travel in x before a slide or drag starts.
	/// </summary>
	public float minimumTouchLengthToSlide = 10.0f;
	/// <summary>
	/// Screen pixels of swipe, measured from where sliding began, needed on release to change page
	/// instead of snapping back.
	/// </summary>
	public float minimumTouchLengthToChangePage = 30.0f;

	public ICCScrollState currentScrollState = ICCScrollState.kICCScrollStateIdle;
	
	public float pageChangeSpeed = 0.3f;
	public bool isTouchEnabled=true;
	
	/// <summary>
	/// Screen x that swipe distances are measured from; reset when sliding or dragging actually
	/// starts.
	/// </summary>
	private float swipeStart;
	/// <summary>
	/// Spacing between page origins, set only by the factory that takes pages and size, as
	/// layerWidth minus offSet; for example 800 and 40 give pages 760 apart.
	/// </summary>
	private float scrollDistance;
	/// <summary>
	/// In infinite mode, the index in layers of the current page, which is kept at the middle of
	/// the list.
	/// </summary>
	private int lastPageIndex;
	/// <summary>
	/// Guards SetupScrollLayer so a repeated call cannot rotate or reparent the pages a second
	/// time.
	/// </summary>
	private bool scrollIsSetup;
	/// <summary>
	/// Cached current page; in bounded mode it stays null until GetCurrentPage or JumpToPage runs,
	/// so GetNextPage, GetPreviousPage and the drag events can see null before then.
	/// </summary>
	private ICC_Page currentPageRef;

	public int pagesOffset; // to white a spacing between the pages
	public ICCScrollType currentScrollType;
	/// <summary>
	/// Finger that owns the current gesture, or -1 when none; touches from other fingers are
	/// ignored until the owning finger lifts.
	/// </summary>
	private int dragFingerIndex=-1;
	/// <summary>
	/// Extra x offset added to the layer position in infinite mode only; bounded-mode tweens ignore
	/// it.
	/// </summary>
	public int startX;


	/// <summary>
	/// When false every long enough move slides pages; when true only mostly horizontal moves slide
	/// and the rest become drag events.
	/// </summary>
	public bool isDraggingEnabled;

	#region Events
	
	public event ICCScrollBeginEventHandler OnICCScrollBegin;
    public event ICCScrollMoveEventHandler OnICCScrollMoved;
    public event ICCScrollWillEndEventHandler OnICCScrollWillEnd;
    public event ICCScrollDidEndEventHandler OnICCScrollDidEnd;
	
	//tap gestures
	public event ICCScrollDidEndEventHandler OnICCScrollDidTap;
	public event ICCScrollDidTapOnGameObjectEventHandler OnICCScrollDidTapOnGameObject;
	
	//drag events
	public event ICCScrollDragBeginEventHandler OnICCScrollDragBegin;
    public event ICCScrollDragMoveEventHandler OnICCScrollDragMoved;
    public event ICCScrollDragEndEventHandler OnICCScrollDragEnd;
	
	
	/// <summary>
	/// Each Raise method invokes its event only when something is subscribed, so raising with no
	/// listeners does nothing.
	/// </summary>
	internal void RaiseOnICCScrollBegin( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		if (OnICCScrollBegin != null) {
			OnICCScrollBegin(scrollLayer,OnLocation,onPage);
		}
	}
	
	internal void RaiseOnICCScrollMoved( ICC_ScrollLayer scrollLayer, Vector2 OnLocation)
	{
		if (OnICCScrollMoved != null) {
			OnICCScrollMoved(scrollLayer,OnLocation);
		}
	}
	
	internal void RaiseOnICCScrollWillEnd( ICC_ScrollLayer scrollLayer, ICC_Page onPage, ICCScrollDirection direction)
	{
		if (OnICCScrollWillEnd != null) {
			OnICCScrollWillEnd(scrollLayer,onPage,direction);
		}
	}
	
	internal void RaiseOnICCScrollDidEnd( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		if (OnICCScrollDidEnd != null) {
			OnICCScrollDidEnd(scrollLayer,OnLocation, onPage);
		}
	}
	
	//tap gestures
	internal void RaiseOnICCScrollDidTap( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		if (OnICCScrollDidTap != null) {
			OnICCScrollDidTap(scrollLayer,OnLocation, onPage);
		}
	}
	
	internal void RaiseOnICCScrollDidTapOnObject( ICC_ScrollLayer scrollLayer, GameObject onObject)
	{
		if (OnICCScrollDidTapOnGameObject != null) {
			OnICCScrollDidTapOnGameObject(scrollLayer,onObject);
		}
	}
	
	//drag events
	internal void RaiseOnICCScrollDragBegin( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		if (OnICCScrollDragBegin != null) {
			OnICCScrollDragBegin(scrollLayer,OnLocation,onPage);
		}
	}
	
	internal void RaiseOnICCScrollDragMoved( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		if (OnICCScrollDragMoved != null) {
			OnICCScrollDragMoved(scrollLayer,OnLocation,onPage);
		}
	}
	
	internal void RaiseOnICCScrollDragEnd( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		if (OnICCScrollDragEnd != null) {
			OnICCScrollDragEnd(scrollLayer,OnLocation,onPage);
		}
	}
	
	#endregion
	
	
	/// <summary>
	/// Atan2 is given dx before dy, so the angle is measured from straight up: (0, 5) gives 0, (5,
	/// 0) gives 90, (-5, 0) gives -90, and (10, 2) gives about 78.7.
	/// </summary>
	float GetAngleBetweenPoints(Vector2 startPoint, Vector2 endPoint)
	{
		// atan2 has output from -180 to 180 which is 360 degrees
        // The angle is relative to the target position so we need
        // to reverse up and down
        return Mathf.Atan2(endPoint.x - startPoint.x, endPoint.y - startPoint.y) * 180 / Mathf.PI;
	}

	//Converst to World Position from screen touches
	public static Vector3 GetWorldPos (Vector2 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay (screenPos);
        // Distance along the ray to the z = 0 plane; a camera at z = -10 looking down +z gives 10,
        // so the returned point has z 0.
        float dist = -ray.origin.z / ray.direction.z;//0 also, (z axis value) but this depends on orientation
        return ray.GetPoint (dist);
	}
	
	
	//to get a Game Object
	public static GameObject PickObject (Vector2 screenPos)
	{
        Ray ray = Camera.main.ScreenPointToRay (screenPos);
        RaycastHit hit;
        // Returns the nearest collider hit along the ray through the screen point, or null when
        // nothing is hit.
        if (Physics.Raycast (ray, out hit)) {
            return hit.collider.gameObject;
		}
     
        return null;
	}
	
	
	//to check if scroll layer is pressed else avoid scrolling and movements when not touched inside scroll layer
	bool IsTouchBeganInScrollLayer(Vector2 fingerPos)
	{
		// True only when the nearest hit is this layer's own box collider, so a collider lying in
		// front of it makes the touch count as outside.
		GameObject objAtLocation = PickObject(fingerPos);
		if(objAtLocation == gameObject) {
			return true;
		}
		return false;
	}

	//adjusting sprites
	void AdjustPagesForNewIndex(float index) {
		//Don't remove this line. Required.(adjust physical layers)
		int newIndex = (int)index;

		//adjusting physical layers
		int scrollIndex = newIndex - lastPageIndex;
		// A -1 index comes from moveToPage(0), whose tween returns to the same page, so nothing is
		// rotated and no DidEnd is raised.
		if (newIndex == -1) {
			return;
		}
		else if (scrollIndex > 0) {
			// Forward move: the page that was just left is taken off the front and appended, and
			// newIndex is brought back to lastPageIndex. With five pages and lastPageIndex 2,
			// index 3 gives one rotation and newIndex 2.
			for (int i=0; i<(Mathf.Abs (scrollIndex)); i++) {
				ICC_Page obj = layers[0];              
				layers.RemoveAt(0);              
				layers.Insert(layers.Count, obj);
			}
			newIndex -= scrollIndex;
		} else if (scrollIndex < 0)
		{
			// Backward move: the last page goes to the front, bringing the previous page to the
			// middle index.
			for (int i=0; i<(Mathf.Abs (scrollIndex)); i++) {
				int objIndex = layers.Count - 1;
				ICC_Page obj = layers[(layers.Count - 1)];            
				layers.RemoveAt(objIndex);            
				layers.Insert(0, obj);
			}
			
			newIndex += Mathf.Abs (scrollIndex);
		}
		
		// Clamps newIndex so lastPageIndex always addresses an existing page.
		if (newIndex>layers.Count -1)
		{
			newIndex = layers.Count -1;
		}

		//visible positioning
		int newCount = 0;
		// Re-lays the rotated pages and jumps the layer back to the middle index, so the snap back
		// lands exactly where the tween ended and cannot be seen.
		foreach (ICC_Page page in layers) {
			page.transform.localPosition = new Vector3((newCount*scrollDistance)+ ((width - page.width)/2),0,-1);
			newCount++;
		}
		//Setting up the scroll layer
		gameObject.transform.localPosition = new Vector3(-(lastPageIndex * scrollDistance)+startX,
				gameObject.transform.localPosition.y, 
				gameObject.transform.localPosition.z);
		
		lastPageIndex = newIndex;
		// The page number follows the same step as the rotation and wraps; with five pages, going
		// forward from 5 gives 1.
		currentPageNo += scrollIndex;
		if (currentPageNo <= 0) {
			currentPageNo = layers.Count;
		} else if (currentPageNo > layers.Count)
		{
			currentPageNo = 1;
		}
		currentPageRef = GetCurrentPage();
		RaiseOnICCScrollDidEnd(this,Vector2.zero,currentPageRef); //zero is to notify when scroll its position is zero (trick)
	}

	//adding box collider to each page of the scroller to recognize interaction
	void AddBoxCollider() {
		//adding box collider to recognise the touch on this layer
		if (gameObject.collider == null)
		{
			// Adds a collider only when the object has none, so the factory call and the later
			// call from SetupScrollLayer add just one.
			gameObject.AddComponent(typeof(BoxCollider));
			BoxCollider bc = gameObject.collider as BoxCollider;
			if (bc != null)
			{
				// One collider spans all pages side by side, using width per page rather than
				// scrollDistance.
				bc.size = new Vector3(width*layers.Count, height, 1f);
				if (currentScrollType == ICCScrollType.kICCScrollTypeHorizontal) {
					// Bounded pages sit at 0..Count-1 widths, so the centre is the middle of that
					// run.
					bc.center = new Vector3((width/2)*(layers.Count-1),0,-10);
				} else if (currentScrollType == ICCScrollType.kICCScrollTypeInfiniteHorizontal) {
					int odd = 0;
					// Infinite centre: with five pages width*2, with four pages width*2 - width/2
					// = 1.5 widths, the middle of indices 0..3.
					if (layers.Count%2 == 0)//odd or even no significance
					{
						odd = width/2;
					}
					bc.center = new Vector3((width*(layers.Count/2))-odd,0,-10);
				}
			}
		}
	}
	
	void SetupScrollLayer() {
		if (scrollIsSetup) return;
		
		scrollIsSetup = true;
		switch (currentScrollType) {
		case ICCScrollType.kICCScrollTypeHorizontal:
			// Bounded mode: pages keep list order, are numbered from 1 and spaced scrollDistance
			// apart, centred within width when a page is narrower.
			for (int objIndex=0; objIndex<layers.Count; objIndex++) {
				ICC_Page page = (ICC_Page)layers[objIndex];
				
				//parenting
				page.transform.parent = transform;
				
				//updating attributes
				page.transform.localPosition = new Vector3(objIndex*scrollDistance+ ((width - page.width)/2),0,-1);
				page.pageNo = objIndex+1;
				
			}
			break;
		case ICCScrollType.kICCScrollTypeInfiniteHorizontal:
			// The integer division has already rounded down: five pages give index 2, four pages
			// give 2.
			lastPageIndex = (int)Mathf.Floor((float)(layers.Count/2));
			
			for (int objIndex=0; objIndex<layers.Count; objIndex++) {
				ICC_Page page = (ICC_Page)layers[objIndex];
				page.pageNo = objIndex+1;
			}
			
			// Moves pages from the end to the front until page 1 sits at lastPageIndex: five pages
			// become 4,5,1,2,3 and four pages become 3,4,1,2.
			int counter = lastPageIndex;
			if (layers.Count % 2 == 0) {
				counter--;
			}
			
			for (int obj=(layers.Count-1); obj>counter; obj--) {
				int objIndex = layers.Count-1;
				ICC_Page objToMove = (ICC_Page)layers[objIndex];
				
				layers.RemoveAt(objIndex);
				layers.Insert(0,objToMove);
				
			}
			int newPos = 0;
			foreach (ICC_Page page in layers) {
				page.transform.parent = transform;
				page.transform.localPosition = new Vector3(newPos*scrollDistance + ((width - page.width)/2),
						0,
						page.transform.position.z);
				newPos++;
			}
			
			//component assignments
			currentPageRef = GetCurrentPage();
			// Shifts the layer left so the page at lastPageIndex is the one shown.
			transform.localPosition = new Vector3(-(lastPageIndex *scrollDistance)+startX,
					transform.localPosition.y, 
					transform.localPosition.z);
			break;
		default:
			break;
		}
		AddBoxCollider();
	}
	
	/// <summary>
	/// Waits the tween time before raising DidEnd, so listeners hear of the new page about when the
	/// motion stops.
	/// </summary>
	IEnumerator SetupAndRaiseOnScrollDidEnd(Vector2 fingerPos,float delay) {
		yield return new WaitForSeconds(delay);
		RaiseOnICCScrollDidEnd(this,fingerPos,GetCurrentPage());
	}
	
	/// <summary>
	/// In bounded mode page is a page number; in infinite mode it is a step: 1 for next, -1 for
	/// previous, 0 to return to the current page.
	/// </summary>
	void moveToPage(int page) {
		switch (currentScrollType) {
		case ICCScrollType.kICCScrollTypeHorizontal:
			int posX = 0;
			float posY = 0;
			
			ICCScrollDirection direction = ICCScrollDirection.kICCScrollDirectionNone;
			
			// Target x for a page number; page 3 with scrollDistance 760 gives -1520.
			posX = (int)(-((page-1)*scrollDistance));
			posY = gameObject.transform.position.y;
			
			//tweening begins
			Vector3 newPos = new Vector3(posX,
					posY,
					gameObject.transform.position.z);
			iTween.MoveTo(gameObject,iTween.Hash("position",newPos,"time",pageChangeSpeed,"easetype",iTween.EaseType.linear));
			
			ICC_Page nextPage = null;
			// The WillEnd page is chosen from currentPageRef before currentPageNo is updated; it
			// assumes a move of at most one page, as swipes and GotoNext/Previous produce.
			if (page == currentPageNo) {
				nextPage = currentPageRef;
			} else if (page>currentPageNo) {
				 direction = ICCScrollDirection.kICCScrollDirectionRight;
				 nextPage = GetNextPage();
			} else  {
				 direction = ICCScrollDirection.kICCScrollDirectionLeft;
				 nextPage = GetPreviousPage();
			}
			currentPageNo = page;
			RaiseOnICCScrollWillEnd(this,nextPage,direction);
			
			StartCoroutine(SetupAndRaiseOnScrollDidEnd(Vector2.zero,pageChangeSpeed));
			break;
		case ICCScrollType.kICCScrollTypeInfiniteHorizontal:
			float newXPos = -scrollDistance;
			float jBy = -1;
			//even odd
			ICC_Page nextLayer = null;
			ICCScrollDirection direct = ICCScrollDirection.kICCScrollDirectionNone;
			switch (page) {
			case 1:
				// Tweens one page further, then AdjustPagesForNewIndex receives the new index and
				// rotates the list so the layer can jump back to the middle.
				jBy = lastPageIndex+1;
				newXPos = -jBy*scrollDistance;
				nextLayer = GetNextPage();
				direct = ICCScrollDirection.kICCScrollDirectionLeft;
				break;
			case -1:
				jBy = lastPageIndex-1;
				newXPos = -(scrollDistance * jBy);
				nextLayer = GetPreviousPage();
				direct = ICCScrollDirection.kICCScrollDirectionRight;
				break;
			case 0:	// never call this at else case, as it will also be called after AdjustPages completes n raises DidEnd event (redard setupAndRaiseAtEnd())
				newXPos = -(lastPageIndex * scrollDistance);
				nextLayer = currentPageRef;
				break;
			default:
				break;
			}
			
			//tweening begins
			float screenPointOnXAxis = gameObject.transform.parent.transform.position.x;
			Vector3 newVector = new Vector3(newXPos+startX+screenPointOnXAxis,gameObject.transform.position.y,gameObject.transform.position.z);
			// jBy is passed to the completion callback; it stays -1 for step 0 or an unknown step,
			// which AdjustPagesForNewIndex treats as no move.
			iTween.MoveTo(gameObject,iTween.Hash("position",newVector,"time",pageChangeSpeed,"easetype",iTween.EaseType.linear,"onComplete","AdjustPagesForNewIndex","onCompleteParams",jBy));
			RaiseOnICCScrollWillEnd(this,nextLayer,direct);
			break;
		default:
			break;
		}	
	}
	
	void SetupAndRaiseSlidingBeganOnLocation(Vector2 location) {
		currentScrollState = ICCScrollState.kICCScrollStateSliding;
		// Resets the swipe origin to where sliding started, so the page-change distance on release
		// excludes the first slide threshold.
		swipeStart = location.x;
		RaiseOnICCScrollBegin(this,location,GetCurrentPage());
	}

	/// <summary>
	/// Selection sort by pageNo, restoring list order 1..N before JumpToPage rotates it again.
	/// </summary>
	void SortLayers() {
		for (int i=0; i<layers.Count-1; i++) {
			int jBy;
			int minIndex = i;
			for (jBy = i+1; jBy<layers.Count; jBy++) {
				ICC_Page v = layers[jBy];
				ICC_Page m = layers[minIndex];
				if (v.pageNo < m.pageNo) {
					minIndex = jBy;
				}
			}
			
			ICC_Page tmp = layers[i];
			layers[i] = layers[minIndex];
			layers[minIndex] = tmp;
		}
	}

	// Use this for initialization
    void Start()
    {
		// Runs in Start rather than the factory, so fields such as startX or scrollType set after
		// creation are used.
		SetupScrollLayer();
    }
 
    // Update is called once per frame
    void Update()
    {
    }
	
	#region FingerGestures
    void OnEnable()
 	{
		// The handlers hook static events and are removed in OnDisable, since a static event keeps
		// a disabled or destroyed component referenced and still calling into it.
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
		
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
 	
	void OnDisable()
	{
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
		
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	

	//detects drag
	void FingerGestures_OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		//is dragging possible at current instance? 
		if (!isTouchEnabled || dragFingerIndex != -1) {
			return;
		}

		
		// A drag that starts outside this layer's collider is never tracked, so its later moves
		// and end are ignored.
		if (IsTouchBeganInScrollLayer(fingerPos)) {
	
			dragFingerIndex = fingerIndex;
			swipeStart = startPos.x;//from start position
			startPosition = startPos;
		}
	}
	
	void FingerGestures_OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (dragFingerIndex == -1 || dragFingerIndex != fingerIndex) {
			return;
		}
		
		//Handle sliding and dragging
		int diff = (int)(fingerPos.x-swipeStart);
		if (currentScrollState==ICCScrollState.kICCScrollStateIdle) {
			if (Mathf.Abs(diff)>=minimumTouchLengthToSlide) {
				if (isDraggingEnabled) {
					//detect angle
					float angle = GetAngleBetweenPoints(startPosition, fingerPos);
					// Angles within 60..110 or -110..-60 degrees of straight up mean mostly
					// horizontal movement, which slides pages; any other direction starts a free
					// drag.
					if ((angle>60 &&
						 angle <110) ||
						(angle > -110 &&
						 angle < -60)) {
						SetupAndRaiseSlidingBeganOnLocation(fingerPos);
					} else {
						RaiseOnICCScrollDragBegin(this,fingerPos,currentPageRef);
						currentScrollState = ICCScrollState.kICCScrollStateDragging;
						swipeStart = fingerPos.x;
					}
				
				} else {
					SetupAndRaiseSlidingBeganOnLocation(fingerPos);
				}
			}
		}
		
		switch (currentScrollState) {
		case ICCScrollState.kICCScrollStateSliding:
			//scroll begin	
			Vector2 endPoint = new Vector2(gameObject.transform.localPosition.x,
				 											gameObject.transform.localPosition.y);
		
			
			Vector2 delta2 = delta;
			// Converts screen pixels to world units as orthographicSize over 400; with size 5 a 40
			// pixel move shifts the layer 0.5 units, and only x is applied.
			float ratio = Camera.main.orthographicSize/(800/2);//screenResolution.width/2
			
			delta2 *= ratio;
			
			Vector2 point = endPoint + delta2;
			
			Vector3 newPos = new Vector3(point.x,
												gameObject.transform.localPosition.y,
												gameObject.transform.localPosition.z);
			gameObject.transform.localPosition = newPos;
			RaiseOnICCScrollMoved(this,fingerPos);
			break;
		case ICCScrollState.kICCScrollStateDragging:
			RaiseOnICCScrollDragMoved(this,fingerPos,currentPageRef);
			break;
		default:
			break;
		}
	}
	
	
	void FingerGestures_OnFingerDragEnd( int fingerIndex, Vector2 fingerPos)
	{
		if (dragFingerIndex == -1 || dragFingerIndex != fingerIndex) {
			return;
		}
	
		switch (currentScrollState) {
		case ICCScrollState.kICCScrollStateIdle:
			break;
		case ICCScrollState.kICCScrollStateSliding:
			float swipeAmount = 0;
			
			swipeAmount = (fingerPos.x - swipeStart);
			
			if (currentScrollType == ICCScrollType.kICCScrollTypeHorizontal) {	
				// Finger moved left past the threshold goes forward one page, moved right goes
				// back, and bounded mode snaps back at the first and last page; for example a
				// slide starting at x 112 and ending at 80 gives -32, which beats 30 and goes
				// forward.
				if (swipeAmount < -minimumTouchLengthToChangePage && currentPageNo + 1 <=layers.Count ) {
					moveToPage(currentPageNo+1);
				} else if (swipeAmount > minimumTouchLengthToChangePage && currentPageNo - 1 > 0) {
					moveToPage(currentPageNo-1);
				} else {
					moveToPage(currentPageNo);
				}			
			} else if (currentScrollType == ICCScrollType.kICCScrollTypeInfiniteHorizontal) {
				if (swipeAmount < -minimumTouchLengthToChangePage) {
					moveToPage(1);
				} else if (swipeAmount > minimumTouchLengthToChangePage) {
					moveToPage(-1);
				} else {
					moveToPage(0);
				}
			}
			break;
		case ICCScrollState.kICCScrollStateDragging:
			RaiseOnICCScrollDragEnd(this,fingerPos,currentPageRef);
			break;
		default:
			break;
		}
		
		// Always releases the finger and returns to idle, even if the end arrived in an unexpected
		// state.
		dragFingerIndex=-1;
		currentScrollState = ICCScrollState.kICCScrollStateIdle;
	}
	
	void FingerGestures_OnFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		// Taps are ignored while a slide or drag is in progress.
		if (IsTouchBeganInScrollLayer(fingerPos) && currentScrollState==ICCScrollState.kICCScrollStateIdle) {
			
			RaiseOnICCScrollDidTap(this,fingerPos,GetCurrentPage());
			
			
			//for knowning the object tapped
			collider.enabled = false;
			GameObject pickedGameObj = PickObject(fingerPos);
			collider.enabled = true;
			
			RaiseOnICCScrollDidTapOnObject(this,pickedGameObj);
		}
	}
	#endregion
	
	public static ICC_ScrollLayer CreateScrollLayer(string name) {
		GameObject scroll = new GameObject(name);
		ICC_ScrollLayer scrollLayer = scroll.AddComponent<ICC_ScrollLayer>();
		return scrollLayer;
	}
	
	public static ICC_ScrollLayer CreateScrollLayer() {
		return CreateScrollLayer("ICC_ScrollLayer");
	}
	
	public static ICC_ScrollLayer CreateScrollLayer(string name, ICC_Page[] pages, int layerWidth, int layerheight, Vector3 position, ICCScrollType type, int offSet = 0) {
		GameObject scroll = new GameObject(name);
		ICC_ScrollLayer scrollLayer = scroll.AddComponent<ICC_ScrollLayer>();

		// The page array is copied into a new list, so later changes to the array do not change
		// the layer's order.
		scrollLayer.layers = new List<ICC_Page>(pages);
		scrollLayer.width = layerWidth;
		scrollLayer.height = layerheight;
		scrollLayer.transform.localPosition = position;
		
		scrollLayer.currentScrollType = type;
		scrollLayer.pagesOffset = offSet;
		// Only this factory sets scrollDistance; the other two leave it at 0, so their pages would
		// share one x position.
		scrollLayer.scrollDistance = (layerWidth-offSet);

		//for touch to act on the scroller
		scrollLayer.AddBoxCollider();

		return scrollLayer;
	}
	
	public ICC_Page GetPageWithNo(int number) {
		
		// Returns the first page with that number, or null when none matches.
		foreach (ICC_Page page in this.layers) {
			if (page.pageNo == number) {
				return page;
			}
		}
		return null;	
	}
	

	
	
	#region API Methods
	public ICC_Page GetCurrentPage() {
		if (this.currentScrollType == ICCScrollType.kICCScrollTypeHorizontal) {
			// Bounded mode indexes by page number; infinite mode reads the middle index, since the
			// current page is always kept there.
			this.currentPageRef = this.layers[this.currentPageNo - 1];
		} else if (this.currentScrollType == ICCScrollType.kICCScrollTypeInfiniteHorizontal) {
			this.currentPageRef = this.layers[this.lastPageIndex];
		}
		return this.currentPageRef;
	}
	
	

	public ICC_Page GetNextPage() {
		
		if (this.currentPageRef == null) {
			return null;
		}

		int nextPageNo = this.currentPageRef.pageNo+1;
		// Wraps past the last page to page 1, in both modes.
		if (nextPageNo > this.layers.Count) {
			nextPageNo = 1;
		}
		ICC_Page nextPage = GetPageWithNo(nextPageNo);
		return nextPage;

	}
	
	public ICC_Page GetPreviousPage() {
		
		if (this.currentPageRef == null) {
			return null;
		}
		int prevPageNo = this.currentPageRef.pageNo-1;
		// Wraps before page 1 to the last page.
		if (prevPageNo <= 0) {
			prevPageNo = this.layers.Count;
		}
		ICC_Page prevPage = GetPageWithNo(prevPageNo);
		return prevPage;
	}
	
	public void GotoNextPage() {
		// Bounded mode does nothing at the last page; infinite mode always steps forward.
		if (currentScrollType == ICCScrollType.kICCScrollTypeHorizontal) {
			if (currentPageNo + 1 <= layers.Count) {
				moveToPage(currentPageNo + 1);
			}
		} else if (currentScrollType == ICCScrollType.kICCScrollTypeInfiniteHorizontal) {
			moveToPage(1);
		}
	}
	
	public void GotoPreviousPagePage() {
		if (currentScrollType == ICCScrollType.kICCScrollTypeHorizontal) {
			if (currentPageNo -1 > 0) {
				moveToPage(currentPageNo -1);
			}
		} else if (currentScrollType == ICCScrollType.kICCScrollTypeInfiniteHorizontal) {
			moveToPage(-1);
		}
	}
	
	/// <summary>
	/// Moves at once with no tween and raises no events; a number outside 1..layers.Count is
	/// ignored.
	/// </summary>
	public void JumpToPage(int pageNo) {
		//jump to selected movie page		
		if (pageNo >0 && pageNo<=layers.Count) {
			
			int page = pageNo-1;
			
			if (currentScrollType == ICCScrollType.kICCScrollTypeHorizontal) {
				
				//update x position of our scroll layer
				gameObject.transform.localPosition = new Vector3(-scrollDistance*page,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z);
				currentPageRef = layers[page];
				
			} else if (currentScrollType == ICCScrollType.kICCScrollTypeInfiniteHorizontal) {
				
				// Rotates from sorted order so the target sits at the middle index: five pages
				// with target 5 rotate left twice to 3,4,5,1,2, and target 1 rotates right twice
				// to 4,5,1,2,3.
				SortLayers();
				
				lastPageIndex = (int)Mathf.Floor((float)(layers.Count/2));
				
				int count = 0;
				
				
				if (page>lastPageIndex) {
					count = page - lastPageIndex; 
					for (int obj = 1; obj<=count; obj++) {
						ICC_Page tmp = (ICC_Page)layers[0];              
						layers.RemoveAt(0);              
						layers.Insert(layers.Count,tmp);
					}
				} else {
					count = lastPageIndex - page;
					for (int obj = 1; obj<=count; obj++) {
						int objIndex = layers.Count-1;
						ICC_Page objToMove = (ICC_Page)layers[objIndex];            
						layers.RemoveAt(objIndex);            
						layers.Insert(0,objToMove);
					}
				}
				
				//change visibility
				int newCount = 0;
				foreach (ICC_Page layerPage in layers) {
					layerPage.transform.localPosition = new Vector3(newCount*scrollDistance + ((width - layerPage.width)/2),0,-1);
					newCount++;
				}
				transform.localPosition = new Vector3(-(lastPageIndex *scrollDistance)+startX,
						transform.localPosition.y,  
						transform.localPosition.z);
				currentPageRef = GetCurrentPage();
			}
			
			currentPageNo = pageNo;	
		}
		//end: jump to selected movie page
	}
	
	
	public bool AddPage(ICC_Page newPage) {
		bool succeeded = false;
		return succeeded;
	}
	#endregion
	
	#region API Methods
	/// <summary>
	/// Hides every page except currentPageRef without re-enabling it; ShowAllPages reactivates all
	/// pages.
	/// </summary>
	public void ShowOnlyCurrentPage() {
		foreach (ICC_Page page in layers) {
			if (page != currentPageRef) {
				page.gameObject.SetActive(false);
			}
		}
	}
	
	public void ShowAllPages() {
		foreach (ICC_Page page in layers) {
			page.gameObject.SetActive(true);
		}
	}
	
	public bool IsSliding() {
		if (currentScrollState == ICCScrollState.kICCScrollStateSliding) {
			return true;
		}
		return false;
	}
	
	public bool isDragging() {
		if (currentScrollState == ICCScrollState.kICCScrollStateDragging) {
			return true;
		}
		return false;
	}

	public ArrayList GetAllPages() {
		// A copy, in current on-screen order, which in infinite mode is the rotated order.
		return new ArrayList(layers);
	}
	#endregion
	
	#region Types
	public delegate void ICCScrollBeginEventHandler(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage);
	public delegate void ICCScrollDidEndEventHandler(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage);
	public delegate void ICCScrollDidTapEventHandler(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage);
	public delegate void ICCScrollDidTapOnGameObjectEventHandler(ICC_ScrollLayer scrollLayer, GameObject onObject);
	public delegate void ICCScrollDragBeginEventHandler(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage);
	public delegate void ICCScrollDragEndEventHandler(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage);
	public delegate void ICCScrollDragMoveEventHandler(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage);
	public delegate void ICCScrollMoveEventHandler(ICC_ScrollLayer scrollLayer, Vector2 OnLocation);
	public delegate void ICCScrollWillEndEventHandler(ICC_ScrollLayer scrollLayer, ICC_Page onPage, ICCScrollDirection direction);
	
	public enum ICCScrollDirection {
		kICCScrollDirectionNone = 100,
		kICCScrollDirectionLeft = 101,
		kICCScrollDirectionRight = 102,
	}
	
	public enum ICCScrollState {
		kICCScrollStateIdle = 200,
		kICCScrollStateSliding = 201,
		kICCScrollStateDragging = 202,
	}
	
	/// <summary>
	/// Horizontal stops at the first and last page; InfiniteHorizontal wraps by rotating layers.
	/// </summary>
	public enum ICCScrollType {
		kICCScrollTypeHorizontal = 0,
		kICCScrollTypeInfiniteHorizontal = 1,
	}
	#endregion
}
