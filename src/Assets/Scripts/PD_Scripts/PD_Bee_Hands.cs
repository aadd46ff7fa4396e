/*
 * Factory for the bee's hands: a holder object with one animateable sprite child at its origin.
 * The sprite starts on the first idle hands frame from the idle sheet, and PD_Body_Part plays
 * clips under the part name "Hands".
 */
using UnityEngine;

public class PD_Bee_Hands : PD_Body_Part
{

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public static PD_Bee_Hands CreateHands ()
	{
		// The sprite child stays at the holder's origin; PD_Bee positions and layers the holder
		// instead.
		PD_Bee_Hands hands = new GameObject ("hands").AddComponent<PD_Bee_Hands> ();
		hands.sprite_bodyPart = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_hands",
		                                                                        "PD_Idle1_Hands_1.png",
		                                                                        "PollenDistribution/Sprites/PD_SS_Bee_Idle",
		                                                                        true,
		                                                                        false);
		hands.sprite_bodyPart.transform.parent = hands.transform;
		hands.sprite_bodyPart.transform.localPosition = new Vector3 (0, 0, 0);
		return hands;
	}
}
