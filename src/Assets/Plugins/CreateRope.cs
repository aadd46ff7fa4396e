using UnityEngine;

/// <summary>
/// Both Start and Update are empty, so attaching this component has no effect.
/// </summary>
public class CreateRope : MonoBehaviour {

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
