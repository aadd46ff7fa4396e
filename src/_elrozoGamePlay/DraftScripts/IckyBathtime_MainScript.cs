/*
 * Runs the bath scene's shared state and its idle behaviour. Start caches the helper scripts,
 * records the teddy bear's home position and schedules turnOnShower one second later. The public
 * gameState field is also read and written by the radio and scrub scripts, which gate their own
 * input on it. Every tap resets an idle counter that Update advances. When the counter runs out in
 * showerOffIdle, the props slide away and the curtain closes, and the next tap opens it again.
 */
using UnityEngine;

public class IckyBathtime_MainScript : MonoBehaviour {
	private float gameTimmer;
	/// <summary>
	/// Counts Update frames since the last tap, not seconds; FingureGestures_OnTap sets it back to
	/// zero.
	/// </summary>
	private float noInteractionTimmer;

	private int teddyTapCount;
	
	public GameObject	scrubObject;
	private IckyBathtime_Scrub scrubObjectScript;
	public GameObject	shampooObject;
	private IckyBathtime_Shampoo shampooObjectScript;
	public GameObject	showerObject;
	private IckyBathtime_Shower showerObjectScript;
	public GameObject	towelObject;
	private IckyBathtime_Towel towelObjectScript;
	public GameObject	radioObject;
	private IckyBathtime_Radio radioObjectScript;
		
	public GameObject teddyBear;
	/// <summary>
	/// Local home position captured in Start; both the return tween and the off-screen target (x +
	/// 300) are measured from it.
	/// </summary>
	private Vector3 teddyBearActualPos;

		
	public GameObject	ickyVideo;
	private IckyBathtime_IckyVideo ickyVideoScript;
	
	public GameObject	fogObject;
	private IckyBathtime_HotWaterFog fogObjectScript;
	
	
	
	
	public GameObject	soundObject;
	private IckyBathtime_SoundManager soundObjectScript;
	
	
	
	

	private bool allObjectsHidden;
	
	
	
	/// <summary>
	/// Public because the radio and scrub scripts assign it directly; hideScreenObjects, the tap
	/// handler and the shower helpers all branch on it.
	/// </summary>
	public IckyBathtime_GameStates	gameState;


	void  Start () {	
		scrubObjectScript = scrubObject.GetComponent<IckyBathtime_Scrub>();
		shampooObjectScript = shampooObject.GetComponent<IckyBathtime_Shampoo>();
		showerObjectScript = showerObject.GetComponent<IckyBathtime_Shower>();
		towelObjectScript = towelObject.GetComponent<IckyBathtime_Towel>();
		radioObjectScript = radioObject.GetComponent<IckyBathtime_Radio>();
		fogObjectScript = fogObject.GetComponent<IckyBathtime_HotWaterFog>();
		
		ickyVideoScript = ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
		
		soundObjectScript = soundObject.GetComponent<IckyBathtime_SoundManager>();
		
		teddyBearActualPos = teddyBear.transform.localPosition;


		
		gameState = IckyBathtime_GameStates.showerOnIdle;
		
		
		// Invoke finds the method by its name string, so renaming turnOnShower stops the shower
		// from starting without any compile error.
		Invoke("turnOnShower", 1);
	}
	
	void  Update (){
		
		noInteractionTimmer++;
		// The limit is first exceeded on frame 1516 (1516 × 0.0033 ≈ 5.003), about 25 seconds at
		// 60 fps; the counter keeps rising in other states, so the curtain closes on the first
		// frame the state is showerOffIdle.
		if(noInteractionTimmer*0.0033f>5.0f){
			if(gameState!=IckyBathtime_GameStates.curtained && gameState == IckyBathtime_GameStates.showerOffIdle){
				// Setting curtained before hideScreenObjects makes it take its last branch, which
				// sends all five props and the teddy bear off screen and turns the tap off.
				gameState = IckyBathtime_GameStates.curtained;
				hideScreenObjects();
				ickyVideoScript.updateAndManageAnimationStates(IckyBathtime_AnimationStates.petCurtainClose);
				soundObjectScript.playVoiceOverForAnimation("Curtains");
				noInteractionTimmer = 0;
				gameState = IckyBathtime_GameStates.curtained;
			}
		}
	}
	
	
	void  OnEnable (){
		FingerGestures.OnTap += FingureGestures_OnTap;
		AGUtility.setOrientationPortrait();
	}
	
