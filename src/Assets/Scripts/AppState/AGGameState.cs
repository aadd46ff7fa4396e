// The app's state and navigation: the game or book being played, going between scenes (loading screen, home screen,
// dashboard, the next game of the loop), the child's data the parents see (name, picture, stars, study time, progress
// report, news feed, the teacher's questions per visit, kept in PlayerPrefs), purchases through the store's billing,
// the star reward, and value helpers for plist data.
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

public static class AGGameState
{
	// Scenes the shell goes to.
	const string LOADING_SCENE = "LoadingScreen";
	const string BOOK_LOADING_SCENE = "LoadingScreenStoryBooks";
	const string HOME_SCENE = "HomeScreen";
	const string DASHBOARD_SCENE = "Dashboard";

	// The star reward (a StarAnimation with Star and StarDust children), registered by the host under this Resources path.
	const string STAR_PREFAB = "Prefabs/StarAnimation";
	// World units per design pixel in the physics games (their top menus use the same factor).
	const float PHYSICS_CAMERA_SCALE = 0.025f;

	const int DEFAULT_TEACHER_TAB_FREQUENCY = 5;

	// The game being played (an AGGameIndex as int), which LoadingScreens loads; AGGameSeparate.currentGameIndex stays the app's own game.
	public static int currentGameIndex = (int)AGGameSeparate.currentGameIndex;
	public static AGBookIndex currentBookIndex = AGGameSeparate.currentBookIndex;
	// The book's video file name without ".mp4".
	public static string currentBookName;
	public static bool isBackButtonOverridden;

	static float lastStudyTimeSave;

#region Navigation

	public static void startGame(AGGameIndex gameIndex)
	{
		currentGameIndex = (int)gameIndex;
		Application.LoadLevel(LOADING_SCENE);
	}

	public static void startBook(AGBookIndex bookIndex, string labelName, string videoFileName)
	{
		AGGameSeparate.currentBookIndex = bookIndex;
		currentBookIndex = bookIndex;
		currentBookName = videoFileName.Replace(".mp4", string.Empty);
		Application.LoadLevel(BOOK_LOADING_SCENE);
	}

	// The next game after this one, as the loading screen picks it: the next index, past 40 back to the first game,
	// skipping activities and games not purchased or not downloaded, never this game again (its scene may be the one
	// that could not load); with none, the home screen.
	public static void loadNextGameInLoop(AGGameIndex gameIndex)
	{
		AGGameIndex nextGame = gameIndex;
		for (int i = 0; i < (int)AGGameIndex.K_GamesEnd; i++) {
			nextGame += 1;
			if ((int)nextGame >= (int)AGGameIndex.K_GamesEnd || (int)nextGame < 0)
				nextGame = AGGameIndex.k_NamingFruits;

			if (nextGame != gameIndex && !isActivityGame(nextGame) && isGamePurchased(nextGame) && DownloadUtility.isGameDownloaded(nextGame)) {
				startGame(nextGame);
				return;
			}
		}
		gotoHomeScreen();
	}

	public static void gotoHomeScreen()
	{
		Application.LoadLevel(HOME_SCENE);
	}

	public static void gotoDashboard()
	{
		Application.LoadLevel(DASHBOARD_SCENE);
	}

	// The home screen, with that world's row first.
	public static void switchWorlds(AGWorldIndex worldIndex)
	{
		if (worldIndex == AGWorldIndex.k_CircusWorld)
			AGGameSeparate.currentWorldRow = AGWorldRow.k_CircusWorldRW1;
		else
			AGGameSeparate.currentWorldRow = (AGWorldRow)Enum.Parse(typeof(AGWorldRow), worldIndex.ToString());
		gotoHomeScreen();
	}

	public static void exitAll()
	{
		saveStudyTime();
		Application.Quit();
	}

#endregion

#region Games

