/*
 * Runs the shampoo step. A tap on the shampoo button while the shower is idle (on or off) slides
 * in a tray of bottles, preselects one, calls the main script's turnOffShower and sets the shared
 * game state to shampooing. In that state each drag move spawns particles and, unless a check
 * blocks it, a lather quad under the finger, both using the selected bottle's materials. Lather is
 * stacked by a z value that drops at each drag start. removeAllBubbles fades every lather and
 * spawns matching particles, and fade-complete callbacks rebuild the lather container.
 */
using UnityEngine;
using System.Collections.Generic;

public class IckyBathtime_Shampoo : MonoBehaviour {
	
	public GameObject ShampooButton;
	/// <summary>
	/// World position captured in Start; the out and in moves are both computed from it, so
	/// repeated cycles don't drift.
	/// </summary>
	private Vector3 ShampooButtonActualPos;
	public GameObject ShampooTray;
	public List<GameObject> allShampooBottles = new List<GameObject>();
	public GameObject selectedBottle;
	
	public GameObject sparkleImage;
	
	public GameObject bubblesObject;
	public GameObject lather;
	public GameObject bubbleParticles;
	public GameObject bubbleParticlesObject;

	private IckyBathtime_MainScript mainSceneScript;
	public AudioSource shampooingSound;
	
	/// <summary>
	/// Local z for new lather and particles. It starts at 0, drops by 0.1 at each shampooing drag
	/// start and returns to 0 when the lather container is rebuilt. After three strokes, lather
	/// sits at -0.3 and particles at -5.3.
	/// </summary>
	private float zIndex_Bubbles;
	
	// Use this for initialization
	void Start () {
		mainSceneScript = Camera.main.GetComponent<IckyBathtime_MainScript>();
		ShampooButtonActualPos = ShampooButton.transform.position;	
	}
	// slides in the shampoo tray
	void slideInShampooTray (){
		GameObject trayImageObject = ShampooTray.transform.FindChild("TrayImage").gameObject;

		// Target y is the bottom value from AGUtility plus half the tray image's y scale, so a
		// quad sized by its scale rests with its lower edge on that bottom.
		float fTrayImageYPos = AGUtility.PortraitUnityBottomWithFullCamera() + (trayImageObject.gameObject.transform.localScale.y/2);
		iTween.MoveTo(ShampooTray, iTween.Hash(
			"y", fTrayImageYPos,
			"time", 1, 
			"easetype", iTween.EaseType.easeOutSine
			));	
		
		// Preselects the bottle found by name so selectedBottle is set before any drag adds
		// lather; with null, no list entry matches and every bottle is deselected.
		selectShampoo (GameObject.Find("Happy_BlueShampoo"));
		
		//Turn off the shower
		mainSceneScript.turnOffShower();
		
		// Set after turnOffShower, so this value is the one left in place whatever that call
		// assigns; drag handlers only add lather in this state.
		mainSceneScript.gameState = IckyBathtime_GameStates.shampooing;

		//Turning on Sparkle Image
		sparkleImage.SetActive(true);
		
		//To make Icky Happy
		IckyBathtime_IckyVideo ickyScript = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyScript.shampooTapped();
		
		playShampooVO();
	}
	// sparkle image removes
	void removeSparkleImage()
	{
		sparkleImage.SetActive(false);
	}
	// slide the shampoo tray back out
	public void slideOutShampooTray (){
		removeSparkleImage();
		// A y of -1000 in world units is the off-screen target; the sparkle is hidden first.
		iTween.MoveTo(ShampooTray, iTween.Hash(
			"y", -1000,
			"time", 1, 
			"easetype", iTween.EaseType.easeInSine
			));	
	}
	//select the shampoo to will be used
	void selectShampoo(GameObject obj){
		
		// selected shampoo bottle will come out a little bit and move up
		// other bottles will be in its initial state
		foreach(GameObject bottle in allShampooBottles)
		{			
			IckyBathtime_ShampooBottle bottleScript = bottle.GetComponent<IckyBathtime_ShampooBottle>();
			// Reference comparison: only the tapped bottle is raised and stored. If obj is not in
			// the list, all bottles drop and selectedBottle keeps its old value.
			if (bottle == obj)
			{	
				bottleScript.selectShampoo();
				selectedBottle = obj;
			}
			else
			{
				bottleScript.deSelectShampoo();
			}
		}		
	}
	//Add Bubbles on swipe
	void addBubbles(Vector2 fingerPos)
	{
		IckyBathtime_ShampooBottle selectedBottleScript = selectedBottle.GetComponent<IckyBathtime_ShampooBottle>();

		// Each call makes a new instance parented under bubblesObject, so destroyBubbles can
		// remove all lather at once. Position is set after parenting, so the world point's x and y
		// are used as local coordinates in the container.
		GameObject lather_instance = Instantiate(lather, Vector3.zero, Quaternion.identity) as GameObject;
		lather_instance.renderer.material = selectedBottleScript.ShampooLatherMaterial;

		lather_instance.transform.parent = bubblesObject.transform ;
		lather_instance.transform.localPosition = new Vector3(fingerPos.x, fingerPos.y, zIndex_Bubbles);	
	}
	
