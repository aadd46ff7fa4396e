/*
 * Animates one character in a word sound-blending game: it builds layered body, eyes, arms and
 * mouth sprites, tints them, lays out the letters of a word beneath it, and answers the base
 * class's hooks for idle, sway, glance, selection and end-of-game spotlights. Start parks the
 * object at y -100 and loads an animation table from a property-list asset, and
 * setCharacterTexture must run next, since it calls addCharacter to create the sprites and the
 * letter holder that the later hooks use. Shared flags (animationPlaying, watchingEyes,
 * eyeBlocker, notSelected, spotlightOn and the base class's static idleAnim) decide which
 * animation may start. changeMaterial is the common reset that ends the idle, sway and glance
 * sequences.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Overrides the CW_WSBCharacterMainScript hooks; CharPosition, characterCheck,
/// importedLetterGlobal, idleAnim and spotlightFactor come from that base class.
/// </summary>
public class CW_WSBCharacter2 : CW_WSBCharacterMainScript
	
{
	
	GameObject character; //character color
	
	GameObject eyes; //character eyes
	
	GameObject arms; //character arms
	
	GameObject mouth; //character mouth
	
	GameObject bubbler; //bubbling particle effect
	
	GameObject spotlight; //spotlight after every click
	
	/// <summary>
	/// selectAnimation fills this in pairs, each spotlight followed by the letter object it points
	/// from, while endingLetters appends only those letter objects; unselectObj destroys every
	/// entry, including objects taken from the caller's array.
	/// </summary>
	ArrayList spotlightHolder = new ArrayList(); //spotlight holder
	
	GameObject tempLettersHolder; //holder of the main letter
	
	/// <summary>
	/// One TextMesh object per character of the word, in word order; selectAnimation and
	/// endingLetters walk it in step with the caller's letter array.
	/// </summary>
	ArrayList justLetterHolder = new ArrayList(); //holder of just tthe characters in the main word
	
	/// <summary>
	/// Filled only by endingLetters and emptied of live objects only by spotlightDestroyEnd, so
	/// these spotlights survive unselectObj.
	/// </summary>
	ArrayList endingSpotlight = new ArrayList(); //ending of the game spotlight holder
	
	public TextAsset AnimationList;
	
	/// <summary>
	/// Filled by PListManager from AnimationList; each top-level key maps to one character's table.
	/// </summary>
	Hashtable gameDataTable;
	
	Hashtable animationSheets;
	
	/// <summary>
	/// The "WSB_Character2" table; it stays null when parsing fails.
	/// </summary>
	Hashtable character2;
	
	bool noError;
	
	/// <summary>
	/// While true, selectAnimation returns at once; only unselectObj clears it, and only when
	/// spotlightHolder has at least one entry.
	/// </summary>
	bool spotlightOn;
	
	/// <summary>
	/// True from skew until changeMaterial runs; while set, idle and the frame reset in unselectObj
	/// are skipped.
	/// </summary>
	bool animationPlaying;
	
	/// <summary>
	/// True from lookEitherSide until returnToNormal or returnToNormalFlip starts; changeMaterial
	/// leaves it alone.
	/// </summary>
	bool watchingEyes;
	
	/// <summary>
	/// Set by skew and cleared by changeMaterial, so a glance cannot start in the middle of a sway.
	/// </summary>
	bool eyeBlocker;
	
	/// <summary>
	/// Set when a glance starts and cleared 1.5 s after the return skew begins.
	/// </summary>
	bool lookEitherSideDelayer;
	
	/// <summary>
	/// Resting frame names that addCharacter creates the sprites with and that changeMaterial
	/// restores.
	/// </summary>
	string idleFrameBody = "SoundBlending_Character2_body01_iPad-hd.png";
	
	string idleFrameEyes = "SoundBlending_Character2_eyesMain01_iPad-hd.png";
	
	string idleFrameArms = "SoundBlending_Character2_armsMain01_iPad-hd.png";
	
	string idleFrameMouth = "SoundBlending_Character2_mouth01_iPad-hd.png";
	
	/// <summary>
	/// While true, idle does nothing; selctionChecker (3 s after addCharacter) and unselectObj
	/// clear it, and selectAnimation and endingLetters set it again.
	/// </summary>
	bool notSelected = true;

	void Start()
	{
		
		// Keeps x and z but forces y to -100, so the character starts below its placed position.
		CharPosition = gameObject.transform.position;
		CharPosition.z = gameObject.transform.position.z;
		CharPosition.y = -100;
		gameObject.transform.position = CharPosition;
		// The table is returned through ref; the bool result guards the lookup below.
		noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable); // on start converts Document/Data/AnimationsList PList to data structures
		if(noError)
		{
			character2 = (Hashtable)gameDataTable["WSB_Character2"];
		}
		
	}
	
	/// <summary>
	/// Runs by Invoke from addCharacter and lets idle animations start.
	/// </summary>
	void selctionChecker()
	{
		
		notSelected = false;
		
	}
	
	public void addCharacter() // adding main character
	{
		
		// Clears the animation flags so a newly built character is not blocked by an earlier
		// state.
		characterCheck = false;
		animationPlaying = false;
		watchingEyes = false;
		
		// Both frame sheets must be registered before CreateSpriteWithFrameName looks up the frame
		// names below.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_WordSoundBlending/Sprites/Characters/Character2/Character2_SelectData"); //for character select animation
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_WordSoundBlending/Sprites/Characters/Character2/Character2_idleData"); // for idle animation
		
		character = Cocos2DExtensions.CreateSpriteWithFrameName(character, "character", idleFrameBody, "CW_WordSoundBlending/Sprites/Characters/Character2/Character2_idle", true, false);
		
		eyes = Cocos2DExtensions.CreateSpriteWithFrameName(eyes, "eyes", idleFrameEyes, "CW_WordSoundBlending/Sprites/Characters/Character2/Character2_Select", true, false);
		
		arms = Cocos2DExtensions.CreateSpriteWithFrameName(arms, "arms", idleFrameArms, "CW_WordSoundBlending/Sprites/Characters/Character2/Character2_Select", true, false);
		
		mouth = Cocos2DExtensions.CreateSpriteWithFrameName(mouth, "mouth", idleFrameMouth, "CW_WordSoundBlending/Sprites/Characters/Character2/Character2_Select", true, false);
		
		// Only body and arms get the ColorAdd shader; they are the two layers that
		// setCharacterTexture tints through "_Tint".
		Cocos2DExtensions.SetShader(character, "Unlit/ColorAdd");
		
		Cocos2DExtensions.SetShader(arms, "Unlit/ColorAdd");

		// All four layers share the -30 y offset and differ only in local z (mouth -1, body 0,
		// eyes and arms 1), which separates their depth.
		character.transform.parent = gameObject.transform;
		character.transform.localPosition = new Vector3(0,-30,0);
		
		eyes.transform.parent = gameObject.transform;
		eyes.transform.localPosition = new Vector3(0,-30, 1);
		
		arms.transform.parent = gameObject.transform;
		arms.transform.localPosition = new Vector3(0,-30,1);
		
		mouth.transform.parent = gameObject.transform;
		mouth.transform.localPosition = new Vector3(0,-30,-1);
		
		Invoke("selctionChecker", 3.0f);
		// These are the int overloads of Random.Range, whose upper bound is excluded, so the first
		// idle comes after 10 or 11 s and then every 8 to 11 s.
		InvokeRepeating("idle", Random.Range (10, 12), Random.Range (8, 12));
		
	}

		
	void Update()
	{
	}
	
	public override void trayEffect(GameObject ob, int iterationNo, int totalChar)
	{
		
		// The glare starts at the child "Stage" position, 15 units to the left and pulled to z
		// -20.
		GameObject stage = gameObject.transform.FindChild("Stage").gameObject;
		Vector3 StagePos = stage.transform.localPosition;
		StagePos.z = -20;
		StagePos.x -= 15;
		GameObject parent1 = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/StageGlareObj"));
		parent1.transform.parent = gameObject.transform;
		parent1.transform.localPosition = StagePos;
		
		// iTween hands one object to the completion callback, so the tray, glare, iteration and
		// total travel in this order, which is the order destroyTray reads them back in.
		var myOb = new ArrayList();
		myOb.Add(ob);
		myOb.Add(parent1);
		myOb.Add(iterationNo);
		myOb.Add(totalChar);
		
		
		// Slides the glare along local x to the stage's rendered width divided by 1.25 over 2 s,
		// e.g. width 200 ends at x 160, then calls destroyTray on this object.
		iTween.MoveTo(parent1, iTween.Hash("islocal", true, "x", stage.transform.renderer.bounds.size.x / 1.25f, "time", 2.0f, "easetype", iTween.EaseType.linear, "onComplete", "destroyTray", "oncompleteparams", myOb,"oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Destroys the glare and, for some iterations, tells the game controller to run its own tray
	/// effect. With two letters only iteration 1 notifies it; otherwise iterations 1 and 2 do.
	/// Iteration 2 of 2 and iteration 3 only destroy the glare, and other iteration numbers do
	/// nothing.
	/// </summary>
	private void destroyTray(ArrayList Obj)
	{
		
		GameObject rayObj = (GameObject)Obj[0];
		int iterator = (int)Obj[2];
		int total = (int)Obj[3];
		
		if(total == 2)
		{
			
			if (iterator == 1)
			{
				
				// The controller is fetched from the main camera on every call.
				CW_WSBGameController gameControllerTemp = (CW_WSBGameController)Camera.main.GetComponent(typeof(CW_WSBGameController));
				
				gameControllerTemp.trayEffectMain(rayObj);
				
				Destroy((GameObject)Obj[1]);
				
			}
			
			else if (iterator == 2)
			{
				
				Destroy((GameObject)Obj[1]);
				
			}
			
		}
		
		else
		{
			
			if (iterator == 1)
			{
				
				CW_WSBGameController gameControllerTemp = (CW_WSBGameController)Camera.main.GetComponent(typeof(CW_WSBGameController));
				
				gameControllerTemp.trayEffectMain(rayObj);
				
				Destroy((GameObject)Obj[1]);
				
			}
			
			else if (iterator == 2)
			{
				
				CW_WSBGameController gameControllerTemp = (CW_WSBGameController)Camera.main.GetComponent(typeof(CW_WSBGameController));
				
				gameControllerTemp.trayEffectMain(rayObj);
				
				Destroy((GameObject)Obj[1]);
				
			}
			
			else if (iterator == 3)
			{
				
				Destroy((GameObject)Obj[1]);
				
			}
			
		}
		
		
	}
	
	public override void setCharacterTexture(string importedLetter, string colors) // coming here with the string to paint the character
	{
		
		
		// Sprites are created first because the tinting and frame changes below act on them.
		addCharacter();
		
		int incrementer = 0;
		
		float finalDistanceChecker = 0;
		
		var distanceHolder = new ArrayList();
		distanceHolder.Add(0f);
		
		// Expects "r,g,b" with values from 0 to 255; fewer than three parts makes the colArry
		// lookups throw.
		string[] Split = colors.Split(',');
		
		var colArry = new ArrayList();
		
		foreach(var Var in Split)
		{
		
			colArry.Add(Var);
			
		}
		
		float x = CW_WSBConstants.GetAsFloat((string)colArry[0]);
		
		float y = CW_WSBConstants.GetAsFloat((string)colArry[1]);
		
		float z = CW_WSBConstants.GetAsFloat((string)colArry[2]);
		
		// Each channel is scaled into 0..1, e.g. "255,128,0" gives (1, 0.502, 0); the tint's alpha
		// is 0 and "_Color" is plain white.
		character.renderer.material.SetColor("_Tint", new Color(x / 255f,y / 255f,z / 255f, 0.0f));
		
		character.renderer.material.SetColor("_Color", new Color(1,1,1,1));
		
		arms.renderer.material.SetColor("_Tint", new Color(x / 255f,y / 255f,z / 255f, 0.0f));
		
		arms.renderer.material.SetColor("_Color", new Color(1,1,1,1));
		
		// Arms up and mouth open as an entry pose, held until changeMaterial runs 2 s later.
		Cocos2DExtensions.SetSpriteFrameWithName(arms,"SoundBlending_Character2_armsUp01_iPad-hd.png", true);
		
		Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character2_mouth02_iPad-hd.png", true);
		
		
		tempLettersHolder = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer"));
		
		// The clip is attached here so that idle can later play "character2Anim" on the whole
		// letter row.
		tempLettersHolder.AddComponent("Animation");
		tempLettersHolder.animation.AddClip((AnimationClip)LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Animations/character2Anim"),"character2Anim");
	
		importedLetterGlobal = importedLetter;
		
		tempLettersHolder.transform.parent = gameObject.transform;
		
		tempLettersHolder.transform.localPosition = new Vector3(tempLettersHolder.transform.localPosition.x, -50, tempLettersHolder.transform.localPosition.z);
		
		char[] splitter= importedLetter.ToCharArray();
		
		ArrayList letters = new ArrayList();
		
		// Sum of all letter widths; half of it shifts the row so the word is centred.
		float textDestroy = 0f; // the total length of the text mesh
		
		foreach(var letter in splitter)
		{
		
			GameObject letterObj= (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterObj"));
			
			letterObj.transform.name = ""+ letter;
			
			letterObj.GetComponent<TextMesh>().text = ""+ letter;
			
			textDestroy += letterObj.renderer.bounds.size.x; // keeps on adding all the bounds x lengths so that we can get the total length to calculate distanceHolder
		
			letters.Add(letterObj);
			
		}
		
		// Each letter is placed at half its width plus the running width of earlier letters minus
		// half the total. For widths 2, 4 and 2 (total 8), the centres are -3, 0 and 3.
		foreach(GameObject charLetter in letters)
		{
			
			
			var ypos = -10f;
			
			float originalDistance = (float) distanceHolder[incrementer];
			
			var prevPos = charLetter.transform.position;
			
			charLetter.transform.position = new Vector3(charLetter.transform.renderer.bounds.size.x / 2 + originalDistance - textDestroy/2, ypos + prevPos.y, prevPos.z);
			
			// distanceHolder[i] is the combined width of letters before letter i, starting from
			// the 0 added earlier.
			distanceHolder.Add(charLetter.transform.renderer.bounds.size.x + originalDistance);
			
			justLetterHolder.Add(charLetter);
			
			// Parenting comes after positioning; assigning transform.parent keeps the world
			// position just set.
			charLetter.transform.parent = tempLettersHolder.transform;
			
			incrementer+=1;
			
		}
		
		// Ends the entry pose by restoring the idle frames.
		Invoke("changeMaterial", 2.0f); 
			
		
	}
	
	public override void idle()
	{
		
		// idleAnim is static on the base class, so while any character is idling every other one
		// skips its turn.
		if(CW_WSBCharacterMainScript.idleAnim)
		{
			
			return;
			
		}
		
		if(notSelected)
		{
			
			return;
			
		}
		
		if(!animationPlaying && !watchingEyes)
		{
				
			// The table value is a comma list of frame suffixes, e.g. "01,02" gives
			// CW_SB_Character2_Idle_Body01.png and CW_SB_Character2_Idle_Body02.png.
			var cont = (string)character2["CW_SB_Character2_Idle_Body"];
			
			string[]	Splitted = cont.Split(',');
			
			List<string>	animFiles = new List<string>();
			
			foreach(string Var in Splitted)
			{
			
				animFiles.Add("CW_SB_Character2_Idle_Body"+Var+".png");
				
			}
			
			// Eyes, arms and mouth switch to a blank frame while the body frames play.
			Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character2_blank_iPad-hd.png", true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(arms,"SoundBlending_Character2_blank_iPad-hd.png", true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character2_blank_iPad-hd.png", true);
			
			CW_WSBCharacterMainScript.idleAnim = true;
				
			// The letter row plays its own one-shot clip alongside the body.
			tempLettersHolder.animation.Play("character2Anim");
			tempLettersHolder.animation.wrapMode = WrapMode.Once;
			
			CW_WSBSoundManager.getSoundManager().characterIdleSound(2);
			
			// When the frames finish, changeMaterial restores all four layers and clears idleAnim.
			Cocos2DExtensions.AnimateWithFrames(character, animFiles, 30.0f, true, 1, new CCAnimate.OnAnimationComplete(changeMaterial));
			
		}
		
	}
	
	/// <summary>
	/// Stops frame animation, undoes mesh skew, shows the resting frames and clears
	/// animationPlaying, idleAnim and eyeBlocker. Each of the four sway chains ends here, so during
	/// a sway it runs once per layer, and the first call already resets all four.
	/// </summary>
	public override void changeMaterial()
	{
		
		
		Cocos2DExtensions.StopFrameAnimation(character, false);
		
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(character);
		
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(eyes);
		
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(arms);
		
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(mouth);
		
		Cocos2DExtensions.SetSpriteFrameWithName(character, idleFrameBody, true);
		
		Cocos2DExtensions.SetSpriteFrameWithName(eyes, idleFrameEyes, true);
		
		Cocos2DExtensions.SetSpriteFrameWithName(arms, idleFrameArms, true);
		
		Cocos2DExtensions.SetSpriteFrameWithName(mouth, idleFrameMouth, true);
		
		animationPlaying = false;
		
		CW_WSBCharacterMainScript.idleAnim = false;
		
		eyeBlocker = false;
		
	}
	
	public override void skew(int discriminator)
	{
			
		// Both flags stay set until the first chain reaches changeMaterial.
		animationPlaying = true;
		
		eyeBlocker = true;
		
		// Discriminator 1 leans to +0.25, any other value to -0.25. After 0.7 s each layer swings
		// back through -0.030, 0.014 and -0.007 (mirrored on the negative side) over 0.4, 0.4 and
		// 0.7 s, about 2.2 s in all.
		if(discriminator == 1)
		{
			
			// body animation
			Cocos2DExtensions.skewXSpriteTo(character, 0.25f);
			
			Invoke("character2Pos", 0.7f);
			
			// eyes animation
			Cocos2DExtensions.skewXSpriteTo(eyes, 0.25f);
			
			Invoke("eyes2", 0.7f);
			
			// mouth animation
			Cocos2DExtensions.skewXSpriteTo(mouth, 0.25f);
			
			Invoke("mouth2", 0.7f);
			
			// arms animation
			Cocos2DExtensions.skewXSpriteTo(arms, 0.25f);
			
			Invoke("arms2", 0.7f);
			
		}

		else
		{
				
			// body animation
			
			Cocos2DExtensions.skewXSpriteTo(character, -0.25f);
			
			Invoke("character2neg", 0.7f);
			
			// eyes animation
			Cocos2DExtensions.skewXSpriteTo(eyes, -0.25f);
			
			Invoke("eyes2neg", 0.7f);
			
			// mouth animation
			Cocos2DExtensions.skewXSpriteTo(mouth, -0.25f);
			
			Invoke("mouth2neg", 0.7f);
			
			// arms animation
			Cocos2DExtensions.skewXSpriteTo(arms, -0.25f);
			
			Invoke("arms2neg", 0.7f);
				
		}
		
	}
	
	/// <summary>
	/// Body, second step of the positive sway; each step names the next as its completion callback.
	/// </summary>
	void character2Pos()
	{
		
		Cocos2DExtensions.AnimateSkewTo(character, -0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(character3));
		
	}
		
	void character3()
	{
		
		Cocos2DExtensions.AnimateSkewTo(character, 0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(character4));
		
	}

	void character4()
	{
		
		// Last body step; its completion runs the shared reset.
		Cocos2DExtensions.AnimateSkewTo(character, -0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}
	
	void eyes2()
	{
		
		Cocos2DExtensions.AnimateSkewTo(eyes, -0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(eyes3));
		
	}
	
	void eyes3()
	{
		
		Cocos2DExtensions.AnimateSkewTo(eyes, 0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(eyes4));
		
	}

	void eyes4()
	{
		
		Cocos2DExtensions.AnimateSkewTo(eyes, -0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}
	
	void mouth2()
	{
	
		Cocos2DExtensions.AnimateSkewTo(mouth, -0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(mouth3));
	
	}
	
	void mouth3()
	{
	
		Cocos2DExtensions.AnimateSkewTo(mouth, 0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(mouth4));
		
	}

	void mouth4()
	{
		
		Cocos2DExtensions.AnimateSkewTo(mouth, -0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}
	
	void arms2()
	{
		
		Cocos2DExtensions.AnimateSkewTo(arms, -0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(arms3));
		
	}
	
	void arms3()
	{
		
		Cocos2DExtensions.AnimateSkewTo(arms, 0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(arms4));
		
	}

	void arms4()
	{
		
		Cocos2DExtensions.AnimateSkewTo(arms, -0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}
	
	/// <summary>
	/// Body, second step of the negative sway, with the signs of the positive chain reversed.
	/// </summary>
	void character2neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(character, 0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(character3POsneg));
		
	}
		
	void character3POsneg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(character, -0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(character4neg));
		
	}
	
	
	void character4neg()
	{
		
		// Last negative body step, ending in the shared reset.
		Cocos2DExtensions.AnimateSkewTo(character, 0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}

	void eyes2neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(eyes, 0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(eyes3neg));
		
	}
	
	void eyes3neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(eyes, -0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(eyes4neg));
		
	}

	void eyes4neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(eyes, 0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}

	void mouth2neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(mouth, 0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(mouth3neg));
		
	}
	
	void mouth3neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(mouth, -0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(mouth4neg));
		
	}

	void mouth4neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(mouth, 0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}

	void arms2neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(arms, 0.030f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(arms3neg));
		
	}
	
	void arms3neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(arms, -0.014f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(arms4neg));
		
	}

	void arms4neg()
	{
		
		Cocos2DExtensions.AnimateSkewTo(arms, 0.007f, 0f, 0.7f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
	}
	
		
	public override void selectAnimation(ArrayList myArray, string completeWord, int discriminator, int parentDiff, string firstHalf)
	{
		
		// Any idle or sway is cut short and the layers are reset before the selection pose is
		// chosen.
		Cocos2DExtensions.StopFrameAnimation(character, false);
		
		changeMaterial();
		
		// A second selection is ignored until unselectObj has removed the current spotlights.
		if(spotlightOn)
		{
			return;
		}
		
		// Blocks idle for as long as the selection is shown.
		notSelected = true;
		
		
		Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character2_eyesUp01_iPad-hd.png", true);
			
		Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character2_mouth02_iPad-hd.png", true);
		
		Cocos2DExtensions.SetSpriteFrameWithName(arms,"SoundBlending_Character2_armsUp01_iPad-hd.png", true);
		
		characterCheck = true;
		
		spotlightHolder = new ArrayList();
		
		GameObject myObject;
		
		float xposition = 0;
		
		int incrementer = 0;
		
		
		// Chooses the first index into myArray. Normally parentDiff 1 starts at 0 and any other
		// value at firstHalf.Length; a left collision with discriminator 2 swaps the two. For
		// example, with firstHalf "ca", parentDiff 1 starts at index 2.
		if(CW_WSBleftCollider1.hasCollidedFromLeft && discriminator == 2)
		{
			
			if(parentDiff ==  1)
			{
				incrementer = firstHalf.Length; //if the bunny selected is the first we chose the first character else the first character of second word
			}
			
			else
			{
				incrementer = 0; 
			}
			
		}
		
		else
		{
			
			if(parentDiff ==  1)
			{
				incrementer = 0;
			}
			
			else
			{
				incrementer = firstHalf.Length;
			}
			
		}
		
		var distanceHolder = new ArrayList();
		var socketHolder = new ArrayList();
		var socketHolderMissed = new ArrayList();
		
		
		distanceHolder.Add(0f);
		
		xposition = -3;// spotlight position
		
		foreach(GameObject charLetter in justLetterHolder)
		{
			
			
			
			spotlight = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight"));
			
			// Discriminator 1 points each spotlight from an enlarged copy of the letter itself;
			// otherwise it points from the caller's letter at the current index, so myArray must
			// hold at least the start index plus the word's letter count.
			if(discriminator == 1)
			{
				
				myObject = (GameObject) Instantiate(charLetter);
				
				myObject.GetComponent<TextMesh>().color = new Color(255,255,255,255);
				
				charLetter.GetComponent<TextMesh>().color = new Color(255,255,255,255); // the main character
				
				myObject.transform.localScale = new Vector3(12, 12, 1);
				
				myObject.transform.parent = charLetter.transform;
				
			}
			
			else
			{
				
				myObject =  (GameObject)myArray[incrementer]; // the duplicated letter
				
				charLetter.GetComponent<TextMesh>().color = new Color(255,255,255,255);

			}
			
			spotlight.transform.parent = charLetter.transform;
			
			float scaleX = spotlightFactor(charLetter);
			
			// The spotlight starts almost flat (x 1/16, y 0) and grows to (scaleX, 1/8, 1) in 0.1
			// s.
			spotlight.transform.localPosition = new Vector3(0, -5, -200);
			
			spotlight.transform.localScale = new Vector3(1f/16, 0, 0);
			
			iTween.ScaleTo(spotlight, iTween.Hash("scale", new Vector3 (scaleX, 1f/8, 1), "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
			
			
			if(discriminator == 1)
			{
				
				// Copies are spread 5 units apart in local x, starting at -3: -3, 2, 7 and so on.
				myObject.transform.localPosition = new Vector3(xposition, myObject.transform.position.y - 7f, myObject.transform.position.z);
							
			}
			
			// Turns the spotlight along the line from its source object to the letter; the 90 is
			// added to the angle, e.g. a source straight below gives 90 + 90 = 180 degrees.
			var end = charLetter.transform.position;
			
			var start = myObject.transform.position;
			
			var deltaX = end.x - start.x;
			
			var deltaY = end.y - start.y;
			
			var rad = Mathf.Atan2 (deltaY, deltaX);
			
			var deg = rad * (180.0f/Mathf.PI);
			
			spotlight.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, deg + 90));
			
			xposition+=5;
			
			incrementer+=1;
			
			// Stored as a pair so unselectObj can remove the spotlight together with its source
			// object.
			spotlightHolder.Add(spotlight);
			
			spotlightHolder.Add(myObject);
			
		}
		
		spotlightOn = true;
		
		makeBubbles(); // calls bubbling effects
		
		// The letter sound plays only when a single letter was clicked (discriminator 1).
		if(discriminator == 1)
		{
			
			
			CW_WSBSoundManager.getSoundManager().singleLetter(importedLetterGlobal, completeWord); // sound playing for clicked
			
		}
		
	}
	
	public void makeBubbles()
	{
		
		// A destroyed GameObject tests false, so a previous emitter is removed only if it still
		// exists.
		if(bubbler)
		{
			
			Destroy(bubbler);
			
		}
		
		bubbler = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/tap_emit01"));
	
		bubbler.transform.parent= gameObject.transform;
		
		// Placed 50 units toward -z from the character and removed after 3 s.
		bubbler.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,gameObject.transform.position.z - 50);
		
		Destroy(bubbler, 3);
	
	}
	
	public override void unselectObj()
	{
		
		// Resting frames are restored only when no sway or glance is running, so those sequences
		// are not interrupted.
		if(!animationPlaying && !watchingEyes)
		{
		
			changeMaterial();
			
			Cocos2DExtensions.SetSpriteFrameWithName(eyes,idleFrameEyes, true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(mouth,idleFrameMouth, true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(arms,idleFrameArms, true);
		
		}
		
		// Re-enables idle animations.
		notSelected = false;
		
		foreach(GameObject charLetter in justLetterHolder)
		{
			
			// Letters go back to black after being lit white during selection.
			charLetter.GetComponent<TextMesh>().color = new Color(0,0,0,255);
			
		}
		
		// spotlightOn is reset inside the loop, so when spotlightHolder is empty it stays as it
		// was.
		foreach(GameObject spot in spotlightHolder)
		{
			
			Destroy(spot);
			
			spotlightOn = false;
			
		}
		
	}
	
	void sidelookDelayerFunc()
	{
		
		lookEitherSideDelayer = false;
		
	}
	
	public override void lookEitherSide(int discriminator)
	{
		
		// Glances are refused while a sway runs.
		if(eyeBlocker)
		{
			
			return;
			
		}
		
		lookEitherSideDelayer = true;
		watchingEyes = true;
		
		
		Cocos2DExtensions.StopFrameAnimation(character, false);
		
		changeMaterial();

		// Discriminator 2 looks right and leans to -0.03; any other value looks left and leans to
		// +0.03. After 1 s the matching return leans to ±0.025 on the opposite side, and when the
		// arms finish, changeMaterial resets everything.
		if(discriminator == 2)
		{
			
			Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character2_eyesRight01_iPad-hd.png", true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character2_mouth02_iPad-hd.png", true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(arms,"SoundBlending_Character2_armsRight01_iPad-hd.png", true);
			
			Cocos2DExtensions.AnimateSkewTo(character, -0.03f, 0f, 0.4f, null);
			
			Cocos2DExtensions.AnimateSkewTo(eyes, -0.03f, 0f, 0.4f, null);
			
			Cocos2DExtensions.AnimateSkewTo(mouth, -0.03f, 0f, 0.4f, null);
			
			Cocos2DExtensions.AnimateSkewTo(arms, -0.03f, 0f, 0.4f, null);
			
			Invoke("returnToNormalFlip",1f);
			
		}

		else
		{
			
			Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character2_eyesLeft01_iPad-hd.png", true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character2_mouth02_iPad-hd.png", true);
			
			Cocos2DExtensions.SetSpriteFrameWithName(arms,"SoundBlending_Character2_armsLeft01_iPad-hd.png", true);
				
			Cocos2DExtensions.AnimateSkewTo(character, 0.03f, 0f, 0.4f, null);
			
			Cocos2DExtensions.AnimateSkewTo(eyes, 0.03f, 0f, 0.4f, null);
			
			Cocos2DExtensions.AnimateSkewTo(mouth, 0.03f, 0f, 0.4f, null);
			
			Cocos2DExtensions.AnimateSkewTo(arms, 0.03f, 0f, 0.4f, null);
			
			Invoke("returnToNormal",1f);
			
		}
		
	}
	
	/// <summary>
	/// Return from a right glance; only the arms' skew has a completion callback, so one reset
	/// covers all four layers.
	/// </summary>
	void returnToNormalFlip()
	{
		
		watchingEyes = false;
		
		Cocos2DExtensions.AnimateSkewTo(character, 0.025f, 0f, 0.4f, null);
		
		Cocos2DExtensions.AnimateSkewTo(eyes, 0.025f, 0f, 0.4f, null);
		
		Cocos2DExtensions.AnimateSkewTo(mouth, 0.025f, 0f, 0.4f, null);
		
		Cocos2DExtensions.AnimateSkewTo(arms, 0.025f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
		Invoke("sidelookDelayerFunc", 1.5f);
		
	}
	
	/// <summary>
	/// Return from a left glance, mirroring returnToNormalFlip.
	/// </summary>
	void returnToNormal()
	{
		
		watchingEyes = false;
		
		Cocos2DExtensions.AnimateSkewTo(character, -0.025f, 0f, 0.4f, null);
		
		Cocos2DExtensions.AnimateSkewTo(eyes, -0.025f, 0f, 0.4f, null);
		
		Cocos2DExtensions.AnimateSkewTo(mouth, -0.025f, 0f, 0.4f, null);
		
		Cocos2DExtensions.AnimateSkewTo(arms, -0.025f, 0f, 0.4f, new CCSkewTo.OnSkewAnimationComplete(changeMaterial));
		
		Invoke("sidelookDelayerFunc", 1.5f);
		
	}

	/// <summary>
	/// Restores eyes and arms to unit scale.
	/// </summary>
	void eyesBack()
	{
		
		eyes.transform.localScale = new Vector3(1,1,1);
		
		arms.transform.localScale = new Vector3(1,1,1);
		
	}
	
	public override void endingLetters(ArrayList myArray, int countLength) // when the game is completed and all the boxes are filled up
	{
		
		// Same lit pose as selectAnimation, but with no spotlightOn check, and it always reads the
		// caller's letters, starting at countLength.
		notSelected = true;
		
		Cocos2DExtensions.SetSpriteFrameWithName(eyes,"SoundBlending_Character2_eyesUp01_iPad-hd.png", true);
			
		Cocos2DExtensions.SetSpriteFrameWithName(mouth,"SoundBlending_Character2_mouth02_iPad-hd.png", true);
		
		Cocos2DExtensions.SetSpriteFrameWithName(arms,"SoundBlending_Character2_armsUp01_iPad-hd.png", true);
		
		characterCheck = true;
		
		GameObject myObject;
		
		float xposition = 0;
		
		var distanceHolder = new ArrayList();
		var socketHolder = new ArrayList();
		
		var stage = gameObject.transform.FindChild("Stage").gameObject;
		
		var stagepos = stage.transform.position;
		
		// A second stage glare is parented to the stage and placed 5 units toward -z from it.
		GameObject parent2 = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/StageGlare2"));
		
		parent2.transform.parent = stage.transform;
		
		parent2.transform.position = new Vector3(stagepos.x, stagepos.y, stagepos.z - 5);
		
		foreach(GameObject charLetter in justLetterHolder)
		{
			
			spotlight = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight"));
			
			myObject =  (GameObject)myArray[countLength]; // the duplicated letter
			
			charLetter.GetComponent<TextMesh>().color = new Color(255,255,255,255);

			spotlight.transform.parent = charLetter.transform;
			
			var scaleX = spotlightFactor(charLetter);
			
			spotlight.transform.localPosition = new Vector3(0, -5, -200);
			
			spotlight.transform.localScale = new Vector3(1f/16, 0, 0);
			
			iTween.ScaleTo(spotlight, iTween.Hash("scale", new Vector3 (scaleX, 1f/8, 1), "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
			
				
			var end = charLetter.transform.position;
			
			var start = myObject.transform.position;
			
			var deltaX = end.x - start.x;
			
			var deltaY = end.y - start.y;
			
			var rad = Mathf.Atan2 (deltaY, deltaX);
			
			var deg = rad * (180.0f/Mathf.PI);
			
			// Here the world rotation is set, whereas selectAnimation sets the local rotation.
			spotlight.transform.rotation= Quaternion.Euler(new Vector3(0, 0, deg + 90));
			
			countLength+=1;
			
			// Spotlights go to endingSpotlight and the source letters to spotlightHolder, so
			// unselectObj removes the sources while these spotlights wait for spotlightDestroyEnd.
			endingSpotlight.Add(spotlight);
			
			spotlightHolder.Add(myObject);
			
		}
		
		spotlightOn = true;
		
	}
	
	/// <summary>
	/// Destroys every spotlight created by endingLetters; the list itself keeps its entries.
	/// </summary>
	public override void spotlightDestroyEnd()
	{
		
		foreach(GameObject spot in endingSpotlight)
		{
			
			Destroy(spot);
		}
		
	}
	
}
