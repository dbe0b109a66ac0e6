/*
 * Shop panel that slides in from the right. It starts one panel width off-screen and transparent,
 * scrolls to x 0 to show and back to hide. Input is tied to the canvas group's interactable flag,
 * so it is off during both animations.
 */
using System;
using StandardAssets.UI;
using UnityEngine;

namespace GameView
{
    public sealed class ShopView : GameViewBase
    {
        [SerializeField]
        private CanvasGroup canvasGroup;
        
        private float startPosition;

        public override event Action ViewHidedEvent = ()=> { };

        public override event Action ViewShownEvent = () => { };

        private void Start()
        {
            startPosition = GetComponent<RectTransform>().rect.width;
            transform.localPosition = new Vector3(startPosition, transform.localPosition.y, 0);

            canvasGroup.alpha = 0;
        }

        public override void HideView()
        {
            // Input is turned off before the slide starts, which also makes the back button ignore
            // presses until the panel is fully shown again.
            viewInputEnable = false;

            StartCoroutine(ScrollCoroutines.ScrollToPositionDamp(transform, startPosition, animationTime, scrollThreshold,
                () =>
                {
                    ViewHidedEvent();
                    
                    // The panel turns transparent only after the hidden event, once the slide has
                    // finished.
                    canvasGroup.alpha = 0;
                }));
        }

        public override void ShowView()
        {
            canvasGroup.alpha = 1;

            StartCoroutine(ScrollCoroutines.ScrollToPositionDamp(transform, 0, animationTime, scrollThreshold,
                () =>
                {
                    ViewShownEvent();

                    viewInputEnable = true;
                }));
        }

        protected override void AndroidBackCallback()
        {
            if (viewInputEnable)
            {
                HideView();
            }
        }

        private bool viewInputEnable
        {
            get => canvasGroup.interactable;
            set => canvasGroup.interactable = value;
        }
    }
}
