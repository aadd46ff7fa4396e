/*
 * Turns finger taps into tile presses. Each tap casts a ray from the main camera into 3D physics;
 * if the first collider hit has a BWMenuGameIcon, its IconTapped is called. The handler is
 * attached in Start and detached in OnDisable.
 */
using UnityEngine;

public class BeeWorldMenu : MonoBehaviour 
{
	void OnDisable()
	{
		FingerGestures.OnFingerTap -=  FingerGestures_OnFingerTap;
	}
	
	void Start () 
	{	
		FingerGestures.OnFingerTap +=  FingerGestures_OnFingerTap;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount) 
	{
		GameObject gameIcon = PickObject(fingerPos);
		if(gameIcon == null)
			return;
		BWMenuGameIcon icon = gameIcon.GetComponent<BWMenuGameIcon>();
		if(icon != null)
		{
			icon.IconTapped();
		}
	}
	
	GameObject PickObject( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		
		// Solves origin.z + dist*direction.z = 0 to find where the ray meets the z = 0 plane; for
		// example, origin z = -10 and direction z = 0.5 give dist = 20.
		float dist = -ray.origin.z / ray.direction.z;
		
		return ray.GetPoint(dist);
	}
}
