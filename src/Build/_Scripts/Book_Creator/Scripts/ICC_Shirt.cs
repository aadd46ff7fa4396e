using UnityEngine;

public class ICC_Shirt : ICC_Cloth
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides ICC_Cloth.CreateCloth, so a call through ICC_Cloth gets no sprite. Returns null on
	/// failure.
	/// </summary>
	new
	public static ICC_Shirt CreateCloth(string name = "")
	{
		GameObject obj = null;

		obj = Cocos2DExtensions.CreateSpriteWithFrameName(obj, name, name, "ICC/Sprites/SS_Shirts", true, false);

		if(obj != null)
		{
			Cocos2DExtensions.SetShader(obj, "Unlit/Transparent");
			ICC_Shirt shirt = obj.AddComponent<ICC_Shirt>();
			return shirt;
		}

		return null;
	}
}
