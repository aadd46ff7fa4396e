// Stand-in for FingerGestures' sample base class SampleBase (not shipped here): PickObject finds the collider under a screen point, GetWorldPos the point on the z = 0 plane.
using UnityEngine;

public class SampleBase : MonoBehaviour
{
	public static GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit))
			return hit.collider.gameObject;
		return null;
	}

	// The point under the screen position on the z = 0 plane.
	public static Vector3 GetWorldPos (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		float dist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint (dist);
	}
}
