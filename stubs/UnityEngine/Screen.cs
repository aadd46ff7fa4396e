// Stand-in for Unity's UnityEngine.Screen (engine not available here): a 1024x768 screen unless the host sets another size.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		static int m_Width = 1024, m_Height = 768;

		public static int width { get { return m_Width; } }
		public static int height { get { return m_Height; } }
		public static Resolution currentResolution { get { return new Resolution { width = m_Width, height = m_Height, refreshRate = 60 }; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen = true;
		/// <summary>
		/// A fixed value here; Unity reports the display's actual DPI.
		/// </summary>
		public static float dpi { get { return 160f; } }

		/// <summary>
		/// The fullscreen argument is ignored here; Unity also sets Screen.fullScreen from it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			m_Width = width;
			m_Height = height;
		}

		internal static void Reset()
		{
			m_Width = 1024;
			m_Height = 768;
			sleepTimeout = SleepTimeout.SystemSetting;
			orientation = ScreenOrientation.LandscapeLeft;
		}
	}
}
