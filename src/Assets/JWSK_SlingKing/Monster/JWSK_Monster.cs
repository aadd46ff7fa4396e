using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the monster left by a fixed step every frame, counts it once when it comes into view, and
/// destroys it after it passes the left edge. A hit counts as correct only if the ammo's symbol is
/// in monsterSymbolList. Shielded Alphabet prefabs take three correct hits; all other monsters die
/// on one.
/// </summary>
public class JWSK_Monster : MonoBehaviour {

    // Declare Monster Fields
    private string monsterType;                                         // Tells if the monster is of jumping or normal
    public string monsterCompleteName;                                  // Tells about the characated complete name
    private string monsterSymbol;                                       // Tells about the symbol
    public string[] monsterSymbolList;
    private string monsterCatagory;                                     // Tells about the catagory
    private string monsterColor;                                        // Tells about the color
    private int monsterHealthPoint;                                     // Tells about the number of hits monster can take before destructing
    private string monsterResourceID;                                   // Tells about the resource id of the character model of the monster
    private int monsterRewardPoints;                                    // Awarded points to the player on killing the monster
    private int monsterShieldID;                                        // Tells about the type of monster shield e.g metal shield
    private int monsterSpeed;                                           // Tells about the speed of the monster, useful in differnt levels
    private int monsterWeight;                                          // Tells about the weight of the monster
    private string monsterNameUnique;                                   // tells about the unique name of the monster
    /// <summary>
    /// Static, so one count is shared by every monster in the scene. It only ever goes up here,
    /// once per monster, and the progress bar reads it.
    /// </summary>
    public static int MonstersInTheScreen = 0;                          // Just a static var to tell about the number of monsters on the screen
    public static int MonsterOutOfTheScreen;                            // Just to tell if monster is out of the screen
    /// <summary>
    /// Shared by every monster. It cycles through 0 to 4: a wrong hit at 4 resets it to 0.
    /// </summary>
    public static int WrongHits;                                        // Just to keep track of number of hits the monster takes
    public bool monsterInTheScreen;                                     // Just bool to check if monster in on screen
    public bool monsterOutOfTheScreen;                                  // Checks if monster out of the screen
    private float monsterXPos;                                          // Tells the X position of the monster
    /// <summary>
    /// 3 means the shield is intact and 2 means the armour is intact. At 1 the next correct hit
    /// destroys the monster.
    /// </summary>
    private int monsterDestructionLevel = 3;
    public Animator hitAnimator;

    // Declare some monster objects
    private JWSK_DataManager DataInstance;
    private JWSK_MainLayer parentLayer;
    /// <summary>
    /// World units moved per frame, not per second, so on-screen speed follows the frame rate.
    /// Wrong hits lower it to 0.025 for one second.
    /// </summary>
    private float difference = 0.05f;

	// Use this for initialization
	void Start () {
	    
        DataInstance = JWSK_DataManager.GetSharedInstance();
        // JWSK_MainLayer must sit on the main camera. Update and the collision code use
        // parentLayer without a null check.
        parentLayer = Camera.main.GetComponent<JWSK_MainLayer>();
	}

	// Update is called once per frame
	void Update () {

        Vector3 monsterXPosition = gameObject.transform.position;
        monsterXPosition.x -=difference;
        gameObject.transform.position = monsterXPosition;
        monsterXPos = gameObject.transform.position.x;
        
        // With ScreenWidth 10, the monster is counted once x reaches 5. The flag keeps later
        // frames from counting it again.
        if(monsterXPos <= JWSK_Constants.ScreenWidth / 2f && monsterInTheScreen == false)
        {
            monsterInTheScreen = true;
            MonstersInTheScreen++;
        }
        // The removal line is 20% past the left half-width, so with ScreenWidth 10 the monster is
        // removed at x <= -6, after it has fully left view.
        if (monsterXPos <= -((JWSK_Constants.ScreenWidth*1.2f) / 2f) && monsterOutOfTheScreen == false)
        {
            Debug.Log("Monster Out of the Screen");
            monsterOutOfTheScreen = true;
            // Remove the monster from the list
            parentLayer.MonstersRefArrayList.Remove(gameObject);
            Destroy(gameObject);
        }        
	}

    #region Methods for Monster loading

