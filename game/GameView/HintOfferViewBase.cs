/*
 * Abstract hint-offer view. Its show and hide events start with empty handlers, so raising them
 * needs no null check.
 */
namespace GameView {

  using System;
  using UnityEngine;

  public abstract class HintOfferViewBase : GameViewBase {

    /// \ingroup API
    public   override event Action ViewHidedEvent = () => {};

    public   override event Action ViewShownEvent = () => {};

    public   abstract event Action OfferAcceptedEvent;
    public   abstract event Action OfferRejectedEvent;

  }
}
