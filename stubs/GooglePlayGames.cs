// Stand-in for Google Play Games: the Social platform after Activate. Sign-in answers not signed in,
// and each UI prints one line.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Activate() {
			PlayGamesPlatform p = new PlayGamesPlatform();
			Social.Active = p;
			return p;
		}
		public ILocalUser localUser { get { return this; } }
		public void Authenticate(Action<bool> callback) {
			Console.WriteLine("Play Games: sign-in, not signed in");
			callback(false);
		}
		public void ShowAchievementsUI() { Console.WriteLine("Play Games: achievements UI"); }
		public void ShowLeaderboardUI() { Console.WriteLine("Play Games: leaderboard UI"); }
	}
}

namespace GooglePlayGames.BasicApi { }
