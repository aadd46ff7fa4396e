/*
 * Holds the resource folder paths for the stack-sorting game and two helpers that read numbers
 * from loosely typed data. The path helper redirects these folders to the second game's folders
 * when that game is the one being played. The conversion helpers turn boxed values from the level
 * and progress tables into float or int.
 */
using UnityEngine;
using System;

public class CW_Constants {
	public static string voPath = "CW_StackSorting/Sounds/Todo_VO/";
	public static string sfxPath = "CW_StackSorting/Sounds/Sfx/";
	public static string lettersPath = "CW_StackSorting/Sounds/Letters/";
	public static string phonicsPath = "CW_StackSorting/Sounds/Phonics/";
	public static string wordsPath = "CW_StackSorting/Sounds/Words/";
	
	public static string prefabsPath = "CW_StackSorting/Prefabs/";
	public static string animationsPath = "CW_StackSorting/Animations/";
	
	public static string smallPlatformsPath = "CW_StackSorting/Sprites/Small Platforms/";
	public static string bigPlatformsPath = "CW_StackSorting/Sprites/Big Platforms/";
	public static string objectsPath = "CW_StackSorting/Sprites/Objects/";
	public static string cartPath =  "CW_StackSorting/Sprites/Cart/";
	public static string bulbTexturePath = "CW_StackSorting/Sprites/Bulbs/";
	
	/// <summary>
	/// Replaces every "CW_StackSorting" in the path with "CW_StackSortingII" when the current game
	/// index is the second game. For example, "CW_StackSorting/Prefabs/" becomes
	/// "CW_StackSortingII/Prefabs/". For any other game the path is returned unchanged.
	/// </summary>
	public static string assetsPathAccordingToIndex (string myPath) {
		string mPath;
		if((AGGameIndex)AGGameState.currentGameIndex == AGGameIndex.k_CircusWorld_StackSortingII) {
			mPath = myPath.Replace ("CW_StackSorting", "CW_StackSortingII");
		} else {
			mPath = myPath;
		}
		return mPath;
	}
	
	//convert given object to float
	public static float GetAsFloat(object theObject)
	{
		// A missing key in a Hashtable gives null, so absent entries read as 0.
		if (theObject == null)
			return 0;

		if (theObject.GetType() == typeof(int))
		{
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long))
		{
			return (long)theObject;
		}
		else if (theObject.GetType() == typeof(float))
		{
			return (float)theObject;
		}
		else if (theObject.GetType() == typeof(double))
		{
			return (float)(double)theObject;
		}
		else
		{
			return (float)theObject;
		}
	}
	
	//convert given object to int
	public static int GetAsInt(object theObject)
	{
		if (theObject == null)
			return 0;

		if (theObject.GetType() == typeof(int))
		{
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long))
		{
			return (int)(long)theObject;
		}
		else if (theObject.GetType() == typeof(float))
		{
			// The float and double cases truncate toward zero, so 3.7 becomes 3 and -3.7 becomes
			// -3.
			return (int)(float)theObject;
		}
		else if (theObject.GetType() == typeof(double))
		{
			return (int)(double)theObject;
		}
		else
		{
			return (int)theObject;
		}
	}
}
