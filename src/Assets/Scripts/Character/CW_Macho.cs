/*
 * Sets up the Macho character and drives its idle and reaction animations by scaling the child
 * "Alphabet" object with iTween. Each step's start delay is the sum of the earlier steps, in
 * frames of 1/fps seconds. Both animations scale x and y together, so the letter pulses without
 * stretching.
 */
using UnityEngine;

	public class CW_Macho : CW_Character 
	{
		public CW_Macho() : base()
		{

		}

		public override void createCharacterWithAlphabet(string alp)
		{	
			legPositionX=-8;
			
			//register the alplabets for the character
			alphabet=alp;
			
			characterName="Macho";

			idleFrameEyeLidNumber="1";
			alphabetScaleFactor=4.8f;
			// The test is exact and case-sensitive: "M" and "W" get 4.5, while "m" or "w" keep
			// 4.8.
			if(alp=="M" || alp=="W")
				alphabetScaleFactor=4.5f;
			initializeCharacter();
		}
		
		public override string getCharacterSound() 
		{
			int randomValue=Random.Range(0,100);
			// Random.Range(0,100) yields 0 to 99, so the three sounds come up about 33, 33 and 34
			// percent of the time.
			if(randomValue<33){
				return "ABCMenu_minion_cute_c";
			} else if(randomValue<66) {
				return "ABCMenu_minion_cute_d";
			}else{
				return "ABCMenu_minion_cute_f";
			}
		}	
		
		public override void idleAnimation()
		{
			idle();

			GameObject alphabetObject=transform.FindChild("Alphabet").gameObject;
			float alphabetBaseScale=alphabetScaleFactor;
			float frameTime=1f/fps;
			
			float delay=0;
			
			// This first tween has no delay and starts at once. The letter grows to 1.13, settles
			// at 1.11, holds 15 frames, then dips to 0.95 and returns to 1, ending 33 frames after
			// the call.
			iTween.ScaleTo(alphabetObject,iTween.Hash ("scale",new Vector3(0.8f*alphabetBaseScale, 0.8f*alphabetBaseScale, 1f),"time", frameTime*4));
			delay+=frameTime*4;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1.13f*alphabetBaseScale, 1.13f*alphabetBaseScale, 1f),"time", frameTime*5));
			delay+=frameTime*5;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1.11f*alphabetBaseScale, 1.11f*alphabetBaseScale, 1f),"time", frameTime*2));
			delay+=frameTime*2;
			
			
			/*--------------------------------blink-------------------------------------*/
			delay+=frameTime*15;//15 frame loop over
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0.95f*alphabetBaseScale, 0.95f*alphabetBaseScale, 1f),"time", frameTime*4));
			delay+=frameTime*4;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*3));
		}
		
		public override void alphabetYesAnim()
		{	
			GameObject alphabetObject=transform.FindChild("Alphabet").gameObject;
			float alphabetBaseScale=alphabetScaleFactor;
			float frameTime=1f/fps;
			
			float delay=0;
			// Shrinks to 0.85, grows to 1.1 by frame 9, holds 22 frames, then dips to 0.9 and is
			// back at base size at frame 37.
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0.85f*alphabetBaseScale, 0.85f*alphabetBaseScale, 1f),"time", frameTime*4));
			delay+=frameTime*4;
//			43 to 48
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1.1f*alphabetBaseScale, 1.1f*alphabetBaseScale, 1f),"time", frameTime*5));
			delay+=frameTime*5;
			delay+=frameTime*22;//22 frame loop over
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0.9f*alphabetBaseScale, 0.9f*alphabetBaseScale, 1f),"time", frameTime*4));
			delay+=frameTime*4;	
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1f*alphabetBaseScale, 1f*alphabetBaseScale, 1f),"time", frameTime*2));
			delay+=frameTime*2;
		}
	}
