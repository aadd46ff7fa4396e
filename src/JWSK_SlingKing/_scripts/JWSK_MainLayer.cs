/*
 * Runs a level of the sling game from the main camera. Start advances the data manager to the next
 * level and either plays the intro chain or builds the first wave at once. Each wave's data is
 * read from DataInstance; monsters, slings with ammo and a progress bar are then created and
 * tracked in the ArrayList fields. FixedUpdate waits for the monster list to empty and tears the
 * wave down. It then starts the next wave, or after the last one scores the level and shows the
 * result screen; LoadNewLevel starts over from there. The ammo lists are public and shared with
 * JWSK_DestroyAmmo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JWSK_MainLayer : MonoBehaviour 
{
    private ArrayList IckySlingArrayList;
    private ArrayList ProgressBarGameObjectList;
    public bool isReleased = false;
    /// <summary>
    /// The current wave's monsters; FixedUpdate ends the wave once this list is empty.
    /// </summary>
    public ArrayList MonstersRefArrayList;
    /// <summary>
    /// Ammo for "Y" mode (one letter per launcher); JWSK_DestroyAmmo removes entries from it on
    /// collision.
    /// </summary>
    public ArrayList AmmoList;
    /// <summary>
    /// The single sling's queued ammo in "N" mode, each placed at one of the AmmoPositionsN slots.
    /// </summary>
    public ArrayList MultipleAmmosList;
	private ArrayList LaunchersList;
    /// <summary>
    /// Set once a wave's monsters exist, so FixedUpdate cannot end a wave before it is built.
    /// </summary>
    private bool monstersCreated;
    private bool createNewWave = false;
    /// <summary>
    /// True once the last wave has started, so the next cleared wave ends the level.
    /// </summary>
    private bool isLevelComplete = false;
    private bool LevelPass;
	public int LevelScore = 0;
	public Animator IntroAnimation;
    private JWSK_DataManager DataInstance;
    private int ammoNextInSequence;
    /// <summary>
    /// Waves still to start; it counts down from waveIdsList.Length and picks the next wave id.
    /// </summary>
    private int numberOfWaves;
    /// <summary>
    /// Set by the first "N" mode refill of a wave, so later refills put new ammo in the back slot,
    /// AmmoPositionsN[4].
    /// </summary>
    private bool regenerateAmmo = false;
    /// <summary>
    /// Result art: index 0 is used for three or more stars, index 1 for two or fewer.
    /// </summary>
    public Sprite[] spriteSheet;
    /// <summary>
    /// Sum of PerfectScore over the level's waves; it is reset in LoadNewLevel.
    /// </summary>
    private int levelPerfectScore = 0;
    private bool playVOOnWrongHit;
    /// <summary>
    /// Set through RetryButtonStatus and read by LoadNewLevel to replay the level instead of
    /// changing mode.
    /// </summary>
    private bool retryButtonPressed = false;
    public string waveIDName;
    
    private GameObject resultScreen;

	// Use this for initialization
	void Start () 
    {
        DataInstance = JWSK_DataManager.GetSharedInstance();
        // The wave count is read after NextLevel so it matches the wave list of the level just
        // chosen.
        DataInstance.NextLevel();
        getWaveNumber();
        // GetInt returns 0 for a key never saved, so the intro plays only on the first run; saving
        // 1 below keeps it off afterwards.
        if (PlayerPrefs.GetInt("AnimateIntro") == 0)
        {
            playIntroAnimation();
        }
        else
        {
            initializeLevelWave();
        }
        PlayerPrefs.SetInt("AnimateIntro", 1);
	}

    /// <summary>
    /// Polls every physics step for a cleared wave. It destroys the ammo list of the current mode,
    /// the slings and the progress bar, then starts the next wave or scores the level.
    /// StopAllCoroutines cancels pending ammo refills from the finished wave. It runs before
    /// levelCheck because levelCheck starts the result coroutine, which must not be stopped.
    /// </summary>
    void FixedUpdate()
    {
        if (monstersCreated == true && MonstersRefArrayList.Count <= 0)
        {
            if (DataInstance.oneLetterPerLauncher == "N")
            {
                DestroyMultipleAmmos();
            }
            else
            {
                destroyAmmo();
            }
            
            destroyIckySling();
            destroyProgressBar();
            createNewWave = true;
            if (numberOfWaves > 0)
            {
                StopAllCoroutines();
                initializeLevelWave();
            }
            else if (isLevelComplete == true)
            {
                StopAllCoroutines();
                // levelCheck clears monstersCreated, so scoring happens once, until LoadNewLevel
                // builds a new wave.
                levelCheck();
            }
        }
    }

    void getWaveNumber()
    {
        numberOfWaves = DataInstance.waveIdsList.Length;
    }

    void playIntroVideo()
    {

    }

    /// <summary>
    /// Chains the intro: the intro prefab now, the skipping sprite at 7 seconds, and, through
    /// ickySkipping, the first wave at 12 seconds, when the intro prefab destroys itself.
    /// </summary>
    void playIntroAnimation()
    {
        Debug.Log("JWSK_SlingKing/Prefabs/");
        GameObject jwsk_intro = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JWSK_IntroPrefab")) as GameObject;
        JWSK_IntroAnimation intro = jwsk_intro.GetComponent<JWSK_IntroAnimation>();
        intro.InitializeIntroAnimation();
        Invoke("ickySkipping", 7.0f);

    }

    void ickySkipping()
    {
        GameObject ickySkippingObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JWSK_IckySkippingPrefab")) as GameObject;
        JWSK_IckySkipping ickyskipping = ickySkippingObj.GetComponent<JWSK_IckySkipping>();
        // Placed at the first launcher spot; initializeIckySkipping replaces the z value.
        ickyskipping.initializeIckySkipping(JWSK_LauncherPositions.LauncherPositionsY[0]);
        Invoke("initializeLevelWave", 5f);
    }

    private void initializeLevelWave()
    {
        // Only true on a level's first wave, before the countdown below, so the voice-over plays
        // once per level.
        if(numberOfWaves == DataInstance.waveIdsList.Length)
        {
            PlayVoiceOver();
        }

        JWSK_Monster.MonstersInTheScreen = 0;
        createNewWave = false;
        monstersCreated = false;
        regenerateAmmo = false;
        initializeAllLists();
        var colorsDictionary = (Hashtable)DataInstance.resourceObjects["colors"];
        int totalIDs = DataInstance.waveIdsList.Length;	
        // Waves are taken in list order. With 3 ids, numberOfWaves goes 3, 2, 1 and gives indices
        // 0, 1, 2; reaching 0 marks the level complete.
        waveIDName = DataInstance.waveIdsList[totalIDs - numberOfWaves];
        Hashtable waveIDsDict = (Hashtable)DataInstance.RequiredWaves[DataInstance.waveIdsList[totalIDs - numberOfWaves]];
        // The monster list, launcher count and PerfectScore are read from DataInstance only after
        // this call, so they come from this wave's data.
        DataInstance.SetWaveIDData(waveIDsDict);
        numberOfWaves--;

        if(numberOfWaves == 0)
        {
            isLevelComplete = true;
        }
        // Monsters must be created before launchers, because initializeAmmo returns early while
        // MonstersRefArrayList is empty; the progress bar is also handed this list.
        initializeMonsters(DataInstance.monstersList, colorsDictionary);
        initializeLauncher(DataInstance.noOfLaunchers);
        progressBar();
        levelPerfectScore = levelPerfectScore + DataInstance.PerfectScore;

    }
	/// <summary>
	/// Gives each wave list a fresh empty instance. The teardown methods leave several of these
	/// fields null, so this must run before a wave uses them again.
	/// </summary>
	private void initializeAllLists()
	{
		MonstersRefArrayList = new ArrayList ();
		MonstersRefArrayList.RemoveRange (0, MonstersRefArrayList.Count);
		MultipleAmmosList = new  ArrayList();
		MultipleAmmosList.RemoveRange(0, MultipleAmmosList.Count);
		ProgressBarGameObjectList = new ArrayList();
		ProgressBarGameObjectList.RemoveRange(0, ProgressBarGameObjectList.Count);
		IckySlingArrayList = new ArrayList();
		IckySlingArrayList.RemoveRange(0,IckySlingArrayList.Count);
		AmmoList = new ArrayList ();
		AmmoList.RemoveRange (0, AmmoList.Count);

	}

    /// <summary>
    /// Builds the opening voice-over. Below level 1 it uses the two intro clips; otherwise it uses
    /// three clips whose middle one names letters for Alphabets and colors for any other type. The
    /// list is only played for Alphabets, or for Colors below level 7. A Colors wave at level 7,
    /// for example, builds the list and plays nothing.
    /// </summary>
    private void PlayVoiceOver()
    {
        playVOOnWrongHit = false;
        List<AudioClip> audioList = new List<AudioClip>();
        if(DataInstance.currentLevel < 1)
        {
            Debug.Log("CurrentLevel is less than 2");
            AudioClip audioclip1 = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/projectile_dream_intro_1") as AudioClip;
            AudioClip audioclip2 = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/projectile_dream_todo_2") as AudioClip;
            audioList.Add(audioclip1);
            audioList.Add(audioclip2);
        }
        else
        {            
            AudioClip audioclip1 = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/projectile_ammo_all_todo_1a") as AudioClip;
            AudioClip audioclip2;
            if(DataInstance.LevelTypeForWaveID == "Alphabets")
            {
                audioclip2 = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/word_letter") as AudioClip;
            }
            else
            {
                audioclip2 = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/word_color") as AudioClip;
            }
            AudioClip audioclip3 = LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Sounds/VoiceOvers/projectile_ammo_all_todo_1b") as AudioClip;
            audioList.Add(audioclip1);
            audioList.Add(audioclip2);
            audioList.Add(audioclip3);
        }
        if(DataInstance.LevelTypeForWaveID == "Alphabets" || (DataInstance.LevelTypeForWaveID == "Colors" && DataInstance.currentLevel < 7))
        {
            JWSK_SoundsManager.PlayAudioList(audioList);
        }
        
    }

    /// <summary>
    /// In "Y" mode it creates one sling per launcher at LauncherPositionsY[i], each with one ammo,
    /// so the count may be at most 4. Any other value takes the single-sling path with five queued
    /// ammo at AmmoPositionsN[0] to [4].
    /// </summary>
    private void initializeLauncher(int noOfLauchersPerWave)                 //Pass noOfLaunchersPerWave
    {
        if (IckySlingArrayList == null)
        {
            IckySlingArrayList = new ArrayList();
        }
        if (DataInstance.oneLetterPerLauncher == "Y")
        {
            for (int i = 0; i < noOfLauchersPerWave; i++)
            {
                GameObject ickySling = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JWSK_IckySlingPrefab")) as GameObject; //Load and instantiate IckySling
                JWSK_Sling ickyLauncher = ickySling.GetComponent<JWSK_Sling>();              //Find the IckySling Component
                ickyLauncher.InitializeIckySling(JWSK_LauncherPositions.LauncherPositionsY[i]);
                initializeAmmo(i, JWSK_LauncherPositions.LauncherPositionsY[i], ickySling, Vector3.zero);        //Initialize Ammo for particular Launcher
                 IckySlingArrayList.Add(ickySling);             //Add Launcher in the LaunchersList so as to delete in end.                  
            }
        }
        else
        {
            GameObject ickySling = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JWSK_IckySlingPrefab")) as GameObject; //Load and instantiate IckySling
            JWSK_Sling ickyLauncher = ickySling.GetComponent<JWSK_Sling>();              //Find the IckySling Component
            ickyLauncher.InitializeIckySling(JWSK_LauncherPositions.LauncherPositionsN[0]);
            for (int i = 0; i < 5; i++)
            {
                initializeAmmo(i, JWSK_LauncherPositions.LauncherPositionsN[0], ickySling, JWSK_AmmoPositions.AmmoPositionsN[i]);        //Initialize Ammo for particular Launcher ----(1,5) remains hard coded until number of ammo types=5
            }
            
            IckySlingArrayList.Add(ickySling);             //Add Launcher in the LaunchersList so as to delete in end.
            JWSK_Constants.DisplayArraylist(IckySlingArrayList);
        }
    }

    private void initializeAmmo(int launcherNumber, Vector3 launcherPos, GameObject ickySling, Vector3 ammoPosition)
    {
        // A refill after the last monster is gone creates nothing.
        if (MonstersRefArrayList.Count <= 0)
        {
            Debug.Log("All Monsters destroyed");
            return;
        }
        ammoNextInSequence = launcherNumber;
        Hashtable ammunition;
        if (DataInstance.oneLetterPerLauncher == "Y")
        {
            ammunition = (Hashtable)DataInstance.ammoObjects[DataInstance.ammoSequenceList[ammoNextInSequence].ToString()]; //Dictionary of a required ammo
        }
        else
        {
            // The slot index wraps around the sequence: with 3 entries, slots 0 to 4 use entries
            // 0, 1, 2, 0, 1. The wrapped value is also what InitializeAmmo receives.
            launcherNumber = launcherNumber % DataInstance.ammoSequenceList.Length;
            Debug.Log("DataInstance.ammoSequenceList.Length = " + DataInstance.ammoSequenceList.Length);
            Debug.Log("launcherNumber = " + launcherNumber);
            ammunition = (Hashtable)DataInstance.ammoObjects[DataInstance.ammoSequenceList[launcherNumber].ToString()]; //Dictionary of a required ammo
        }
        string catagoryType = (string)ammunition["catagoryType"];
        GameObject ammunitionObj = null;
        // Any category other than Alphabets or Colors gets the shape prefab.
        if (catagoryType == "Alphabets")
        {
            ammunitionObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JW_AlphabetAmmo")) as GameObject;
        }
        else if (catagoryType == "Colors")
        {
            ammunitionObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JW_ColorAmmo")) as GameObject;
        }
        else
        {
            ammunitionObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JW_ShapeAmmo")) as GameObject;
        }

        JW_AmmoController ammoInst = ammunitionObj.GetComponent<JW_AmmoController>();
        // The collider is switched off here. In "N" mode, ReinitializeAmmo turns it back on when
        // this ammo moves into slot 0.
        if (ammunitionObj.name == "JW_AlphabetAmmo(Clone)" || ammunitionObj.name == "JW_ShapeAmmo(Clone)")
        {
            ammoInst.GetComponent<PolygonCollider2D>().enabled = false;
        }
        if (ammunitionObj.name == "JW_ColorAmmo(Clone)")
        {
            ammoInst.GetComponent<CircleCollider2D>().enabled = false;
        }

        ammoInst.InitializeAmmoResources(DataInstance.resourceObjects);
        // After an "N" mode refill the other ammo has moved forward, so the new ammo takes the
        // back slot; "Y" mode always uses the given position.
        if (regenerateAmmo == false)
        {
            ammoInst.InitializeAmmo(launcherNumber, launcherPos, ammunition, ickySling, DataInstance.oneLetterPerLauncher, ammoPosition);
        }
        else
        {
            if (DataInstance.oneLetterPerLauncher == "N")
            {
                ammoInst.InitializeAmmo(launcherNumber, launcherPos, ammunition, ickySling, DataInstance.oneLetterPerLauncher, JWSK_AmmoPositions.AmmoPositionsN[4]);
            }
            else
            {
                ammoInst.InitializeAmmo(launcherNumber, launcherPos, ammunition, ickySling, DataInstance.oneLetterPerLauncher, ammoPosition);
            }
        }
        // The list must match the mode, because FixedUpdate destroys only the current mode's list.
        if (DataInstance.oneLetterPerLauncher == "N")
        {
            MultipleAmmosList.Add(ammunitionObj);
        }
        else
        {
            AmmoList.Add(ammunitionObj);
        }
    }
	/// <summary>
	/// Refills only if ickySlingObj is one of this wave's slings; otherwise the call does nothing.
	/// </summary>
	public void ReinitializeAmmunition(int launcherNumber, Vector3 launcherPos, GameObject ickySlingObj)
	{
        Debug.Log("ReinitializeAmmunition Method Called");
        foreach (GameObject launcher in IckySlingArrayList)
        {
            if (launcher == ickySlingObj)
            {
                StartCoroutine(ReinitializeAmmo(launcherNumber, launcherPos, ickySlingObj));
                break;
            }
        }
	}

    /// <summary>
    /// After a one-second wait, "Y" mode gives the sling a fresh ammo.
    /// </summary>
    private IEnumerator ReinitializeAmmo(int launcherNumber, Vector3 launcherPos, GameObject ickySlingObj)
    {
        Debug.Log("Reinitialize Ammo Method Called");
        yield return new WaitForSeconds(1.0f);
        if (DataInstance.oneLetterPerLauncher == "Y")
        {
            initializeAmmo(launcherNumber, launcherPos, ickySlingObj, Vector3.zero);
        }
        else
        {

            // Moves each queued ammo one slot forward (1 to 0, 2 to 1, 3 to 2, 4 to 3) by matching
            // its current position. Ammo at any other position is left alone. Only the ammo
            // entering slot 0 gets its collider enabled.
            foreach (GameObject ammunition in MultipleAmmosList)
            {
                if (ammunition.transform.position == JWSK_AmmoPositions.AmmoPositionsN[1])
                {
                    ammunition.transform.position = JWSK_AmmoPositions.AmmoPositionsN[0];
                    if (ammunition.gameObject.name == "JW_AlphabetAmmo(Clone)" || ammunition.gameObject.name == "JW_ShapeAmmo(Clone)")
                    {
                        ammunition.GetComponent<PolygonCollider2D>().enabled = true;
                    }
                    if (ammunition.gameObject.name == "JW_ColorAmmo(Clone)")
                    {
                        ammunition.GetComponent<CircleCollider2D>().enabled = true;
                    }
                }
                else if (ammunition.transform.position == JWSK_AmmoPositions.AmmoPositionsN[2])
                {
                    ammunition.transform.position = JWSK_AmmoPositions.AmmoPositionsN[1];
                }
                else if (ammunition.transform.position == JWSK_AmmoPositions.AmmoPositionsN[3])
                {
                    ammunition.transform.position = JWSK_AmmoPositions.AmmoPositionsN[2];
                }
                else if (ammunition.transform.position == JWSK_AmmoPositions.AmmoPositionsN[4])
                {
                    ammunition.transform.position = JWSK_AmmoPositions.AmmoPositionsN[3];
                }
            }
            // Set before the call so the new ammo fills the freed back slot.
            regenerateAmmo = true;
            initializeAmmo(launcherNumber, launcherPos, ickySlingObj, Vector3.zero);
        }
    }
    
	/// <summary>
	/// Each entry is an id and a count joined by 'x', so "&lt;id&gt;x3" makes three copies, and ids
	/// must not contain 'x'. shieldId picks the prefab: 0 gives the white monster for Alphabets or
	/// a prefab named resourceId plus "Prefab", 1 gives metal, 2 gives turtle, and any other value
	/// gives football.
	/// </summary>
	private void initializeMonsters(string[] monstersList, Hashtable colorsDict)
    {
        for (int i = 0; i < monstersList.Length; i++)
        {
            string[] monstersData = monstersList[i].Split('x');             
            Hashtable monstersContent = (Hashtable)DataInstance.monsterObjects[monstersData[0]];   //Dictionary of the monster at that particular name
            int shield = int.Parse((string)monstersContent["shieldId"]);                //Checking for particular shield  
            string category = (string)monstersContent["category"];
            for (int j = 0; j < int.Parse(monstersData[1]); j++)
            {
                GameObject monsterObj;
                if (shield == 0 ) 
                {
                    if (category == "Alphabets")
                    {
                        monsterObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/WhiteMonsterPrefab")) as GameObject;
                    }
                    else
                    {
                        string monsterColor = (string)monstersContent["resourceId"];
                        string monsterColorPref = monsterColor + "Prefab";
                        monsterObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/" + monsterColorPref)) as GameObject;

                    }
                }
                else if (shield == 1)
                {
                    monsterObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/MetalMonsterPrefab")) as GameObject;
                }
                else if (shield == 2)
                {
                    monsterObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/TurtleMonsterPrefab")) as GameObject;
                }
                else
                {
                    monsterObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/FootballMonsterPrefab")) as GameObject;
                }
                Debug.Log("monster name = " + monsterObj);
                JWSK_Monster monsterInst = monsterObj.GetComponent<JWSK_Monster>();
                monsterInst.InitializeMonster(monstersContent, colorsDict);
                MonstersRefArrayList.Add(monsterObj);
            }
        }
        // Shuffled before the rows are assigned, so the on-screen order changes each wave.
        MonstersRefArrayList = JWSK_Constants.ShuffleArrayList(MonstersRefArrayList);
        ArrayList YPositionList = JWSK_MonstersPositions.SetMonstersPositions(MonstersRefArrayList, DataInstance.noOfMonsterRows);
        MonsterPlacement(YPositionList);
        monstersCreated = true;
    }

    /// <summary>
    /// Lines monsters up to the right from x 18 with a gap that grows by 1.5 each time, giving x
    /// 18, 19.5, 22.5, 27, 33 for the first five. Y cycles through yPositionList and wraps back to
    /// index 0 after its last entry.
    /// </summary>
    private void MonsterPlacement(ArrayList yPositionList)
    {
        int yPositionListRepeat = 0;
        int j = 0;
        float XAxis = 18.0f;
        float yOffset = 1.5f;
        foreach (GameObject tempMonstersRefArrayList in MonstersRefArrayList)
        {
            tempMonstersRefArrayList.transform.position = new Vector3(XAxis, (float)yPositionList[yPositionListRepeat], -3);
            XAxis += yOffset * (j + 1);
            j++;
            if (yPositionListRepeat >= yPositionList.Count - 1)
            {
                yPositionListRepeat = 0;
            }
            else
            {
                yPositionListRepeat++;
            }
        }
    }

	/// <summary>
	/// Creates one bar per wave at 0.4 of ScreenWidth and -0.425 of ScreenHieght and hands it the
	/// live monster list. The bar is kept in ProgressBarGameObjectList for teardown.
	/// </summary>
	private void progressBar()
	{
		GameObject progressBarObj = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JWSK_ProgressBarPrefab")) as GameObject;
        progressBarObj.transform.position = new Vector3(JWSK_Constants.ScreenWidth * 0.4f, -JWSK_Constants.ScreenHieght * 0.425f, -5);
		JWSK_ProgressBar progressBarInstance = progressBarObj.GetComponent<JWSK_ProgressBar>();
		progressBarInstance.IniitializeProgressBar(MonstersRefArrayList);
		ProgressBarGameObjectList.Add(progressBarObj);
	}

    /// <summary>
    /// Clears the wave flags so FixedUpdate stops, then maps LevelScore to stars. A score below
    /// TwoStarThreshold gives 1, each higher threshold reached adds one, and FiveStarThreshold or
    /// more gives 5. With thresholds 10, 20, 30, 40, a score of 25 gives 3 stars. Three or more
    /// stars advance currentLevel.
    /// </summary>
    private void levelCheck()
    { 
        isLevelComplete = false;
		createNewWave = false;
		monstersCreated = false;
		regenerateAmmo = false;

        int numberOfStars = 0;
        if (LevelScore < DataInstance.TwoStarThreshold)
        {
            numberOfStars = 1;
        }
        else if (LevelScore >= DataInstance.TwoStarThreshold && LevelScore < DataInstance.ThreeStarThreshold)
        {
            numberOfStars = 2;
        }
        else if (LevelScore >= DataInstance.ThreeStarThreshold && LevelScore < DataInstance.FourStarThreshold)
        {
            numberOfStars = 3;
        }
        else if (LevelScore >= DataInstance.FourStarThreshold && LevelScore < DataInstance.FiveStarThreshold)
        {
            numberOfStars = 4;
        }
        else
        {
            numberOfStars = 5;
        }
        ienumerateDisplayResult(numberOfStars);
        if(numberOfStars>=3)
        {
            DataInstance.currentLevel++;
        }
    }

    private void ienumerateDisplayResult(int numberOfStars)
    {
        StartCoroutine(displayResult(numberOfStars));
    }

    /// <summary>
    /// Shows the result screen one second later; spriteSheet must hold at least two sprites.
    /// </summary>
    private IEnumerator displayResult(int numberOfStars)
    {
        Debug.Log("Number Of Stars = " + numberOfStars);
        yield return new WaitForSeconds(1.0f);
	    resultScreen = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Prefabs/JWSK_ResultScreenPrefab")) as GameObject;
        Sprite spIcky;
        if(numberOfStars <= 2)
        {
            spIcky = spriteSheet[1];
        }
        else
        {
            spIcky = spriteSheet[0];
        }
        JWSK_ResultScreen resultScreenInst = resultScreen.GetComponent<JWSK_ResultScreen>();
        resultScreenInst.InitialResultScreen(numberOfStars, spIcky);
    }

    public void CalculateResultAndSave()
    {
        DataInstance.CalculateResultAndSave();
    }

    /// <summary>
    /// Public route into LoadNewLevel; call RetryButtonStatus(true) first to replay the same level.
    /// </summary>
    public void InvokeLoadNewLevel()
    {
        LoadNewLevel();
    }

    public void RetryButtonStatus(bool retryButtonStatus)
    {
        Debug.Log("RetryButtonStatus Method Called");
        retryButtonPressed = retryButtonStatus;
    }

    /// <summary>
    /// Without a retry, the data manager changes game mode; with one, only isRetry is set. Scores
    /// and the result screen are cleared, the waves are reloaded through NextLevel, and the first
    /// wave starts, which plays the voice-over again.
    /// </summary>
    private void LoadNewLevel()
    {
        if(retryButtonPressed == false)
        {
            DataInstance.ChangeGameMode();
        }
        else
        {
            DataInstance.isRetry = true;
        }
        
        LevelScore = 0;
        levelPerfectScore = 0;
        monstersCreated = false;
        Destroy(resultScreen);
        DataInstance.RequiredWaves.Clear();
        DataInstance.NextLevel();
        getWaveNumber();
        initializeLevelWave();
        if (retryButtonPressed == true)
        {
            // Cleared at the end so the next load changes mode again unless retry is chosen anew.
            retryButtonPressed = false;
        }
    }

	/// <summary>
	/// Destroys every queued ammo, always taking the first entry until the list is empty, then
	/// leaves the field null until initializeAllLists runs.
	/// </summary>
	private void DestroyMultipleAmmos()
	{
        Debug.Log("Multiple Ammos = " + MultipleAmmosList.Count);
        while(MultipleAmmosList.Count > 0)
        {
            GameObject ammunition = MultipleAmmosList[0] as GameObject;
            MultipleAmmosList.Remove(ammunition);
            Destroy(ammunition);
        }
        MultipleAmmosList = null;
	}

    /// <summary>
    /// Same teardown for "Y" mode ammo; the field stays null until the next wave.
    /// </summary>
    private void destroyAmmo()
    {
        Debug.Log("destoryAmmo Called");
        while (AmmoList.Count > 0)
        {
            GameObject ammunition = AmmoList[0] as GameObject;
            AmmoList.Remove(ammunition);
            Destroy(ammunition);
       }
        AmmoList = null;
    }

    /// <summary>
    /// Destroys the wave's slings and leaves the field null until initializeAllLists runs.
    /// </summary>
    private void destroyIckySling()
    {
        Debug.Log("destroyIckySling Method Called");
        while(IckySlingArrayList.Count > 0)
        {
            GameObject ChildIckySling = IckySlingArrayList[0] as GameObject;
            IckySlingArrayList.RemoveAt(0);
            Destroy(ChildIckySling);
			ChildIckySling = null;
        }
       IckySlingArrayList = null;
    }

    /// <summary>
    /// Unlike the other teardowns, this keeps the list and only empties it.
    /// </summary>
    private void destroyProgressBar()
    {
        while (ProgressBarGameObjectList.Count > 0)
        {
            GameObject progressBarGameObject = ProgressBarGameObjectList[0] as GameObject;
            ProgressBarGameObjectList.RemoveAt(0);
            Destroy(progressBarGameObject);
        }
    }

}
