// Session-time log of the app's modules (games, books, videos, the home screen): one module is current at a time;
// each session (module, seconds, mode) is printed when it ends and kept with the module's total time.
using System.Collections;
using UnityEngine;

public class AGModuleSessionTime
{
	public const string MANUAL_MODE = "Manual";
	public const string HOMESCREEN_NAME = "HomeScreen";

	static string currentModule;
	static string currentMode;
	static float enterTime;

	// Module name -> total seconds spent in it.
	static Hashtable moduleTimes = new Hashtable();

	public static void ModuleEntered(AGGameIndex _gameIndex, string _mode)
	{
		ModuleEntered(_gameIndex.ToString().Replace("k_", string.Empty), _mode);
	}

	public static void ModuleEntered(AGBookIndex _bookIndex, string _mode)
	{
		ModuleEntered(_bookIndex.ToString().Replace("k_Book_", "Book "), _mode);
	}

	public static void ModuleEntered(string _name, string _mode)
	{
		if (currentModule != null)
		{
			ModuleExited(currentModule, currentMode);
		}
		currentModule = _name;
		currentMode = _mode;
		enterTime = Time.time;
		Debug.Log("Module entered: " + _name + " (" + _mode + ")");
	}

	public static void ModuleExited(string _name, string _mode)
	{
		if (_name != currentModule)
		{
			return;
		}
		float sessionTime = Time.time - enterTime;
		float totalTime = sessionTime;
		if (moduleTimes.ContainsKey(_name))
		{
			totalTime += (float)moduleTimes[_name];
		}
		moduleTimes[_name] = totalTime;
		currentModule = null;
		Debug.Log("Module exited: " + _name + " (" + _mode + ") after " + sessionTime.ToString("0.0") + " s, total " + totalTime.ToString("0.0") + " s");
	}
}
