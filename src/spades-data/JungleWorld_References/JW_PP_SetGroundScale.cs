/*
 * Lays out the two ground sprites when the scene starts, keyed on the object's name. On a phone,
 * "Ground" sits at full scale and "Ground_2" is hidden. Otherwise both are drawn at 0.8 scale, and
 * "Ground_2" is placed 640 units lower.
 */
using UnityEngine;

public class JW_PP_SetGroundScale : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	    
        if(AGUtility.isPhone())
        {
            if(gameObject.name == "Ground")
            {
                transform.position = new Vector3(0f, 0f, -125f);
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if(gameObject.name == "Ground_2")
            {
                // Only the phone branch hides the second ground; any object with another name is
                // left untouched in both branches.
                gameObject.SetActive(false);
            }
        }
        else
        {
            if(gameObject.name == "Ground")
            {
                transform.position = new Vector3(0f, 0f, -125f);
                transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            }
            else if(gameObject.name == "Ground_2")
            {
                transform.position = new Vector3(0f, -640f, -120f);
                // The negative x scale mirrors this piece horizontally, so it appears as a flipped
                // copy beside the first ground.
                transform.localScale = new Vector3(-0.8f, 0.8f, 1f);
            }
        }
	}
    
}
