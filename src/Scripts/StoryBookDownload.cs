/*
 * On start, downloads the current story book's video file and switches to the media player scene
 * once it completes.
 */
using UnityEngine;


public class StoryBookDownload : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		DownloadBook.downloadComplete += this.OnDownloadComplete;
		DownloadBook.downloadFailed += this.OnDownloadFailed;
		DownloadBook dBook = DownloadBook.DownloadGameForIndex(AGGameState.currentBookName + ".mp4");
		dBook.StartDownload();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any completed download loads the player scene; the file name passed in is not checked.
	/// </summary>
	void OnDownloadComplete(string fileName)
	{
		Application.LoadLevel("AGMediaPlayerScene");
	}
	
	void OnDownloadFailed(string fileName)
	{
	}
}
