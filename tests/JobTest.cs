using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the app as example/ does, on an emptied world, with what it prints captured.
/// </summary>
public abstract class JobTest
{
	readonly StringWriter output = new StringWriter();

	protected JobTest()
	{
		Console.SetOut(output);
		Scenes.Start();
	}

	protected string[] Printed(string prefix) => output.ToString().Split('\n').Where(l => l.StartsWith(prefix)).ToArray();

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Program.Run(line);
	}

	protected static void GoToRa() => Run("frames 1", "click ra", "frames 2");

	protected static GameObject Find(string name) => Scenes.Find(name);
}
