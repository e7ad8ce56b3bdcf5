// Stand-in for Unity's prefs, log, input device, audio, sprites and gizmos: no device, no sound, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		static T Get<T>(string key)
		{
			return prefs.TryGetValue(key, out object value) && value is T t ? t : default(T);
		}

		public static int GetInt(string key) { return Get<int>(key); }
		public static float GetFloat(string key) { return Get<float>(key); }
		public static string GetString(string key) { return Get<string>(key) ?? ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }

		/// <summary>
		/// Does nothing, since prefs live only in this dictionary for the process's run, unlike
		/// Unity, which writes them to disk.
		/// </summary>
		public static void Save()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		Space,
		Escape,
		W,
		UpArrow
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			// Only sets the flag: no sound plays, and isPlaying stays true until Pause, even past
			// a clip's end.
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
