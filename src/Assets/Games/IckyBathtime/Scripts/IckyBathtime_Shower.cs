/*
 * Drives the shower tap, hot and cold buttons and dial, and keeps the main script's shared
 * gameState in step with them. A tap on the tap or head hands the toggle to the main script's
 * turnOnShower or turnOffShower. The hot and cold buttons only act while showerState is showerOn.
 * Hot sets hotWaterOn, calls turnOffShower and greys its button for 2 s. Cold toggles coldWaterOn,
 * hides or shows screen objects and starts or stops chattering. Update repeats a prompt while idle
 * with the shower off and turns the dial while it runs.
 */
using UnityEngine;

public class IckyBathtime_Shower : MonoBehaviour {
	
	public GameObject showerHead;
	private Vector3 showerHeadActualPos;
	public GameObject showerPipe;
	private Vector3 showerPipeActualPos;
	public GameObject showerTap;
	public GameObject hotButton;
	public GameObject coldButton;
	public GameObject dial;
	public IckyBathtime_ShowerState showerState;
	
	public AudioSource teethChatterSound;
	
	private IckyBathtime_MainScript mainSceneScript;
	
	/// <summary>
	/// Counts frames, not seconds, in showerOffIdle. 606 × 0.0033 = 1.9998 and 607 × 0.0033 =
	/// 2.0031, so the prompt fires on frame 607, about 10 s at 60 fps. Any other state resets the
	/// count.
	/// </summary>
	private float showerOffTimer;			
	
	// Use this for initialization
	void Start () {
		mainSceneScript = Camera.main.GetComponent<IckyBathtime_MainScript>();	
		
		showerHeadActualPos = showerHead.transform.position;
		showerPipeActualPos = showerPipe.transform.position;
		
		showerState = IckyBathtime_ShowerState.showerOff;
	}
	
	void Update () {
		if(mainSceneScript.gameState == IckyBathtime_GameStates.showerOffIdle)
		{
			showerOffTimer++;
			
			if(showerOffTimer*0.0033f > 2f)
			{
				playShowerOffIdleVO();
				showerOffTimer = 0f;
			}
		}
		else
		{
			showerOffTimer = 0f;
		}
		
		if(showerState == IckyBathtime_ShowerState.showerOn)
		{
			// A new RotateBy each frame; iTween scales the amount by 360, giving -0.36° per frame
			// while the shower is on.
			iTween.RotateBy(dial, new Vector3(0, 0, -0.001f), 0.033333f);
		}
	}
	//Turn on Hot Button
	public void turnOnHotButton()	
	{
		// Hot needs the shower on and cold water not active.
		if(showerState == IckyBathtime_ShowerState.showerOff)
		{
			return;
		}
		
		if(mainSceneScript.gameState == IckyBathtime_GameStates.coldWaterOn)
		{
			return;
		}
		
		
		// Set before turnOffShower so that call sees hotWaterOn, and again after the video call so
		// it is the final state.
		mainSceneScript.gameState = IckyBathtime_GameStates.hotWaterOn;
		
		hotButton.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1);
		mainSceneScript.turnOffShower();
		
		IckyBathtime_IckyVideo ickyScript = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyScript.hotWaterTurnedOn();
		
		mainSceneScript.gameState = IckyBathtime_GameStates.hotWaterOn;
		
		// After 2 s the button color goes back to white with alpha 0.
		Invoke("turnOffHotButton", 2);
		
