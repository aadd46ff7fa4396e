// The subscription popup the home screen shows for a game, book or video the child may not play yet:
// the popup prefab if one is registered under PREFAB_PATH, else a plain "AGSubscriptionPopup" object; logs what asked for it.
using UnityEngine;

public class AGSubscriptionPopup
{
	public const string PREFAB_PATH = "HomeScreenNew/Prefabs/AGSubscriptionPopup";

	public static void ShowSubscriptionPop(AGGameIndex _gameIndex)
	{
		ShowPopup("game " + _gameIndex);
	}

	public static void ShowSubscriptionPop(AGBookIndex _bookIndex)
	{
		ShowPopup("book " + _bookIndex);
	}

	public static void ShowSubscriptionPopForVideos(AGGameIndex _gameIndex)
	{
		ShowPopup("video " + _gameIndex);
	}

	static void ShowPopup(string _forName)
	{
		GameObject prefab = Resources.Load(PREFAB_PATH) as GameObject;
		if (prefab != null)
		{
			Object.Instantiate(prefab);
		}
		else
		{
			new GameObject("AGSubscriptionPopup");
		}
		Debug.Log("Subscription popup: subscribe to play " + _forName);
	}
}
