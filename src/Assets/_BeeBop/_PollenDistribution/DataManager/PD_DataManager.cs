/*
 * Chooses which pollen-division skill and level a question comes from, generates that question's
 * numbers, and records results to move the player between levels. SetupDataManager loads the
 * OBDProgression table, builds a CoreDataManager and calls LoadQuestionDataForLevel. That call
 * picks the next unlocked skill in turn, reads its level row, and randomly derives bees, pollen
 * per clump, pollen per bee and extra pollen into public fields the game layer reads. After a
 * question, computeResult folds attempts and corrects into the result tables through UpdateData,
 * compares accuracy with the level thresholds, and saves. One shared instance holds all of this
 * state, so SetupDataManager must run before the other public calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;

public class PD_DataManager
{
	/// <summary>
	/// Category ids passed to CoreDataManager and stored as PD_Skill.skillID; each skill's saved
	/// level and results are kept under its id.
	/// </summary>
	private const int PD_Category_Multiples = 186;
	private const int PD_Category_Factors = 187;
	private const int PD_Category_OBD = 194;
	private const int PD_Category_Transition = 189;
	private const int PD_Category_Multiplication = 190;
	private const bool DEBUG_MODE = false;
	/// <summary>
	/// These names become PD_Skill.skillName, which SetCurrentLevel uses as the key into rootTable,
	/// so they must match the progression table's entries.
	/// </summary>
	const string KEY_SKILL_MULTIPLES = "Multiples";
	const string KEY_SKILL_FACTORS = "Factors";
	/// <summary>
	/// Compared against ToLower() of the level strings in GetNumberOfClums, so these must stay
	/// lowercase.
	/// </summary>
	const string k_TotalPollenString = "total pollen";
	const string k_NoOfBees = "# of bees";
	const string k_TotalPollenMinusOne = "(total pollen) - 1";
	
	TextAsset myPlist;
	/// <summary>
	/// Dictionary read from OBDProgression, keyed by skill name; each entry holds a Levels list.
	/// </summary>
	Hashtable rootTable;
	/// <summary>
	/// Progress store for the skill being played, rebuilt for the chosen skill whenever a question
	/// is set up; while it is null, UpdateData and computeResult return at once.
	/// </summary>
	CoreDataManager coreManager;
	/// <summary>
	/// Starts at -1 so the first increment in CalculateSkillToBePlayed selects index 0.
	/// </summary>
	int currentSkillIndex;
	ArrayList levelsArray;
	Hashtable coreDataDictionary;
	ArrayList availableSkills;
	/// <summary>
	/// 1-based: LoadQuestionDataForLevel reads levelsArray[currentLevel - 1].
	/// </summary>
	public int currentLevel = 3;
	
	//--level related data-----    
	string maxNoOfExtraPollen;
	int maxNumberOfPollenPerClump;
	int minNoOfExtraPollen;
	int minNumberOfPollenPerClump;
	int numberOfBeesMax;
	int numberOfBeesMin;
	int numberOfPollenPerBeeMax;
	int numberOfPollenPerBeeMin;
	int numberOfClumpsMax;
	int numberOfClumpsMin;
	int totalLevels;
	/// <summary>
	/// Only the exact value "total" makes ShouldCountTotal return true.
	/// </summary>
	string countTotalOrPart;
	//--------------------------
	
	// variables that get fetched from plist and etc
	int  currentLevelPlayedQs;
	int currentLevelNoOfRightAns;
	/// <summary>
	/// Bee count of the previous question, kept so the next draw can avoid repeating it.
	/// </summary>
	int numberOfBeesInLastLevel;
	int numberOfQuestionsPlayedForCurrentSkill;
	
	//--values for current level-----------
	public int failEasyGoto;
	public int succeedHardGoto;
	
	public int numberOfExtraPollens;
	public int numberOfBees;
	public int numberOfPollens;
	public int numberOfClumps;
	public int numberOfPollensPerBee;
	public int numberOfPollenPerClump;
	/// <summary>
	/// Held as percentages (the plist fraction times 100) to match the accuracy computed in
	/// computeResult.
	/// </summary>
	public float thresholdEasy;
	public float thresholdHard;
	public int maxNumQs;
	public int minNumQs;
	public int maxTotalPollen;
	//----------------------------------
	
	//reference to gameplay layer
	public PD_GameLayer mainLayer;
	/// <summary>
	/// Private so instances come only from SharedInstance.
	/// </summary>
	private PD_DataManager() {}
	
	static PD_DataManager _singleton = null;
	
	public static PD_DataManager SharedInstance
	{
		get {
			if (_singleton == null) {
				_singleton = new PD_DataManager();
			}
			return _singleton;
		}
	}
	
	/// <summary>
	/// Order matters: availableSkills and rootTable must exist and coreManager must be set before
	/// LoadQuestionDataForLevel picks a skill. totalLevels is read once here from the Multiples
	/// category and later caps the level of whichever skill is played.
	/// </summary>
	public void SetupDataManager(PD_GameLayer gLayer)
	{   
		mainLayer = gLayer;
		availableSkills = new ArrayList();
		LoadPlistData();
		coreManager = new CoreDataManager(PD_Category_Multiples);
		totalLevels = coreManager.getTotalLevels();
		currentSkillIndex = -1;
		LoadQuestionDataForLevel();
	}

	/// <summary>
	/// Clears the shared reference; the next SharedInstance access builds a blank instance that
	/// needs SetupDataManager again.
	/// </summary>
	public void DestroySharedInstance()
	{
		_singleton = null;
	}
	
	void LoadPlistData()
	{
		CategoriesData categoryData = CategoriesData.getSharedData(null);
		
		Hashtable gameData = categoryData.getGameDataForIndex(AGGameIndex.k_BeeWorld_ObjectBaseDivision);
		
		rootTable = (Hashtable)gameData[@"OBDProgression"];
		
	}
	
	void CleanUpCoreDataDict()
	{
	}
	
	/// <summary>
	/// Rebuilds the list of unlocked skills, then advances currentSkillIndex round-robin and loads
	/// that skill's saved level. With a CoreDataManager, Multiples is always listed, and each later
	/// skill is added when the preceding category's saved level is at least 6. Each check stands
	/// alone, so Factors at level 6 lists Object Based Division even if Multiples is below 6.
	/// Without a CoreDataManager, a random skill and level are used instead.
	/// </summary>
	void CalculateSkillToBePlayed()
	{
		availableSkills.RemoveRange(0, availableSkills.Count);
		PD_Skill skill = null;
		int thresholdLevel = 6;
		
		if (coreManager != null)
		{
			skill = new PD_Skill(PD_Category_Multiples, KEY_SKILL_MULTIPLES, PD_Constants.SKILL_MULTIPLES);
		}
		else
		{
			// Integer Range excludes the upper bound, giving 0 to 4; Transition limits the random
			// level to 6, the others to 27.
			int randomSkillIndex = UnityEngine.Random.Range(0, 5);
			int randomLevel = 27;
			switch (randomSkillIndex)
			{
			case 0:
				skill = new PD_Skill(PD_Category_Multiples, KEY_SKILL_MULTIPLES, PD_Constants.SKILL_MULTIPLES);
				break;
			case 1:
				skill = new PD_Skill(PD_Category_Factors, KEY_SKILL_FACTORS, PD_Constants.SKILL_FACTORS);
				break;
			case 2:
				skill = new PD_Skill(PD_Category_OBD, "Object Based Division", PD_Constants.SKILL_DIVISION);
				break;
			case 3:
				skill = new PD_Skill(PD_Category_Transition, "Transition", PD_Constants.SKILL_TRANSITION);
				randomLevel = 6;
				break;
			case 4:
				skill = new PD_Skill(PD_Category_OBD, "Multiplication", PD_Constants.SKILL_MULTIPLICATION);
				break;
			default:
				
				break;
			}
			
			// The +1 makes randomLevel itself reachable.
			currentLevel = UnityEngine.Random.Range(1, randomLevel + 1);
			Debug.Log("CurrentLevel: " + currentLevel);
		}
		
		availableSkills.Add(skill);
		int categoryLevel = 3;
		
		if (coreManager != null)
		{
			categoryLevel = new CoreDataManager(PD_Category_Multiples).getCurrentLevel();
		}
		
		if (categoryLevel >= thresholdLevel)
		{
			if (coreManager != null)
			{
				skill = new PD_Skill(PD_Category_Factors, KEY_SKILL_FACTORS, PD_Constants.SKILL_FACTORS);
				availableSkills.Add(skill);
			}
			else
			{
				skill = new PD_Skill(PD_Category_Multiplication, "Multiplication", PD_Constants.SKILL_MULTIPLICATION);
				availableSkills.Add(skill);
			}
		}
		
		if (coreManager != null)
		{
			Debug.Log("CoreManager is not null");
			CoreDataManager tempManager = null;
			tempManager = new CoreDataManager(PD_Category_Factors);
			int level = tempManager.getCurrentLevel();
			
			if (level >= thresholdLevel)
			{
				skill = new PD_Skill(PD_Category_OBD, "Object Based Division", PD_Constants.SKILL_DIVISION);
				availableSkills.Add(skill);
				// These reassignments are replaced at the end of the method, where coreManager is
				// rebuilt for the selected skill.
				coreManager = tempManager;
			}
			
			tempManager = new CoreDataManager(PD_Category_OBD);
			level = tempManager.getCurrentLevel();
			
			if (level >= thresholdLevel)
			{
				skill = new PD_Skill(PD_Category_Transition, "Transition", PD_Constants.SKILL_TRANSITION);
				availableSkills.Add(skill);
				coreManager = tempManager;
			}
			
			tempManager = new CoreDataManager(PD_Category_Transition);
			level = tempManager.getCurrentLevel();
			
			if (level >= thresholdLevel)
			{
				skill = new PD_Skill(PD_Category_Multiplication, "Multiplication", PD_Constants.SKILL_MULTIPLICATION);
				availableSkills.Add(skill);
				coreManager = tempManager;
			}
			
		}
		
		// Example: with two listed skills the index goes from -1 to 0, then 1, then 2, which wraps
		// to 0, so the skills alternate between questions.
		++ currentSkillIndex;
		int maxIndex = availableSkills.Count - 1;
		
		if (currentSkillIndex > maxIndex)
		{
			currentSkillIndex = 0;
		}
		
		if (coreManager != null)
		{
			coreManager = new CoreDataManager(((PD_Skill)availableSkills[currentSkillIndex]).skillID);
			currentLevel = coreManager.getCurrentLevel();
		}
	}
	
	void SetCurrentLevel()
	{
		// Needs a valid currentSkillIndex and a rootTable entry for the skill name that holds a
		// Levels list, or the lookups below fail.
		PD_Skill skill = (PD_Skill)availableSkills[currentSkillIndex];            
		Hashtable skillDict = (Hashtable)rootTable[skill.skillName];
		levelsArray = (ArrayList)skillDict[@"Levels"];
		
		Debug.Log("Skill: " + skill.skillName + " -- CurrentSkillIndex: " + currentSkillIndex + " -- Level: " + currentLevel);
		// The label is optional, but mainLayer itself must be set.
		if (mainLayer.label != null)
			mainLayer.label.text = string.Format("Skill: {0} -- Level: {1}", skill.skillName, currentLevel);
	}
	
	
	/// <summary>
	/// Returns true when the new count repeats the previous question; otherwise records it and
	/// returns false, so a do-while on this rerolls until the count changes. Callers skip it when
	/// only one count is possible, because that loop could never end.
	/// </summary>
	bool IsLastLevelHaveSameNumberOfBees()
	{
		if (numberOfBees == numberOfBeesInLastLevel)
			return true;
		numberOfBeesInLastLevel = numberOfBees;
		return false;
	}
	
	/// <summary>
	/// Resolves the symbolic limit "(# bees -1)" from the current bee count; any other text must
	/// parse as an integer or int.Parse throws.
	/// </summary>
	int GetMaxNoOfExtraPollens(string val)
	{
		if (val.Equals(@"(# bees -1)"))
		{
			return (numberOfBees - 1);
		}
		else
			return int.Parse(val);
	}
	
	/// <summary>
	/// Turns symbolic clump bounds into numbers using the current pollen and bee counts, then
	/// returns a random clump count between them, inclusive. A bound matching none of the phrases
	/// leaves that field's earlier value in place.
	/// </summary>
	int GetNumberOfClums(string min, string max)
	{
		if (min.ToLower().Equals(k_TotalPollenString))
		{
			numberOfClumpsMin = numberOfPollens;
		}
		else if (min.ToLower().Equals(k_NoOfBees))
		{
			numberOfClumpsMin = numberOfBees; 
		}
		
		if (max.ToLower().Equals(k_TotalPollenString))
		{
			numberOfClumpsMax = numberOfPollens;
		}
		else if (max.ToLower().Equals(k_TotalPollenMinusOne))
		{
			numberOfClumpsMax = numberOfPollens - 1;
		}
		
		return UnityEngine.Random.Range(numberOfClumpsMin, numberOfClumpsMax + 1);
	}
	
	void CleaupAndSetupLevel()
	{
		CalculateSkillToBePlayed();
		SetCurrentLevel();
		
	}
	
	/// <summary>
	/// Generates one question. Example in remainder mode with 2 to 6 bees, 3 pollen per clump and
	/// at least 1 extra: the bee floor becomes 4, say 5 bees are drawn, and the extra pollen is the
	/// first multiple of 3 from 1 to 4, which is 3. Pollen per bee is then a multiple of 3 that
	/// keeps bees × perBee + extras within maxTotalPollen.
	/// </summary>
	public void LoadQuestionDataForLevel()
	{
		CleaupAndSetupLevel();
		
		// A level beyond the Levels list makes this index fail.
		Hashtable levelDict = (Hashtable)levelsArray[currentLevel - 1];
		failEasyGoto = AGGameState.GetAsInt(levelDict[@"failEasyGoto"]);
		minNumQs = AGGameState.GetAsInt(levelDict[@"minNumQs"]);
		maxNumQs = AGGameState.GetAsInt(levelDict[@"maxNumQs"]);
		countTotalOrPart = (string)levelDict[@"countTotalOrPart"];
		// Example: 0.8 in the plist becomes 80.
		thresholdEasy = AGGameState.GetAsFloat(levelDict[@"thresholdEasy"]) * 100;
		thresholdHard = AGGameState.GetAsFloat(levelDict[@"thresholdHard"]) * 100;
		succeedHardGoto = AGGameState.GetAsInt(levelDict[@"succeedHardGoto"]);
		minNumberOfPollenPerClump = AGGameState.GetAsInt(levelDict[@"minNumberOfPollenPerClump"]);
		maxNumberOfPollenPerClump = AGGameState.GetAsInt(levelDict[@"maxNumberOfPollenPerClump"]);
		minNoOfExtraPollen = AGGameState.GetAsInt(levelDict[@"minNoOfExtraPollen"]);
		maxNoOfExtraPollen = (string)levelDict[@"maxNoOfExtraPollen"];
		numberOfBeesMin = AGGameState.GetAsInt(levelDict[@"numberOfBeesMin"]);
		numberOfBeesMax = AGGameState.GetAsInt(levelDict[@"numberOfBeesMax"]);
		numberOfPollenPerBeeMin = AGGameState.GetAsInt(levelDict[@"numberOfPollenPerBeeMin"]);
		numberOfPollenPerBeeMax = AGGameState.GetAsInt(levelDict[@"numberOfPollenPerBeeMax"]);
		maxTotalPollen = AGGameState.GetAsInt(levelDict[@"maxTotalPollen"]);
		
		// +1 because integer Random.Range excludes its upper bound.
		numberOfPollenPerClump = UnityEngine.Random.Range(minNumberOfPollenPerClump, maxNumberOfPollenPerClump + 1);
		
		int newNumberOfBeesMax = numberOfBeesMax;
		
		
		//set number of pollen per clump between these values
		if (maxNoOfExtraPollen.Equals(@"(# bees -1)"))
		{
			// Lowers the bee floor while j exceeds one clump, so that bees − 1 can hold at least
			// one whole clump of extras. Example: beesMin 2, beesMax 6, 3 per clump: j = 5 and 4
			// give ratios above 1, j = 3 gives exactly 1 and stops, so the floor is 4.
			for (int j = numberOfBeesMax - 1; j >= numberOfBeesMin; --j)
			{
				int total = j;
				float rem = (float)total/(float)numberOfPollenPerClump;
				
				if (rem <= 1)
				{
					break;
				}
				else
					newNumberOfBeesMax = j;
			}
			
			//set number of bees between these values
			if (newNumberOfBeesMax == numberOfBeesMax)
			{
				numberOfBees = UnityEngine.Random.Range(newNumberOfBeesMax, numberOfBeesMax + 1);
			}
			else
			{
				do
				{
					numberOfBees = UnityEngine.Random.Range(newNumberOfBeesMax, numberOfBeesMax + 1);
				}while(IsLastLevelHaveSameNumberOfBees());
			}
			
			int range = numberOfBees - 1;
			
			// Takes the smallest multiple of the clump size from minNoOfExtraPollen up to bees −
			// 1; a minimum of 0 yields 0 at once. If none fits, numberOfExtraPollens keeps its
			// value from the previous question.
			for (int k = minNoOfExtraPollen; k <= range; ++k)
			{
				
				if (k % numberOfPollenPerClump == 0 )
				{
					numberOfExtraPollens = k;
					break;
				}
			}
			
		}
		else
		{
			//set number of bees between these values
			if (numberOfBeesMin == numberOfBeesMax)
			{
				numberOfBees = UnityEngine.Random.Range(numberOfBeesMin, numberOfBeesMax + 1);
			}
			else
			{
				do
				{
					numberOfBees = UnityEngine.Random.Range(numberOfBeesMin, numberOfBeesMax + 1);
				}while(IsLastLevelHaveSameNumberOfBees());
			}
			
			numberOfExtraPollens = 0;
			
		}        
		
		//set number of pollen per bee between these values
		
		
		
		ArrayList resultArray = new ArrayList();
		// At most two passes run; bees are redrawn between them only when the first candidate
		// already exceeded maxTotalPollen.
		int revisitCount = 0;
		
		do
		{
			// Candidates are multiples of the clump size; the total grows with i, so the first one
			// over maxTotalPollen ends the pass. Example: 4 bees, 0 extras, 2 per clump, range 1
			// to 6, max 20: 2 gives 8 and 4 gives 16, both kept, 6 gives 24 and stops, leaving {2,
			// 4}.
			for (int i = numberOfPollenPerBeeMin; i <= numberOfPollenPerBeeMax; ++i)
			{
				int rem = i % numberOfPollenPerClump;
				
				if (rem == 0)
				{
					int total = numberOfBees * i + numberOfExtraPollens;
					
					if (total <= maxTotalPollen)
					{
						resultArray.Add(i);
					}
					else
					{
						if (resultArray.Count == 0)
						{
							//revisit calculation only once
							--numberOfBeesMax;
							
							// When the floor is at or above the lowered max, draws once instead of
							// looping on the repeat check.
							if (newNumberOfBeesMax >= numberOfBeesMax)
							{
								numberOfBees = UnityEngine.Random.Range(newNumberOfBeesMax, numberOfBeesMax + 1);
							}
							else
							{
								do
								{
									numberOfBees = UnityEngine.Random.Range(newNumberOfBeesMax, numberOfBeesMax + 1);
								}while(IsLastLevelHaveSameNumberOfBees());
							}
						}
						break;
					}
				}
			}
			
		}while(resultArray.Count == 0 && ++revisitCount < 2);
		
		// Fallback when nothing fits: any per-bee count in range, without the clump-size or
		// maxTotalPollen limits.
		if (resultArray.Count == 0)
		{
			numberOfPollensPerBee = UnityEngine.Random.Range(numberOfPollenPerBeeMin, numberOfPollenPerBeeMax + 1);
			numberOfPollens = numberOfBees * numberOfPollensPerBee + numberOfExtraPollens;
		}
		else
		{
			int randomIndex = UnityEngine.Random.Range(0, resultArray.Count);
			numberOfPollensPerBee = (int)resultArray[randomIndex];
			// Total pollen includes the extras; GetRequiredPollenCount and the result path leave
			// them out.
			numberOfPollens = numberOfBees * numberOfPollensPerBee + numberOfExtraPollens;
		}
	}
	
	/// <summary>
	/// Stores index as given; only the log adds 1.
	/// </summary>
	public void UpdateCurrentLevelIndex(int index)
	{
		currentLevel = index;
		Debug.Log("CurrentLevel: " + (currentLevel + 1));
	}
	
	/// <summary>
	/// Adds one question's attempts and corrects to the stored tables: the row keyed "total/bees"
	/// (4 bees × 3 pollen gives "12/4"), if present, and summary row "1", which must exist. The
	/// path row's attempted, and row "1"'s questionsPlayed and totalQuestionsPlayed, grow only when
	/// something was correct or the skill is Multiplication; the other counters always grow.
	/// Nothing is saved here.
	/// </summary>
	public void UpdateData(int attempts, int corrects)
	{
		if (coreManager == null)
		{
			return;
		}
		
		Debug.Log("Update Data Called");
		// Leaves out extra pollen, so the key names only the evenly shared part.
		int totalPollens = numberOfBees * numberOfPollensPerBee;
		Hashtable csvTables = coreManager.getResultDict();
		string path = null;
		
		path = string.Format("{0}/{1}", totalPollens, numberOfBees);
		
		PD_Skill skill = (PD_Skill)availableSkills[currentSkillIndex];
		Hashtable pathDict = (Hashtable)csvTables[path];
		
		if (pathDict != null)
		{
			int pathAttempted = AGGameState.GetAsInt(pathDict[@"attempted"]);			
			int pathSolved = AGGameState.GetAsInt(pathDict[@"solved"]);
			int pathTotalQuestionsPlayed = AGGameState.GetAsInt(pathDict[@"totalQuestionsPlayed"]); 
		
			if (corrects > 0 || skill.skillName.Equals("Multiplication"))
			{
				pathAttempted += attempts;
			}
			
			pathSolved = pathSolved + corrects;
			// Modify the values fetched
			pathTotalQuestionsPlayed += attempts;
			
			pathDict[@"attempted"] = pathAttempted;
			pathDict[@"solved"] = pathSolved;
			pathDict[@"totalQuestionsPlayed"] = pathTotalQuestionsPlayed;
		}        
		Debug.Log("UpdateData: Fetching Data done");
		
		Hashtable dataTable = (Hashtable)csvTables["1"];
		// Fetching data
		int levelAttempts = AGGameState.GetAsInt(dataTable[@"levelAttempts"]);
		int levelCorrects = AGGameState.GetAsInt(dataTable[@"levelCorrects"]);
		
		int attempted = AGGameState.GetAsInt(dataTable[@"attempted"]);
		int solved = AGGameState.GetAsInt(dataTable[@"solved"]);
		int questionsPlayed = AGGameState.GetAsInt(dataTable[@"questionsPlayed"]);
		int totalQuestionsPlayed = AGGameState.GetAsInt(dataTable[@"totalQuestionsPlayed"]); 
		
		// modifying
		levelAttempts = levelAttempts + attempts;
		levelCorrects = levelCorrects + corrects;
		
		attempted += attempts;
		solved += corrects;
		
		if (corrects > 0 || skill.skillName.Equals("Multiplication"))
		{
			questionsPlayed += attempts;
			totalQuestionsPlayed += attempts;
		}
        
		
		Debug.Log("UpdateLevel: Update the local values to dict");
		// updating local values
		dataTable[@"levelAttempts"] = levelAttempts;
		dataTable[@"levelCorrects"] = levelCorrects;
		dataTable[@"attempted"] = attempted;
		dataTable[@"solved"] = solved;
		dataTable[@"questionsPlayed"] = questionsPlayed; 
		dataTable[@"totalQuestionsPlayed"] = totalQuestionsPlayed;
	}
	
	/// <summary>
	/// Writes the current level and the result tables back through coreManager and persists them;
	/// coreManager must be set.
	/// </summary>
	void saveData()
	{
		Debug.Log("SaveData Called");
		coreManager.setCurrentLevel(currentLevel);
		coreManager.setResultDict(coreManager.getResultDict());
		coreManager.saveManager();
		Debug.Log("Save Done");
	}
	
	/// <summary>
	/// Zeroes only the per-level counters in every result row, so a new level counts afresh while
	/// attempted, solved and totalQuestionsPlayed keep their running totals.
	/// </summary>
	void ResetLevelData()
	{
		Debug.Log("ResetLevelData Called");
		PD_Skill skill = (PD_Skill)availableSkills[currentSkillIndex];
		Hashtable csvTables = coreManager.getResultDict();
		
		foreach(string pathKey in csvTables.Keys)
		{
			Hashtable dataTable = (Hashtable)csvTables[pathKey];
			
			dataTable[@"levelAttempts"] = 0;
			dataTable[@"levelCorrects"] = 0;
			dataTable[@"questionsPlayed"] = 0;
		}
		Debug.Log("ResetLevelData method end");
	}
	
	void SaveCurrentLevel()
	{
		//save current level for this skill
		coreManager.setCurrentLevel(currentLevel);
	}
	
	/// <summary>
	/// Records a finished question, then decides the level move from counters summed over every
	/// result row. Nothing moves until questionsPlayed reaches minNumQs. Example with thresholds 70
	/// and 90: 8 of 10 correct (80%) goes up one level, 9 of 10 jumps to succeedHardGoto, and below
	/// 70 goes to failEasyGoto only once maxNumQs questions are played. Results are saved whenever
	/// coreManager is set.
	/// </summary>
	public void computeResult(int attempts, int corrects)
	{
		if (coreManager == null)
		{
			return;
		}
		
		Debug.Log("Compute Result Called");
		UpdateData(attempts, corrects);
		
		PD_Skill skill = (PD_Skill)availableSkills[currentSkillIndex];
		Hashtable csvTables = coreManager.getResultDict();
		int totalPollens = numberOfBees * numberOfPollensPerBee;
		Hashtable dataTable = (Hashtable)csvTables["1"];
		int totalPlayed = 0;
		int totalAttempts = 0;
		int totalCorrects = 0;
		// Level before any change, reported in the news feed events.
		int tempLevel = currentLevel;
		
		foreach(string pathKey in csvTables.Keys)
		{
			Hashtable localData = (Hashtable)csvTables[pathKey];
			totalPlayed = totalPlayed + AGGameState.GetAsInt(localData[@"questionsPlayed"]);
			
			totalCorrects = totalCorrects + AGGameState.GetAsInt(localData[@"levelCorrects"]);
			totalAttempts = totalAttempts + AGGameState.GetAsInt(localData[@"levelAttempts"]);
		}
		
		//total number of questions played and calculation accordingly
		if (totalPlayed >= minNumQs)
		{
			// Zero attempts with zero corrects gives NaN, which fails both threshold tests and
			// leaves only the maxNumQs branch.
			float percent = (float)totalCorrects / (float)totalAttempts * 100;
			
			if (percent >= thresholdEasy && percent < thresholdHard)
			{
				ResetLevelData();
				int categoryStatus = coreManager.getCategoryStatus();
				// Feed events fire only while the category status is 0; reaching the last level
				// sets it to 1, which stops later events.
				if (categoryStatus == 0)
				{
					AGGameState.fireNewsFeedForSkill(skill.skillName, skill.skillID, tempLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
					
					if ((currentLevel >= totalLevels) && categoryStatus == 0)
					{
						coreManager.setCategoryStatus(1);
						AGGameState.fireNewsFeedForSkill(skill.skillName, skill.skillID, tempLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
					}                    
				}
				++ currentLevel;
				
				// Capped at totalLevels, which was read from the Multiples category.
				if (currentLevel > totalLevels)
				{
					currentLevel = totalLevels;
				}
				
				SaveCurrentLevel();
				Debug.Log("currentLevel++ = " + currentLevel + "");
			}
			else if (percent >= thresholdHard)
			{
				ResetLevelData();
				int categoryStatus = coreManager.getCategoryStatus();
				if (categoryStatus == 0)
				{
					AGGameState.fireNewsFeedForSkill(skill.skillName, skill.skillID, tempLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
					
					if ((currentLevel >= totalLevels) && categoryStatus == 0)
					{
						coreManager.setCategoryStatus(1);
						AGGameState.fireNewsFeedForSkill(skill.skillName, skill.skillID, tempLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
					}
				}
				currentLevel = succeedHardGoto; 
				
				if (currentLevel > totalLevels)
				{
					currentLevel = totalLevels;
				}
				
				SaveCurrentLevel();
				Debug.Log("succeedHardGoto = " + succeedHardGoto + "");
			}
			else if (totalPlayed >= maxNumQs)
			{
				//reset required data to 0
				ResetLevelData();
				
				// failEasyGoto is stored without the totalLevels cap.
				currentLevel = failEasyGoto;
				SaveCurrentLevel();
				Debug.Log("failEasyGoto  =  " + failEasyGoto + "");
			}
		}
		
		saveData();
		
	}
	
	public string GetCurrentSkillEnviromentName()
	{
		PD_Skill skill = (PD_Skill)availableSkills[currentSkillIndex];
		return skill.skillNameForEnvironment;
	}
	
	/// <summary>
	/// Exact, case-sensitive match.
	/// </summary>
	public bool ShouldCountTotal()
	{
		if (countTotalOrPart.Equals("total"))
			return true;
		return false;
	}
	
	/// <summary>
	/// Leaves out numberOfExtraPollens.
	/// </summary>
	public int GetRequiredPollenCount()
	{
		return numberOfBees * numberOfPollensPerBee;
	}
    
}

/// <summary>
/// skillID is the category id for CoreDataManager, skillName the key into the progression table,
/// and skillNameForEnvironment the value that GetCurrentSkillEnviromentName returns.
/// </summary>
public class PD_Skill 
{
	public string skillName;
	public string skillNameForEnvironment;
	public int skillID = -1;
	
	
	public PD_Skill(int sID, string name, string nameForEnviroment)
	{
		skillID = sID;
		skillName = name;
		skillNameForEnvironment = nameForEnviroment;
	}
}
