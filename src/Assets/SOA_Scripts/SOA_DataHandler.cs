/*
 * Loads level definitions from a plist and keeps the current level in PlayerPrefs under
 * "SOA_currentLevel". GetDataForLevelNumber reads the stored level, treating 0 as 1, and returns
 * that entry of the plist's "levels" array. GetStarsForAllLevels rebuilds a table with zero stars
 * for levels 1 through the current level. calculateResult writes the star count for the current
 * level, then advances the level, wrapping after the last one, and saves it.
 */
using UnityEngine;
using System.Collections;

public class SOA_DataHandler{
	
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;
	private Hashtable _plistData;
	
	public int currentCategoryID = 182;
	public int currentLevel;
	public string currentCategory = "Sense Of Space";
	
	public Hashtable allLevelStarData = new Hashtable();
	
	/// <summary>
	/// Upper bound for level wrap-around; getTotalLevelsFromCore returns it too.
	/// </summary>
	private int _totalLevels = 20;
	
	public SOA_DataHandler(string plistPath){

		_plistData = new Hashtable();
		allLevelStarData = new Hashtable ();

		PListManager.ParsePListFile(plistPath, ref _plistData);

		if(_plistData.Count > 0){
			Debug.Log("Plist data found");
		}

		// GetInt returns 0 when the key is absent, so a first run starts at 0 until
		// GetDataForLevelNumber normalizes it.
		currentLevel = PlayerPrefs.GetInt("SOA_currentLevel");
	}
	
	public Hashtable GetDataForLevelNumber(){

		currentLevel = PlayerPrefs.GetInt("SOA_currentLevel");

		// 0 means nothing was saved; it becomes 1 and is written back so later reads agree.
		if(currentLevel == 0){
			currentLevel = 1;
		}
		
		Debug.Log("SOA_Level: " + currentLevel);
		
		PlayerPrefs.SetInt("SOA_currentLevel", currentLevel);
		
		Hashtable _dataForLevel = new Hashtable();
		
		ArrayList _levelsArray = _plistData["levels"] as ArrayList;				
		
		//parse the hashtable to get the data for each of the level
		_dataForLevel = _levelsArray[currentLevel - 1] as Hashtable;
		
		if(_dataForLevel == null)
		{
			Debug.Log("Data was null for LevelNumber: " + (currentLevel - 1));
			// If that entry is not a Hashtable, the next entry, at index currentLevel, is used
			// instead.
			_dataForLevel = _levelsArray[currentLevel] as Hashtable;
		}
		
		return _dataForLevel;
	}
	
	//Set the stars for the current level 
	private void setStarsForCurrentLevel(int level, int _starCount){
		
		// Hashtable.Add throws on a duplicate key, so each level may be added only once per
		// rebuild.
		allLevelStarData.Add(level,_starCount);
	}
	
	//get the stars for all the levels in the right order 
	public Hashtable GetStarsForAllLevels(){
		
		// After Clear the count is zero, so the table is always refilled; with currentLevel 3 it
		// becomes {1:0, 2:0, 3:0}.
		allLevelStarData.Clear ();
		
		int maxLevel = currentLevel;
		
		if(allLevelStarData.Count == 0)
		{
			for (int i = 1; i <= currentLevel; i++) {
				setStarsForCurrentLevel (i, 0);
			}
		}
		
		return allLevelStarData;
	}
	
	public int GetCurrentLevelInCore(){
		return currentLevel;
	}
	
	public int getTotalLevelsFromCore(){
		return _totalLevels;
	}
	
	//calculate the result and save the record for each level 
	public void calculateResult(int _starCount, int _moves){
		
		// The loop stops right after the write, so the enumerator is not advanced over the
		// modified table.
		foreach(DictionaryEntry element in allLevelStarData){
			
			int _levelNumber_ = (int)element.Key;
			
			if(currentLevel == _levelNumber_){
				allLevelStarData[_levelNumber_] = _starCount;
				break;
			}
		}
		
		updateLevelForEditor();
	}
	
	private void updateLevelForEditor()
	{
		// With 20 levels, 19 becomes 20 and 20 wraps to 1.
		if(currentLevel < _totalLevels)
		{
			currentLevel ++;
		}
		else 
		{
			currentLevel =1;
		}
		
		setCurrentLevelToCore();
	}
	
	public void levelCompleteWithThreshold(int numberOfStars, int levelAttempts, int levelCorrects){
		
	}
	
	public void setCurrentLevelToCore(){

		Debug.Log ("CurrentLevelToSave:" + currentLevel);

		PlayerPrefs.SetInt("SOA_currentLevel", currentLevel);
	}
	
	public void saveDataWithScreenShot(string objectName, byte[] screenshot){
		
	}
	
	public void saveData(){

		setCurrentLevelToCore();
		// The level is saved either way; results go to the core manager only when it and the
		// category data are both set.
		if(coreManager != null && allCategoriesCoreData != null){
			coreManager.setResultDict(allCategoriesCoreData);
			coreManager.saveManager();
		}
	}
}
