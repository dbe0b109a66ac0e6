/*
 * Shows or hides the authentication message by setting one animator bool, and leaves the visual
 * transition to the animator's states.
 */
using UnityEngine;

namespace GameView
{
    /// <summary>
    /// Управление сообщением об аутентификации
    /// </summary>
    public sealed class AuthenticationView : AuthenticationViewBase
    {
        [SerializeField]
        private Animator animator;

        /// <summary>
        /// Can be static, but this is better
        /// </summary>
        [SerializeField][HideInInspector]
        private int authenticationActiveHash
            = Animator.StringToHash( "AuthenticationActive" );

        #region AuthenticationViewBaseImpl

        /// <summary>
        /// Both methods write the same bool, so repeated calls leave it at the last value written;
        /// the hash is computed once when the field is initialised.
        /// </summary>
        public override void HideAuthentication()
        {
            animator.SetBool( authenticationActiveHash, false );
        }

        public override void ShowAuthentication()
        {
            animator.SetBool( authenticationActiveHash, true );
        }

        #endregion AuthenticationViewBaseImpl
    }
}
