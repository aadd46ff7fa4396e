/*
 * Sets up the Fly character's name, leg offset and eyelid frame before loading its sheets, and
 * picks one of two sounds at even odds.
 */
using UnityEngine;

public class CW_PS_Fly : CW_PS_Character
{
	public override void createCharacterWithAlphabet (string alp)
	{
		legPositionX = -5;
		alphabet = alp;
		characterName = "Fly";
		idleFrameEyeLidNumber = "1";

		loadCharacterSheets ();
	}

	public override string getCharacterSound ()
	{
		if (UnityEngine.Random.Range (0, 100) < 50) {
			return "PS_minion_cute_b";
		} 
		return "PS_minion_cute_g";
	}
}
