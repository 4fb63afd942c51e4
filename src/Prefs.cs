using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The saved progress, over PlayerPrefs, and the switches of the current run.
/// </summary>
public static class Prefs
{
	public enum Type
	{
		LevelFinished,
		Level1Points,
		Level2Points,
		Level3Points,
		Level4Points,
		Level5Points,
		Selection
	}

	/// <summary>
	/// An unset Selection reads 0, the normal game.
	/// </summary>
	public enum LevelType
	{
		Normal,
		Tutorial
	}

	public static bool IsReplay { get; set; }
	public static bool isDemo;
	public static int CurrentLevelMagics { get; set; }

	/// <summary>
	/// The days the five characters unlock, in order; ManagerLocalPush adds the doll's day.
	/// </summary>
	public static List<DateTime> launchDate = new List<DateTime> {
		new DateTime(2014, 7, 5),
		new DateTime(2014, 7, 19),
		new DateTime(2014, 8, 2),
		new DateTime(2014, 8, 16),
		new DateTime(2014, 8, 30)
	};

	public static int Get(Type type)
	{
		return PlayerPrefs.GetInt(type.ToString());
	}

	public static void Set(Type type, int value)
	{
		PlayerPrefs.SetInt(type.ToString(), value);
	}

	public static bool HasKey(Type type)
	{
		return PlayerPrefs.HasKey(type.ToString());
	}
}
