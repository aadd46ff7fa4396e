// Stand-in for FingerGestures' sample base class SampleBase (not shipped here): PickObject finds the collider under a screen point.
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
}