	// Free play without skill levels; the loop passes them by.
	public static bool isActivityGame(AGGameIndex gameIndex)
	{
		return gameIndex == AGGameIndex.k_PlayPen
			|| gameIndex == AGGameIndex.k_IckyWorld_DressUp
			|| gameIndex == AGGameIndex.k_Icky_BathTime
			|| gameIndex == AGGameIndex.k_Icky_BrushTime;
	}

	// Games listed after the loop's games are not in this version yet.
	public static bool isComingSoon(AGGameIndex gameIndex)
	{
		return (int)gameIndex >= (int)AGGameIndex.K_GamesEnd;
	}

	public static bool isGamePurchased(string purchaseId)
	{
		return isSubscribed() == AGAccountStatus.AGAccountStatusSubscribed || Billing.IsPurchased(purchaseId);
	}

	// A game's purchase id is its AGGameIndex name; the app's own game is free until the app expires (GameTimeExpired clears it).
	public static bool isGamePurchased(AGGameIndex gameIndex)
	{
		return gameIndex == AGGameSeparate.currentGameIndex || isGamePurchased(gameIndex.ToString());
	}

	public static AGAccountStatus isSubscribed()
	{
		return Billing.IsSubscribed() ? AGAccountStatus.AGAccountStatusSubscribed : AGAccountStatus.AGAccountStatusFree;
	}

	public static void SubscribeNow()
	{
		Billing.RequestSubscription();
	}

	// Questions the child plays in a game of this skill before the loop moves on: the parent's setting, 5 unless set.
	public static int TeacherTabFrequencyForSkillID(int categoryID)
	{
		return PlayerPrefs.GetInt("TeacherTabFrequency_" + categoryID, DEFAULT_TEACHER_TAB_FREQUENCY);
	}

#endregion

#region Parents' report

	// One line per finished level in the skill's progress report.
	public static void saveLevelStatsDictionaryForSkillId(int categoryID, string categoryName, int level, float minThreshold, float maxThreshold, float obtainedThreshold, bool hasPassed, AGLevelSnapshotType snapshotType)
	{
		string line = string.Format("{0} ({1}) level {2}: {3} with {4} (thresholds {5}/{6}, {7})",
			categoryName, categoryID, level, hasPassed ? "passed" : "not passed", obtainedThreshold, minThreshold, maxThreshold, snapshotType);
		appendToPrefs("LevelStats_" + categoryID, line);
		Debug.Log("level stats: " + line);
	}

	public static void fireNewsFeedForSkill(string skillName, int skillID, int level, AGNewsFeedType feedType)
	{
		string line;
		if (feedType == AGNewsFeedType.AGNewsFeedTypeCategory)
			line = string.Format("{0} completed {1} ({2})", childNameOrDefault(), skillName, skillID);
		else
			line = string.Format("{0} passed level {1} of {2} ({3})", childNameOrDefault(), level, skillName, skillID);
		appendToPrefs("NewsFeed", line);
		Debug.Log("news feed: " + line);
	}

	static void appendToPrefs(string key, string line)
	{
		string lines = PlayerPrefs.GetString(key, string.Empty);
		PlayerPrefs.SetString(key, lines.Length == 0 ? line : lines + "\n" + line);
	}

#endregion

#region Child

	public static string getChildName()
	{
		return PlayerPrefs.GetString("ChildName", string.Empty);
	}

	static string childNameOrDefault()
	{
		string childName = getChildName();
		return childName.Length == 0 ? "Child" : childName;
	}

	public static int getChildCount()
	{
		return PlayerPrefs.GetInt("ChildCount", 1);
	}

	// The child's photo (PNG/JPG bytes), or null when the parent has not taken one.
	public static byte[] getChildImage()
	{
		string path = Path.Combine(Application.persistentDataPath, "ChildImage.png");
		if (!File.Exists(path))
			return null;
		return File.ReadAllBytes(path);
	}

	// The number of the default picture (HomeScreen/Sprites/child_default_image_<n>).
	public static string getChildDefaultImageName()
	{
		return PlayerPrefs.GetString("ChildDefaultImageName", "0");
	}

