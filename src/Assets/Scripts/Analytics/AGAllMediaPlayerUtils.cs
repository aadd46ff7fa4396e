// Settings of the app's video players (AGMediaPlayer with its Android and Mac players): the video screen prefabs,
// the length of a video frame, the video screen size and the storybooks' progression file.
public class AGAllMediaPlayerUtils
{
	public static string ANDROID_MEDIA_SCREEN = "MediaPlayer/AndroidVideoScreen";
	public static string MAC_VIDEO_SCREEN = "MediaPlayer/MacVideoScreen";

	// Length of one video frame in milliseconds (30 fps), as AGMediaPlayer and AGAndroidMediaPlayer use them
	// (SAS_MediaPlayer has the same 33.333). AGMacMediaPlayer, which the factory never creates, divides by it as frames per second.
	public static float FPS = 33.333f;
	public static float FPS_ANDROID = 33.333f;

	public static float VIDEO_WIDTH = 1365f;
	public static float VIDEO_HEIGHT = 800f;

	public static string PROGRESSION = "Progression/StoryBooks/StoryBooksData";
}
