// The app's download of one file (a storybook or game video) from the download server into Application.persistentDataPath,
// with its progress; raises downloadComplete or downloadFailed (offline, or the server has no such file) with the file name.
using System.Collections;
using System.IO;
using UnityEngine;

public class DownloadBook : MonoBehaviour
{
	public delegate void OnDownloadComplete(string _fileName);
	public delegate void OnDownloadFailed(string _fileName);

	public static event OnDownloadComplete downloadComplete;
	public static event OnDownloadFailed downloadFailed;

	const string LIVE_SERVER_URL = "https://downloads.dorvoria.example/downloads/";
	const string LOCAL_SERVER_URL = "http://localhost/downloads/";

	public string fileName;
	public float downloadProgress;
	public bool isDownloading;

	public static DownloadBook DownloadGameForIndex(string _fileName)
	{
		GameObject go = new GameObject("DownloadBook-" + _fileName);
		DontDestroyOnLoad(go);
		DownloadBook dBook = go.AddComponent<DownloadBook>();
		dBook.fileName = _fileName;
		return dBook;
	}

	public void StartDownload()
	{
		isDownloading = true;
		downloadProgress = 0f;
		StartCoroutine(Download());
	}

	IEnumerator Download()
	{
		string url = (DownloadUtility.downloadLocal ? LOCAL_SERVER_URL : LIVE_SERVER_URL) + fileName;
		Debug.Log("Downloading " + url);

		WWW www = new WWW(url);
		while (!www.isDone)
		{
			downloadProgress = www.progress;
			yield return null;
		}

		isDownloading = false;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Download failed: " + fileName + " (" + www.error + ")");
			Destroy(gameObject);
			if (downloadFailed != null)
			{
				downloadFailed(fileName);
			}
		}
		else
		{
			File.WriteAllBytes(Application.persistentDataPath + "/" + fileName, www.bytes);
			downloadProgress = 1f;
			Debug.Log("Download complete: " + fileName);
			Destroy(gameObject);
			if (downloadComplete != null)
			{
				downloadComplete(fileName);
			}
		}
	}
}
