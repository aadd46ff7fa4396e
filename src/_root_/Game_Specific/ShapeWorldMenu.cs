using UnityEngine;

public class ShapeWorldMenu : MonoBehaviour {
		
		void OnDisable ()
		{
		// Unregister the event handler
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		}

		// Use this for initialization
		void Start () {
				// Register a callback function for the OnFingerTap event
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		
		/// <summary>
		/// These are separate ifs matched by prefix, so a name such as "Icon10" also matches
		/// "Icon1".
		/// </summary>
		void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
		{
		GameObject hitObj = PickObject(fingerPos);

		if(hitObj == null)
			return ;


		if(hitObj.name.StartsWith("Icon1"))
		{
				// Written before startGame so the flag is already set when the next game begins.
				PlayerPrefs.SetInt("ShapeBuildingFromMenu",1);
				AGGameState.startGame(AGGameIndex.k_ShapeWorld_ShapeBuilding);
		}	
				if(hitObj.name.StartsWith("Icon2"))
				{
						AGGameState.startGame(AGGameIndex.k_ShapeWorld_DrawingShapes);
				}	
				if(hitObj.name.StartsWith("Icon3"))
				{
						PlayerPrefs.SetInt("SenseOfBalanceFromMenu",1);
						AGGameState.startGame(AGGameIndex.k_ShapeWorld_SenseOfBalance);
				}
				// A tap on Icon4 is picked but starts nothing.
				if(hitObj.name.StartsWith("Icon4"))
				{
				}


		}
		
		GameObject PickObject(Vector2 screenPos)
		{
		// Only 3D colliders are hit, so an object with only a 2D collider gives null. The nearest
		// hit is returned.
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
			return null;
		}

		/// <summary>
		/// Finds where the ray meets the plane z = 0; a ray starting at z -10 and heading +1 in z
		/// gives dist 10.
		/// </summary>
		Vector3 GetWorldPos(Vector2 screenPos)
		{
		// Construct a ray from the current mouse coordinates
		Ray ray = Camera.main.ScreenPointToRay(screenPos);

		// Create a virtual plane at the origin pointing towards positive Z (e.g the camera's view vector)
		// Find out where the ray intersects with the virtual plane
		float dist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(dist);
		}
}
