using UnityEngine;

namespace GameView
{
    public abstract class AuthenticationViewBase : MonoBehaviour
    {
        /// <summary>
        /// hide auth message
        /// </summary>
        public abstract void HideAuthentication();

        /// <summary>
        /// show auth message
        /// </summary>
        public abstract void ShowAuthentication();

    }
}
