using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the Player in this process: it starts at MainMenuScene, takes the commands and gives back what
// it printed, which must hold no error.
static class Play
{
	public static string Run(params string[] commands)
	{
		return Do(() => Program.Start(), commands);
	}

	// Starts, then loads that scene straight away.
	public static string At(string scene, params string[] commands)
	{
		return Do(() => { Program.Start(); SceneManager.Load(scene); }, commands);
	}

	public static string Then(params string[] commands)
	{
		return Do(() => { }, commands);
	}

	// What the action and then the commands print.
	public static string Do(Action start, params string[] commands)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			start();
			Array.ForEach(commands, Program.Execute);
		}
		finally
		{
			Console.SetOut(console);
		}
		Xunit.Assert.DoesNotContain("error:", output.ToString());
		return output.ToString().Replace("\r", "");
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static string Sprite(string name)
	{
		return Find(name).GetComponent<UnityEngine.UI.Image>().sprite.name;
	}
}
