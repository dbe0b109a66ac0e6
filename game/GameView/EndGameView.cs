/*
 * Drives the end-of-level panel: it fills in time, moves, score and a star image from the level
 * result, slides the panel in from the right and back out with a damped scroll coroutine, and
 * turns button presses into events for its owner. Input is gated by the canvas group's
 * interactable flag. That flag is switched on only once the show slide completes and switched off
 * before the hide slide starts, so while the panel moves its buttons and the Android back key do
 * nothing.
 */
using SocialServices.Leaderboards;
using StandardAssets.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameView
{
    /// <summary>
    /// Final window controller
    /// </summary>
    public sealed class EndGameView : EndGameViewBase
    {
        #region Events

        /// <summary>
        /// Every event starts with an empty handler, so raising it with no subscribers does not
        /// throw a null reference.
        /// </summary>
        public override event System.Action NextLevelEvent = ( ) => { };

        public override event System.Action RestartGameEvent = ( ) => { };

        public override event System.Action ReturnToMenuEvent = ( ) => { };

        public override event System.Action ViewHidedEvent = ( ) => { };

        public override event System.Action ViewShownEvent = ( ) => { };

        #endregion Events

        #region Fields

        [SerializeField]
        private GameLeaderboard leaderboard;

        [SerializeField]
        private Text scoreText;

        [SerializeField]
        private Text timeText;

        [SerializeField]
        private Text movesText;

        [SerializeField]
        private Button nextButton;

        [SerializeField]
        private Image starImage;

        [SerializeField]
        private Sprite starSprite;

        [SerializeField]
        private Sprite fillStarSprite;

        /// <summary>
        /// Alpha hides the panel while it sits at its hidden position, and interactable doubles as
        /// the input switch behind viewInputEnable.
        /// </summary>
        [SerializeField]
        private CanvasGroup canvasGroup;

        //On start when window is hidden
        private float startPosition;
        #endregion Fields

        #region MonoBehavioursCallbacks

        private void Start()
        {
            // The hidden position is one panel width to the right of the shown position at x 0;
            // for example, an 800-wide panel waits at local x 800.
            startPosition = GetComponent<RectTransform>( ).rect.width;
            transform.localPosition = new Vector3( startPosition, 0.0f, 0.0f );
            canvasGroup.alpha = 0.0f;
        }

        #endregion MonoBehavioursCallbacks

        #region EndGameViewBaseImpl

        /// <summary>
        /// On next level
        /// </summary>
        public override bool nextLevelAvalible
        {
            set
            {
                nextButton.interactable = value;
            }
        }

        public override void ShowScore( GameStatistics.LevelScore score, GameStatistics.PlayResult result, bool newRecord )
        {
            var activeTime = System.TimeSpan.FromSeconds( result.time );
            // Minutes and seconds are zero-padded to two digits, so 125 seconds shows as 02:05.
            timeText.text = $"{activeTime.Minutes,2:D2}:{activeTime.Seconds,2:D2}";
            movesText.text = result.movesMade.ToString( );
            scoreText.text = score.score.ToString( );

            starImage.enabled = true;
            // OneStar uses starSprite and TwoStars uses fillStarSprite; any other value hides the
            // star image entirely.
            switch( score.starsComplete )
            {
                case GameStatistics.StarsCompleteEnum.OneStar:
                    starImage.sprite = starSprite;
                    break;
                case GameStatistics.StarsCompleteEnum.TwoStars:
                    starImage.sprite = fillStarSprite;
                    break;
                default:
                    starImage.enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Scroll to right
        /// </summary>
        public override void HideView()
        {
            // Input is cut before the slide starts, so no button can fire while the panel moves
            // away.
            viewInputEnable = false;

            StartCoroutine( ScrollCoroutines.ScrollToPositionDamp( transform,
                                                                   startPosition,
                                                                   animationTime,
                                                                   scrollThreshold,
                                                                   ( ) =>
                                                                   {
                                                                       // The hidden event is raised when the scroll back to
                                                                       // startPosition finishes, just before alpha drops to
                                                                       // zero.
                                                                       ViewHidedEvent( );
                                                                       canvasGroup.alpha = 0.0f;
                                                                   } ) );
        }

        /// <summary>
        /// Scroll to left
        /// </summary>
        public override void ShowView()
        {
            // The panel is made visible first so it can be seen sliding to x 0; input returns only
            // in the completion callback.
            canvasGroup.alpha = 1.0f;
            StartCoroutine( ScrollCoroutines.ScrollToPositionDamp( transform,
                                                                   0.0f,
                                                                   animationTime,
                                                                   scrollThreshold,
                                                                   ( ) =>
                                                                   {
                                                                       ViewShownEvent( );
                                                                       viewInputEnable = true;
                                                                   } ) );
        }
        #endregion EndGameViewBaseImpl

        #region EndViewButtonsCallbacks

        /// <summary>
        /// For MainMenu button
        /// </summary>
        public void MainMenu()
        {
            ReturnToMenuEvent( );
        }

        /// <summary>
        /// For ResartGame
        /// </summary>
        public void RestartGame()
        {
            RestartGameEvent( );
        }

        /// <summary>
        /// For nextLevel
        /// </summary>
        public void NextLevel()
        {
            NextLevelEvent( );
        }

        /// <summary>
        /// For show leadersboard
        /// </summary>
        public void ShowLeaderboard()
        {
            // Opens the leaderboard without hiding this panel or touching its input flag.
            leaderboard.Show( );
        }

        #endregion EndViewButtonsCallbacks

        #region ViewInputSwitch

        /// <summary>
        /// Backed by canvasGroup.interactable rather than by its own field, so the panel's buttons
        /// and the back-key check share one flag.
        /// </summary>
        private bool viewInputEnable
        {
            get
            {
                return canvasGroup.interactable;
            }
            set
            {
                canvasGroup.interactable = value;
            }
        }

        #endregion ViewInputSwitch

        /// <summary>
        /// Close menu
        /// </summary>
        protected override void AndroidBackCallback()
        {
            // The back key returns to the menu only while input is enabled, which is never during
            // either slide.
            if( viewInputEnable )
                ReturnToMenuEvent( );
        }
    }
}
