// The app's ad calls (home screen banner and interstitial, the in-game banner of the top menus): handed on to the Android ad plugin
// through AGAndroidSDKController.
public class AGAdBanner
{
	public static void ShowAdMobBanner(AGAdBannerPosition _position)
	{
		AGAndroidSDKController.ShowBannerAd(_position);
	}

	public static void ShowAdMobInterstitial()
	{
		AGAndroidSDKController.ShowInterstitialAd();
	}

	// In-game banner along the top menu; the menu's scale and height are its camera's layout, the plugin places the banner itself.
	public static void CreateAdBanner(float _scale, float _positionY)
	{
		if (AGGameSeparate.EnableAdMob)
		{
			ShowAdMobBanner(AGAdBannerPosition.AGAdBannerPositionTop);
		}
	}
}
