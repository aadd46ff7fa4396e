/*
 * Hands stickers touching this bin to the main camera's game controller for deletion.
 */
using UnityEngine;

public class SHW_CS_DustBin : MonoBehaviour
{
	void deleteCollidedSticker(GameObject obj)
	{
		SHW_CS_GameController gameController = Camera.main.camera.GetComponent<SHW_CS_GameController> ();
		rigidbody.isKinematic = true;
		gameController.stickerDeleteAnimation (obj.transform.parent.gameObject);
	}
	
	void OnCollisionEnter(Collision col)
	{
		Debug.Log (col.gameObject.name);
		
		if (col.gameObject.tag == "CS_Sticker")
		{
			Debug.Log ("Sticker collided: " + col.gameObject.name);
		}
	}
	
	void OnCollisionStay(Collision col)
	{
		// Fires on every physics step while touching; the sticker's parent object is the one
		// handed to the controller.
		if (col.gameObject.tag == "CS_Sticker")
		{
			deleteCollidedSticker(col.gameObject);
		}
	}	
}
