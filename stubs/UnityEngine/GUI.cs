// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUISkin, GUILayoutOption; engine not available here): nothing is drawn, so no control is ever pressed.
using System;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
	}

	public sealed class GUISkin : Object
	{
		public GUISkin() { name = ""; }
	}

	public class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}
}
