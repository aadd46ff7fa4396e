// Shape Sort By Size's levels: the progression data of k_ShapeSortBySize, level "BELLERO_CurrentLevel" (0..11), and the question
// (pillar heights in the order the child must build) made from the level's pillar count, tallest pillar and order.
using UnityEngine;
using System.Collections;

public class BELLERO_DataManager
{
	private Hashtable allLevels;
	private Hashtable currentLevelData;

	public int currentLevel;

	public BELLERO_DataManager (AGGameIndex gameIndex)
	{
		Hashtable data = CategoriesData.getSharedData (null).getGameDataForIndex (gameIndex);
		allLevels = (Hashtable)data ["ShapeSortBySizeProgression"];
		currentLevel = PlayerPrefs.GetInt ("BELLERO_CurrentLevel");
	}

	public void fetchLevelData ()
	{
		currentLevel = PlayerPrefs.GetInt ("BELLERO_CurrentLevel");
		if (currentLevel > 11)
			currentLevel = 11;

		currentLevelData = (Hashtable)allLevels [string.Format ("level{0}", currentLevel)];
	}

	public bool isShowHint ()
	{
		return (bool)currentLevelData ["showHint"];
	}

	public int whatsTheTimePressure ()
	{
		return BELLERO_Constants.GetAsInt (currentLevelData ["timePressure"]);
	}

	// numberOfPillars different heights from 1..maxPillarValue, the tallest among them, ascending or descending.
	public ArrayList fetchNextQuestionData ()
	{
		int numberOfPillars = BELLERO_Constants.GetAsInt (currentLevelData ["numberOfPillars"]);
		int maxPillarValue = BELLERO_Constants.GetAsInt (currentLevelData ["maxPillarValue"]);
		bool ascending = (string)currentLevelData ["order"] == "ascending";

		ArrayList heights = new ArrayList ();
		for (int i = 1; i < maxPillarValue; i++)
			heights.Add (i);
		while (heights.Count > numberOfPillars - 1)
			heights.RemoveAt (Random.Range (0, heights.Count));
		heights.Add (maxPillarValue);

		if (!ascending)
			heights.Reverse ();
		return heights;
	}
}
