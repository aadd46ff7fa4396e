using UnityEngine;

public class ICC_Lower : ICC_Cloth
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
	public static ICC_Lower CreateCloth(string name = "")
	{
		GameObject obj = null;

		obj = Cocos2DExtensions.CreateSpriteWithFrameName(obj, name, name, "ICC/Sprites/SS_Lowers", true, false);

		if(obj != null)
		{
			Cocos2DExtensions.SetShader(obj, "Unlit/Transparent");
			ICC_Lower lower = obj.AddComponent<ICC_Lower>();
			return lower;
		}

		return null;
	}
}
