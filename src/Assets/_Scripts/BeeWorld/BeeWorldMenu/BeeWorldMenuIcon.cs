using UnityEngine;

/// <summary>
/// Holds only a game index set in the inspector and has no behaviour of its own.
/// </summary>
public class BeeWorldMenuIcon : MonoBehaviour 
{
	public AGGameIndex gameIndex;
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
