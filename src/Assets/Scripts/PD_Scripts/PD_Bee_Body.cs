/*
 * Factory for the bee's body part: a holder object with one animateable sprite child at its
 * origin. The sprite first shows the first idle body frame from the idle sheet, and animation
 * comes from PD_Body_Part under the part name "Body".
 */
using UnityEngine;

public class PD_Bee_Body : PD_Body_Part
{

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public static PD_Bee_Body CreateBody ()
	{
		// The holder and the sprite child are separate objects, so PD_Bee can move or layer the
		// holder without touching the sprite.
		PD_Bee_Body body = new GameObject ("body").AddComponent<PD_Bee_Body> ();
		body.sprite_bodyPart = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_body",
		                                                                      "PD_Idle1_Body_1.png",
		                                                                      "PollenDistribution/Sprites/PD_SS_Bee_Idle",
		                                                                      true,
		                                                                      false);
		body.sprite_bodyPart.transform.parent = body.transform;
		body.sprite_bodyPart.transform.localPosition = new Vector3 (0, 0, 0);
		return body;
	}
}
