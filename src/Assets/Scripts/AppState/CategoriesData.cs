// Each game's progression data (levels, thresholds, questions), read from plist TextAssets shipped in Resources.
//
// Layout (Resources paths, no extension; files live under src/Resources/ or any other Resources folder):
//   getSharedData() / getSharedData(null):
//     Progression/Games/<AGGameIndex name>      one plist per game, e.g. Progression/Games/k_CircusWorld_SoundingOutWords.plist;
//                                                its root dict is the game's data, e.g. { WordSoundBlendingProgression = {...} }.
//                                                A game's data is added by adding its own file; no shared file is touched.
//   getSharedData("Some/Path"):
//     Some/Path                                 one plist holding several games: root dict keyed by AGGameIndex name,
//                                                e.g. { k_JungleWorld_MatchingQuantities = {...}, ... }.
// getGameDataForIndex returns that game's dict (Hashtable), or null (with an error printed) when there is no such data.
using System.Collections;
using UnityEngine;

public class CategoriesData
{
	const string GAMES_FOLDER = "Progression/Games/";

	static Hashtable sharedData = new Hashtable();

	string file;

	CategoriesData(string file)
	{
		this.file = file;
	}

	public static CategoriesData getSharedData(string file = null)
	{
		string key = file == null ? string.Empty : file;
		CategoriesData data = (CategoriesData)sharedData[key];
		if (data == null) {
			data = new CategoriesData(file);
			sharedData[key] = data;
		}
		return data;
	}

	// Read afresh on each call, so a caller may change what it gets.
	public Hashtable getGameDataForIndex(AGGameIndex gameIndex)
	{
		string gameName = gameIndex.ToString();
		string path = file == null ? GAMES_FOLDER + gameName : file;
		Hashtable gameData = readPList(path);
		if (gameData != null && file != null)
			gameData = (Hashtable)gameData[gameName];

		if (gameData == null)
			Debug.LogError("CategoriesData: no progression data for " + gameName + " in Resources/" + path);
		return gameData;
	}

	static Hashtable readPList(string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
			return null;
		Hashtable table = new Hashtable();
		PListManager.ParsePListFile(asset.text, ref table);
		return table;
	}
}
