/*
 * Forces landscape orientation, then, when a connection is available, downloads a JSON config and
 * copies its lockDays and disableHomeScreen values into AGGameSeparate before the expiry check
 * runs. Without a connection, or on a download error, the expiry check uses whatever values are
 * already set. Every path loads the splash video 0.1 s later. When the video's play-end event
 * fires, control goes either straight to the current game or to the home screen, depending on
 * DisableHomeScreen.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenController : MonoBehaviour 
{
	AGMediaPlayer mediaPlayer;
	string url = "https://config.example/IndividualAppConfig.txt";

	void Start () 
	{
		AGUtility.setOrientationLandscape();
		
		if(AGUtility.CheckForInternetConnection())
		{
			StartCoroutine(CheckConfiguration());
		}
		else
		{
			AGGameSeparate.CheckIfExpired();
			Invoke("LoadSplashScreenVideo", 0.1f);
		}
	}

	void LoadSplashScreenVideo()
	{
		mediaPlayer = Camera.main.GetComponent<AGMediaPlayer>();
		
		mediaPlayer.InitMediaPlayer(SplashScreen_Constants.VIDEO_WIDTH, SplashScreen_Constants.VIDEO_HEIGHT);
		mediaPlayer.SetVideoPosition(new Vector3(0f, 0f, 300f));
		
		// The video starts at z 300 and is moved to z -5 one second later by
		// SetIntroMoviePosition.
		Invoke("SetIntroMoviePosition", 1f);
		
		// intro video.
		string introFramePath = Application.streamingAssetsPath + "/logo_animation.mp4";
		mediaPlayer.LoadVideoByName(introFramePath);
		
		mediaPlayer.SetFramesForSeekToPosition(0, 0, 94);
		
		mediaPlayer.isToIgnoreUpdate = false;
		mediaPlayer.OnPlayEnd+=MP_OnPlayEnd;
	}

	void SetIntroMoviePosition()
	{
		mediaPlayer.SetVideoPosition(new Vector3(0f, 0f, -5f));
	}

	void MP_OnPlayEnd()
	{
		GotoHomeScreen();
	}
	
	void GotoHomeScreen()
	{
		// This flag may have been set from the downloaded config in CheckConfiguration before the
		// video was loaded.
		if(AGGameSeparate.DisableHomeScreen)
			AGGameState.startGame(AGGameSeparate.currentGameIndex);
		else
			AGGameState.gotoHomeScreen();
	}
	
	IEnumerator CheckConfiguration() 
	{
		using (WWW www = new WWW(url)) 
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log("WWW download had an error:" + www.error);
				AGGameSeparate.CheckIfExpired();
				Invoke("LoadSplashScreenVideo", 0.1f);
				yield break;
			}
			
			string json = www.data;
			
			Debug.Log(json);
			
			Hashtable configData = json.hashtableFromJson();
			// A null table, such as one from text that does not parse, leaves the previous lock
			// and home-screen settings unchanged.
			if(configData != null)
			{
				int lockDays = AGGameState.GetAsInt(configData["lockDays"]);
				bool disableHome = (bool)configData["disableHomeScreen"];
				
				AGGameSeparate.LockAppDays = lockDays;
				AGGameSeparate.DisableHomeScreen = disableHome;
				
				Debug.Log(lockDays);
				Debug.Log(disableHome);
			}
			
			www.Dispose();
			
			AGGameSeparate.CheckIfExpired();
			Invoke("LoadSplashScreenVideo", 0.1f);
		}
	}
}
