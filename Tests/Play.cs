using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the Player in this process: it starts at MainMenuScene, takes the commands and gives back what it printed.
static class Play
{
	public static string Run(params string[] commands)
	{
		return Then(commands, true);
	}

	public static string Then(params string[] commands)
	{
		return Then(commands, false);
	}

	static string Then(string[] commands, bool start)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			if (start) Program.Start();
			Array.ForEach(commands, Program.Execute);
		}
		finally
		{
			Console.SetOut(console);
		}
		Xunit.Assert.DoesNotContain("error:", output.ToString());
		return output.ToString();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}
}
