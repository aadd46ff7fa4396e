// Device and layout helpers of the app: the screen against the 1024x768 design (landscape; 768x1024 portrait),
// orientation, phone or tablet, network, and which games and books the child has opened at least once.
using UnityEngine;

public static class AGUtility
{
	const float DESIGN_WIDTH = 1024f;
	const float DESIGN_HEIGHT = 768f;

	// Seconds the home button is held to open the parents' dashboard.
	public static float HomeButtonPressDuration = 3.0f;

	static float LongSide()
	{
		return Mathf.Max(Screen.width, Screen.height);
	}

	static float ShortSide()
	{
		return Mathf.Min(Screen.width, Screen.height);
	}

	// The screen in pixels, long side first.
	public static Vector2 GetResolutionLandscape()
	{
		return new Vector2(LongSide(), ShortSide());
	}

	// The full camera shows at least the 1024x768 design: a wider screen shows more width, a taller one more height.
	// These are the extra world units on each side (0 at the design size); height offsets are negative for a taller screen.
	public static float DeviceWidthOffset()
	{
		return Mathf.Max(0f, (DESIGN_HEIGHT * LongSide() / ShortSide() - DESIGN_WIDTH) / 2f);
	}

	public static float DeviceHeightOffset()
	{
		return Mathf.Min(0f, (DESIGN_HEIGHT - DESIGN_WIDTH * ShortSide() / LongSide()) / 2f);
	}

	// World width the landscape full camera shows.
	public static float LandscapeUnityWidthWithFullCamera()
	{
		return DESIGN_WIDTH + 2f * DeviceWidthOffset();
	}

	// World width the portrait full camera (1024 high) shows, and its bottom edge.
	public static float PortraitUnityWidthWithFullCamera()
	{
		return DESIGN_WIDTH * ShortSide() / LongSide();
	}

	public static float PortraitUnityBottomWithFullCamera()
	{
		return -DESIGN_WIDTH / 2f;
	}

	// The art shipped is the HD (double size) set, shown at half its pixel size.
	public static bool UseHDAssets()
	{
		return true;
	}

	// Phones have screens longer than 16:10 tablets.
	public static bool isPhone()
	{
		return LongSide() / ShortSide() > 1.7f;
	}

	public static void setOrientationLandscape()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public static void setOrientationPortrait()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}

	public static bool CheckForInternetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	// A game or book is "new" on the home screen until the child opens it once.
	public static bool isGameNew(AGGameIndex gameIndex)
	{
		return PlayerPrefs.GetInt("AGGamePlayed_" + gameIndex, 0) == 0;
	}

	public static void setGamePlayed(AGGameIndex gameIndex)
	{
		PlayerPrefs.SetInt("AGGamePlayed_" + gameIndex, 1);
	}

	public static bool isBookNew(AGBookIndex bookIndex)
	{
		return PlayerPrefs.GetInt("AGBookPlayed_" + bookIndex, 0) == 0;
	}

	public static void setBookPlayed(AGBookIndex bookIndex)
	{
		PlayerPrefs.SetInt("AGBookPlayed_" + bookIndex, 1);
	}
}
