// Stand-in for Google Play Games (Google's sign-in and leaderboard service): sign-in succeeds at once
// for a local player; showing a leaderboard prints its id.

using System;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

        private bool authenticated;

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }

                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void SignOut()
        {
            authenticated = false;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            UnityEngine.Debug.Log("Play Games stand-in: leaderboard " + leaderboardId + " shown");
        }
    }
}
