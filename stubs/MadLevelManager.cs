// Replacement for Mad Level Manager: the level profile lives in PlayerPrefs, the level order in levels.txt beside the program.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevelProfile
	{
		const string Key = "MadLevelProfile";

		static string[] Entries()
		{
			return PlayerPrefs.GetString(Key).Split('\n', StringSplitOptions.RemoveEmptyEntries);
		}

		static void Set(string entry, bool value)
		{
			string[] others = Entries().Where(e => e != entry).ToArray();
			PlayerPrefs.SetString(Key, string.Join("\n", value ? others.Append(entry) : others));
		}

		public static bool IsCompleted(string levelName)
		{
			return Entries().Contains(levelName + "/completed");
		}

		public static void SetCompleted(string levelName, bool completed)
		{
			Set(levelName + "/completed", completed);
		}

		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			Set(levelName + "/" + property, value);
		}

		public static void Reset()
		{
			PlayerPrefs.SetString(Key, "");
		}
	}

	public static class MadLevel
	{
		public enum Type
		{
			Level
		}

		static string[] Levels()
		{
			return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "levels.txt"));
		}

		public static bool HasNext(Type levelType)
		{
			string[] levels = Levels();
			int current = Array.IndexOf(levels, Application.loadedLevelName);
			return current >= 0 && current < levels.Length - 1;
		}

		public static void LoadNext(Type levelType)
		{
			string[] levels = Levels();
			Application.LoadLevel(levels[Array.IndexOf(levels, Application.loadedLevelName) + 1]);
		}
	}
}
