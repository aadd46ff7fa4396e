/*
 * Loads the "SKProgressionData" tables for one game index from the shared categories data. Each
 * loadQuestion call then takes the next level from the Colors list and draws a random wave, ammo
 * sequence and monster. Keys chain through the tables: the level names waves, the wave names ammo
 * sequences and monsters, and those name resource entries for images, colors, idle animations and
 * the collider. Results land in fields that the getters return, so loadQuestion must run before
 * any getter. Until then the getters return null, and getMonsterRows fails to parse.
 */
using System;
using UnityEngine;
using System.Collections;

public class SK_DataManager
{
    private enum MODE
    {
        ALPHABETS,
        COLORS
    }

    private Hashtable allCategoriesCoreData;

    private Hashtable ammoDic;
    private Hashtable levelsDic;
    private Hashtable monstersDic;
    private Hashtable resourcesDic;
    private Hashtable shieldsDic;
    private Hashtable wavesDic;
    private Hashtable alphabetsDic;
    private Hashtable colorsDic;
    private ArrayList colorsList;
    private ArrayList alphabetsList;
    private ArrayList monsterImagesList;   

    private string launchers;
    private string rows;
    private string waveID;
    private string starThreshold;
    private string monstersCategory;
    private string monsterColor;
    private string monsterRows;
    private Hashtable monsterCollider;
    private string ammoImageName;
    private string monsterColorName;
    private Hashtable monsterIdleAnimations;

    /// <summary>
    /// Starts at -1 so the first loadQuestion call lands on index 0.
    /// </summary>
    private int     currentLevel    = -1;

    public SK_DataManager(AGGameIndex gIndex, int categoryIndex, string file)
    {
        CategoriesData childModel       = CategoriesData.getSharedData(file);
        Hashtable alphabetGameData      = childModel.getGameDataForIndex(gIndex);

        // Every table below comes out of this single entry; a missing key gives null and the casts
        // that follow pass null on.
        Hashtable sk_progressionData    = (Hashtable) alphabetGameData["SKProgressionData"];

        //Start Setting Our Variables
        ammoDic     = (Hashtable)sk_progressionData["ammo"];
        levelsDic   = (Hashtable)sk_progressionData["levels"];
        monstersDic = (Hashtable)sk_progressionData["monsters"];
        resourcesDic = (Hashtable)sk_progressionData["resources"];
        shieldsDic  = (Hashtable)sk_progressionData["shields"];
        wavesDic    = (Hashtable)sk_progressionData["waves"];

        // Each list entry is one level's Hashtable, indexed by currentLevel in loadQuestion.
        colorsList      = (ArrayList)levelsDic["Colors"];
        alphabetsList   = (ArrayList)levelsDic["Alphabets"];
        //End
    }

    public void fetchLevelData()
    {
    }