	void  OnDisable (){
		FingerGestures.OnTap -= FingureGestures_OnTap;
		AGUtility.setOrientationLandscape();
	}	


	public void showScreenObjects(){
		float moveTime = 1.0f;
	
		scrubObjectScript.moveObjectsIntoScreen(moveTime);
		shampooObjectScript.moveObjectsIntoScreen(moveTime);
		showerObjectScript.moveObjectsIntoScreen(moveTime);
		towelObjectScript.moveObjectsIntoScreen(moveTime);
		radioObjectScript.moveObjectsIntoScreen(moveTime);
		
		iTween.MoveTo(teddyBear, iTween.Hash("position", teddyBearActualPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeOutSine));
		
		// A curtained state is kept as it is; any other state becomes showerOffIdle once the props
		// are called back.
		if(gameState!=IckyBathtime_GameStates.curtained){
			gameState = IckyBathtime_GameStates.showerOffIdle;
		}
	}
		
	public void hideScreenObjects(){
		float moveTime = 0.5f;
		
		if(gameState == IckyBathtime_GameStates.dancing){
			scrubObjectScript.moveObjectsOutOfScreen(moveTime);
			shampooObjectScript.moveObjectsOutOfScreen(moveTime);
			showerObjectScript.moveObjectsOutOfScreen(moveTime);
			towelObjectScript.moveObjectsOutOfScreen(moveTime);
			
			moveTeddybearOutOfScreen(moveTime);
			showerObjectScript.turnOffShowerTap();
		}else if(gameState == IckyBathtime_GameStates.coldWaterOn){
			towelObjectScript.moveObjectsOutOfScreen(moveTime);
			moveTeddybearOutOfScreen(moveTime);
		}else if(gameState == IckyBathtime_GameStates.towelDry){
			scrubObjectScript.moveObjectsOutOfScreen(moveTime);
			shampooObjectScript.moveObjectsOutOfScreen(moveTime);
			showerObjectScript.moveObjectsOutOfScreen(moveTime);
			towelObjectScript.moveObjectsOutOfScreen(moveTime);
			
			moveTeddybearOutOfScreen(moveTime);
			showerObjectScript.turnOffShowerTap();
		}else{
			scrubObjectScript.moveObjectsOutOfScreen(moveTime);
			shampooObjectScript.moveObjectsOutOfScreen(moveTime);
			showerObjectScript.moveObjectsOutOfScreen(moveTime);
			towelObjectScript.moveObjectsOutOfScreen(moveTime);
			radioObjectScript.moveObjectsOutOfScreen(moveTime);
			
			moveTeddybearOutOfScreen(moveTime);
			showerObjectScript.turnOffShowerTap();
		}

	}
	
	private void  moveTeddybearOutOfScreen(float moveTime){
		Vector3 offScreenPos = new Vector3(teddyBearActualPos.x+300,teddyBearActualPos.y,teddyBearActualPos.z);
		iTween.MoveTo(teddyBear, iTween.Hash("position", offScreenPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeInSine));
	}
	
	
	public void enableTowel(){
		towelObjectScript.enableTowel();
	}
	
	public void turnOnShower(){
		if(gameState == IckyBathtime_GameStates.shampooing){
			shampooObjectScript.removeAllBubbles();
			shampooObjectScript.slideOutShampooTray();
		}
		
		showerObjectScript.turnOnShowerTap();
	}
	
