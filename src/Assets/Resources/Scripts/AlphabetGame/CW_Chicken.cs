/*
 * Sets up the Chicken variant of CW_Character and animates its letter with iTween. The letter
 * tweens in idleAnimation and alphabetYesAnim are all queued at once. Each has a start delay
 * counted in frames of 1/fps seconds, so the steps play in order without callbacks.
 */
using UnityEngine;

public class CW_Chicken : CW_Character
{
	
	public override void createCharacterWithAlphabet( string alp )
	{
		legPositionX = -3;
		
		alphabet = alp;
		characterName = "Chicken";
		idleFrameEyeLidNumber = "blank";
		
		alphabetScaleFactor = 5.0f;
		
		initializeCharacter();
	}
	
	public override string getCharacterSound()
	{
		// Random.Range with int arguments excludes the upper bound, so values 0 to 99 come back
		// and each sound has an even chance.
		if(Random.Range(0,100) < 50)
			return "ABCMenu_minion_cute_b";
		else
			return "ABCMenu_minion_cute_g";
	}
	
	public override void idleAnimation()
	{
		idle();
		
		GameObject alpha = transform.FindChild("Alphabet").gameObject;
		Vector3 alphaPos = alpha.transform.position;
		
		float scaleFactor = alphabetScaleFactor;
		// One frame in seconds. At 30 fps this is about 0.033 s, and the whole idle cycle of 36
		// frames lasts 1.2 s.
		float additionalDelay = 1f/fps;
		float delay = 0;
		
		//frame0
		iTween.ScaleTo(alpha,iTween.Hash("scale",new Vector3(1.1f*scaleFactor,0.9f*scaleFactor,1),"time",additionalDelay*5));
		delay += additionalDelay*5;
		
		//frame 5
		delay += additionalDelay*5;
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1f*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*1));
		delay += additionalDelay*1;
		
		//frame 11
		iTween.MoveTo(alpha,iTween.Hash("delay",delay,"position",new Vector3(alphaPos.x+15,alphaPos.y+15,alphaPos.z),"time",additionalDelay*8));
		iTween.RotateTo(alpha,iTween.Hash("delay",delay,"rotation",new Vector3(0,0,33),"time",additionalDelay*8));
		delay += additionalDelay*8;
		
		//frame 19
		delay += additionalDelay*6;
		iTween.MoveTo(alpha,iTween.Hash("delay",delay,"position",new Vector3(alphaPos.x,alphaPos.y,alphaPos.z),"time",additionalDelay*8));
		iTween.RotateTo(alpha,iTween.Hash("delay",delay,"rotation",new Vector3(0,0,0),"time",additionalDelay*8));
		delay += additionalDelay*8;
		
		//frame 33
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1.05f*scaleFactor,0.95f*scaleFactor,1),"time",additionalDelay*2));
		delay += additionalDelay*2;
		
		
		//frame 35
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1f*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*1));
	}
	
	public override void alphabetYesAnim()
	{
		GameObject alpha = transform.FindChild("Alphabet").gameObject;
		Vector3 alphaPos = alpha.transform.position;
		
		float scaleFactor = alphabetScaleFactor;
		float additionalDelay = 1f/fps;
		float delay = 0;
		
		// Scales are multiples of alphabetScaleFactor with z left at 1. Here the letter squashes
		// to 80% height over frames 0 to 5, holds, and recovers over frames 10 to 12.
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1f*scaleFactor,0.8f*scaleFactor,1),"time",additionalDelay*5));
		delay += additionalDelay*5;
		
		delay += additionalDelay*5;
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1f*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*2));
		delay += additionalDelay*2;
		
		// The letter jumps 32.5 units from frame 12 to 17 with an ease-out, hangs for two frames,
		// then falls back to alphaPos by frame 22.
		iTween.MoveTo(alpha,iTween.Hash("delay",delay,"position",new Vector3(alphaPos.x,alphaPos.y+32.5f,alphaPos.z),"time",additionalDelay*5,"easeType", iTween.EaseType.easeOutSine));
		delay += additionalDelay*5;
		
		delay += additionalDelay*2;
		iTween.MoveTo(alpha,iTween.Hash("delay",delay,"position",alphaPos,"time",additionalDelay*3));
		delay += additionalDelay*3;
		
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1f*scaleFactor,0.9f*scaleFactor,1),"time",additionalDelay*2));
		delay += additionalDelay*2;
		
		iTween.ScaleTo(alpha,iTween.Hash("delay",delay,"scale",new Vector3(1f*scaleFactor,1f*scaleFactor,1),"time",additionalDelay*3));
		delay += additionalDelay*3;
		
	}
}
