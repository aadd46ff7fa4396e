/*
 * A character variant: it sets a leg x offset of -6, the name "Bachelor" and eyelid frame "1"
 * before loading its sheets. It returns one of two sound names with even odds.
 */
using UnityEngine;

public class CW_PS_Bachelor : CW_PS_Character 
{
    public override void createCharacterWithAlphabet(string alp) 
    {
        legPositionX = -6;
        alphabet = alp;
        characterName = "Bachelor";
        idleFrameEyeLidNumber = "1";
        loadCharacterSheets();
    }

    public override string getCharacterSound() 
    {
        if (UnityEngine.Random.Range(0, 100) < 50) 
        {
            return "PS_minion_cute_a";
        }

        else 
        {
            return "PS_minion_cute_e";
        }
    }
}
