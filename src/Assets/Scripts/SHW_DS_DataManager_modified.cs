/*
 * Loads the shape-drawing levels from a shared category data file, keeps the current level (1 to
 * 10) in PlayerPrefs under "DS_currentLevel", and keeps per-shape attempt counts through a
 * CoreDataManager. The constructor reads the "allShapes" table and the core result dictionary.
 * fetchLevelData must then run to fill currentLevelData and allShapesArray. calculateResult
 * updates a shape's counters and calls saveData, which writes the level and results back.
 */
using UnityEngine;
using System;
using System.Collections;
using Vectrosity;
using Random = System.Random;

public class SHW_DS_DataManager {


	private Hashtable allLevels;
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;
	
	public int currentLevel;
	public Hashtable currentLevelData;
	public int currentCategoryID = 23;
	public string currentCategory = "Drawing Shapes";
	public ArrayList allShapesArray = new ArrayList ();

	

	public SHW_DS_DataManager(AGGameIndex gameIndex, int categoryIndex, string file){


		CategoriesData sharedData = CategoriesData.getSharedData (file);
		Hashtable games = sharedData.getGameDataForIndex (gameIndex);

		allLevels = (Hashtable) games ["allShapes"];
		// GetInt returns 0 when the key was never stored; fetchLevelData maps that to 1.
		currentLevel = PlayerPrefs.GetInt("DS_currentLevel");	
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();
	}
	
	public void fetchLevelData()
	{
		if (allLevels == null) {
			
			Debug.Log("Exception: level data not available ... something wrong with plist");
			return;
		}

		currentLevel = PlayerPrefs.GetInt("DS_currentLevel");
		// Writing the corrected level back means later reads see 1 instead of 0.
		if(currentLevel == 0)	{
			
			currentLevel = 1;
		}
		
		Debug.Log("DS_Level: "+currentLevel);
		PlayerPrefs.SetInt("DS_currentLevel", currentLevel);

		
		string levelKey = string.Format("level{0}", currentLevel);
		
		currentLevelData = (Hashtable) allLevels [levelKey];
		
		
		if(currentLevelData == null){
			
			Debug.Log ("Exception: not data for current level available ... trying level1 ...");
			
			currentLevelData = (Hashtable)  allLevels ["level1"];
			
			if(currentLevelData == null) {
				Debug.Log ("Exception: not data for any level available ... terminate");
				return;
			}
		}
		
		allShapesArray = new ArrayList();
		
		// Names are gathered from level1 to level10 in order, so index 0 always holds level1's
		// shape, whatever the current level.
		for(int i=1;i<=10;i++)
		{
			levelKey = string.Format("level{0}", i);
			Hashtable level = (Hashtable) allLevels [levelKey];
			string shapeName = (string) level["shapeName"];
			allShapesArray.Add(shapeName);
		}
		
	}
	
	public ArrayList getShapesArray(){
		return allShapesArray;
	
	}
	
	public void calculateResult(int attempts, string shapeName){
		
		if (coreManager == null) {
			return;	
		}

		string key =  String.Format(shapeName);
		
		Hashtable currentShapeCoreData = (Hashtable) allCategoriesCoreData[key];
		// Shapes with no entry in the result dictionary are ignored, and nothing is saved.
		if (currentShapeCoreData == null) {
			return;	
		}

		int currentAttempts = BELLERO_Constants.GetAsInt (currentShapeCoreData ["levelAttempts"]);
		int totalAttempts = BELLERO_Constants.GetAsInt (currentShapeCoreData ["attempted"]);
		
		
		// Both counters grow by the same amount: with levelAttempts 2, attempted 7 and attempts 3,
		// they become 5 and 10.
		currentAttempts += attempts;
		totalAttempts += attempts;
		currentShapeCoreData ["attempted"] = totalAttempts;
		currentShapeCoreData ["levelAttempts"] = currentAttempts;
		
		saveData ();
		
	}
	
	
	
	public void levelCompleteWithThreshold(){
		
		// Levels advance 4 to 5 and wrap 10 to 1. currentLevelData stays stale until
		// fetchLevelData runs again.
		if(currentLevel < 10)
		{
			currentLevel += 1;
		}else{
			currentLevel = 1;
		}
		
		PlayerPrefs.SetInt("DS_currentLevel", currentLevel);
	}
	
	
	public void setCoreCurrentLevel(int level){
		Debug.Log("Level val: "+level+" set from shapes menu");
		// A later saveData replaces this value with currentLevel.
		coreManager.setCurrentLevel (level);
	}
	
	
	
	public void saveDataWithScreenShot(string objectName, byte[] screenshot){
		
	}
	
	
	public void saveData(){
		// Both the level and the result dictionary are set before saveManager, so one save writes
		// both.
		coreManager.setCurrentLevel (currentLevel);
		coreManager.setResultDict(allCategoriesCoreData);
		coreManager.saveManager();
	}


}
