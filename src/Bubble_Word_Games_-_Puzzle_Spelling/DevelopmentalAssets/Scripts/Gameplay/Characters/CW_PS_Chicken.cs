/*
 * Sets up a Chicken for a letter and loads its sprites; the base class gives Chicken wings, and
 * each sound is chosen at even odds.
 */
using UnityEngine;

public class CW_PS_Chicken : CW_PS_Character {

	public override void createCharacterWithAlphabet (string alp)
	{
		legPositionX = -5;
	
		alphabet = alp;
		
		characterName = "Chicken";
		
		idleFrameEyeLidNumber = "1";
		
		loadCharacterSheets();

	}

	public override string getCharacterSound(){

		if(UnityEngine.Random.Range(0, 100) < 50) return  "PS_minion_cute_b" ;
		else return "PS_minion_cute_g" ;
	}
}
