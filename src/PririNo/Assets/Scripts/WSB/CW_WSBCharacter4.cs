/*
 * Drives one animated character in a word sound-blending game. The character is built from five
 * layered sprites (body, eyes, eyelid, mouth, tail), with a row of letter objects above it.
 * setCharacterTexture builds the sprites through addCharacter, tints them and lays out the
 * letters; after that, idle runs on a random repeating timer, while the overridden hooks skew,
 * lookEitherSide, selectAnimation, endingLetters and unselectObj play reactions on request. Most
 * reactions end in changeMaterial, which restores the rest frames and clears the flags that idle
 * and lookEitherSide check before starting. Selection draws spotlight beams from each letter
 * toward a target object and records them so unselectObj or spotlightDestroyEnd can remove them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;

public class CW_WSBCharacter4 : CW_WSBCharacterMainScript
{
	/// <summary>
	/// Body sprite; it is the only part that gets frame animations, and it sits at y -10 at rest
	/// and y 20 while the idle frames play.
	/// </summary>
	GameObject character;
	GameObject eyes;
	GameObject eyeLid;
	GameObject mouth;
	GameObject tail;
	GameObject skewBody;
	/// <summary>
	/// Whole parsed property list from AnimationList; only its WSB_Character4 entry is kept, in
	/// character4.
	/// </summary>
	Hashtable gameDataTable;
	public TextAsset AnimationList;
	Hashtable animationSheets;
	/// <summary>
	/// Container made in setCharacterTexture that parents every letter and carries the
	/// character4Anim clip that idle plays, so the letters move as one row.
	/// </summary>
	GameObject tempLettersHolder;
	GameObject spotlight;				  
	/// <summary>
	/// Current tap particle effect; makeBubbles replaces it, and it destroys itself after 3
	/// seconds.
	/// </summary>
	GameObject bubbler;	
	/// <summary>
	/// Holds comma-separated frame-number lists; idle reads its CW_SB_Character4_Idle_Body entry,
	/// so Start's parse must have succeeded before idle runs.
	/// </summary>
	Hashtable character4;
	/// <summary>
	/// Running total of the letter widths, added to per letter in setCharacterTexture and used to
	/// centre the row.
	/// </summary>
	float x;
	/// <summary>
	/// notSelected blocks idle while a selection is showing; spotlightOn makes a repeat
	/// selectAnimation return early until unselectObj clears it.
	/// </summary>
	bool noError, notSelected, spotlightOn;
	/// <summary>
	/// This character's letter objects in word order; the selection and ending loops pair entry i
	/// with a target.
	/// </summary>
	ArrayList justLetterHolder = new ArrayList();
	/// <summary>
	/// Spotlights and their target objects from selections; unselectObj destroys every entry.
	/// </summary>
	ArrayList spotlightHolder = new ArrayList();
	ArrayList childProjectedLetters = new ArrayList();
	/// <summary>
	/// Spotlights made by endingLetters, removed by spotlightDestroyEnd.
	/// </summary>
	ArrayList endingSpotlight = new ArrayList();
	/// <summary>
	/// animationPlaying marks a skew wobble in progress and is cleared by changeMaterial;
	/// watchingEyes marks a side look and is cleared by the return methods. Both block idle.
	/// </summary>
	bool animationPlaying, watchingEyes;
	/// <summary>
	/// animationStopper blocks idle for 0.8 s after a selection; eyeBlocker blocks lookEitherSide
	/// from the start of a skew until changeMaterial.
	/// </summary>
	bool animationStopper, eyeBlocker, lookEitherSideDelayer;
	/// <summary>
	/// Rest frames that changeMaterial restores on all five parts.
	/// </summary>
	string idleFrameBody = "SoundBlending_Character4_body01_iPad-hd.png";
	string idleFrameEyes = "SoundBlending_Character4_eyes_main01_iPad-hd.png";
	string idleFrameEyeLid = "SoundBlending_Character4_eyes_blink01_iPad-hd.png";
	string idleFrameMouth = "SoundBlending_Character4_mouth01_iPad-hd.png";
	string idleFrameTail = "SoundBlending_Character4_tail02_iPad-hd.png";	

	void Start()
	{
		// Parks the character at y = -100 while keeping its x and z, then parses the animation
		// property list; if the parse fails, character4 stays null.
		CharPosition = gameObject.transform.position;
		CharPosition.z = gameObject.transform.position.z;	
		CharPosition.y = -100;
		gameObject.transform.position = CharPosition;
		noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable);	
		if(noError)
		{	character4 = (Hashtable)gameDataTable["WSB_Character4"];
		}
	}

	/// <summary>
	/// Scheduled 3 s after addCharacter; clears notSelected so idle may run.
	/// </summary>
	void selctionChecker() 
	{
		notSelected = false;
	}
	
	/// <summary>
	/// Must run before anything touches the sprite fields; setCharacterTexture calls it first.
	/// </summary>
	public void addCharacter()
	{
		// The frame data has to be in the cache before CreateSpriteWithFrameName looks up the idle
		// frames below.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_WordSoundBlending/Sprites/Characters/Character4/Character4_SelectData");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_WordSoundBlending/Sprites/Characters/Character4/Character4_idleData");
		characterCheck = false;	
		animationPlaying = false;
		watchingEyes = false;
		character = Cocos2DExtensions.CreateSpriteWithFrameName(character, "character", idleFrameBody, "CW_WordSoundBlending/Sprites/Characters/Character4/Character4_idle",true,false);
		eyes = Cocos2DExtensions.CreateSpriteWithFrameName(eyes, "eyes", idleFrameEyes, "CW_WordSoundBlending/Sprites/Characters/Character4/Character4_Select",true,false);
		eyeLid = Cocos2DExtensions.CreateSpriteWithFrameName(eyeLid, "eyeLid", idleFrameEyeLid, "CW_WordSoundBlending/Sprites/Characters/Character4/Character4_Select",true,false);
		mouth = Cocos2DExtensions.CreateSpriteWithFrameName(mouth, "mouth", idleFrameMouth, "CW_WordSoundBlending/Sprites/Characters/Character4/Character4_Select",true,false);
		tail = Cocos2DExtensions.CreateSpriteWithFrameName(tail, "tail", idleFrameTail, "CW_WordSoundBlending/Sprites/Characters/Character4/Character4_Select",true,false);
		// Only the body, eyelid and tail get the ColorAdd shader, and these are the three parts
		// setCharacterTexture tints.
		Cocos2DExtensions.SetShader(character,"Unlit/ColorAdd");
		Cocos2DExtensions.SetShader(eyeLid,"Unlit/ColorAdd");
		Cocos2DExtensions.SetShader(tail,"Unlit/ColorAdd");
		// All parts sit at y -10 under this object, and z sets the layering: mouth -1, body 0,
		// eyes and tail 1, eyelid 2.
		character.transform.parent = this.transform;
		character.transform.localPosition = new Vector3(0,-10,0);
		eyes.transform.parent = this.transform;
		eyes.transform.localPosition = new Vector3(0,-10,1);
		eyeLid.transform.parent = this.transform;
		eyeLid.transform.localPosition = new Vector3(0,-10,2);
		mouth.transform.parent = this.transform;
		mouth.transform.localPosition = new Vector3(0,-10,-1);
		tail.transform.parent = this.transform;
		tail.transform.localPosition = new Vector3(0,-10,1);	
		// Random.Range with int arguments returns an int below its upper bound, so the first idle
		// comes after 10 or 11 s and then repeats every 8 to 11 whole seconds; the interval is
		// drawn once, not per call.
		Invoke("selctionChecker",3.0f);	
		InvokeRepeating("idle", Random.Range(10,12), Random.Range(8,12));	
	}							     		  																    

	void Update()
	{}				             

	/// <summary>
	/// Slides a glare object from just left of the stage (x - 15, z -20) to x = stage width / 1.2
	/// over 2 s. The order of the oncomplete list (letter, glare, iteration, total) is what
	/// destroyTray unpacks by index.
	/// </summary>
	public override void trayEffect (GameObject ob, int iterationNo, int totalChar)
	{
		GameObject stage = gameObject.transform.FindChild("Stage").gameObject;
		Vector3 stagePos = stage.transform.localPosition;
		stagePos.z = -20;
		stagePos.x -= 15;
		GameObject trayObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/StageGlareObj")) as GameObject;
		trayObj.transform.parent = gameObject.transform;
		trayObj.transform.localPosition = stagePos;
		ArrayList sendingArray = new ArrayList();
		sendingArray.Add(ob);
		sendingArray.Add(trayObj);
		sendingArray.Add(iterationNo);
		sendingArray.Add(totalChar);
		iTween.MoveTo(trayObj,iTween.Hash("islocal",true,"x",(((stage.transform.renderer.bounds.size.x/1.2f))),"time",2.0f,"easetype",iTween.EaseType.linear, "onComplete", "destroyTray", "oncompleteparams",sendingArray, "oncompletetarget",gameObject));
	}

	/// <summary>
	/// Removes the glare and, on every pass but the last, asks the game controller to run
	/// trayEffectMain on the letter. With totalChar 2, only iteration 1 triggers it; with any other
	/// total, iterations 1 and 2 trigger it and 3 only removes the glare; other iteration numbers
	/// do nothing.
	/// </summary>
	void destroyTray(ArrayList Obj)
	{
		GameObject lefterToAnimate = (GameObject)Obj[0];
		int iterationNo = (int)Obj[2];
		int totalChar = (int)Obj[3];
		if(totalChar == 2)
		{	if(iterationNo == 1)
			{	CW_WSBGameController _wsbGameController = Camera.main.GetComponent<CW_WSBGameController>();
				_wsbGameController.trayEffectMain(lefterToAnimate);
				GameObject trayObj = (GameObject)Obj[1];
				Destroy(trayObj);
			}
			else if(iterationNo == 2)
			{	GameObject trayObj = (GameObject)Obj[1];
				Destroy(trayObj);
			}	
		}	
		else
		{	if(iterationNo == 1)
			{	CW_WSBGameController _wsbGameController = Camera.main.GetComponent<CW_WSBGameController>();
				_wsbGameController.trayEffectMain(lefterToAnimate);
				GameObject trayObj = (GameObject)Obj[1];
				Destroy(trayObj);
			}
			else if(iterationNo == 2)
			{	CW_WSBGameController _wsbGameController = Camera.main.GetComponent<CW_WSBGameController>();
				_wsbGameController.trayEffectMain(lefterToAnimate);
				GameObject trayObj = (GameObject)Obj[1];
				Destroy(trayObj);
			}
			else if(iterationNo == 3)
			{	GameObject trayObj = (GameObject)Obj[1];
				Destroy(trayObj);			
			}
		}
	}		

	public override void setCharacterTexture(string importedLetter, string colors)
	{
		addCharacter();
		int counter=0;
		float xanimParent = 0.0f;
		ArrayList trackPrefabLength = new ArrayList();
		trackPrefabLength.Add(0.0f);	
		string[] splitColors = colors.Split(new char[] {',' });
		ArrayList colorArray = new ArrayList();
		foreach (string str in splitColors)
		{	colorArray.Add(str);
		}
		// colors needs at least three comma-separated channel values from 0 to 255; for example,
		// "255,128,0" gives a tint of (1, 0.502, 0) with alpha 0, while _Color stays opaque white.
		float Xcolor = CW_WSBConstants.GetAsFloat((string)colorArray[0]);
		float Ycolor = CW_WSBConstants.GetAsFloat((string)colorArray[1]);
		float Zcolor = CW_WSBConstants.GetAsFloat((string)colorArray[2]);
		character.renderer.material.SetColor("_Tint",new Color(Xcolor/255.0f, Ycolor/255.0f, Zcolor/255.0f, 0.0f));
		character.renderer.material.SetColor("_Color",new Color(255/255.0f, 255/255.0f, 255/255.0f, 1.0f));
		eyeLid.renderer.material.SetColor("_Tint",new Color(Xcolor/255.0f, Ycolor/255.0f, Zcolor/255.0f, 0.0f));
		eyeLid.renderer.material.SetColor("_Color",new Color(255/255.0f, 255/255.0f, 255/255.0f, 1.0f));
		tail.renderer.material.SetColor("_Tint",new Color(Xcolor/255.0f, Ycolor/255.0f, Zcolor/255.0f, 0.0f));
		tail.renderer.material.SetColor("_Color",new Color(255/255.0f, 255/255.0f, 255/255.0f, 1.0f));
		Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character4_mouth02_iPad-hd.png",true);
		Cocos2DExtensions.SetSpriteFrameWithName(tail,"SoundBlending_Character4_tail01_iPad-hd.png",true);
		// Letter container with the clip idle plays, placed at (-90, -50) under the character.
		tempLettersHolder = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer")) as GameObject;
		tempLettersHolder.AddComponent("Animation");
		tempLettersHolder.animation.AddClip(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Animations/character4Anim") as AnimationClip,"character4Anim");
		importedLetterGlobal = importedLetter;
		tempLettersHolder.transform.parent = this.transform;
		tempLettersHolder.transform.localPosition = new Vector3(-90,-50,tempLettersHolder.transform.localPosition.z);
		char[] importedAsChar = importedLetter.ToCharArray();
		ArrayList createdLetters = new ArrayList();
		// First pass: one TextMesh per character, named after it, with its width added to x.
		foreach (char charecter in importedAsChar)
		{	GameObject prefabText = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterObj")) as GameObject;
			prefabText.transform.parent = this.transform;
			prefabText.transform.name = charecter.ToString();
			prefabText.GetComponent<TextMesh>().text = charecter.ToString();			
			x += prefabText.renderer.bounds.size.x;
			createdLetters.Add(prefabText);
		}
		// Second pass centres the row: trackPrefabLength[i] is letter i's left edge, so its centre
		// is left + width/2 - x/2. Widths 10 and 20 give x 30 and centres -10 and 5.
		foreach (GameObject lefter in createdLetters)	
		{	float yPos = 10;
			xanimParent = (float)trackPrefabLength[counter];
			Vector3 thisPos = lefter.transform.position;
			lefter.transform.localPosition = new Vector3(((lefter.renderer.bounds.size.x/2.0f + xanimParent)-(x/2.0f)), yPos + thisPos.y, thisPos.z);
			trackPrefabLength.Add(lefter.renderer.bounds.size.x + xanimParent);
			justLetterHolder.Add(lefter);
			// Setting transform.parent keeps the world position, so the container carries the row
			// as it was laid out.
			lefter.transform.parent = tempLettersHolder.transform;
			counter++;
		}
		// Restores the rest frames 2 s later, replacing the mouth and tail frames set above.
		Invoke("changeMaterial",2.0f);
	}

	void animationStopperDelayer()
	{	animationStopper = false;
	}																     

	/// <summary>
	/// Called by the repeating timer. It does nothing while the shared idleAnim shows another
	/// character idling, a selection is showing, a skew or side look is running, or the 0.8 s
	/// post-selection block is on.
	/// </summary>
	public override void idle()   
	{	if (CW_WSBCharacterMainScript.idleAnim)
		{return;}		
		if (notSelected)
		{return;}	
		if(!animationPlaying)
		{	if (watchingEyes)
			{return;}
			if(animationStopper)
			{return;}
			character.transform.localPosition = new Vector3(0,20,0);
			// The entry lists frame numbers; "01,02" would become CW_SB_Character4_Idle_Body01.png
			// and CW_SB_Character4_Idle_Body02.png.
			string idleString = (string)character4["CW_SB_Character4_Idle_Body"];
			string[] characterCount = idleString.Split(new char[]{','});
			List<string> characterframes = new List<string>(); 
			foreach (var charFrames in characterCount)
			{	characterframes.Add("CW_SB_Character4_Idle_Body"+charFrames+".png");
			}	
			// The other parts are blanked while the body frames play; changeMaterial, passed as
			// the completion callback, restores them.
			Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character4_blank_iPad-hd.png",true);	
			Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character4_blank_iPad-hd.png",true);
			Cocos2DExtensions.SetSpriteFrameWithName(tail,"SoundBlending_Character4_blank_iPad-hd.png",true);
			Cocos2DExtensions.SetSpriteFrameWithName(eyeLid,"SoundBlending_Character4_blank_iPad-hd.png",true);
			// Set before the animation starts, so idle calls from other characters skip until
			// changeMaterial clears it.
			CW_WSBCharacterMainScript.idleAnim = true;
			tempLettersHolder.animation.Play("character4Anim");
			tempLettersHolder.animation.wrapMode = WrapMode.Once;
			CW_WSBSoundManager.getSoundManager().characterIdleSound(4);
			Cocos2DExtensions.AnimateWithFrames(character, characterframes, 30.0f,true,1,changeMaterial);
		}	
	}			                                                                          
	
	/// <summary>
	/// Shared end point of the reactions: stops the body frames, undoes skews, returns the body to
	/// y -10 and every part to its rest frame, then clears animationPlaying, the shared idleAnim
	/// and eyeBlocker. Running it several times in a row, as the five skew chains do, gives the
	/// same result.
	/// </summary>
	public override void changeMaterial()
	{	Cocos2DExtensions.StopFrameAnimation(character, false);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(character);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(eyes);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(mouth);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(tail);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(eyeLid);
		character.transform.localPosition = new Vector3(0,-10,0);
		Cocos2DExtensions.SetSpriteFrameWithName(character, idleFrameBody,true);
		Cocos2DExtensions.SetSpriteFrameWithName(eyes, idleFrameEyes,true);		
		Cocos2DExtensions.SetSpriteFrameWithName(mouth, idleFrameMouth,true);
		Cocos2DExtensions.SetSpriteFrameWithName(tail, idleFrameTail,true);
		Cocos2DExtensions.SetSpriteFrameWithName(eyeLid, idleFrameEyeLid,true);
		animationPlaying = false;
		CW_WSBCharacterMainScript.idleAnim = false;
		eyeBlockerDelayer();
	}	                       

	void eyeBlockerDelayer()
	{	eyeBlocker = false;
	}	
	
	/// <summary>
	/// With discriminator 1, every part leans to +0.25; with any other value, to -0.25. After 0.7
	/// s, each part starts its own damped settle chain.
	/// </summary>
	public override void skew(int discriminator)
	{	animationPlaying = true;
		eyeBlocker = true;
		if(discriminator == 1)
		{	Cocos2DExtensions.skewXSpriteTo(character,0.25f);
			Invoke("character2",0.7f);
			Cocos2DExtensions.skewXSpriteTo(eyes,0.25f);
			Invoke("eyes2",0.7f);
			Cocos2DExtensions.skewXSpriteTo(mouth,0.25f);
			Invoke("mouth2",0.7f);
			Cocos2DExtensions.skewXSpriteTo(tail,0.25f);
			Invoke("tail2",0.7f);
			Cocos2DExtensions.skewXSpriteTo(eyeLid,0.25f);
			Invoke("eyeLid2",0.7f);
		}
		else
		{	Cocos2DExtensions.skewXSpriteTo(character,-0.25f);
			Invoke("character2neg",0.7f);
			Cocos2DExtensions.skewXSpriteTo(eyes,-0.25f);
			Invoke("eyes2neg",0.7f);
			Cocos2DExtensions.skewXSpriteTo(mouth,-0.25f);
			Invoke("mouth2neg",0.7f);
			Cocos2DExtensions.skewXSpriteTo(tail,-0.25f);
			Invoke("tail2neg",0.7f);
			Cocos2DExtensions.skewXSpriteTo(eyeLid,-0.25f);
			Invoke("eyeLid2neg",0.7f);
		}
	}	                 
	
	/// <summary>
	/// Body settle chain: -0.03, then 0.014, then -0.007 over 0.4, 0.4 and 0.7 s, ending in
	/// changeMaterial. The eye, mouth, tail and eyelid chains below use the same values and
	/// timings, so all five finish together.
	/// </summary>
	void character2()
	{	Cocos2DExtensions.AnimateSkewTo(character,-0.03f,0, 0.4f, character3);
	}
	void character3()
	{	Cocos2DExtensions.AnimateSkewTo(character,0.014f,0, 0.4f, character4POs);
	}
	void character4POs()
	{	Cocos2DExtensions.AnimateSkewTo(character,-0.007f,0, 0.7f, changeMaterial);
	}
	
	void eyes2()
	{	Cocos2DExtensions.AnimateSkewTo(eyes,-0.03f,0, 0.4f, eyes3);
	}
	void eyes3()
	{	Cocos2DExtensions.AnimateSkewTo(eyes,0.014f,0, 0.4f, eyes4);
	}
	void eyes4()
	{	Cocos2DExtensions.AnimateSkewTo(eyes,-0.007f,0, 0.7f, changeMaterial);
	}
	
	void mouth2()
	{	Cocos2DExtensions.AnimateSkewTo(mouth,-0.03f,0, 0.4f, mouth3);
	}
	void mouth3()
	{	Cocos2DExtensions.AnimateSkewTo(mouth,0.014f,0, 0.4f, mouth4);
	}
	void mouth4()
	{	Cocos2DExtensions.AnimateSkewTo(mouth,-0.007f,0, 0.7f, changeMaterial);
	}
	
	void tail2()
	{	Cocos2DExtensions.AnimateSkewTo(tail,-0.03f,0, 0.4f, tail3);
	}
	void tail3()
	{	Cocos2DExtensions.AnimateSkewTo(tail,0.014f,0, 0.4f, tail4);
	}
	void tail4()
	{	Cocos2DExtensions.AnimateSkewTo(tail,-0.007f,0, 0.7f, changeMaterial);
	}
	
	void eyeLid2()
	{	Cocos2DExtensions.AnimateSkewTo(eyeLid,-0.03f,0, 0.4f, eyeLid3);
	}
	void eyeLid3()
	{	Cocos2DExtensions.AnimateSkewTo(eyeLid,0.014f,0, 0.4f, eyeLid4);
	}
	void eyeLid4()
	{	Cocos2DExtensions.AnimateSkewTo(eyeLid,-0.007f,0, 0.7f, changeMaterial);
	}
	
	/// <summary>
	/// Mirror of the chains above for a negative lean: 0.03, then -0.014, then 0.007.
	/// </summary>
	void character2neg()
	{	Cocos2DExtensions.AnimateSkewTo(character,0.03f,0, 0.4f, character3POsneg);
	}
	void character3POsneg()
	{	Cocos2DExtensions.AnimateSkewTo(character,-0.014f,0, 0.4f, character4neg);
	}
	void character4neg()
	{	Cocos2DExtensions.AnimateSkewTo(character,0.007f,0, 0.7f, changeMaterial);
	}
	
	void eyes2neg()
	{	Cocos2DExtensions.AnimateSkewTo(eyes,0.03f,0, 0.4f, eyes3neg);
	}
	void eyes3neg()
	{	Cocos2DExtensions.AnimateSkewTo(eyes,-0.014f,0, 0.4f, eyes4neg);
	}
	void eyes4neg()
	{	Cocos2DExtensions.AnimateSkewTo(eyes,0.007f,0, 0.7f, changeMaterial);
	}
	
	void mouth2neg()
	{	Cocos2DExtensions.AnimateSkewTo(mouth,0.03f,0, 0.4f, mouth3neg);
	}
	void mouth3neg()
	{	Cocos2DExtensions.AnimateSkewTo(mouth,-0.014f,0, 0.4f, mouth4neg);
	}
	void mouth4neg()
	{	Cocos2DExtensions.AnimateSkewTo(mouth,0.007f,0, 0.7f, changeMaterial);
	}
	
	void tail2neg()
	{	Cocos2DExtensions.AnimateSkewTo(tail,0.03f,0, 0.4f, tail3neg);
	}
	void tail3neg()
	{	Cocos2DExtensions.AnimateSkewTo(tail,-0.014f,0, 0.4f, tail4neg);
	}
	void tail4neg()
	{	Cocos2DExtensions.AnimateSkewTo(tail,0.007f,0, 0.7f, changeMaterial);
	}
	
	void eyeLid2neg()
	{	Cocos2DExtensions.AnimateSkewTo(eyeLid,0.03f,0, 0.4f, eyeLid3neg);
	}
	void eyeLid3neg()
	{	Cocos2DExtensions.AnimateSkewTo(eyeLid,-0.014f,0, 0.4f, eyeLid4neg);
	}
	void eyeLid4neg()
	{	Cocos2DExtensions.AnimateSkewTo(eyeLid,0.007f,0, 0.7f, changeMaterial);
	}
	
	/// <summary>
	/// Resets the sprites first; if spotlights are already showing, it stops there, so a repeat
	/// selection only resets the pose until unselectObj runs.
	/// </summary>
	public override void selectAnimation (ArrayList myArray, string completeWord, int discriminator, int parentDiff, string firstHalf)
	{	Cocos2DExtensions.StopFrameAnimation(character, false);
		changeMaterial();	
		if(spotlightOn)
		{return;}
		// Blocks idle for 0.8 s; notSelected keeps it blocked until unselectObj.
		animationStopper = true;
		Invoke("animationStopperDelayer",0.8f);
		notSelected = true;
		character.transform.localPosition = new Vector3(0,-10,0);
		Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character4_eyes_up01_iPad-hd.png",true);
		Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character4_mouth02_iPad-hd.png",true);
		Cocos2DExtensions.SetSpriteFrameWithName(tail,"SoundBlending_Character4_tail01_iPad-hd.png",true);
		characterCheck = true;
		GameObject objA; 
		float xAxis = 0;
		int counter = 0;
		// counter is the index in myArray of the first target, used when discriminator is not 1. A
		// left collision with discriminator 2 swaps the choice: there parentDiff 1 starts at
		// firstHalf.Length, elsewhere at 0. For example, firstHalf "ca" gives 2 or 0. myArray must
		// hold counter plus the letter count entries.
		if(CW_WSBleftCollider1.hasCollidedFromLeft && discriminator == 2)
		{	if(parentDiff == 1)
			{	counter = firstHalf.Length;
			}
			else
			{	counter = 0;
			}
		}
		else
		{	if(parentDiff == 1)
			{	counter =0;
			}
			else
			{	counter = firstHalf.Length;
			}
		}
		ArrayList letterHolder = new ArrayList();
		ArrayList objectHolder = new ArrayList();
		xAxis = -8.0f;
		foreach (GameObject lefter in justLetterHolder)
		{	spotlight = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight")) as GameObject;
			// With discriminator 1, the beam aims at a 12× clone of the letter parented under it,
			// with clones laid out from x -8 in steps of 5; otherwise the target is the next
			// object in myArray.
			if(discriminator == 1)
			{	objA = Instantiate(lefter) as GameObject;
				objA.GetComponent<TextMesh>().color = new Color(255.0f, 255.0f, 255.0f, 255.0f);
				lefter.GetComponent<TextMesh>().color = new Color(255.0f, 255.0f, 255.0f, 255.0f);
				objA.transform.localScale = new Vector3(12.0f, 12.0f,1.0f);
				objA.transform.parent = lefter.transform;
			}
			else
			{	objA = (GameObject)myArray[counter];
				lefter.GetComponent<TextMesh>().color = new Color(255.0f, 255.0f, 255.0f, 255.0f);
			}
			spotlight.transform.parent = lefter.transform;	
			// spotlightFactor gives the beam's final x scale; the beam grows from a flat scale to
			// (factor, 0.125, 1) in 0.1 s.
			float scaleY = spotlightFactor(lefter);
			spotlight.transform.localPosition = new Vector3(0,-5,-200);
			spotlight.transform.localScale = new Vector3(0.0625f,0.0f, 0.0f);
			iTween.ScaleTo(spotlight,iTween.Hash("scale", new Vector3(scaleY,0.125f, 1.0f), "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
			if(discriminator == 1)
			{	objA.transform.localPosition = new Vector3(xAxis, objA.transform.position.y - 7.0f, objA.transform.position.z);
			}
			Vector3 lefterPos = lefter.transform.position;
			Vector3 objAPos = objA.transform.position;
			// Angle in degrees of the vector from the target to the letter, plus 90, used as the
			// beam's rotation; a target straight below gives 90, so the beam turns to 180.
			float xCardDiff = lefterPos.x - objAPos.x;
			float yCardDiff = lefterPos.y - objAPos.y;
			float angle = Mathf.Atan2 (yCardDiff, xCardDiff) * 180 / Mathf.PI;
			spotlight.transform.localRotation = Quaternion.Euler(new Vector3(0,0,angle + 90.0f));
			xAxis += 5.0f;
			counter++;
			// Both beam and target are stored here, and unselectObj destroys every entry, targets
			// included.
			spotlightHolder.Add(spotlight);
			spotlightHolder.Add(objA);
		}
		spotlightOn=true;
		makeBubbles();
		if(discriminator == 1)
		{	CW_WSBSoundManager.getSoundManager().singleLetter(importedLetterGlobal, completeWord);
		}
	}	

	/// <summary>
	/// Replaces any running tap effect with a new one at the character's position, 50 lower in z;
	/// Unity's object-to-bool check is false once the old effect has been destroyed.
	/// </summary>
	public void makeBubbles()
	{	if(bubbler)
		{	Destroy(bubbler);
		}	
		bubbler = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/tap_emit01"));
		bubbler.transform.parent = this.transform;
		bubbler.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z-50);
		Destroy(bubbler,3);
	}	
	
	/// <summary>
	/// The sprite reset is skipped while a skew or side look is running, so that animation ends
	/// through its own callbacks.
	/// </summary>
	public override void unselectObj()
	{	character.transform.localPosition = new Vector3(0,-10,0);
		if(!animationPlaying && !watchingEyes)
		{	changeMaterial();
			Cocos2DExtensions.SetSpriteFrameWithName(eyes, idleFrameEyes, true);
			Cocos2DExtensions.SetSpriteFrameWithName(mouth, idleFrameMouth, true);
			Cocos2DExtensions.SetSpriteFrameWithName(tail, idleFrameTail, true);
		}
		// Letters go back to black.
		foreach (GameObject lefter in justLetterHolder)
		{	lefter.GetComponent<TextMesh>().color = new Color(0.0f,0.0f,0.0f,255.0f);
		}
		// spotlightOn is cleared inside the loop, so it only becomes false when the list has at
		// least one entry.
		foreach (GameObject Spotlight in spotlightHolder)	
		{	Destroy(Spotlight);
			spotlightOn=false;
		}	
		notSelected = false;		
	}

	void sidelookDelayerFunc()
	{	lookEitherSideDelayer = false;
	}	

	/// <summary>
	/// Ignored during a skew. With discriminator 2, the character looks right and leans to -0.03;
	/// with any other value, it looks left and leans to 0.03, each over 0.4 s. After 1 s, the
	/// matching return method leans the other way by 0.025, and changeMaterial, attached to the
	/// tail tween, resets everything.
	/// </summary>
	public override void lookEitherSide(int discriminator)
	{	if(eyeBlocker)
		{return;}
		// Blocks idle until the return method clears it.
		watchingEyes = true;
		lookEitherSideDelayer = true;
		Cocos2DExtensions.StopFrameAnimation(character, false);
		// Clears any earlier skew so the lean starts from rest.
		changeMaterial();	
		if(discriminator == 2)
		{	Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character4_eyes_Right01_iPad-hd.png",true);
			Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character4_mouth02_iPad-hd.png",true);		
			Cocos2DExtensions.AnimateSkewTo(character,-0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(eyes,-0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(eyeLid,-0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(mouth,-0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(tail,-0.03f,0, 0.4f);
			Invoke("returnToNormalFlip",1.0f);
		}
		else
		{	Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character4_eyes_left01_iPad-hd.png",true);
			Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character4_mouth02_iPad-hd.png",true);			
			Cocos2DExtensions.AnimateSkewTo(character,0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(eyes,0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(eyeLid,0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(mouth,0.03f,0, 0.4f);
			Cocos2DExtensions.AnimateSkewTo(tail,0.03f,0, 0.4f);
			Invoke("returnToNormal",1.0f);
		}
	}
	/// <summary>
	/// Clears watchingEyes before the settle tween starts, so idle is no longer blocked by it
	/// during the final 0.4 s.
	/// </summary>
	void returnToNormalFlip()
	{	watchingEyes = false;
		Cocos2DExtensions.AnimateSkewTo(character,0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(eyes,0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(eyeLid,0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(mouth,0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(tail,0.025f,0, 0.4f, changeMaterial);
		// lookEitherSideDelayer is cleared 1.5 s after the return starts.
		Invoke("sidelookDelayerFunc",1.5f);
	}	
	
	void returnToNormal()
	{	watchingEyes = false;
		Cocos2DExtensions.AnimateSkewTo(character,-0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(eyes,-0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(eyeLid,-0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(mouth,-0.025f,0, 0.4f);
		Cocos2DExtensions.AnimateSkewTo(tail,-0.025f,0, 0.4f, changeMaterial);
		Invoke("sidelookDelayerFunc",1.5f);
	}

	void eyesBack()
	{ eyes.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f );
	}

	/// <summary>
	/// Follows the myArray path of selectAnimation, but with no spotlightOn guard. Beams point from
	/// each letter to myArray entries starting at countLength, which needs countLength plus the
	/// letter count entries. A stage glare is also added under Stage, 5 lower in z.
	/// </summary>
	public override void endingLetters(ArrayList myArray, int countLength)
	{	notSelected = true;
		Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character4_eyes_up01_iPad-hd.png",true);
		Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character4_mouth02_iPad-hd.png",true);
		Cocos2DExtensions.SetSpriteFrameWithName(tail,"SoundBlending_Character4_tail01_iPad-hd.png",true);
		characterCheck = true;
		GameObject objA; 
		float xAxis = 0;
		ArrayList letterHolderEnd = new ArrayList();
		ArrayList objectHolderEnd = new ArrayList();
		GameObject stage = gameObject.transform.FindChild("Stage").gameObject;
		Vector3 stagePos = stage.transform.position;
		GameObject spotlightStage = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/StageGlare3")) as GameObject;
		spotlightStage.transform.parent = stage.transform;
		spotlightStage.transform.position = new Vector3(stagePos.x,stagePos.y,stagePos.z-5);
		foreach (GameObject lefter in justLetterHolder)
		{	spotlight = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight")) as GameObject;
			objA = (GameObject)myArray[countLength];
			lefter.GetComponent<TextMesh>().color = new Color(255.0f, 255.0f, 255.0f, 255.0f);
			spotlight.transform.parent = lefter.transform;
			float scaleY = spotlightFactor(lefter);
			spotlight.transform.localPosition = new Vector3(0,-5,-200);
			spotlight.transform.localScale = new Vector3(0.0625f, 0.0f, 0.0f);
			iTween.ScaleTo(spotlight,iTween.Hash("scale", new Vector3(scaleY,0.125f, 1.0f), "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
			Vector3 lefterPos = lefter.transform.position;
			Vector3 objAPos = objA.transform.position;
			float xCardDiff = lefterPos.x - objAPos.x;
			float yCardDiff = lefterPos.y - objAPos.y;
			float angle = Mathf.Atan2 (yCardDiff, xCardDiff) * 180 / Mathf.PI;
			// Sets world rotation, where selectAnimation sets local rotation.
			spotlight.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle + 90));
			countLength++;
			// Beams go to endingSpotlight for spotlightDestroyEnd, and targets go to
			// spotlightHolder for unselectObj.
			endingSpotlight.Add(spotlight);
			spotlightHolder.Add(objA);
		}
		// Makes later selectAnimation calls return early until unselectObj.
		spotlightOn=true;
	}	

	/// <summary>
	/// Destroys only the ending beams; spotlightOn and the stage glare are not touched here.
	/// </summary>
	public override void spotlightDestroyEnd()
	{	foreach (GameObject spotLight in endingSpotlight)	
		{	Destroy(spotLight);
		}
	}	
}
