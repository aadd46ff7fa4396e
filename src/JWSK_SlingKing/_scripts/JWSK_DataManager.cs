using UnityEngine;
using System.Collections;

// Sling King's levels and waves, read from the game's "SKProgressionData" (the keys SK_DataManager also reads):
// levels { Colors = [ { rows, waveIds = "a,b", starThreshold = "2,3,4,5 stars" } ], Alphabets = [...] },
// waves { Colors = { id = { "Number of Launchers", "One Letter Per Launcher", ammoSequence, monsters, perfectScore } } },
// ammo, monsters, resources. The game alternates the two modes; each mode keeps its own level, saved in PlayerPrefs.
public class JWSK_DataManager
{
	const string MODE_KEY = "JWSK_GameMode";
	const string LEVEL_KEY = "JWSK_currentLevel_";

	static JWSK_DataManager sharedInstance;

	Hashtable levelsDic;
	Hashtable wavesDic;
	string gameMode;

	public Hashtable resourceObjects;
	public Hashtable ammoObjects;
	public Hashtable monsterObjects;
	public Hashtable RequiredWaves = new Hashtable();
	public string[] waveIdsList;

	public string[] monstersList;
	public int noOfLaunchers;
	public int noOfMonsterRows;
	public string oneLetterPerLauncher;
	public string[] ammoSequenceList;
	public int PerfectScore;
	public string LevelTypeForWaveID;

	public int currentLevel;
	public int TwoStarThreshold;
	public int ThreeStarThreshold;
	public int FourStarThreshold;
	public int FiveStarThreshold;
	public bool isRetry;

	JWSK_DataManager()
	{
		Hashtable gameData = CategoriesData.getSharedData(null).getGameDataForIndex(AGGameIndex.k_JungleWorld_SlingKing);
		Hashtable progressionData = (Hashtable)gameData["SKProgressionData"];
		ammoObjects = (Hashtable)progressionData["ammo"];
		levelsDic = (Hashtable)progressionData["levels"];
		monsterObjects = (Hashtable)progressionData["monsters"];
		resourceObjects = (Hashtable)progressionData["resources"];
		wavesDic = (Hashtable)progressionData["waves"];
	}

	public static JWSK_DataManager GetSharedInstance()
	{
		if (sharedInstance == null)
		{
			sharedInstance = new JWSK_DataManager();
		}
		return sharedInstance;
	}

	// Loads the level to play: the saved level of the saved mode, or on a retry the same level again.
	public void NextLevel()
	{
		if (isRetry)
		{
			isRetry = false;
		}
		else
		{
			gameMode = PlayerPrefs.GetString(MODE_KEY, "Colors");
			currentLevel = PlayerPrefs.GetInt(LEVEL_KEY + gameMode, 0);
		}

		ArrayList levels = (ArrayList)levelsDic[gameMode];
		if (currentLevel >= levels.Count)
		{
			currentLevel = 0;
		}
		Hashtable level = (Hashtable)levels[currentLevel];
		LevelTypeForWaveID = gameMode;
		noOfMonsterRows = int.Parse((string)level["rows"]);

		string[] thresholds = ((string)level["starThreshold"]).Split(',');
		TwoStarThreshold = int.Parse(thresholds[0]);
		ThreeStarThreshold = int.Parse(thresholds[1]);
		FourStarThreshold = int.Parse(thresholds[2]);
		FiveStarThreshold = int.Parse(thresholds[3]);

		waveIdsList = ((string)level["waveIds"]).Split(',');
		Hashtable modeWaves = (Hashtable)wavesDic[gameMode];
		RequiredWaves.Clear();
		foreach (string waveId in waveIdsList)
		{
			RequiredWaves[waveId] = modeWaves[waveId];
		}
	}

	public void SetWaveIDData(Hashtable wave)
	{
		monstersList = ((string)wave["monsters"]).Split(',');
		noOfLaunchers = int.Parse((string)wave["Number of Launchers"]);
		oneLetterPerLauncher = (string)wave["One Letter Per Launcher"];
		ammoSequenceList = ((string)wave["ammoSequence"]).Split(',');
		PerfectScore = int.Parse((string)wave["perfectScore"]);
	}

	// Saves the level reached in this mode.
	public void CalculateResultAndSave()
	{
		PlayerPrefs.SetInt(LEVEL_KEY + gameMode, currentLevel);
		PlayerPrefs.Save();
	}

	// The next level is played in the other mode.
	public void ChangeGameMode()
	{
		if (gameMode == "Colors")
		{
			gameMode = "Alphabets";
		}
		else
		{
			gameMode = "Colors";
		}
		PlayerPrefs.SetString(MODE_KEY, gameMode);
		PlayerPrefs.Save();
	}
}
