/*
 * Runs the Sling King monster rounds. Each question loads data from SK_DataManager and builds a
 * monster body: a physics sphere plus layered sprites in a bouncing container. It clones that body
 * onto a second row and slides both leftward with iTween, then schedules the next question 8.5
 * seconds later until five have played. The static allMonsters list is shared with
 * SK_MonsterController, which removes a monster when a matching projectile hits it; destroyMonster
 * removes monsters that reach the left edge. Update polls the public static
 * createColorMonstersEnabled flag to start a question, and shows the end screen once five
 * questions have played and the list is empty, turning correctAttempts into zero to five stars, a
 * mood texture and a voice clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;

public class SK_Monster : MonoBehaviour 
{
	private enum MonsterType
	{
		K_ALPHABETS,
		K_COLORS,
		K_SHAPES
	}

	private ArrayList monsterBodyParts;
	private ArrayList shieldParts;
	private ArrayList monstersAnimations;
	private ArrayList monsterDestroyAnimation;
	 private string ID;
	 private string breakInto;
	 private string color;
	 private string symbol;
	 private string category;
	 private string shieldId;
	 private string resourceID;
    /// <summary>
    /// Set on each question from the data manager and returned by the static getBulletColor, so
    /// other classes read the current monster's color name through the class rather than an
    /// instance.
    /// </summary>
    private static string monsterBodyName;
	 
	 private bool isAlone;
	 private bool isInsideScreen;
	 private bool isLaughPlaying;
	 private bool isShieldCreated;
	 private int healthPoints;
	 private int rewardPoints;
	 private float speed;
	 private int catagoryType;
	public static string ammoImageName;
	
	/// <summary>
	/// When any code sets this true, the next Update calls loadQuestion; every path here resets it
	/// to false, so each setting starts exactly one question.
	/// </summary>
	public static bool createColorMonstersEnabled;
	
	private GameObject symbolSprite;
	private GameObject monsterBodySprite;
	
	public GameObject EndScreenTexture;
	public GameObject EndScreenIckyMood;
	public GameObject AmmoContainer;
	public GameObject[] endScreenStars;
	
	public GameObject waveBarMonster;
	public GameObject waveBarRedLine;
	
	/// <summary>
	/// Static counters that SK_MonsterController increments on collisions; only correctAttempts is
	/// reset here, in Start, and OnGameEndScreen rewrites it in place into a star count.
	/// </summary>
	public static int correctAttempts;
    public static int totalAttempts;
    
	private int currentHits;
	private int monstersCountForQuestion;
	private int tempSpeed;
	private int monsterWavesCount;
	private int monsterrowsCount;
	private int getPoints;
	/// <summary>
	/// Counts questions started in the current game: below 5 it lets createColorMonster schedule
	/// another question, at 5 or more it lets Update queue the end screen, which resets it to 0.
	/// </summary>
	private int questionPlayed;
	
	private ArrayList hitAnim1;
	private ArrayList hitAnim2;
	private ArrayList monsterImages;
	
	/// <summary>
	/// Monster bodies still in play; destroyMonster and SK_MonsterController remove entries, and
	/// OnGameEndScreen sets the list to null so Update stops checking it.
	/// </summary>
	public static ArrayList allMonsters;
	
	public TextAsset plist;
	public static Hashtable monsterIdleAnimations;
	
	private bool isMultiHitMonster;
	
	private SK_DataManager dataManager;
	// Use this for initialization
	void Start () {
		// Nothing is spawned here; the first question waits until createColorMonstersEnabled is
		// set true.
		createColorMonstersEnabled = false;
		questionPlayed = 0;
		allMonsters = new ArrayList();
		correctAttempts = 0;
		dataManager = new SK_DataManager(AGGameIndex.k_JungleWorld_SlingKing, SK_Constants.SK_CAT_INDEX, null);
		EndScreenTexture.SetActive(false);
		EndScreenIckyMood.SetActive(false);
		hideAllStars();
	}
	
	private void loadQuestion()
	{
		hideAllStars();
		questionPlayed++;
		createColorMonstersEnabled = false;
		dataManager.loadQuestion();
		
		// Random.Range with integer arguments excludes the upper bound, so this always yields 2.
		monsterWavesCount = Random.Range(2,3);
		monsterrowsCount = dataManager.getMonsterRows();
		// Only the two-row layout has a case in createColorMonster, so the row count is capped at
		// 2.
		if(monsterrowsCount > 2)
			monsterrowsCount = 2;
		
		createColorMonster();
		moveWaveBar();
		
		// Marks the intro as seen; SK_Narratives.Start returns early once this key is 1, so the
		// intro plays only before the first question ever loaded.
		if(PlayerPrefs.GetInt("IS_SKLAUNCHED_FIRSTTIME") != 1)
			PlayerPrefs.SetInt("IS_SKLAUNCHED_FIRSTTIME", 1);
	}
	
	// Update is called once per frame
	void Update () {
		if(createColorMonstersEnabled == true)
		{
			loadQuestion();
		}
		
		//Welldone Screen
		if(allMonsters != null)
		{
			// questionPlayed is reset before the delayed call so this branch fires once instead of
			// on every frame of the one-second wait.
			if(allMonsters.Count == 0 && questionPlayed >= 5)
			{
				questionPlayed = 0;
				Invoke("OnGameEndScreen", 1.0f);
			}
		}
	}
	
	private void createColorMonster()
	{
		createColorMonstersEnabled = false;
		monsterBodyName = dataManager.getMonsterColorName();
		
		ammoImageName = dataManager.getAmmoImageName();
		
		GameObject monsterBody = null;
		monsterBody = Cocos2DExtensions.CreateSpriteWithSizeWithSpherCollider (monsterBody, monsterBodyName, 1.0f, 1.0f);
		monsterBody.transform.position = new Vector3(0, 0, 0);
		monsterBody.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		monsterBody.transform.parent = gameObject.transform;
		
		// With gravity off and rotation frozen, the body moves only where iTween drives it;
		// continuous collision detection lets fast projectiles register against it.
		monsterBody.AddComponent<Rigidbody>();
		monsterBody.renderer.rigidbody.useGravity = false;
		monsterBody.renderer.rigidbody.freezeRotation = true;
		monsterBody.renderer.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		monsterBody.renderer.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		monsterBody.renderer.transform.rigidbody.mass = 100;
		
		Hashtable colliders = dataManager.getMonsterColliderInfo();
		SphereCollider monsterCollider = monsterBody.GetComponent<SphereCollider>();
		monsterCollider.material = LoadLocalGame.getAssetAccordingToAvailableResource("JW_SlingKing/Materials/physicsMaterial") as PhysicMaterial;
		// SK_MonsterController judges hits by comparing the body's name with the projectile's
		// name.
		monsterBody.AddComponent("SK_MonsterController");

		// The invariant culture makes a '.' decimal separator parse the same on every device
		// locale.
		monsterCollider.radius = float.Parse( (string)colliders["radius"], System.Globalization.CultureInfo.InvariantCulture );
		monsterCollider.center = Cocos2DExtensions.ToVector3FromNSStringPos( (string)colliders["center"] );
		
		monsterImages = dataManager.getMonsterImages();
		monsterIdleAnimations = dataManager.getMonsterIdleAnimation();
		
		List<GameObject> monstersList = new List<GameObject>();
		
		GameObject monsterContainer = getMonsterContainer();
		for (int i= 0; i < monsterImages.Count; i++)
		{
			string monsterImageName = (string)monsterImages[i];

			string imageTexture = CCSpriteFrameCache.sharedSpriteFrameCache.GetTextureSheetNameForFrameName(monsterImageName);
			// The frame's sheet name without its .png extension forms the resource path under
			// Sprites/Animations.
			imageTexture = imageTexture.Replace(".png", string.Empty);

			GameObject monsterSprite = null;
			monsterSprite = Cocos2DExtensions.CreateSpriteWithFrameName (monsterSprite, monsterImageName, monsterImageName, "JW_SlingKing/Sprites/Animations/" + imageTexture);
			monsterSprite.SetShader("Unlit/UnlitAlphaWithFade");
			monsterSprite.SetOpacity(1.0f);
			
			// Shadow sprites attach straight to the body, so they skip the container's bounce and
			// get no idle animation; every other sprite gets SK_IdleAnimation and rides in the
			// container.
			if(monsterSprite.name.Contains("shadow") || monsterSprite.name.Contains("Shadow"))
			{
				monsterSprite.transform.position = new Vector3(0.0f, 0.0f, -100.0f);
				monsterSprite.transform.parent = monsterBody.transform;

				monsterSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			}else
			{
				monsterSprite.AddComponent("SK_IdleAnimation");
				monsterSprite.transform.position = new Vector3(0.0f, 0.0f, -100.0f);
				monsterSprite.transform.parent = monsterContainer.transform;
				monsterSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); 

			}

			Vector3 pos = monsterContainer.transform.position;
			// Each sprite sits 2 units further along -z than the one before it, so image order
			// sets draw depth: index 0 at the container's z, index 3 at that z minus 6.
			pos.z = pos.z + (-2 * i);
			monsterSprite.transform.position = pos;
			monstersList.Add(monsterSprite);
		}
		
		//Added for Monster Container Bounce
		monsterContainer.AddComponent("SK_MonsterContainerController");
		
		// The container is placed and parented only after its sprites are attached, so they keep
		// their offsets and follow it under the body.
		monsterContainer.transform.position = new Vector3(0, 0, -20.0f);
		monsterContainer.transform.parent = monsterBody.transform;
		
		setMonstersColor(monstersList);
		
		Vector3 monster1Position = new Vector3(659.7036f, 170.2142f, -20.0f);
		Vector3 monster2Position = new Vector3(659.7036f, -48.59701f, -20.0f);
		Vector3 monster3Position = new Vector3(659.7036f, -92.96252f, -20.0f);
		Vector3 monster4Position = new Vector3(659.7036f, 95.69891f, -20.0f);
		
		GameObject monster2 = null;
		switch(monsterrowsCount)
		{
			// Only a row count of 2 has a case; for other counts the body stays at the origin and
			// monster2 stays null.
			case 2:	Vector3 monster1MovePos = new Vector3(-743.0f, monster1Position.y, -20);
					Vector3 monster2MovePos = new Vector3(-743.0f, monster2Position.y, -20);
					monsterBody.transform.position = monster1Position;
					// Instantiate copies the body with its components and sprite children but
					// appends "(Clone)" to the name, so the copy is renamed to the color name that
					// SK_MonsterController matches against.
					monster2 = Instantiate(monsterBody) as GameObject;
					monster2.transform.position = monster2Position;
					monster2.transform.parent = gameObject.transform;
					monster2.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					monster2.name = dataManager.getMonsterColorName();
					// Both rows slide linearly to x = -743, over 19 and 20 seconds so they arrive
					// apart, and iTween then calls destroyMonster on this object, passing the
					// monster that moved.
					iTween.MoveTo(monsterBody, iTween.Hash("position", monster1MovePos, "time", 19, "oncompletetarget", gameObject, "oncomplete", "destroyMonster", "oncompleteparams", monsterBody, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(monster2, iTween.Hash("position", monster2MovePos, "time", 20, "oncompletetarget", gameObject, "oncomplete", "destroyMonster", "oncompleteparams", monster2, "easetype", iTween.EaseType.linear));
					break;
		}
		
		// Update's end-of-game check waits for this list to empty.
		allMonsters.Add(monsterBody);
		allMonsters.Add(monster2);
		
		monsterWavesCount--;
		// Chains the next question: questions 1 to 4 each schedule one more, so the fifth is the
		// last; the call fires 8.5 s later whether or not the current monsters are gone.
		if(questionPlayed < 5)
			Invoke("loadQuestion", 8.5f);
	}
	
	/// <summary>
	/// Reached when a monster finishes its slide; removing it counts toward emptying allMonsters
	/// just as a correct hit does.
	/// </summary>
	private void destroyMonster(GameObject monster)
	{
		Destroy(monster);
		
		if(allMonsters.Contains(monster) == true)
			allMonsters.Remove(monster);
		
		Transform[] children = gameObject.GetComponentsInChildren<Transform>();
	}
		
		
	
	private GameObject getMonsterContainer()
	{
		GameObject monsterContainer = null;
		monsterContainer = Cocos2DExtensions.CreateSpriteWithSize (monsterContainer, "Monster", 1.0f, 1.0f, false);
		return monsterContainer;
	}
	
	/// <summary>
	/// Tints sprites by index using the data manager's "r,g,b" color in 0 to 255, e.g. "255, 128,
	/// 0" becomes (1, 0.502, 0), with GetAsFloat trimming the spaces. With more than six sprites,
	/// indices 3 to 6 are tinted, plus index 10 when there are more than ten. Otherwise only index
	/// 3 is tinted, which needs at least four sprites. Categories other than Colors and Alphabets
	/// keep their original colors.
	/// </summary>
	private void setMonstersColor(List<GameObject> monsters)
	{
		string category = dataManager.getMonstersCategory();
		string color = dataManager.getMonsterColor();
		string[] colors = color.Split(',');
		
		if((category.Equals("Colors") || category.Equals("Alphabets")) && monsters.Count > 6)
		{
			monsters[3].renderer.material.color = new Color(GetAsFloat(colors[0])/255.0f,GetAsFloat(colors[1])/255.0f, GetAsFloat(colors[2])/255.0f, 1.0f);
			monsters[4].renderer.material.color = new Color(GetAsFloat(colors[0])/255.0f,GetAsFloat(colors[1])/255.0f, GetAsFloat(colors[2])/255.0f, 255.0f);
			monsters[5].renderer.material.color = new Color(GetAsFloat(colors[0])/255.0f,GetAsFloat(colors[1])/255.0f, GetAsFloat(colors[2])/255.0f, 255.0f);
			monsters[6].renderer.material.color = new Color(GetAsFloat(colors[0])/255.0f,GetAsFloat(colors[1])/255.0f, GetAsFloat(colors[2])/255.0f, 255.0f);
			if(monsters.Count > 10)
				monsters[10].renderer.material.color = new Color(GetAsFloat(colors[0])/255.0f,GetAsFloat(colors[1])/255.0f, GetAsFloat(colors[2])/255.0f, 255.0f);
		}else if(category.Equals("Colors") || category.Equals("Alphabets"))
		{
			monsters[3].renderer.material.color = new Color(GetAsFloat(colors[0])/255.0f,GetAsFloat(colors[1])/255.0f, GetAsFloat(colors[2])/255.0f, 1.0f);
		}
	}
	
	private void loadNextGameInLoop()
	{
		AGGameState.loadNextGameInLoop(AGGameIndex.k_JungleWorld_SlingKing);
	}
	
	
	/// <summary>
	/// These static accessors return values set in createColorMonster, so they give null until the
	/// first question has been built.
	/// </summary>
	public static Hashtable getAnimationImages()
	{
		return monsterIdleAnimations;
	}
	
	public static string getBulletColor()
	{
		return monsterBodyName;
	}
	
	public static string getAmmoImageName()
	{
		return ammoImageName;
	}
	
	private void createAlphabetMonster()
	{
	}
	
	private void playIdleAnimation()
	{
	}
	
	private float GetAsFloat(string val)
	{
		return float.Parse(val.Trim());
	}
	
	private void OnGameEndScreen()
	{
		// Clearing the list keeps Update's end check from queuing this screen again.
		allMonsters = null;
		EndScreenTexture.SetActive(true);
		EndScreenIckyMood.SetActive(true);

		AmmoContainer.SetActive(false);
		Invoke("loadNextGameInLoop", 3.0f);

		//Ceiling the correctAttempts value
		if(correctAttempts == 6)
			correctAttempts--;
		Debug.Log("Correct Attempts before ceil: " + correctAttempts);
		if(correctAttempts < 10)
		{
			float val = ((float) (correctAttempts - 1))/2.0f;
			correctAttempts = (int) Mathf.Ceil(val);
		}
		else
		{
			correctAttempts = correctAttempts / 2;
		}

		Debug.Log("Correct Attempts afer ceil: " + correctAttempts);

		// Counts 3 to 5 get the happy mood with rising praise textures; 0 to 2 share the sad mood
		// and try-again texture, with stars shown only for 1 and 2.
		switch(correctAttempts)
		{
			case 5:	EndScreenIckyMood.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "Text_Screen_IckyHappy") as Texture2D;
					EndScreenTexture.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "End_screen_well-done") as Texture2D;
					playEndScreenVO(SK_Constants._VO + "all_correct_3");
					showStars(5);
					break;
			
			case 4:	EndScreenIckyMood.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "Text_Screen_IckyHappy") as Texture2D;
					EndScreenTexture.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "End_screen_great-job") as Texture2D;
					playEndScreenVO(SK_Constants._VO + "all_correct_1");
					showStars(4);
					break;
			
			case 3:	EndScreenIckyMood.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "Text_Screen_IckyHappy") as Texture2D;
					EndScreenTexture.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "End_screen_good-job") as Texture2D;
					playEndScreenVO(SK_Constants._VO + "all_correct_6");
					showStars(3);
					break;
			
			case 2:	EndScreenIckyMood.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "Text_Screen_Ickysad") as Texture2D;
					EndScreenTexture.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "End_screen_try-again") as Texture2D;
					playEndScreenVO(SK_Constants._VO + "all_wrong_2");
					showStars(2);
					break;
			
			case 1:	EndScreenIckyMood.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "Text_Screen_Ickysad") as Texture2D;
					EndScreenTexture.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "End_screen_try-again") as Texture2D;
					playEndScreenVO(SK_Constants._VO + "all_wrong_2");
					showStars(1);
					break;
			
			case 0:	EndScreenIckyMood.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "Text_Screen_Ickysad") as Texture2D;
					EndScreenTexture.transform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(SK_Constants.AMMO_SPRITES + "End_screen_try-again") as Texture2D;
					playEndScreenVO(SK_Constants._VO + "all_wrong_2");
					break;
			
			default: break;					
		}
	}
	
	/// <summary>
	/// Activates the first starCount stars; the array must hold at least that many entries or
	/// indexing throws.
	/// </summary>
	private void showStars(int starCount)
	{
		if(endScreenStars != null && endScreenStars.Length > 0)
		{
			for (int i = 0; i < starCount; i++)
			{
				endScreenStars[i].SetActive(true);
			}
		}
	}
	
	private void hideAllStars()
	{
		if(endScreenStars != null && endScreenStars.Length > 0)
		{
			for (int i = 0; i < endScreenStars.Length; i++)
			{
				endScreenStars[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Advances the wave progress bar once per question: the marker moves 26 units left, and the
	/// red line grows by 30 in x scale while moving 15 left, half the growth, which holds its right
	/// end in place if the line is centered and one unit wide.
	/// </summary>
	private void moveWaveBar()
	{
		if(waveBarMonster != null)
		{
			Vector3 waveMonsterPos = waveBarMonster.transform.position;
			waveMonsterPos.x -= 26;
			waveBarMonster.transform.position = waveMonsterPos;
			
			if(waveBarRedLine != null)
			{
				Vector3 waveRedLineScale = waveBarRedLine.transform.localScale;
				waveRedLineScale.x += 30;
				waveBarRedLine.transform.localScale = waveRedLineScale;
				
				Vector3 waveRedLinePos = waveBarRedLine.transform.position;
				waveRedLinePos.x -= 15;
				waveBarRedLine.transform.position = waveRedLinePos;
			}
		}
	}
	
	/// <summary>
	/// playAudioList takes a list, so the single clip is wrapped in one.
	/// </summary>
	private void playEndScreenVO(string VO)
	{
		AudioClip voAudio = null;
		voAudio = LoadLocalGame.getAssetAccordingToAvailableResource(VO) as AudioClip;
		
		List<AudioClip> vo = new List<AudioClip>();
		vo.Add (voAudio);
		
		BELLERO_SoundManager.playAudioList(vo);
	}
	
	private void screenWellDone()
	{
	}
	
	private void screenGreatJOb()
	{
	}
	
	private void screenGoodJob()
	{
	}
	
	private void screenTryAgain()
	{
	}
}