    // method to initialize the monster
    public void InitializeMonster(Hashtable monsterProperties, Hashtable colorsDict)
    {
        // Initialize the monster with given properties
        initializeMonsterProperties(monsterProperties);

        // Must run after the properties are read, because the category, colour and symbols used
        // below come from them.
        if (monsterCatagory == "Alphabets")
        {
            // Index 0 is the monster itself. The loops below visit every second entry from 2, and
            // the alphabet is parented to entry 1, so both depend on the prefab's hierarchy order.
            Transform[] monsterChildren = gameObject.transform.GetComponentsInChildren<Transform>();

            // Update the moonster color
            for (int i = 2; i < monsterChildren.Length; i += 2)
            {
                // j starts at 1 to skip the child's own transform.
                Transform[] monsterChildTransforms = monsterChildren[i].transform.GetComponentsInChildren<Transform>();

                for (int j = 1; j < monsterChildTransforms.Length; j++)
                {
                    if (monsterChildTransforms[j].name == "torso" ||
                       monsterChildTransforms[j].name == "hand02" ||
                       monsterChildTransforms[j].name == "hand01" ||
                       monsterChildTransforms[j].name == "leg01" ||
                       monsterChildTransforms[j].name == "leg02")
                    {
                        // The colour is looked up and parsed again for every matching part, and
                        // every part gets the same colour.
                        ArrayList colorList = setMonsterColor(colorsDict);
                        // Dictionary values are 0-255 and are scaled to Unity's 0-1 range, e.g.
                        // "255,128,0" gives (1, 0.502, 0). Reading .material gives this renderer
                        // its own material copy.
                        monsterChildTransforms[j].renderer.material.color = new Color((float)colorList[0] / (float)255.0, (float)colorList[1] / (float)255.0, (float)colorList[2] / (float)255.0);
                    }
                }
            }

            // Throw the Alphabet on the monster
            GameObject alphabet = new GameObject("Alphabet");
            alphabet.AddComponent<SpriteRenderer>();
            // Only the first symbol picks the sprite, e.g. Symbol "a,A" loads "ammo_big_a".
            Sprite alphabetSprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/ammo_big_" + monsterSymbolList[0]);
            alphabet.GetComponent<SpriteRenderer>().sprite = alphabetSprite;
            alphabet.transform.parent = monsterChildren[1].transform;
            alphabet.transform.localPosition = new Vector3(-0.22f, -0.36f, -0.27f);
            alphabet.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else
        {
            Transform[] monsterChildren = gameObject.transform.GetComponentsInChildren<Transform>();

            // Update the moonster color
            for (int i = 2; i < monsterChildren.Length; i += 2)
            {
                Transform[] monsterChildTransforms = monsterChildren[i].transform.GetComponentsInChildren<Transform>();

                for (int j = 1; j < monsterChildTransforms.Length; j++)
                {
                    // Monsters outside the Alphabets category get only the torso recoloured.
                    if (monsterChildTransforms[j].name == "torso")
                    {
                        ArrayList colorList = setMonsterColor(colorsDict);
                        monsterChildTransforms[j].renderer.material.color = new Color((float)colorList[0] / (float)255.0, (float)colorList[1] / (float)255.0, (float)colorList[2] / (float)255.0);
                    }
                }
            }
        }
        // Stop the jitter animation on the monster.
        hitAnimator.SetBool("Jitter", false);

    }
    // Method to initialize the monster proerties
    private void initializeMonsterProperties(Hashtable monsterProperties)
    {
        // Keys are exact and mix styles ("Monster Type", "category"). Numbers arrive as strings:
        // int.Parse throws on a missing or non-integer value, and a missing Symbol fails at Split.
        monsterType = (string)monsterProperties["Monster Type"];
        monsterCompleteName = (string)monsterProperties["Name"];
        monsterSymbol = (string)monsterProperties["Symbol"];
        // The parts are not trimmed, so "a, b" yields " b", which never matches ammo symbol "b".
        monsterSymbolList = monsterSymbol.Split(',');
        monsterCatagory = (string)monsterProperties["category"];
        monsterColor = (string)monsterProperties["color"];
        monsterHealthPoint = int.Parse((string)monsterProperties["healthPoints"]);
        monsterResourceID = (string)monsterProperties["resourceId"];
        monsterRewardPoints = int.Parse((string)monsterProperties["rewardPoints"]);
        monsterShieldID = int.Parse((string)monsterProperties["shieldId"]);
        monsterSpeed = int.Parse((string)monsterProperties["speed"]);
        monsterWeight = int.Parse((string)monsterProperties["weight"]);        
    }
    // Set the monsters color
    ArrayList setMonsterColor(Hashtable colorDict)
    {
        // monsterColor must be a key of colorDict whose value is "r,g,b". Fewer than three parts
        // throws.
        string strcolors = (string)colorDict[monsterColor];
        string[] str = strcolors.Split(',');

        // The list holds boxed floats, which is what the (float) casts at the call sites unbox.
        return new ArrayList() { float.Parse(str[0]), float.Parse(str[1]), float.Parse(str[2]) };
    }

    #endregion

    #region Method for Collision of Monster With Ammo

    void OnCollisionEnter2D(Collision2D collidingAmmo)
    {
        // Get the reference of the colling body
        JW_AmmoController collidingBodyScript = collidingAmmo.gameObject.GetComponent<JW_AmmoController>();
        // Collisions with anything that has no JW_AmmoController are ignored.
        if (collidingBodyScript == null) return;
        // Get the symbol of the colling ammo
        bool isTheSymbolCorrect = false;
        // Check the symbol against the list of target symbols
        foreach(string symbol in monsterSymbolList)
        {
            // Exact, case-sensitive comparison.
            if (symbol == collidingBodyScript.symbol)
            {
                isTheSymbolCorrect = true;
                break;
            }
        }
      
          // check if the right symbol is thrown and its an alphabet catagory
        if (isTheSymbolCorrect)
        {
            // Prefabs are told apart by their clone name. A renamed prefab or instance falls
            // through to the one-hit "Normal Monster" branch.
            if (monsterCatagory == "Alphabets")
            {
                Debug.Log("Monster's Catagory is Alphabets");
                if (gameObject.name == "MetalMonsterPrefab(Clone)")
                {
                    // Each correct hit peels one layer: the shield at 3, the armour at 2, then the
                    // whole monster.
                    Debug.Log("Metal Monster");
                        // destroy thevshield of the monster
                    if (monsterDestructionLevel == 3)
                            {
                                Debug.Log("Destroy Shield");
                                destroyMonsterShield();
                                monsterDestructionLevel--;
                            }
                            // destroy body
                    else if (monsterDestructionLevel == 2)
                            {
                                Debug.Log("Destroy Armour");
                                destroyMonsterArmour();
                                monsterDestructionLevel--;
                            }
                            // destroy entire monster
                    else
                            {
                                Debug.Log("Destroy Monster");
                                // The level is not lowered here because the object is destroyed.
                                destroyMonster();
                            }
                }
                    // if the monster is turtle monster
                else if (gameObject.name == "TurtleMonsterPrefab(Clone)")
                {
                    Debug.Log("Turtle Monster");
                        if (monsterDestructionLevel == 3)
                            {
                                Debug.Log("Destroy Shield");
                                destroyMonsterShield();
                                monsterDestructionLevel--;
                            }
                        else if (monsterDestructionLevel == 2)
                            {
                                Debug.Log("Destroy Armour");
                                destroyMonsterArmour();
                                monsterDestructionLevel--;
                            }
                        else
                            {
                                Debug.Log("Destroy Monster");
                                destroyMonster();
                            }
                }
                    // if monster is the football monster
                else if (gameObject.name == "FootballMonsterPrefab(Clone)")
                {
                    Debug.Log("Football Monster");
                        if (monsterDestructionLevel == 3)
                            {
                                Debug.Log("Destroy Helmet");
                                destroyMonsterShield();
                                monsterDestructionLevel--;
                            }
                        else if (monsterDestructionLevel == 2)
                            {
                                Debug.Log("Destroy Pads");
                                destroyMonsterArmour();
                                monsterDestructionLevel--;
                            }
                        else
                            {
                                Debug.Log("Destroy Monster");
                                destroyMonster();
                            }
                }
                else
                {
                    Debug.Log("Normal Monster");
                    destroyMonster();
                }                
            }            
            // Check if the monster catagory is of colors then directly destroy the entire thing
            else if (monsterCatagory == "Colors")
            {
                Debug.Log("Monster's Catagory is Colors");
                destroyMonster();
            }
            // any other catagory leaves the monster untouched
            else
            {
                // A correct hit on any other category changes nothing and scores nothing.
                Debug.Log("Monster's Catagory is Someother");
                return;
            }            
        }
        else
            {
                // A wrong symbol plays a laugh, halves the speed and shakes the monster for one
                // second.
                JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("monster_laugh_03");
                
                if (WrongHits < 4)
                {
                    WrongHits++;
                }
                else
                {
                    WrongHits = 0;
                }
                
                difference = 0.025f;
                hitAnimator.SetBool("Jitter", true);
                Debug.Log("Number of Wrong Hits = " + WrongHits);

                // Invoke looks the method up by name, so renaming stopJitterAnim breaks this. Each
                // wrong hit schedules its own call: with two hits half a second apart, full speed
                // returns one second after the first.
                Invoke("stopJitterAnim", 1);
                          
            }
    }

    void stopJitterAnim()
    {
        // Must match the field's initial value.
        difference = 0.05f;
        hitAnimator.SetBool("Jitter", false);
    }

    /// <summary>
    /// Only the SpriteRenderer is disabled; the part's transform and any collider stay. Metal and
    /// turtle hide the first "shield01" they find. Any other prefab hides every pad and plays one
    /// sound per pad.
    /// </summary>
    private void destroyMonsterShield()
    {
        if (gameObject.name == "MetalMonsterPrefab(Clone)")
        {
            // If the monster is metal then it contains shield over its body, here dectonating a shield first as it has a difference texture and sound
            Transform[] monsterPhasedProperties = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform monsterObject in monsterPhasedProperties)
            {
                if (monsterObject.name == "shield01")
                {
                    JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-thinmetal");
                    monsterObject.GetComponent<SpriteRenderer>().enabled = false;
                    break;
                }
            }
        }
        else if (gameObject.name == "TurtleMonsterPrefab(Clone)")
        {
            // If the monster is turtle then it contains shield over its body, here dectonating a shield first as it has a difference texture and sound
            Transform[] turtleMonsterPhasedProperties = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform monsterObject in turtleMonsterPhasedProperties)
            {
                if (monsterObject.name == "shield01")
                {
                    JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-thinmetal");
                    monsterObject.GetComponent<SpriteRenderer>().enabled = false;
                    break;
                }
            }
        }
        else
        {
           // If the monster is fatty monster destroy the pads
           Transform[] monsterObjects = gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform monsterObject in monsterObjects)
                    {
                        if (monsterObject.name == "pad01" ||
                            monsterObject.name == "pad02" ||
                            monsterObject.name == "pad03" ||
                            monsterObject.name == "pad04")
                        {
                            JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-thud");
                            monsterObject.GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
        }
    }

