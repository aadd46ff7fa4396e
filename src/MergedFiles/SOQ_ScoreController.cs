/*
 * Turns finished play into mastery flags in the per-number result dictionary held by
 * CoreDataManager, then saves it back. Each number is keyed by its string form and holds
 * questionsPlayed, levelAttempts, levelCorrects and hasMastered. calculateResultFromTheTempDict is
 * the entry point. It first updates the numbers found in the current answers, then checks whether
 * every number of the level is mastered.
 */
using UnityEngine;
using System;
using System.Collections;

public class SOQ_ScoreController
{
	private SOQ_QuestionData questionData;
	private CoreDataManager coreManager;
	private int levelNo;
	private Hashtable allCategoriesCoreData;
	
	/// <summary>
	/// Leaves every field unset; the methods that use questionData or coreManager need the other
	/// constructor.
	/// </summary>
	public SOQ_ScoreController()
	{
	}

	public SOQ_ScoreController(SOQ_QuestionData questionData, CoreDataManager coreManager)
	{
		this.questionData = questionData;
		this.coreManager = coreManager;
		levelNo = questionData.getCurrentLevelNo();
		// The entries of this dictionary are edited in place, and saveData passes the same field
		// back to the manager.
		allCategoriesCoreData = coreManager.getResultDict();
	}

	public static int numberOfQuestionsPlayed =0;
	
	public void calculateLevelResult(){
	}


	/// <summary>
	/// Zeroes the four per-level counters for every number in the level's option list; each number
	/// needs an entry in the dictionary.
	/// </summary>
	private void resetLevelSpecificData()
	{
		Hashtable allCategoriesCoreData = this.allCategoriesCoreData;
		
		for(int i = 0; i < questionData.allQuestionOptionsInPlistAtLevel.Count; i++){
			int key = int.Parse(questionData.allQuestionOptionsInPlistAtLevel[i].ToString());
			
			Hashtable dictOfSpecificNumber = (Hashtable)allCategoriesCoreData[key.ToString()];
			dictOfSpecificNumber["questionsPlayed"] = 0;
			dictOfSpecificNumber["levelAttempts"] = 0;
			dictOfSpecificNumber["levelCorrects"] = 0;
			dictOfSpecificNumber["hasMastered"] = 0;
		}
	}

	public void calculateResultFromTheTempDict(){

		Debug.Log("calculateResultFromTheTempDict()");
		calculateResultAtTheEnd();

		Hashtable allCategoriesCoreData = this.allCategoriesCoreData;
		// Starts true and turns false at the first number not yet mastered, so an empty option
		// list counts as done.
		bool levelDone = true;
		for(int i = 0; i < questionData.allQuestionOptionsInPlistAtLevel.Count; i++){
			int key = int.Parse(questionData.allQuestionOptionsInPlistAtLevel[i].ToString());
			
			Hashtable dictOfSpecificNumber = (Hashtable)allCategoriesCoreData[key.ToString()];

			// hasMastered is written back as a bool; its ToString gives "True", which getAsBoolean
			// accepts.
			bool hasMastered = SOQ_Utils.getAsBoolean(dictOfSpecificNumber["hasMastered"].ToString());

			if(hasMastered == false){
				Debug.Log("levelDone Nop ");
				levelDone = false;
				break;
			}
		}

		if(levelDone == true){
			calculateLevelResult();
		}else{
			// The level is not finished, so the updated counters are saved for later play.
			saveData();
		}
		Debug.Log("calculateResultFromTheTempDict() : End");
	}

	private void calculateResultAtTheEnd(){
		
		Debug.Log("calculateResultAtTheEnd()");
		Hashtable allCategoriesCoreData = this.allCategoriesCoreData;

		ArrayList filterResults = new ArrayList();

		// Removes duplicate answers by integer value and keeps the first of each, e.g. [2, 3, 2,
		// 3, 2, 3] becomes [2, 3], so each number is counted once per call.
		if(questionData.answers.Count != 0){
			for(int i = 0; i < questionData.answers.Count; i++){

				bool found = true;
				for(int k = 0; k < filterResults.Count; k++){
					if(int.Parse(questionData.answers[i].ToString()) == int.Parse(filterResults[k].ToString())){
						found = false;
						break;
					}
				}

				if(found){
					filterResults.Add(questionData.answers[i]);
				}
			}
		}

		Debug.Log("filterResults.Count : "+filterResults.Count);
		for(int i = 0; i < filterResults.Count; i++){
			int key = int.Parse(filterResults[i].ToString());

			Hashtable dictOfSpecificNumber = (Hashtable)allCategoriesCoreData[key.ToString()];

			int questionAttempted = SOQ_Utils.getAsInt(dictOfSpecificNumber["questionsPlayed"]);
			// Each call counts one more question for every distinct answered number.
			questionAttempted = questionAttempted+1;

			int levelAttempts = SOQ_Utils.getAsInt(dictOfSpecificNumber["levelAttempts"]);
			int levelCorrects = SOQ_Utils.getAsInt(dictOfSpecificNumber["levelCorrects"]);
			bool hasMastered = SOQ_Utils.getAsBoolean(dictOfSpecificNumber["hasMastered"].ToString());
			float obtainedThreshold = 0.0f;
			// With no attempts the percentage stays 0, which is below any positive EasyThreshold.
			if(levelAttempts != 0)
			{
				obtainedThreshold = (float)(levelCorrects)/ (float)(levelAttempts);
				obtainedThreshold = obtainedThreshold*100;
			}

			Debug.Log("obtainedThreshold : "+obtainedThreshold+" levelCorrects : "+levelCorrects+"levelAttempts : "+levelAttempts+"   questionAttempted : "+questionAttempted+" questionData.EasyThreshold : "+questionData.EasyThreshold);
					
					// Worked case: 4 correct in 5 attempts gives 80. With EasyThreshold 75 and
					// MinQ reached, the number is mastered. Below MinQ, the stored flag keeps its
					// old value.
					if(questionAttempted >= questionData.MinQ){
						if(obtainedThreshold < questionData.EasyThreshold){
							hasMastered = false;
						}else{
							hasMastered = true;
						}
					}
					// Reaching MaxQ marks the number mastered whatever its score, overriding the
					// check above.
					if (questionAttempted >= questionData.MaxQ)
					{
						hasMastered = true;	
					}
				Debug.Log("hasMastered : "+hasMastered);
					dictOfSpecificNumber["hasMastered"] = hasMastered;
			dictOfSpecificNumber["questionsPlayed"] = questionAttempted;

			// Saves after each number, not once at the end.
			saveData();
		}
		Debug.Log("calculateResultAtTheEnd() : End");
	}
	
	
	public void updateCategoryResultandSubType(int subType, bool correct){
	}


	
	public void saveData(){

		// Records the level and the result dictionary with the manager, then asks it to persist.
		coreManager.setCurrentLevel(levelNo);
		coreManager.setResultDict(allCategoriesCoreData);
		coreManager.saveManager();
	}	
}
