// Stand-in for Unity's UnityEngine.Application (engine not available here): scene loads go to the host; paths come from settings.
using System;
using System.IO;
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		internal static string m_LoadedLevelName = "";
		internal static int m_LoadedLevel = -1;

		public static string loadedLevelName { get { return m_LoadedLevelName; } }
		public static int loadedLevel { get { return m_LoadedLevel; } }

		// Loads at the end of the frame (the host's scene table).
		public static void LoadLevel(string name) { Host.RequestScene(name); }
		public static void LoadLevel(int index) { Host.RequestScene(Host.SceneAt(index) ?? index.ToString()); }

		public static bool CanStreamedLevelBeLoaded(string levelName) { return Host.HasScene(levelName); }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return Host.SceneAt(levelIndex) != null; }
		public static float GetStreamProgressForLevel(string levelName) { return Host.HasScene(levelName) ? 1f : 0f; }
		public static float GetStreamProgressForLevel(int levelIndex) { return Host.SceneAt(levelIndex) != null ? 1f : 0f; }

		// PLAYER_DATA_DIR, else a folder under the temp dir; created on first use.
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("PLAYER_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Path.GetTempPath(), "player-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		/// <summary>
		/// Fixed to Android in this stub whatever machine runs it, unlike Unity, which reports the
		/// platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability {
			get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYER_WEB_ROOT")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		public static void OpenURL(string url) { Host.Print("open url: " + url); }
		/// <summary>
		/// Only prints in this stub, unlike Unity, where Quit ends the application.
		/// </summary>
		public static void Quit() { Host.Print("quit"); }
	}
}
