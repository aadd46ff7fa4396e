// Stand-in for the analytics plugin's Analytics class (not shipped here): each event is printed instead of being sent.
using UnityEngine;

public class Analytics
{
	public static void sendEvent (string eventCategory, string eventAction, string eventLabel, int eventValue)
	{
		Debug.Log ("analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + eventValue);
	}
}
