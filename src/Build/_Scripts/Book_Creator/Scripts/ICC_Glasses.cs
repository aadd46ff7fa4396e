/*
 * Creates glasses sprites from the glasses sheet with an unlit transparent shader and plays the
 * eyewear sound; PlayClothSound hides the base method, so it runs only through an ICC_Glasses
 * reference.
 */
using UnityEngine;

public class ICC_Glasses : ICC_Cloth
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	new
	public static ICC_Glasses CreateCloth(string name = "")
	{
		GameObject obj = null;

		obj = Cocos2DExtensions.CreateSpriteWithFrameName(obj, name, name, "ICC/Sprites/SS_Glasses", true, false);

		if(obj != null)
		{
			Cocos2DExtensions.SetShader(obj, "Unlit/Transparent");
			ICC_Glasses glasses = obj.AddComponent<ICC_Glasses>();
			return glasses;
		}

		return null;
	}

	public void PlayClothSound()
	{
		ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_eye_wear");
	}
}
