/*
 * Loads sticker level data for the game from a category data file and keeps the current level in
 * PlayerPrefs under "CS_currentLevel". fetchLevelData reads the level's shape name, image, shadow
 * and sticker list. incrementLevel moves the stored level on.
 */
using UnityEngine;
using System.Collections;

public class SHW_CS_DataManager : MonoBehaviour
{
	private Hashtable allLevels;
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;

	public int currentLevel;
	public int currentCategoryID = 193;
	public string currentCategory = "Customising By Stickers";

	public string shapeName = string.Empty;
	public string shapeImage = string.Empty;
	public string shadow = string.Empty;
	public ArrayList allStickersList = new ArrayList ();

	public  SHW_CS_DataManager(AGGameIndex gameIndex, int categoryIndex, string file)
	{
		CategoriesData categoryData = CategoriesData.getSharedData (file);
		Hashtable hash = categoryData.getGameDataForIndex (gameIndex);
		allLevels = (Hashtable)hash ["allStickerData"];
		// PlayerPrefs.GetInt returns 0 when the key is missing, and fetchLevelData reads 0 as
		// level 1.
		currentLevel = PlayerPrefs.GetInt ("CS_currentLevel");

		if (currentLevel == 0)
		{
			PlayerPrefs.SetInt ("CS_currentLevel", currentLevel);
		}
	}

	public void fetchLevelData()
	{
		if (allLevels == null)
		{
			Debug.Log ("Exception: level data not available ... something wrong with plist");
			return;
		}

		currentLevel = PlayerPrefs.GetInt ("CS_currentLevel");
		Debug.Log ("Stickers_Current_Level:" + currentLevel);

		if (currentLevel == 0) {
			currentLevel = 1;
		}

		string key = string.Format ("level{0}", currentLevel);
		// Levels are keyed "level1", "level2" and so on; a missing key falls back to "level1".
		Hashtable allLevelData = (Hashtable)allLevels [key];

		if (allLevelData == null)
		{
			Debug.Log ("Exception: not data for current level available ... trying level1 ...");
			allLevelData = (Hashtable)allLevels ["level1"];
			if (allLevelData == null)
			{
				Debug.Log ("Exception: not data for any level available ... terminate");
				return;
			}
		}

		shapeName = (string)allLevelData ["shapeName"];
		shapeImage = (string)allLevelData ["shapeImage"];
		shadow = (string)allLevelData ["shadow"];
		allStickersList = (ArrayList)allLevelData ["allStickers"];
	}

	public void incrementLevel()
	{
		// Stored values cycle 1, 2, 0; since 0 loads level1, play alternates between level1 and
		// level2.
		if (currentLevel < 2) {
			currentLevel ++;
		} else {
			currentLevel = 0;
		}

		PlayerPrefs.SetInt ("CS_currentLevel", currentLevel);
	}
}
