/*
 * Startup screen that scales the loader to the display, fetches remote app configuration when
 * online, and then opens the home screen once the Android expansion file is present. Start sizes
 * the UI and, when a connection exists, posts a JSON request. The reply sets ad networks, banners,
 * home screen, passcode and free-day values on AGGameSeparate. Every path, online or offline, ends
 * with an expiry check and a delayed GetOBBFile, which either opens the home screen or starts the
 * expansion download and rechecks when the app resumes.
 */
using UnityEngine;
using System;
using System.Collections;

public class AGInitialScreen : MonoBehaviour {
	public GameObject loaderScreen;
	
	/// <summary>
	/// Set once a download of the main expansion file starts, so OnApplicationPause rechecks when
	/// the app returns.
	/// </summary>
	bool shouldCheckObb = false;
	
	string url = "http://accounts.dorvoria.example/webrequest/";
	public string bundleId = "com.dorvoria.recognizinguppercase";
	public string bundleVer = "1.1.0";
	
	void Start () {
		SetupUI();
		AGGameSeparate.appVersion = bundleVer;
		
		if(AGUtility.CheckForInternetConnection()) {
			StartCoroutine(CheckConfiguration());
		} else {
			AGGameSeparate.CheckIfExpired();
			Invoke ("GetOBBFile", 0.1f);
		}
	}
	
	void SetupUI() {
		// Keeps the design height and widens for wider screens: at 1920x1080 the aspect 1.778
		// exceeds 2730/1600 = 1.706, so newWidth is 2844.4 and the scale is about 1.042. Screens
		// at or below the target aspect keep scale 1.
		float windowAspect = (float)Screen.width / (float)Screen.height;
		float designHeight = 1600f;
		float designWidth = 2730f;
		float targetAspect = designWidth/designHeight;
		
		if(windowAspect <= targetAspect) {
			loaderScreen.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		} else {
			float newWidth = designHeight * windowAspect;
			float scale = newWidth/designWidth;
			loaderScreen.transform.localScale = new Vector3(scale, scale, scale);
		}
	}
	
	void GotoHomeScreen() {
		AGGameState.startGame(AGGameSeparate.currentGameIndex);
	}
	
	IEnumerator CheckConfiguration() {
		Hashtable postTable = new Hashtable();
		postTable.Add("platform", "android");
		postTable.Add("appVersion", bundleVer);
		if(AGUtility.isPhone()) {
			postTable.Add("device", "Phone");
		} else {
			postTable.Add("device", "Tablet");
		}
		postTable.Add("gameBundleId", bundleId);
		postTable.Add("action", "satelliteAppConfigurations");
		
		string jsonString = MiniJsonExtensions.toJson(postTable);
		
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		Hashtable postHeader = new Hashtable();
		postHeader.Add("Content-Type", "text/json");
		postHeader.Add("Content-Length", jsonString.Length);
		
		using(WWW www = new WWW(url, encoding.GetBytes(jsonString), postHeader)) {
			yield return www;
		
			// Any error text counts as failure; the fallback still checks expiry and goes on to
			// GetOBBFile.
			if (www.error != null && !www.error.Equals(string.Empty) && www.error.Length > 0) {
				Debug.Log ("Error:" + www.error);
				AGGameSeparate.CheckIfExpired();
				Invoke ("GetOBBFile", 0.1f);
			} else {
    			try {
					string json = www.text as string;
    				Debug.Log (json);
    				Hashtable configData = json.hashtableFromJson();
    				
    				if(configData != null) {
    					// The reply is a table keyed by bundle id, and only this app's entry is
    					// read.
    					Hashtable gameConfig = (Hashtable)configData[bundleId];
    					
    					int lockDays = GetAsInt(gameConfig["free_days"]);
						int homeScreen = GetAsInt(gameConfig["home_screen"]);
						int admob = GetAsInt(gameConfig["admob"]);
						
						// Ad networks are set from their names only when admob is 1; unrecognised
						// names map to None.
						if(admob == 1) {
							string bNetwork = (string)gameConfig["banner_network"];
							AGGameSeparate.bannerNetwork = networkFromString(bNetwork);
							string iNetwork = (string)gameConfig["interstitial_network"];
							AGGameSeparate.interstitialNetwork = networkFromString(iNetwork);
						} else {
							AGGameSeparate.bannerNetwork = AGAdNetwork.None;
							AGGameSeparate.interstitialNetwork = AGAdNetwork.None;
						}
						
						Hashtable homeConfig = (Hashtable)gameConfig["home_banner"];
						int hbShow = GetAsInt(homeConfig["show"]);
						
						if(hbShow == 1) {
							AGGameSeparate.homeBannerImage = (string)homeConfig["banner"];
						} else {
							AGGameSeparate.homeBannerImage = null;
						}
						
						Hashtable bannerConfig = (Hashtable)gameConfig["game_banners"];
						int bannerShow = GetAsInt(bannerConfig["show"]);
						int parentCheck = GetAsInt(bannerConfig["parental_check"]);
						
						if(bannerShow == 1) {
							ArrayList bannerList = (ArrayList)bannerConfig["list"];
							AGGameSeparate.bannerImages = (ArrayList)bannerList.Clone();
						} else {
							AGGameSeparate.bannerImages = null;
						}
						
						//Result gathering Satellite AD Section
						AGGameSeparate.DisableHomeScreen = homeScreen == 0 ? true: false;
						// A show or check value of 0 disables the matching feature, and admob 1
						// enables ads.
						AGGameSeparate.DisableBanner = bannerShow == 0 ? true: false;
						AGGameSeparate.DisablePasscode = parentCheck == 0 ? true: false;
						AGGameSeparate.EnableAdMob = admob == 1 ? true: false;
						AGGameSeparate.LockAppDays = lockDays;
    				}
    			} catch(Exception) {
				
				} finally {
    				// The finally block runs whether parsing worked or threw, so the expiry check
    				// and GetOBBFile happen either way. An exception while reading the config is
    				// dropped, and settings assigned before it stay in place.
    				www.Dispose();
				
					AGGameSeparate.CheckIfExpired();
					Invoke ("GetOBBFile", 0.1f);
				}
			}
		}
	}
	
