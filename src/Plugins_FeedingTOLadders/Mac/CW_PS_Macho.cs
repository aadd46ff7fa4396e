/*
 * Macho character: sets a leg offset of -5, its letter, its name and an eyelid frame before
 * loading its sheets, and returns one of three sounds at roughly one-third each.
 */
using UnityEngine;

public class CW_PS_Macho : CW_PS_Character {

	// Use this for initialization
	public override void createCharacterWithAlphabet (string alp) {
		
		legPositionX = -5;
		alphabet = alp;					
		characterName = "Macho";
		idleFrameEyeLidNumber="1";
		
		loadCharacterSheets();
	}
	
	public override string getCharacterSound () {
		
		int sound = UnityEngine.Random.Range(0,100);
		
		if (sound < 33) {
			return "PS_minion_cute_c";
		} else  if (sound < 66) {
			return "PS_minion_cute_d";
		} else {
			return "PS_minion_cute_f";
		}
	}
}