	public void removeAllBubbles()
	{
		// Every mesh under the container fades to alpha 0 over 1 s after a 0.5 s delay, and each
		// tween calls destroyBubbles on this object when it completes.
		MeshRenderer[] allBubbles = bubblesObject.GetComponentsInChildren<MeshRenderer>();
		
		for(int i = 0; i < allBubbles.Length; i++)
		{
			iTween.FadeTo(allBubbles[i].gameObject, iTween.Hash(
				"delay", 0.5f,
				"time", 1f,
				"alpha", 0,
				"onComplete", "destroyBubbles",
				"oncompletetarget", gameObject));
			
			// The bubble's texture name selects the particle material; the Vector3 position drops
			// its z when passed as a Vector2.
			makeBubbleParticlesOnWashAwayLather(allBubbles[i].transform.position, allBubbles[i].material.mainTexture.name);
		}
	}
	//Remove bubbles
	void destroyBubbles()
	{
		// Replaces the whole container with an empty one at local z -10 rather than destroying
		// lather one by one, and restarts the z stacking.
		Destroy(bubblesObject);
		bubblesObject = new GameObject("BubblesObj");
		bubblesObject.transform.parent = gameObject.transform;
		bubblesObject.transform.localPosition = new Vector3(0, 0, -10);
		
		zIndex_Bubbles = 0;
	}
	//Make particle for bubbles
	public void makeBubbleParticles(Vector2 fingerPos)
	{
		IckyBathtime_ShampooBottle selectedBottleScript = selectedBottle.GetComponent<IckyBathtime_ShampooBottle>();

		// Particles sit 5 below the current lather z, in the particle container's local space.
		GameObject bubbleParticles_instance = Instantiate(bubbleParticles) as GameObject;
		bubbleParticles_instance.renderer.material = selectedBottleScript.BubbleParticleMaterial;
		bubbleParticles_instance.transform.parent = bubbleParticlesObject.transform;
		bubbleParticles_instance.transform.localPosition = new Vector3(fingerPos.x, fingerPos.y, zIndex_Bubbles - 5);		
	}
	/*
	 * Make Particles on Wash Away Lather
	 */
	public void makeBubbleParticlesOnWashAwayLather(Vector2 fingerPos, string name)
	{
		
		// Drops the last 7 characters of both the texture name and each bottle name and compares
		// the rest, so names that differ only in those characters match. Both need at least 7
		// characters or Substring throws; every matching bottle yields one particle.
		string nameString = name.Substring(0, (name.Length - 7));

		foreach(GameObject obj in allShampooBottles)
		{			
			string objNameString = obj.name.Substring(0, (obj.name.Length - 7));

			
			if(nameString == objNameString)
			{

				IckyBathtime_ShampooBottle bottleScript = obj.GetComponent<IckyBathtime_ShampooBottle>();
		
				GameObject bubbleParticles_instance = Instantiate(bubbleParticles) as GameObject;
				bubbleParticles_instance.renderer.material = bottleScript.BubbleParticleMaterial;
				bubbleParticles_instance.transform.parent = bubbleParticlesObject.transform;
				bubbleParticles_instance.transform.localPosition = new Vector3(fingerPos.x, fingerPos.y, zIndex_Bubbles - 5);						
			}		
		}		
	}
	//Remove Particle
	void destroyBubbleParticles()
	{
		// Same rebuild pattern as destroyBubbles, at local z -11, clearing all particles at once.
		Destroy(bubbleParticlesObject);
		bubbleParticlesObject = new GameObject("BubbleParticlesObj");
		bubbleParticlesObject.transform.parent = gameObject.transform;
		bubbleParticlesObject.transform.localPosition = new Vector3(0, 0, -11);
	}
	
	public void moveObjectsOutOfScreen(float moveTime)
	{		
		// Out position is 300 world units right of the saved position; the move in returns to it
		// exactly.
		Vector3 shampooButtonPos = new Vector3(ShampooButtonActualPos.x + 300, ShampooButtonActualPos.y, ShampooButtonActualPos.z);
		
		iTween.MoveTo(ShampooButton, iTween.Hash(
			"position", shampooButtonPos,
			"time", moveTime,
			"islocal", false,
			"easetype", iTween.EaseType.easeInSine));	
	}
	
