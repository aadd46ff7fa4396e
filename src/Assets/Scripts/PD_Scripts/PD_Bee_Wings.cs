/*
 * Factory for the bee's wings: a holder object with one animateable sprite child at its origin.
 * The sprite starts on the first idle wing frame from the idle sheet, and PD_Body_Part plays clips
 * under the part name "Wings".
 */
using UnityEngine;

public class PD_Bee_Wings : PD_Body_Part
{

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public static PD_Bee_Wings CreateWings ()
	{
		// PD_Bee leaves this holder's z as created and only parents it to the bee root.
		PD_Bee_Wings hands = new GameObject ("wings").AddComponent<PD_Bee_Wings> ();
		hands.sprite_bodyPart = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_wings",
		                                                                        "PD_Idle1_Wing_1.png",
		                                                                        "PollenDistribution/Sprites/PD_SS_Bee_Idle",
		                                                                        true,
		                                                                        false);
		hands.sprite_bodyPart.transform.parent = hands.transform;
		hands.sprite_bodyPart.transform.localPosition = new Vector3 (0, 0, 0);
		return hands;
	}
}
