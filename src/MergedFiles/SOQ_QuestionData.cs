/*
 * Loads one game level's settings from a plist asset into properties and picks the fields by the
 * level's Type. The plist's "Levels" dictionary is keyed by level number as a string. Thresholds
 * become percentages and comma lists become integer ArrayLists. For every Type other than
 * "Grouping", it builds an answers list of BusesAtATime × 3 numbers from the level's NoOfCount
 * values. SOQ_ScoreController reads MinQ, MaxQ, EasyThreshold, answers and the option list from
 * this object.
 */
using UnityEngine;
using System;
using System.Collections;

public class SOQ_QuestionData
{
	//Generic
	public  float EasyThreshold{get;set;}
	public  float HardThreshold{get;set;}
	public  bool ShowReferent{get;set;}
	public  int NoOfHousesAtATime{get;set;}
	public  int NumberOfGroupsAtATime{get;set;}
	public  int AvailableFishTypes{get;set;}
	public  ArrayList availableGroups;
	public  int FailureLevel{get;set;}
	public  int SuccessLevel{get;set;}
	public  int ScrollSpeed{get;set;}
	public  int NoOfWaves{get;set;}
	
	public  ArrayList noOnHomes;
	
	public  int NoOfBusAtATime{get;set;}
	public  ArrayList answers;
	public  int MinQ{get;set;}
	public  int MaxQ{get;set;}
	public  int NumberToBePlayed{get;set;}
	
	public  ArrayList allQuestionOptionsInPlistAtLevel;
	public  string Type{get;set;}

	private int levelNo;
	/// <summary>
	/// Level 0 is read as level 1, and getCurrentLevelNo returns that adjusted value.
	/// </summary>
	public SOQ_QuestionData(int currentLevel, Hashtable allCategoriesCoreData){
		levelNo = currentLevel;

		if(levelNo == 0){
			levelNo = 1;
		}

		Debug.Log("loadDataFromPlist() levelNo : "+levelNo);

		TextAsset plistText = LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PLIST_PATH) as TextAsset;

		Hashtable data = new Hashtable();
		// If parsing fails, every property keeps its default and answers stays null.
		if(PListManager.ParsePListFile(plistText.text, ref data))
		{
			foreach(var key in data.Keys) 
			{
				// Only the "Levels" entry is read; other top-level keys are skipped.
				if(key.Equals("Levels")){
					
					Hashtable dictOfQuestions = (Hashtable)data[key];
					
					Hashtable dictLevelQuestionData = (Hashtable)dictOfQuestions[levelNo.ToString()];
					
					Type = dictLevelQuestionData["Type"].ToString();
					
					EasyThreshold = float.Parse(dictLevelQuestionData["EasyThreshold"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
					// Stored as a percentage, e.g. 0.75 in the plist becomes 75, so it can be
					// compared with the correct/attempt percentages computed in
					// SOQ_ScoreController.
					EasyThreshold = EasyThreshold*100;
					
					HardThreshold = float.Parse(dictLevelQuestionData["HardThreshold"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
					HardThreshold = HardThreshold*100;
					
					FailureLevel = int.Parse(dictLevelQuestionData["FailGoto"].ToString());
					
					MaxQ = int.Parse(dictLevelQuestionData["MaxQ"].ToString());
					
					MinQ = int.Parse(dictLevelQuestionData["MinQ"].ToString());
					
					SuccessLevel = int.Parse(dictLevelQuestionData["SucceedGoto"].ToString());
					
					// The numbers this level plays, e.g. "2,3" becomes [2, 3].
					allQuestionOptionsInPlistAtLevel = SOQ_Utils.stringToArrayList(dictLevelQuestionData["NoOfCount"].ToString());

					// Only "Y", in any case, turns the referent on; any other value turns it off.
					ShowReferent = dictLevelQuestionData["ShowReferent"].ToString().ToUpper().Equals("Y")?true:false;

					AvailableFishTypes = int.Parse(dictLevelQuestionData["FishTypes"].ToString());
					
					ArrayList allQuestionOptionsInPlistAtTypeLevel = new ArrayList();
					ArrayList allAnswersInPlistAtTypeLevel = new ArrayList();

					if(Type.Equals("Grouping")){
						NumberOfGroupsAtATime = int.Parse(dictLevelQuestionData["GroupsAtATime"].ToString());
						availableGroups = SOQ_Utils.stringToArrayList(dictLevelQuestionData["Options"].ToString());
					}else{

						NoOfBusAtATime = int.Parse(dictLevelQuestionData["BusesAtATime"].ToString());

						NoOfHousesAtATime = int.Parse(dictLevelQuestionData["HomesAtATime"].ToString());
						
						noOnHomes = SOQ_Utils.stringToArrayList(dictLevelQuestionData["NoOnHomes"].ToString());
						
						NoOfWaves = int.Parse(dictLevelQuestionData["WavesPerQuestion"].ToString());

						// Three answers for each bus shown at a time, e.g. BusesAtATime 2 gives 6
						// answers.
						int noOfBusses = NoOfBusAtATime*3;
						
						for(int i = 0; i < allQuestionOptionsInPlistAtLevel.Count; i++){
							int val = int.Parse(allQuestionOptionsInPlistAtLevel[i].ToString());
							allQuestionOptionsInPlistAtTypeLevel.Add(val);
						}

						// Pads the list by repeating it from the start. The list grows while it is
						// read, so it cycles: [2, 3] padded to 6 becomes [2, 3, 2, 3, 2, 3]. A
						// longer list is cut to its first noOfBusses entries by the loop below.
						if(allQuestionOptionsInPlistAtTypeLevel.Count < noOfBusses){
							int diff = noOfBusses - allQuestionOptionsInPlistAtTypeLevel.Count;
							
							for(int i = 0; i < diff; i++){
								
								int val = int.Parse(allQuestionOptionsInPlistAtTypeLevel[i].ToString());
								allQuestionOptionsInPlistAtTypeLevel.Add(val);
							}
						}
						ArrayList ansForQuestion = new ArrayList();
						
						string busses = "buses : ";
						
						for(int i = 0; i < noOfBusses;i++){
							int num = int.Parse(allQuestionOptionsInPlistAtTypeLevel[i].ToString());
							ansForQuestion.Add(num);
							
							busses = busses+" "+num;
						}
						
						Debug.Log("SOQ_QuestionData() => buses :"+busses);	
						answers = ansForQuestion;
					}
				}
			}
		}
	}

	public int getCurrentLevelNo(){
		return levelNo;
	}
}
