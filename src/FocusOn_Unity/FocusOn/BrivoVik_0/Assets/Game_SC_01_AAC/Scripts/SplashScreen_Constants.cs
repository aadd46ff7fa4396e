/// <summary>
/// Frame size passed to the media player when the splash video is initialized.
/// </summary>
public class SplashScreen_Constants 
{
	public static float VIDEO_WIDTH  = 1024;
	public static float VIDEO_HEIGHT = 768;
}
