/*
 * Slides the radio prop in and out for the main script and starts the dance. In showerOnIdle or
 * showerOffIdle, a tap whose ray hits the radio sets the shared gameState to dancing and hides the
 * other props. It then tells the Icky video the radio was tapped and plays the Icky Dance
 * voice-over.
 */
using UnityEngine;

public class IckyBathtime_Radio : MonoBehaviour {

	private IckyBathtime_MainScript mainSceneScript;
	public GameObject	radioObject;
	private Vector3 radioImageActualPos;

	void  Start () {		
		// The main script has to sit on the main camera, because every tap later reads its
		// gameState.
		mainSceneScript = Camera.main.GetComponent<IckyBathtime_MainScript>();
		radioImageActualPos = radioObject.transform.localPosition;
	}
	
	public void moveObjectsOutOfScreen (float moveTime ){
		// The off-screen target is 300 local units to the right of the home position read in
		// Start.
		Vector3 offScreenPos = new Vector3(radioImageActualPos.x+300,radioImageActualPos.y,radioImageActualPos.z);
		iTween.MoveTo(radioObject, iTween.Hash("position", offScreenPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeInSine));
	}
	
	public void moveObjectsIntoScreen (float moveTime ){
		iTween.MoveTo(radioObject, iTween.Hash("position", radioImageActualPos,"time",moveTime,"islocal",true,"easetype",iTween.EaseType.easeOutSine));
	}


	
	


	void  OnEnable (){		
		FingerGestures.OnTap += FingureGestures_OnTap;
	}
	
	void  OnDisable (){
		FingerGestures.OnTap -= FingureGestures_OnTap;
	}	


	private void  FingureGestures_OnTap ( Vector2 fingerPos, int tapCount  ){
		GameObject  obj = PickObject( (Vector3) fingerPos );
		if(mainSceneScript.gameState == IckyBathtime_GameStates.showerOnIdle || mainSceneScript.gameState == IckyBathtime_GameStates.showerOffIdle){
			if(obj==radioObject){
				// Set before hideScreenObjects so that call takes its dancing branch, which leaves
				// the radio on screen and turns the shower tap off.
				mainSceneScript.gameState = IckyBathtime_GameStates.dancing;
				mainSceneScript.hideScreenObjects();
				
				IckyBathtime_IckyVideo ickyVideo;
				ickyVideo = mainSceneScript.ickyVideo.GetComponent<IckyBathtime_IckyVideo>();
				ickyVideo.radioTapped();
				// Assigned again after radioTapped, so dancing is the state left whatever that
				// call does.
				mainSceneScript.gameState = IckyBathtime_GameStates.dancing;
								
				playHappyVO();
			}
		}
	}	
	
	GameObject  PickObject( Vector3 screenPos ){
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit, 10000 ) )
			return hit.collider.gameObject;
        return null;
	}
	
	public static Vector3  GetWorldPos ( Vector2 screenPos  ){
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
        float dist = -ray.origin.z / ray.direction.z ;
        return ray.GetPoint(dist);
	}
	
	private void playHappyVO(){
		IckyBathtime_SoundManager soundManagerScript;
		soundManagerScript = mainSceneScript.soundObject.GetComponent<IckyBathtime_SoundManager>();
		soundManagerScript.playVoiceOverForAnimation("Icky Dance");
	}
}
