/*
 * Drives one home-screen icon for a game, video or book. InitializeWithIconTable reads the icon's
 * table, works out the purchased, downloaded and downloading flags, and subscribes to the matching
 * DownloadGame events. SetupGameIcon then turns those flags into top-layer and overlay textures.
 * Taps go to the handler for the icon type, which plays, buys or downloads the item; in delete
 * state, taps instead open the delete alert or stop the wiggle. Update feeds the running
 * download's progress into AGHSProgress, and the download callbacks, OnApplicationPause and
 * DeleteResource update the flags and redraw.
 */
using System;
using System.Collections;
using UnityEngine;

public class AGHSGameIcon : MonoBehaviour
{

	public TextMesh gameNameLabel;
	public GameObject iconImage;
	public GameObject topLayer;
	public GameObject overlay;
	public GameObject progressBar;
	public GameObject crossButton;
	public AGHSProgress progressScript;
	
	/// <summary>
	/// Both indices stay k_None until InitializeWithIconTable runs. Games and videos set gameIndex
	/// and books set bookIndex, yet SetupGameIcon passes gameIndex to isComingSoon for every type.
	/// </summary>
	private AGGameIndex gameIndex = AGGameIndex.k_None;
	private AGBookIndex bookIndex = AGBookIndex.k_None;
	
	private string videoFileName;
	
	private string labelName;
	private string purchaseId;
	private string downloadId;
	private AGHSIconType iconType;
	
	/// <summary>
	/// Either a download already running when the icon is set up, or one created in StartDownload.
	/// Update reads its progress while isDownloading is set.
	/// </summary>
	private  DownloadGame downloadGame;
	
	/// <summary>
	/// These defaults hold only until InitializeWithIconTable overwrites them for the icon's type.
	/// </summary>
	private bool isDownloaded = true;
	private bool isDownloading;
	private bool inDeleteState;
	private bool isDeleteAble;
	private bool isPurchased = true;
	private bool isNewlyDownloaded = true;
	
	/// <summary>
	/// Shared by every icon. ShowErrorAlert sets it, and AGHSDownloadError clears it when its popup
	/// closes, so overlapping failures produce one popup.
	/// </summary>
	public static bool isShowingErrorAlert = false;
	
	
	// Use this for initialization
	void Start ()
	{
		
		// The name label fades out five seconds after start. ShowGameNameLabel restarts this
		// timer.
		Invoke("HideGameNameLabel" , 5);		
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isDownloading){
			
			if(downloadGame != null){
				
				progressScript.SetProgress(downloadGame.downloadProgress);
			}
			
		}
		
	}
	
	/// <summary>
	/// Removes every handler this class may add. Removing a handler that was never added is
	/// harmless for C# events.
	/// </summary>
	void OnDisable(){
		
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnLongPress -= FingerGestures_OnLongPress;
			
		DownloadGame.downloadComplete -= OnDownloadComplete;
		DownloadGame.downloadFailed -= OnDownloadFailed;
		
		DownloadGame.downloadBookComplete -= OnDownloadBookComplete;
		DownloadGame.downloadBookFailed -= OnDownloadBookFailed;
	}
	
	void OnEnable(){
		
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnLongPress += FingerGestures_OnLongPress;
		
	}
	
	 void FingerGestures_OnLongPress (Vector2 fingerPos)
	{
		
		
	}



