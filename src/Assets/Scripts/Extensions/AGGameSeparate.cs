using UnityEngine;
using System.Collections;
using System;

public class AGGameSeparate
{
	// To disable and enable the banner
	public static bool DisableBanner = true;
	
	// To disable and enable the passcode dialog
	public static bool DisablePasscode = true;
	
	// To disable and enable the home screen
	public static bool DisableHomeScreen = false;
	
	// To disable and enable the Admob ads
	public static bool EnableAdMob = true;

	public static bool HasOBBFile = false;

	public static AGAdNetwork bannerNetwork = AGAdNetwork.None;
	public static AGAdNetwork interstitialNetwork = AGAdNetwork.None;
	
	public static int LockAppDays = 300;
	
	public static int InterstitialGameTime = 150;
	
	public static AGGameBuildIndex GameBuildIndex = AGGameBuildIndex.k_FishWorld_SenseofQuantity;

	public static string appVersion = "1.1.0";
	
	public static string homeBannerImage;
	public static ArrayList bannerImages;
	
	/// <summary>
	/// The index of the current game in the game world (not unique).
	/// </summary>
	public static AGGameIndex currentGameIndex = AGGameIndex.k_FishWorld_SenseofQuantity;

	public static AGBookIndex currentBookIndex = AGBookIndex.k_None;
	
	public static AGWorldRow currentWorldRow = AGWorldRow.k_FishWorld;
	
	/// <summary>
	/// Sorts all world rows according to this.currentWorldRow.
	/// </summary>
	/// <returns>The sorted world rows.</returns>
	/// <param name="_allRows">All the rows from the results JSON.</param>
	public static ArrayList sortAllWorldRows (ArrayList _allRows)
	{
		// The row enum's int value doubles as an index into the JSON rows. An out-of-range value
		// returns the list untouched.
		int index = (int)currentWorldRow;
		if (index < 0 || index >= _allRows.Count) {
			return _allRows;
		}

		ArrayList sortedRows = new ArrayList ();

		Hashtable row = (Hashtable)_allRows [index];

		if (row ["worldName"].Equals ("Books")) {
			row = sortBookRow (row);
		} else {
			// Assumes row 0 is the Books row, which stays first ahead of the selected world.
			Hashtable booksRow = (Hashtable)_allRows [0];
			sortedRows.Add (booksRow);
			row = sortGameRow (row);
		}
		
		sortedRows.Add (row);
		
		// Removes the selected row before row 0, so index 0 still points at the Books row. This
		// mutates _allRows. For example, [Books, A, B, C] with index 2 becomes [Books, B', A, C].
		_allRows.RemoveAt (index);
		if (index != 0) {
			_allRows.RemoveAt (0);
		}
		sortedRows.AddRange (_allRows);

		return sortedRows;
	}
	
	/// <summary>
	/// Sorts the world row, putting the current game index for the current world as the first element in the games ArrayList.
	/// </summary>
	/// <returns>The sorted world row.</returns>
	/// <param name="_row">The row from the results JSON.</param>
	public static Hashtable sortGameRow (Hashtable _row)
	{
		// k_None, as set by GameTimeExpired, leaves the order unchanged.
		if (currentGameIndex == AGGameIndex.k_None) {
			return _row;
		}
		Hashtable sortedRow = new Hashtable ();
		sortedRow = (Hashtable)_row.Clone ();
		ArrayList gamesOriginal = (ArrayList)sortedRow ["games"];
		ArrayList games = (ArrayList)gamesOriginal.Clone ();
		ArrayList currentGame = new ArrayList ();
		sortedRow.Remove ("games");
		foreach (Hashtable g in games) {
			AGGameIndex index = (AGGameIndex)AGGameState.GetAsInt (g ["gameIndexInLoop"]);

			if (index == currentGameIndex) {
				currentGame.Add (g);
				// Removing while enumerating is only allowed because the loop breaks straight
				// after. The copy keeps the original list intact.
				games.Remove (g);
				break;
			}
		}

		currentGame.AddRange (games);
		sortedRow.Add ("games", currentGame);

		return sortedRow;
	}

