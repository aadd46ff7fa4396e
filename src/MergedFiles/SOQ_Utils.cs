/*
 * Holds shared constants for asset paths and the category. Its helpers parse comma lists, pick the
 * object under a screen point, project a screen point onto the z = 0 plane, and convert loosely
 * typed plist values to bool, float and int.
 */
using UnityEngine;
using System;
using System.Collections;

public class SOQ_Utils {
	/// <summary>
	/// Values start at 1: BLUE_FISH is 1 and each later member is one more, up to PURPLE_SQUID at
	/// 9.
	/// </summary>
	public enum FishType{
		BLUE_FISH=1,
		GREEN_FISH,
		YELLOW_FISH, 
		PURPLE_FISH, 
		PINK_FISH, 
		BLUE_SQUID, 
		GREEN_SQUID, 
		YELLOW_SQUID, 
		PURPLE_SQUID		
	};
	

	//Category numbers pneeded to fetch data from Core_dataManager.
	public static int CAT_ID = 58;

	//Category name needed to fetch Prefeb and Sprites from corresponding folders.
	public static string CAT_NAME = "Sense of Quantity";
	
	public static string PREFEB_PATH = "SenseOfQuantity/Prefeb";
	public static string SPRITE_PATH = "SenseOfQuantity/Sprites";
	public static string PLIST_PATH = "SenseOfQuantity/plists/SQQCountingGameData";

	public static string SOUND_PATH = "SenseOfQuantity/Sounds/";

	//Game Types
	public static String GAME_TYPE_GROUPING = "Grouping";

	
	/// <summary>
	/// Splits on commas only and parses each piece, e.g. "1,2,3" gives [1, 2, 3]. int.Parse throws
	/// a FormatException on any piece that is not an integer, including an empty one.
	/// </summary>
	public static ArrayList stringToArrayList (string inputStr){
		string[] parsedString = inputStr.Split (new char[] { ',' });
		int[] steps = new int[parsedString.Length];
		ArrayList arrayList = new ArrayList ();
		
		for (int i = 0; i < parsedString.Length; i++) {
			arrayList.Add (int.Parse( parsedString [i]));
		}
		return arrayList;
		
	}

	public static GameObject pickObject(Vector2 screenPos) {
		
		Ray pickRay = Camera.main.ScreenPointToRay((Vector3)screenPos);
		RaycastHit hitInfo;
		
		
		// Tries 3D colliders first. Only on a miss does it test 2D colliders at the world point
		// with a zero-length cast; it returns null when neither hits.
		if (Physics.Raycast( pickRay, out hitInfo)) {
			return hitInfo.collider.gameObject;
		}			
		else{
		
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x,screenPos.y, 0)), Vector2.zero);
			if(hit.collider != null){
				return hit.collider.gameObject;
			}
		}
			
		return null;
	}
	
	public static Vector3 getWorldPos(Vector2 screenPos){

		Ray pickRay = Camera.main.ScreenPointToRay((Vector3)screenPos);

		// Solves origin.z + t × direction.z = 0, e.g. origin z of -10 and direction z of 0.5 give
		// t = 20, so the returned point lies on z = 0.
		float t = -pickRay.origin.z / pickRay.direction.z;
		
		
		return pickRay.GetPoint(t);
	}

	public static bool getAsBoolean(string value){

		// Matches "0" and "1" exactly and true/false/yes/no in any case; any other string gives
		// false.
		if(value.Equals("0")){
			return false;
		}else if(value.Equals("1")){
			return true;
		}else if(value.ToUpper().Equals("TRUE")){
			return true;
		}else if(value.ToUpper().Equals("FALSE")){
			return false;
		}else if(value.ToUpper().Equals("YES")){
			return true;
		}else if(value.ToUpper().Equals("NO")){
			return false;
		}
		
		return false;
	}

	public static float getAsFloat(object theObject){
		if(theObject == null){
			return 0;
		}

		// Checks the exact boxed type, since a boxed value unboxes only to its own type; other
		// types go to the final direct cast.
		if(theObject.GetType() == typeof(int))
		{
			return (int)theObject;
		}else if(theObject.GetType() == typeof(long))
		{
			return (long)theObject;
		}else if(theObject.GetType() == typeof(float))
		{
			return (float)theObject;
		}else if(theObject.GetType() == typeof(double))
		{
			return (float)(double)theObject;
		}
		
		return (float)theObject;
	}
	
	public static int getAsInt(object theObject){
		if(theObject == null){
			return 0;
		}

		// Null gives 0, and fractional values are cut toward zero, e.g. 2.9 gives 2 and -2.9 gives
		// -2.
		if(theObject.GetType() == typeof(int))
		{
			return (int)theObject;
		}else if(theObject.GetType() == typeof(long))
		{
			return (int)(long)theObject;
		}else if(theObject.GetType() == typeof(float))
		{
			return (int)(float)theObject;
		}else if(theObject.GetType() == typeof(double))
		{
			return (int)(double)theObject;
		}
		
		return (int)theObject;
	}

}
