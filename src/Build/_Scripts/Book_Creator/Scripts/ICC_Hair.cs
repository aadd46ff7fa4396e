/*
 * Creates hair sprites from the hairs sheet, passing the fixed string "hair" alongside the frame
 * name, and plays the haircut sound from a PlayClothSound reached only through an ICC_Hair
 * reference.
 */
using UnityEngine;

public class ICC_Hair : ICC_Cloth
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	new
	public static ICC_Hair CreateCloth(string name = "")
	{
		GameObject obj = null;

		obj = Cocos2DExtensions.CreateSpriteWithFrameName(obj, "hair", name, "ICC/Sprites/SS_Hairs", true, false);

		if(obj != null)
		{
			Cocos2DExtensions.SetShader(obj, "Unlit/Transparent");
			ICC_Hair hair = obj.AddComponent<ICC_Hair>();
			return hair;
		}

		return null;
	}

	public void PlayClothSound()
	{
		ICC_SoundManager.SharedInstance.PlaySoundWithName("ICC/Sounds/Sfx/IC_haircut_new");
	}
}