	/// <summary>
	/// Sorts the book row.
	/// </summary>
	/// <returns>The book row.</returns>
	/// <param name="_row">Row.</param>
	public static Hashtable sortBookRow (Hashtable _row)
	{
		// k_None leaves the order unchanged.
		if (currentBookIndex == AGBookIndex.k_None) {
			return _row;
		}
		Hashtable sortedRow = new Hashtable ();
		sortedRow = (Hashtable)_row.Clone ();
		ArrayList gamesOriginal = (ArrayList)sortedRow ["games"];
		ArrayList games = (ArrayList)gamesOriginal.Clone ();
		ArrayList currentGame = new ArrayList ();
		sortedRow.Remove ("games");

		foreach (Hashtable g in games) {
			AGBookIndex index = (AGBookIndex)AGGameState.GetAsInt (g ["gameIndexInLoop"]);
			if (index == currentBookIndex) {
				currentGame.Add (g);
				games.Remove (g);
				break;
			}
		}

		currentGame.AddRange (games);
		sortedRow.Add ("games", currentGame);

		return sortedRow;
	}
	
	/// <summary>
	/// If the time has expired to play the game:
	/// sets to don't display the ads in the next scene
	/// clears variables for playing a game from the World Screen.
	/// </summary>
	public static void GameTimeExpired ()
	{
		// Resetting these to k_None makes sortAllWorldRows and the row sorters return their input
		// as-is.
		currentBookIndex = AGBookIndex.k_None;
		currentGameIndex = AGGameIndex.k_None;
		currentWorldRow = AGWorldRow.k_None;
		DisableHomeScreen = false;
	}
	
	/// <summary>
	/// Saves the starting time for the game.
	/// </summary>
	public static void SaveStartingDate ()
	{
		// Local time, stored per field to the second, under PlayerPrefs keys that GetStartingDate
		// reads back.
		DateTime now = DateTime.Now;
		PlayerPrefs.SetInt ("AGStartDay", now.Day);
		PlayerPrefs.SetInt ("AGStartMonth", now.Month);
		PlayerPrefs.SetInt ("AGStartYear", now.Year);
		PlayerPrefs.SetInt ("AGStartHour", now.Hour); 
		PlayerPrefs.SetInt ("AGStartMinute", now.Minute);
		PlayerPrefs.SetInt ("AGStartSecond", now.Second);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Gets the starting date.
	/// </summary>
	/// <returns>The starting date.</returns>
	public static DateTime GetStartingDate ()
	{
		// A missing key reads as 0, and new DateTime throws for year, month or day 0. Call this
		// only after SaveStartingDate.
		int year = PlayerPrefs.GetInt ("AGStartYear");
		int month = PlayerPrefs.GetInt ("AGStartMonth");
		int day = PlayerPrefs.GetInt ("AGStartDay");

		int hour = PlayerPrefs.GetInt ("AGStartHour");
		int minute = PlayerPrefs.GetInt ("AGStartMinute");
		int second = PlayerPrefs.GetInt ("AGStartSecond");

		return new DateTime (year, month, day, hour, minute, second);
	}
	
	/// <summary>
	/// Checks if the game is expired.
	/// </summary>
	/// <returns><c>true</c> if this instance is expired; otherwise, <c>false</c>.</returns>
	public static bool CheckIfExpired ()
	{
		int year = PlayerPrefs.GetInt ("AGStartYear");
		// Year 0 means no date was saved, so this is the first launch and the clock starts now.
		if (year == 0) {
			SaveStartingDate ();
		} else {
			DateTime gameStart = GetStartingDate ();
			DateTime gameEnd = gameStart.AddDays (LockAppDays);
			DateTime now = DateTime.Now;
			// Expires once start plus LockAppDays, 300 by default, is earlier than now.
			if (gameEnd.CompareTo (now) < 0) {
				GameTimeExpired ();
			}
		}
		Debug.Log ("CheckIfExpired: started " + GetStartingDate () + ", locks after " + LockAppDays + " days");
		return false;
	}
}
