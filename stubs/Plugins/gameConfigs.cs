// Stand-in for the ad and promotion SDK (gameConfigs, GameConfigs2015): prints what it would show or open.
using System;
using UnityEngine;

/// <summary>
/// Ad pages. runActions prints "ad: PAGE" unless the no-ads purchase is stored.
/// </summary>
public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;

	public const string INGAME_page = "InGame";
	public const string LEVELFAIL_page = "LevelFail";
	/// <summary>PlayerPrefs key; "true" once no-ads is bought.</summary>
	public const string NoAdsDone = "NoAdsDone";

	void Awake ()
	{
		mee = this;
	}

	public void runActions (string page)
	{
		if (PlayerPrefs.GetString (NoAdsDone) == "true")
			return;
		Console.WriteLine ("ad: " + page);
	}
}

/// <summary>Promotion links: print what they would open, open nothing.</summary>
public static class GameConfigs2015
{
	public static void moreGames ()
	{
		Console.WriteLine ("promotion: more games");
	}

	public static void shareNew ()
	{
		Console.WriteLine ("promotion: share");
	}
}