    /// <summary>
    /// Metal hides five parts. Every other prefab hides body01 and helmet01. One sound plays per
    /// part hidden.
    /// </summary>
    private void destroyMonsterArmour()
    {
        // meaning its a metal monster
        if (gameObject.name == "MetalMonsterPrefab(Clone)")
        {
            // white metallic armour being destroyed - with thin metallic armour   
            Transform[] monsterObjects = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform monsterObject in monsterObjects)
            {
                if (monsterObject.name == "body01" ||
                    monsterObject.name == "eyes01" ||
                    monsterObject.name == "grill01" ||
                    monsterObject.name == "shand02" ||
                    monsterObject.name == "helmet01")
                {
                    JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-thinmetal");
                    monsterObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
        else if (gameObject.name == "TurtleMonsterPrefab(Clone)")
        {
            Debug.Log("Destroy Body And Helmet");
            Transform[] monsterObjects = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform monsterObject in monsterObjects)
            {
                if (monsterObject.name == "body01" ||
                    monsterObject.name == "helmet01")
                {
                    JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-thinmetal");
                    monsterObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
        else
        {
            // fatty monster being destroyed - it dies by removing the armour
            Transform[] monsterObjects = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform monsterObject in monsterObjects)
            {
                if (monsterObject.name == "body01"
                   || monsterObject.name == "helmet01")
                {
                    JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-thud");
                    monsterObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
    }

    private void destroyMonster()
    {
        // blown up the monster 
        JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("armor-blownout");
        // Remove the monster from the list its refrence is stored in the parent layer
        foreach (GameObject monsterRef in parentLayer.MonstersRefArrayList)
        {
            if (monsterRef == gameObject)
            {
                // Removing from the list inside foreach works only because the loop stops at once.
                // Going on after Remove would make the ArrayList enumerator throw.
                parentLayer.MonstersRefArrayList.Remove(monsterRef);
                break;
            }
        }
        // The reward is added once. Destroy takes effect at the end of the frame.
        parentLayer.LevelScore += monsterRewardPoints;
        Destroy(gameObject);
    }

    #endregion

    #region Methods to update the monsters compinents from their different ids

    //Get and Set the monster resources from their respective id's

    private void MonsterResources(string monsterResouceId)
    {
    }

    private void MonsterShields(string monsterShieldId)
    {
    }
    #endregion    
}
