/*
 * Builds and animates a three-layer chicken sprite: body, eyes and eyelids. Start reads a plist
 * text asset into nested hashtables and keeps the "Chicken" table, whose entries are
 * comma-separated frame suffixes. setCharacterTexture must run next, because it calls addCharacter
 * to create the sprites and start a repeating blink, then tints them and moves the object to a
 * hiding spot. The animation methods turn table entries into frame-name lists and play them on the
 * layers. isIdle is shared between yesAnimation and blinkAnimation so a blink does not override a
 * yes reaction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HS_CharacterAnim_5 : HS_CharacterScriptMain {
	
	/// <summary>
	/// The three sprite layers are null until addCharacter creates them, so every animation and
	/// colour method depends on that call having run.
	/// </summary>
	private GameObject character;
	private GameObject eyes;
	private GameObject eyeLid;
	private bool noError;
	/// <summary>
	/// Plist text parsed in Start; it has to contain a "CharacterAnimationSheets" dictionary with a
	/// "Chicken" entry.
	/// </summary>
	public TextAsset AnimationList;
	private Hashtable gameDataTable;
	private Hashtable animationSheets;
	/// <summary>
	/// Frame-suffix strings keyed by prefix, such as "Chicken_Body_Yes_"; the animation methods
	/// read it, so they need Start to have run first.
	/// </summary>
	private Hashtable chicken;
	private int currentFrame;
	
	private string idleFrameBody = "Chicken_Body_Idle_1.png";
	private string idleFrameEyes = "Chicken_Eye_Blink_1.png";
	private string idleFrameEyeLId = "Chicken_EyeLid_Idle_blank.png";
	
	/// <summary>
	/// Set to false by yesAnimation and back to true by toWork; blinkAnimation only plays while it
	/// is true.
	/// </summary>
	private bool isIdle = true;
	
	private int fps = 30;
	
	void OnDisable ()
	{
	
	
	}
	
	// Use this for initialization
	void Start () {
		
		// The table is passed by ref and filled by the parser; the return value records whether
		// parsing succeeded.
		noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable);
		
		if (noError) 
		{
			animationSheets = (Hashtable) gameDataTable["CharacterAnimationSheets"];
			
		}
		
		chicken = (Hashtable) animationSheets["Chicken"];
		
	}
	
	/// <summary>
	/// Each call creates a new set of three sprites and adds another blink timer. Calling it twice
	/// gives a second set of sprites and two overlapping blink schedules.
	/// </summary>
	public void addCharacter(){
		
	
	
		// Each layer begins on its idle frame name and is loaded from its own sprite-sheet path.
		character = Cocos2DExtensions.CreateSpriteWithFrameName(character, "character", idleFrameBody, "CW_HideAndSeek/Sprites/AnimationImages/Chicken/Chicken_Body", true, false);
		eyes = Cocos2DExtensions.CreateSpriteWithFrameName(eyes, "eyes", idleFrameEyes, "CW_HideAndSeek/Sprites/AnimationImages/Chicken/Chicken_Eyes", true, false);
		eyeLid = Cocos2DExtensions.CreateSpriteWithFrameName(eyeLid, "eyeLid", idleFrameEyeLId, "CW_HideAndSeek/Sprites/AnimationImages/Chicken/Chicken_EyeLids", true, false);

		// All three layers use the same shader, which is where the "_Tint" and "_Color" properties
		// set later are applied.
		Cocos2DExtensions.SetShader(character, "Unlit/ColorAdd");
		Cocos2DExtensions.SetShader(eyes, "Unlit/ColorAdd");
		Cocos2DExtensions.SetShader(eyeLid, "Unlit/ColorAdd");
		
		
		// Parenting to this object means the hiding-spot position, rotation and scale set later
		// move all three layers together.
		character.transform.parent = transform;
		character.transform.localPosition = Vector3.zero;
		eyes.transform.parent = transform;
		// Eyes and eyelids share local z = 1 and the body sits at z = 0, so the layer stacking
		// depends on this offset.
		eyes.transform.localPosition = new Vector3(0, 0, 1);
		eyeLid.transform.parent = transform;
		eyeLid.transform.localPosition = new Vector3(0, 0, 1);
		
		// The first blink fires 1 second after the call and then one fires every 4 seconds for as
		// long as this component runs.
		InvokeRepeating("blinkAnimation", 1f, 4f);
		
	}
	
	public void toWork(){
		isIdle = true;
	
	}
	
	public override void yesAnimation (){
		
		// Blocks the repeating blink until toWork runs again 2 seconds later.
		isIdle = false;
		
		// Example: if the entry is "1,2,3", the loop below builds Chicken_Body_Yes_1.png,
		// Chicken_Body_Yes_2.png and Chicken_Body_Yes_3.png in that order. A missing key yields
		// null and the Split call throws.
		String Chicken_Body_Yes_Values = (String) chicken["Chicken_Body_Yes_"];
		String[] splitedBody = Chicken_Body_Yes_Values.Split(',');
		
		List<string> headMove = new List<string>();
		
		foreach(String splitedString in splitedBody)
		{
			headMove.Add("Chicken_Body_Yes_" + splitedString + ".png");
			
		}
		
		String Chicken_Eye_Yes_Values = (String) chicken["Chicken_Eye_Yes_"];
		String[] splitedEye = Chicken_Eye_Yes_Values.Split(',');
		
		List<string> eyeMove = new List<string>();
		
		foreach(String splitedString in splitedEye)
		{
			eyeMove.Add("Chicken_Eye_Yes_" + splitedString + ".png");
			
		}
		
		String Chicken_EyeLids_Yes_Values = (String) chicken["Chicken_EyeLid_Yes_"];
		String[] splitedEyeLid = Chicken_EyeLids_Yes_Values.Split(',');
		
		List<string> eyeLidMove = new List<string>();
		
		foreach(String splitedString in splitedEyeLid)
		{
			eyeLidMove.Add("Chicken_EyeLid_Yes_" + splitedString + ".png");
			
		}
		
		
		// The yes reaction passes 20 to all three layers, while idle passes 10.
		Cocos2DExtensions.AnimateWithFrames(eyes, eyeMove, 20f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(character, headMove, 20f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(eyeLid, eyeLidMove, 20f, true, 1f);
		// Only the chicken plays the letter object's own animation as part of the yes reaction.
		letter.animation.Play();
		
		// Runs toWork after 2 seconds. A second yes within that window schedules a second reset.
		Invoke("toWork", 2f);
	
	}
	
	/// <summary>
	/// Uses the same suffix-to-frame-name expansion as yesAnimation, but does not change isIdle.
	/// </summary>
	public override void idle (){
		
	
		String Chicken_Body_Idle_Values = (String) chicken["Chicken_Body_Idle_"];
		String[] splitedBody = Chicken_Body_Idle_Values.Split(',');
		
		List<string> Idle = new List<string>();
		
		foreach(String splitedString in splitedBody)
		{
			Idle.Add("Chicken_Body_Idle_" + splitedString + ".png");
			
		}
		
		String Chicken_Eye_Idle_Values = (String) chicken["Chicken_Eye_Idle_"];
		String[] splitedEye = Chicken_Eye_Idle_Values.Split(',');
		
		List<string> eyeIdle = new List<string>();
		
		foreach(String splitedString in splitedEye)
		{
			eyeIdle.Add("Chicken_Eye_Idle_" + splitedString + ".png");
			
		}
		
		String Chicken_EyeLids_Idle_Values = (String) chicken["Chicken_EyeLid_Idle_"];
		String[] splitedEyeLid = Chicken_EyeLids_Idle_Values.Split(',');
		
		List<string> eyeLidIdle = new List<string>();
		
		foreach(String splitedString in splitedEyeLid)
		{
			eyeLidIdle.Add("Chicken_EyeLid_Idle_" + splitedString + ".png");
			
		}
		
		
		Cocos2DExtensions.AnimateWithFrames(eyes, eyeIdle, 10f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(character, Idle, 10f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(eyeLid, eyeLidIdle, 10f, true, 1f);
		
	
	}
	
	/// <summary>
	/// Called by the timer that addCharacter starts. While isIdle is false the whole call does
	/// nothing.
	/// </summary>
	public void blinkAnimation(){
		
		if (isIdle){	
		
			List<string> bodyBlink = new List<string>();
			// The body gets a single fixed blink frame, while the eyes and eyelids take their
			// frame lists from the table.
			bodyBlink.Add("Chicken_Body_Blink.png");
			
			String Chicken_Eye_Blink_Values = (String) chicken["Chicken_Eye_Blink_"];
			String[] splitedEye = Chicken_Eye_Blink_Values.Split(',');
			
			List<string> eyeBlink = new List<string>();
			
			foreach(String splitedString in splitedEye)
			{
				eyeBlink.Add("Chicken_Eye_Blink_" + splitedString + ".png");
				
			}
			
			String Chicken_EyeLids_Blink_Values = (String) chicken["Chicken_EyeLid_Blink_"];
			String[] splitedEyeLid = Chicken_EyeLids_Blink_Values.Split(',');
			
			List<string> eyeLidBlink = new List<string>();
			
			foreach(String splitedString in splitedEyeLid)
			{
				eyeLidBlink.Add("Chicken_EyeLid_Blink_" + splitedString + ".png");
				
			}
			
			Cocos2DExtensions.AnimateWithFrames(eyes, eyeBlink, 20f, true, 1f);
			Cocos2DExtensions.AnimateWithFrames(character, bodyBlink, 20f, true, 1f);
			Cocos2DExtensions.AnimateWithFrames(eyeLid, eyeLidBlink, 20f, true, 1f);
		}
		
	
	}
	
	/// <summary>
	/// Animates only the body layer and leaves isIdle unchanged, so the repeating blink can still
	/// start during it.
	/// </summary>
	public override void noAnimation (){
		
		String Chicken_Body_No_Values = (String) chicken["Chicken_Body_No_"];
		String[] splitedBody = Chicken_Body_No_Values.Split(',');
		
		List<string> noMove = new List<string>();
		
		foreach(String splitedString in splitedBody)
		{
			noMove.Add("Chicken_Body_No_" + splitedString + ".png");
			
		}
	
		Cocos2DExtensions.AnimateWithFrames(character, noMove, 10f, true, 1f);
	
	}

	public override void setCharacterTexture (Hashtable Allcharcters, Hashtable hidingSpots, int randCharacters, string importedLetter, int Positions, Hashtable RGB_Values){
		
		// Has to come first, because the colour and transform calls below use the sprites it
		// creates.
		addCharacter();
		
		letter.GetComponent<TextMesh>().text = importedLetter.ToString();
		
		gameObject.transform.name = importedLetter.ToString();
		
		// The integer is turned into a string key, so 3 looks up RGB_Values["3"].
		String CharKeys = String.Format("{0}",randCharacters);
		Hashtable CharColorValues = (Hashtable)RGB_Values[CharKeys];
		String CharcterColor = (String)CharColorValues["CharacterColor"];
		
		
		// The first three comma-separated values are the red, green and blue of the tint. Any
		// extra values are ignored, and fewer than three makes the index below throw.
		String[] splCharColor = CharcterColor.Split(',');
		ArrayList CharcterColorArray = new ArrayList();
		foreach(String side in splCharColor)
		{
			CharcterColorArray.Add(side);
		}

		float left = CWHSConstants.GetAsFloat((string)CharcterColorArray[0]);
		float top = CWHSConstants.GetAsFloat((string)CharcterColorArray[1]);
		float bottom = CWHSConstants.GetAsFloat((string)CharcterColorArray[2]);

		
		// Each channel is divided by 255. For example, "255,128,0" gives a tint of (1, 0.502, 0)
		// with alpha 0, and _Color stays opaque white.
		character.renderer.material.SetColor ("_Tint", new Color(left/255, top/255, bottom/255, 0));
		character.renderer.material.SetColor ("_Color", new Color(1, 1, 1, 1));
		
		
		eyeLid.renderer.material.SetColor ("_Tint", new Color(left/255, top/255, bottom/255, 0));
		eyeLid.renderer.material.SetColor ("_Color", new Color(1, 1, 1, 1));
		
		// The eyes get only the white colour and no tint, so they keep their drawn colours.
		eyes.renderer.material.SetColor ("_Color", new Color(1, 1, 1, 1));
		
		
		//get hiding spot postion & scale data from nested hashtables
		
		//access difficulty level   
		Hashtable EasyHT = (Hashtable)hidingSpots["EasyMode"];
		//access current hiding spot   
		String positionKey = String.Format("{0}",Positions);
		// Only the "EasyMode" set of hiding spots is read here. Positions is used as a string key
		// in the same way as randCharacters.
		Hashtable EasyHashtable = (Hashtable)EasyHT[positionKey];
		//get rotation
		float sprRotation = CWHSConstants.GetAsFloat(EasyHashtable["rotation"]);
		//get scale
		float sprScale = CWHSConstants.GetAsFloat(EasyHashtable["scale"]);
		//retrieve positions
		Hashtable positionHT = (Hashtable)EasyHashtable["position"];
		float posX = CWHSConstants.GetAsFloat(positionHT["x"]);
		float posY = CWHSConstants.GetAsFloat(positionHT["y"]);
		float posZ = CWHSConstants.GetAsFloat(positionHT["z"]);

		//set position, rotation and scale
		gameObject.transform.localPosition = new Vector3(posX, posY, posZ);
		// Rotation is around the z axis only, in degrees.
		gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, sprRotation));
		// Scale is the same on x and y, and z stays at 1.
		gameObject.transform.localScale = new Vector3(sprScale * 1, sprScale * 1, 1);
		
		
		// Saves the hiding-spot position after placement in the inherited field.
		originalCharacterPos = gameObject.transform.localPosition;
	}
	
	/// <summary>
	/// Passes the fixed value 5 to the shared sound manager.
	/// </summary>
	public override void playCelebrationSound (){
		
		int sound = 5;
		CWHSSoundManager.getSoundManager().characterCelebrationSound(sound);
		}
	
	/// <summary>
	/// Performs the same colour lookup and tinting as setCharacterTexture without moving the
	/// character. The sprites must already exist.
	/// </summary>
	public override void setCharColor (int colorSel, Hashtable RGB_Values){
		
		String CharKeys = String.Format("{0}",colorSel);
		Hashtable CharColorValues = (Hashtable)RGB_Values[CharKeys];
		String CharcterColor = (String)CharColorValues["CharacterColor"];
		
		
		String[] splCharColor = CharcterColor.Split(',');
		ArrayList CharcterColorArray = new ArrayList();
		foreach(String side in splCharColor)
		{
			CharcterColorArray.Add(side);
		}

		float left = CWHSConstants.GetAsFloat((string)CharcterColorArray[0]);
		float top = CWHSConstants.GetAsFloat((string)CharcterColorArray[1]);
		float bottom = CWHSConstants.GetAsFloat((string)CharcterColorArray[2]);

		 
		character.renderer.material.SetColor ("_Tint", new Color(left/255, top/255, bottom/255, 0));
		character.renderer.material.SetColor ("_Color", new Color(1, 1, 1, 1));
		
		
		eyeLid.renderer.material.SetColor ("_Tint", new Color(left/255, top/255, bottom/255, 0));
		eyeLid.renderer.material.SetColor ("_Color", new Color(1, 1, 1, 1));
		
		eyes.renderer.material.SetColor ("_Color", new Color(1, 1, 1, 1));
	}



}
