using GooglePlayGames;
using UnityEngine;

namespace SocialServices.Leaderboards
{
    /// <summary>
    /// One Play Games leaderboard, by its id from GPGSIds.
    /// </summary>
    public sealed class GameLeaderboard : ScriptableObject
    {
        [SerializeField] private string leaderboardId = GPGSIds.leaderboard_best_score;

        public void Show()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
        }
    }
}
