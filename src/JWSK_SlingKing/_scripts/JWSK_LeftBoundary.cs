using UnityEngine;

public class JWSK_LeftBoundary : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

		// Shifted left by a fortieth of the device width offset, like the launchers.
		float xPos = transform.position.x;
		xPos = xPos - (AGUtility.DeviceWidthOffset() / 40.0f);
		transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
