// Stand-in for Unity's Google Play OBB downloader plugin (GooglePlayDownloader, Android only, not shipped here):
// the expansion folder is Application.persistentDataPath; the main OBB is a "main.*.obb" file there, else null; FetchOBB only prints.
using UnityEngine;
using System.IO;

public class GooglePlayDownloader
{
	public static string GetExpansionFilePath ()
	{
		return Application.persistentDataPath;
	}

	public static string GetMainOBBPath (string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists (expansionFilePath))
			return null;
		string[] files = Directory.GetFiles (expansionFilePath, "main.*.obb");
		if (files.Length == 0)
			return null;
		return files [0];
	}

	public static void FetchOBB ()
	{
		Debug.Log ("GooglePlayDownloader: FetchOBB");
	}
}