    public void loadQuestion()
    {
        // Increment before the bound check keeps the index in 0..18: after a call that used 18,
        // the next call reaches 19 and resets to 0, so the Colors list needs at least 19 entries.
        currentLevel++;

        if (currentLevel >= 19)
        {
            currentLevel = 0;
        }

        Debug.Log("currentLevel: " + currentLevel);

        monstersCategory = "Colors";

        Hashtable currentLevelData  = (Hashtable) colorsList[currentLevel];

        this.launchers              = (string)currentLevelData["launchers"];
        this.rows                   = (string)currentLevelData["rows"];
        string _waveIds             = (string)currentLevelData["waveIds"];

        // The level stores its waves as a comma list; Random.Range with int bounds excludes the
        // upper bound, so for "w1,w2,w3" Length is 3 and the index is 0, 1 or 2 with equal chance.
        string[] _wDelimArr         = _waveIds.Split(',');        
        int randIndex               = UnityEngine.Random.Range(0, _wDelimArr.Length);
        this.waveID                 = _wDelimArr[randIndex];

        monstersCategory            = "Colors";
        Hashtable _monstersCategoryDic;

        // With the value set just above, the Colors wave table is the one read.
        if(monstersCategory.Equals("Colors"))
        {
            _monstersCategoryDic    = (Hashtable)wavesDic["Colors"];
        }
        else
        {
            _monstersCategoryDic    = (Hashtable)wavesDic["Alphabets"];
        }

        Hashtable _currentWaveDic   = (Hashtable)_monstersCategoryDic[waveID];

        //Process Received Info
        string         _numOfLaunchers   = (string)_currentWaveDic["Number of Launchers"];
        string         _oneLetterPerL    = (string)_currentWaveDic["One Letter Per Launcher"];
        string         _ammoCapacity     = (string)_currentWaveDic["ammoCapacity"];
        string         _ammoRefreshDelay = (string)_currentWaveDic["ammoRefreshDelay"];
        
        string _spriteSequence             = (string)_currentWaveDic["ammoSequence"];

        // Same pick-one-from-a-comma-list step as the waves; the chosen name is the key into the
        // ammo table.
        string[] _wSprSequence      = _spriteSequence.Split(',');        
        int _randIndex              = UnityEngine.Random.Range(0, _wSprSequence.Length);
        _spriteSequence             = _wSprSequence[_randIndex];

        string         _gSpeedMode       = (string)_currentWaveDic["globalSpeedMode"];
        string         _maxDelay         = (string)_currentWaveDic["maxDelay"];
        string         _minDelay         = (string)_currentWaveDic["minDelay"];

        string _monster             = (string)_currentWaveDic["monsters"];

        string[] _wM                = _monster.Split(',');        
        _randIndex                  = UnityEngine.Random.Range(0, _wM.Length);
        _monster                    = _wM[_randIndex];

        // Only the text before the first 'x' is used, as the monster key: "m2x3" splits into "m2"
        // and "3", and "m2" is looked up.
        string[] _wDelimM           = _monster.Split('x');

        string         _perfectScore     = (string)_currentWaveDic["perfectScore"];

        //Launchers and Rows
        this.monsterRows            = this.rows;

        Hashtable _ammoDic          = (Hashtable)ammoDic[_spriteSequence];

        string         comboType = (string)_ammoDic["Combo Type"];
        string         id     = (string)_ammoDic["ID"];
        string         cType  = (string)_ammoDic["catagoryType"];
        string         mass   = (string)_ammoDic["mass"];
        string         power  = (string)_ammoDic["power"];
        string         reId   = (string)_ammoDic["resourceId"];
        string         size   = (string)_ammoDic["size"];
        string         sl     = (string)_ammoDic["slow"];
        string         sr     = (string)_ammoDic["splashRadius"];
        string         symbol = (string)_ammoDic["symbol"];

        Hashtable      mDic   = (Hashtable)monstersDic[_wDelimM[0]];

        string         mName        = (string)mDic["Name"];
        string         mSymbol      = (string)mDic["Symbol"];
        string         mbreakInto   = (string)mDic["breakInto"];
        string         mcategory    = (string)mDic["category"];
        string         mcolor       = (string)mDic["color"];
        string         mhelathPoints= (string)mDic["healthPoints"];
        string         mresourceId  = (string)mDic["resourceId"];
        string         mrewardPt    = (string)mDic["rewardPoints"];
        string         mshieldId    = (string)mDic["shieldId"];
        string         mspeed       = (string)mDic["speed"];
        string         mweight      = (string)mDic["weight"];

        // Replaces the fixed "Colors" set earlier, so getMonstersCategory reports the chosen
        // monster's own category.
        this.monstersCategory       = mcategory;
        this.monsterColorName       = mcolor;

        //Fetch Images For this Monster
        Hashtable      _ammoResources           = (Hashtable)resourcesDic["ammo"];
        Hashtable      _ammoResourceDic         = (Hashtable)_ammoResources[reId];
        Hashtable      colorsResources          = (Hashtable)resourcesDic["colors"];
        Hashtable      monsterResources         = (Hashtable)resourcesDic["monsters"];
        // Despite the local's name, this list comes from the ammo resource, and its first entry
        // becomes the ammo image name.
        ArrayList      monsterImageArray        = (ArrayList)_ammoResourceDic["images"];
        string         _name                    = (string)monsterImageArray[0];
        
        // The monster's color name is the key here; the stored path is what getMonsterColor
        // returns, while getMonsterColorName returns the name itself.
        string         _colorPath               = (string)colorsResources[mcolor];
        
        Hashtable      _monsterResourceDic      = (Hashtable)(monsterResources[mresourceId]);
        Hashtable      _monsterAnimationsDic    = (Hashtable)_monsterResourceDic["animations"];
        Hashtable      _monsterColliderDic      = (Hashtable)_monsterResourceDic["collider"];
        
        ArrayList      _monsterHitGood          = (ArrayList)_monsterAnimationsDic["goodHit"];
        ArrayList      _monsterHit1             = (ArrayList)_monsterAnimationsDic["hitAnimation1"];
        ArrayList      _monsterHit2             = (ArrayList)_monsterAnimationsDic["hitAnimation2"];
        ArrayList      _monsterIdleArray        = (ArrayList)_monsterAnimationsDic["idle"];
        ArrayList      _monsterImagesArray      = (ArrayList)_monsterResourceDic["images"];       
       
        // Rebuilt on every call, pairing idle[i] with images[i] as its key. The images list needs
        // at least as many entries as idle, and a repeated image name makes Hashtable.Add throw.
        monsterIdleAnimations       = new Hashtable();
        for(int i=0; i<_monsterIdleArray.Count; i++)
        {
            ArrayList _temp         = (ArrayList)_monsterIdleArray[i];
            monsterIdleAnimations.Add(_monsterImagesArray[i], _temp);
        }

        // Both are references into the loaded data, so callers receive the same collection
        // instances.
        this.monsterCollider        = _monsterColliderDic;
        this.monsterImagesList      = _monsterImagesArray;

        monsterColor                = _colorPath;
        ammoImageName               = _name;
        // Removes ".png" wherever it appears: "ball.png" becomes "ball".
        ammoImageName               = ammoImageName.Replace(".png", string.Empty);
    }
    
