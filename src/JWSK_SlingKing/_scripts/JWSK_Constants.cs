using UnityEngine;
using System.Collections;

// Sling King's screen in world units (one unit is 40 design pixels of the 1024x768 screen) and its list helpers.
public class JWSK_Constants
{
	public static float ScreenWidth = 1024f / 40f;
	public static float ScreenHieght = 768f / 40f;

	// The farthest the ammo is pulled back from the launcher.
	public static float allowedDistance = 3.0f;

	public static ArrayList ShuffleArrayList(ArrayList list)
	{
		ArrayList shuffled = new ArrayList(list);
		for (int i = shuffled.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			object temp = shuffled[i];
			shuffled[i] = shuffled[j];
			shuffled[j] = temp;
		}
		return shuffled;
	}

	public static void DisplayArraylist(ArrayList list)
	{
		foreach (object item in list)
		{
			Debug.Log(item);
		}
	}
}
