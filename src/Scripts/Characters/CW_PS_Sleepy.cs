/*
 * Sets up the Sleepy character's name, leg offset and eyelid frame, and picks one of three sounds.
 */
using UnityEngine;

public class CW_PS_Sleepy : CW_PS_Character {

	public override void createCharacterWithAlphabet(string alp){
		legPositionX = -4;
		alphabet = alp;
		characterName = "Sleepy";
		idleFrameEyeLidNumber = "1";
		loadCharacterSheets();
	}
	
	public override string getCharacterSound(){
		// Buckets 0–32, 33–65 and 66–99 give each sound about a third.
		int t = Random.Range(0,100);
		if(t<33) return "PS_minion_cute_c";
		else if(t<66) return "PS_minion_cute_d";
		return "PS_minion_cute_f";
	}
}
