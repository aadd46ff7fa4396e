/*
 * Holds one progression level's settings, read from a hashtable of parsed level data. The
 * constructor unboxes each entry with a direct cast, so every required key must be present with
 * exactly the boxed type shown (int, float or bool) or construction throws. Only maxQuantity is
 * optional and defaults to 0. easyThreshold is set to 0 rather than read from the table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BWPLevelData
{
	public int basicEventProbability;
	public int easyEventProbability;
	public int mediumEventProbability;
	public int hardEventProbability;
	public int minBasicQuestions;
	public int minEasyQuestions;
	public int minMediumQuestions;
	public int minHardQuestions;
	public int easyFailGoTo;
	public int hardWinGoTo;
	public int minQuestions;
	public int maxQuestions;
	public int maxQuantity;
	public float hardThreshold;
	public float easyThreshold;
	public bool isThresholdDependent;
	
	public List<string> questions;
	
	public BWPLevelData(Hashtable levelDictionary)
	{
		basicEventProbability = (int)levelDictionary["basicProbability"];
		easyEventProbability = (int)levelDictionary["easyProbability"];
		mediumEventProbability = (int)levelDictionary["mediumProbability"];
		hardEventProbability  = (int)levelDictionary["hardProbability"];
		
		minHardQuestions = (int)levelDictionary["minHardAns"];
		minBasicQuestions = (int)levelDictionary["minBasicAns"];
		minMediumQuestions = (int)levelDictionary["minMediumAns"];
		minEasyQuestions = (int)levelDictionary["minEasyAns"];
		
		easyFailGoTo = (int)levelDictionary["failEasyGoto"];
		hardWinGoTo = (int)levelDictionary["succeedHardGoto"];
		minQuestions = (int)levelDictionary["minQuestions"];
		maxQuestions = (int)levelDictionary["maxQuestions"];
		maxQuantity = 0;
		// An absent key leaves 0, which question building treats as no quantity cap.
		if (levelDictionary["maxQuantity"] != null) {
			maxQuantity = (int)levelDictionary["maxQuantity"];
		}
		
		hardThreshold = (float)levelDictionary["hardThreshold"];
		easyThreshold = 0.0f;
		
		isThresholdDependent = (bool)levelDictionary["isThresholdDependant"];
		
		// The questions entry is expected to be an ArrayList of strings; its items are copied in
		// order into a new list.
		ArrayList array = levelDictionary["questions"] as ArrayList;
		questions = new List<string>();
		foreach(string quest in array)
		{
			questions.Add(quest);
		}
		
	}
	
}
