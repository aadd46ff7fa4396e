/*
 * Drives one game tile on the Bee World menu. Start asks DownloadUtility whether the game is
 * present and, if it is not, whether a DownloadGame is already running for it. SetupIcon then
 * shows one of three looks: ready, downloading, or needs download. A tap sent through IconTapped
 * either launches the game or starts a download, and Update feeds the download's progress into two
 * shader floats. The static downloadComplete and downloadFailed events are joined in OnEnable and
 * left in OnDisable. Every tile hears every game's events, so both handlers first check gameIndex.
 */
using UnityEngine;

public class BWMenuGameIcon : MonoBehaviour 
{
	public GameObject gameIconMain;
	public GameObject gameIconProgress;
	public GameObject gameNameLabel;
	public GameObject downloadBubble;
	public GameObject downloadText;
	public GameObject downloadBand;
	public GameObject progressBarBg;
	public GameObject progressBar;
	
	/// <summary>
	/// Starts as true, but Start overwrites it before the first SetupIcon, so the default never
	/// shows.
	/// </summary>
	bool isDownloaded = true;
	bool isDownloading;
	/// <summary>
	/// Stays null unless a download exists for this index, so Update and IconTapped must not assume
	/// a value.
	/// </summary>
	DownloadGame downloadGame;
	public AGGameIndex gameIndex = AGGameIndex.k_Beeworld_NumberSequence;
	void OnEnable()
	{
		DownloadGame.downloadComplete	+=	OnDownloadComplete;
		DownloadGame.downloadFailed		+=	OnDownloadFailed;
	}
	
	void OnDisable()
	{
		DownloadGame.downloadComplete	-=	OnDownloadComplete;
		DownloadGame.downloadFailed		-=	OnDownloadFailed;
	}
	
	// Use this for initialization
	void Start () 
	{
		isDownloaded = DownloadUtility.isGameDownloaded(gameIndex);
		if(!isDownloaded)
		{
			// Picks up a download that is already in progress for this index, so the tile shows
			// progress rather than a fresh download prompt.
			downloadGame = DownloadGame.IsDownloadingGameForIndex(gameIndex);
			if(downloadGame != null)
			{
				isDownloading = downloadGame.isDownloading;
			}
		}
		SetupIcon();
	}
	
	void Update()
	{
		if(isDownloading && downloadGame != null)
		{
			// The same progress value drives both the icon overlay ("_Length") and the bar
			// ("_Width"); its range is whatever DownloadGame reports.
			gameIconProgress.renderer.material.SetFloat("_Length", downloadGame.downloadProgress);
			progressBar.renderer.material.SetFloat("_Width", downloadGame.downloadProgress);
		}
	}
	
	public void IconTapped()
	{
		// Taps are ignored while downloading, so a second download cannot be started on top of the
		// first.
		if(isDownloading)
			return;
		
		if(isDownloaded)
		{
			AGGameState.startGame(gameIndex);
		}
		else
		{
			startDownload();
		}
	}
	
	void SetupIcon()
	{
		SetIconTextures();
		
		// The order matters: a downloaded game wins over any downloading flag still set.
		if(isDownloaded)
		{
			gameIconProgress.SetActive(false);
			downloadBand.SetActive(false);
			downloadBubble.SetActive(false);
			downloadText.SetActive(false);
			progressBar.SetActive(false);
			progressBarBg.SetActive(false);
		}
		else if(isDownloading)
		{
			downloadBubble.SetActive(true);
			gameIconProgress.SetActive(true);
			downloadBand.SetActive(false);
			downloadText.SetActive(false);
			progressBar.SetActive(true);
			progressBarBg.SetActive(true);
		}
		else
		{
			gameIconProgress.SetActive(false);
			downloadBand.SetActive(true);
			downloadBubble.SetActive(true);
			downloadText.SetActive(true);
			progressBar.SetActive(false);
			progressBarBg.SetActive(false);
		}
	}
	
	void SetIconTextures()
	{
		// These are the defaults. The default case changes only image, so an unlisted game also
		// uses "BW_NumberSeq_Icon" for its name label.
		string image = "BW_NumberSeq_Icon";
		string imageForName = "BW_NumberSeq_Icon";
		switch(gameIndex)
		{
		case AGGameIndex.k_Beeworld_CoutingUpDown:
			image = "BW_Counting_Icon";
			imageForName = "counting_up_down";
			break;
		case AGGameIndex.k_Beeworld_NumberSequence:
			image = "BW_NumberSeq_Icon";
			imageForName = "numberline_basics";
			break;
		case AGGameIndex.k_Beeworld_NumberTracing:
			image = "BW_tracingNumber_icon";
			imageForName = "bw_menu_label_TracingNumbers_iPad-hd";
			break;
		case AGGameIndex.k_BeeWorld_ObjectBaseDivision:
			image = "BW_Pollen-icon";
			imageForName = "BW_Label_PD";
			break;
		default:
			image = "BW_NumberSeq_Icon";
			break;
		}
		
		// If Resources.Load finds nothing, the cast yields null and the materials get no texture.
		Texture2D iconTexture = Resources.Load("BeeWorldMenu/Sprites/"+ image) as Texture2D;
		gameIconProgress.renderer.material.mainTexture = iconTexture;
		gameIconMain.renderer.material.mainTexture = iconTexture;
		
		Texture2D iconNames = Resources.Load("BeeWorldMenu/Sprites/"+ imageForName) as Texture2D;
		gameNameLabel.renderer.material.mainTexture = iconNames;
	}
	
	void startDownload()
	{
		downloadGame = DownloadGame.DownloadGameForIndex(gameIndex);
		// When no DownloadGame can be made, the method logs, and the tile keeps its
		// download-prompt look with isDownloading still false.
		if(downloadGame == null)
		{
			Debug.Log("Download cant be started something is wrong");
			return;
		}
		
		// This mirrors the downloading branch of SetupIcon; downloadBubble is already visible from
		// the prompt state.
		isDownloading = true;
		gameIconProgress.SetActive(true);
		downloadBand.SetActive(false);
		downloadText.SetActive(false);
		progressBar.SetActive(true);
		progressBarBg.SetActive(true);
		downloadGame.StartDownload();
	}
	
	void OnDownloadComplete(AGGameIndex _gameIndex)
	{
		if(_gameIndex == this.gameIndex)
		{
			Debug.Log("Download complete");
			this.isDownloaded = true;
			this.isDownloading = false;
			SetupIcon();
		}
	}
	
	void OnDownloadFailed(AGGameIndex _gameIndex)
	{
		if(_gameIndex == this.gameIndex)
		{
			Debug.Log("Something went wrong with the network, try again later");
			// On failure the tile goes back to the download prompt, so a new tap can retry.
			isDownloaded = false;
			isDownloading = false;
			SetupIcon();
		}
	}
}