#region Touch Events
	

	/// <summary>
	/// Every icon receives every tap, so each one raycasts and checks what was hit before acting.
	/// </summary>
	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject pickedObject = PickObject(fingerPos);
		
		if(inDeleteState){
			
			AGHSGameIcon gameIcon = null;
			bool crossButtonHit = false;
			
			if(pickedObject != null){
				
				// While the back button is overridden, taps on objects are ignored in delete
				// state. Taps on empty space still stop wiggling.
				if(AGGameState.isBackButtonOverridden){
					return;
				}
				
				gameIcon = pickedObject.GetComponent<AGHSGameIcon>();
				// Matching by name rather than by reference means any object with the same name as
				// this icon's cross counts as a cross hit, which keeps this icon wiggling.
				if(pickedObject.name.Equals(crossButton.name)){
					
					crossButtonHit = true;
				}
				
			}
			
			
			
			if(pickedObject == crossButton){
				
				Invoke("ShowDeleteAlert" , 0.1f);
				
			}
			else if(pickedObject == null || gameIcon == null){
				
				if(!crossButtonHit){
					StopWiggling();
				}
				
				
				
			}
			
		}
		else{
			
			if(pickedObject == gameObject){
				
				if(iconType == AGHSIconType.AGHSIconTypeGame){
					
					GameIconTapped();
				}
				else if(iconType == AGHSIconType.AGHSIconTypeVideo){
					
					VideoIconTapped();
				}
				else if(iconType == AGHSIconType.AGHSIconTypeBook){
					
					BookIconTapped();
				}
			}
			
		}
		
		
		
	}

