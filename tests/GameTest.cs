/*
 * Base of the tests: each test runs the start program's own code (Host) on a fresh PlayerPrefs
 * file and drives it with the start program's commands. The game state is process-wide, so the
 * tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.Combine (Path.GetTempPath (), "cat-" + Guid.NewGuid () + ".prefs");

	protected GameTest ()
	{
		Host.Start (prefs);
	}

	// Runs commands as a player would type them.
	protected void Play (params string[] commands)
	{
		foreach (string c in commands)
			Host.Do (c);
	}

	// A new run of the game on the same PlayerPrefs file.
	protected void Restart ()
	{
		Host.Start (prefs);
	}

	protected static int Coins {
		get { return PlayerPrefs.GetInt (StaticVariables._sTotalCoins); }
	}

	protected static bool Active (string name)
	{
		GameObject go = GameObject.Find (name);
		return go != null && go.activeInHierarchy;
	}

	// The text of the first object NAME that has a Text, shown or not.
	protected static string Label (string name)
	{
		return EngineLoop.AllObjects ().First (o => o.name == name && o.GetComponent<Text> () != null).GetComponent<Text> ().text;
	}

	// No script threw or logged an error.
	protected static void NoException ()
	{
		Assert.DoesNotContain (Debug.lines, l => l.StartsWith ("Exception") || l.StartsWith ("Error"));
	}

	public void Dispose ()
	{
		File.Delete (prefs);
	}
}
