// Stand-in for the Yamatan achievements and leaderboards components: each call prints one line.
using System;
using UnityEngine;

namespace Yamatan {
	public class GoogleAchievements : MonoBehaviour {
		public void UpdateAchievements(string id, int value) { Console.WriteLine("Achievements: " + id + " " + value); }
	}
	public class GoogleLeaderboards : MonoBehaviour {
		public void UpdateLeaderboard(string id, int value) { Console.WriteLine("Leaderboard: " + id + " " + value); }
	}
}
