/*
 * Removes ammo that touches this object. When an alphabet, color or shape ammo clone collides, it
 * is taken out of the camera's JWSK_MainLayer ammo lists and destroyed. At start, the object
 * shifts right by the device width offset, but only if it was placed at one set spot.
 */
using UnityEngine;

public class JWSK_DestroyAmmo : MonoBehaviour 
{
	JWSK_MainLayer parentLayer;

	// Use this for initialization
	void Start () {
	parentLayer = Camera.main.GetComponent<JWSK_MainLayer> ();
		
		// The match must be exact; any other start position leaves the object where it is.
		if( transform.position == new Vector3(18,0,-10))
		{
			float xPos = transform.position.x;
			xPos = xPos + (AGUtility.DeviceWidthOffset() / 40.0f);
			
			transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter2D( Collision2D ammoCollider )
	{
		Debug.Log("Ammo Destroyed");
		// Unity's Instantiate adds a (Clone) suffix to copies, which these names rely on; any
		// other colliding object is ignored.
		if(ammoCollider.gameObject.name == "JW_AlphabetAmmo(Clone)" || ammoCollider.gameObject.name == "JW_ColorAmmo(Clone)" || ammoCollider.gameObject.name =="JW_ShapeAmmo(Clone)")
		{
			foreach(GameObject monsterGameObject in parentLayer.MultipleAmmosList)
			{
				if(monsterGameObject == ammoCollider.gameObject)
				{
					parentLayer.MultipleAmmosList.Remove(monsterGameObject);
					break;
				}
			}
			foreach(GameObject monsterGameObject in parentLayer.AmmoList)
			{
				if(monsterGameObject == ammoCollider.gameObject)
				{
					parentLayer.AmmoList.Remove(monsterGameObject);
					break;
				}
			}
			Destroy (ammoCollider.gameObject);
		}
	}

}