	public static int getStarCount()
	{
		return PlayerPrefs.GetInt("StarCount", 0);
	}

	public static void incrementStarCount()
	{
		PlayerPrefs.SetInt("StarCount", getStarCount() + 1);
		Debug.Log("star: " + getStarCount());
	}

	// Study time in minutes.
	public static float getChildTotalTime()
	{
		return PlayerPrefs.GetFloat("ChildTotalTime", 0f);
	}

	// Adds the time played since the last save to the child's study time.
	public static void saveStudyTime()
	{
		float now = Time.time;
		if (now < lastStudyTimeSave)
			lastStudyTimeSave = 0f;
		PlayerPrefs.SetFloat("ChildTotalTime", getChildTotalTime() + (now - lastStudyTimeSave) / 60f);
		lastStudyTimeSave = now;
	}

	// Brings the current child's record up to date before a game starts.
	public static void updateCurrentChild()
	{
		saveStudyTime();
	}

	// Adds the picture to the child's gallery (Gallery/ under persistentDataPath).
	public static void saveImageToGallery(byte[] imageData, string title, string description)
	{
		string folder = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(folder);
		string fileName = Path.GetFileNameWithoutExtension(title) + "_" + (Directory.GetFiles(folder).Length + 1) + ".png";
		File.WriteAllBytes(Path.Combine(folder, fileName), imageData);
		Debug.Log("gallery: saved " + fileName + " (" + description + ")");
	}

#endregion

#region Star reward

	// The star flies from there to "StarCount" and adds one star.
	public static void AnimateStarFromPosition(Vector3 position)
	{
		createStar(position);
	}

	// The same in the physics games, whose world is PHYSICS_CAMERA_SCALE of the design size.
	public static void AnimateStarPhysicsCameraFromPosition(Vector3 position)
	{
		GameObject star = createStar(position);
		if (star != null)
			star.transform.localScale = star.transform.localScale * PHYSICS_CAMERA_SCALE;
	}

	static GameObject createStar(Vector3 position)
	{
		GameObject prefab = Resources.Load(STAR_PREFAB) as GameObject;
		if (prefab == null) {
			// as StarAnimation does when it cannot fly: the star is still counted
			Debug.LogWarning("star animation prefab " + STAR_PREFAB + " not found");
			incrementStarCount();
			return null;
		}
		return (GameObject)GameObject.Instantiate(prefab, position, Quaternion.identity);
	}

#endregion

#region Values

	public static int GetAsInt(object value)
	{
		if (value is int)
			return (int)value;
		if (value is long)
			return (int)(long)value;
		if (value is float)
			return (int)(float)value;
		if (value is double)
			return (int)(double)value;
		if (value is string)
			return int.Parse((string)value);
		return Convert.ToInt32(value);
	}

	public static float GetAsFloat(object value)
	{
		if (value is float)
			return (float)value;
		if (value is int)
			return (int)value;
		if (value is long)
			return (long)value;
		if (value is double)
			return (float)(double)value;
		if (value is string)
			return float.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture);
		return Convert.ToSingle(value);
	}

	// Breaks a label into lines of at most maxLength characters, at spaces.
	public static string ResolveTextSize(string text, int maxLength)
	{
		StringBuilder result = new StringBuilder();
		int lineLength = 0;
		foreach (string word in text.Split(' ')) {
			if (lineLength > 0 && lineLength + 1 + word.Length > maxLength) {
				result.Append('\n');
				lineLength = 0;
			} else if (lineLength > 0) {
				result.Append(' ');
				lineLength++;
			}
			result.Append(word);
			lineLength += word.Length;
		}
		return result.ToString();
	}

	public static void printArrayList(ArrayList list)
	{
		for (int i = 0; i < list.Count; i++)
			Debug.Log("[" + i + "] " + list[i]);
	}

	public static void printHashtable(Hashtable table)
	{
		foreach (DictionaryEntry entry in table)
			Debug.Log(entry.Key + " = " + entry.Value);
	}

#endregion
}
