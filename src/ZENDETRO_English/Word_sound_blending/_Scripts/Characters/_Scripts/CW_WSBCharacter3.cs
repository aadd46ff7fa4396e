/*
 * Drives one animated character in the word sound blending game: it builds the figure from six
 * layered sprites, tints it, lays out the letters it carries, and plays idle, swing, side-look and
 * selection animations with spotlights on those letters. setCharacterTexture must run before any
 * animation method, because it calls addCharacter, which creates the sprite layers and starts the
 * repeating idle timer. The flags notSelected, animationPlaying, watchingEyes, animationStopper,
 * eyeBlocker and the inherited idleAnim decide whether a new animation may start or must return
 * early. changeMaterial is the shared reset that every idle, swing and side-look ends in: it
 * restores the default frames, skew and depths and clears the busy flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class CW_WSBCharacter3 : CW_WSBCharacterMainScript
{
    /// <summary>
    /// The six sprite layers of the figure. They stay null until addCharacter creates them, and all
    /// are parented to this object.
    /// </summary>
    private GameObject character;
    private GameObject eyes;
    private GameObject arms;
    private GameObject mouth;
    private GameObject hair;
    private GameObject eyeLid;

    /// <summary>
    /// The current tap particle effect. makeBubbles destroys the previous one before making a new
    /// one, so at most one is alive.
    /// </summary>
    private GameObject bubbler;
    private GameObject spotlight;
    /// <summary>
    /// Parent of the letter objects. It also carries the character3Anim clip, which idle plays.
    /// </summary>
    private GameObject tempLettersHolder;

//  Animation Data >>
    private string idleFrameBody = "SoundBlending_Character3_body01_iPad-hd.png";
    /// <summary>
    /// Default frame names for each layer. changeMaterial and unselectObj put these back.
    /// </summary>
    private string idleFrameEyes = "SoundBlending_Character3_eyesMain01_iPad-hd.png";
    private string idleFrameArms = "SoundBlending_Character3_hands01_main01_iPad-hd.png";
    private string idleFrameMouth = "SoundBlending_Character3_mouth01_iPad-hd.png";
    private string idleFrameHair = "SoundBlending_Character3_hair01_iPad-hd.png";
    private string idleFrameeyeLid = "SoundBlending_Character3_eyesClose01_iPad-hd.png";
//------------------------------->>

	//Letter Holders
	ArrayList justLetterHolder = new ArrayList();
	/// <summary>
	/// spotlightHolder collects what selectAnimation and endingLetters create or target, and
	/// unselectObj destroys every entry, including objects taken from the caller's array.
	/// endingSpotlight holds only the spotlights made by endingLetters, which spotlightDestroyEnd
	/// removes.
	/// </summary>
	ArrayList spotlightHolder = new ArrayList();
	ArrayList endingSpotlight = new ArrayList();


//SelectionBools
	bool notSelected;
	bool spotlightOn;
	bool animationPlaying;
	bool watchingEyes;
	bool animationStopper;
	bool eyeBlocker;



//Char Anim Data
	public TextAsset AnimationList;
    /// <summary>
    /// gameDataTable is filled from the AnimationList plist. character3 holds its "WSB_Character3"
    /// sub-table and stays null when parsing fails.
    /// </summary>
    Hashtable gameDataTable;
    Hashtable animationSheets;
    Hashtable character3;
	bool noError;
	bool lookEitherSideDelayer;

    void Start()
    {
		// Keeps the current x and z but parks the character at y -100.
		CharPosition = gameObject.transform.position;
		CharPosition.z = gameObject.transform.position.z;
		CharPosition.y = -100.0f;
		gameObject.transform.position = CharPosition;

        // idle later reads the comma-separated idle frame numbers from character3.
        noError = PListManager.ParsePListFile(AnimationList.text,ref gameDataTable);
		if(noError){
		character3 = (Hashtable)gameDataTable["WSB_Character3"];
		}
	}

	/// <summary>
	/// Runs 3 s after addCharacter and lets idle play again.
	/// </summary>
	void selctionChecker ()
	{
		notSelected = false;		
	}
//----------------------------Character Building Functions----------------------------//
    public void addCharacter()
    {
        // The sprite frame data has to be registered before the frame names below can be looked
        // up.
        CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_WordSoundBlending/Sprites/Characters/Character3/Character3_SelectData");
        CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("CW_WordSoundBlending/Sprites/Characters/Character3/Character3_idleData");
		characterCheck = false;

		animationPlaying = false;
		watchingEyes = false;

		// The body comes from the idle sheet; the other five layers come from the select sheet.
		character = Cocos2DExtensions.CreateSpriteWithFrameName (character, "character", idleFrameBody, "CW_WordSoundBlending/Sprites/Characters/Character3/Character3_idle",true,false);
		eyes = Cocos2DExtensions.CreateSpriteWithFrameName (eyes, "eyes", idleFrameEyes, "CW_WordSoundBlending/Sprites/Characters/Character3/Character3_Select",true,false);
		arms = Cocos2DExtensions.CreateSpriteWithFrameName (arms, "arms", idleFrameArms, "CW_WordSoundBlending/Sprites/Characters/Character3/Character3_Select",true,false);
		mouth = Cocos2DExtensions.CreateSpriteWithFrameName (mouth, "mouth", idleFrameMouth, "CW_WordSoundBlending/Sprites/Characters/Character3/Character3_Select",true,false);
		hair = Cocos2DExtensions.CreateSpriteWithFrameName (hair, "hair", idleFrameHair, "CW_WordSoundBlending/Sprites/Characters/Character3/Character3_Select",true,false);
		eyeLid = Cocos2DExtensions.CreateSpriteWithFrameName (eyeLid, "eyeLid", idleFrameeyeLid, "CW_WordSoundBlending/Sprites/Characters/Character3/Character3_Select",true,false);
		
		// Only these four layers get the ColorAdd shader, and they are the four that
		// setCharacterTexture tints through _Tint.
		character.SetShader("Unlit/ColorAdd");
		arms.SetShader("Unlit/ColorAdd");
		hair.SetShader("Unlit/ColorAdd");
		eyeLid.SetShader("Unlit/ColorAdd");

		character.transform.parent = gameObject.transform;
		// The local z values set the layer order: mouth -1, body 0, eyes, arms and hair 1, eyelid
		// 2. lookEitherSide changes the eye and eyelid depths, and changeMaterial and eyesBack
		// restore them.
		character.transform.localPosition = new Vector3(0.0f,35.0f,0.0f);
		character.transform.localScale = new Vector3(1.19f,1.19f,1.0f);

		eyes.transform.parent = gameObject.transform;
		eyes.transform.localPosition = new Vector3(0.0f,38.0f,1.0f);
		eyes.transform.localScale = new Vector3(1.19f,1.19f,1.0f);

		arms.transform.parent = gameObject.transform;
		arms.transform.localPosition = new Vector3(0.0f,38.0f,1.0f);
		arms.transform.localScale = new Vector3(1.19f,1.19f,1.0f);

		mouth.transform.parent = gameObject.transform;
		mouth.transform.localPosition = new Vector3(0.0f,38.0f,-1.0f);
		mouth.transform.localScale = new Vector3(1.19f,1.19f,1.0f);

		hair.transform.parent = gameObject.transform;
		hair.transform.localPosition = new Vector3(0.0f,38.0f,1.0f);
		hair.transform.localScale = new Vector3(1.19f,1.19f,1.0f);

		eyeLid.transform.parent = gameObject.transform;
		eyeLid.transform.localPosition = new Vector3(0.0f,38.0f,2.0f);
		eyeLid.transform.localScale = new Vector3(1.19f,1.19f,1.0f);

		// With the integer overload of Random.Range the upper bound is excluded. idle therefore
		// first fires after 10 or 11 s, then repeats every 8 to 11 s, a rate chosen once here.
		Invoke ("selctionChecker",3.0f);
		InvokeRepeating ("idle", Random.Range (10, 12), Random.Range (8, 12));
    }


//----------------------------Animation Functions----------------------------//
//----------------------------Tray Effect----------------------------//
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Moves a glare effect across the "Stage" child. It starts at the stage's local position
    /// shifted 15 left and 20 toward -z, then moves over 2 s to local x = stage render width /
    /// 1.25; a width of 500 gives x 400. When the move ends, destroyTray runs.
    /// </summary>
    public override void trayEffect(GameObject ob,int iterationNo,int totalChar)
	{
		GameObject newASB = gameObject.transform.FindChild ("Stage").gameObject;
		Vector3 movingParticleObjetPos = newASB.transform.localPosition;
		movingParticleObjetPos.z = -20.0f;
		movingParticleObjetPos.x = movingParticleObjetPos.x-15.0f;
		GameObject lightningEffect = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/StageGlareObj"));

		lightningEffect.transform.parent = gameObject.transform;
		lightningEffect.transform.localPosition = movingParticleObjetPos;

		// destroyTray reads this list by index, so the order must stay: target, effect, iteration
		// number, total count.
		ArrayList parent = new ArrayList();
		parent.Add (ob);
		parent.Add (lightningEffect);
		parent.Add (iterationNo);
		parent.Add (totalChar);
		
		iTween.MoveTo (lightningEffect,iTween.Hash("islocal",true,"x",newASB.transform.renderer.bounds.size.x/1.25f,"time",2.0f,"easetype",iTween.EaseType.linear,"onComplete","destroyTray","oncompleteparams",parent,"oncompletetarget",gameObject)); 
    }
	
	/// <summary>
	/// Decides whether the game controller's tray effect goes on after this glare. With a total of
	/// 2, only discriminator 1 passes it on; with any other total, 1 and 2 pass it on and 3 does
	/// not. Any value outside these cases leaves the glare object undestroyed.
	/// </summary>
	void destroyTray(ArrayList Obj)
	{
		GameObject discriminatorGO = (GameObject)Obj[0];
		int discriminator = (int)Obj[2];
		int totalChar = (int)Obj[3];
		if(totalChar == 2){
			//if there are only two chracter then only one disriminator value will be send and that will be either 1 or 2
			if(discriminator == 1){
				CW_WSBGameController gc = Camera.main.GetComponent<CW_WSBGameController>();
				gc.trayEffectMain(discriminatorGO);
				Destroy((GameObject)Obj[1]);
			}else if(discriminator == 2){
				Destroy((GameObject)Obj[1]);
			}
		}else{
			//if there are 3 characters in the tray we will get any one of the 1,2 and 3 disriminatr values
			if(discriminator == 1){
				CW_WSBGameController gc = Camera.main.GetComponent<CW_WSBGameController>();
				gc.trayEffectMain(discriminatorGO);
				Destroy((GameObject)Obj[1]);
			}else if(discriminator == 2){
				CW_WSBGameController gc = Camera.main.GetComponent<CW_WSBGameController>();
				gc.trayEffectMain(discriminatorGO);
				Destroy((GameObject)Obj[1]);
			}else if(discriminator == 3){
				Destroy((GameObject)Obj[1]);
			}
		}
	}
//----------------------------Texture Functions----------------------------//
	public override void setCharacterTexture(string importedLetter, string colors)
	{
		
		// Creates the sprite layers first, so the tinting below has objects to work on.
		addCharacter();
		
		// value indexes FcounterLenghtContainer, which holds each letter's running left offset and
		// starts at 0.
		int value=0;
		float factor = 0.0f;
		ArrayList FcounterLenghtContainer = new ArrayList();
		FcounterLenghtContainer.Add((float)0);

		// colors is read as "R,G,B" on a 0–255 scale. With fewer than three comma-separated parts,
		// col[2] throws.
		string[] array = colors.Split(new char[] {',' } );
		ArrayList col = new ArrayList();
		foreach(string eachcolor in array)
		{
			col.Add(eachcolor);
		}

		float RedCol = CW_WSBConstants.GetAsFloat((string)col[0]);
		float GreenCol = CW_WSBConstants.GetAsFloat((string)col[1]);
		float BlueCol = CW_WSBConstants.GetAsFloat((string)col[2]);


		// The tint is scaled to 0–1 with alpha 0, and _Color stays white.
		character.renderer.material.SetColor("_Tint", new Color(RedCol/255.0f, GreenCol/255.0f, BlueCol/255.0f,0));
		character.renderer.material.SetColor( "_Color", new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );

		arms.renderer.material.SetColor("_Tint", new Color(RedCol/255.0f, GreenCol/255.0f, BlueCol/255.0f,0));
		arms.renderer.material.SetColor( "_Color", new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );

		hair.renderer.material.SetColor("_Tint", new Color(RedCol/255.0f, GreenCol/255.0f, BlueCol/255.0f,0));
		hair.renderer.material.SetColor( "_Color", new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );

		eyeLid.renderer.material.SetColor("_Tint", new Color(RedCol/255.0f, GreenCol/255.0f, BlueCol/255.0f,0));
		eyeLid.renderer.material.SetColor( "_Color", new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );

		// Sets the opening pose. changeMaterial, called 2 s later, replaces it.
		arms.SetSpriteFrameWithName ("SoundBlending_Character3_hover_hands_004_iPad-hd.png",true);
		mouth.SetSpriteFrameWithName("SoundBlending_Character3_mouth03_iPad-hd.png",true);

		// The clip is registered as "character3Anim" so that idle can play it by that name.
		tempLettersHolder = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterContainer"));
		(tempLettersHolder.AddComponent("Animation") as Animation).AddClip ((AnimationClip)LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Animations/character3Anim"),"character3Anim");
		
		importedLetterGlobal = importedLetter;

		tempLettersHolder.transform.parent = gameObject.transform;
		tempLettersHolder.transform.localPosition = new Vector3(tempLettersHolder.transform.localPosition.x,-50.0f,tempLettersHolder.transform.localPosition.z);

       	// First pass: one LetterObj per character, named and labelled with that character. The
       	// world widths are summed into counterLenght so the row can be centred.
       	char[] staArray = importedLetter.ToCharArray();
        ArrayList Parent1 = new ArrayList();
		float counterLenght = 0.0f;

		foreach(char eachLetter in staArray)
		{
			GameObject LetterHolder = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/LetterObj"));
			LetterHolder.transform.parent = gameObject.transform;
            LetterHolder.transform.name = eachLetter.ToString();
			LetterHolder.GetComponent<TextMesh>().text = eachLetter.ToString();
			counterLenght += LetterHolder.renderer.bounds.size.x;
			Parent1.Add(LetterHolder);
		}

		// Second pass centres the row: x = half the letter's width + the widths before it − half
		// the total. For widths 10, 20, 10 (total 40) this gives −15, 0 and 15. Each letter is
		// lifted 60 units. Reparenting after positioning keeps the world position.
		foreach(GameObject eachLa in Parent1)
		{   
			float YPos = 60.0f;

			factor = (float)FcounterLenghtContainer[value];

			Vector3 LPos = eachLa.transform.position;
			eachLa.transform.position = new Vector3((eachLa.renderer.bounds.size.x/2.0f)+factor-(counterLenght/2.0f),YPos+LPos.y,LPos.z);
			FcounterLenghtContainer.Add (eachLa.renderer.bounds.size.x+factor);

			justLetterHolder.Add(eachLa);
			eachLa.transform.parent = tempLettersHolder.transform;
			value++;
        }
		
		// Returns to the idle pose once the opening pose has shown for 2 s.
		Invoke("changeMaterial",2.0f);
	}
//----------------------------Idle Animation Functions----------------------------//
	void animationStopperDelayer ()
	{
		animationStopper = false;
	}

	/// <summary>
	/// Returns early while an idle is already running, while selected, during a swing, during a
	/// side look, or within 1 s of a selection. Otherwise it raises the body, blanks the other five
	/// layers, and plays the body frame sequence listed in the plist, the letter clip once, and the
	/// idle sound.
	/// </summary>
	public override void idle ()
	{
		if (idleAnim) {

						return;
				}
		if (notSelected) {

						return;
				}

		if (!animationPlaying) {

			if(watchingEyes){

				return;
			}
			if(animationStopper){

				return;
			}
            character.transform.localPosition = new Vector3(0.0f,70.0f,0.0f);
            string frameCount = (string)character3[ "CW_SB_Character3_Idle_Body1" ];
            string[] stringArray = frameCount.Split(new char[] {',' } );
            List<string> frameNames = new List<string>();
            foreach(string eachframe in stringArray)
            {
                // Each plist number becomes a frame name; "1,2" gives
                // CW_SB_Character3_Idle_Body1.png and CW_SB_Character3_Idle_Body2.png.
                frameNames.Add("CW_SB_Character3_Idle_Body"+eachframe+".png");
            }
		
			eyes.SetSpriteFrameWithName ("SoundBlending_Character3_blank_iPad-hd.png",true);
			arms.SetSpriteFrameWithName ("SoundBlending_Character3_blank_iPad-hd.png",true);
			mouth.SetSpriteFrameWithName ("SoundBlending_Character3_blank_iPad-hd.png",true);
			hair.SetSpriteFrameWithName ("SoundBlending_Character3_blank_iPad-hd.png",true);
			eyeLid.SetSpriteFrameWithName ("SoundBlending_Character3_blank_iPad-hd.png",true);
			
			// idleAnim stays set until changeMaterial, the frame animation's end callback, clears
			// it. This keeps the repeating timer from stacking idles.
			idleAnim = true;
			tempLettersHolder.animation.Play ("character3Anim", PlayMode.StopAll);
			tempLettersHolder.animation.wrapMode = WrapMode.Once;
            CW_WSBSoundManager.getSoundManager().characterIdleSound(3);
            character.AnimateWithFrames(frameNames, 30.0f,true,1.0f,changeMaterial);
			}
	}

	/// <summary>
	/// The shared reset. It stops the body frames, removes skew from all six layers, puts back the
	/// default positions of body, eyes and eyelid, restores the idle frames, and clears
	/// animationPlaying, idleAnim and eyeBlocker.
	/// </summary>
	public override void changeMaterial()
	{
		character.StopFrameAnimation(false);
		character.resetSkewMeshBackToDefaultMesh();
		eyes.resetSkewMeshBackToDefaultMesh ();
		arms.resetSkewMeshBackToDefaultMesh ();
		mouth.resetSkewMeshBackToDefaultMesh ();
		hair.resetSkewMeshBackToDefaultMesh ();
		eyeLid.resetSkewMeshBackToDefaultMesh ();
		
		character.transform.localPosition = new Vector3(0.0f,35.0f,0.0f);
		eyes.transform.localPosition = new Vector3(0.0f,38.0f,1.0f);
		eyeLid.transform.localPosition= new Vector3(0.0f,38.0f,2.0f);
		
		character.SetSpriteFrameWithName(idleFrameBody,true);
		eyes.SetSpriteFrameWithName (idleFrameEyes,true);
		arms.SetSpriteFrameWithName (idleFrameArms,true);
		mouth.SetSpriteFrameWithName (idleFrameMouth,true);
		hair.SetSpriteFrameWithName (idleFrameHair,true);
		eyeLid.SetSpriteFrameWithName (idleFrameeyeLid,true);

		animationPlaying = false;
		idleAnim = false;

		// Called directly, so eyeBlocker is cleared at once rather than after a delay.
		eyeBlockerDelayer();
	}

	void eyeBlockerDelayer ()
	{
		eyeBlocker = false;
	}

	/// <summary>
	/// Discriminator 1 leans right (+0.25 skew) and any other value leans left (−0.25). After 0.7 s
	/// each layer runs a damped three-step swing (e.g. −0.03, 0.014, −0.007 over 0.4, 0.4 and 0.7
	/// s) that ends in changeMaterial. The flags set first keep idle and lookEitherSide from
	/// starting mid-swing.
	/// </summary>
	public override void skew(int discriminator)
	{
		animationPlaying = true;
		eyeBlocker = true;
		if(discriminator == 1){
		character.skewXSpriteTo(0.25f);Invoke ("character2",0.7f);
		eyes.skewXSpriteTo(0.25f);Invoke ("eyes2",0.7f);
		mouth.skewXSpriteTo(0.25f);Invoke ("mouth2",0.7f);
		arms.skewXSpriteTo(0.25f);Invoke ("arms2",0.7f);
		hair.skewXSpriteTo(0.25f);Invoke ("hair2",0.7f);
		eyeLid.skewXSpriteTo(0.25f);Invoke ("eyeLid2",0.7f);
		}else{
		character.skewXSpriteTo(-0.25f);Invoke ("character2neg",0.7f);
		eyes.skewXSpriteTo(-0.25f);Invoke ("eyes2neg",0.7f);
		mouth.skewXSpriteTo(-0.25f);Invoke ("mouth2neg",0.7f);
		arms.skewXSpriteTo(-0.25f);Invoke ("arms2neg",0.7f);
		hair.skewXSpriteTo(-0.25f);Invoke ("hair2neg",0.7f);
		eyeLid.skewXSpriteTo(-0.25f);Invoke ("eyeLidneg2",0.7f);
            }
	}
    //-------------Positive Swing-----------------------------
	void character2()
	{
		// The first layer to finish its last step calls changeMaterial, which resets every layer;
		// so changeMaterial can run up to six times per swing.
		character.AnimateSkewTo(-0.03f,0f,0.4f,character3POs);
	}
	void character3POs()
	{
		character.AnimateSkewTo(0.014f,0f,0.4f,character4);
	}
	void character4()
	{
		character.AnimateSkewTo(-0.007f,0.0f,0.7f,changeMaterial);
	}
	void eyes2()
	{
		eyes.AnimateSkewTo(-0.03f,0f,0.4f,eyes3);
	}
	void eyes3()
	{
		eyes.AnimateSkewTo(0.014f,0f,0.4f,eyes4);
	}
	void eyes4()
	{
		eyes.AnimateSkewTo(-0.007f,0.0f,0.7f,changeMaterial);
	}
	void eyeLid2()
	{
		eyeLid.AnimateSkewTo(-0.03f,0f,0.4f,eyeLid3);
	}
	void eyeLid3()
	{
		eyeLid.AnimateSkewTo(0.014f,0f,0.4f,eyeLid4);
	}
	void eyeLid4()
	{
		eyeLid.AnimateSkewTo(-0.007f,0.0f,0.7f,changeMaterial);
	}
	void mouth2()
	{
		mouth.AnimateSkewTo(-0.03f,0f,0.4f,mouth3);
	}
	void mouth3()
	{
		mouth.AnimateSkewTo(0.014f,0f,0.4f,mouth4);
	}
	void mouth4()
	{
		mouth.AnimateSkewTo(-0.007f,0.0f,0.7f,changeMaterial);
	}
	void arms2()
	{
		arms.AnimateSkewTo(-0.03f,0f,0.4f,arms3);
	}
	void arms3()
	{
		arms.AnimateSkewTo(0.014f,0f,0.4f,arms4);
	}
	void arms4()
	{
		arms.AnimateSkewTo(-0.007f,0.0f,0.7f,changeMaterial);
	}
	void hair2()
	{
		hair.AnimateSkewTo(-0.03f,0f,0.4f,hair3);
	}
	void hair3()
	{
		hair.AnimateSkewTo(0.014f,0f,0.4f,hair4);
	}
	void hair4()
	{
		hair.AnimateSkewTo(-0.007f,0.0f,0.7f,changeMaterial);
	}
   // -------------Negative Swing-----------------------------
	void character2neg()
	{
		// Mirror of the positive chain: the same steps and times with the signs flipped.
		character.AnimateSkewTo(0.03f,0f,0.4f,character3POsneg);
	}
	void character3POsneg()
	{
		character.AnimateSkewTo(-0.014f,0f,0.4f,character4neg);
	}
	void character4neg()
	{
		character.AnimateSkewTo(0.007f,0.0f,0.7f,changeMaterial);
	}
	void eyes2neg()
	{
		eyes.AnimateSkewTo(0.03f,0f,0.4f,eyes3neg);
	}
	void eyes3neg()
	{
		eyes.AnimateSkewTo(-0.014f,0f,0.4f,eyes4neg);
	}
	void eyes4neg()
	{
		eyes.AnimateSkewTo(0.007f,0.0f,0.7f,changeMaterial);
	}
	void eyeLidneg2()
	{
		eyeLid.AnimateSkewTo(0.03f,0f,0.4f,eyeLidneg3);
	}
	void eyeLidneg3()
	{
		eyeLid.AnimateSkewTo(-0.014f,0f,0.4f,eyeLidneg4);
	}
	void eyeLidneg4()
	{
		eyeLid.AnimateSkewTo(0.007f,0.0f,0.7f,changeMaterial);
	}
	void mouth2neg()
	{
		mouth.AnimateSkewTo(0.03f,0f,0.4f,mouth3neg);
	}
	void mouth3neg()
	{
		mouth.AnimateSkewTo(-0.014f,0f,0.4f,mouth4neg);
	}
	void mouth4neg()
	{
		mouth.AnimateSkewTo(0.007f,0.0f,0.7f,changeMaterial);
	}
	void arms2neg()
	{
		arms.AnimateSkewTo(0.03f,0f,0.4f,arms3neg);
	}
	void arms3neg()
	{
		arms.AnimateSkewTo(-0.014f,0f,0.4f,arms4neg);
	}
	void arms4neg()
	{
		arms.AnimateSkewTo(0.007f,0.0f,0.7f,changeMaterial);
	}
	void hair2neg()
	{
		hair.AnimateSkewTo(0.03f,0f,0.4f,hair3neg);
	}
	void hair3neg()
	{
		hair.AnimateSkewTo(-0.014f,0f,0.4f,hair4neg);
	}
	void hair4neg()
	{
		hair.AnimateSkewTo(0.007f,0.0f,0.7f,changeMaterial);
	}
//----------------------------Letter Selection Functions----------------------------//

public override void selectAnimation (ArrayList myArray, string completeWord, int discriminator, int parentDiff, string firstHalf)
			{
			// Stops any idle and resets the pose, then marks the character selected. If spotlights
			// are already on, it stops there, so a second selection adds no more spotlights.
			character.StopFrameAnimation(false);
			changeMaterial();
			notSelected = true;
			if(spotlightOn){

					return;
			}
			
			// Blocks idle for 1 s through animationStopperDelayer.
			animationStopper = true;

			Invoke ("animationStopperDelayer",1.0f);

			eyes.SetSpriteFrameWithName ("SoundBlending_Character3_eyesUp01_iPad-hd.png",true);
			arms.SetSpriteFrameWithName ("SoundBlending_Character3_hands01_up_iPad-hd.png",true);
			mouth.SetSpriteFrameWithName ("SoundBlending_Character3_mouth03_iPad-hd.png",true);
			eyeLid.SetSpriteFrameWithName ("SoundBlending_Character3_blank_iPad-hd.png",true);
			
			eyes.transform.localPosition = new Vector3(0.0f,38.0f,1.0f);
			eyeLid.transform.localPosition= new Vector3(0.0f,38.0f,2.0f);

		// >> Assigning the state for character
			characterCheck = true;

		// >> Variable declaration
			GameObject toSpotlightOn;
			float YPosition = 0.0f;
		 	int loadingFromPosition = 0;


		// >> Check from where Particle Effect has to start on letter
			if(CW_WSBleftCollider1.hasCollidedFromLeft && discriminator == 2)
			{
				// loadingFromPosition is the index in myArray where spotlight targets begin.
				// Coming from the left with discriminator 2, parentDiff 1 starts at
				// firstHalf.Length; in every other case parentDiff 1 starts at 0. For firstHalf
				// "ca" the non-zero start is 2.
				if(parentDiff == 1)
				{
					loadingFromPosition = firstHalf.Length;
				}else{
					loadingFromPosition = 0;
				}		
			}else
			{
				if(parentDiff == 1){
					loadingFromPosition = 0;
				}else{
					loadingFromPosition = firstHalf.Length;
					}
			}

		// >> Arraylist declarations
			ArrayList values = new ArrayList();
			ArrayList letterPosition = new ArrayList();
			YPosition = -5.0f;
			// One spotlight per letter. With discriminator 1, the target is an enlarged copy of
			// the letter itself, placed at an x offset that starts at −5 and grows by 5 per
			// letter. Otherwise the target is myArray[loadingFromPosition], which advances per
			// letter, so myArray needs start + letter count entries.
			foreach(GameObject eachLetter in justLetterHolder)
			{		
					
					spotlight = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight"));

				if(discriminator == 1)
				{
					toSpotlightOn  = (GameObject)GameObject.Instantiate(eachLetter);
					toSpotlightOn.GetComponent<TextMesh>().color = new Color(255f,255f,255f,255f);
					eachLetter.GetComponent<TextMesh>().color = new Color(255f,255f,255f,255f);
					toSpotlightOn.transform.localScale = new Vector3(12.0f,12.0f,1.0f);
					toSpotlightOn.transform.parent = eachLetter.transform;
				}else{
					toSpotlightOn  = (GameObject)myArray[loadingFromPosition];	
					eachLetter.GetComponent<TextMesh>().color = new Color(255f,255f,255f,255f);
				}

					spotlight.transform.parent = eachLetter.transform;
					float factored = spotlightFactor(eachLetter);
				    spotlight.transform.localPosition = new Vector3(0.0f,-5.0f,-200.0f);
					spotlight.transform.localScale = new Vector3(0.0625f,0.0f,0.0f);
				    // The spotlight grows from a thin (0.0625, 0, 0) to (factored, 0.125, 1) in
				    // 0.1 s.
				    iTween.ScaleTo(spotlight,iTween.Hash("scale",new Vector3(factored,0.125f,1.0f),"time",0.1f, "easetype",iTween.EaseType.easeOutSine,"oncompletetarget",gameObject));

				if(discriminator == 1)
				{
					toSpotlightOn.transform.localPosition = new Vector3(YPosition,toSpotlightOn.transform.position.y - 7.0f,toSpotlightOn.transform.position.z);
				}
				Vector3 defaultPosLPos = eachLetter.transform.position;
				Vector3 defaultPosToSpotlightOn = toSpotlightOn.transform.position;
				float xValue = defaultPosLPos.x - defaultPosToSpotlightOn.x;
				float yValue = defaultPosLPos.y - defaultPosToSpotlightOn.y;   				    				
				// This is the angle in degrees of the vector from the target to the letter, plus
				// 90. A target straight below the letter gives 90 + 90 = 180. It is applied as a
				// rotation local to the letter.
				float fans =  (Mathf.Atan2(yValue,xValue)*180)/Mathf.PI;
				spotlight.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,fans+90));   				
    
				YPosition += 5.0f;
				
				loadingFromPosition++;

				spotlightHolder.Add(spotlight);
				spotlightHolder.Add(toSpotlightOn);
			}

			spotlightOn = true;
			makeBubbles();

			// The letter's sound plays only when discriminator is 1.
			if(discriminator == 1){

				CW_WSBSoundManager.getSoundManager().singleLetter(importedLetterGlobal,completeWord);
		}
	}

	/// <summary>
	/// Spawns the tap particles 50 units toward −z from the character. They destroy themselves
	/// after 3 s.
	/// </summary>
	public void makeBubbles()
	{
			if(bubbler)
			{
				Destroy(bubbler);
			}
			bubbler = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/ParticleEffects/tap_emit01"));
			bubbler.transform.parent = gameObject.transform;
			bubbler.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z-50.0f);
			Destroy(bubbler,3f);
	}

	public override void unselectObj ()
 	{

		// The pose is reset only when no swing or side look is running, so those can finish their
		// own reset.
		if(!animationPlaying && !watchingEyes){
			changeMaterial();
			eyes.SetSpriteFrameWithName (idleFrameEyes,true);
			arms.SetSpriteFrameWithName (idleFrameArms,true);
			mouth.SetSpriteFrameWithName (idleFrameMouth,true);
			eyeLid.SetSpriteFrameWithName (idleFrameeyeLid,true);
		}

		foreach(GameObject eachLetter in justLetterHolder)
		{
			// Letters go back to black. The loop then destroys every spotlight and target gathered
			// by selectAnimation and endingLetters.
			eachLetter.GetComponent<TextMesh>().color = new Color(0.0f,0.0f,0.0f,255f);
		}

		foreach(GameObject eachLetter in spotlightHolder)
		{
			Destroy(eachLetter);
			spotlightOn = false;
		}
		notSelected = false;
	}

//----------------------------Look Either Side Animation Functions----------------------------//
	void sidelookDelayerFunc()
	{
		lookEitherSideDelayer = false;
	}

public override void lookEitherSide(int discriminator)
	{
		Debug.Log(eyeBlocker);
		// Returns early while a swing is running (eyeBlocker). Otherwise watchingEyes stays set
		// until returnToNormal or returnToNormalFlip, which blocks idle and keeps unselectObj from
		// resetting the pose.
		if(eyeBlocker){

			return;
		}

		watchingEyes = true;
		
		lookEitherSideDelayer = true;

		character.StopFrameAnimation(false);
		changeMaterial();
		mouth.SetSpriteFrameWithName("SoundBlending_Character3_mouth03_iPad-hd.png",true);
		// Brings the eyes and eyelid in front of the other layers; eyesBack and changeMaterial
		// move them back.
		eyes.transform.localPosition = new Vector3(0.0f,38.0f,-2.0f);
		eyeLid.transform.localPosition = new Vector3(0.0f,38.0f,-1.0f);
		
		// Discriminator 2 looks right with a −0.03 lean (eyes −0.027) over 0.4 s. Any other value
		// looks left with the signs mirrored. Each side returns 1 s later.
		if(discriminator == 2)
		{
			arms.SetSpriteFrameWithName ("SoundBlending_Character3_hands01_right_iPad-hd.png",true);
			mouth.SetSpriteFrameWithName("SoundBlending_Character3_mouth03_iPad-hd.png",true);
			eyes.SetSpriteFrameWithName ("SoundBlending_Character3_eyesRight01_iPad-hd.png",true);
			eyeLid.SetSpriteFrameWithName ("SoundBlending_Character3_eyesCloseRight01_iPad-hd.png",true);
			character.AnimateSkewTo(-0.03f,0f,0.4f);
			eyes.AnimateSkewTo(-0.027f,0f,0.4f);
			eyeLid.AnimateSkewTo(-0.027f,0f,0.4f);
			mouth.AnimateSkewTo(-0.03f,0f,0.4f);
			arms.AnimateSkewTo(-0.03f,0f,0.4f);
			hair.AnimateSkewTo(-0.03f,0f,0.4f);
			Invoke ("returnToNormalFlip", 1.0f);
		}else{
			arms.SetSpriteFrameWithName ("SoundBlending_Character3_hands01_left_iPad-hd.png",true);
			eyes.SetSpriteFrameWithName ("SoundBlending_Character3_eyesLeft01_iPad-hd.png",true);
			eyeLid.SetSpriteFrameWithName ("SoundBlending_Character3_eyesCloseLeft01_iPad-hd.png",true);
			mouth.SetSpriteFrameWithName("SoundBlending_Character3_mouth03_iPad-hd.png",true);
			character.AnimateSkewTo(0.03f,0f,0.4f);
			eyes.AnimateSkewTo(0.027f,0f,0.4f);
			eyeLid.AnimateSkewTo(0.027f,0f,0.4f);
			mouth.AnimateSkewTo(0.03f,0f,0.4f);
			arms.AnimateSkewTo(0.03f,0f,0.4f);
			hair.AnimateSkewTo(0.03f,0f,0.4f);
			Invoke ("returnToNormal", 1.0f);
		}
	}

	/// <summary>
	/// If a selection happened during the look, it resets at once and skips the swing back.
	/// Otherwise it leans +0.025 over 0.4 s, with hair's callback ending in changeMaterial.
	/// </summary>
	void returnToNormalFlip()
	{
		watchingEyes = false;
		if(notSelected)
		{
			changeMaterial();
			return;
		}
		character.AnimateSkewTo(0.025f,0f,0.4f);
		eyes.AnimateSkewTo(0.025f,0f,0.4f);
		eyeLid.AnimateSkewTo(0.025f,0f,0.4f);
		mouth.AnimateSkewTo(0.025f,0f,0.4f);
		arms.AnimateSkewTo(0.025f,0f,0.4f);
		hair.AnimateSkewTo(0.025f,0f,0.4f,changeMaterial);
		// Sets the default eye and eyelid depths again 1.5 s later.
		Invoke ("eyesBack",1.5f);
	}

	/// <summary>
	/// Left-look counterpart of returnToNormalFlip, leaning −0.025.
	/// </summary>
	void returnToNormal()
	{
		watchingEyes = false;
		if(notSelected)
		{
			changeMaterial();
			return;
		}
		character.AnimateSkewTo(-0.025f,0f,0.4f);
		eyes.AnimateSkewTo(-0.025f,0f,0.4f);
		eyeLid.AnimateSkewTo(-0.025f,0f,0.4f);
		mouth.AnimateSkewTo(-0.025f,0f,0.4f);
		arms.AnimateSkewTo(-0.025f,0f,0.4f);
		hair.AnimateSkewTo(-0.025f,0f,0.4f,changeMaterial);
		Invoke ("eyesBack",1.5f);
	}

	void eyesBack()
	{
		eyes.transform.localPosition = new Vector3(0.0f,38.0f,1.0f);
		eyeLid.transform.localPosition= new Vector3(0.0f,38.0f,2.0f);
	}

public override void endingLetters (ArrayList myArray, int countLength)
		{
			// Ending state: marks the character selected, sets the raised-arms pose, and lays a
			// second glare 5 units toward −z on the Stage.
			notSelected = true;
			character.transform.localPosition = new Vector3(0.0f,35.0f,0.0f);
			eyes.transform.localPosition = new Vector3(0.0f,38.0f,1.0f);
			eyeLid.transform.localPosition = new Vector3(0.0f,38.0f,2.0f);

			eyes.SetSpriteFrameWithName ("SoundBlending_Character3_eyesUp01_iPad-hd.png",true);
			arms.SetSpriteFrameWithName ("SoundBlending_Character3_hands01_up_iPad-hd.png",true);
			mouth.SetSpriteFrameWithName ("SoundBlending_Character3_mouth03_iPad-hd.png",true);
			eyeLid.SetSpriteFrameWithName ("SoundBlending_Character3_blank_iPad-hd.png",true);

			characterCheck = true;

			GameObject toSpotlightOn;
			float YPosition = 0.0f;
		ArrayList values = new ArrayList();
		ArrayList letterPosition = new ArrayList();

		GameObject newASB = gameObject.transform.FindChild ("Stage").gameObject;
		Vector3 movingParticleObjetPos = newASB.transform.position;
		GameObject lightningEffect = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/StageGlare2"));
		lightningEffect.transform.parent = newASB.transform;
		lightningEffect.transform.position = new Vector3(movingParticleObjetPos.x,movingParticleObjetPos.y,movingParticleObjetPos.z-5.0f);
		
		// Each letter gets a spotlight aimed at myArray[countLength], and countLength advances
		// once per letter. Unlike selectAnimation, the rotation is set in world space and there is
		// no early return when spotlights are already on.
		foreach(GameObject eachLetter in justLetterHolder)
		{

					spotlight = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_WordSoundBlending/Prefabs/spotlight"));							
					toSpotlightOn  = (GameObject)myArray[countLength];	
					eachLetter.GetComponent<TextMesh>().color = new Color(255f,255f,255f,255f);

					spotlight.transform.parent = eachLetter.transform;
					float factored = spotlightFactor(eachLetter);
				    spotlight.transform.localPosition = new Vector3(0.0f,-5.0f,-200.0f);
					spotlight.transform.localScale = new Vector3(0.0625f,0.0f,0.0f);
				    iTween.ScaleTo(spotlight,iTween.Hash("scale",new Vector3(factored,0.125f,1.0f),"time",0.1f, "easetype",iTween.EaseType.easeOutSine,"oncompletetarget",gameObject));

				    				
				Vector3 defaultPosLPos = eachLetter.transform.position;
				Vector3 defaultPosToSpotlightOn = toSpotlightOn.transform.position;
				float xValue = defaultPosLPos.x - defaultPosToSpotlightOn.x;
				float yValue = defaultPosLPos.y - defaultPosToSpotlightOn.y;   				    				
				float fans =  (Mathf.Atan2(yValue,xValue)*180)/Mathf.PI;
				spotlight.transform.rotation= Quaternion.Euler(new Vector3(0.0f,0.0f,fans+90));   

				countLength ++;
				

				// Targets go to spotlightHolder, for unselectObj to destroy, while spotlights go
				// to endingSpotlight, for spotlightDestroyEnd.
				spotlightHolder.Add(toSpotlightOn);
				endingSpotlight.Add(spotlight);
				}

			spotlightOn = true;
		}

		public override void spotlightDestroyEnd ()
		{
			// Destroys only the spotlights made by endingLetters; their targets stay in
			// spotlightHolder.
			foreach(GameObject eachLetter in endingSpotlight)
			{
				Destroy(eachLetter);
			}
		}
}
