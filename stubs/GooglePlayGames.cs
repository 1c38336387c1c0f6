// Stand-in for Google Play Games, sign-in and leaderboards: the engine stand-in's local platform,
// which keeps which leaderboard it was asked to show.
using UnityEngine;

namespace GooglePlayGames {
    public class PlayGamesPlatform : UnityEngine.SocialPlatforms.Local {
        public string shownLeaderboard;

        public static void Activate() {
            Social.Active = new PlayGamesPlatform();
        }

        public void ShowLeaderboardUI(string boardId) {
            shownLeaderboard = boardId;
            Show("leaderboard " + boardId + ": " + string.Join(", ", scores));
        }
    }
}
