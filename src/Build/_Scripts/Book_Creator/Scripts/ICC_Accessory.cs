/*
 * Builds accessory sprites from the accessories sheet and switches each one between two frames:
 * the cupboard frame named by fileName and the final frame named by finalImageName. GetCopy builds
 * a fresh sprite from fileName and carries over the placement, lock, page and naming state, so a
 * duplicate can be placed while the original stays where it is.
 */
using UnityEngine;

public class ICC_Accessory : ICC_Cloth
{
	public string finalImageName;
	public string locationType;
	public Vector3 shelfPosition = Vector3.zero;
	public float cupboardScale = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	new
	public static ICC_Accessory CreateCloth(string name = "")
	{
		GameObject obj = null;

		// When CreateSpriteWithFrameName gives back null, no component is added and the caller
		// gets null.
		obj = Cocos2DExtensions.CreateSpriteWithFrameName(obj, name, name, "ICC/Sprites/SS_Accessories", true, true);

		if(obj != null)
		{
			Cocos2DExtensions.SetShader(obj, "Transparent/Unlit");

			obj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			ICC_Accessory accessory = obj.AddComponent<ICC_Accessory>();
			return accessory;
		}

		return null;
	}

	public ICC_Accessory GetCopy()
	{
		ICC_Accessory copy = ICC_Accessory.CreateCloth(fileName);
		copy.fileName = fileName;
		copy.pageInfo = pageInfo;
		copy.isDragged = isDragged;
		copy.finalPosition = finalPosition;
		copy.locationType = locationType;
		copy.finalImageName = finalImageName;
		copy.shelfPosition = shelfPosition;
		// The copy's shelfScale comes from this object's current localScale, not from its
		// shelfScale, so an enlarged original yields a copy whose shelf scale is that enlarged
		// size.
		copy.shelfScale = transform.localScale;
		copy.transform.localScale = transform.localScale;
		copy.zPos = zPos;
		copy.clothTag = clothTag;
		copy.isLocked = isLocked;
		copy.displayName = displayName;
		return copy;
	}

	public void UpdateToFinalImage()
	{
		if(finalImageName != null)
		{
			Cocos2DExtensions.SetSpriteFrameWithName(gameObject, finalImageName, true);

			Cocos2DExtensions.SetTexture2D(gameObject, "ICC/Sprites/SS_Accessories", false);
		}
	}

	public void UpdateToCupboardImage()
	{
		if(finalImageName != null)
		{
			Cocos2DExtensions.SetSpriteFrameWithName(gameObject, fileName, true);

			Cocos2DExtensions.SetTexture2D(gameObject, "ICC/Sprites/SS_Accessories", false);
		}
	}
}