#endregion

	/// <summary>
	/// Expects the table keys labelName, purchaseId, downloadId, iconImageName and gameIndexInLoop,
	/// plus videoFileName for books. An explicit cast throws if a value has the wrong type. This
	/// must run before taps or callbacks matter, because it sets iconType and the index they
	/// compare against.
	/// </summary>
	public void InitializeWithIconTable( Hashtable _table ,AGHSIconType _iconType){
		
		labelName = (string) _table["labelName"];
		purchaseId = (string) _table["purchaseId"];
		downloadId = (string) _table["downloadId"];
		
		iconType = _iconType;
		
		string iconImageName = (string) _table["iconImageName"];
		
		// Resources.Load with "as Texture2D" yields null when the asset is missing, which leaves
		// the icon without a texture.
		iconImage.renderer.material.mainTexture = Resources.Load("HomeScreenNew/GameIcons/" + iconImageName) as Texture2D;
		
		gameNameLabel.text = AGGameState.ResolveTextSize (labelName , 22);
		
		
		if(iconType == AGHSIconType.AGHSIconTypeGame){
			
			
			DownloadGame.downloadComplete += OnDownloadComplete;
			DownloadGame.downloadFailed += OnDownloadFailed;
			
			gameIndex = (AGGameIndex) AGGameState.GetAsInt( _table["gameIndexInLoop"]);
			
			// For games, the "new" badge starts out equal to the stored purchase state.
			isNewlyDownloaded = isPurchased = AGGameState.isGamePurchased(purchaseId);
			
			
			//make the current game fully accessible
			if(iconType == AGHSIconType.AGHSIconTypeGame && gameIndex == AGGameSeparate.currentGameIndex){
				
				isPurchased = true;
			}
			
			
			if(isPurchased){
			
				isDownloaded = DownloadUtility.isGameDownloaded(gameIndex);
				
				if(!isDownloaded){
					
					// When the item is not yet on disk, a download already running for this index
					// is adopted, so its progress keeps showing on this icon.
					downloadGame = DownloadGame.IsDownloadingGameForIndex(gameIndex);
					
					if(downloadGame != null){
						isDownloading = downloadGame.isDownloading;
					}
					else{
						isDownloading = false;
					}
				}
				
			}
			else{//not purchased
				
				isDownloaded = false;
				isDownloading = false;
			}
			
			SetupGameIcon();
			
		}
		else if(iconType == AGHSIconType.AGHSIconTypeBook){
			
			DownloadGame.downloadBookComplete += OnDownloadBookComplete;
			DownloadGame.downloadBookFailed += OnDownloadBookFailed;
			
			bookIndex = (AGBookIndex) AGGameState.GetAsInt( _table["gameIndexInLoop"]);
			isNewlyDownloaded = AGUtility.isBookNew (bookIndex);
			
			videoFileName = (string) _table["videoFileName"];
			
			isPurchased = AGGameState.isGamePurchased(purchaseId);
			
				//make the current book fully accessible
			if(iconType == AGHSIconType.AGHSIconTypeBook && bookIndex == AGGameSeparate.currentBookIndex){
				
				isPurchased = true;
			}
			
			
			
			if(isPurchased){
				
				isDownloaded = DownloadUtility.isBookDownloaded(bookIndex);
				
				if(!isDownloaded){
					
					downloadGame = DownloadGame.IsDownloadingBookForIndex(bookIndex);
					
					if(downloadGame != null){
						isDownloading = downloadGame.isDownloading;
					}
					else{
						isDownloading = false;
					}
				}
				
			}
			else{//not purchased
				
				isDownloaded = false;
				isDownloading = false;
			}
			
			SetupGameIcon();
			
			
		}
		else if(iconType == AGHSIconType.AGHSIconTypeVideo){
			
			DownloadGame.downloadComplete += OnDownloadComplete;
			DownloadGame.downloadFailed += OnDownloadFailed;
			
			gameIndex = (AGGameIndex) AGGameState.GetAsInt( _table["gameIndexInLoop"]);
			
			
			// Video icons always start as new, so a downloaded video shows the play-button
			// texture.
			isNewlyDownloaded = true;
				
			isPurchased = AGGameState.isGamePurchased(purchaseId);
			
			if(isPurchased){
				
				isDownloaded = DownloadUtility.isGameDownloaded(gameIndex);
				
				if(!isDownloaded){
					
					downloadGame = DownloadGame.IsDownloadingGameForIndex(gameIndex);
					
					if(downloadGame != null){
						isDownloading = downloadGame.isDownloading;
					}
					else{
						isDownloading = false;
					}
				}
				
			}
			else{//not purchased
				
				isDownloaded = false;
				isDownloading = false;
			}
			
			SetupGameIcon();
			
		}
	}

	
	/// <summary>
	/// On resume, the new and downloaded flags are reread for games and books only. Purchase state
	/// and video flags keep their cached values.
	/// </summary>
	void OnApplicationPause (bool pause){
		
		//if resumed from back ground
		if(pause == false){
			
			if(iconType == AGHSIconType.AGHSIconTypeGame){
				
				isNewlyDownloaded = AGUtility.isGameNew(gameIndex);
			
				isDownloaded = DownloadUtility.isGameDownloaded(gameIndex);
			}
			else if(iconType == AGHSIconType.AGHSIconTypeBook){
				
				isNewlyDownloaded = AGUtility.isBookNew(bookIndex);
			
				isDownloaded = DownloadUtility.isBookDownloaded(bookIndex);
				
			}
			
			
			SetupGameIcon();
			
			
		}
		
		
	}

	/// <summary>
	/// First hides the progress bar, top layer and cross, then shows layers by priority: delete
	/// state, then coming soon, then purchased, then not purchased. For example, a purchased game
	/// that is neither downloaded nor downloading shows the download texture with no overlay.
	/// </summary>
	void SetupGameIcon(){
		
		progressBar.SetActive(false);
		topLayer.SetActive(false);
		crossButton.SetActive(false);	
			
		// In delete state the method returns here, so the overlay keeps whatever it was last set
		// to.
		if(inDeleteState){
			
			isDeleteAble = false;
			
			if(isDeleteAble && isDownloaded){
			
				crossButton.SetActive(true);
			}
			
			return;
		}
		
		if(AGGameState.isComingSoon(gameIndex)){
			
			topLayer.SetActive(true);
			topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-icon-cs-ipad") as Texture2D;
			overlay.SetActive(true);
			overlay.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-inactive-transparency-ipad") as Texture2D;
		            
		}
		else if(isPurchased){//purchased
			
			if(!isDownloaded){
				
				if(isDownloading){
					
					//show the progress bar
					progressBar.SetActive(true);
					//show overlay that the download has started
					topLayer.SetActive(true);
					if(iconType == AGHSIconType.AGHSIconTypeBook){
						
						topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-progress-mask-book") as Texture2D;
					}
					else{
						
						topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-progress-mask-game") as Texture2D;
					}
					overlay.SetActive(false);
					
				}
				else{
					
					topLayer.SetActive(true);
					topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-icon-download-ipad") as Texture2D;
					if(iconType == AGHSIconType.AGHSIconTypeBook){
						
						// Book icons replace the download texture that was just set.
						topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-icon-books-download-ipad") as Texture2D;
					}
					
					
					
					overlay.SetActive(false);
				}
				
			}
			else{//already downloaded
				
				if(isNewlyDownloaded){
					
					topLayer.SetActive(true);
					//show NEW and disable overlay
					
					if(iconType == AGHSIconType.AGHSIconTypeVideo){
						
						topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/play-button-ipad") as Texture2D;
					}
					else if(iconType == AGHSIconType.AGHSIconTypeGame){
						
						topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-icon-new-ipad") as Texture2D;
					}
					else if(iconType == AGHSIconType.AGHSIconTypeBook){
						topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/new-books-text-ipad") as Texture2D;
						
					}
				}
				else{
					
					topLayer.SetActive(false);
					
				}
				
				overlay.SetActive(false);
			}
			
			
		}
		else{//not purchased
			
			// Unpurchased items dim the icon through the overlay, and books use their own dimming
			// texture.
			topLayer.SetActive(false);
			
			overlay.SetActive(true);
			topLayer.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-icon-enroll-ipad") as Texture2D;
			
			overlay.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-inactive-transparency-ipad") as Texture2D;
			if(iconType == AGHSIconType.AGHSIconTypeBook){
				
				overlay.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/hs-inactive-books-transparency-ipad") as Texture2D;
			}
			
			
		}
		
		
	}

	void PlayVideo(){
		
		// The index is stored in shared state before the scene changes.
		AGGameState.currentGameIndex = (int)gameIndex;
		
		Application.LoadLevel("VideoScreen");
	}
	
	void GameIconTapped(){
		
		
		
			// Coming-soon games ignore taps entirely. A tap during a running download does
			// nothing.
			if(!AGGameState.isComingSoon(gameIndex)){
				
				if(isPurchased){
					
					if(isDownloaded){
						//sending game name at point when game is a started for analytics
						AGAnalytics.sendEvent(gameIndex.ToString().Replace("k_" , string.Empty), "Started Force Fully", "Game started", 1);

						AGModuleSessionTime.ModuleEntered (gameIndex, AGModuleSessionTime.MANUAL_MODE);
						//update games that has been opened at least once
						AGUtility.setGamePlayed(gameIndex);
						StartGame();
					}
					else{
						
						//start download
						if(!isDownloading){
						
							AGGameState.currentGameIndex = (int)gameIndex;

							StartDownload();
						}
					}
				}
				else{
					
					//ask the user for purchase
					AGSubscriptionPopup.ShowSubscriptionPop(gameIndex);
				}
			}
			
		

		
	}

	void VideoIconTapped(){
		
		
		
		if(isPurchased){
			
			if(isDownloaded){
				
				//sending game name at point when game is a started for analytics
				AGAnalytics.sendEvent(gameIndex.ToString().Replace("k_" , string.Empty), "Started Force Fully", "Game started", 1);

				AGModuleSessionTime.ModuleEntered (gameIndex, AGModuleSessionTime.MANUAL_MODE);

				//update games that has been opened at least once
				AGUtility.setGamePlayed(gameIndex);
				PlayVideo();
			}
			else{
				
				//start download
				if(!isDownloading){
					
					AGGameState.currentGameIndex = (int)gameIndex;
					StartDownload();
				}
			}
		}
		else{
			
			//ask the user for purchase
			AGSubscriptionPopup.ShowSubscriptionPopForVideos(gameIndex);
		}
		
		
		
	}

	void BookIconTapped(){
		
		
		
		if(isPurchased){
			
			if(isDownloaded){
				
				//sending book name at point when book is a started for analytics
				AGAnalytics.sendEvent(bookIndex.ToString().Replace("k_Book_" , "Book "), "Started Force Fully", "Book started", 1);
				AGModuleSessionTime.ModuleEntered (bookIndex, AGModuleSessionTime.MANUAL_MODE);

				//update games that has been opened at least once
				AGUtility.setBookPlayed(bookIndex);
				AGGameState.startBook(bookIndex , labelName , videoFileName);
				
			}
			else{
				
				//start download
				if(!isDownloading){
					
					StartDownload();
				}
			}
		}
		else{
			
			//ask the user for purchase
			AGSubscriptionPopup.ShowSubscriptionPop(bookIndex);
		}
	}

