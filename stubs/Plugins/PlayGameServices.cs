/*
 * Stands in for the Prime31 Play Games plug-in: a local sign-in (authenticate signs the player in
 * and raises authenticationSucceededEvent, signOut raises userSignedOutEvent) that records and
 * prints the scores, achievements and screens the game asks for.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Prime31 {
	public static class GPGManager {
		public static Action<string> authenticationSucceededEvent;
		public static Action<string> authenticationFailedEvent;
		public static Action userSignedOutEvent;
	}

	public static class PlayGameServices {
		public static List<string> submitted = new List<string>();	// "leaderboardId:score"
		public static List<string> unlocked = new List<string>();	// achievement ids
		public static List<string> shown = new List<string>();	// "achievements", "leaderboard:id"

		static string playerId;

		public static bool isSignedIn() { return playerId != null; }

		public static void authenticate() {
			playerId = "player";
			Debug.Log("[PlayGames] signed in as " + playerId);
			if (GPGManager.authenticationSucceededEvent != null)
				GPGManager.authenticationSucceededEvent(playerId);
		}

		public static void signOut() {
			playerId = null;
			Debug.Log("[PlayGames] signed out");
			if (GPGManager.userSignedOutEvent != null)
				GPGManager.userSignedOutEvent();
		}

		public static void submitScore(string leaderboardId, long score) {
			submitted.Add(leaderboardId + ":" + score);
			Debug.Log("[PlayGames] score " + score + " submitted to " + leaderboardId);
		}

		public static void unlockAchievement(string achievementId) {
			unlocked.Add(achievementId);
			Debug.Log("[PlayGames] achievement " + achievementId + " unlocked");
		}

		public static void showAchievements() {
			shown.Add("achievements");
			Debug.Log("[PlayGames] showing achievements");
		}

		public static void showLeaderboard(string leaderboardId) {
			shown.Add("leaderboard:" + leaderboardId);
			Debug.Log("[PlayGames] showing leaderboard " + leaderboardId);
		}
	}
}
