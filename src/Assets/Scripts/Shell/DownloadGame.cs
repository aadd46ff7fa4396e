// The home screen's downloads of games and books that are not built into the app: one per game or book index at a time,
// fetching its file through a DownloadBook and reporting by index (downloadComplete/Failed, downloadBookComplete/Failed).
using System.Collections.Generic;

public class DownloadGame
{
	public delegate void OnDownloadGameComplete(AGGameIndex _gameIndex);
	public delegate void OnDownloadGameFailed(AGGameIndex _gameIndex);
	public delegate void OnDownloadBookComplete(AGBookIndex _bookIndex);
	public delegate void OnDownloadBookFailed(AGBookIndex _bookIndex);

	public static event OnDownloadGameComplete downloadComplete;
	public static event OnDownloadGameFailed downloadFailed;
	public static event OnDownloadBookComplete downloadBookComplete;
	public static event OnDownloadBookFailed downloadBookFailed;

	/// <summary>
	/// One entry per index while a download is known here: the factory methods add it and Finish
	/// removes it, so a second request for the same index returns the same object and its progress
	/// instead of starting a second download.
	/// </summary>
	static Dictionary<AGGameIndex, DownloadGame> gameDownloads = new Dictionary<AGGameIndex, DownloadGame>();
	static Dictionary<AGBookIndex, DownloadGame> bookDownloads = new Dictionary<AGBookIndex, DownloadGame>();

	/// <summary>
	/// Only one of these two is set; the other stays k_None. The handlers and Finish test gameIndex
	/// against k_None to pick the game or book events and map, so a book download always has
	/// gameIndex k_None.
	/// </summary>
	AGGameIndex gameIndex = AGGameIndex.k_None;
	AGBookIndex bookIndex = AGBookIndex.k_None;
	DownloadBook fileDownload;

	public bool isDownloading;

	/// <summary>
	/// Progress from 0 to 1, read directly from the DownloadBook coroutine.
	/// </summary>
	public float downloadProgress
	{
		get { return fileDownload.downloadProgress; }
	}

	// The download of a game, or null if the game is built in (nothing to download).
	public static DownloadGame DownloadGameForIndex(AGGameIndex _gameIndex)
	{
		if (gameDownloads.ContainsKey(_gameIndex))
		{
			return gameDownloads[_gameIndex];
		}
		if (!DownloadUtility.isGameDownloadAble(_gameIndex))
		{
			return null;
		}
		DownloadGame download = new DownloadGame();
		download.gameIndex = _gameIndex;
		// The game file is DownloadUtility's name plus ".mp4", e.g. k_Video_Intro becomes
		// "Video_Intro.mp4". The DownloadBook object is created here but only starts in
		// StartDownload.
		download.fileDownload = DownloadBook.DownloadGameForIndex(DownloadUtility.getFileNameForGame(_gameIndex) + ".mp4");
		gameDownloads[_gameIndex] = download;
		return download;
	}

	// The download of a book, or null if the book is built in.
	public static DownloadGame DownloadBookForIndex(AGBookIndex _bookIndex)
	{
		if (bookDownloads.ContainsKey(_bookIndex))
		{
			return bookDownloads[_bookIndex];
		}
		if (!DownloadUtility.isBookDownloadAble(_bookIndex))
		{
			return null;
		}
		DownloadGame download = new DownloadGame();
		download.bookIndex = _bookIndex;
		// Book file names already end in ".mp4" from getVideoFileNameForBook.
		download.fileDownload = DownloadBook.DownloadGameForIndex(DownloadUtility.getVideoFileNameForBook(_bookIndex));
		bookDownloads[_bookIndex] = download;
		return download;
	}

	/// <summary>
	/// Unlike the factory methods, these only look up; null means no download is pending here for
	/// that index.
	/// </summary>
	public static DownloadGame IsDownloadingGameForIndex(AGGameIndex _gameIndex)
	{
		if (gameDownloads.ContainsKey(_gameIndex))
		{
			return gameDownloads[_gameIndex];
		}
		return null;
	}

	public static DownloadGame IsDownloadingBookForIndex(AGBookIndex _bookIndex)
	{
		if (bookDownloads.ContainsKey(_bookIndex))
		{
			return bookDownloads[_bookIndex];
		}
		return null;
	}

	public void StartDownload()
	{
		// Repeated calls while running return here, so the handlers are subscribed only once per
		// download.
		if (isDownloading)
		{
			return;
		}
		isDownloading = true;
		// The DownloadBook events are static and shared by every file download, which is why each
		// handler compares the file name with its own.
		DownloadBook.downloadComplete += OnFileDownloadComplete;
		DownloadBook.downloadFailed += OnFileDownloadFailed;
		fileDownload.StartDownload();
	}

	void OnFileDownloadComplete(string _fileName)
	{
		// A different file's completion is ignored.
		if (_fileName.Equals(fileDownload.fileName))
		{
			Finish();
			if (gameIndex != AGGameIndex.k_None)
			{
				if (downloadComplete != null)
				{
					downloadComplete(gameIndex);
				}
			}
			else if (downloadBookComplete != null)
			{
				downloadBookComplete(bookIndex);
			}
		}
	}

	void OnFileDownloadFailed(string _fileName)
	{
		if (_fileName.Equals(fileDownload.fileName))
		{
			Finish();
			if (gameIndex != AGGameIndex.k_None)
			{
				if (downloadFailed != null)
				{
					downloadFailed(gameIndex);
				}
			}
			else if (downloadBookFailed != null)
			{
				downloadBookFailed(bookIndex);
			}
		}
	}

	/// <summary>
	/// The unsubscribing and map removal happen before the events are raised, so a listener that
	/// requests the same index again gets a fresh DownloadGame.
	/// </summary>
	void Finish()
	{
		isDownloading = false;
		DownloadBook.downloadComplete -= OnFileDownloadComplete;
		DownloadBook.downloadFailed -= OnFileDownloadFailed;
		if (gameIndex != AGGameIndex.k_None)
		{
			gameDownloads.Remove(gameIndex);
		}
		else
		{
			bookDownloads.Remove(bookIndex);
		}
	}
}
