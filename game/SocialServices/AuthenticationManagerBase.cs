using System;
using Localization.Stub;

namespace SocialServices
{
    /// <summary>
    /// Sign-in to the game service; LogIn raises the start event, then the complete event with its
    /// answer.
    /// </summary>
    public abstract class AuthenticationManagerBase : ExistComponentSingleton<AuthenticationManagerBase>
    {
        public abstract bool authenticated { get; }

        public abstract bool authenticationInProgres { get; }

        public abstract void LogIn();

        public abstract void LogOut();

        public abstract event Action<bool> AuthenticationCompliteEvent;

        public abstract event Action AuthenticationStartEvent;
    }
}