		playHotWaterVO();
	}
	//Turn Off Hot Button
	public void turnOffHotButton()
	{		
		hotButton.renderer.material.color = new Color(1, 1, 1, 0);
		
	}
	//Turn On Cold Button
	public void turnOnColdButton()	
	{
		if(showerState == IckyBathtime_ShowerState.showerOff)
			return;
		
		// The state is set before hiding screen objects and starting the cold reaction.
		mainSceneScript.gameState = IckyBathtime_GameStates.coldWaterOn;
		mainSceneScript.hideScreenObjects();
		coldButton.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1);
		
		IckyBathtime_IckyVideo ickyScript = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyScript.coldWaterTurnedOn();
		
		playColdWaterVO();
		playTeethChatterSound();
	}
	//Turn Off Cold Button
	public void turnOffColdButton()
	{
		mainSceneScript.showScreenObjects();
		coldButton.renderer.material.color = new Color(1, 1, 1, 0);
		
		IckyBathtime_IckyVideo ickyScript = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyScript.coldWaterTurnedOff();
		
		teethChatterSound.Stop();
	}
	
	//Shower tap turns on 
	public void turnOnShowerTap()
	{
		showerState = IckyBathtime_ShowerState.showerOn;
		
		// The tap rotates to 50° on z over half a second; turning off rotates it back to 0.
		iTween.RotateTo(showerTap, iTween.Hash(
			"rotation", new Vector3(0, 0, 50f),
			"time", 0.5f));
		
		enableShowerParticles();
		
		IckyBathtime_IckyVideo ickyScript = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyScript.showerTurnedOn();
		
		mainSceneScript.gameState = IckyBathtime_GameStates.showerOnIdle;
		
		playShowerButtonTapSFX();
	}
	//Shower tap turns off
	public void turnOffShowerTap()
	{
		showerState = IckyBathtime_ShowerState.showerOff;
		
		iTween.RotateTo(showerTap, iTween.Hash(
			"rotation", new Vector3(0, 0, 0),
			"time", 0.5f));
		
		disableShowerParticles();
		
		IckyBathtime_IckyVideo ickyScript = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		ickyScript.showerTurnedOff();
		
		if(mainSceneScript.gameState == IckyBathtime_GameStates.coldWaterOn)
		{
			turnOffColdButton();
		}
		
		mainSceneScript.gameState = IckyBathtime_GameStates.showerOffIdle;
		
		playShowerButtonTapSFX();
	}
	//to enable particle
	void enableShowerParticles()
	{
		// Needs a direct child named ShowerParticles; FindChild returns null otherwise and
		// .gameObject then throws.
		GameObject obj = transform.FindChild("ShowerParticles").gameObject;

		obj.SetActive(true);
	}
	//to disable particle
	void disableShowerParticles()
	{
		GameObject obj = transform.FindChild("ShowerParticles").gameObject;

		obj.SetActive(false);
	}
	//move sceen object out of screen
	public void moveObjectsOutOfScreen(float moveTime)
	{		
		// Head goes 100 up and pipe 300 left of their saved world positions; the move in returns
		// both to those positions.
		Vector3 showerHeadPos = new Vector3(showerHeadActualPos.x, showerHeadActualPos.y + 100, showerHeadActualPos.z);
		Vector3 showerPipePos = new Vector3(showerPipeActualPos.x - 300, showerPipeActualPos.y, showerPipeActualPos.z);
		
		iTween.MoveTo(showerHead, iTween.Hash(
			"position", showerHeadPos,
			"time", moveTime,
			"islocal", false,
			"easetype", iTween.EaseType.easeInSine));
		
		iTween.MoveTo(showerPipe, iTween.Hash(
			"position", showerPipePos,
			"time", moveTime,
			"islocal", false,
			"easetype", iTween.EaseType.easeInSine));	
	}
	//move sceen object into screen
	public void moveObjectsIntoScreen(float moveTime)
	{
		iTween.MoveTo(showerHead, iTween.Hash(
			"position", showerHeadActualPos,
			"time", moveTime,
			"easetype", iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(showerPipe, iTween.Hash(
			"position", showerPipeActualPos,
			"time", moveTime,
			"easetype", iTween.EaseType.easeOutSine));		
	}
	
	void OnEnable(){
		FingerGestures.OnTap += FingureGestures_OnTap;
	}
	
	void OnDisable(){
		FingerGestures.OnTap -= FingureGestures_OnTap;
	}
	
	void FingureGestures_OnTap(Vector2 fingerPos, int tapCount)
	{
		// Taps are ignored in the same four states as in the shampoo script.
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
		
		//shower and shower head
		if(pickedObject == showerTap || pickedObject == showerHead)
		{
			if(showerState == IckyBathtime_ShowerState.showerOn)				
			{
				mainSceneScript.turnOffShower();
			}				
			else
			{
				mainSceneScript.turnOnShower();
			}
		}
		// hot button
		if(pickedObject == hotButton)
		{
			if(mainSceneScript.gameState != IckyBathtime_GameStates.hotWaterOn)
			turnOnHotButton();
		}
		//Cold Button
		if(pickedObject == coldButton)
		{
			// The cold button toggles based on whether the state is coldWaterOn.
			if(mainSceneScript.gameState == IckyBathtime_GameStates.coldWaterOn)
			{
				turnOffColdButton();	
			}
			else
			{
				turnOnColdButton();	
			}
		}
	}
	
	// picked Object
	GameObject PickObject(Vector3 screenPos) {
		// First collider hit within 10000 units of the camera ray, or null.
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000.0f))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	// to get the ray point
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float rayDist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(rayDist);
	}
	
	void playColdWaterVO()
	{

		IckyBathtime_SoundManager sm = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		sm.playVoiceOverForAnimation("Cold Water");		
	}
	
	void playHotWaterVO()
	{
		IckyBathtime_SoundManager sm = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		sm.playVoiceOverForAnimation("Hot Water");
	}
	
	void playShowerButtonTapSFX()
	{
		IckyBathtime_SoundManager sm = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		sm.playShowerButtonTapSFX();
	}
	
	void playShowerOffIdleVO()
	{
		
		IckyBathtime_SoundManager sm = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		sm.playVoiceOverForAnimation("Turn On Water");
	}
	
	void playTeethChatterSound()
	{
		teethChatterSound.Play();
	}
}
