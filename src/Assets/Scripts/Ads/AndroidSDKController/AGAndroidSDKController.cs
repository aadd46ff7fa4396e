/*
 * Shows banner and interstitial ads on Android through a Java plugin class, using one GameObject
 * that carries this component and persists across scenes. GetInstance creates that object on first
 * use and captures the current Android activity and the plugin class. The static wrappers all go
 * through GetInstance, so any of them can be the first call. Each request builds a Java
 * Credentials object from the network chosen in AGGameSeparate and the matching static id field,
 * so those ids must be set before an ad is shown. The banner object is kept so hideBanner can
 * destroy it on request or on every scene load.
 */
using UnityEngine;

public class AGAndroidSDKController : MonoBehaviour
{
	public static string AdMobBannerId = null;
	public static string AdMobInterstitialId;

	public static string AdColonyAppId;
	public static string AdColonyZoneId;

	public static string MdotMAppId;
	public static string VungleId;
	private static AGAndroidSDKController instance;

	private AndroidJavaClass dorvoriaPlugin;
	private AndroidJavaObject context;
	private AndroidJavaObject bannerAdObject;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static AGAndroidSDKController GetInstance ()
	{
		// The GameObject, the activity and the plugin class are set up only on the first call;
		// later calls return the cached instance.
		if (instance == null) {
			GameObject go = new GameObject ("AGAndroidSDKController");
			instance = go.AddComponent<AGAndroidSDKController> ();
		
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			// UnityPlayer.currentActivity is the running Android Activity, passed to the plugin as
			// its context.
			instance.context = jc.GetStatic <AndroidJavaObject> ("currentActivity");
			instance.dorvoriaPlugin = new AndroidJavaClass ("com.dorvoria.plugin.DorvoriaPlugin");
		}
		return instance;
	}

	public static void DestroyInstance ()
	{
		GameObject.Destroy (instance.gameObject);
		// Clearing the field makes the next GetInstance build a fresh object and Java handles.
		instance = null;
	}

	/// <summary>
	/// Shows the banner ad.
	/// </summary>
	/// <param name="_position">Position.</param>
	public static void ShowBannerAd (AGAdBannerPosition _position)
	{
		GetInstance ().showBanner (_position);
	}

	/// <summary>
	/// Hides the ad banner.
	/// </summary>
	public static void HideAdBanner ()
	{
		GetInstance ().hideBanner ();
	}

	/// <summary>
	/// Shows the interstitial ad.
	/// </summary>
	public static void ShowInterstitialAd ()
	{
		GetInstance ().showInterstitial ();
	}

	void Awake ()
	{
		// Keeping the object across scene loads lets OnLevelWasLoaded run and remove the banner
		// after each scene change.
		GameObject.DontDestroyOnLoad (gameObject);
	}

	void OnLevelWasLoaded (int level)
	{
		hideBanner ();
	}

	public void hideBanner ()
	{
		if (bannerAdObject != null) {
			bannerAdObject.Call ("DestroyBanner");
			// Setting the field to null makes a repeated hide do nothing.
			bannerAdObject = null;
		}
	}
	
	public void showBanner (AGAdBannerPosition _position)
	{
		AndroidJavaObject bannerAdCredentials = GetBannerCredentials (_position);
		// A null result means the selected banner network has no credentials, so nothing is shown.
		if (bannerAdCredentials == null)
			return;
		
		bannerAdObject = dorvoriaPlugin.CallStatic<AndroidJavaObject> ("getAdNetwork", context, bannerAdCredentials);
		bannerAdObject.Call ("ShowBannerAd");
	}
	
	public void showInterstitial ()
	{
		AndroidJavaObject interstitialAd = GetInterstitialCredentials ();
		if (interstitialAd == null)
			return;
		
		AndroidJavaObject interstitialCredentials = GetInterstitialCredentials ();
		AndroidJavaObject interstitialAdObject = dorvoriaPlugin.CallStatic<AndroidJavaObject> ("getAdNetwork", context, interstitialCredentials);
		
		interstitialAdObject.Call ("ShowInterstitial");
	}
	
	/// <summary>
	/// Only two banner networks produce credentials; any other value of
	/// AGGameSeparate.bannerNetwork, such as None, returns null.
	/// </summary>
	public AndroidJavaObject GetBannerCredentials (AGAdBannerPosition _position)
	{
		AndroidJavaObject credentialsJavaObject = null;
		
		if (AGGameSeparate.bannerNetwork == AGAdNetwork.AGAdNetworkAdMob) {
			// Constructor arguments are the network as an int, its id and the banner position as
			// an int.
			return new AndroidJavaObject ("com.dorvoria.plugin.model.Credentials", (int)AGGameSeparate.bannerNetwork, AdMobBannerId, (int)_position);
		} else if (AGGameSeparate.bannerNetwork == AGAdNetwork.AGAdNetworkMdotM) {
			return new AndroidJavaObject ("com.dorvoria.plugin.model.Credentials", (int)AGGameSeparate.bannerNetwork, MdotMAppId, (int)_position);
		}
		
		return credentialsJavaObject;
	}
	
	public AndroidJavaObject GetInterstitialCredentials ()
	{
		AndroidJavaObject credentialsJavaObject = null;
		// Four networks are handled; any other value leaves the result null, and showInterstitial
		// then returns without showing anything.
		switch (AGGameSeparate.interstitialNetwork) {
		case AGAdNetwork.AGAdNetworkAdMob: 
			// Interstitials use the same constructor, with Top passed as the position argument.
			credentialsJavaObject = new AndroidJavaObject ("com.dorvoria.plugin.model.Credentials", (int)AGGameSeparate.interstitialNetwork, AdMobInterstitialId, (int)AGAdBannerPosition.AGAdBannerPositionTop);
			break;
		case AGAdNetwork.AGAdNetworkAdColony: 
			// With appVersion "1.1.0" this gives "version:1.1.0,store:google".
			string customParamAdColony = string.Format ("version:{0},store:google", AGGameSeparate.appVersion);
			credentialsJavaObject = new AndroidJavaObject ("com.dorvoria.plugin.model.Credentials", (int)AGGameSeparate.interstitialNetwork, AdColonyAppId, (int)AGAdBannerPosition.AGAdBannerPositionTop, AdColonyZoneId, customParamAdColony);
			break;
		case AGAdNetwork.AGAdNetworkMdotM: 
			credentialsJavaObject = new AndroidJavaObject ("com.dorvoria.plugin.model.Credentials", (int)AGGameSeparate.interstitialNetwork, MdotMAppId, (int)AGAdBannerPosition.AGAdBannerPositionTop);
			break;
		case AGAdNetwork.AGAdNetworkVungle: 
			credentialsJavaObject = new AndroidJavaObject ("com.dorvoria.plugin.model.Credentials", (int)AGGameSeparate.interstitialNetwork, VungleId, (int)AGAdBannerPosition.AGAdBannerPositionTop);
			break;
		}
		return credentialsJavaObject;
	}
}
