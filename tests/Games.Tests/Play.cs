// Test helper: plays a scene of the Player through the same action lines the Player reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static bool registered;
	static string dataDir;
	static Dictionary<FieldInfo, object> statics;
	static bool fresh;

	// A new run of the app before Start: a test that sets static state before its scene starts calls this first.
	public static void Fresh()
	{
		RestoreStatics();
		fresh = true;
	}

	// Each test is a new run of the app: the game assembly's static fields go back to their first values.
	static void RestoreStatics()
	{
		if (statics == null) {
			statics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(AGGameState).Assembly.GetTypes()) {
				if (type.ContainsGenericParameters)
					continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly)
						statics[field] = Copy(field.GetValue(null));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in statics)
			pair.Key.SetValue(null, Copy(pair.Value));
	}

	static object Copy(object value)
	{
		if (value is Array)
			return ((Array)value).Clone();
		if (value is System.Collections.ICollection) {
			ConstructorInfo copy = value.GetType().GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsAssignableFrom(value.GetType()) && c.GetParameters()[0].ParameterType != typeof(int));
			if (copy != null)
				return copy.Invoke(new object[] { value });
		}
		return value;
	}

	// Fresh engine, fresh PlayerPrefs folder, the Player's scenes; loads SCENE and runs 2 frames (as the Player does).
	public static void Start(string scene)
	{
		Host.Reset();
		if (!fresh)
			RestoreStatics();
		fresh = false;
		if (dataDir != null && Directory.Exists(dataDir))
			Directory.Delete(dataDir, true);
		dataDir = Path.Combine(Path.GetTempPath(), "games-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("PLAYER_DATA_DIR", dataDir);
		Host.Output.Clear();
		UnityEngine.Random.seed = 1;
		Billing.Reset();
		if (!registered) {
			Scenes.RegisterAll();
			registered = true;
		}
		Host.LoadScene(scene);
		Host.Step();
		Host.Step();
	}

	// Runs action lines (tap NAME, drag NAME NAME2, drag NAME X Y, wait S, list, key K); returns everything printed so far.
	public static List<string> Do(params string[] actions)
	{
		foreach (string line in actions)
			Actions.Run(line);
		return Host.Output;
	}

	// A child saved on LEVEL of CATEGORY: saves the level and loads SCENE again (Start(scene) first).
	public static void SavedLevel(string scene, int category, int level)
	{
		CoreDataManager saved = new CoreDataManager(category);
		saved.setCurrentLevel(level);
		saved.saveManager();
		Host.LoadScene(scene);
	}

	// Start(scene) then Do(actions).
	public static List<string> Scene(string scene, params string[] actions)
	{
		Start(scene);
		return Do(actions);
	}

	// The active object of that name (null when none).
	public static GameObject Find(string name)
	{
		return Host.AllObjects().FirstOrDefault(o => o != null && o.activeInHierarchy && o.name == name);
	}

	// The `list` line of an active object ("obj NAME (x, y, z) rot (x, y, z) [tap]"), from a fresh list.
	public static string Listed(string name)
	{
		int from = Host.Output.Count;
		Actions.List();
		return Host.Output.Skip(from).FirstOrDefault(l => l.StartsWith("obj " + name + " ("));
	}
}