#region delete alert

	/// <summary>
	/// Deletion runs 0.1 seconds after the Delete button is pressed.
	/// </summary>
	void AGDeleteAlertOKPressed(AGDeleteAlert _alert){
	
		
		Invoke("DeleteResource" , 0.1f);
	}
	
	void AGDeleteAlertCancelPressed(AGDeleteAlert _alert){
		
		
	}

	/// <summary>
	/// The message names the item type. For a video labelled Songs it reads "Deleting will remove
	/// Songs. The video can be downloaded again later." Unknown types fall back to "skill".
	/// </summary>
	void ShowDeleteAlert(){
		
		string titleText = "Delete '"+labelName+"'?";
		
		string messageText = string.Empty;
		
		string resTypeName = "skill";
		
		if( iconType == AGHSIconType.AGHSIconTypeBook){
			
			resTypeName = "reader";
		}
		else if(iconType == AGHSIconType.AGHSIconTypeGame){
			
			resTypeName = "skill";
		}
		else if(iconType == AGHSIconType.AGHSIconTypeVideo){
			
			resTypeName = "video";
		}
		
		messageText = "Deleting will remove "+labelName + ". The " +resTypeName+" can be downloaded again later.";
		
		AGDeleteAlert.ShowAlert(titleText , messageText , "Cancel" , AGDeleteAlertCancelPressed , "Delete" , AGDeleteAlertOKPressed );
		
		
	}
	
	/// <summary>
	/// The first redraw, outside delete state, hides the overlay. The icon then returns to delete
	/// state, and the second redraw hides the layers again. After that, the files are removed: book
	/// files for books, and game files for games and videos.
	/// </summary>
	void DeleteResource(){
		
		isDownloaded = false;
		inDeleteState = false;
		
		SetupGameIcon();
		
		inDeleteState = true;
		SetupGameIcon();
		
		if(iconType == AGHSIconType.AGHSIconTypeBook){
			
			DownloadUtility.DeleteBookForIndex(bookIndex);
		}
		else{
			
			DownloadUtility.DeleteGameForIndex(gameIndex);
		}
	}

