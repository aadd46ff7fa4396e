using UnityEngine;

public class ICC_Temp : MonoBehaviour {

	public string frameName;

	// Use this for initialization
	void Start () {
		// Only a non-null frameName is applied, and only once at Start.
		if (frameName != null) {
			gameObject.SetSpriteFrameWithName(frameName, true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