    public ArrayList getMonsterImages()
    {
        return monsterImagesList;
    }
    
    public Hashtable getMonsterIdleAnimation()
    {
        return monsterIdleAnimations;
    }
    
    public string getMonstersCategory()
    {
        return monstersCategory;
    }
    
    public string getMonsterColor()
    {
        return monsterColor;
    }
    
    public string getMonsterColorName()
    {
        return monsterColorName;
    }
    
    public int getMonsterRows()
    {
        // Parses on every call and throws if the rows text is not a whole number, as with a null
        // before loadQuestion has run.
        return int.Parse(monsterRows);
    }
    
    public Hashtable getMonsterColliderInfo()
    {
        return monsterCollider;
    }
    
    public string getAmmoImageName()
    {
        return ammoImageName;
    }

    #region CONVERSIONS
    /// <summary>
    /// Null gives 0. Int32, Int64, float and double are unboxed as their own type and then cast, so
    /// an Int64 of 5 gives 5f and a double of 2.75 gives 2.75f.
    /// </summary>
    public float GetAsFloat(object theObject)
    {
        if (theObject == null)
            return 0.0f;
        else if (theObject.GetType() == typeof(Int32))
            return (float)(Int32)theObject;
        else if (theObject.GetType() == typeof(Int64))
            return (float)(Int64)theObject;
        else if (theObject.GetType() == typeof(float))
            return (float)theObject;
        else if (theObject.GetType() == typeof(double))
            return (float)(double)theObject;
        else
            return (float)theObject;
    }

    /// <summary>
    /// Float and double are truncated toward zero, so 2.9 gives 2 and -2.9 gives -2. An Int64
    /// outside int range wraps in an unchecked context.
    /// </summary>
    public int GetAsInt(object theObject)
    {
        if (theObject == null)
            return 0;
        else if (theObject.GetType() == typeof(Int32))
            return (int)theObject;
        else if (theObject.GetType() == typeof(Int64))
            return (int)(Int64)theObject;
        else if (theObject.GetType() == typeof(float))
            return (int)(float)theObject;
        else if (theObject.GetType() == typeof(double))
            return (int)(double)theObject;
        else
            return (int)theObject;
    }
    #endregion
    

    public void getID()
    {
    }
    
    public void getResourceID(string resourceId)
    {
    }

    public void getBreakInto(string breakInto)
    {
    }

    public void getSymbol(string Symbol)
    {
    }

    public void getHealthPoints(string healthPoints)
    {
    }

    public void getRewardPoints(string rewardPoints)
    {
    }

    public void getShieldID(string shieldId)
    {
    }
}
