/*
 * Shows a popup that slides into place when it starts and slides away after five seconds, or at
 * once when tapped, then destroys itself. Closing clears AGHSGameIcon.isShowingErrorAlert so that
 * a later download failure can spawn a new popup.
 */
using UnityEngine;

public class AGHSDownloadError : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		
		OpenAnimation();
		
		// The tap handler cancels this delayed close, so the close tween does not start a second
		// time.
		Invoke("CloseAnimation" , 5);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnDisable(){
		
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	public AGHSDownloadError() { }
	
	
	private void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject pickedObject = PickObject(fingerPos);
		if(pickedObject == gameObject){
			
			CancelInvoke("CloseAnimation");
			CloseAnimation();
			
		}
		
	}
	
	private GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		
		RaycastHit hit;
		if (!Physics.Raycast (ray, out hit)) {
			
		
		
			return null;
		}
		GameObject result = hit.collider.gameObject;
		return result;
	}
	
	void OpenAnimation(){
		
		float yPos = 400;
		// The target y is 400, minus the device offset, minus 35. For example, an offset of 20
		// gives 345.
		yPos = yPos - AGUtility.DeviceHeightOffset();
		yPos -= 35;
		
		Vector3 tempPos = new Vector3( transform.position.x , yPos , transform.position.z);
		
		iTween.MoveTo(gameObject , iTween.Hash("position" , tempPos , "time" , 0.5f , "easetype" , iTween.EaseType.linear));
		
	}
	
	
	void CloseAnimation(){
		
		Vector3 tempPos = new Vector3( transform.position.x , 450 , transform.position.z );
	
		iTween.MoveTo(gameObject, iTween.Hash("position" , tempPos , "time", 0.5f , "oncomplete" , "onCloseAnimationComplete" , "easetype" , iTween.EaseType.linear));
		
	}
	
	void onCloseAnimationComplete(){
		
		AGHSGameIcon.isShowingErrorAlert = false;
		Destroy(gameObject);
	}
}