#endregion

	void StartGame(){
		
		// These two games get a PlayerPrefs flag set to 1 before launch.
		if(gameIndex == AGGameIndex.k_ShapeWorld_SenseOfBalance ){
			
			PlayerPrefs.SetInt("SenseOfBalanceFromMenu" , 1);
		}
		else if(gameIndex == AGGameIndex.k_ShapeWorld_ShapeBuilding){
			
			PlayerPrefs.SetInt("ShapeBuildingFromMenu" , 1);
		}
		
		AGGameState.startGame(gameIndex);
	}
	
	

	/// <summary>
	/// If no download object comes back, the failure is logged and the icon stays unchanged.
	/// Otherwise the icon is marked as downloading and redrawn before the download begins, so the
	/// progress bar appears first.
	/// </summary>
	void StartDownload(){
		
		if(iconType == AGHSIconType.AGHSIconTypeBook){
			
			downloadGame = DownloadGame.DownloadBookForIndex(bookIndex);
		}
		else{
			
			downloadGame = DownloadGame.DownloadGameForIndex(gameIndex);
			
		}
		
		if(downloadGame == null){
			
			Debug.Log("Download cant be started something is wrong");
			return;
		}
		else{
			
			isDownloading = true;
			SetupGameIcon();
			
			downloadGame.StartDownload();
		}
		
	}

