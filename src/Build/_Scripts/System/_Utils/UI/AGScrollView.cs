/*
 * Scrolls a content object inside a fixed-size rectangle by finger drag, with inertia after
 * release. setUpScrollView parents the content, computes clamp bounds from contentSize and
 * scrollerSize, sizes a box collider to the scroller and picks the scroll axes; it has to run
 * again whenever either size changes. Finger-down positions are recorded per finger so a drag
 * whose angle does not match the axis is not taken. Drag moves shift and clamp the content and
 * record a velocity, which Update then decays to zero over inertiaDuration.
 */
using UnityEngine;
using System.Collections.Generic;

public class AGScrollView : MonoBehaviour {

	public Vector2 contentSize{ get; set; }
	public Vector2 scrollerSize = Vector2.zero;

	public GameObject contentGameObject;

	/// <summary>
	/// Time of the last drag release; the inertia decay is measured from it.
	/// </summary>
	float timeTouchPhaseEnded;

	/// <summary>
	/// For x, lowerBounds.x is the largest allowed position and upperBounds.x the smallest; for y
	/// it is the other way round, with lowerBounds.y the smallest and upperBounds.y the largest.
	/// </summary>
	Vector2 lowerBounds = Vector2.zero;
	Vector2 upperBounds = Vector2.zero;
	Vector2 scrollVelocity = Vector2.zero;
	/// <summary>
	/// Seconds over which the release velocity falls linearly to zero.
	/// </summary>
	public float inertiaDuration = 0.95f;
	Vector2 acceleration = Vector2.zero;

	public AGScrollViewContentPivot contentPivot = AGScrollViewContentPivot.AGScrollViewContentCenter;

	public AGScrollViewScrollType scrollingType = AGScrollViewScrollType.AGScrollViewScrollTypeNone;
	BoxCollider scrollCollider;

