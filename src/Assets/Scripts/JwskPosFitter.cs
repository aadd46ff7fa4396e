using UnityEngine;

public class JwskPosFitter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float yPos = gameObject.transform.position.y;
		
		yPos = yPos + ((float)AGUtility.DeviceWidthOffset())/40.0f;
		
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, yPos, gameObject.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
