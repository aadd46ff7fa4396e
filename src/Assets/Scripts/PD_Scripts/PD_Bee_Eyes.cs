/*
 * Factory for the bee's eyes: a holder object with one animateable sprite child at its origin.
 * Unlike the other parts, the first frame comes from the second idle sheet, and clips are fetched
 * under the part name "Eyes".
 */
using UnityEngine;

public class PD_Bee_Eyes : PD_Body_Part
{

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public static PD_Bee_Eyes CreateEyes ()
	{
		// The sheet path ends in Idle2 here, while the other parts load from the first idle sheet.
		PD_Bee_Eyes eyes = new GameObject ("eyes").AddComponent<PD_Bee_Eyes> ();
		eyes.sprite_bodyPart = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_eyes",
		                                                                      "PD_Idle2_Eyes_1.png",
		                                                                      "PollenDistribution/Sprites/PD_SS_Bee_Idle2",
		                                                                      true,
		                                                                      false);
		eyes.sprite_bodyPart.transform.parent = eyes.transform;
		eyes.sprite_bodyPart.transform.localPosition = new Vector3 (0, 0, 0);
		return eyes;
	}
}
