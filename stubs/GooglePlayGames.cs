// Stand-in for the Google Play Games plug-in (GooglePlayGames), a sign-in service not rebuilt here:
// one local player signs in, and the scores reported while signed in are kept and shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void Activate() => Social.Active = Instance;

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}

		public void SignOut() => authenticated = false;

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
				scores[board] = score;
			callback(authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(authenticated);

		public void ShowLeaderboardUI() => Debug.Log("Leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
	}
}
