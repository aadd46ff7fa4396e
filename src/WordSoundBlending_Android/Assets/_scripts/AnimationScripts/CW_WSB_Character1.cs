/*
 * Drives one selectable character built from four stacked sprites (body, eyes, arms, mouth) and
 * the row of letters it carries. setCharacterTexture calls addCharacter to build the sprites and
 * start the repeating idle timer, then tints the body and arms and lays the letters out under a
 * holder object. The flags noobj, idleAnim, animationPlaying, watchingEyes and eyeBlocker keep
 * idle, skew and lookEitherSide from overlapping. The skew, idle and side-look chains all end in
 * changeMaterial, which restores the idle frames and clears the flags. selectAnimation and
 * endingLetters point a spotlight from each letter toward a target object, and unselectObj and
 * spotlightDestroyEnd remove those spotlights again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CW_WSBCharacter1 : CW_WSBCharacterMainScript 
{

	//here we have to initialize all gameobjects which are char specific

	GameObject character;
	GameObject eyes;
	GameObject arms;
	GameObject mouth;
	GameObject tempLettersHolder;
	GameObject bubbler;
	GameObject spotlight;
	GameObject downLetter;
	/// <summary>
	/// Frame names that changeMaterial restores on each of the four layers after any animation.
	/// </summary>
	string idleFrameBody="SoundBlending_Character1_body01_iPad-hd.png";
	string idleFrameEyes="SoundBlending_Character1_eyesMain01_iPad-hd.png";
	string idleFrameArms="SoundBlending_Character1_wings01_iPad-hd.png";
	string idleFrameMouth="SoundBlending_Character1_mouth01_iPad-hd.png";

	/// <summary>
	/// Spotlights and their target objects from selectAnimation, plus the targets from
	/// endingLetters; unselectObj destroys every entry but never empties the list.
	/// </summary>
	ArrayList spotlightHolder = new ArrayList();
	/// <summary>
	/// The letter objects laid out by setCharacterTexture, in word order; the spotlight loops walk
	/// this list.
	/// </summary>
	ArrayList justLetterHolder = new ArrayList();
	/// <summary>
	/// Spotlights made by endingLetters, which only spotlightDestroyEnd removes.
	/// </summary>
	ArrayList endingSpotlight = new ArrayList();

    public TextAsset AnimationList = null;
    bool noError;
    Hashtable gameDataTable = null;
    Hashtable animationSheets = null;
    Hashtable character1 = null;

	
	/// <summary>
	/// Starts true, so idle does nothing until selctionChecker runs 3 s after addCharacter;
	/// selectAnimation and endingLetters set it again to pause idling.
	/// </summary>
	bool noobj=true;
	bool spotlightOn=false;
	bool animationPlaying=false;
	bool watchingEyes = false;
	bool eyeBlocker = false;
	bool lookEitherSideDelayer = false;

	private void Start()
	{
		// Keeps the x and z of the placed object but moves it to y -100.
		CharPosition = gameObject.transform.position;
		CharPosition.z=transform.position.z;
		CharPosition.y=-100;
		gameObject.transform.position=CharPosition;

		// character1 is only filled when the plist parses; idle reads its frame list from it.
		noError = PListManager.ParsePListFile(AnimationList.text, ref gameDataTable);
		if(noError)
		{
			character1 = (Hashtable)gameDataTable["WSB_Character1"];
		}
	}

	//to check whether he is selected
	void selctionChecker()
	{
		// Runs once, 3 s after addCharacter, and lets idle start working.
		noobj=false;
	}
	//making the character on world
	public void addCharacter()
	{
		// Clears the animation flags so a rebuilt character starts from rest.
		characterCheck = false;
		animationPlaying=false;
		watchingEyes = false;

		// The sprite sheets are registered before the sprites below ask for frames by name.
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(
			"CW_WordSoundBlending/Sprites/Characters/Character1/Character1_SelectData");

		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(
			"CW_WordSoundBlending/Sprites/Characters/Character1/Character1_idleData");

		character = Cocos2DExtensions.CreateSpriteWithFrameName(character, "character", idleFrameBody,
			"CW_WordSoundBlending/Sprites/Characters/Character1/Character1_idle", true, false);

		eyes = Cocos2DExtensions.CreateSpriteWithFrameName(eyes, "eyes", idleFrameEyes,
			"CW_WordSoundBlending/Sprites/Characters/Character1/Character1_Select", true, false);

		arms = Cocos2DExtensions.CreateSpriteWithFrameName(arms, "arms", idleFrameArms,
			"CW_WordSoundBlending/Sprites/Characters/Character1/Character1_Select", true, false);

		mouth = Cocos2DExtensions.CreateSpriteWithFrameName(mouth, "mouth", idleFrameMouth,
			"CW_WordSoundBlending/Sprites/Characters/Character1/Character1_Select", true, false);

		// Only the body and arms get this shader, and they are the two layers setCharacterTexture
		// tints.
		Cocos2DExtensions.SetShader(character,"Unlit/ColorAdd");
		Cocos2DExtensions.SetShader(arms,"Unlit/ColorAdd");

		// Each layer sits 50 units below the root; the different z values keep the four layers
		// from overlapping at the same depth.
		character.transform.parent=transform;
		character.transform.localPosition=new Vector3(0,-50,0);

		eyes.transform.parent=transform;
		eyes.transform.localPosition=new Vector3(0,-50,1);

		arms.transform.parent=transform;
		arms.transform.localPosition=new Vector3(0,-50,1);

		mouth.transform.parent=transform;
		mouth.transform.localPosition=new Vector3(0,-50,-1);

		Invoke("selctionChecker",3);		
		// The int overload of Random.Range excludes the upper bound, so the first idle comes after
		// 10 or 11 s and later ones every 8 to 11 s. Both values are drawn once per call.
		InvokeRepeating("idle",Random.Range(10,12),Random.Range(8,12));
	}

	private void Update()
	{

	}


	public override void trayEffect(GameObject ob,int iterationNo,int totalChar)
	{       
		// The glare starts 15 units right of the Stage child, at z -20, and slides in local x to
		// the tray width divided by 1.1 (a width of 110 gives x 100) over 2 s.
		GameObject tray = this.gameObject.transform.FindChild("Stage").gameObject;
		Vector3 setEffectPos = tray.transform.localPosition;
		setEffectPos.z = -20;
		setEffectPos.x = setEffectPos.x+15;
		
		
		GameObject StageGlare = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/StageGlareObj")) as GameObject;
		StageGlare.transform.parent = this.gameObject.transform;
		StageGlare.transform.localPosition = setEffectPos;
		
		// destroyTray reads this list by position: 0 the passed object, 1 the glare, 2 the
		// iteration number, 3 the total.
		ArrayList obj = new ArrayList();		
		obj.Add(ob);
		obj.Add(StageGlare);
		obj.Add(iterationNo);
		obj.Add(totalChar);
		
		iTween.MoveTo(StageGlare, iTween.Hash("islocal",true,"x", tray.renderer.bounds.size.x/1.1f, "time", 2f, "easetype", iTween.EaseType.linear, "onComplete", "destroyTray", "oncompleteparams", obj, "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Destroys the glare and, for every iteration but the last, hands the object on to the
	/// controller's trayEffectMain. With a total of 2 only iteration 1 passes it on; with any other
	/// total, iterations 1 and 2 pass it on and 3 does not. Iteration numbers outside these cases
	/// leave the glare in place.
	/// </summary>
	void destroyTray(ArrayList Obj)
	{		
		GameObject obj = (GameObject)Obj[0];
		int iterationNumber = (int)Obj[2];
		int totalChar = (int) Obj[3];
		
		if(totalChar==2)
		{
			if(iterationNumber == 1)
			{
				Camera.main.GetComponent<CW_WSBGameController>().trayEffectMain(obj);
				Destroy((GameObject)Obj[1]);
			}
			else if(iterationNumber==2)
			{
				Destroy((GameObject)Obj[1]);
			}
		}
		else
		{
			if(iterationNumber == 1)
			{
				Camera.main.GetComponent<CW_WSBGameController>().trayEffectMain(obj);
				Destroy((GameObject)Obj[1]);
			}
			else if(iterationNumber==2)
			{
				Camera.main.GetComponent<CW_WSBGameController>().trayEffectMain(obj);
				Destroy((GameObject)Obj[1]);
			}
			else if(iterationNumber==3)
			{
				Destroy((GameObject)Obj[1]);
			}
		}
		
	}
	
	public override void setCharacterTexture(string importedLetter, string colors)
	{
		addCharacter();
		int initialiseSpace = 0;
		float setPos = 0f;

		ArrayList arrayHolderCordinates = new ArrayList();
		arrayHolderCordinates.Add(0f);
		
		// colors must hold at least three comma-separated 0–255 values; "255,128,0" gives a tint
		// of (1, about 0.502, 0) with alpha 0.
		string[] split=colors.Split(',');
		ArrayList colorValues = new ArrayList();
		foreach(string s in split)
			colorValues.Add(s);


		float redColor = CW_WSBConstants.GetAsFloat((string)colorValues[0]);
		float greenColor = CW_WSBConstants.GetAsFloat((string)colorValues[1]);
		float blueColor = CW_WSBConstants.GetAsFloat((string)colorValues[2]);

		character.renderer.material.SetColor("_Tint", new Color(redColor/255, greenColor/255, blueColor/255,0));
		character.renderer.material.SetColor("_Color", new Color(1,1,1,1));

		arms.renderer.material.SetColor("_Tint", new Color(redColor/255, greenColor/255, blueColor/255,0));
		arms.renderer.material.SetColor("_Color", new Color(1,1,1,1));



		// The holder gets the character1Anim clip, which idle plays so the letters move along with
		// the body frames.
		tempLettersHolder = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer")) as GameObject;
		tempLettersHolder.AddComponent("Animation");
		tempLettersHolder.animation.AddClip((AnimationClip)LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Animations/character1Anim"), "character1Anim");
		importedLetterGlobal = importedLetter;
		
		
		tempLettersHolder.transform.parent = gameObject.transform;
		tempLettersHolder.transform.localPosition = new Vector3(tempLettersHolder.transform.localPosition.x, -60, tempLettersHolder.transform.localPosition.z);
		

		char[] lett = importedLetter.ToCharArray();
		ArrayList letterHolder = new ArrayList();
		
		setPos = 0;
		
		
		foreach(char let in lett)
		{
			downLetter = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource ("CW_WordSoundBlending/Prefabs/LetterObj")) as GameObject;
			downLetter.transform.parent =  gameObject.transform;
			downLetter.name = let.ToString();		
			downLetter.GetComponent<TextMesh>().text = let.ToString();
			// This running width is overwritten before use; the second loop does the real layout.
			setPos = (setPos + downLetter.renderer.bounds.size.x);
			letterHolder.Add(downLetter);
			
		}
		
		
		
		// Letters are laid left to right from world x 0: arrayHolderCordinates starts at [0], and
		// each letter is placed at the last entry and then appends x plus its width. Widths 10 and
		// 12 give x 0 and 10, with 22 added for a next letter.
		foreach(GameObject dL in letterHolder)
		{
			float setbeforeY = -30;
			
			setPos = (float)arrayHolderCordinates[initialiseSpace];
			dL.transform.position = new Vector3(setPos ,dL.transform.position.y + setbeforeY ,dL.transform.position.z);
			
			arrayHolderCordinates.Add(setPos + dL.renderer.bounds.size.x);
			
			justLetterHolder.Add(dL);
			
			// Reparented only after its world position is set, so the layout in world space is
			// kept.
			dL.transform.parent = tempLettersHolder.transform;
			
			initialiseSpace++;
		}		
	}
	
	public override void idle()
	{
		// noobj, idleAnim, animationPlaying and watchingEyes each block a new idle, so repeated
		// timer ticks do nothing while the character is selected or already moving.
		if(noobj == true)
		{
			return;
		}	
		if(idleAnim == true)
		{
			return;
		}
		if(animationPlaying == false && watchingEyes == false)
		{
			// The plist value is a comma list of frame suffixes; "01,02" becomes
			// CW_SB_Character1_Idle_Body_01.png and CW_SB_Character1_Idle_Body_02.png.
			string array = (string) character1 ["CW_SB_Character1_Idle_Body_"];
			
			string[] split = array.Split(',');
			
			List<string> cArray = new List<string>();
			
			foreach(string s in split)
			{
				cArray.Add("CW_SB_Character1_Idle_Body_" + s + ".png");
			}
			
			
			// The other three layers are blanked while the body frames play and come back in
			// changeMaterial.
			Cocos2DExtensions.SetSpriteFrameWithName(eyes, "SoundBlending_Character1_blank_iPad-hd.png", true);
			Cocos2DExtensions.SetSpriteFrameWithName(arms, "SoundBlending_Character1_blank_iPad-hd.png", true);
			Cocos2DExtensions.SetSpriteFrameWithName(mouth, "SoundBlending_Character1_blank_iPad-hd.png", true);

			// Stays true until changeMaterial, which AnimateWithFrames calls back when the frames
			// finish.
			idleAnim = true;
			tempLettersHolder.animation.Play("character1Anim");//needs to be in sync
			tempLettersHolder.animation.wrapMode=WrapMode.Once;
			CW_WSBSoundManager.getSoundManager().characterIdleSound(1);
			
			Cocos2DExtensions.AnimateWithFrames(character,cArray , 30f, true,1.0F,changeMaterial);
		}
	}
	
	
	/// <summary>
	/// Shared reset: stops the body frame animation, sets the idle frames, removes skew and clears
	/// animationPlaying, idleAnim and eyeBlocker. watchingEyes is left for the return methods to
	/// clear. Each skew chain calls it once per layer, four times in all, and a repeat call leaves
	/// the same state.
	/// </summary>
	public override void changeMaterial()
	{
		Cocos2DExtensions.StopFrameAnimation(character,false);
		Cocos2DExtensions.SetSpriteFrameWithName(character,idleFrameBody, true);
		Cocos2DExtensions.SetSpriteFrameWithName(eyes, idleFrameEyes, true);
		Cocos2DExtensions.SetSpriteFrameWithName(arms, idleFrameArms, true);
		Cocos2DExtensions.SetSpriteFrameWithName(mouth, idleFrameMouth, true);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(character);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(eyes);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(arms);
		Cocos2DExtensions.resetSkewMeshBackToDefaultMesh(mouth);


		animationPlaying = false;
		idleAnim = false;

		eyeBlocker = false;
		
	}
	
	/// <summary>
	/// discriminator 1 tilts all layers to +0.25, any other value to -0.25. After 0.7 s each layer
	/// settles through -0.03, 0.014 and -0.007 (signs flipped for the negative side) over 0.4, 0.4
	/// and 0.7 s before changeMaterial.
	/// </summary>
	public override void skew(int discriminator)
	{
		animationPlaying=true;
		// Blocks lookEitherSide until changeMaterial clears it at the end of the settle.
		eyeBlocker = true;
		

		if(discriminator==1)
		{
			Cocos2DExtensions.skewXSpriteTo(character, 0.25f);
			Invoke("character2Pos", 0.7f);	

			Cocos2DExtensions.skewXSpriteTo(eyes, 0.25f);
			Invoke("eyes2", 0.7f);	

			Cocos2DExtensions.skewXSpriteTo(mouth, 0.25f);
			Invoke("mouth2", 0.7f);

			Cocos2DExtensions.skewXSpriteTo(arms,0.25f );
			Invoke("arms2", 0.7f);	
		}

		else
		{
			Cocos2DExtensions.skewXSpriteTo(character, -0.25f);
			Invoke("character2neg", 0.7f);	
			
			Cocos2DExtensions.skewXSpriteTo(eyes, -0.25f);
			Invoke("eyes2neg", 0.7f);	
			
			Cocos2DExtensions.skewXSpriteTo(mouth, -0.25f);
			Invoke("mouth2neg", 0.7f);
			
			Cocos2DExtensions.skewXSpriteTo(arms,-0.25f );
			Invoke("arms2neg", 0.7f);	
		}

	}

	void character2Pos()
	{
		// First step of the body settle after the positive tilt; the eyes, mouth and arms chains
		// below run the same steps in parallel.
		Cocos2DExtensions.AnimateSkewTo(character,-0.03f,0f,0.4f,character3);
	}

	void character3()
	{
		Cocos2DExtensions.AnimateSkewTo(character,0.014f,0f,0.4f,character4);
	}

	void character4()
	{
		Cocos2DExtensions.AnimateSkewTo(character,-0.007f,0f,0.7f, changeMaterial);
	}

	void eyes2()
	{
		Cocos2DExtensions.AnimateSkewTo(eyes,-0.03f,0f,0.4f,eyes3);
	}

	void eyes3()
	{
		Cocos2DExtensions.AnimateSkewTo(eyes,0.014f,0f,0.4f,eyes4);
	}

	void eyes4()
	{
		Cocos2DExtensions.AnimateSkewTo(eyes,-0.007f,0f,0.7f,changeMaterial);
	}

	void mouth2()
	{
		Cocos2DExtensions.AnimateSkewTo(mouth,-0.03f,0f,0.4f,mouth3);
	}

	void mouth3()
	{
		Cocos2DExtensions.AnimateSkewTo(mouth,0.014f,0f,0.4f,mouth4);
	}

	void mouth4()
	{
		Cocos2DExtensions.AnimateSkewTo(mouth,-0.007f,0f,0.7f,changeMaterial);
	}
 
	void arms2()
	{
		Cocos2DExtensions.AnimateSkewTo(arms,-0.03f,0f,0.4f,arms3);
	}

	void arms3()
	{
		Cocos2DExtensions.AnimateSkewTo(arms,0.014f,0f,0.4f,arms4);
	}

	void arms4()
	{
		Cocos2DExtensions.AnimateSkewTo(arms,-0.007f,0f,0.7f,changeMaterial);
	}

	void character2neg()
	{
		// Mirror of character2Pos for the negative tilt.
		Cocos2DExtensions.AnimateSkewTo(character,0.03f,0f,0.4f,character3POsneg);
	}

	void character3POsneg()
	{
		Cocos2DExtensions.AnimateSkewTo(character,-0.014f,0f,0.4f,character4neg);
	}

	void character4neg()
	{
		Cocos2DExtensions.AnimateSkewTo(character,0.007f,0f,0.7f,changeMaterial);
	}

	void eyes2neg()
	{
		Cocos2DExtensions.AnimateSkewTo(eyes,0.03f,0f,0.4f,eyes3neg);
	}

	void eyes3neg()
	{
		Cocos2DExtensions.AnimateSkewTo(eyes,-0.014f,0f,0.4f,eyes4neg);
	}

	void eyes4neg()
	{
		Cocos2DExtensions.AnimateSkewTo(eyes,0.007f,0f,0.7f,changeMaterial);
	}

	void mouth2neg()
	{
		Cocos2DExtensions.AnimateSkewTo(mouth,0.03f,0f,0.4f,mouth3neg);
	}

	void mouth3neg()
	{
		Cocos2DExtensions.AnimateSkewTo(mouth,-0.014f,0f,0.4f,mouth4neg);
	}

	void mouth4neg()
	{
		Cocos2DExtensions.AnimateSkewTo(mouth,0.007f,0f,0.7f,changeMaterial);
	}
 
	void arms2neg()
	{
		Cocos2DExtensions.AnimateSkewTo(arms,0.03f,0f,0.4f,arms3neg);
	}

	void arms3neg()
	{
		Cocos2DExtensions.AnimateSkewTo(arms,-0.014f,0f,0.4f,arms4neg);
	}

	void arms4neg()
	{
		Cocos2DExtensions.AnimateSkewTo(arms,0.007f,0f,0.7f,changeMaterial);
	}

	
	//the second funcation starting when character is clicked 
	public override void selectAnimation(ArrayList myArray, string completeWord,int discriminator, int parentDiff, string firstHalf)
	{
		// The reset runs before the spotlightOn check, so a repeat call with spotlights already
		// shown still stops any animation.
		Cocos2DExtensions.StopFrameAnimation(character,false);
		changeMaterial();
		
		//we check all the childeren one by one and see if there is something that need to be hoghlighted
		if(spotlightOn)
			return;
		
		noobj=true;
		Cocos2DExtensions.SetSpriteFrameWithName(eyes, "SoundBlending_Character1_eyesUp01_iPad-hd.png", true);
		characterCheck = true;
		GameObject ff;
		int letTer = 0;

		// letTer is the first index into myArray used as a target, chosen from the left-collision
		// flag and parentDiff; with firstHalf "ca" a non-zero start is 2. myArray needs at least
		// letTer plus the letter count entries.
		if(CW_WSBleftCollider1.hasCollidedFromLeft==true && discriminator == 2)
		{
			if(parentDiff == 1)
			{
				letTer = firstHalf.Length;	

			}
			else
			{
				letTer = 0;
			}
		}
		else
		{
			if(parentDiff == 1)
			{
				letTer = 0;
			}
			else
			{
				letTer = firstHalf.Length;
			}

		}

		
		foreach(GameObject letter in justLetterHolder)
		{
			spotlight = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight")) as GameObject;

			if(discriminator == 1)
			{
				// With discriminator 1 the target is a copy of the letter, scaled by 12 and set
				// 390 units above it, so the spotlight points straight up.
				ff =  Instantiate(letter) as GameObject;
				ff.GetComponent<TextMesh>().color = new Color(255, 255, 255, 255);
				letter.GetComponent<TextMesh>().color = new Color(255, 255, 255, 255);
				ff.transform.localScale = new Vector3(12,12,1);
				ff.transform.parent = letter.transform;
			}
			else
			{
				 ff = myArray[letTer] as GameObject;
				letter.GetComponent<TextMesh>().color = new Color(255, 255, 255, 255);
			}

			float scalingFactor = spotlightFactor(letter);
			spotlight.transform.parent = letter.transform;
			Vector3 tempVector = spotlight.transform.localScale;
			spotlight.transform.localPosition = new Vector3(0,-5, -200);

			// The spotlight starts flat (y scale 0) and opens to (scalingFactor, 0.125, 1) in 0.1
			// s.
			spotlight.transform.localScale = new Vector3(0.0625f,0, 0);

			iTween.ScaleTo(spotlight, iTween.Hash("scale", new Vector3(scalingFactor, 0.125f, 1), "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", this.gameObject));
				
			if(discriminator == 1)
			{
				ff.transform.position = new Vector3(letter.transform.position.x, letter.transform.position.y+390,letter.transform.position.z);
			}
			

			float dy = letter.transform.position.y - ff.transform.position.y;
			float dx = letter.transform.position.x - ff.transform.position.x;
			
			// Atan2 in degrees plus 90 turns the spotlight toward the target; a target straight
			// above gives dx 0 and negative dy, so -90 + 90 = 0 and no rotation.
			float angle = ((Mathf.Atan2(dy, dx))*180)/3.1415926535f;
			spotlight.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,angle+90));
			
			letTer++;

			// Spotlight and target go in as a pair, and unselectObj destroys both, including
			// targets taken from myArray.
			spotlightHolder.Add(spotlight);
			spotlightHolder.Add(ff);
		}
		
		spotlightOn = true;
		
		makeBubbles();

		if(discriminator == 1)
		{
			CW_WSBSoundManager.getSoundManager().singleLetter(importedLetterGlobal, completeWord);	
		}
	}
	//creating balloons when  highlited
	public void makeBubbles()
	{
		// Only one emitter exists at a time; it removes itself after 3 s.
		if (bubbler != null)
			Destroy(bubbler);
		
		bubbler = (GameObject)Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/tap_emit01"));
			bubbler.transform.parent = this.transform;
			bubbler.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z-50);
			Destroy(bubbler,3.0f);
	}
	
	//to change the color of the letter
	public override void unselectObj()
	{
		// Frames are reset only when no skew or side look is running, so unselection does not cut
		// those short.
		if(animationPlaying == false && watchingEyes == false)
		{
			changeMaterial();

			Cocos2DExtensions.SetSpriteFrameWithName(eyes, "SoundBlending_Character1_eyesMain01_iPad-hd.png", true);
		}
		

		// Lets idle resume and turns the letters back to black.
		noobj=false;
		
		foreach(GameObject letter in justLetterHolder)
		{
			letter.GetComponent<TextMesh>().color = new Color(0, 0, 0, 255);
		}
		
		foreach(GameObject spotLightOnChar in spotlightHolder)
		{
			Destroy(spotLightOnChar);
			// spotlightOn is cleared only inside the loop, so it stays set if the list is empty.
			spotlightOn = false;
		
		}
	}

	void sidelookDelayerFunc()
	{
		lookEitherSideDelayer = false;
	}

	public override void lookEitherSide(int discriminator)
	{
		// Ignored while a skew is running.
		if(eyeBlocker == true)
		{
			return;
		}

		lookEitherSideDelayer = true;

		// Blocks idle and the frame reset in unselectObj until the return method runs 1 s later.
		watchingEyes = true;
		Cocos2DExtensions.StopFrameAnimation(character,false);
		changeMaterial();

		// discriminator 2 looks right and leans to -0.03; any other value looks left and leans to
		// +0.03.
		if(discriminator == 2)
			{
				
				Cocos2DExtensions.SetSpriteFrameWithName(eyes, "SoundBlending_Character1_eyesRight01_iPad-hd.png", true);

				Cocos2DExtensions.AnimateSkewTo(character,-0.03f,0f,0.4f, null);				
				Cocos2DExtensions.AnimateSkewTo(eyes,-0.03f,0f,0.4f, null);				
				Cocos2DExtensions.AnimateSkewTo(mouth,-0.03f,0f,0.4f, null);
				Cocos2DExtensions.AnimateSkewTo(arms,-0.03f,0f,0.4f, null);

				Invoke("returnToNormalFlip", 1);
				
			}
		else
		{
				
			Cocos2DExtensions.SetSpriteFrameWithName(eyes, "SoundBlending_Character1_eyesLeft01_iPad-hd.png", true);

			Cocos2DExtensions.AnimateSkewTo(character, 0.03f, 0,0.4f,null);
			Cocos2DExtensions.AnimateSkewTo(eyes, 0.03f, 0,0.4f,null);
			Cocos2DExtensions.AnimateSkewTo(mouth, 0.03f, 0,0.4f,null);
			Cocos2DExtensions.AnimateSkewTo(arms, 0.03f, 0,0.4f,null);
		
			Invoke("returnToNormal", 1);
		}
	}

	/// <summary>
	/// Leans back by 0.025 the other way, and the arms' callback runs changeMaterial to restore the
	/// idle frames.
	/// </summary>
	void returnToNormalFlip()
	{
		watchingEyes = false;
		Cocos2DExtensions.AnimateSkewTo(character,0.025f,0f,0.4f,null);				
		Cocos2DExtensions.AnimateSkewTo(eyes,0.025f,0f,0.4f,null);				
		Cocos2DExtensions.AnimateSkewTo(mouth,0.025f,0f,0.4f,null);
		Cocos2DExtensions.AnimateSkewTo(arms,0.025f,0f,0.4f,changeMaterial);

		Invoke("sidelookDelayerFunc", 1.5f);
	}

	void returnToNormal()
	{
		watchingEyes = false;
		Cocos2DExtensions.AnimateSkewTo(character,-0.025f,0f,0.4f, null);				
		Cocos2DExtensions.AnimateSkewTo(eyes,-0.025f,0f,0.4f, null);				
		Cocos2DExtensions.AnimateSkewTo(mouth,-0.025f,0f,0.4f, null);
		Cocos2DExtensions.AnimateSkewTo(arms,-0.025f,0f,0.4f, changeMaterial);
		
		Invoke("sidelookDelayerFunc", 1.5f);
	}
	
	void eyesBack()
	{
		// Sets the eyes back to unit scale.
		eyes.transform.localScale = new Vector3(1,1,1);
	}
	
	/// <summary>
	/// Like the non-copy branch of selectAnimation, but targets come from myArray starting at
	/// countLength, and a StageGlare1 is added 5 units in front of the Stage. Spotlights go to
	/// endingSpotlight, and targets go to spotlightHolder.
	/// </summary>
	public override void endingLetters(ArrayList myArray, int countLength)
	{
		noobj=true;
		Cocos2DExtensions.SetSpriteFrameWithName(eyes, "SoundBlending_Character1_eyesUp01_iPad-hd.png", true);
		characterCheck = true;

		GameObject ff;
		GameObject tray = this.gameObject.transform.FindChild("Stage").gameObject;
		Vector3 trayVector = tray.transform.position;
		
		GameObject stage1 = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/StageGlare1")) as GameObject;
		stage1.transform.parent = tray.transform;
		stage1.transform.position = new Vector3(trayVector.x, trayVector.y, trayVector.z-5);
		
		foreach(GameObject letter in justLetterHolder)
		{			
			spotlight = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight")) as GameObject;
			
			ff = myArray[countLength] as GameObject;					
			letter.GetComponent<TextMesh>().color = new Color(255, 255, 255, 255);
			
			float scalingFactor = spotlightFactor(letter);
			spotlight.transform.parent = letter.transform;
			Vector3 tempVector = spotlight.transform.localScale;
			spotlight.transform.localPosition = new Vector3(0,-5, -200);
			
			spotlight.transform.localScale = new Vector3(0.0625f,0, 0);			
			iTween.ScaleTo(spotlight, iTween.Hash("scale", new Vector3(scalingFactor, 0.125f, 1), "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", this.gameObject));
			
			float dy = letter.transform.position.y - ff.transform.position.y;
			float dx = letter.transform.position.x - ff.transform.position.x;
			
			float angle = ((Mathf.Atan2(dy, dx))*180)/3.1415926535f;
			// Unlike selectAnimation this sets world rotation, so the parent letter's rotation is
			// not added.
			spotlight.transform.rotation = Quaternion.Euler(new Vector3(0f,0f,angle+90));
			
			endingSpotlight.Add(spotlight);
			spotlightHolder.Add(ff);
			countLength++;
		}
		
		spotlightOn = true;
	}
	
	public override void spotlightDestroyEnd()
	{
		// Destroys the spotlights from endingLetters; the list keeps the destroyed entries.
		foreach(GameObject spl in endingSpotlight)
		{
			Destroy(spl);
		}
	}


}
