// The example host's entry: `dotnet run --project examples/Player -- [SCENE] < actions`.
// Loads SCENE (default: the program's first scene), prints every line the code prints, plays the action lines of stdin,
// then runs 4 more seconds (the splash screen's logo video, 3.2 s, reaches the home screen with no input).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Printed += Console.WriteLine;
		Scenes.RegisterAll();
		Host.LoadScene(args.Length > 0 ? args[0] : Scenes.First);
		Host.Step();
		Host.Step();
		string line;
		while ((line = Console.In.ReadLine()) != null)
			Actions.Run(line);
		Host.Run(4f);
		return 0;
	}
}
