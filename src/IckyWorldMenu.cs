/*
 * Starts a game from a menu tap: each tap is raycast from the main camera, and a hit object whose
 * name begins with Icon2 launches the dress-up game through AGGameState, while Icon1 and Icon3
 * hits do nothing.
 */
using UnityEngine;

public class IckyWorldMenu : MonoBehaviour {
	//
	// Unity Interface:
	//

	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	void Start () {
		// Start runs once per component, so after OnDisable removes the handler, re-enabling does
		// not attach it again.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	
	void Update () {
	
	}

	//
	// UI:
	//
	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) {
		
		GameObject obj = this.PickObject(fingerPos);
		if (obj == null)
			return;
		
		if (obj.name.StartsWith("Icon1")) {
		}
		if (obj.name.StartsWith("Icon2")) {
			AGGameState.startGame(AGGameIndex.k_IckyWorld_DressUp);
		}
		if (obj.name.StartsWith("Icon3")) {
		}		
	}

	
	//
	// Private:
	//
	private GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
			return hit.collider.gameObject;
		else
			return null;
	}
	
	private Vector3 GetWorldPos( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float depth = -ray.origin.z / ray.direction.z; // the depth at which the ray hits the z=0 plane
		return ray.GetPoint(depth);
	}
}
