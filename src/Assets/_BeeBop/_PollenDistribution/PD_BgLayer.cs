using UnityEngine;

/// <summary>
/// Holds the background sprite reference. Start and Update do nothing.
/// </summary>
public class PD_BgLayer : MonoBehaviour {
    
    public RU_Sprite sprite_background;    
    
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
