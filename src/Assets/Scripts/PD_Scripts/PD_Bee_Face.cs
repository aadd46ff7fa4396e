/*
 * Factory for the bee's face: a holder object with one animateable sprite child at its origin. The
 * sprite starts on the first idle face frame from the idle sheet, and PD_Body_Part plays clips
 * under the part name "Face".
 */
using UnityEngine;

public class PD_Bee_Face : PD_Body_Part
{

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public static PD_Bee_Face CreateFace ()
	{
		// The sprite child stays at the holder's origin; PD_Bee sets the holder's z to layer the
		// face.
		PD_Bee_Face face = new GameObject ("face").AddComponent<PD_Bee_Face> ();
		face.sprite_bodyPart = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_face",
		                                                                      "PD_Idle1_Face_1.png",
		                                                                      "PollenDistribution/Sprites/PD_SS_Bee_Idle",
		                                                                      true,
		                                                                      false);
		face.sprite_bodyPart.transform.parent = face.transform;
		face.sprite_bodyPart.transform.localPosition = new Vector3 (0, 0, 0);
		return face;
	}
}
