using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through example/ on a prefs file of its own and plays it with example/'s
/// commands, catching what the stand-ins print.
/// </summary>
public abstract class Game : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();

	protected Game(params string[] savedPrefs)
	{
		File.WriteAllLines(prefs, savedPrefs);
		Console.SetOut(output);
		AudienceNetwork.InterstitialAd.FailLoads = false;
		Program.Start(prefs);
	}

	/// <summary>Plays the commands and returns what they printed.</summary>
	protected string Do(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands) Program.Command(command);
		return output.ToString().Substring(from);
	}

	/// <summary>The values of the lines that start with the prefix, in a show.</summary>
	protected static string[] Lines(string shown, string prefix)
	{
		return shown.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length).Trim()).ToArray();
	}

	protected static float Label(string shown) { return float.Parse(Lines(shown, "label ").Last()); }

	protected static Vector3 Ball() { return GameObject.Find("Body").transform.position; }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
