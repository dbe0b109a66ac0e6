/*
 * Shown after a level loads and on restart. Entering resets the timer and may trigger an
 * interstitial ad. Starting play calls NewCombination on the loaded level's presenter before
 * moving to play.
 */
using Presenter.Play;
using UnityEngine;
using Localization.Stub;
using Monetization.ADS;

namespace Game
{
    public class LevelPreviewState : GameStateBase
    {
        [SerializeField]
        private GameStateBase playState;

        private const float defaultChance = 0.3f;

        /// <summary>
        /// Passed to the ad system on every entry; 0.3 unless set in the inspector.
        /// </summary>
        [Range(0, 1)]
        [SerializeField]
        private float adsChance = defaultChance;

        public override void OnEnter(GameManagerData data)
        {
            data.timer.ResetTimer();

            ExistComponentSingleton<ADSystemBase>.instance.InterstitialADWChance(adsChance);
        }

        public override GameStateBase StartPlay(GameManagerData data)
        {
            data.levelManager.currentLevelInfo.level.GetComponent<PlayPresenterBase>().NewCombination();
            return playState;
        }
    }
}
