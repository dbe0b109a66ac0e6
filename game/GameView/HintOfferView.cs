/*
 * Hint offer dialog that is shown and hidden through one animator bool. Its buttons and the
 * Android back key raise accepted or rejected events, and a private flag gates back-key input.
 */
using UnityEngine;

namespace GameView
{
    public sealed class HintOfferView : HintOfferViewBase
    {
        #region Events

        public override event System.Action OfferAcceptedEvent = ( ) => { };

        public override event System.Action OfferRejectedEvent = ( ) => { };

        #endregion Events

        #region Fields

        [SerializeField]
        private Animator animator;

        [SerializeField][HideInInspector]
        //Show offer
        private int showOfferHash = Animator.StringToHash( "HintOfferViewShow" );
        #endregion Fields

        #region HintOfferViewBaseImpl

        /// <summary>
        /// offer rejected
        /// </summary>
        public override void HideView()
        {
            animator.SetBool( showOfferHash, false );
            // Disabling input here stops the back key from raising a second rejection once the
            // dialog is closing.
            viewInputEnable = false;
        }

        public override void ShowView()
        {
            animator.SetBool( showOfferHash, true );
            viewInputEnable = true;
        }
        #endregion HintOfferViewBaseImpl

        #region ViewButtonCallbacks

        /// <summary>
        /// When accept hint offer
        /// </summary>
        public void AcceptOfferCallback()
        {
            // Input is cut before acceptance is raised, so a back press after accepting cannot
            // also reject the offer.
            viewInputEnable = false;
            OfferAcceptedEvent( );
        }
        /// <summary>
        /// When rejected hint offer
        /// </summary>
        public void RejectedOfferCallback()
        {
            // Rejection does not clear the input flag itself; the flag stays set until HideView
            // runs.
            OfferRejectedEvent( );
        }

        #endregion ViewButtonCallbacks

        /// <summary>
        /// allow view input, false - block
        /// </summary>
        private bool viewInputEnable
        {
            // Auto-property that defaults to false, so the back key is ignored until ShowView
            // runs.
            get;
            set;
        }

        /// <summary>
        /// For Android
        /// </summary>
        protected override void AndroidBackCallback()
        {
            if( viewInputEnable )
                OfferRejectedEvent( ); //Back button - Reject it
        }
    }
}
