/*
 * Sets up the Sleepy character and animates its letter, the child "Alphabet" object, through
 * chains of iTween ScaleTo calls. Each call's delay is the running sum of earlier step lengths in
 * frames of 1/fps seconds, so inserting or lengthening a step shifts every later one. The idle
 * call starts the base idle first and then tweens the letter alongside it.
 */
using UnityEngine;

	public class CW_Sleepy : CW_Character 
	{
		public CW_Sleepy() : base()
		{

		}
		public override void createCharacterWithAlphabet(string alp)
		{	
			legPositionX=-2;
			
			//register the alplabets for the character
			alphabet=alp;
			
			characterName="Sleepy";
			idleFrameEyeLidNumber="1";
			
			alphabetScaleFactor=5;
			initializeCharacter();
		}

		public override string getCharacterSound() 
		{
			int randomValue=Random.Range(0,100);
			// Values 0 to 99 split 33, 33 and 34 ways across the three sounds.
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
			// The stretch to 0.9 wide by 1.2 tall runs 20 frames with no delay. The letter then
			// holds for 10 frames before settling through 0.95 height back to base size, ending 36
			// frames after the call.
			iTween.ScaleTo(alphabetObject,iTween.Hash("scale",new Vector3(0.9f*alphabetBaseScale, 1.2f*alphabetBaseScale, 1f),"time", frameTime*20));
			delay+=frameTime*20;
			delay+=frameTime*10;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0.95f*alphabetBaseScale, 1f),"time", frameTime*4));
			delay+=frameTime*4;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*2));
			delay+=frameTime*2;
		}
		
		public override void alphabetYesAnim()
		{	
			GameObject alphabetObject=transform.FindChild("Alphabet").gameObject;
			float alphabetBaseScale=alphabetScaleFactor;
			float frameTime=1f/fps;
			
			float delay=0;
			
			// The letter squashes to 0.8 height, holds two frames and returns to full size. It
			// then spins: its width collapses to 0 six times, each collapse followed by a snap to
			// a mirrored or normal width. A closing squash finishes 31 frames after the call.
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0.8f*alphabetBaseScale, 1f),"time", frameTime*5));
			delay+=frameTime*5;
			delay+=frameTime*2;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*3));
			delay+=frameTime*3;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			57 
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(-1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			57 to 58
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			58
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			58 to 59
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			59
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(-1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			59 to 60
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			60
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			60 to 61
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			63 to 64
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(-1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
			
//			64 to 65
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(0*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			64 to 66
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0.8f*alphabetBaseScale, 1f),"time", frameTime*4));
			delay+=frameTime*4;
			// No delay is added after this tween; the 5-frame return to base size is the final
			// step.
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1f*alphabetBaseScale, 1f),"time", frameTime*5));

	    }





	}
