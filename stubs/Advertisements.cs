// Stand-in for the Unity Ads service: no network and nothing drawn; Show reports its result at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool allowPrecache;

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Advertisement shown: " + (zoneId ?? "default"));
			options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
