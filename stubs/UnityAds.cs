// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service not rebuilt here: once
// initialized with a game id a video plays to its end; before that a show fails.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId) => isInitialized |= !string.IsNullOrEmpty(gameId);
		public static bool IsReady() => isInitialized;
		public static void Show() => Show(null, new ShowOptions());

		public static void Show(string zoneId, ShowOptions options)
		{
			if (isInitialized)
				Debug.Log("Unity Ads video plays to its end");
			options.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
