/*
 * Drives one slingshot ammo: it picks its sprite from a resource table, lets the player drag it
 * back from its launcher, previews the flight arc and launches it with a physics force.
 * InitializeAmmoResources has to run before InitializeAmmo, which reads the table it stores. While
 * enabled, every ammo hears every global finger event, so each handler first checks the picked
 * object or the stored finger index. During a drag FixedUpdate draws the predicted path and the
 * sling draws its band. On release the ammo is handed to physics, the sling resets and the main
 * layer is asked for a replacement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JW_AmmoController : MonoBehaviour {

	//Variables concerning enums
	private enum AmmoColor {color_Yellow, color_White, color_Purple, color_Grey, color_Blue, color_Black, color_Red, color_Pink, color_Green, color_Orange, color_Brown};
	string comboType;
	string ammoID;
	string ammoType;
	/// <summary>
	/// Set from the ammo dictionary. OnCollisionEnter2D compares it with each entry of the
	/// monster's monsterSymbolList, and the tap voice-overs build their clip names from it.
	/// </summary>
	public string symbol;
	int resourceID;

	//List of trail points	
	List<GameObject> trajectoryPoints;
	/// <summary>
	/// Vertex count of the preview line. The loops in FixedUpdate and drawTrajectoryPoints write
	/// exactly this many points, each one physics step after the previous.
	/// </summary>
	int numOfTrajectoryPoints = 65;
	/// <summary>
	/// Resting y, captured at the end of InitializeAmmo. FixedUpdate only draws an arc while the
	/// dragged ammo sits below it.
	/// </summary>
	float ammoYPos;

	//Initial Position of the Gameobject
	Vector3 intialGObjectPosition;
	/// <summary>
	/// 2D copy of the anchor, used to measure the finger's pull distance in the drag-move handler.
	/// </summary>
	Vector2 intialGObjectPositionV2;
	
	//Initial Position of the Ammunition
	Vector3 initialAmmoPosition;

	//Final Touch Location
	Vector3 finalAmmoPosition;

	//Ref to all the required Instances
	JWSK_MainLayer parentLayer;
	JWSK_Sling ickySlingInstance;
	JWSK_DataManager DataInstance;


	//Some local variables
	public ParticleSystem feather;
	/// <summary>
	/// Finger that began a drag on this ammo, or -1 when there is none. Move and end events from
	/// other fingers are ignored.
	/// </summary>
	int draggingFingerIndex = -1;
	/// <summary>
	/// Finger that last tapped this ammo, or -1. It blocks repeated taps until any finger lifts.
	/// </summary>
	int tappedFingerIndex = -1;
	Vector3 launcherPos = Vector3.zero;
	/// <summary>
	/// Scale applied in GetVelocityFrom to turn the pull offset into the preview's starting
	/// velocity.
	/// </summary>
	float power = 10.0f;
	/// <summary>
	/// Scale applied to the launch direction when the force is added on release.
	/// </summary>
	float ProjectileSpeed = 500f;
	int launcherNo;
	bool selectionSelected;
	bool substantialDistance;
	GameObject selection;
	GameObject tappedSelection;
	GameObject destroySelection; 
	GameObject Sling;
	public Sprite[] spriteSheet;
	Hashtable ammoResources;
	LineRenderer ammoLine;

	#region Methods

	// Use this for initialization
	void Start () 
	{
		// The main layer is read from the main camera, so the scene needs a MainCamera-tagged
		// camera carrying that component.
		parentLayer = Camera.main.GetComponent<JWSK_MainLayer>();
		DataInstance = JWSK_DataManager.GetSharedInstance();
		ammoLine = gameObject.GetComponent<LineRenderer>();
		ammoLine.SetWidth(0.2f,0.2f);
		// Instantiate gives each ammo its own copy of the loaded material.
		ammoLine.material = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Materials/projectileLineMaterialMat")) as Material;
		ammoLine.SetColors(new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f), new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f));
		// Must equal numOfTrajectoryPoints, since SetPosition is called for indices 0 to
		// numOfTrajectoryPoints - 1.
		ammoLine.SetVertexCount(numOfTrajectoryPoints);
	}

	// Update is called once per frame
	void FixedUpdate () 
	{
		// Only the ammo being dragged updates its line. selection is this object only between drag
		// begin and release.
		if(selectionSelected && selection == gameObject)
		{
			if(selection.transform.position.y < ammoYPos)
			{
				// The pull offset is reversed so the arc points away from the pull. Example:
				// anchor (0,0) and ammo at (-1,-2) give (-1,-2) * 10 = (-10,-20), which is negated
				// to (10,20).
				Vector2 tempVel = (-GetVelocityFrom(initialAmmoPosition,gameObject.transform.position));
				drawTrajectoryPoints(gameObject.transform.position, tempVel);
			}
			else
			{
				// Above the resting height every vertex is stacked on the ammo, so no arc shows.
				for(int i = 0; i < numOfTrajectoryPoints; i++)
				{
					ammoLine.SetPosition(i, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -0.26f));
				}
			}

		}
	}

	//Initializing Ammo............................................................
	public void InitializeAmmo(int launcherNumber, Vector3 launcherPosition, Hashtable ammoDict, GameObject ickySling, string oneLetterPerLauncher, Vector3 ammoPosition)
	{
		// catagoryType chooses which of the three sprite branches below runs.
		ammoType = (string)ammoDict["catagoryType"];
		string resource_Id = (string)ammoDict["resourceId"];
	
		// The lookup chain is ammoResources["ammo"][resourceId]["images"][0]. If
		// InitializeAmmoResources was not called first, ammoResources is null and this line
		// throws.
		Hashtable catagories = (Hashtable)ammoResources["ammo"];
		Hashtable loaderDict = (Hashtable)catagories[resource_Id];
		ArrayList textures = (ArrayList)loaderDict["images"];
		string texture = (string)textures[0];
		// Only the part before the first dot is kept as the asset name, so "name.png" becomes
		// "name".
		string[] words = texture.Split('.');
		symbol = (string)ammoDict["symbol"];

		Sling = ickySling;
		// Caches the sling component. Without a sling the drag-move handler returns early and the
		// ammo cannot be moved.
		initializeSlingInstance();

		if(ammoType == "Alphabets")
		{
			Debug.Log("Alphabets wala level");
			var myTexture = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/" + words[0]);
			gameObject.GetComponent<SpriteRenderer>().sprite = myTexture;
			// Alphabets ammo also gets a child sprite named from the symbol, offset -0.1 in local
			// z from the base texture.
			GameObject bigLetter = new GameObject();
			bigLetter.AddComponent<SpriteRenderer>();
			var bigLetterTexture = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/ammo_big_" + symbol);
			bigLetter.GetComponent<SpriteRenderer>().sprite = bigLetterTexture;
			bigLetter.transform.parent = gameObject.transform;
			bigLetter.transform.localPosition = new Vector3(0f, 0f, -0.1f);
		}
		else if(ammoType == "Colors")
		{
			Debug.Log("Color Wala Level");
			// spriteSheet must hold the 11 color sprites in ReturnAmmoColor's order. An unknown
			// name returns -1, and indexing with it throws.
			Sprite ammoColor = spriteSheet[ReturnAmmoColor(words[0])];
			gameObject.GetComponent<SpriteRenderer>().sprite = ammoColor;
		}
		else
		{
			Debug.Log("Shape Wala Level");
			var myTexture = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/" + words[0]);
			gameObject.GetComponent<SpriteRenderer>().sprite = myTexture;
		}

		launcherNo = launcherNumber;
		launcherPos = launcherPosition;
	
		// The launcher position serves as the drag anchor and as the origin for both the launch
		// direction and the preview.
		intialGObjectPosition = launcherPosition;
		initialAmmoPosition = launcherPosition;
		intialGObjectPositionV2 = new Vector2(intialGObjectPosition.x, intialGObjectPosition.y);


		// "Y" puts this ammo straight on the launcher. Any other value places it at ammoPosition
		// with its collider on, so it can be tapped.
		if(oneLetterPerLauncher == "Y")
		{
			gameObject.transform.position = intialGObjectPosition;
		}
		else
		{
			gameObject.transform.position = ammoPosition;
			gameObject.collider2D.enabled = true;
		}
		gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
		// Kinematic keeps gravity and collisions from moving it until release sets isKinematic to
		// false.
		gameObject.rigidbody2D.isKinematic = true;
		// Read after positioning, so it holds the final resting height.
		ammoYPos = gameObject.transform.position.y;

		// An ammo that lands on one of the launcher positions gets the collider that matches its
		// prefab, chosen by clone name.
		foreach(Vector3 POS in JWSK_LauncherPositions.LauncherPositionsY)
		{
			if(gameObject.transform.position == POS)
			{
				if(gameObject.name == "JW_AlphabetAmmo(Clone)" || gameObject.name == "JW_ShapeAmmo(Clone)")
				{
					gameObject.GetComponent<PolygonCollider2D>().enabled = true;
				}
				if(gameObject.name == "JW_ColorAmmo(Clone)")
				{
					gameObject.GetComponent<CircleCollider2D>().enabled = true;
				}
			}
		}
	}

	void initializeSlingInstance()
	{
		if(Sling != null)
		{
			ickySlingInstance = Sling.GetComponent<JWSK_Sling>();
		}
		else
		{
			Debug.Log ("Sling is null");
		}
	}

	public void InitializeAmmoResources(Hashtable aResources)
	{
		ammoResources = aResources;
	}

	/// <summary>
	/// Anything without a monster component is ignored. When the symbol matches one of the
	/// monster's symbols, it plays a sound unless the monster is one of three named prefabs. It
	/// then removes itself from the list for the current mode and is destroyed.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collidedObject)
	{
		JWSK_Monster m = collidedObject.gameObject.GetComponent<JWSK_Monster>();
		if (m==null)
			return;

		foreach(var s in m.monsterSymbolList)
		{
			if(symbol == s)
			{
				if(collidedObject.gameObject.name != "FootballMonsterPrefab(Clone)" && collidedObject.gameObject.name != "MetalMonsterPrefab(Clone)" && collidedObject.gameObject.name != "TurtleMonsterPrefab(Clone)")
				{
					JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-blownout");
				}

				if(DataInstance.oneLetterPerLauncher == "Y")
				{
					removeThisAmmoFromSingleAmmoList();
				}
				else
				{
					removeThisAmmoFromMultiAmmoList();
				}
				Destroy(gameObject);
			}
		}
	
	}
	
	/// <summary>
	/// Subscribes to static gesture events. OnDisable removes the same five handlers, so a disabled
	/// or destroyed ammo stops receiving them.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGesture_OnFingerTap;
		FingerGestures.OnFingerUp += FinngerGesture_OnFingerUp;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGesture_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGesture_OnFingerDragEnd;
	}

	void FingerGesture_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{ //logic to select the dragable dot 
		// Tapping only reorders ammo in multi-ammo mode ("N").
		if(DataInstance.oneLetterPerLauncher == "N")
		{
			tappedSelection = PickObject(fingerPos);
			if(tappedSelection == null)
			{
				Debug.Log("There is no selection on tapping");
				return;
			}
			
			JW_AmmoController ammo_ref = tappedSelection.GetComponent<JW_AmmoController>();
			// Every ammo receives the tap, but only the one that was picked acts on it.
			if(ammo_ref == this)
			{
				if(tappedSelection == null)
				{
					Debug.Log("No object tapped");
					return;
				}
				Debug.Log("Object Tapped");
				
				// A finger already recorded means this tap was handled. FinngerGesture_OnFingerUp
				// clears it.
				if(tappedFingerIndex != -1)
				{
					return;
					
				}
				tappedFingerIndex = fingerIndex;
				
				// Launch slot, whose x shifts with device width: an offset of 40 gives x = -12.5 -
				// 1 = -13.5. The drag-begin check builds the same vector, so both must change
				// together.
				Vector3 launchPosition = new Vector3(-12.5f - AGUtility.DeviceWidthOffset()/40.0f,-5.8f,-0.27f);
				if(tappedSelection.transform.position == launchPosition)
				{
					Debug.Log("Launcher Ammo");
					return;
					
				}
				
				// Swaps places with whichever ammo currently sits on the launch slot, moving the
				// tapped one onto it.
				foreach(GameObject ammo in parentLayer.MultipleAmmosList)
				{
					if(ammo.transform.position == launchPosition)
					{
						ammo.transform.position = tappedSelection.transform.position;
						tappedSelection.transform.position = launchPosition;
					}
				}

				// PlayAudioList stores this list as the manager's currentClips. The next block
				// reads it back, appends the sound clip and replays, giving a queue of letter clip
				// then sound clip.
				if(DataInstance.LevelTypeForWaveID == "Alphabets" && tappedSelection.gameObject == gameObject)
				{
					Debug.Log(string.Format("Symbol = {0}",symbol));
					List<AudioClip> m_ClipList = new List<AudioClip>();
					AudioClip m_Audio = LoadLocalGame.getAssetAccordingToAvailableResource((string)("JWSK_SlingKing/Sounds/VoiceOvers/letter_" + symbol)) as AudioClip;
					m_ClipList.Add(m_Audio);
					JWSK_SoundsManager.PlayAudioList(m_ClipList);
				}

				if(DataInstance.LevelTypeForWaveID == "Alphabets" && tappedSelection == gameObject)
				{
					Debug.Log(string.Format("Symbol = {0}",symbol));
					List<AudioClip> m_ClipList1 = JWSK_SoundsManager.getShareSoundManager().currentClips;
					AudioClip m_Audio1 = LoadLocalGame.getAssetAccordingToAvailableResource((string)("JWSK_SlingKing/Sounds/VoiceOvers/sound_" + symbol)) as AudioClip;
					m_ClipList1.Add(m_Audio1);
					JWSK_SoundsManager.PlayAudioList(m_ClipList1);
				}
			}
		}

	}
	
	void FinngerGesture_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		// Any lifted finger clears the tap lock, not only the one that tapped.
		tappedSelection = null;
		tappedFingerIndex = -1;
	}
	
	void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{ //logic to select the dragable dot 
		GameObject selectedObject = PickObject(fingerPos);
		// Every ammo gets the drag event; only the picked one continues.
		if(selectedObject != gameObject)
		{
			Debug.Log("Not the required gameobject");
			return;
		}
		
		selection = selectedObject;
		if(selection == null)
		{
			Debug.Log("Selection Null");
			return;
		}
		// This is set before the launcher check. So in multi-ammo mode, an ammo off the launch
		// slot is marked selected but gets no finger index, and its moves and release are ignored.
		selectionSelected = true;

		// In multi-ammo mode only the ammo on the launch slot can be pulled.
		if(DataInstance.oneLetterPerLauncher == "N")
		{
			Vector3 launchPosition = new Vector3(-12.5f - AGUtility.DeviceWidthOffset()/40.0f,-5.8f,-0.27f);
			if(selection.transform.position != launchPosition)
			{
				Debug.Log("Selection Not Required");
				return;
			}
		}
		
		JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("slingshot streched");
		draggingFingerIndex = fingerIndex;
		
		Debug.Log(string.Format("draggingFingerIndex in begin = {0}", draggingFingerIndex));
		Debug.Log(string.Format("fingerIndex in begin = {0}", fingerIndex));
	}
	
	void FingerGesture_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		// World point on the z = 0 plane under the finger.
		Vector3 tempPos = GetWorldPos(fingerPos);
		
		// Only the finger recorded in drag begin may move this ammo.
		if (draggingFingerIndex != fingerIndex)
		{
			Debug.Log("Returning");
			Debug.Log(string.Format("draggingFingerIndex in move = {0}", draggingFingerIndex));
			Debug.Log(string.Format("fingerIndex  in move = {0}", fingerIndex));
			Debug.Log(string.Format("Symbol = {0}",symbol));
			return;
		}
		
		if(ickySlingInstance == null)
		{
			Debug.Log ("No ickySlingInstance");
			return;
		}
		
		//logic to drag it around 
		float distanceFactor = Camera.main.orthographicSize * 2 / Screen.height;
		// distanceFactor is world units per screen pixel for the orthographic camera. For example,
		// size 10 on an 800-pixel-high screen gives 0.025, and the delta is added in those units.
		Vector3 movement = new Vector3(tempPos.x, tempPos.y, selection.transform.position.z);
		movement.x += delta.x * distanceFactor;
		movement.y += delta.y * distanceFactor; 
		selection.transform.position = movement;	
	
		// Pull length is measured from the finger, not from the moved ammo, to the anchor.
		float ammoMovement = Vector2.Distance(GetWorldPos(fingerPos), intialGObjectPositionV2);
		Vector2 direction;
		direction.x = tempPos.x - intialGObjectPositionV2.x;
		direction.y = tempPos.y - intialGObjectPositionV2.y;
		
		float xOr = movement.x;
		float yOr = movement.y;
		
		// Clamps the pull. Beyond allowedDistance and below the anchor, the ammo sits on the
		// circle of that radius toward the finger: a finger offset of (3,-4), length 5, puts it at
		// anchor + (0.6,-0.8) * allowedDistance. Beyond the limit and at or above the anchor, it
		// snaps back to the anchor.
		if(ammoMovement > JWSK_Constants.allowedDistance)
		{
			if(movement.y < intialGObjectPosition.y)
			{
				Vector2 normalizedDirection = direction.normalized;
				xOr = normalizedDirection.x * JWSK_Constants.allowedDistance + intialGObjectPosition.x;
				yOr = normalizedDirection.y * JWSK_Constants.allowedDistance + intialGObjectPosition.y;
			}
			else
			{
				yOr = intialGObjectPosition.y;
				xOr = intialGObjectPosition.x;
			}
			selection.transform.position = new Vector3(xOr, yOr, selection.transform.position.z);
			
		}
		else if(movement.y >= intialGObjectPosition.y)
		{
			// Within range but not below the anchor it also snaps back, so the ammo can only be
			// pulled downward.
			selection.transform.position = intialGObjectPosition;
		}
		
		// Redraws the sling band through the ammo's clamped position.
		ickySlingInstance.SlingPulled(gameObject);
	}
	
	void FingerGesture_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		// Only the finger that started the drag releases the shot.
		if(draggingFingerIndex == -1 || draggingFingerIndex != fingerIndex)
			return;
		
		if(selection == gameObject)
		{
			// Turns physics on so the force added below moves it.
			selection.rigidbody2D.isKinematic = false;
		}
		
		Vector3 destination = GetWorldPos(fingerPos);
		Vector3 direction = new Vector3(destination.x,destination.y, -0.1f);
		selection.transform.LookAt(direction);
		
		// Releasing above the anchor gives a third of the offset from anchor to finger; releasing
		// below it gives the reversed offset from anchor to ammo. Example: anchor (0,0), ammo at
		// (-1,-2) and finger below give direction (1,2) and force (500,1000).
		Vector3 tempModuDirection = direction - initialAmmoPosition;
		if(tempModuDirection.y < 0)
		{
			tempModuDirection = selection.transform.position - initialAmmoPosition;
			Vector2 modiDirection = new Vector2(-tempModuDirection.x, -tempModuDirection.y);
			tempModuDirection.x = modiDirection.x;
			tempModuDirection.y = modiDirection.y;
		}
		else
		{
			Vector3 modiDirection = tempModuDirection;
			modiDirection.x = modiDirection.x/3.0f;
			modiDirection.y = modiDirection.y/3.0f;
			tempModuDirection = modiDirection;
		}
		Vector2 tempTwoVector = new Vector2(tempModuDirection.x, tempModuDirection.y);
		selection.rigidbody2D.AddForce(tempTwoVector * ProjectileSpeed);	
		selection.transform.rotation = Quaternion.Euler(Vector3.zero);
		
		// Gravity is switched on for the flight.
		selection.rigidbody2D.gravityScale = 1;
		selection = null;
		selectionSelected = false;
		draggingFingerIndex = -1;
		
		// Hides the preview line once the ammo is launched.
		gameObject.GetComponent<LineRenderer>().enabled = false;
		
		if(ickySlingInstance != null)
		{
			ickySlingInstance.SlingReleased();
		}
		
		// The replacement is requested after the sling has been reset.
		makeNewAmmo();
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGesture_OnFingerTap;
		FingerGestures.OnFingerUp -= FinngerGesture_OnFingerUp;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGesture_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGesture_OnFingerDragEnd;
	}

	void drawTrajectoryPoints(Vector3 gObjPos, Vector3 vel)
	{
		// Euler steps of one fixed time step each: velocity gains gravity, then position gains
		// velocity, and the first vertex is the current position. With fixedDeltaTime 0.02 and
		// gravity (0,-9.81), a start velocity of (10,20) becomes (10,19.8038). The second vertex
		// then sits (0.2,0.396) further on.
		Vector2 position = new Vector2(gObjPos.x, gObjPos.y);
		Vector2 velocity = new Vector2(vel.x, vel.y);
		Vector2 gravity = new Vector2(Physics2D.gravity.x, Physics2D.gravity.y);
		ammoLine.SetColors(new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f), new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f));

		for (int i=0; i<numOfTrajectoryPoints; i++) 
		{
			ammoLine.SetPosition(i, new Vector3(position.x,position.y, -0.26f));
			velocity += Physics2D.gravity*Time.fixedDeltaTime;
			position += velocity*Time.fixedDeltaTime;
		}
	}

	Vector2 GetVelocityFrom(Vector3 fromPos, Vector3 toPos)
	{
		// Offset from fromPos to toPos times power, so (1,2) becomes (10,20).
		return new Vector2( toPos.x - fromPos.x, toPos.y - fromPos.y) * power;
	}

	
	void makeNewAmmo()
	{
		substantialDistance = true;
		// A replacement comes only while the main layer still lists monsters. Sling is cleared so
		// the launched ammo no longer refers to it.
		if(parentLayer.MonstersRefArrayList.Count > 0)
		{
			parentLayer.ReinitializeAmmunition(launcherNo, launcherPos, Sling);
		}
		Sling = null;
	}
	
	void removeThisAmmoFromMultiAmmoList()
	{
		foreach(GameObject ammo in parentLayer.MultipleAmmosList)
		{
			if(ammo == gameObject)
			{
				parentLayer.MultipleAmmosList.Remove(gameObject);
				// break stops the loop right after Remove, since advancing a list enumerator after
				// the list changes throws.
				break;
			}
		}
		Debug.Log(string.Format("Multiple Ammo Count = {0}",parentLayer.MultipleAmmosList.Count));
	}

	void removeThisAmmoFromSingleAmmoList()
	{
		foreach(GameObject ammo in parentLayer.AmmoList)
		{
			if(ammo == gameObject)
			{
				// Same early break after Remove as in the multi-ammo list.
				parentLayer.AmmoList.Remove(gameObject);
				break;
			}
		}
	}
	
	void simulatePath()
	{
	}
	
	Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Intersects the camera ray with the z = 0 plane at t = -origin.z / direction.z, so origin
		// z -10 and direction z 1 give t = 10.
		float distToWorldZZero = -ray.origin.z/ray.direction.z;
		return ray.GetPoint(distToWorldZZero);
	}
	
	GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		RaycastHit rayHit;
		// Tries a 3D raycast first, then a zero-length 2D raycast at the touch point, which
		// returns a 2D collider overlapping it. Returns null if neither hits.
		if (Physics.Raycast (ray, out rayHit)) {
			return rayHit.collider.gameObject;
		}
		
		RaycastHit2D rayHit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0)), Vector2.zero);
		if(rayHit2D.collider != null)
		{
			return rayHit2D.collider.gameObject;
		}
		return null;
	}
	
	//To use only if there are textures for the symbols
	Texture2D ReturnTexture(string textureName)
	{
		Texture2D returnTex = LoadLocalGame.getAssetAccordingToAvailableResource(textureName) as Texture2D;
		return returnTex;
	}

	int ReturnAmmoColor(string ammoColor)
	{
		// Maps a color name to its spriteSheet index, 0 to 10, or to -1 for any other string.
		if(ammoColor == "color_Yellow")
		{
			return 0;
		}
		
		
		else if(ammoColor == "color_White")
		{
			return 1;
		}
		
		
		else if(ammoColor == "color_Purple")
		{
			return 2;
		}
		
		
		else if(ammoColor == "color_Grey")
		{
			return 3;
		}
		
		
		else if(ammoColor == "color_Blue")
		{
			return 4;
		}
		
		
		else if(ammoColor == "color_Black")
		{
			return 5;
		}
		
		
		else if(ammoColor == "color_Red")
		{
			return 6;
		}
		
		
		else if(ammoColor == "color_Pink")
		{
			return 7;
		}
		
		
		else if(ammoColor == "color_Green")
		{
			return 8;
		}
		
		
		else if(ammoColor == "color_Orange")
		{
			return 9;
		}
		
		
		else if(ammoColor == "color_Brown")
		{
			return 10;
		}
		return -1;
	}
	
	#endregion
}
