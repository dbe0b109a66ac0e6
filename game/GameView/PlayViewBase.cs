/*
 * Abstract in-game HUD: lockable input, a pause event, a write-only hint count and visibility
 * flag, a hint-offer trigger, and a presenter that only subclasses can read.
 */
namespace GameView {

  using System;
  using UnityEngine;

  /// \ingroup MVP_Base
  public abstract class PlayViewBase :  MonoBehaviour, ILockableView {


    public abstract bool viewInputEnable {get;set;}

    /// \ingroup API
    public   abstract event Action PauseEvent;

    public   abstract Presenter.Play.PlayPresenterBase playPresenter { protected get; set; }

    public   abstract uint hintsCount {set;}

    public abstract bool hintsCountVisible {set;}

    public   abstract void ShowHintOffer();
  }

}
