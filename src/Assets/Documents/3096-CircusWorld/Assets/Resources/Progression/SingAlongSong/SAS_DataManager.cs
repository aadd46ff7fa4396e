/*
 * Keeps the data for one sing-along round in a single shared instance. ParsePlist must run first:
 * it takes the level table from the shared categories data and fills singAlongSongData through
 * CSV_PARSER. fetchLevelData then picks a random level, reads its letter, takes that letter's two
 * CSV rows and parses frames, positions and slider widths into the public properties for both
 * phrases. Without the CSV data it asks AGGameState to load the next game instead.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class SAS_DataManager
{
	private SAS_DataManager ()
	{
	}
	
	/// <summary>
	/// Created eagerly with the class, so GetInstance never returns null.
	/// </summary>
	private static SAS_DataManager instance = new SAS_DataManager();
	
	ArrayList currentAlphabetData;
	Hashtable allLevels;
	Hashtable singAlongSongData;
	Hashtable firstPhraseData;
	Hashtable secondPhraseData;
	/// <summary>
	/// -1 means no level has been picked yet.
	/// </summary>
	int currentLevel = -1;	
	CoreDataManager coreManager;

	public int StartFrameFirstPhrase{get;set;}
	public int EndFrameFirstPhrase{get;set;}
	public int LastFrameFirstPhrase{get;set;}
	public int StartFrameSecondPhrase{get;set;}
	public int EndFrameSecondPhrase{get;set;}
	public int LastFrameSecondPhrase{get;set;}
	public float NickNackPositionFirstPhrase{get;set;}
	public float NickNackPositionSecondPhrase{get;set;}
	public float StarPositionFirstPhrase{get;set;}
	public float StarPositionSecondPhrase{get;set;}
	public float SliderWidthFirstPhrase{get;set;}
	public float SliderWidthSecondPhrase{get;set;}
	
	float easyThreshold;
	float hardThreshold;
	string currentAlphabet;
	
	public static SAS_DataManager GetInstance{
		get{
		return instance;
		}
	}

	public void ParsePlist(){
		CategoriesData sharedData = CategoriesData.getSharedData(null);
		Hashtable hashtableForIndex = sharedData.getGameDataForIndex(AGGameIndex.k_CircusWorld_ReadingFromLeftToRight);
		allLevels= (Hashtable)hashtableForIndex["GameProgression"];
		// The parser replaces singAlongSongData through the ref argument.
		new CSV_PARSER(ref this.singAlongSongData);
	}

	public void fetchLevelData() {
		if(allLevels == null) {
			Debug.Log("Exception: level data not available ... something wrong with plist");
			return;
		}
		currentLevel = UnityEngine.Random.Range(SAS_Constants.MinLevel,SAS_Constants.MaxLevel);
		
		Debug.Log("Current level is: "+currentLevel);
		// Levels at or below 1, or not below the table's count, fall back to 1; with 30 levels, a
		// draw of 40 or 30 gives level 1 and 29 gives "level29".
		if(currentLevel <= 1 || currentLevel >= allLevels.Count) {
			currentLevel = 1;
		}
		Hashtable currentLevelData = (Hashtable)allLevels["level"+currentLevel];
		if(currentLevelData == null) {
			Debug.Log("Exception: not data for current level available ... trying level1 ...");
			currentLevelData = (Hashtable)allLevels[0];
			
			if(currentLevelData == null) {
				Debug.Log("Exception: not data for any level available ... terminate");
				return;
			}
		}
		// The letter must be in the CSV key form, such as "Aa" for an Alphabet cell of "A".
		currentAlphabet = (string)currentLevelData["letter"];
		if(singAlongSongData != null ){ //this is only available after csv parser is completed
			currentAlphabetData = (ArrayList) singAlongSongData[currentAlphabet];
			
			// Index 0 and 1 are the first and second CSV rows of that letter's pair.
			firstPhraseData = (Hashtable)currentAlphabetData[0];
			secondPhraseData = (Hashtable)currentAlphabetData[1];
			SetFirstPhraseFrames();
			SetSecondPhraseFrames();
			SetNickNackPositions();
			SetStarPositions();
            SetSliderWidth();
		} else {
			AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_ReadingFromLeftToRight);
		}
	}
	
	private void SetFirstPhraseFrames() {  
		string frameRange = (string)firstPhraseData["FrameRange"];
		// "120-245" gives start 120 and end 245; fewer than two parts throws, and extra parts are
		// ignored.
		int[] intFramesArray = frameRange.Split('-').Select(n=>int.Parse(n)).ToArray();
		
		StartFrameFirstPhrase = intFramesArray[0];
		EndFrameFirstPhrase = intFramesArray[1];
		LastFrameFirstPhrase = int.Parse((string)firstPhraseData["LastFrameNumber"]);
	}
	
	private void SetSecondPhraseFrames() {
		string frameRange = (string)secondPhraseData["FrameRange"];
		int[] intFramesArray = frameRange.Split('-').Select(n=>int.Parse(n)).ToArray();
		
		StartFrameSecondPhrase = intFramesArray[0];
		EndFrameSecondPhrase = intFramesArray[1];
		LastFrameSecondPhrase = int.Parse((string)secondPhraseData["LastFrameNumber"]);
	}
	
	private void SetNickNackPositions() {
		// InvariantCulture makes "12.5" parse the same on devices whose locale uses a decimal
		// comma.
		NickNackPositionFirstPhrase = float.Parse((string)firstPhraseData["StartPosition"], System.Globalization.CultureInfo.InvariantCulture);
		NickNackPositionSecondPhrase = float.Parse((string)secondPhraseData["StartPosition"], System.Globalization.CultureInfo.InvariantCulture);
	}
	
	private void SetStarPositions() {
		StarPositionFirstPhrase = float.Parse((string)firstPhraseData["EndPosition"], System.Globalization.CultureInfo.InvariantCulture);
		StarPositionSecondPhrase = float.Parse((string)secondPhraseData["EndPosition"], System.Globalization.CultureInfo.InvariantCulture);
	}
	
	private void SetSliderWidth() {
		SliderWidthFirstPhrase = float.Parse((string)firstPhraseData["SliderWidth"], System.Globalization.CultureInfo.InvariantCulture);
		SliderWidthSecondPhrase = float.Parse((string)secondPhraseData["SliderWidth"], System.Globalization.CultureInfo.InvariantCulture);
	}
	
	public void SaveCurrentLevelResult() {
		Debug.Log("____________________________SaveCurrentLevelResult_________________________________");
	}
	
	public float GetAsFloat(object theObject) {
		if(theObject == null)
			return 0;
		
		// Unboxing needs the exact stored type, so each numeric type is unboxed as itself before
		// widening; a boxed long 5 becomes 5f, and a double may lose precision.
		if (theObject.GetType () == typeof(System.Int32))
			return (int)theObject;
		else if (theObject.GetType () == typeof(System.Int64))
			return (long)theObject;
		else if (theObject.GetType () == typeof(System.Single))
			return (float)theObject;
		else if (theObject.GetType () == typeof(System.Double))
			return (float)(double)theObject;
		else
			return (float)theObject;
	}
}
