// The host's action lines (tap, drag, wait, list, key), fed through the engine stand-in's real input path.
// Shared by the Player and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Actions
{
	public const int DragSteps = 10;

	// One action line: `tap NAME`, `drag NAME NAME2`, `drag NAME X Y`, `wait SECONDS`, `list`, `key KEYCODE`.
	// Blank lines and lines starting with # are ignored. A NAME with spaces is written in double quotes.
	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		List<string> words = Split(line);
		string verb = words[0].ToLowerInvariant();
		switch (verb) {
		case "tap":
			if (words.Count != 2) { Error(line); return; }
			Tap(words[1]);
			break;
		case "drag":
			float x, y;
			if (words.Count == 4 && Number(words[2], out x) && Number(words[3], out y))
				Drag(words[1], new Vector3(x, y, 0f), null);
			else if (words.Count == 3)
				Drag(words[1], Vector3.zero, words[2]);
			else
				Error(line);
			break;
		case "wait":
			float seconds;
			if (words.Count != 2 || !Number(words[1], out seconds)) { Error(line); return; }
			Host.Run(seconds);
			break;
		case "list":
			List();
			break;
		case "key":
			KeyCode key;
			if (words.Count != 2 || !Enum.TryParse<KeyCode>(words[1], true, out key)) { Host.Print("error: no key " + line.Substring(3).Trim()); return; }
			Host.KeyPress(key);
			Host.Step();
			Host.Step();
			break;
		default:
			Error(line);
			break;
		}
	}

	public static void Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			return;
		Host.PointerDown(ScreenOf(go.transform.position));
		Host.Step();
		Host.Step();
		Host.PointerUp();
		Host.Step();
		Host.Step();
	}

	// Press on NAME, move in DragSteps frames to NAME2's position (or to the world point `to` when toName is null), release.
	public static void Drag(string name, Vector3 to, string toName)
	{
		GameObject go = Find(name);
		if (go == null)
			return;
		if (toName != null) {
			GameObject target = Find(toName);
			if (target == null)
				return;
			to = target.transform.position;
		}
		Vector2 from = ScreenOf(go.transform.position);
		Vector2 end = ScreenOf(new Vector3(to.x, to.y, go.transform.position.z));
		Host.PointerDown(from);
		Host.Step();
		for (int i = 1; i <= DragSteps; i++) {
			Host.PointerMove(Vector2.Lerp(from, end, (float)i / DragSteps));
			Host.Step();
		}
		Host.PointerUp();
		Host.Step();
		Host.Step();
	}

	// Each active object: name, world position, rotation (euler) and "tap" when it has an enabled collider.
	public static void List()
	{
		foreach (GameObject go in Host.AllObjects().ToList()) {
			if (go == null || !go.activeInHierarchy)
				continue;
			Transform t = go.transform;
			Host.Print("obj " + go.name + " " + Vec(t.position) + " rot " + Vec(t.eulerAngles) + (Tappable(go) ? " tap" : ""));
		}
	}

	// The first active object of that name (GameObject.Find, so a path works too); prints an error line when there is none.
	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			go = Host.AllObjects().FirstOrDefault(o => o != null && o.activeInHierarchy && o.name == name);
		if (go == null)
			Host.Print("error: no active object " + name);
		return go;
	}

	static bool Tappable(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		if (c != null && c.enabled)
			return true;
		Collider2D c2 = go.GetComponent<Collider2D>();
		return c2 != null && c2.enabled;
	}

	static Vector2 ScreenOf(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return new Vector2(s.x, s.y);
	}

	static string Vec(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
	}

	static bool Number(string s, out float value)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static void Error(string line)
	{
		Host.Print("error: cannot read action: " + line);
	}

	// Words split on spaces; "double quoted" words may hold spaces.
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		int i = 0;
		while (i < line.Length) {
			if (char.IsWhiteSpace(line[i])) { i++; continue; }
			int start;
			if (line[i] == '"') {
				start = ++i;
				while (i < line.Length && line[i] != '"') i++;
				words.Add(line.Substring(start, i - start));
				i++;
			} else {
				start = i;
				while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
				words.Add(line.Substring(start, i - start));
			}
		}
		return words;
	}
}
