/*
 * Defines a letter-carrying character that the game scene places on a wire, checks dropped letters
 * against, and animates. A subclass's createCharacterWithAlphabet sets alphabet and characterName
 * and then calls loadCharacterSheets. That call finds the Alphabet children, fetches
 * mainSceneScript from the main camera and starts the blink and wing timers, and the other methods
 * rely on those references. compareAplhabets tests a drop point against the body area and reports
 * a right or wrong answer back to the scene. Every animation is a chain of iTween tweens with
 * staggered delays, and later steps such as glow, particles and removal are scheduled by name
 * through Invoke.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CW_PS_Character : MonoBehaviour {

	public string spriteSheetPath = "CW_PuzzleSpelling/Sprites/Characters/";

	public CW_PS_GameScene mainSceneScript;
	public int legPositionX;
	public string alphabet;
	public int currentFrame;
	public bool isGuessed;
	public string characterName;
	
	GameObject eyeLid;
	GameObject wings;

	Hashtable animations;

	public string idleFrameEyeLidNumber;

	public Vector3 actualPosition;
	public Vector3 actualRotation;
	public bool isUpperCharacter;
	bool isWingedCharacter;
	public string belongToWord; 
	bool characterOnTheWire;

	GameObject alphabetObj, alphabetGlowObj;
	GameObject lastParticles;

	float scaleFactor = 1;


	/// <summary>
	/// Does nothing in the base class; the Chicken subclass fills in its fields here and then calls
	/// loadCharacterSheets.
	/// </summary>
	public virtual void createCharacterWithAlphabet (string alp){}	

	/// <summary>
	/// The base class returns null; compareAplhabets passes whatever comes back straight to
	/// playCharacterSoundEffect.
	/// </summary>
	public virtual string getCharacterSound(){ return null; }

	/* BASIC UTILITY */
	public GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;  
		
		// Casts up to 10000 units and returns the object of the first collider hit, or null if the
		// ray hits nothing.
		if(Physics.Raycast(ray, out hit, 10000)) 
		{
			return hit.collider.gameObject;
		} else {
			return null;
		}
	}
	/// <summary>
	/// Finds where the camera ray crosses the plane z = 0, at distance -origin.z / direction.z; for
	/// example, origin z -10 and direction z 1 give distance 10.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float distance = - ray.origin.z / ray.direction.z;
		return ray.GetPoint(distance);
		
	}

	void deactivateSelf(){
		Destroy(gameObject);
	}

	/// <summary>
	/// Only x and y are scaled, and z stays 1. alphabetflyOutWithDelay and characterYesAction read
	/// scaleFactor later.
	/// </summary>
	public void resetScale(float scaling){

		scaleFactor = scaling;
		gameObject.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);
	}

	public Vector3 compareAplhabets ( Vector3 dragEndPos, string selectedAlphabet) {

		float charPosX = gameObject.transform.position.x;
		float charPosY = gameObject.transform.position.y;

		// Despite their names, halfWidth is a quarter of Body's local x scale and halfHeight is
		// 1.5 times its y scale.
		float halfWidth = transform.FindChild("Body").transform.localScale.x/4;
		float halfHeight = transform.FindChild("Body").transform.localScale.y * 1.5f;		

		// The test point moves away from the origin by a third of y; for example, y -300 becomes
		// -400.
		charPosY += gameObject.transform.position.y / 3;  //Character's center pos is below bodycenter
		bool hitCharacter = false;

		// For a character below the origin, the drop must fall in the band above the test point.
		// For one above the origin, it must fall in the band below it.
		if(charPosY < 0){
			if(dragEndPos.x < charPosX + halfWidth && dragEndPos.x > charPosX - halfWidth && 
			   dragEndPos.y < charPosY + halfHeight && dragEndPos.y > charPosY ){
				hitCharacter =  true;
			}
		}
		else {
			if(dragEndPos.x < charPosX + halfWidth && dragEndPos.x > charPosX - halfWidth && 
			   dragEndPos.y < charPosY && dragEndPos.y > charPosY - halfHeight ){
				hitCharacter =  true;
			}
		}

		if(hitCharacter){

			// isGuessed makes each character accept its letter only once. On a match, the letter's
			// world position is returned, and every other outcome returns the zero vector.
			if(alphabet == selectedAlphabet && isGuessed == false) {				
				isGuessed = true;

				// The glow and the smile start 0.15 s after the match, while the scene responds at
				// once.
				Invoke("alphabetGlow", 0.15f);				
				Invoke("characterSmile", 0.15f);
				mainSceneScript.respondToRightAnswer(gameObject);
				
				mainSceneScript.playCharacterSoundEffect(getCharacterSound());


				return alphabetObj.transform.position;
			}
			else if(isGuessed == false) {	
				mainSceneScript.respondToWrongAnswer(selectedAlphabet);
				characterWrongAnim();
			}
		}
		return new Vector3(0f, 0f, 0f);
	}

	public void characterSmile(){

		GameObject m = transform.FindChild("Mouth").gameObject;
		
		float scaleX = m.transform.localScale.x;
		// The second tween waits 0.6 s, until the first has widened the mouth to 1.5 times its
		// width, and then shrinks it back to its starting width.
		iTween.ScaleTo(m, iTween.Hash("time", 0.6f, "x", scaleX*1.5f, "easetype", iTween.EaseType.easeOutSine));
		iTween.ScaleTo(m, iTween.Hash("delay", 0.6f, "time", 0.6f, "x", scaleX, "easetype", iTween.EaseType.easeOutSine));	
	}

	public void alphabetGlow(){

		// Swaps the letter to its white texture, which stays in place after the glow turns off.
		alphabetObj.renderer.material.mainTexture =  LoadLocalGame.getAssetAccordingToAvailableResource("CW_PuzzleSpelling/Sprites/AlphabetsWhite/PuzzleSpelling_White_" + alphabet + "_hd") as Texture2D;

		// The glow overlay turns on at once and off after 1 s.
		Invoke("glowOn", 0f);
		Invoke("glowOff", 1f);
	}

	void glowOn(){

		alphabetGlowObj.SetActive(true);
	}

	void glowOff(){

		alphabetGlowObj.SetActive(false );
	}


	public void alphabetflyOutWithDelay(float delay){

		GameObject a = alphabetObj.gameObject;

		// The y offsets are 15 for Macho, +15 for the tall letters listed and -15 for the
		// descenders g, y, p and q.
		int add = 0;
		if(characterName == "Macho") add = 15;

		int add2 = 0;
		if(alphabet == "b" || alphabet == "d" || alphabet == "h" || 
		   alphabet == "k" || alphabet == "t" || alphabet == "f" ||
		   alphabet == "l" || alphabet == "i" ) {
			add2 = 15;
		}
		if(alphabet == "g" || alphabet == "y" || alphabet == "p" || alphabet == "q" ) {
			add2 = -15;
		}

		if(isUpperCharacter){

			// An upper character's letter drops by 150 plus the offsets; Macho with "b" gives y -
			// 150 - 15 + 15 = y - 150.
			float dy = a.transform.position.y - 150 - add + add2;
			iTween.MoveTo(a, iTween.Hash("delay", delay, "position", new Vector3( a.transform.position.x, dy, transform.position.z), 
			"time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
		}
		else{
			iTween.RotateTo(a, iTween.Hash("delay", delay, "rotation", new Vector3(0,0,0), "time", 0.5f));
			// wireH is the distance from actualPosition.y down to -365; for example,
			// actualPosition.y -300 gives -65, so a plain letter lands at y + 200 - 65 = y + 135.
			float wireH = -365 - actualPosition.y;

			// At scale 1, x also moves half its value further from 0; for example, x 100 becomes
			// 150.
			if(scaleFactor == 1){ 
				float dy = a.transform.position.y + 200 + add + wireH + add2;
				iTween.MoveTo(a, iTween.Hash("delay", delay, "position", new Vector3( a.transform.position.x + a.transform.position.x/2, dy, transform.position.z), 
				"time", 0.5f, "easetype", iTween.EaseType.easeOutSine));		
			}
			else {
				float dy = a.transform.position.y + 200 + add + wireH + add2;
				iTween.MoveTo(a, iTween.Hash("delay", delay, "position", new Vector3( a.transform.position.x, dy, transform.position.z), 
				"time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
			}
		}
		// The letter grows to 1.5 times its size during the same 0.5 s flight.
		iTween.ScaleBy(a, iTween.Hash("delay", delay, "time", 0.5f, "y", 1.5f, "x", 1.5f , "easetype", iTween.EaseType.easeOutSine));

		// Once the 0.5 s flight ends, five 1 s MoveBy tweens alternate +15 and -15, so the letter
		// ends 15 above where it landed.
		float waitT = delay + 0.5f;

		float t = 1f;
		int howHigh = 15;
		iTween.MoveBy(a, iTween.Hash("delay", waitT + t*0, "time", t, "y", howHigh, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveBy(a, iTween.Hash("delay", waitT + t*1, "time", t, "y", -howHigh, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveBy(a, iTween.Hash("delay", waitT + t*2, "time", t, "y", howHigh, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveBy(a, iTween.Hash("delay", waitT + t*3, "time", t, "y", -howHigh, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveBy(a, iTween.Hash("delay", waitT + t*4, "time", t, "y", howHigh, "easetype", iTween.EaseType.easeInOutSine));


		// The letter is destroyed 5 s after this call, whatever delay is. The final particles
		// appear when the flight ends.
		Invoke("deactivateAlphabet", 2 + t *3);
		Invoke("createLastParticles", delay + 0.5f);

	}

	void particles(){

		GameObject p = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_PuzzleSpelling/Prefabs/CW_PuzzleSpelling_letterTap")) as GameObject;
		Vector3 pos = new Vector3(alphabetObj.transform.position.x , alphabetObj.transform.position.y, alphabetObj.transform.position.z + 5);
		p.transform.position = pos;
	}

	void createLastParticles(){

		lastParticles = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CW_PuzzleSpelling/Prefabs/CW_PuzzleSpelling_lastParticles")) as GameObject;
		Vector3 pos = new Vector3(alphabetObj.transform.position.x, alphabetObj.transform.position.y, alphabetObj.transform.position.z + 5);
		lastParticles.transform.position = pos;

		// Each particle burst is removed after 1 s.
		Invoke("destroyLastParticles", 1.0f);
	}

	void destroyLastParticles(){

		Destroy(lastParticles);
	}


	/// <summary>
	/// An upper character also loses its wire child along with the letter.
	/// </summary>
	void deactivateAlphabet(){

		Destroy(alphabetObj.gameObject);

		if(isUpperCharacter) 
			Destroy(gameObject.transform.FindChild("BG_UpperWire(Clone)").gameObject);

	}

	public void jumpOutAndDestroy(){

		// The character falls to -DEVICE_HEIGHT over a random 0.9 to 1.2 s, and oncomplete then
		// destroys the whole object.
		Vector3 jumpPos = new Vector3(transform.position.x, -mainSceneScript.DEVICE_HEIGHT, transform.position.z);		
		iTween.MoveTo(gameObject, iTween.Hash("position", jumpPos , "time", UnityEngine.Random.Range(0.9f,1.2f), "easetype", iTween.EaseType.easeInCirc,"oncomplete", "deactivateSelf"));
	}


	public void loadCharacterSheets(){

		// Only Chicken and Fly get wing sprites and the wing timer.
		if(characterName == "Chicken" || characterName == "Fly") isWingedCharacter = true;
		
		alphabetObj = transform.FindChild("Alphabet").gameObject;
		alphabetGlowObj = transform.FindChild("AlphabetGlow").gameObject;
		if(characterName == "Macho"){
			// Macho's letter and glow are pinned to world y 65.
			alphabetObj.transform.position = new Vector3(alphabetObj.transform.position.x, 65, alphabetObj.transform.position.z);
			alphabetGlowObj.transform.position = new Vector3(alphabetGlowObj.transform.position.x, 65, alphabetGlowObj.transform.position.z);

		}

		alphabetGlowObj.SetActive(false);
		
		
		alphabetObj.renderer.material.mainTexture =  LoadLocalGame.getAssetAccordingToAvailableResource("CW_PuzzleSpelling/Sprites/Alphabets/PuzzleSpelling_" + alphabet.ToString()) as Texture2D;
		alphabetGlowObj.renderer.material.mainTexture =  LoadLocalGame.getAssetAccordingToAvailableResource("CW_PuzzleSpelling/Sprites/AlphabetsGlow/PuzzleSpelling_Glow_" + alphabet + "_hd") as Texture2D;

		// This replaces any value set in the inspector with the CW_PS_GameScene found on the main
		// camera.
		mainSceneScript = Camera.main.GetComponent<CW_PS_GameScene>();

		// blinkAnimation reads its frame list from this per-character table.
		animations = mainSceneScript.animationPlist[characterName] as Hashtable;
		
		string firstFrame = characterName +"_EyeLid_Blink_1.png";
		
		// The eyelid sprite sits 100 units above the character's centre, at z -1, in front of the
		// body.
		eyeLid = Cocos2DExtensions.CreateSpriteWithFrameName(eyeLid, "eyeLid", firstFrame, spriteSheetPath + characterName + "_EyeLids", true, false);
		eyeLid.transform.parent = transform;
		eyeLid.transform.localPosition = new Vector3(0, 100, -1);
		eyeLid.SetShader("Unlit/ColorAddSign");
		eyeLid.SetSpriteFrameWithName(characterName +  "_EyeLid_Blink_1.png");
		
		
		
		if(isWingedCharacter)
		{
			// The wings are created with the eyelid's first frame name and then switched to wing
			// frame 1.
			wings = Cocos2DExtensions.CreateSpriteWithFrameName(wings, "wings", firstFrame, spriteSheetPath + characterName + "_Wings", true, false);
			wings.transform.parent = transform;
			wings.transform.localPosition = new Vector3(0, 100,-1);
			wings.SetShader("Unlit/ColorAddSign");
			wings.SetSpriteFrameWithName("SOL_" + characterName +  "_Wing_1.png");

			// The first flap comes after 5.2 to 6.8 s and then repeats every 8.2 to 9.8 s. Both
			// values are drawn once per character.
			InvokeRepeating("wingAnimation", UnityEngine.Random.Range(5.2f, 6.8f), UnityEngine.Random.Range(8.2f, 9.8f));
		}

		setColor();
		
		// Blinking starts after 3.2 to 4.8 s and repeats every 6.2 to 8.8 s, with values drawn
		// once per character.
		InvokeRepeating("blinkAnimation", UnityEngine.Random.Range(3.2f, 4.8f), UnityEngine.Random.Range(6.2f, 8.8f));
	}

	void setColor(){

		// Contains is a substring test, so any alphabet found within "aeiou" counts as a vowel.
		string vowel = "aeiou";
		if (vowel.Contains(alphabet))
		{			
			transform.FindChild("Body").renderer.material.color = mainSceneScript.vowelColor;
			eyeLid.renderer.material.color = mainSceneScript.vowelColor;
			if(isWingedCharacter){
				wings.renderer.material.color = mainSceneScript.vowelColor;
			}				
		}
		else
		{	
			transform.FindChild("Body").renderer.material.color = mainSceneScript.consonantColor;
			eyeLid.renderer.material.color = mainSceneScript.consonantColor;
			if(isWingedCharacter){
				wings.renderer.material.color = mainSceneScript.consonantColor;
			}
		}
	}

	void wingAnimation(){
		
		// The 13 frames play 1-2-3-2 three times and end on frame 1.
		int[] whichFrames = new int[]{1, 2, 3, 2, 1, 2, 3, 2,1, 2, 3, 2, 1 };
		
		List<string> animFrames = new List<string>();
		
		foreach(int eachInt in whichFrames){
			animFrames.Add("SOL_" +characterName + "_Wing_"+ eachInt.ToString() + ".png");   
		}
		
		wings.AnimateWithFrames(animFrames, mainSceneScript.fps, true, 1);
		
	}
	
	
	void blinkAnimation(){
		
		// The plist entry is a comma-separated list of frame numbers; for example, "1,2,3" becomes
		// Name_EyeLid_Blink_1.png, _2.png and _3.png.
		string	r = (string)animations[characterName + "_EyeLid_Blink_"];			
		
		string[] stringNumbers = r.Split(',');		
		
		List<string> animFrames = new List<string>();

		foreach(string eachString in stringNumbers){
			animFrames.Add( characterName +"_EyeLid_Blink_" + eachString + ".png");   
		}
		
		eyeLid.AnimateWithFrames(animFrames, mainSceneScript.fps, true, 1);
		
	}
	

	/* CHARACTER ANIM */
	public void characterJumpAction() {
		
		float time = 1;		
		
		// The character rises 20 over 1 s, then falls DEVICE_HEIGHT over 1 s and destroys itself.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3( transform.position.x, transform.position.y + 20, transform.position.z), "time", time, "easetype", iTween.EaseType.easeOutSine));
		iTween.MoveTo(gameObject, iTween.Hash("delay", time, "position", new Vector3( transform.position.x, transform.position.y - mainSceneScript.DEVICE_HEIGHT, transform.position.z), "time", 1, "easetype", iTween.EaseType.easeInSine,"oncomplete", "deactivateSelf"));
	}

	public void characterIntroAnim(){

		// Every intro starts with the character upside down at a random spot below the screen.
		iTween.RotateTo(gameObject, iTween.Hash("time", 0, "rotation", new Vector3( 0,0,180)));
		gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-400,800), UnityEngine.Random.Range(-600,-800) ,transform.position.z);
		
		// animStyle is fixed at 2, so only introAnimationStyle2 runs.
		int animStyle = 2;
		
		//set character to landing position 
		if(animStyle == 1) introAnimationStyle1();
		if(animStyle == 2) introAnimationStyle2();
		if(animStyle == 3) {
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", actualPosition ));
			iTween.RotateTo(gameObject, iTween.Hash("rotation", actualRotation, "time", 0.5f));
		}
	}

	//dropping		
	void introAnimationStyle1() {
		
		float z = actualPosition.z;
		float w = 0;
		
		// The hop passes through two random points and lands on actualPosition, then the rope is
		// shown.
		Vector3[] hopPath = new Vector3 [] { 	new Vector3(UnityEngine.Random.Range(-400, 400) , UnityEngine.Random.Range(-400, 400), z), 
												new Vector3(UnityEngine.Random.Range(-400, 400), UnityEngine.Random.Range(-400, 400), z) ,actualPosition};			

		iTween.MoveTo(gameObject, iTween.Hash("delay", w, "time", mainSceneScript.introDuration, "easetype", iTween.EaseType.easeOutBack, "path", hopPath, "oncomplete", "activateRope"));
		iTween.RotateTo(gameObject, iTween.Hash("delay", w, "rotation", actualRotation, "time", mainSceneScript.introDuration / 2));
		
	}

	void introAnimationStyle2(){

		int howManySlot = 5;
		Vector3[] dropPos = new Vector3[howManySlot];
		Vector3[] rot = new Vector3[howManySlot];
		
		for(int i = 0; i < howManySlot; i++){

			// With 5 slots, the centre index is 2 and the y lift is |2-i|*2^|2-i|: 8 for the end
			// slots, 2 for their neighbours and 0 for the centre. The tilt is (i-2)*1.9, from -3.8
			// to 3.8 degrees.
			float rotFactor1 =   Mathf.Abs(howManySlot/2 - i) *  Mathf.Pow(2, Mathf.Abs(howManySlot/2 - i));
			float rotFactor0 =   (i - Mathf.Ceil(howManySlot /2)) *1.9f;
			
			// x reduces to 125*i - 250 whatever DEVICE_WIDTH is, giving -250 to 250. y is -365
			// plus the lift.
			dropPos[i] = new Vector3 (125 * i - mainSceneScript.DEVICE_WIDTH/2 + (mainSceneScript.DEVICE_WIDTH - 125*(howManySlot - 1))/2, -285 + rotFactor1  - 80, 0);
			rot[i] = new Vector3(0,0, rotFactor0);			
		}
		
		float w = UnityEngine.Random.Range(0.1f, 1.2f);

		Vector3 tempP = new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-200, 200), actualPosition.z);
		float spreadTime = 1.5f;
		
		// An upper character first falls into a random slot and then moves to actualPosition and
		// shows its rope. A lower character waits 2 s longer and goes straight to its place.
		if(isUpperCharacter){
			
			int i = UnityEngine.Random.Range(0, howManySlot );			
			var uppers = dropPos[i];
			var uppersRot = rot[i];			
			
			Vector3[] path1 = new Vector3[] { tempP, uppers};
			
			iTween.MoveTo(gameObject, iTween.Hash("delay", w, "time", spreadTime, "path", path1, "easetype", iTween.EaseType.easeInSine));
			iTween.MoveTo(gameObject, iTween.Hash("delay", w + spreadTime, "time", spreadTime, "position", actualPosition, "onComplete", "activateRope"));
			
			iTween.RotateTo(gameObject, iTween.Hash("delay", w, "rotation", uppersRot, "time", spreadTime, "easetype", iTween.EaseType.easeOutSine));
			iTween.RotateTo(gameObject, iTween.Hash("delay", w + spreadTime, "rotation", actualRotation, "time", spreadTime));			
			
			// The pole animates as the first leg of the move ends.
			Invoke("animatePoleWire", (w + spreadTime));
			
		}
		else{

			w += 2;

			Vector3[] path2 = new Vector3[] { tempP, actualPosition};
			iTween.MoveTo(gameObject, iTween.Hash("delay", w, "time", spreadTime, "path", path2, "easetype", iTween.EaseType.easeInOutSine));
			iTween.RotateTo(gameObject, iTween.Hash("delay", w, "rotation", actualRotation, "time", spreadTime, "easetype", iTween.EaseType.easeOutSine));
			
			Invoke("animatePoleWire", (w + spreadTime));
		}		
		
	}

	void animatePoleWire(){

		mainSceneScript.animatePole();
		// characterVibrateAction stays inert until this flag is set.
		characterOnTheWire = true;
	}


	void activateRope(){

		// Only upper characters have a wire child to show.
		if(!isUpperCharacter) return;

		GameObject rope = gameObject.transform.FindChild("BG_UpperWire(Clone)").gameObject;
		rope.SetActive(true);
	}


	/// <summary>
	/// Timeline: a 0.2 s wait, then squash and unsquash for 0.1 s each, bring time to 0.4. Upper
	/// characters add 0.4, so 0.7 is returned. Lower characters add 0.6, 0.2 and 0.1, so 1.2 is
	/// returned.
	/// </summary>
	public float characterYesAction() {  // when right answer return total cycle time
		
		float t = 0.2f;
		
		float time = 0.2f;
		
		
		iTween.ScaleTo(gameObject, iTween.Hash("delay", time, "time", 0.1f, "y", scaleFactor*0.95f, "x", scaleFactor*0.95f, "easetype", iTween.EaseType.easeInSine));		
		time += 0.1f;
		
		iTween.ScaleTo(gameObject, iTween.Hash("delay", time, "time", 0.1f, "y", scaleFactor*1f, "x", scaleFactor*1f, "easetype", iTween.EaseType.easeOutSine));	
		time += 0.1f;
		
		float rotZ = 0;
		// Range(15, 15) always returns 15, so the tilt is +15 or -15 at even odds.
		if(UnityEngine.Random.Range(0, 100) < 50) rotZ = UnityEngine.Random.Range(15, 15);
		else rotZ =  UnityEngine.Random.Range(-15, -15);
		
		if(isUpperCharacter){

			// Upper characters rest near 180 degrees, so their tilt is measured from there.
			rotZ = 180 - rotZ;

			iTween.RotateTo(gameObject, iTween.Hash( "delay", time, "time", t*2, "easetype", iTween.EaseType.easeInOutSine, "z", rotZ ));

			time += t*2;
			iTween.RotateTo(gameObject, iTween.Hash( "delay", time, "time", t*2, "easetype", iTween.EaseType.easeInOutSine, "rotation", actualRotation));	

		} 
		else {
		
			iTween.RotateTo(gameObject, iTween.Hash( "delay", time, "time", t*3,  "easetype", iTween.EaseType.easeOutSine, "z", rotZ ));
			// A lower character hops 80 up while tilting, then snaps back to actualPosition and
			// actualRotation in 0.2 s.
			iTween.MoveBy(gameObject, iTween.Hash("delay", time, "time", t*3, "easetype", iTween.EaseType.easeOutSine, "y", 80));
			
			time += t*3;
			iTween.RotateTo(gameObject, iTween.Hash( "delay", time, "time", t, "easetype", iTween.EaseType.easeInSine,  "rotation", actualRotation));
			iTween.MoveTo(gameObject, iTween.Hash( "delay", time, "time", t, "easetype", iTween.EaseType.easeInSine, "position", actualPosition));							
			
			time += t;
			iTween.ScaleTo(gameObject, iTween.Hash("delay", time, "time", t/2, "easetype", iTween.EaseType.easeOutSine, "y", scaleFactor*0.95f));							
			
			time += t/2;
			iTween.ScaleTo(gameObject, iTween.Hash("delay", time, "time", t/2, "easetype", iTween.EaseType.easeInSine, "y", scaleFactor*1f));							
		}
		// The returned time is 0.1 before the last tween's start, not the end of the animation.
		return time - 0.1f; 
	}
                         
	public void characterWrongAnim(){

		float t = 0.12f;
			
		int num = 12;
		// The character hops up 24, shakes left 12, right 24 and left 12, then drops 24, for a net
		// move of zero. Each delay is the sum of the earlier durations: 0, 0.12, 0.18, 0.30 and
		// 0.36.
		iTween.MoveBy(gameObject, iTween.Hash("delay", 0, "time", t, "easetype", iTween.EaseType.easeOutSine, "y", num*2));
		iTween.MoveBy(gameObject, iTween.Hash("delay", 1*(t), "time", t/2, "easetype", iTween.EaseType.easeOutSine, "x", -num));
		iTween.MoveBy(gameObject, iTween.Hash("delay", 1*(t) + 1*(t/2), "time", t, "easetype", iTween.EaseType.easeOutSine, "x", num*2));
		iTween.MoveBy(gameObject, iTween.Hash("delay", 1*(t) + 1*(t/2) + 1*(t), "time", t/2, "easetype", iTween.EaseType.easeOutSine, "x", -num));
		iTween.MoveBy(gameObject, iTween.Hash("delay", 1*(t) + 1*(t/2) + 1*(t) + 1*(t/2), "time", t, "easetype", iTween.EaseType.easeOutSine, "y", -num*2));
	}

	public void characterVibrateAction(){
		
		// Vibration is ignored until the intro has reached the wire.
		if(!characterOnTheWire) return;

		float t = UnityEngine.Random.Range(0.08f, 0.12f);
		int num = UnityEngine.Random.Range(8, 12);
		iTween.MoveBy(gameObject, iTween.Hash("delay", t*0, "time", t, "easetype", iTween.EaseType.easeOutSine, "y", -num));
		// After the dip and return, the character snaps to actualPosition, which clears any drift
		// from overlapping vibrations.
		iTween.MoveBy(gameObject, iTween.Hash("delay", t*1, "time", t, "easetype", iTween.EaseType.easeInSine, "y", num, "onComplete", "resetActualPos"));		
	}

	void resetActualPos(){
		gameObject.transform.position = actualPosition;
	}
}
