/*
 * Minimal tutorial view: it writes the message text and ignores the undo highlight. While the hint
 * highlight is on, it keeps asking the play view to show its hint offer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Stub
{
    using GameView;

    public sealed class TutorialViewStub : TutorialViewBase
    {
        #region TutorialViewBaseImpl

        public override bool undoMoveHighlight
        {
            set
            {

            }
        }

        public override bool hintHighlight
        {
            set
            {
                hintText.enabled = value;
                if( value )
                {
                    // Stopping first keeps two offer loops from running when true is set twice.
                    StopAllCoroutines( );
                    StartCoroutine( HintCoroutine( ) );
                }
                else
                    StopAllCoroutines( );
            }
        }

        public override string messageText
        {
            set
            {
                messageTextField.text = value;
            }
        }

        #endregion TutorialViewBaseImpl
        
        private IEnumerator HintCoroutine( )
        {
            // The first offer appears at once and then repeats every hintOfferDelay seconds; with
            // 5, that is at 0, 5 and 10 seconds, until the highlight is turned off.
            while( true )
            {
                playView.ShowHintOffer( );
                yield return new WaitForSeconds( hintOfferDelay );
            }
        }

        #region Fields

        public float hintOfferDelay = 5.0f;

        public Text hintText;

        public Text messageTextField;

        public Canvas canvas;

        private PlayViewBase playView;
        #endregion Fields

        private void Awake()
        {
            // Binds the canvas to the main camera and finds the PlayView that the hint loop calls.
            canvas.worldCamera = Camera.main;
            playView = FindObjectOfType<PlayView>( );
        }
    }
}
