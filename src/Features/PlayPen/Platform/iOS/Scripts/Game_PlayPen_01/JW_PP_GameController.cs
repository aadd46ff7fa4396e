/*
 * Runs a beach-style toy play area: it places toy sprites, moves them with finger drags, and plays
 * toy-specific animations and sounds on taps. Awake reads a PlayerPrefs flag to choose shop mode
 * or normal play and hands the shared CoreDataManager to the shop controller. Touch events from
 * FingerGestures pick objects by raycast. Drag-end checks for the sling, bumper, sand and water
 * then chain iTween animations whose completion callbacks come back to this component by method
 * name. Every created toy is kept in currentToyList so its local position can be written back into
 * the shop's purchased-item data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JW_PP_GameController : MonoBehaviour {

	#region public variables
	public enum BirdStates {
		wings_up,
		wings_down	
	}
	/// <summary>
	/// Read every frame by Update to swap the bird texture; changeStateWithDelay flips it after 0.5
	/// s.
	/// </summary>
	public BirdStates birdState;
	public GameObject _toyPrefab;
	public string[] toyList;
	public ArrayList _allPlayPenList = new ArrayList();
	public TextAsset _playPenData;
	Hashtable progressionData;
	/// <summary>
	/// Bounds of the allowed toy drag area in world units, checked with strict inequalities before
	/// the play-area collider test.
	/// </summary>
	int totalToysOnScreen = 0; 
	
	public GameObject homeButton;
	public string FileName;
	public string ID;
	public string Price;
	public bool isFlipped;
	public string itemName;
	
	private string sheetName;
	GameObject selectedObject;
	GameObject selectedObjShadow;
	
	public GameObject playArea;
	public GameObject sandRegion;
	public GameObject waterRegion;
	public GameObject bumper;
	public GameObject sling;
	public GameObject shopObj;
	public GameObject sunObj;
	#endregion
	
	/// <summary>
	/// Index of the finger that owns the current drag, or -1 when no drag is active, so only one
	/// finger can move a toy at a time.
	/// </summary>
	int dragFingerIndex = -1;
	
	/// <summary>
	/// Local x scale of the last tapped toy, captured in the tap handler before
	/// playToySpecificAnimation so the car can flip its facing from it.
	/// </summary>
	float toyXScale;
	float xLimit_Right = 625f;
	float yLimit_Top = 350;
	float xLimit_Left = -625f;
	float yLimit_Bottom = -350;
	
	/// <summary>
	/// Full-size particle scale; the dust and water effects start at 70% of it and grow to twice it
	/// before being destroyed.
	/// </summary>
	float particle_xScale = 117f;
	float particle_yScale = 93f;
	
	/// <summary>
	/// Boat rocking amplitude in degrees and base duration in seconds; the right swing takes twice
	/// this duration.
	/// </summary>
	float wobbleAngle = 7;
	float wobbleSpeed = 0.5f;
	
	GameObject birdObj;
	/// <summary>
	/// Direction of the next ball bounce sequence: false sends it 100 units left per hop, true
	/// sends it right. It toggles after each completed sequence.
	/// </summary>
	private bool isBallBouncedOnLeft = false;
	
	/// <summary>
	/// Every toy built by either create method is added here; saveCurrentToysPosToCoreData walks
	/// this list.
	/// </summary>
	public List<GameObject> currentToyList;
	
	public bool isShopOpen;
	private JW_PP_ShopController shopCtrl;
	
	public CoreDataManager coreManager;
	
	/// <summary>
	/// Initialises the toy list and data manager first because the shop controller is given
	/// coreManager before it loads or adds any items.
	/// </summary>
	void Awake() {
		currentToyList = new List<GameObject>();
		coreManager = new CoreDataManager("playPen");
		
		// A value of 1 is set by the star-button tap just before the scene reloads, so this load
		// opens in shop mode with the play area pushed down to y -415.
		if(PlayerPrefs.GetInt("showPlayPenShop") == 1){
			playArea.transform.position = new Vector3(playArea.transform.position.x, -415f, playArea.transform.position.z);
			initializeSHOP();
		} else {
			isShopOpen = false;			
			shopCtrl = shopObj.GetComponent<JW_PP_ShopController>();
			shopCtrl.localCoreManager = coreManager;
			shopCtrl.addPurchasedItemsOnPlayPen();			
			initialPlayAreaSetup();//Set the game inproper orientation and start play pen transition start
		}
		
		// Cleared on every load so that the next scene load starts in normal play unless the star
		// button sets it again.
		PlayerPrefs.SetInt("showPlayPenShop", 0);
	}
	
	/// <summary>
	/// Hides the star button and the sun, then asks the shop to load its sheet, show its meshes and
	/// list purchased items. isShopOpen then blocks initialPlayAreaSetup.
	/// </summary>
	private void initializeSHOP(){
		GameObject starBtn = GameObject.Find("StarCountChildImage(Clone)");
		if(starBtn != null){
			starBtn.SetActive(false);
		}
		sunObj.renderer.enabled = false;		
	
		shopCtrl = shopObj.GetComponent<JW_PP_ShopController>();
		shopCtrl.localCoreManager = coreManager;
		shopCtrl.loadPlayPenSheet();
		shopCtrl.enableMeshRend();	
		shopCtrl.showPurchasedItems();
		isShopOpen = true;
	}
	
	/// <summary>
	/// Starts the play pen transition.
	/// </summary>
	private void startPlayPenTransition(){
		// Turns the sun back on, since shop mode disables its renderer, before starting the day
		// transition.
		sunObj.renderer.enabled = true;
		JW_PP_DayTransition sun = sunObj.GetComponent<JW_PP_DayTransition>();
		sun.startDayTransition();	
	}
	
	//Get Toys Data From Plist
	public ArrayList getToysDataFromPlist(){
		// Cleared first so the parser fills a fresh table. On a parse failure the method logs and
		// returns whatever _allPlayPenList already held, initially an empty ArrayList.
		progressionData = null;
		bool success = PListManager.ParsePListFile(_playPenData.text, ref progressionData);
		if (success) {
			_allPlayPenList = (ArrayList)progressionData["Playpen"];
		} else {
			Debug.Log ("Cannot access play pen data");
		}
		
		return _allPlayPenList;
	}
	
	/// <summary>
	/// Initials the state of the play area.
	/// </summary>
	public void initialPlayAreaSetup(){
		// In shop mode the bird state and sun transition are left untouched.
		if(isShopOpen)
			return;
		
		birdState = BirdStates.wings_up;
		startPlayPenTransition();
	}
	
	#region Create Toys Methods
	public void loadToySheetData(){
		// Sets sheetName, which both create methods pass to CreateSpriteWithFrameName.
		// createToyAndPlaceOnRandomPos relies on this having run already, while
		// createToyFromShopAnimateToPos calls it itself.
		sheetName = JW_PP_Constants.spritesPath+"PP_ToySheet_1";
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(sheetName+"_data");	
	}
	// Create Toy and placed them on Playarea in some random position
	public GameObject createToyAndPlaceOnRandomPos(string _fileName, bool _isFlipped, string _itemName, Vector3 randomPos) {
		GameObject toyObj = null;
		GameObject shadowObj = null;
		// Called as an extension on the null local, so it returns the created sprite object rather
		// than using toyObj's value.
		toyObj = toyObj.CreateSpriteWithFrameName(_itemName, _fileName, sheetName, true, true);
		
		toyObj.AddComponent("JW_PP_ToyController");

		toyObj.transform.parent = playArea.transform;
		toyObj.AddComponent("Animation");
		
		// Every toy except the Boat gets a child shadow sprite named itemName plus "_shadow",
		// placed 10 units further along local z. Later lookups by that name depend on this naming.
		if(_itemName != "Boat"){
			string shadowFileName = _fileName.Replace(".png", "_shadow.png");
			shadowObj = shadowObj.CreateSpriteWithFrameName(_itemName+"_shadow", shadowFileName, sheetName, true, true);
			shadowObj.transform.parent = toyObj.transform;
			shadowObj.transform.localPosition = new Vector3(0, 0, 10);
		}
		
		// The bird keeps a looping flight clip, hides its shadow and becomes birdObj, which Update
		// uses to alternate its wing textures.
		if(_itemName == "Bird"){
			toyObj.animation.AddClip(Resources.Load(JW_PP_Constants.animationsPath+"birdFlyingAnim") as AnimationClip, "birdFlyingAnim");
			toyObj.animation.Play("birdFlyingAnim");
			toyObj.animation.wrapMode = WrapMode.Loop;
			shadowObj.renderer.enabled = false;
			birdObj = toyObj;
		}
		
		toyObj.tag = "PP_Toys";
		toyObj.transform.localPosition = randomPos;
		// Depth scaling: the factor is about 1/1400 of the distance above y -350, so y -350 gives
		// scale 1, y 0 gives 0.75 and y 350 gives 0.5, making higher toys look farther away.
		float yScaleFactor = 0.0007142857f * (toyObj.transform.localPosition.y + 350f);
		toyObj.transform.localScale = new Vector3(1 - yScaleFactor, 1 - yScaleFactor, 1);
		// Flipping mirrors the sprite by negating x scale after the depth scale is applied.
		if(_isFlipped){
			toyObj.transform.localScale = new Vector3(toyObj.transform.localScale.x*-1, toyObj.transform.localScale.y, toyObj.transform.localScale.z);
		}
		currentToyList.Add(toyObj);
		
		return toyObj;
	}

	/// <summary>
	/// Same construction as createToyAndPlaceOnRandomPos, except it loads the sheet data itself,
	/// plays the bird sound for a bird, and leaves the position set by sprite creation. It computes
	/// depth scale from world y instead of local y.
	/// </summary>
	public GameObject createToyFromShopAnimateToPos(string _fileName, bool _isFlipped, string _itemName) {
		loadToySheetData();
		GameObject toyObj = null;
		GameObject shadowObj = null;
		
		toyObj = toyObj.CreateSpriteWithFrameName(_itemName, _fileName, sheetName, true, true);
		toyObj.transform.parent = playArea.transform;
		toyObj.AddComponent("JW_PP_ToyController");
		
		toyObj.AddComponent("Animation");
		
		if(_itemName != "Boat"){
			string shadowFileName = _fileName.Replace(".png", "_shadow.png");	
			shadowObj = shadowObj.CreateSpriteWithFrameName(_itemName+"_shadow", shadowFileName, sheetName, true, true);
			shadowObj.transform.parent = toyObj.transform;
			shadowObj.transform.localPosition = new Vector3(0, 0, 10);
		}
		
		if(_itemName == "Bird"){
			toyObj.animation.AddClip(Resources.Load(JW_PP_Constants.animationsPath+"birdFlyingAnim") as AnimationClip, "birdFlyingAnim");
			toyObj.animation.Play("birdFlyingAnim");
			toyObj.animation.wrapMode = WrapMode.Loop;
			shadowObj.renderer.enabled = false;
			BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"birds_flying") as AudioClip);
			birdObj = toyObj;
		}
		
		toyObj.tag = "PP_Toys";
		float yScaleFactor = 0.0007142857f * (toyObj.transform.position.y + 350f);
		toyObj.transform.localScale = new Vector3(1 - yScaleFactor, 1 - yScaleFactor, 1);
		if(_isFlipped){
			toyObj.transform.localScale = new Vector3(toyObj.transform.localScale.x*-1, toyObj.transform.localScale.y, toyObj.transform.localScale.z);
		}
		currentToyList.Add(toyObj);
		
		return toyObj;
	}
	#endregion
	
	#region Save Toys Pos and Data to CoreData
	public void saveCurrentToysPosToCoreData(){
		//store toys position:
		Debug.Log("toyListCount:"+currentToyList.Count);
		
		// Each toy's ID from its controller is matched against the shop's purchased items by
		// "sid". Only the first match has its "po" entry replaced with "x,y" from the toy's local
		// position, and the whole set is then saved through the shop.
		for(int i = 0; i < currentToyList.Count; i++){
			GameObject toyObj = currentToyList[i];
			JW_PP_ToyController toyCtrl = toyObj.GetComponent<JW_PP_ToyController>();
			Hashtable toyData = toyCtrl.getCurrentToyData();
			string _fileName = (string)toyData["FileName"];
			string _id = (string)toyData["ID"];
			string _price = (string)toyData["Price"];
			bool _isFlipped = (bool)toyData["isFlipped"];
			string _itemName = (string)toyData["itemName"];
			Vector3 _position = toyObj.transform.localPosition;
			
			foreach(DictionaryEntry obj in shopCtrl.allPurchasedItems){
				Hashtable item = (Hashtable)obj.Value;
				string _sid = (string)item["sid"];
				string _po = (string)item["po"];
				if(_sid.Equals(_id)){
					string posStr = string.Format("{0},{1}",_position.x,_position.y);
					item["po"] = posStr;
					Debug.Log("Data Updated for : ID:"+_id+"__itemName:"+_itemName+"__toyName:"+toyObj.name);
					break;
				}
			}//foreach
		}//for
		
		shopCtrl.saveAllToysInfoToCoreData();			
	}
	#endregion
	
	#region Particle Effects
	private void destroyParticle (Object particle)
	{
		Destroy((GameObject)particle);
	}

	/// <summary>
	/// Second stage of a particle: grows to twice full size while fading to zero alpha over 0.1 s,
	/// then destroyParticle removes it.
	/// </summary>
	private void scaleAndFade_Dust (Object particle)
	{
		GameObject objParticle = (GameObject) particle;
		iTween.ScaleTo(objParticle,new Vector3(particle_xScale*2,particle_yScale*2,1), 0.1f);
		iTween.FadeTo (objParticle, iTween.Hash("alpha",0f,"time",0.1f,"onComplete","destroyParticle","oncompletetarget",gameObject,"oncompleteparams",objParticle,"easetype",iTween.EaseType.linear));
	}
	#endregion
	
	/// <summary>
	/// Creates the particle effect.
	/// </summary>
	/// <param name='particleTexture'>
	/// Particle texture.
	/// </param>
	/// <param name='position'>
	/// Position.
	/// </param>
	private void createParticleEffect (string particleTexture, Vector3 position)
	{
		// Stage one starts the particle transparent at 70% size (about 81.9 by 65.1) and brings it
		// to full size and alpha over 0.1 s. The iTween completion then calls scaleAndFade_Dust by
		// name, so the effect lasts about 0.2 s in all.
		GameObject dustParticles = Instantiate(Resources.Load(JW_PP_Constants.prefabsPath+"Particle"), position, Quaternion.identity) as GameObject;	
		dustParticles.renderer.material.mainTexture = Resources.Load(JW_PP_Constants.particlesPath+particleTexture) as Texture2D;
		
		
		//Scaling and fading of Dust
		Color _color = dustParticles.renderer.material.color;
		_color.a = 0;
		dustParticles.renderer.material.color = _color;
	
		dustParticles.transform.localScale = new Vector3(particle_xScale*0.7f, particle_yScale*0.7f, 1);
		iTween.ScaleTo(dustParticles,new Vector3(particle_xScale,particle_yScale,1), 0.1f);	
		iTween.FadeTo (dustParticles, iTween.Hash("alpha",1f,"time",0.1f,"onComplete","scaleAndFade_Dust","oncompletetarget",gameObject,"oncompleteparams",dustParticles,"easetype",iTween.EaseType.linear));
	}
	
	#region Play Music SFX
	private void playMusicalNotesSFX(string name){
		string sfxName = string.Empty;
		// Maps a tapped note or instrument object's name to its sound clip name; both Chacha sides
		// share one clip.
		switch(name){
		case "A_note":
			sfxName = "A";
			break;
		case "B_note":
			sfxName = "B";
			break;
		case "C_note":
			sfxName = "C";
			break;
		case "D_note":
			sfxName = "D";
			break;
		case "E_note":
			sfxName = "E";
			break;
		case "F_note":
			sfxName = "F";
			break;
		case "Chacha_Left":
			sfxName = "chacha";
			break;
		case "Chacha_Right":
			sfxName = "chacha";
			break;
		case "Castle":
			sfxName = "castle";
			break;
		default:
			break;
		}			
		BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+sfxName) as AudioClip);
	}
	#endregion
	
	private void animateMusicalNotes(GameObject note){
		float xScale = 0f;
		float yScale = 0f;
		// Castle and Chacha objects pulse themselves. Other notes pulse their parent with a 1.5x
		// vertical stretch, so those notes must have a parent transform.
		if(note.name == "Castle" || note.name == "Chacha_Right" || note.name == "Chacha_Left"){
			xScale = 1.1f;
			yScale = 1.2f;
			iTween.ScaleFrom (note, new Vector3(note.transform.localScale.x*xScale,note.transform.localScale.y*yScale,1), 0.5f);		
		} else {
			GameObject musicalNote = note.transform.parent.gameObject;
			xScale = 1f;
			yScale = 1.5f;
			iTween.ScaleFrom (musicalNote, new Vector3(musicalNote.transform.localScale.x*xScale,musicalNote.transform.localScale.y*yScale,1), 0.5f);
		}
	}
	
	#region Bumper Animation
	private void bumperScaleDown(){
		// 114 by 54 is the bumper's resting scale; bumperScaleUp grows it by 1.2x to 136.8 by 64.8
		// over 0.25 s and then chains back here for another 0.25 s.
		iTween.ScaleTo (bumper,iTween.Hash("scale", new Vector3(114,54,1), "time", 0.25f, "easetype", iTween.EaseType.linear));
	}
	
	private void bumperScaleUp(){
		BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"bumper") as AudioClip);
		iTween.ScaleTo (bumper,iTween.Hash("scale", new Vector3(136.8f,64.8f,1), "time", 0.25f, "onComplete", "bumperScaleDown", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));	
	}
	#endregion

	Vector3 getARandomPosForToy(){	
		// Picks a landing spot left or right of the central strip: x in [-350, -50) or [150, 350),
		// y in [0, 200). Integer Range excludes the maximum. z comes from selectedObject, which
		// must still be set.
		int m_rand = UnityEngine.Random.Range(0,2);
		int randomX = 0;
		if(m_rand == 0){
			randomX = UnityEngine.Random.Range(-350,-50);
		} else {
			randomX = UnityEngine.Random.Range(150,350);
		}
		int randomY = UnityEngine.Random.Range(0,200);
	
		return new Vector3(randomX, randomY, selectedObject.transform.position.z);
	}
	
	/// <summary>
	/// Plays the sand or water anim on move.
	/// </summary>
	void playSandOrWaterAnimOnMove(){
		// Checks the toy under the finger, then replaces any pending call with one a second later.
		// This keeps repeating while a drag lasts until drag-end cancels it.
		isOnSandOrWater(selectedObject);
		CancelInvoke("playSandOrWaterAnimOnMove");
		Invoke("playSandOrWaterAnimOnMove",1);
	}
	
	/// <summary>
	/// Takes Object so iTween can call it with oncompleteparams. It clears any spin left by a
	/// bounce, runs the water check before the sand check, and reapplies depth scale for the toy's
	/// final height.
	/// </summary>
	void isOnSandOrWater(Object toyObj){
		GameObject toy = (GameObject) toyObj;
		toy.transform.localRotation = Quaternion.Euler(0, 0, 0);
		isOnWater(toy);
		isOnSand(toy);
		
		float yScaleFactor = 0.0007142857f * (toy.transform.localPosition.y + 350f);
		toy.transform.localScale = new Vector3(1 - yScaleFactor, 1 - yScaleFactor, 1);
	}
	
	#region Toy Specific Animation
	private void bouncingToyAnimation(GameObject toy){
		// The shadow hidden at drag start is shown again once the toy is launched.
		if(selectedObjShadow != null)
			selectedObjShadow.renderer.enabled = true;
		Debug.Log("toyName:"+toy.name);
		Vector3 position = getARandomPosForToy();
	
		// Scale is computed for the landing height so size and position reach their targets
		// together over 0.5 s while the toy spins once.
		float yScaleFactor = 0.0007142857f * (position.y + 350f);
		iTween.RotateBy(toy, new Vector3(0f,0f,1f), 0.5f);
		
		iTween.ScaleTo(toy,new Vector3(1 - yScaleFactor, 1 - yScaleFactor, 1), 0.5f);
		iTween.MoveTo (toy,iTween.Hash("position",position,"time",0.5f,"onComplete","isOnSandOrWater","oncompletetarget",gameObject,"oncompleteparams",toy,"easetype",iTween.EaseType.linear));
	}
	
	private void playSlingShotAnim(){
		JW_PP_SlingShot slingScript = sling.gameObject.GetComponent<JW_PP_SlingShot>();
		slingScript.setRendererEnabled();
		slingScript.state = JW_PP_SlingShot.SlingStates.state_1;
	}
	
	/// <summary>
	/// Waits half a second and then sets the bird state given by Update.
	/// </summary>
	IEnumerator changeStateWithDelay(BirdStates stateVal){
		yield return new WaitForSeconds(0.5f);
		birdState = stateVal;
	}
	 
	void Update(){
		// Each frame sets the texture for the current wing state and starts a coroutine that
		// switches to the other state after 0.5 s.
		if(birdObj != null){
			if(birdState == BirdStates.wings_up){
				
				Texture2D _texture = Resources.Load(JW_PP_Constants.toysPath+"bird1") as Texture2D;
				birdObj.SetTexture2D(_texture);	
				StartCoroutine("changeStateWithDelay",BirdStates.wings_down);	
			} else if(birdState == BirdStates.wings_down){			
				Texture2D _texture = Resources.Load(JW_PP_Constants.toysPath+"bird2") as Texture2D;
				birdObj.SetTexture2D(_texture);
				StartCoroutine("changeStateWithDelay",BirdStates.wings_up);
			} 
		}
	}
	
	IEnumerator animateTextureOfGift(GameObject toy){
		string[] giftTextures = {"GiftBoxOpen","GiftBoxClose"};
		GameObject toyShadow = toy.transform.FindChild(toy.name+"_shadow").gameObject;
		// Shows open then closed, one second each. With i at 0, (0+1)/2 is 0 and then 1; with i at
		// 1, (1+1)/2 is 1 and then 2, which ends the loop. The shadow texture follows the same
		// name with "_shadow".
		for(int i=0; i<2; ){
			toy.renderer.material.mainTexture = Resources.Load(JW_PP_Constants.toysPath+giftTextures[i]) as Texture2D;
			toyShadow.renderer.material.mainTexture = Resources.Load(JW_PP_Constants.toysPath+giftTextures[i]+"_shadow") as Texture2D;
			i = (i+1)/giftTextures.Length;
			i++;
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// The two wobble methods call each other on completion, rocking the boat between plus and
	/// minus wobbleAngle. The right swing takes 1 s and the left 0.5 s. They share the iTween name
	/// "boatWaterAnim" so boatDown can stop the loop.
	/// </summary>
	void wobbleRight(Object boat){
		iTween.RotateFrom((GameObject)boat,iTween.Hash("name","boatWaterAnim","rotation",new Vector3(0,0,-wobbleAngle),"time",wobbleSpeed+wobbleSpeed,"onComplete","wobbleLeft","oncompletetarget",gameObject,"oncompleteparams",(GameObject)boat,"easetype",iTween.EaseType.linear));
	}
	
	void wobbleLeft(Object boat){
		iTween.RotateFrom((GameObject)boat,iTween.Hash("name","boatWaterAnim","rotation",new Vector3(0,0,wobbleAngle),"time",wobbleSpeed,"onComplete","wobbleRight","oncompletetarget",gameObject,"oncompleteparams",(GameObject)boat,"easetype",iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Switches to the raised boat texture and starts the endless wobble; entered from isOnWater
	/// when the boat lies inside the water radius.
	/// </summary>
	void runBoatAnimation(GameObject boat){
		Texture2D _texture = Resources.Load(JW_PP_Constants.toysPath+"boatUp") as Texture2D;
		boat.SetTexture2D(_texture);
		
		wobbleLeft(boat);	
	}
	
	/// <summary>
	/// Stops the named wobble and shows the lowered boat texture; used when the boat is on sand or
	/// outside the water radius.
	/// </summary>
	void boatDown(GameObject boat){
		if(boat != null){
			iTween.StopByName(boat, "boatWaterAnim");
		}
		Texture2D _texture =Resources.Load(JW_PP_Constants.toysPath+"boatDown") as Texture2D;
		boat.SetTexture2D(_texture);	
	}
	
	#region Bird Flying Animation
	private void rotateBird360DegreeAgain(){
		iTween.RotateBy(birdObj,new Vector3(0f,0f,1f), 0.5f);
	}
	
	/// <summary>
	/// iTween RotateBy amounts are in full turns, so this spins the bird once in 0.5 s and then
	/// once more, two turns across the 1 s drop.
	/// </summary>
	private void rotateBird360Degree(){
		iTween.RotateBy(birdObj, iTween.Hash("amount", new Vector3(0f,0f,1f), "time", 0.5f, "oncomplete", "rotateBird360DegreeAgain", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}
	
	private void startBirdFlyingAnim(){
		// Puts the bird back at a fixed perch at scale 0.4 with zero rotation, then resumes its
		// looping flight clip.
		birdObj.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
		birdObj.transform.localPosition = new Vector3(416f, 300f, -183f);
		iTween.RotateTo(birdObj,new Vector3(0f,0f,0f), 0.1f);
		birdObj.animation.Play("birdFlyingAnim");
		birdObj.animation.wrapMode = WrapMode.Loop;
	}
	#endregion
	
	#region Ball Bouncing
	void bouncePath (GameObject ball, Vector3 destination, float jumpHeight, float time, string methodName, iTween.EaseType easeType){
		
		// Four Bezier control points: the start, a point jumpHeight straight above it, a point
		// above the destination x at half that height, and the destination at the start's z.
		List<Vector3> controlPointsWithHierarchy = new List<Vector3>();
		
		controlPointsWithHierarchy.Add(ball.transform.position);
		controlPointsWithHierarchy.Add(new Vector3(ball.transform.position.x, ball.transform.position.y+jumpHeight, ball.transform.position.z));
		controlPointsWithHierarchy.Add(new Vector3(destination.x, ball.transform.position.y+jumpHeight/2, ball.transform.position.z));
		controlPointsWithHierarchy.Add(new Vector3(destination.x,destination.y, ball.transform.position.z));
		
		
		BezierPath bezierPath = new BezierPath();
		bezierPath.SetControlPoints(controlPointsWithHierarchy);
		
		
		// The sampled curve is copied into an array for iTween's path option. On arrival
		// methodName is called on this component with the ball, which is how the bounce stages
		// chain.
		List<Vector3> drawingPoints= bezierPath.GetDrawingPoints0();
		Vector3[] tempPath = new Vector3[drawingPoints.Count];
		for(int i = 0; i<drawingPoints.Count; i++){
			tempPath[i] = drawingPoints[i];
		}
		
		iTween.MoveTo(ball, iTween.Hash("path", tempPath, "time", time, "onComplete", methodName, "oncompletetarget", gameObject, "oncompleteparams", ball,"easetype", easeType));
	}
	
	/// <summary>
	/// Second hop: 100 units left or right at height 100 over 0.5 s, then ballBounce_2 does a third
	/// hop.
	/// </summary>
	void ballBounce_1(Object ball){
		GameObject ballGO = (GameObject) ball;
		isOnSandOrWater(ballGO);
		BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"ballSound") as AudioClip);
		Vector3 ballDestination;
		float valToAdd= 0;
		if(!isBallBouncedOnLeft){
			valToAdd = -100;
		} else if(isBallBouncedOnLeft){
			valToAdd = 100;
		}
		ballDestination = new Vector3(ballGO.transform.position.x+valToAdd, ballGO.transform.position.y, ballGO.transform.position.z);	
		
		bouncePath(ballGO, ballDestination, 100f, 0.5f, "ballBounce_2", iTween.EaseType.linear);
	}
	
	void ballBounce_2(Object ball){
		GameObject ballGO = (GameObject) ball;
		isOnSandOrWater(ballGO);
		BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"ballSound") as AudioClip);
		Vector3 ballDestination;
		float valToAdd= 0;
		if(!isBallBouncedOnLeft){
			valToAdd = -100;
		} else if(isBallBouncedOnLeft){
			valToAdd = 100;
		}
		
		ballDestination = new Vector3(ballGO.transform.position.x+valToAdd, ballGO.transform.position.y, ballGO.transform.position.z);
		
		bouncePath(ballGO, ballDestination, 100f, 0.5f, "ballBounceComplete", iTween.EaseType.linear);
	}
	/// <summary>
	/// Final landing: the shadow hidden by the tap is shown again and the direction flips. A ball
	/// starting at x 0 thus ends near x -200 after one tap and back near 0 after the next.
	/// </summary>
	void ballBounceComplete(Object ball){
		BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"ballSound") as AudioClip);
		GameObject ballGO = (GameObject) ball;
		isOnSandOrWater(ballGO);
		GameObject shadow = ballGO.transform.FindChild(ballGO.name+"_shadow").gameObject;
		shadow.renderer.enabled = true;
		
		if(isBallBouncedOnLeft){
			isBallBouncedOnLeft = false;
		} else {
			isBallBouncedOnLeft = true;
		}
	}
	#endregion
	
	void playToySpecificAnimation(GameObject toy){
		if(toy.name.Equals("Car")){
			Vector3 position;
			float valToAdd= 0;
			// A car past either edge (x 500 plus half its width) drives 300 back inward and has
			// its facing flipped from toyXScale.
			if(toy.transform.position.x <= -500f-toy.collider.bounds.extents.x){
				valToAdd = 300;
				toy.transform.localScale = new Vector3(toyXScale*-1, toy.transform.localScale.y, toy.transform.localScale.z);
			} else if(toy.transform.position.x >= 500f + toy.collider.bounds.extents.x){
				valToAdd = -300;
				toy.transform.localScale = new Vector3(toyXScale*-1, toy.transform.localScale.y, toy.transform.localScale.z);
			} else {
				// Otherwise a negative x scale drives right and a positive one drives left,
				// clamped at 650 and -600. For example, at x 500 facing right, 800 exceeds 650, so
				// it moves 150 to x 650.
				if(toy.transform.localScale.x < 0){
					valToAdd = 300;
					float x = toy.transform.position.x+valToAdd;
					if(x >= 650){
						valToAdd = 650 - toy.transform.position.x;
					}
				} else if(toy.transform.localScale.x > 0){
					valToAdd = -300;
					float x = toy.transform.position.x+valToAdd;
					if(x <= -600){
						valToAdd = -600 - toy.transform.position.x;
					}
				}
			}
			position = new Vector3(toy.transform.position.x+valToAdd, toy.transform.position.y, toy.transform.position.z);
			BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"carSound") as AudioClip);
			iTween.MoveTo (toy,iTween.Hash("position",position,"time",0.5f,"onComplete","isOnSandOrWater","oncompletetarget",gameObject,"oncompleteparams",toy,"easetype",iTween.EaseType.linear));
		} else if(toy.name.Equals("Boat")){
			// A tapped boat only rechecks water and sand, which starts or stops its wobble.
			isOnWater(toy);
			isOnSand(toy);
		} else if(toy.name.Equals("Ball")){
			// The ball first hops 200 high in place with its shadow hidden, starting the
			// three-stage bounce chain.
			GameObject shadow = toy.transform.FindChild(toy.name+"_shadow").gameObject;
			shadow.renderer.enabled = false;
			Vector3 ballDestination = new Vector3(toy.transform.position.x, toy.transform.position.y, toy.transform.position.z);
			bouncePath(toy, ballDestination, 200f, 0.5f, "ballBounce_1", iTween.EaseType.linear);
		} else if(toy.name.Equals("Bird")){
			// Drops 200 units over 1 s while spinning, then startBirdFlyingAnim resets the bird to
			// its perch.
			toy.animation.Stop("birdFlyingAnim");
			birdObj = toy;
			rotateBird360Degree();
			BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"birds_flying") as AudioClip);
			iTween.MoveTo (toy,iTween.Hash("position",new Vector3(toy.transform.position.x, toy.transform.position.y-200, toy.transform.position.z),"time",1f,"oncomplete","startBirdFlyingAnim","oncompletetarget",gameObject,"easetype",iTween.EaseType.linear));
		} else if(toy.name.Equals("Gift")){
			// UVs are reset before the coroutine swaps whole textures for the open and closed box.
			toy.setUVsToIdentity();	
			StartCoroutine("animateTextureOfGift", toy);
		} else if(toy.name.Equals("Duck") || toy.name.Equals("Doll")){
			Vector3 scale = toy.transform.localScale;
			// ScaleFrom starts at 1.5 times the current scale and settles back over 0.4 s.
			iTween.ScaleFrom(toy,new Vector3(scale.x+scale.x*0.5f,scale.y+scale.y*0.5f,1), 0.4f);
			if(toy.name.Equals("Duck")){
				BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"duckSound") as AudioClip);
			} else {
				BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"dollSound") as AudioClip);
			}
		}
	}
	
	#region Is Toy Specific Check
	void isOnSand(GameObject toy){
		// Sand and water use half their collider x extents (a quarter of the width) as a circle
		// radius. Distances are taken in x and y only because the positions convert to Vector2.
		float sandRadius = sandRegion.collider.bounds.extents.x/2;
		float waterRadius = waterRegion.collider.bounds.extents.x/2;
		
		if(Vector2.Distance(sandRegion.transform.position, toy.transform.position) <= sandRadius){
			BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"sandSound") as AudioClip);
			createParticleEffect("dust",toy.transform.position);
			if(toy.name.Equals("Boat"))
				boatDown(toy);
		} else if(Vector2.Distance(waterRegion.transform.position, toy.transform.position) > waterRadius){
			if(toy.name.Equals("Boat"))
				boatDown(toy);
		}
	}
	void isOnWater(GameObject toy){
		float waterRadius = waterRegion.collider.bounds.extents.x/2;
		
		if(Vector2.Distance(waterRegion.transform.position, toy.transform.position) <= waterRadius){
			BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"splash04") as AudioClip);
			createParticleEffect("water",toy.transform.position);
			if(toy.name.Equals("Boat"))
				runBoatAnimation(toy);
		}
	}
	void isOnSling(GameObject toy){
		// Sling and bumper use their full x extents, half the width, as the hit radius.
		float slingRadius = sling.collider.bounds.extents.x;
		
		if(Vector2.Distance(sling.transform.position, toy.transform.position) <= slingRadius){
			BELLERO_SoundManager.playSFX( Resources.Load(JW_PP_Constants.sfxPath+"cord_pull") as AudioClip);
			// The sling animation and the toy launch both run when a dropped toy lands within
			// range.
			playSlingShotAnim();
			bouncingToyAnimation(toy);
		}
	}
	void isOnBumper(GameObject toy){
		float bumperRadius = bumper.collider.bounds.extents.x;
		
		if(Vector2.Distance(bumper.transform.position, toy.transform.position) <= bumperRadius){
			bumperScaleUp();
			bouncingToyAnimation(toy);
		}
	}
	#endregion
	
	#endregion
	
	#region Fingure Gestures
	private void OnEnable()
	{
		// The handlers are attached through the FingerGestures type, so OnDisable detaches the
		// same four.
		FingerGestures.OnTap += FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	
	GameObject PickObject(Vector2 screenPos){
		// Returns the first collider hit by a ray from the main camera, or null when nothing is
		// under the finger.
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;		
		if(Physics.Raycast(ray,out hit)){
		    return hit.collider.gameObject;
		}
		return null;
	}
	
	Vector3 GetWorldPos(Vector2 screenPos){
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Distance along the ray to the z 0 plane, so drags map to world x and y at depth zero.
		float zDist = -ray.origin.z/ray.direction.z;
		return ray.GetPoint (zDist);
	}
	
	void FingureGestures_OnTap (Vector2 fingerPos, int tapCount)
	{
		GameObject pickedObj = PickObject(fingerPos);
		Vector3 pos = GetWorldPos(fingerPos);
		
		if(pickedObj != null){
			// The home button only saves toy positions here and then stops further tap handling.
			if(homeButton != null && pickedObj.name.Equals(homeButton.name)){
				//save toy positions before leaving
				saveCurrentToysPosToCoreData();
				return;
			}
			// Saves positions, sets the flag Awake reads, and reloads the scene so it opens in
			// shop mode.
			if(pickedObj.name.Equals("StarCountChildImage(Clone)")){
				//the star-count picture opens the toy shop
				saveCurrentToysPosToCoreData();
				PlayerPrefs.SetInt("showPlayPenShop", 1);
				Application.LoadLevel("JW_PlayPen");
				return;
			}
			if(pickedObj.tag == "PP_Toys"){
				toyXScale = pickedObj.transform.localScale.x;
				playToySpecificAnimation(pickedObj);
			} else if(pickedObj.name == bumper.name){
				bumperScaleUp();
			} else if(pickedObj.tag == "PP_MusicalNotes"){
				animateMusicalNotes(pickedObj);
				playMusicalNotesSFX(pickedObj.name);
			}
		}
	}
	
	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		// A second finger is ignored while another drag is active.
		if(dragFingerIndex != -1)
			return;
		 
		selectedObject = PickObject(fingerPos);
		
		if(selectedObject != null){
			dragFingerIndex = fingerIndex;
			if(selectedObject.tag == "PP_Toys"){
				// The shadow is hidden only when the toy has more than one child; it is lifted 5
				// units in z while dragged and lowered again on drag-end.
				if(selectedObject.transform.childCount > 1){
					selectedObjShadow = selectedObject.transform.FindChild(selectedObject.name+"_shadow").gameObject;
					selectedObjShadow.renderer.enabled = false;
				}
				selectedObject.transform.position = new Vector3(selectedObject.transform.position.x,selectedObject.transform.position.y,selectedObject.transform.position.z-5);
			}
		}
	}
	
	bool checkIfToyWithInPlayArea(Vector3 pos){
		Vector2 hitTestPoint = new Vector2(pos.x,pos.y);
		// Final gate after the rectangular limits: the target point must lie inside the play
		// area's 2D collider.
		if(playArea.collider2D.OverlapPoint(hitTestPoint)){
			return true;
		}
		return false;
	}
	
	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		// Only the finger that began the drag can move the selected object.
		if(selectedObject == null || dragFingerIndex != fingerIndex)
			return;
		
		Vector2 currentPos = GetWorldPos(fingerPos);
		
		if(selectedObject.tag == "PP_Toys"){
			
			Vector3 tempPos = new Vector3(currentPos.x, currentPos.y, selectedObject.transform.position.z); 
			//Limiting the toy to move in the play area
			if(tempPos.x > xLimit_Left && tempPos.x <  xLimit_Right &&
			tempPos.y > yLimit_Bottom && tempPos.y < yLimit_Top){
				// Scale follows the target height even when the play-area collider test rejects
				// the move.
				float yScaleFactor = 0.0007142857f * (tempPos.y + 350f);
				selectedObject.transform.localScale = new Vector3(1 - yScaleFactor, 1 - yScaleFactor, 1);
					if(checkIfToyWithInPlayArea(tempPos)){
							selectedObject.transform.position = tempPos;
						}
				
			}
			// Each move schedules a surface check in 0.1 s; playSandOrWaterAnimOnMove then cancels
			// pending calls and repeats every second until the drag ends.
			Invoke("playSandOrWaterAnimOnMove",0.1f);

		} 
	}
	
	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
	{
		if(selectedObject == null)
			return;
		// Order matters: the z lift is undone and the repeating check cancelled before the sling
		// and bumper tests. Those tests call getARandomPosForToy, which reads selectedObject, so
		// it is cleared only afterwards.
		if(fingerIndex == dragFingerIndex){
			
			if(selectedObject.tag == "PP_Toys"){
				selectedObject.transform.position = new Vector3(selectedObject.transform.position.x,selectedObject.transform.position.y,selectedObject.transform.position.z+5);
				CancelInvoke("playSandOrWaterAnimOnMove");
				isOnSling(selectedObject);
				isOnBumper(selectedObject);
				isOnSandOrWater(selectedObject);
			}
			dragFingerIndex = -1;
			selectedObject = null;
		}	
	}
	
	void removeFingureGesture(){
		FingerGestures.OnTap -= FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}	
	
	void OnDisable(){
		removeFingureGesture();
	}
	#endregion
}
