/*
 * Tracks a learner's progress through the levels of a letter hide-and-seek game. The constructor
 * loads per-level progression settings from the shared category data and per-letter results from a
 * CoreDataManager, then fetchLevelData reads the current level's thresholds and letter lists. Each
 * answered question goes through calculateResult, which updates that letter's counters and mastery
 * flag. Once every letter to find is mastered, calculateLevelResult totals their counters and
 * levelCompleteWithThreshold picks the next level, records stats and clears the per-level
 * counters. saveData writes the level and results back to the core manager.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;

	public class CWHSDataManager
	{
		/// <summary>
		/// Progression settings keyed "Level1", "Level2", and so on, each an inner Hashtable.
		/// </summary>
		private Hashtable allLevels;
		/// <summary>
		/// Per-letter result dictionaries keyed by uppercase letter, taken from coreManager and
		/// handed back in saveData.
		/// </summary>
		private Hashtable allCategoriesCoreData;
		
		private CoreDataManager coreManager;

		public string[]	letterHiding;
		public string[]	letterToFind;

		public int currentLevel=1;
		public int currentCategoryID=130;
		public string currentCategory="Matching Upper and Lowercase Letters";
		public AGGameIndex gameIndex=AGGameIndex.k_CircusWorld_ABCHidenSeek;
		
		/// <summary>
		/// Both thresholds compare against the ratio (attempts - corrects) / corrects, so lower
		/// means better play.
		/// </summary>
		private float easyThreshold;
		private float hardThreshold;
		private int nextLevel;
		private int failEasyGoto;
		private int succeedHardGoto;
		private int minQuestions;
		private int maxQuestions;
		
		private bool hasMastered;

		/// <summary>
		/// allLevels and coreManager must be set before fetchLevelData runs, because it reads both.
		/// </summary>
		public CWHSDataManager()
		{
			CategoriesData catData=CategoriesData.getSharedData(null);
			Hashtable inputDict=catData.getGameDataForIndex(gameIndex);
			allLevels=((Hashtable)inputDict["ProgressionData"]);
			coreManager = new CoreDataManager(currentCategoryID);
			allCategoriesCoreData = coreManager.getResultDict();
			fetchLevelData();
		}

		public void fetchLevelData()
		{
			if(allLevels==null){
				Debug.Log("Exception: level data not available ... something wrong with plist");
				return;
			}

			// A stored level of zero or less is treated as level 1.
			currentLevel=coreManager.getCurrentLevel();
			if(currentLevel<=0)
				currentLevel=1;
			string levelKey=string.Format("Level{0}",currentLevel);
			Hashtable innerDict=(Hashtable)allLevels[levelKey];
			// A missing level entry falls back to Level1; if that is missing too, every setting
			// keeps its previous value.
			if(innerDict==null){
				Debug.Log("Exception: not data for current level available ... trying level1 ...");
				innerDict=(Hashtable)allLevels["Level1"];
				if(innerDict==null){
					Debug.Log("Exception: not data for any level available ... terminate");
					return;
				}	
			}

			easyThreshold=GetAsFloat(innerDict["EasyThreshold"]);
			hardThreshold=GetAsFloat(innerDict["HardThreshold"]);
			failEasyGoto=GetAsInt(innerDict["failEasyGoto"]);
			succeedHardGoto=GetAsInt(innerDict["succeedHardGoto"]);
			// NextLevel must be stored as a numeric string; any other type or format throws here.
			nextLevel=int.Parse(((string)innerDict["NextLevel"]));

			minQuestions=GetAsInt(innerDict["MinQuestions"]);
			maxQuestions=GetAsInt(innerDict["MaxQuestions"]);
			
			// Splitting keeps surrounding spaces, so "A, B" yields " B", which would not match a
			// letter key later.
			letterHiding=((string)innerDict["LettersHiding"]).Split(new char[]{','});
			letterToFind=((string)innerDict["LettersToFind"]).Split(new char[]{','});
		}

		/// <summary>
		/// Returns true only when this answer completes the level; a missing letter entry returns
		/// false without saving.
		/// </summary>
		public bool calculateResult(string alphabet,int attempts,int corrects)
		{
			//data managemnt
			if(coreManager==null){
				return false;
			}
			Hashtable letterDict=(Hashtable)allCategoriesCoreData[alphabet.ToUpper()];
			if(letterDict==null){
				return false;
			}
			Debug.Log("reading values from dict");
			int questionsPlayed=GetAsInt(letterDict["questionsPlayed"]);
			int levelAttempts=GetAsInt(letterDict["levelAttempts"]);
			int levelCorrects=GetAsInt(letterDict["levelCorrects"]);
			int totalQuestionsPlayed=GetAsInt(letterDict["totalQuestionsPlayed"]);
			int totalAttempts=GetAsInt(letterDict["attempted"]);
			int totalCorrects=GetAsInt(letterDict["solved"]);
			// Direct cast, so a missing or non-bool hasMastered entry throws.
			hasMastered=(bool)letterDict["hasMastered"];
			Debug.Log("reading end");
			questionsPlayed++;
			levelAttempts+=attempts;
			levelCorrects+=corrects;
			totalQuestionsPlayed++;
			totalAttempts+=attempts;
			totalCorrects+=corrects;

			Debug.Log("calculating threshold");
			float threshold=0f;
			// Example: 5 attempts and 4 corrects give (5-4)/4 = 0.25; zero corrects give 100,
			// avoiding division by zero.
			if(levelCorrects>0){
				threshold=((float)levelAttempts-(float)levelCorrects)/(float)levelCorrects;
			}else{
				threshold=100;
			}
			
			// Before minQuestions the stored mastery is kept; from then on it follows
			// easyThreshold, and reaching maxQuestions forces mastery regardless of accuracy.
			if(questionsPlayed>=minQuestions){
				if(threshold>easyThreshold){
					hasMastered=false;
				}else{
					hasMastered=true;
				}
			}
			if(questionsPlayed>=maxQuestions){
				hasMastered=true;
			}
			
			letterDict["totalQuestionsPlayed"]=totalQuestionsPlayed;
			letterDict["attempted"]=totalAttempts;
			letterDict["solved"]=totalCorrects;
			letterDict["questionsPlayed"]=questionsPlayed;
			letterDict["levelAttempts"]=levelAttempts;
			letterDict["levelCorrects"]=levelCorrects;
			letterDict["hasMastered"]=hasMastered;

			bool levelComplete=true;
			// Every letter to find must have an entry in allCategoriesCoreData; the loop stops at
			// the first unmastered one.
			for(int i=0;i<letterToFind.Length;i++){
				Hashtable innerDict=(Hashtable)allCategoriesCoreData[letterToFind[i].ToUpper()];
				bool mastered=(bool)innerDict["hasMastered"];
				if(!mastered){
					levelComplete=false;
					break;
				}
			}
			if(levelComplete){
				calculateLevelResult();
			}
			// When the level completed, this save stores the counters already cleared by
			// resetLevelSpecificData.
			saveData();
			return levelComplete;
		}

		/// <summary>
		/// Totals the level counters over all letters to find; example: 12 attempts and 10 corrects
		/// give a threshold of 0.2.
		/// </summary>
		private void calculateLevelResult()
		{
			int la=0;
			int lc=0;
			int qp=0;
			foreach(string letter in letterToFind){
				Hashtable innerDict=(Hashtable)allCategoriesCoreData[letter.ToUpper()];
				la+=GetAsInt(innerDict["levelAttempts"]);
				lc+=GetAsInt(innerDict["levelCorrects"]);
				qp+=GetAsInt(innerDict["questionsPlayed"]);
			}
			float threshold=0f;
			if(lc>0){
				threshold=((float)la-(float)lc)/(float)lc;
			}else{
				threshold=100;
			}
			
			Debug.Log("level threshold"+threshold);
			levelCompleteWithThreshold(threshold,la,lc);
		}

		// update for completion report
		public void levelCompleteWithThreshold(float obtainedThreshold,int levelAttempts,int levelCorrects)
		{
			// temp keeps the level just played for stats, news and the progression log.
			int temp=currentLevel;
			Debug.Log("Am i working ??????");
			// Above easyThreshold goes to failEasyGoto; between the thresholds advances one level;
			// at or below hardThreshold jumps to succeedHardGoto. Example with easy 0.5 and hard
			// 0.1: 0.2 advances by one. On the last level the two passing bands leave the level
			// unchanged.
			if(obtainedThreshold>easyThreshold){
				currentLevel=failEasyGoto;
				AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID,currentCategory, temp, easyThreshold, hardThreshold, obtainedThreshold, hasMastered, AGLevelSnapshotType.K_Error); 
			}else if(obtainedThreshold<=easyThreshold && obtainedThreshold>hardThreshold){
				if(currentLevel<coreManager.getTotalLevels()){
					currentLevel++;
					AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID,currentCategory, temp, easyThreshold, hardThreshold, obtainedThreshold, hasMastered, AGLevelSnapshotType.K_Error); 
					AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, temp, AGNewsFeedType.AGNewsFeedTypeLevel);
				}
			}else if(obtainedThreshold<=hardThreshold){
				if(currentLevel<coreManager.getTotalLevels()){
					currentLevel=succeedHardGoto;
					AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID,currentCategory, temp, easyThreshold, hardThreshold, obtainedThreshold, hasMastered, AGLevelSnapshotType.K_Error); 
					AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, temp, AGNewsFeedType.AGNewsFeedTypeLevel);
				}
			}
			Debug.Log("CurrentLevel"+currentLevel);
			coreManager.setCurrentLevel(currentLevel);
			// Finishing the final level moves a not-started category to in progress and posts a
			// category news item.
			if(temp==coreManager.getTotalLevels()){
				if(coreManager.getCategoryStatus()==(int)AGCategoryStatusType.k_NotStarted){
					coreManager.setCategoryStatus((int)AGCategoryStatusType.k_InProgress);
					AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, temp, AGNewsFeedType.AGNewsFeedTypeCategory);
				}
			}
			Debug.Log("Level changed from:"+temp+"to"+currentLevel);
			saveData();
			coreManager.LogProgressionData(temp,currentLevel,obtainedThreshold,levelAttempts,levelCorrects);
			// Counters are cleared after saving, so only the next save persists the reset.
			resetLevelSpecificData();
		}

		private void resetLevelSpecificData()
		{
			// Clears every letter in the result data, not only the letters to find in this level.
			foreach(string key in allCategoriesCoreData.Keys){
				Hashtable dict=(Hashtable)allCategoriesCoreData[key];
				dict["questionsPlayed"]=0;
				dict["levelAttempts"]=0;
				dict["levelCorrects"]=0;
				dict["hasMastered"]=false;
			}
		}

		public void saveData()
		{
			// The level and results are handed over before saveManager so both are included in one
			// save.
			coreManager.setCurrentLevel(currentLevel);
			coreManager.setResultDict(allCategoriesCoreData);
			coreManager.saveManager();
		}

		public float GetAsFloat(object theObject)
		{
			if( theObject == null )
				return 0f;
			
			// Boxed values must be unboxed as their exact type, so each numeric type is checked
			// before converting.
			if( theObject.GetType() == typeof(int) )
				return (int)theObject;
			else if( theObject.GetType() == typeof(long) )
				return (long)theObject;
			else if( theObject.GetType() == typeof(float) )
				return (float)theObject;
			else if( theObject.GetType() == typeof(double) )
				return (float)((double)theObject);
			
			// Any other type reaches this cast and throws InvalidCastException.
			return (float)theObject;
		}
		
		public int GetAsInt(object theObject)
		{
			if( theObject == null )
				return 0;
			
			// long, float and double values are narrowed to int, with fractions truncated toward
			// zero.
			if( theObject.GetType() == typeof(int) )
				return (int)theObject;
			else if( theObject.GetType() == typeof(long) )
				return (int)(long)theObject;
			else if( theObject.GetType() == typeof(float) )
				return (int)(float)theObject;
			else if( theObject.GetType() == typeof(double) )
				return (int)((double)theObject);
			
			return (int)theObject;
		}
	}
