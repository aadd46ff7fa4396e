/*
 * Runs the towel button. It starts dimmed and ignores taps until enableTowel makes it opaque. A
 * tap while enabled switches the game to towelDry, hides the screen objects, tells the video, and
 * dims the button again. Taps are ignored during dancing, hot water, scrubbing, shampooing and
 * curtained states. The button slides 300 units right to leave the screen and back to its start
 * position to return.
 */
using UnityEngine;

public class IckyBathtime_Towel : MonoBehaviour
{
	/// <summary>
	/// Local position at Start, the target of moveObjectsIntoScreen.
	/// </summary>
	Vector3 towelButtonActualPos;
	IckyBathtime_MainScript mainSceneScript;
	/// <summary>
	/// Checked on tap; true while the button is dimmed.
	/// </summary>
	public bool disabled;

	public GameObject towelButton;

	void Start()
	{
		mainSceneScript = Camera.main.GetComponent("IckyBathtime_MainScript") as IckyBathtime_MainScript;
		towelButtonActualPos = towelButton.transform.localPosition;
		disableTowel();
	}

	void disableTowel()
	{
		// Reduced alpha marks the disabled look; enableTowel restores alpha 1.
		towelButton.renderer.material.color = new Color(1,1,1,0.5882353f);
		disabled=true;
	}
	
	public void enableTowel()
	{
		towelButton.renderer.material.color = new Color(1,1,1,1.0f);
		disabled = false;
	}

	public void moveObjectsOutOfScreen(float moveTime)
	{
		// A home of (100, 0, 0) slides out to (400, 0, 0), easing in.
		Vector3 inks_togOutOfScreenPos = new Vector3(towelButtonActualPos.x + 300,towelButtonActualPos.y,towelButtonActualPos.z);		
		iTween.MoveTo(towelButton, iTween.Hash("position", inks_togOutOfScreenPos,"time",moveTime,"islocal", true,"easetype", iTween.EaseType.easeInSine));
	}
	
	public void moveObjectsIntoScreen(float moveTime)
	{
		iTween.MoveTo(towelButton, iTween.Hash("position", towelButtonActualPos,"time",moveTime,"islocal", true,"easetype", iTween.EaseType.easeOutSine));
	}
	
	void OnEnable()
	{
		//register to events
		FingerGestures.OnTap += FingureGestures_OnTap;
	}
	
	void OnDisable()
	{
		//unregister events
		FingerGestures.OnTap -= FingureGestures_OnTap;
	}	
	
	void FingureGestures_OnTap(Vector2 fingerPos, int tapCount)
	{
		if(mainSceneScript.gameState == IckyBathtime_GameStates.dancing || mainSceneScript.gameState == IckyBathtime_GameStates.hotWaterOn || mainSceneScript.gameState == IckyBathtime_GameStates.scrubbing || 
			mainSceneScript.gameState == IckyBathtime_GameStates.shampooing || mainSceneScript.gameState == IckyBathtime_GameStates.curtained)
		{	return;
		}
		
		GameObject selectedObj = PickObject(fingerPos);
		
		if (selectedObj == null)
		{	return;
		}
		
		if (!disabled && selectedObj == towelButton)
		{
			// Set again after the calls, so the state is towelDry on exit whatever those calls
			// change.
			mainSceneScript.gameState = IckyBathtime_GameStates.towelDry;
			mainSceneScript.hideScreenObjects();
			IckyBathtime_IckyVideo ickyVideo = mainSceneScript.ickyVideo.GetComponent("IckyBathtime_IckyVideo") as IckyBathtime_IckyVideo;
			ickyVideo.towelTapped();
			disableTowel();
			mainSceneScript.gameState = IckyBathtime_GameStates.towelDry;
		}
	}
	
	/// <summary>
	/// A Vector2 argument converts to this Vector3 with z 0.
	/// </summary>
	GameObject PickObject(Vector3 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000))
		{
			return hit.collider.gameObject;		
		}
		return null;
	}
	
	/// <summary>
	/// Returns where the camera ray meets the z = 0 plane.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float t = -ray.origin.z / ray.direction.z;
		
		return ray.GetPoint(t);
	}
	
}
