/*
 * Sets up the Dumbo variant of CW_Character and animates its letter with iTween steps queued up
 * front. Each step is offset by a delay counted in frames of 1/fps seconds. The idle cycle narrows
 * the letter and sways it right, then left, before settling; the success animation is a double
 * vertical bounce.
 */
using UnityEngine;

public class CW_Dumbo : CW_Character
{
	public override void createCharacterWithAlphabet( string alp )
	{
		legPositionX = 5;
		
		alphabet = alp;
		characterName = "Dumbo";
		idleFrameEyeLidNumber = "blank";
		
		alphabetScaleFactor = 4.9f;
		
		initializeCharacter();
	}
	
	public override string getCharacterSound()
	{
		if(Random.Range(0,100) < 50)
			return "ABCMenu_minion_cute_a";
		else
			return "ABCMenu_minion_cute_e";
	}
	
	public override void idleAnimation()
	{
		idle();
		
		GameObject alpha = transform.FindChild("Alphabet").gameObject;
		Vector3 alphaPos = alpha.transform.position;
		
		float scaleFactor = alphabetScaleFactor;
		float additionalDelay = 1f/fps;
		float delay = 0;
		
		//frame0
		iTween.ScaleTo(alpha,iTween.Hash("scale",new Vector3(0.8f*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*4));
		delay += additionalDelay*4;
		
		// Offsets are taken from the position captured at the start, so this step reaches x+5 and
		// the later one x-10, a 15-unit sweep.
		iTween.MoveTo(alpha,iTween.Hash("delay",delay,"position",new Vector3(alphaPos.x+5,alphaPos.y,alphaPos.z),"time",additionalDelay*3));
		delay += additionalDelay*3;
		
		// Long hold: the letter stays shifted from frame 7 to 46 before the second sway begins.
		delay += additionalDelay*39;
		
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(0.8f*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*4));
		delay += additionalDelay*4;
		
		iTween.MoveTo(alpha,iTween.Hash("delay",delay,"position",new Vector3(alphaPos.x-10f,alphaPos.y,alphaPos.z),"time",additionalDelay*3));
		delay += additionalDelay*3;
		
		delay += additionalDelay*23;
		
		// Scale and position restore together over frames 76 to 83, the end of the cycle.
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1f*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*7));
		iTween.MoveTo(alpha,iTween.Hash("delay",delay,"position",new Vector3(alphaPos.x,alphaPos.y,alphaPos.z),"time",additionalDelay*7));
		
		
	}
	
	public override void alphabetYesAnim()
	{
		GameObject alpha = transform.FindChild("Alphabet").gameObject;
		
		float scaleFactor = alphabetScaleFactor;
		float additionalDelay = 1f/fps;
		float delay = 0;
		
		// Only y changes, dipping to 90% twice within 11 frames; no position is captured because
		// the letter never moves.
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1*scaleFactor,0.9f*scaleFactor,1),"time",additionalDelay*4));
		delay += additionalDelay*4;
		
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*3));
		delay += additionalDelay*3;
		
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1*scaleFactor,0.9f*scaleFactor,1),"time",additionalDelay*2));
		delay += additionalDelay*2;
		
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*2));
		delay += additionalDelay*2;
		
	}
	
}