	public int GetAsInt(object theObject) {
		if(theObject == null) {
			return 0;
		} else if(theObject.GetType() == typeof(Int32)) {
			return (int)theObject;
		} else if(theObject.GetType() == typeof(Int64)) {
			return (int)(long)theObject;
		} else if(theObject.GetType() == typeof(System.Single)) {
			return (int)(float)theObject;
		} else if(theObject.GetType() == typeof(double)) {
			return (int)(double)theObject;
		} else if(theObject.GetType() == typeof(String)) {
			// String values are parsed, e.g. "30" gives 30; a non-numeric string makes Int32.Parse
			// throw.
			return Int32.Parse((String)theObject);
		} else {
			return (int)theObject;
		}
	}
	
	void GetOBBFile() {
		// When no expansion file is needed, goes straight to the home screen after a short delay.
		if(!AGGameSeparate.HasOBBFile) {
			Invoke ("GotoHomeScreen", 0.1f);
		} else {
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);	
			// A null path means the main expansion file is not on the device, so a fetch starts
			// and resuming the app triggers a recheck.
			if (mainPath == null) {
				shouldCheckObb = true;
				GooglePlayDownloader.FetchOBB();
			} else {
				Invoke ("GotoHomeScreen", 0.1f);
			}
		}
	}
	
	/// <summary>
	/// Resuming after a started download calls GetOBBFile again, which opens the home screen once
	/// the file is found or starts another fetch.
	/// </summary>
	void OnApplicationPause(bool pause){
		if (pause) {
		} else if(shouldCheckObb) {
			// do stuff when user returns to your app
			GetOBBFile();
		}
	}
	
	/// <summary>
	/// Loads the main expansion file through the WWW cache at version 0 and opens the home screen
	/// on success; on error it only logs.
	/// </summary>
	protected IEnumerator loadLevel() {
		// Notice the file:// at the beginning. This 
		// is because the main OBB file is within the file directory
		string expPath =  GooglePlayDownloader.GetExpansionFilePath();
		string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);	
		
		string uri = "file://" + mainPath;
		WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
		yield return www;
		if(www.error!=null)
			Debug.Log("wwww error "+www.error);
		else
			Invoke ("GotoHomeScreen", 0.1f);
	}	
	
	/// <summary>
	/// Matches exact, case-sensitive names; anything else gives None.
	/// </summary>
	AGAdNetwork networkFromString(string _network) {
		if(_network.Equals("AdMob")) {
			return AGAdNetwork.AGAdNetworkAdMob;
		} else if(_network.Equals("AdColony")) {
			return AGAdNetwork.AGAdNetworkAdColony;
		} else if(_network.Equals("MdotM")) {
			return AGAdNetwork.AGAdNetworkMdotM;
		} else if(_network.Equals("Vungle")) {
			return AGAdNetwork.AGAdNetworkVungle;
		} else {
			return AGAdNetwork.None;
		}
	}
}