#region Callbacks

	void OnDownloadComplete (AGGameIndex _gameIndex)
	{
		
		
		// Every subscribed icon hears every completion, and game and video icons share these
		// events, so only a matching index reacts.
		if(_gameIndex == gameIndex){
			
			
			isDownloaded = true;
			isDownloading = false;
			SetupGameIcon();
		}
		
	}

	/// <summary>
	/// A failure resets both flags, shows the error popup unless one is already up, and redraws the
	/// icon with the download texture.
	/// </summary>
	void OnDownloadFailed (AGGameIndex _gameIndex)
	{
		if(_gameIndex == gameIndex){
			
			Debug.Log("Something went wrong with the network, try again later");
			isDownloaded = false;
			isDownloading = false;
			
			ShowErrorAlert();
			SetupGameIcon();
		}
	}
	
	void OnDownloadBookComplete (AGBookIndex _bookIndex)
	{
		
		
		if(_bookIndex == bookIndex){
			
			Debug.Log("Download complete");
			isDownloaded = true;
			isDownloading = false;
			SetupGameIcon();
		}
		
	}

	void OnDownloadBookFailed (AGBookIndex _bookIndex)
	{
		
		if(_bookIndex == bookIndex){
			
			Debug.Log("Something went wrong with the network, try again later");
			isDownloaded = false;
			isDownloading = false;
			
			ShowErrorAlert();
			
			SetupGameIcon();
		}
		
	}
	
	void ShowErrorAlert(){
		
		if(!isShowingErrorAlert){
			
			isShowingErrorAlert = true;
			
			// The popup's own script clears isShowingErrorAlert when it closes.
			GameObject errorAlert = Instantiate(Resources.Load("HomeScreenNew/Prefabs/AGErrorPopup")) as GameObject;
			
		}
	}

#endregion

#region Label Visiblity


/// <summary>
/// Fades the label in over 0.5 seconds. Cancelling the pending hide first stops an older timer from
/// cutting the new five-second display short.
/// </summary>
public void ShowGameNameLabel(){
		
		CancelInvoke("HideGameNameLabel");
		
		iTween.FadeTo(gameNameLabel.gameObject , 1 , 0.5f);
		
		Invoke("HideGameNameLabel" , 5);
	}

public void HideGameNameLabel(){
		
		iTween.FadeTo(gameNameLabel.gameObject , 0 , 0.5f);
		
		
	}
#endregion
	
#region Wiggle


	public void StopWiggling(){
		
		// iTween.Stop ends every tween on this object, which breaks the wiggle loop, and the
		// rotation is then reset to zero.
		iTween.Stop(gameObject);
		
		gameObject.transform.localRotation = Quaternion.Euler(0 , 0 , 0 );
		
		inDeleteState = false;
		SetupGameIcon();
		
		
	}

	/// <summary>
	/// Enters delete state and redraws before the rotation loop starts.
	/// </summary>
	public void StartWiggling(){
	
		inDeleteState = true;
		SetupGameIcon();
		wiggleLeft();
		
	}
	
	/// <summary>
	/// Each 0.2-second turn to +2 or -2 degrees around z calls the other on completion. The loop
	/// runs until StopWiggling.
	/// </summary>
	void wiggleLeft(){
		
		iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0,0,2), "time" , 0.2f , "onComplete" , "wiggleRight" , "easetype" , iTween.EaseType.easeInOutSine));
		
	}
	void wiggleRight(){
		
		iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0,0,-2), "time" , 0.2f , "onComplete" , "wiggleLeft", "easetype" , iTween.EaseType.easeInOutSine ));
		
	}

#endregion
	
	/// <summary>
	/// Casts a ray from Camera.main through the screen point and returns the first hit collider's
	/// GameObject, or null on a miss.
	/// </summary>
	GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		
		RaycastHit hit;
		if (!Physics.Raycast (ray, out hit)) {
			
		
		
			return null;
		}
		GameObject result = hit.collider.gameObject;
		return result;
	}
}
