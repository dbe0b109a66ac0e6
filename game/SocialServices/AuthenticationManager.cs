/*
 * Activates Play Games when the singleton starts, then signs in through it. LogIn marks sign-in as
 * running and raises the start event; the platform's callback clears the mark and forwards its
 * success flag. The signed-in state is read from the platform on each access.
 */
using System;
using GooglePlayGames;

namespace SocialServices
{
    /// <summary>
    /// Sign-in through Google Play Games.
    /// </summary>
    public sealed class AuthenticationManager : AuthenticationManagerBase
    {
        private bool inProgres;

        public override event Action<bool> AuthenticationCompliteEvent = a => { };

        public override event Action AuthenticationStartEvent = () => { };

        protected override void InitSingleton()
        {
            PlayGamesPlatform.Activate();
        }

        public override bool authenticated
        {
            get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
        }

        public override bool authenticationInProgres
        {
            get { return inProgres; }
        }

        public override void LogIn()
        {
            // The flag is set before the start event, so its handlers already see sign-in in
            // progress.
            inProgres = true;
            AuthenticationStartEvent();

            PlayGamesPlatform.Instance.Authenticate(result =>
            {
                inProgres = false;
                AuthenticationCompliteEvent(result);
            });
        }

        public override void LogOut()
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }
}
