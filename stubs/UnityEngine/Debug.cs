// Stand-in for Unity's UnityEngine.Debug (engine not available here): log lines go to the host's output (the Player prints them).
using System;
namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Host.Print(Text(message)); }
		public static void Log(object message, Object context) { Host.Print(Text(message)); }
		public static void LogWarning(object message) { Host.Print("warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { Host.Print("warning: " + Text(message)); }
		public static void LogError(object message) { Host.Print("error: " + Text(message)); }
		public static void LogError(object message, Object context) { Host.Print("error: " + Text(message)); }
		public static void LogException(Exception exception) { Host.Report(exception); }

		/// <summary>
		/// Empty in this stub, so no line is drawn, unlike Unity, which shows it in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
