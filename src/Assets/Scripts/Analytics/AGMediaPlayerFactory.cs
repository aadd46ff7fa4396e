/// <summary>
/// Returns a new Android media controller on every access, on all platforms.
/// </summary>
public class AGMediaPlayerFactory
{
	public static AGMediaController GetInstance {
		get {
			return new AGAndroidMediaPlayer ();	
		}
	}
}
