using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the start as a player does: its own scenes and typed commands, with what it prints captured.
static class Play
{
	public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "match3-tests-" + Environment.ProcessId);
	static bool begun;

	static Play()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
	}

	// Launches the start from the splash to the main menu; fresh is a new install (no save, no PlayerPrefs).
	public static string Start(bool fresh = true)
	{
		if (fresh)
		{
			PlayerPrefs.DeleteAll();
			foreach (string save in Directory.GetFiles(Application.persistentDataPath, "*.dat")) File.Delete(save);
		}
		Time.timeScale = 1f;
		string launch = Capture(() =>
		{
			if (begun) Engine.LoadScene(0);
			else Program.Begin();
			begun = true;
		});
		return launch + Do("wait 5");
	}

	public static string Do(params string[] commands)
	{
		return Capture(() => { foreach (string command in commands) Program.Do(command); });
	}

	static string Capture(Action action)
	{
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
