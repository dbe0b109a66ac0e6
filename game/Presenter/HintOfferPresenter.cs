/*
 * Connects the game's hint-offer event to the offer view and turns the player's answer into
 * actions. Rejecting hides the view and restarts play; accepting first asks the IAP system to buy
 * the configured product, then does the same.
 */
using GameView;
using Monetization.IAP;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter
{
    /// <summary>
    /// Presenter of the hint offer shown when no hints are left.
    /// </summary>
    [UsedImplicitly]
    public sealed class HintOfferPresenter : MonoBehaviour
    {
        [SerializeField] [NotNull] private HintOfferViewBase hintOfferView;
        [SerializeField] [NotNull] private Game.GameManagerBase gameManager;
        [SerializeField] [NotNull] private IAPSystemBase iapSystem;
        [SerializeField] [NotNull] private InternalProduct offeredProduct;

        private void Awake()
        {
            gameManager.HintOfferEvent += hintOfferView.ShowView;
            hintOfferView.OfferRejectedEvent += ResumePlay;
            hintOfferView.OfferAcceptedEvent += () =>
            {
                // ResumePlay runs right after BuyProduct returns, and nothing here checks the
                // purchase result.
                iapSystem.BuyProduct(offeredProduct);
                ResumePlay();
            };
        }

        private void ResumePlay()
        {
            hintOfferView.HideView();
            gameManager.StartPlay();
        }
    }
}