	public void turnOffShower(){
		if(gameState == IckyBathtime_GameStates.hotWaterOn){
			// The fog object is activated before fadeInFog is called on it, and only when the
			// shower goes off from hotWaterOn.
			fogObject.SetActive(true);
			fogObjectScript.fadeInFog();
		}
		
		showerObjectScript.turnOffShowerTap();
	}
	

	private void  FingureGestures_OnTap ( Vector2 fingerPos, int tapCount  ){
		noInteractionTimmer = 0;
		
		if(gameState==IckyBathtime_GameStates.curtained){
			showScreenObjects();
			ickyVideoScript.updateAndManageAnimationStates(IckyBathtime_AnimationStates.petCurtainOpen);
			soundObjectScript.playVoiceOverForAnimation("open curtains");
		}else{
			// Outside the curtained state, only a ray that hits the teddy bear's own collider does
			// anything here; the other props handle taps in their own scripts.
			GameObject  obj = PickObject( (Vector3) fingerPos );
			if( obj == null )
				return;
			if(obj==teddyBear){
				animateTeddyBear();
			}
		}
	}
	
	private void animateTeddyBear(){
		if(gameState == IckyBathtime_GameStates.hotWaterOn){
			// While hot water runs, teddy taps are ignored completely, including the sound and the
			// tap count.
			return;
		}else{
			soundObjectScript.playTeddybearTapSFX();
			teddyTapCount++;
			if(teddyTapCount>2){
				soundObjectScript.playVoiceOverForAnimation("Teddy");
				teddyTapCount = 0;
			}
			// Six staggered tweens make one wobble: +15° over 0–0.05 s, then −15° from 0.05 s,
			// +15° from 0.15 s, −15° from 0.25 s, +15° from 0.35 s, and back to 0° starting at 0.4
			// s.
			float time = 0.05f;
			float rot = 15;
			iTween.RotateTo(teddyBear, iTween.Hash("delay",0,"rotation", (new Vector3(0,0,rot)), "time",time,"easetype",iTween.EaseType.easeInOutSine));
			iTween.RotateTo(teddyBear, iTween.Hash("delay",time,"rotation", (new Vector3(0,0,-rot)), "time",time*2,"easetype",iTween.EaseType.easeInOutSine));
			iTween.RotateTo(teddyBear, iTween.Hash("delay",time*3,"rotation", (new Vector3(0,0,rot)), "time",time*2,"easetype",iTween.EaseType.easeInOutSine));
			iTween.RotateTo(teddyBear, iTween.Hash("delay",time*5,"rotation", (new Vector3(0,0,-rot)), "time",time*2,"easetype",iTween.EaseType.easeInOutSine));
			iTween.RotateTo(teddyBear, iTween.Hash("delay",time*7,"rotation", (new Vector3(0,0,rot)), "time",time*2,"easetype",iTween.EaseType.easeInOutSine));
			iTween.RotateTo(teddyBear, iTween.Hash("delay",time*8,"rotation", (new Vector3(0,0,0)), "time",time,"easetype",iTween.EaseType.easeInOutSine));
		}
	}

	GameObject  PickObject( Vector3 screenPos ){
		// Casts from the main camera through the tap point, up to 10000 units, and returns the
		// GameObject owning the first collider hit, or null.
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit, 10000 ) )
			return hit.collider.gameObject;
        return null;
	}
	
	public static Vector3  GetWorldPos ( Vector2 screenPos  ){
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
        // Distance along the ray to the z = 0 plane; e.g. a camera at z = −10 looking along +z
        // gives dist 10 and a point with z 0.
        float dist = -ray.origin.z / ray.direction.z ;
        return ray.GetPoint(dist);
	}
	
	public bool isShowerOn(){
		if(showerObjectScript.showerState == IckyBathtime_ShowerState.showerOff){
			return false;
		}else{
		    return true;
		}
	}
}
