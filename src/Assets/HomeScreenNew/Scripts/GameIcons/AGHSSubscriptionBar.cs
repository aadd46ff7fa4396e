/*
 * At Start, sets the bar's status text from AGGameState.isSubscribed. Only free and trial accounts
 * get a message; other statuses leave the text unchanged. Tapping the info button opens the
 * subscribe flow.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class AGHSSubscriptionBar : MonoBehaviour
{

	public GameObject infoButton;
	
	public TextMesh enrollmentStatusText;
	
	// Use this for initialization
	void Start ()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		
		AGAccountStatus subscriptionStatus = AGGameState.isSubscribed();
		
		if(subscriptionStatus == AGAccountStatus.AGAccountStatusFree){
			
			enrollmentStatusText.text = "In Free mode with limited skills";
			
		}
		else if(subscriptionStatus == AGAccountStatus.AGAccountStatusTrail){
			
			enrollmentStatusText.text = "In Trial mode";
			
		}
		
		
	}
	
	void OnDisable(){
		
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	private void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		
		GameObject pickedObject =   PickObject(fingerPos);
		
		// A miss returns null, which never equals an assigned infoButton, so taps on empty space
		// do nothing.
		if(pickedObject == infoButton){
			
			AGGameState.SubscribeNow();
			
		}
			
	}
	
	GameObject PickObject (Vector2 screenPos)
	{
		// Casts from Camera.main through the tap point. Only objects with colliders can be picked.
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		
		RaycastHit hit;
		if (!Physics.Raycast (ray, out hit)) {
			
		
		
			return null;
		}
		GameObject result = hit.collider.gameObject;
		return result;
	}
}
