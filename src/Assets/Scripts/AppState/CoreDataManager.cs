// The child's progress in one skill category (or other saved area, e.g. "playPen"): current level, category status,
// the per-question result dictionary and the owned toys. Kept in PlayerPrefs as one plist string per category
// ("CoreData_<category>"), so a new CoreDataManager for the same category reads back what the last saveManager() wrote.
// A category's number of levels ships in Resources as "Progression/Categories/<category>" (plist: { totalLevels = N;
// resultDict = { item = { hasMastered = false }, ... } }: the items a new child starts with, keyed as the games read them).
using System.Collections;
using System.Globalization;
using System.Security;
using System.Text;
using UnityEngine;

public class CoreDataManager
{
	const string PREFS_PREFIX = "CoreData_";
	const string CATEGORIES_FOLDER = "Progression/Categories/";

	string category;
	int currentLevel = 1;
	int categoryStatus = AGGameProgressionState.AGGameProgressionStateCurrent;
	Hashtable resultDict = new Hashtable();
	Hashtable toys = new Hashtable();

	/// <summary>
	/// The id becomes the string key, so new CoreDataManager(172) and new CoreDataManager("172")
	/// share one saved record.
	/// </summary>
	public CoreDataManager(int categoryId) : this(categoryId.ToString())
	{
	}

	public CoreDataManager(string categoryKey)
	{
		category = categoryKey;
		// No saved record gives an empty string and the defaults. Nothing is written until
		// saveManager().
		string saved = PlayerPrefs.GetString(PREFS_PREFIX + category, string.Empty);
		if (saved.Length == 0) {
			// A new child's result dictionary: the category's items, none mastered yet.
			TextAsset asset = Resources.Load(CATEGORIES_FOLDER + category) as TextAsset;
			// With no category asset, the result dictionary stays empty.
			if (asset != null) {
				Hashtable categoryData = new Hashtable();
				PListManager.ParsePListFile(asset.text, ref categoryData);
				if (categoryData["resultDict"] != null)
					resultDict = (Hashtable)categoryData["resultDict"];
			}
			return;
		}

		Hashtable record = new Hashtable();
		PListManager.ParsePListFile(saved, ref record);
		currentLevel = AGGameState.GetAsInt(record["currentLevel"]);
		categoryStatus = AGGameState.GetAsInt(record["categoryStatus"]);
		resultDict = (Hashtable)record["resultDict"];
		toys = (Hashtable)record["toys"];
	}

	public int getCurrentLevel()
	{
		return currentLevel;
	}

	public void setCurrentLevel(int level)
	{
		currentLevel = level;
	}

	/// <summary>
	/// The asset is loaded and parsed on every call. A missing asset gives 0.
	/// </summary>
	public int getTotalLevels()
	{
		TextAsset asset = Resources.Load(CATEGORIES_FOLDER + category) as TextAsset;
		if (asset == null) {
			Debug.LogError("CoreDataManager: no level count for category " + category + " in Resources/" + CATEGORIES_FOLDER + category);
			return 0;
		}
		Hashtable categoryData = new Hashtable();
		PListManager.ParsePListFile(asset.text, ref categoryData);
		return AGGameState.GetAsInt(categoryData["totalLevels"]);
	}

	public int getCategoryStatus()
	{
		return categoryStatus;
	}

	public void setCategoryStatus(int status)
	{
		categoryStatus = status;
	}

	// The live dictionary: what the caller changes in it is saved by the next saveManager().
	public Hashtable getResultDict()
	{
		return resultDict;
	}

	public void setResultDict(Hashtable dict)
	{
		resultDict = dict;
	}

	// Owned toys keyed by toy id, each { sid = id, po = "x,y", isFlipped }; the live table.
	public Hashtable getAllToys()
	{
		return toys;
	}

	public Hashtable addToy(string toyId, Vector3 position, bool isFlip)
	{
		Hashtable toy = new Hashtable();
		toy["sid"] = toyId;
		// Invariant culture keeps "." as the decimal point, so the comma only ever separates the
		// fields. For example, (1.5, -2) gives "1.5,-2".
		toy["po"] = string.Format(CultureInfo.InvariantCulture, "{0},{1}", position.x, position.y);
		toy["isFlipped"] = isFlip;
		// A toy id already present is replaced.
		toys[toyId] = toy;
		return toys;
	}

	public void saveAllToys(Hashtable allToys)
	{
		toys = allToys;
		saveManager();
	}

	public void saveManager()
	{
		Hashtable record = new Hashtable();
		record["currentLevel"] = currentLevel;
		record["categoryStatus"] = categoryStatus;
		record["resultDict"] = resultDict;
		record["toys"] = toys;

		StringBuilder plist = new StringBuilder();
		plist.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n");
		appendPListValue(plist, record);
		plist.Append("</plist>\n");
		PlayerPrefs.SetString(PREFS_PREFIX + category, plist.ToString());
		// Writes the prefs to storage now rather than at quit.
		PlayerPrefs.Save();
	}