	/// <summary>
	/// -1 means no finger owns the drag; drag moves are applied only for the finger stored here.
	/// </summary>
	int dragFingerIndex = -1;
	bool isDragging = false;
	/// <summary>
	/// Where each finger went down, keyed by finger index, used to measure a drag's direction.
	/// </summary>
	private Dictionary<int, Vector2> downFingerTable;

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(FingerGestures_OnFingerDown);
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
        FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
        FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
        FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
	}

	void OnEnable()
	{
		FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(FingerGestures_OnFingerDown);
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
        FingerGestures.OnFingerDragBegin += new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
        FingerGestures.OnFingerDragMove += new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
        FingerGestures.OnFingerDragEnd += new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);
	}

	// Use this for initialization
	void Start () {
		setUpScrollView();
	}
	
	// Update is called once per frame
	void Update () {
		if(scrollingType != AGScrollViewScrollType.AGScrollViewScrollTypeNone)
		{
			updateScroll();
		}
	}

	public void setUpScrollView()
	{
		// Can be called more than once; an existing box collider is reused rather than a second
		// one added.
		contentGameObject.transform.parent = gameObject.transform;

		if(contentPivot == AGScrollViewContentPivot.AGScrollViewContentCenter)
		{
			contentGameObject.transform.localPosition = new Vector3(contentSize.x/2, -contentSize.y/2, 0);
			lowerBounds = new Vector2(contentSize.x/2, -contentSize.y/2);
			upperBounds = new Vector2(scrollerSize.x-contentSize.x/2, contentSize.y/2-scrollerSize.y);
		}
		else if(contentPivot == AGScrollViewContentPivot.AGScrollViewContentTopLeft)
		{
			contentGameObject.transform.localPosition = Vector3.zero;
			lowerBounds = Vector2.zero;
			// Example: scroller 1024 × 600 and content 1024 × 1200 give upper bounds (0, 600), so
			// y may run from 0 to 600 while x stays at 0.
			upperBounds = new Vector2(scrollerSize.x-contentSize.x, contentSize.y-scrollerSize.y);
		}

		scrollCollider = gameObject.GetComponent<BoxCollider>();
		if(scrollCollider == null)
		{
			scrollCollider = gameObject.AddComponent<BoxCollider>();
		}

		scrollCollider.size = scrollerSize;
		// The scroller's top-left corner is at this object's origin, so the collider extends right
		// and down from it.
		scrollCollider.center = new Vector2(scrollerSize.x/2, -scrollerSize.y/2);

		// An axis scrolls only when the content is strictly larger than the scroller along it; the
		// example above gives vertical scrolling.
		if(scrollerSize.x < contentSize.x && scrollerSize.y < contentSize.y)
		{
			scrollingType = AGScrollViewScrollType.AGScrollViewScrollTypeBoth;
		}
		else if(scrollerSize.x < contentSize.x)
		{
			scrollingType = AGScrollViewScrollType.AGScrollViewScrollTypeHorizontal;
		}
		else if(scrollerSize.y < contentSize.y)
		{
			scrollingType = AGScrollViewScrollType.AGScrollViewScrollTypeVertical;
		}
		else
		{
			scrollingType = AGScrollViewScrollType.AGScrollViewScrollTypeNone;
		}
	}

	void FingerGestures_OnFingerDown (int fingerIndex , Vector2 fingerPos )
	{
		if(downFingerTable == null)
		{
			downFingerTable = new Dictionary<int, Vector2>();
		}

		// Add throws if the same finger index is already recorded, so each down needs its matching
		// up to remove it.
		downFingerTable.Add(fingerIndex, fingerPos);
	}

	void FingerGestures_OnFingerUp (int fingerIndex , Vector2 fingerPos ,  float timeHeldDown  )
	{
		if(downFingerTable != null && downFingerTable.ContainsKey(fingerIndex))
		{
			downFingerTable.Remove(fingerIndex);
		}
	}

	void FingerGestures_OnFingerDragBegin (int fingerIndex , Vector2 fingerPos , Vector2 startPos ) {

		GameObject selectedObject = PickObject(startPos);

		if(selectedObject == null)
		{
			return;
		}

		// The drag is taken when it starts on the scroller's own collider, or on any child while
		// no other finger is dragging and scrolling is possible; other hits are ignored.
		if(selectedObject == gameObject || 
			(GameObjectIsChild(selectedObject) && !isDragging && dragFingerIndex == -1 && scrollingType != AGScrollViewScrollType.AGScrollViewScrollTypeNone))
		{

			if(downFingerTable.ContainsKey(fingerIndex))
			{
				Vector2 dragStartPos = downFingerTable[fingerIndex];
				float angleX = fingerPos.x - dragStartPos.x;
				float angleY = fingerPos.y - dragStartPos.y;
				// Direction from the down point to the current point, in radians; a move of (10,
				// 30) gives about 1.25, which passes the vertical test and fails the horizontal
				// one.
				float dragAngle = Mathf.Atan2(angleY, angleX);

				if(!IsMovementAngleAcceptalbe(dragAngle))
				{
					return;
				}
			}

			isDragging = true;
			dragFingerIndex = fingerIndex;
			// Clearing the velocity stops any inertia still running from an earlier flick.
			scrollVelocity = Vector2.zero;
		}
	}

	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta) {

		if(fingerIndex == dragFingerIndex && isDragging)
		{
			Vector3 contentPos = contentGameObject.transform.localPosition;

			float VelX = 0f;
			float VelY = 0f;

			if(scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeBoth ||
				scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeHorizontal)
			{
				contentPos.x += delta.x;
				// Moves under 10 pixels per event record no velocity, so a slow finish before
				// release leaves no inertia; 12 pixels in 0.016 s gives 750 per second.
				if(Mathf.Abs(delta.x) >= 10)
				{
					VelX = (int)(delta.x / Time.deltaTime);
				}

				// Clamped after moving, so the content never passes its bounds however fast the
				// finger moves.
				if( contentPos.x > lowerBounds.x )
				{
					contentPos.x = lowerBounds.x;
				}
				else if( contentPos.x < upperBounds.x )
				{
					contentPos.x = upperBounds.x;
				}
			}
			if(scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeBoth ||
				scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeVertical)
			{
				contentPos.y += delta.y;
				if(Mathf.Abs(delta.y) >= 10)
				{
					VelY = (int)(delta.y / Time.deltaTime);
				}

				if( contentPos.y < lowerBounds.y )
				{
					contentPos.y = lowerBounds.y;
				}
				else if( contentPos.y > upperBounds.y )
				{
					contentPos.y = upperBounds.y;
				}
			}

			contentGameObject.transform.localPosition = contentPos;
			
			scrollVelocity = new Vector2(VelX, VelY);
		}
	}

	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos ) {

		if(fingerIndex == dragFingerIndex)
		{
			dragFingerIndex = -1;
			isDragging = false;

			// Marks the release time for the inertia decay; the velocity from the last move is
			// kept.
			timeTouchPhaseEnded = Time.time;
		}
	}
	
	public bool IsMovementAngleAcceptalbe(float _angle)    
	{
		if(scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeBoth)
		{
			return true;
		}
		else if(scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeHorizontal)
		{
			// Accepts angles within about 0.69 radians, roughly 40 degrees, of the positive or
			// negative x axis.
			if((_angle > -0.69 && _angle <  0.69) || (_angle > 2.44 || _angle < -2.44))
			{
				return true;
			}
		}
		else if(scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeVertical)
		{
			// Accepts angles between 0.87 and 2.26 radians, upward or downward, i.e. within
			// roughly 40 degrees of the y axis.
			if((_angle > 0.87 && _angle < 2.26) || (_angle < -0.87 && _angle > -2.26))
			{
				return true;
			}
		}
		// With no scroll axis every angle is rejected.
		return false;
	}

	public bool GameObjectIsChild(GameObject _object)
	{

		Transform[] transformArr;
        
		// Includes this object itself and its descendants at any depth.
		transformArr = gameObject.GetComponentsInChildren<Transform>();
        
		foreach (Transform trans in transformArr)
		{
			if (trans == _object.transform)
			{
				return true;
			}
		}
		
		return false;
	}

	void updateScroll()  
	{
		
		// scrollVelocity is not reset when the decay ends, so this keeps running but adds zero
		// once the lerp reaches zero.
		if(!isDragging && scrollVelocity != Vector2.zero)
		{

			Vector3 contentPos = contentGameObject.transform.localPosition;

			// Lerp clamps t to 0..1, so speed falls linearly to zero over inertiaDuration: with
			// 0.95 s, a release velocity of 750 is 375 after 0.475 s and 0 from 0.95 s on.
			float inertiaUpdate = (Time.time - timeTouchPhaseEnded)/inertiaDuration;

			if(scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeBoth ||
				scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeHorizontal)
			{
				float tempVelX = Mathf.Lerp(scrollVelocity.x, 0, inertiaUpdate);
				
				contentPos.x += tempVelX * Time.deltaTime;

				if( contentPos.x > lowerBounds.x )
				{
					contentPos.x = lowerBounds.x;
				}
				else if( contentPos.x < upperBounds.x )
				{
					contentPos.x = upperBounds.x;
				}
			}

			if(scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeBoth ||
				scrollingType == AGScrollViewScrollType.AGScrollViewScrollTypeVertical)
			{
				float tempVelY = Mathf.Lerp(scrollVelocity.y, 0, inertiaUpdate);
				
				contentPos.y += tempVelY * Time.deltaTime;

				if( contentPos.y < lowerBounds.y )
				{
					contentPos.y = lowerBounds.y;
				}
				else if( contentPos.y > upperBounds.y )
				{
					contentPos.y = upperBounds.y;
				}
			}
			
			contentGameObject.transform.localPosition = contentPos;
		}
	}

	public GameObject PickObject( Vector2 screenPos )
	{
		// Returns the first collider under the screen point from the main camera, or null.
		Ray ray = Camera.main.ScreenPointToRay((Vector3)screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}

		return null;
	}

	public Vector3 GetWorldPos( Vector2 screenPos ) 
	{
		Ray ray = Camera.main.ScreenPointToRay((Vector3)screenPos);
		// Distance along the ray to the z = 0 plane, so the returned point lies at z 0.
		float rayLength = -ray.origin.z / ray.direction.z;
		Vector3 pos = ray.GetPoint(rayLength);
		return pos;
	}
}
