// The example host's entry: `dotnet run --project examples/Player -- [SCENE] < actions`.
// Loads SCENE (default: the program's first scene), prints every line the code prints, plays the action lines of stdin,
// then runs one more second.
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
		Host.Run(1f);
		return 0;
	}
}
