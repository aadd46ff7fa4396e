/*
 * Turns taps on this object into a subscribe request. Each tap is raycast from the main camera,
 * and AGGameState.SubscribeNow runs only when the hit collider belongs to this GameObject. The
 * handler is attached only while the object is enabled.
 */
using UnityEngine;

public class AGHSSubButton : MonoBehaviour
{


	public AGHSSubButton() { }
	
	void OnDisable(){
		
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	void OnEnable(){
		
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	
	
	private void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject pickedObject = PickObject(fingerPos);
		
		if(pickedObject == null){
			return;
		}
		
		
		if(pickedObject == gameObject){
			
			AGGameState.SubscribeNow();
			
		}
		
	}
	

	GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		
		RaycastHit hit;
		if (!Physics.Raycast (ray, out hit)) {
			
		
		
			return null;
		}
		GameObject result = hit.collider.gameObject;
		return result;
	}
}
