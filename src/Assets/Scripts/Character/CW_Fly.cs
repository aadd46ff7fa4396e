/*
 * Sets up the Fly character and plays its reaction animation on the child object named "Alphabet".
 * Each step is an iTween ScaleTo whose start time is a running delay counted in frames of 1/fps
 * seconds. One call therefore schedules the whole sequence up front, and lengthening any step
 * shifts every step after it.
 */
using UnityEngine;

	public class CW_Fly : CW_Character 
	{
		public CW_Fly() : base()
		{

		}

		public override void createCharacterWithAlphabet(string alp)
		{	
			legPositionX=5;
			
			//register the alplabets for the character
			alphabet=alp;
			
			characterName="Fly";
			idleFrameEyeLidNumber="blank";

			alphabetScaleFactor=4.9f;
			initializeCharacter();
		}
		
		public override string getCharacterSound() 
		{
			// The integer Random.Range excludes its upper bound, so it yields 0 to 99 and values
			// below 50 give an even split between the two sounds.
			if(Random.Range(0,100)<50) {
				return "ABCMenu_minion_cute_b";
			}
			return "ABCMenu_minion_cute_g";
		}	
		
		public override void idleAnimation()
		{	
			// Only the base idle runs here; unlike the other characters, no scale tween is started
			// on the letter.
			idle();
		}

		/// <summary>
		/// The letter squashes first. Its height then collapses to 0 and pops back four times, with
		/// the x scale snapped negative on the first and third pop and positive on the second and
		/// fourth. The sequence ends 23 frames after the call.
		/// </summary>
		public override void alphabetYesAnim()
		{	
			GameObject alphabetObject=transform.FindChild("Alphabet").gameObject;
			float alphabetBaseScale=alphabetScaleFactor;
			float frameTime=1f/fps;

			float delay=0;

//			50 to 55
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0.8f*alphabetBaseScale, 1f),"time", frameTime*5));
			delay+=frameTime*5;
//			55 to 56
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*2));
			delay+=frameTime*2;
//			56 to 57
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			57 
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(-1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			57 to 58
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			58
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			58 to 59
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			59
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(-1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			59 to 60
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
//			60
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", 0));
        	iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*1));
			delay+=frameTime*1;
			// Two extra frames pass with no tween, holding full size before the closing squash.
			delay+=frameTime*2;

//			63 to 64
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 0.8f*alphabetBaseScale, 1f),"time", frameTime*2));
			delay+=frameTime*2;
//			64 to 66
			iTween.ScaleTo(alphabetObject,iTween.Hash ("delay", delay,"scale",new Vector3(1*alphabetBaseScale, 1*alphabetBaseScale, 1f),"time", frameTime*4));
			delay+=frameTime*4;
		}
	}