	public void moveObjectsIntoScreen(float moveTime)
	{
		iTween.MoveTo(ShampooButton, iTween.Hash(
			"position", ShampooButtonActualPos,
			"time", moveTime,
			"easetype", iTween.EaseType.easeOutSine));	
	}
	
	void OnEnable(){
		// Hooked in OnEnable and unhooked in OnDisable, so handlers run only while enabled and are
		// never added twice.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	
	void OnDisable(){
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	
	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		if(mainSceneScript.gameState == IckyBathtime_GameStates.dancing || 
			mainSceneScript.gameState == IckyBathtime_GameStates.hotWaterOn ||
			mainSceneScript.gameState == IckyBathtime_GameStates.scrubbing ||
			mainSceneScript.gameState == IckyBathtime_GameStates.curtained)
				{
					return;
				}
		
		GameObject pickedObject = PickObject(fingerPos);
		
		if(pickedObject == null)	{
			return;
		}
		
		//shampoo button
		if(pickedObject == ShampooButton)
		{
			// The tray opens only from either idle shower state, so tapping again while shampooing
			// does nothing.
			if(mainSceneScript.gameState == IckyBathtime_GameStates.showerOnIdle || 
				mainSceneScript.gameState == IckyBathtime_GameStates.showerOffIdle)
			{
				slideInShampooTray();
			}
		}
		// Any collider whose direct parent is named AllShampooBottles is treated as a bottle; root
		// objects stop here.
		if(pickedObject.transform.parent == null)	{	return;}

		//	selecting shampoos	
		if(pickedObject.transform.parent.name == "AllShampooBottles")
		{
			selectShampoo(pickedObject);
		}		
	}
	
	void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		if(mainSceneScript.gameState == IckyBathtime_GameStates.shampooing)
		{
			// Gives each stroke its own z so the drag-move check can tell this stroke's lather
			// from older lather.
			zIndex_Bubbles -= 0.1f;
		}
	}
	
	void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		// Point where the finger's ray meets the world z = 0 plane.
		Vector3 targetPos = GetWorldPos(fingerPos);

		GameObject pickedObject = PickObject(fingerPos);
		
		if(mainSceneScript.gameState == IckyBathtime_GameStates.shampooing)
		{
			// Particles are made on every shampooing move, before the checks below, so they appear
			// even where lather is refused.
			makeBubbleParticles(targetPos);
			
			// creating bubble prefab under fingers
			
			if(pickedObject != null)
			{
				if(pickedObject.name == "lather(Clone)")
				{
					// Lather from the current stroke shares zIndex_Bubbles exactly, so a finger
					// over it adds nothing; older strokes' lather has another z and gets covered.
					// Clones get Unity's "(Clone)" suffix.
					if(zIndex_Bubbles == pickedObject.transform.localPosition.z)
					{
						return;	
					}
				}					
			}
			
			// No lather below world y -200, or over the shower tap or head.
			if(targetPos.y < -200)
			{
				return;
			}

			if(pickedObject != null)
			{
				if(pickedObject.name == "ShowerTap")
				{
					return;	
				}					
			}

			if(pickedObject != null)
			{
				if(pickedObject.name == "ShowerHead")
				{
					return;	
				}					
			}
			
			addBubbles(targetPos);
			// Only starts the sound when it is not already playing, so a continuous drag doesn't
			// restart it.
			playShampooingSFX();
		}		
	}
	
	void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		// Cancelling first restarts the 3 s countdown, so particles clear 3 s after the last drag
		// ends.
		CancelInvoke("destroyBubbleParticles");
		Invoke("destroyBubbleParticles", 3);
	}
	
	// pickobject
	GameObject PickObject(Vector3 screenPos) 
	{
		// Casts up to 10000 units from the main camera through the screen point and returns the
		// first hit's object, or null.
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000.0f))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
	// ray for touch position
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Solves origin.z + t·direction.z = 0. With origin z -10 and direction z 1, t = 10. A ray
		// with direction z 0 gets no finite distance.
		float rayDist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(rayDist);
	}
	
	void playShampooingSFX ()
	{
		if(!shampooingSound.isPlaying)
		{
			shampooingSound.Play();	
		}
	}
	
	void playShampooVO()
	{
		IckyBathtime_SoundManager sm = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		sm.playVoiceOverForAnimation("Shampoo");		
	}
}
