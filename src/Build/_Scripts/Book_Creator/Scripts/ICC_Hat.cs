/*
 * Creates hat sprites from the hats sheet, passing the fixed string "hat" with the frame name,
 * under an unlit transparent shader; PlayClothSound plays the swoosh sound when called through an
 * ICC_Hat reference.
 */
using UnityEngine;

public class ICC_Hat : ICC_Cloth
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	new
	public static ICC_Hat CreateCloth(string name = "")
	{
		GameObject obj = null;

		obj = Cocos2DExtensions.CreateSpriteWithFrameName(obj, "hat", name, "ICC/Sprites/SS_Hats", true, false);

		if(obj != null)
		{
			Cocos2DExtensions.SetShader(obj, "Unlit/Transparent");
			ICC_Hat hat = obj.AddComponent<ICC_Hat>();
			return hat;
		}

		return null;
	}

	public void PlayClothSound()
	{
		ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_swoosh");
	}
}