	// The threshold rule of a game's levels: a question's answers join the level's tally of ITEM in the result dictionary. The
	// level is played when mastered (minQuestions asked at the easy threshold or better) or when maxQuestions are asked; then
	// the child goes below the easy threshold to failEasyGoto, between the thresholds to the next level (when the game has
	// one), above the hard one to succeedHardGoto, the level is reported and its tally starts again. Saved; returns the level
	// to play, with whether the level ended and whether it was mastered.
	public int addLevelResult(string item, int attempts, int corrects, int level, bool hasNextLevel, float easyThreshold,
		float hardThreshold, int failEasyGoto, int succeedHardGoto, int minQuestions, int maxQuestions, int categoryID,
		string categoryName, out bool levelDone, out bool hasMastered)
	{
		Hashtable coreData = (Hashtable)resultDict[item];
		if (coreData == null) {
			coreData = new Hashtable();
			resultDict[item] = coreData;
		}

		// The level tally (levelAttempts, levelCorrects, questionsPlayed) is reset when a level
		// ends. attempted and solved are lifetime totals and are never reset.
		int levelAttempts = AGGameState.GetAsInt(coreData["levelAttempts"]) + attempts;
		int levelCorrects = AGGameState.GetAsInt(coreData["levelCorrects"]) + corrects;
		int levelQuestions = AGGameState.GetAsInt(coreData["questionsPlayed"]) + 1;
		coreData["attempted"] = AGGameState.GetAsInt(coreData["attempted"]) + attempts;
		coreData["solved"] = AGGameState.GetAsInt(coreData["solved"]) + corrects;
		coreData["levelAttempts"] = levelAttempts;
		coreData["levelCorrects"] = levelCorrects;
		coreData["questionsPlayed"] = levelQuestions;

		// Zero attempts give a ratio of 0, so there is no division by zero. Such a level counts as
		// below the easy threshold. Example: 4 correct of 6 gives 0.667; with easy 0.6, hard 0.8
		// and minQuestions 3 at the third question, the level is mastered and moves on by one.
		float obtainedThreshold = levelAttempts > 0 ? (float)levelCorrects / (float)levelAttempts : 0f;
		hasMastered = levelQuestions >= minQuestions && obtainedThreshold >= easyThreshold;
		// Mastery needs a ratio at or above easyThreshold. So failEasyGoto is reached only when
		// maxQuestions ends the level.
		levelDone = hasMastered || levelQuestions >= maxQuestions;
		coreData["hasMastered"] = hasMastered;

		if (levelDone) {
			int oldLevel = level;
			if (obtainedThreshold < easyThreshold)
				level = failEasyGoto;
			else if (obtainedThreshold < hardThreshold)
				level = hasNextLevel ? level + 1 : level;
			else
				level = succeedHardGoto;
			// Thresholds and the obtained ratio are reported as percentages (0.6 becomes 60).
			AGGameState.saveLevelStatsDictionaryForSkillId(categoryID, categoryName, oldLevel, easyThreshold * 100.0f, hardThreshold * 100.0f, obtainedThreshold * 100.0f, hasMastered, AGLevelSnapshotType.K_Percentage);
			if (hasMastered)
				AGGameState.fireNewsFeedForSkill(categoryName, categoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			LogProgressionData(oldLevel, level, obtainedThreshold, levelAttempts, levelCorrects);
			coreData["levelAttempts"] = 0;
			coreData["levelCorrects"] = 0;
			coreData["questionsPlayed"] = 0;
			coreData["hasMastered"] = false;
		}

		// Set and saved even when the level did not end.
		currentLevel = level;
		saveManager();
		return level;
	}

	// The progression log of the parents' report: one line per level change.
	public void LogProgressionData(int fromLevel, int toLevel, float threshold, int attempts, int corrects)
	{
		Debug.Log(string.Format("progression: category {0} level {1} -> {2} (threshold {3}, attempts {4}, corrects {5})",
			category, fromLevel, toLevel, threshold, attempts, corrects));
	}

	/// <summary>
	/// Writes one plist value. Hashtable keys come out in the table's own order. Keys and strings
	/// are XML-escaped. Every integer width becomes &lt;integer&gt;. Floats use "R" so they read
	/// back unchanged. null becomes an empty &lt;string&gt;, and any other type is written through
	/// ToString().
	/// </summary>
	static void appendPListValue(StringBuilder plist, object value)
	{
		if (value is Hashtable) {
			plist.Append("<dict>\n");
			foreach (DictionaryEntry entry in (Hashtable)value) {
				plist.Append("<key>").Append(SecurityElement.Escape(entry.Key.ToString())).Append("</key>\n");
				appendPListValue(plist, entry.Value);
			}
			plist.Append("</dict>\n");
		} else if (value is IList) {
			plist.Append("<array>\n");
			foreach (object item in (IList)value)
				appendPListValue(plist, item);
			plist.Append("</array>\n");
		} else if (value is bool) {
			plist.Append((bool)value ? "<true/>\n" : "<false/>\n");
		} else if (value is int || value is long || value is short || value is byte) {
			plist.Append("<integer>").Append(System.Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture)).Append("</integer>\n");
		} else if (value is float) {
			plist.Append("<real>").Append(((float)value).ToString("R", CultureInfo.InvariantCulture)).Append("</real>\n");
		} else if (value is double) {
			plist.Append("<real>").Append(((double)value).ToString("R", CultureInfo.InvariantCulture)).Append("</real>\n");
		} else {
			plist.Append("<string>").Append(SecurityElement.Escape(value == null ? string.Empty : value.ToString())).Append("</string>\n");
		}
	}
}
