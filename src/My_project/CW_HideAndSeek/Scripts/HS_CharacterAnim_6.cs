/*
 * Builds and animates a three-layer Bachelor sprite (body, eyes, eyelids) in the same way as the
 * chicken variant, reading frame suffixes from the "Bachelor" table of a parsed plist.
 * setCharacterTexture calls addCharacter, which loads the sprite frame data, creates the layers
 * and starts a repeating blink. It then places the character at a hiding spot. It applies no
 * colour, and since setCharColor and playCelebrationSound are not overridden, the base class's
 * empty versions run. isIdle keeps the blink from overriding a yes reaction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HS_CharacterAnim_6 : HS_CharacterScriptMain {
	
	/// <summary>
	/// These layers are null until addCharacter runs, and the animation methods need them to exist.
	/// </summary>
	private GameObject character;
	private GameObject eyes;
	private GameObject eyeLid;
	private bool noError;
	/// <summary>
	/// Plist text that must contain "CharacterAnimationSheets" with a "Bachelor" entry for Start to
	/// succeed.
	/// </summary>
	public TextAsset AnimationList;
	private Hashtable gameDataTable;
	private Hashtable animationSheets;
	/// <summary>
	/// Holds frame-suffix strings keyed by prefix such as "Bachelor_Body_Yes_". Start fills it.
	/// </summary>
	private Hashtable Bachelor;
	private int currentFrame;
	
	private string idleFrameBody = "Bachelor_Body_Blink.png";
	private string idleFrameEyes = "Bachelor_Eye_Blink_1.png";
	private string idleFrameEyeLId = "Bachelor_Blank Frame_Idle.png";
	
	/// <summary>
	/// Set to false by yesAnimation and to true by toWork. blinkAnimation plays only while it is
	/// true.
	/// </summary>
	private bool isIdle = true;
	
	private int fps = 30;
	
	void OnDisable ()
	{
	
	
	}
	
	// Use this for initialization
	void Start () {
		
		noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable);
		
		if (noError) 
		{
			animationSheets = (Hashtable) gameDataTable["CharacterAnimationSheets"];
			
		}
		
		Bachelor = (Hashtable)animationSheets["Bachelor"];
	}
	
	public void addCharacter(){
		
	
		// Adds the frame data of the three sheets to the shared sprite frame cache before the
		// sprites are created from frame names below.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_HideAndSeek/Sprites/AnimationImages/Bachelor/Bachelor_BodyData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_HideAndSeek/Sprites/AnimationImages/Bachelor/Bachelor_EyeLidsData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_HideAndSeek/Sprites/AnimationImages/Bachelor/Bachelor_EyesData");
		
		// Each layer starts on its idle frame. The eyelid idle frame name includes a space.
		character = Cocos2DExtensions.CreateSpriteWithFrameName(character, "character", idleFrameBody, "CW_HideAndSeek/Sprites/AnimationImages/Bachelor/Bachelor_Body", true, false);
		eyes = Cocos2DExtensions.CreateSpriteWithFrameName(eyes, "eyes", idleFrameEyes, "CW_HideAndSeek/Sprites/AnimationImages/Bachelor/Bachelor_Eyes", true, false);
		eyeLid = Cocos2DExtensions.CreateSpriteWithFrameName(eyeLid, "eyeLid", idleFrameEyeLId, "CW_HideAndSeek/Sprites/AnimationImages/Bachelor/Bachelor_EyeLids", true, false);
		
		
		
		// All three layers are children of this object, so placing this object at the hiding spot
		// moves them together.
		character.transform.parent = transform;
		character.transform.localPosition = Vector3.zero;
		
		eyes.transform.parent = transform;
		eyes.transform.localPosition = new Vector3(0, 0, 1);
		
		eyeLid.transform.parent = transform;
		eyeLid.transform.localPosition = new Vector3(0, 0, 1);
		
		// Unlike the chicken, the first blink runs immediately, and then one runs every 4 seconds.
		InvokeRepeating("blinkAnimation", 0, 4f);
		
	}
	
	public void toWork(){
		isIdle = true;
	
	}
	
	
	
	public override void yesAnimation (){
		
		// Stops blinks until toWork runs 2 seconds later.
		isIdle = false;
		
		// Example: the entry "1,2" becomes Bachelor_Body_Yes_1.png and Bachelor_Body_Yes_2.png. A
		// missing key gives null and Split throws.
		String Bachelor_Body_Yes_Values = (String) Bachelor["Bachelor_Body_Yes_"];
		String[] splitedBody = Bachelor_Body_Yes_Values.Split(',');
		
		List<string> headMove = new List<string>();
		
		foreach(String splitedString in splitedBody)
		{
			headMove.Add("Bachelor_Body_Yes_" + splitedString + ".png");
			
		}
		
		String Bachelor_Eye_Yes_Values = (String) Bachelor["Bachelor_Eye_Yes_"];
		String[] splitedEye = Bachelor_Eye_Yes_Values.Split(',');
		
		List<string> eyeMove = new List<string>();
		
		foreach(String splitedString in splitedEye)
		{
			eyeMove.Add("Bachelor_Eye_Yes_" + splitedString + ".png");
			
		}
		
		String Bachelor_EyeLids_Yes_Values = (String) Bachelor["Bachelor_EyeLid_Yes_"];
		String[] splitedEyeLid = Bachelor_EyeLids_Yes_Values.Split(',');
		
		List<string> eyeLidMove = new List<string>();
		
		foreach(String splitedString in splitedEyeLid)
		{
			eyeLidMove.Add("Bachelor_EyeLid_Yes_" + splitedString + ".png");
			
		}
		
		
		// Passes 20 to each layer where idle passes 10. Unlike the chicken, it does not play the
		// letter's animation.
		Cocos2DExtensions.AnimateWithFrames(eyes, eyeMove, 20f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(character, headMove, 20f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(eyeLid, eyeLidMove, 20f, true, 1f);
		
		Invoke("toWork", 2f);
	
	}
	
	/// <summary>
	/// Expands suffixes the same way as yesAnimation for all three layers, and leaves isIdle
	/// unchanged.
	/// </summary>
	public override void idle (){
		
	
		String Bachelor_Body_Idle_Values = (String) Bachelor["Bachelor_Body_Idle_"];
		String[] splitedBody = Bachelor_Body_Idle_Values.Split(',');
		
		List<string> Idle = new List<string>();
		
		foreach(String splitedString in splitedBody)
		{
			Idle.Add("Bachelor_Body_Idle_" + splitedString + ".png");
			
		}
		
		String Bachelor_Eye_Idle_Values = (String) Bachelor["Bachelor_Eye_Idle_"];
		String[] splitedEye = Bachelor_Eye_Idle_Values.Split(',');
		
		List<string> eyeIdle = new List<string>();
		
		foreach(String splitedString in splitedEye)
		{
			eyeIdle.Add("Bachelor_Eye_Idle_" + splitedString + ".png");
			
		}
		
		String Bachelor_EyeLids_Idle_Values = (String) Bachelor["Bachelor_EyeLid_Idle_"];
		String[] splitedEyeLid = Bachelor_EyeLids_Idle_Values.Split(',');
		
		List<string> eyeLidIdle = new List<string>();
		
		foreach(String splitedString in splitedEyeLid)
		{
			eyeLidIdle.Add("Bachelor_EyeLid_Idle_" + splitedString + ".png");
			
		}
		
		
		Cocos2DExtensions.AnimateWithFrames(eyes, eyeIdle, 10f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(character, Idle, 10f, true, 1f);
		Cocos2DExtensions.AnimateWithFrames(eyeLid, eyeLidIdle, 10f, true, 1f);
		
	
	}
	
	/// <summary>
	/// Changes only the body layer and leaves isIdle unchanged, so blinks keep firing on schedule.
	/// </summary>
	public override void noAnimation (){
		
		String Bachelor_Body_No_Values = (String) Bachelor["Bachelor_Body_No_"];
		String[] splitedBody = Bachelor_Body_No_Values.Split(',');
		
		List<string> noMove = new List<string>();
		
		foreach(String splitedString in splitedBody)
		{
			noMove.Add("Bachelor_Body_No_" + splitedString + ".png");
			
		}
	
		Cocos2DExtensions.AnimateWithFrames(character, noMove, 10f, true, 1f);
	
	}
	
		/// <summary>
		/// Called by the timer started in addCharacter. Skipped entirely while a yes reaction is in
		/// progress.
		/// </summary>
		public void blinkAnimation(){
		
		if (isIdle){	
			List<string> bodyBlink = new List<string>();
			// The body gets one fixed blink frame, which is also its idle frame, while eyes and
			// eyelids use lists from the table.
			bodyBlink.Add("Bachelor_Body_Blink.png");
			
			String Bachelor_Eye_Blink_Values = (String) Bachelor["Bachelor_Eye_Blink_"];
			String[] splitedEye = Bachelor_Eye_Blink_Values.Split(',');
			
			List<string> eyeBlink = new List<string>();
			
			foreach(String splitedString in splitedEye)
			{
				eyeBlink.Add("Bachelor_Eye_Blink_" + splitedString + ".png");
				
			}
			
			String Bachelor_EyeLids_Blink_Values = (String) Bachelor["Bachelor_EyeLid_Blink_"];
			String[] splitedEyeLid = Bachelor_EyeLids_Blink_Values.Split(',');
			
			List<string> eyeLidBlink = new List<string>();
			
			foreach(String splitedString in splitedEyeLid)
			{
				eyeLidBlink.Add("Bachelor_EyeLid_Blink_" + splitedString + ".png");
				
			}
			
			Cocos2DExtensions.AnimateWithFrames(eyes, eyeBlink, 20f, true, 1f);
			Cocos2DExtensions.AnimateWithFrames(character, bodyBlink, 20f, true, 1f);
			Cocos2DExtensions.AnimateWithFrames(eyeLid, eyeLidBlink, 20f, true, 1f);
		}
		
	
	}
	
	
	
	
	
	public override void setCharacterTexture (Hashtable Allcharcters, Hashtable hidingSpots, int randCharacters, string importedLetter, int Positions, Hashtable RGB_Values){
		
		// Must run before anything else here, because the later animation calls need the sprites
		// it creates.
		addCharacter();
		
		letter.GetComponent<TextMesh>().text = importedLetter.ToString();
		
		gameObject.transform.name = importedLetter.ToString();
		
		//get hiding spot postion & scale data from nested hashtables
		
		//access difficulty level   
		Hashtable EasyHT = (Hashtable)hidingSpots["EasyMode"];
		//access current hiding spot   
		String positionKey = String.Format("{0}",Positions);
		Hashtable EasyHashtable = (Hashtable)EasyHT[positionKey];
		//get rotation
		float sprRotation = HS_Constants.GetAsFloat(EasyHashtable["rotation"]);
		//get scale
		float sprScale = HS_Constants.GetAsFloat(EasyHashtable["scale"]);
		//retrieve positions
		Hashtable positionHT = (Hashtable)EasyHashtable["position"];
		float posX = HS_Constants.GetAsFloat(positionHT["x"]);
		float posY = HS_Constants.GetAsFloat(positionHT["y"]);
		float posZ = HS_Constants.GetAsFloat(positionHT["z"]);

		//set position, rotation and scale
		gameObject.transform.localPosition = new Vector3(posX, posY, posZ);
		// Rotates around z only, using degrees.
		gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, sprRotation));
		// Applies uniform scale on x and y and keeps z at 1.
		gameObject.transform.localScale = new Vector3(sprScale * 1, sprScale * 1, 1);
		
		
		// Saves the placed position in the inherited field.
		originalCharacterPos = gameObject.transform.localPosition;
	}
	
}
