using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host, on a device whose PlayerPrefs file holds the given KEY=VALUE
/// lines, and runs host commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.GetTempFileName ();

	protected void Boot (params string[] prefs)
	{
		File.WriteAllLines (prefsFile, prefs);
		Environment.SetEnvironmentVariable ("PLAYERPREFS", prefsFile);
		GoogleIAB.answerPaidForTests (false);
		Host.Boot ();
	}

	/// <summary>Runs the commands in order and returns all they printed.</summary>
	protected static string Run (params string[] commands)
	{
		return string.Concat (commands.Select (Host.Run));
	}

	protected static GameObject Obj (string name)
	{
		return Host.Find (name);
	}

	protected static T Get<T> (string name) where T : Component
	{
		return Host.Find (name).GetComponent<T> ();
	}

	protected static string Text (string name)
	{
		return Get<GUIText> (name).text;
	}

	public void Dispose ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS", null);
		File.Delete (prefsFile);
	}
}
