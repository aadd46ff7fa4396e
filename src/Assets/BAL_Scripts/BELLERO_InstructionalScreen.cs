/*
 * Shifts this object down by the device height offset once at start, leaving x and z unchanged.
 */
using UnityEngine;

public class BELLERO_InstructionalScreen : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		float YVal = transform.position.y;
		float XVal = transform.position.x;
		YVal = transform.position.y - AGUtility.DeviceHeightOffset();
		transform.position = new Vector3(XVal , YVal , transform.position.z);
	}

}
