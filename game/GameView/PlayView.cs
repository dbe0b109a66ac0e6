/*
 * In-game HUD that shows a hint counter and an elapsed-time label fed by a tick timer. The undo
 * and hint buttons call the assigned play presenter when there is one. Pause comes from its
 * button, or from Escape while input is enabled. ShowHintOffer only fires an animator trigger.
 */
namespace GameView {

  using System;
  using StandardAssets.TimeAssets;
  using UnityEngine;
  using UnityEngine.UI;
  using Timer = StandardAssets.TimeAssets.TickTimerBase;

  public sealed class PlayView : PlayViewBase {

    #region Serialized Fields

    [SerializeField] Text       hintText;
    [SerializeField] Text      timerText;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] Animator     animator;
    [SerializeField] Timer         playTimer;

    /// <summary>
    /// Caches the trigger hash so that SetTrigger needs no string lookup.
    /// </summary>
    [SerializeField, HideInInspector] int hintOfferTriggerHash = Animator.StringToHash("HintOfferTrigger");

    #endregion

    #region Private Fields

    #endregion

    #region API

    public   override event Action PauseEvent  =  () => {};

    #endregion

    #region Unity Events

    private void Awake() {
      // Shows 0:0 before the first tick, and a timer reset returns the label to zero.
      TimerTickCallback (0);
      playTimer . TickEvent += TimerTickCallback;
      playTimer . ResetEvent += () => TimerTickCallback (0);
    }

    #endregion

    #region Properties

    public override uint hintsCount { set { hintText.text = value.ToString (); } }

    public   override Presenter.Play.PlayPresenterBase   playPresenter  {protected get;  set;}

    public   override bool hintsCountVisible  { set {hintText.enabled = value;}}

    public   override bool viewInputEnable  {
      get {return canvasGroup.interactable;}
      set {canvasGroup.interactable = value;}
    }

    #endregion

    #region PlayViewBase

    public   override void ShowHintOffer() {
      animator . SetTrigger (hintOfferTriggerHash);
    }

    #endregion

    #region UnityButtonEvent

    public   void UndoMove() {
      // The buttons do nothing until a presenter has been assigned.
      if (playPresenter != null) {
        playPresenter.UndoMove();
      }
    }

    public   void GetHint() {
      if (playPresenter != null) {
        playPresenter.ShowHint();
      }    
    }

    public   void PauseGame() {
      PauseEvent();
    }

    #endregion

    #region Methods

    private void TimerTickCallback (float time) {
      timerText.text = FormatTime (time);
    }

    private string FormatTime (float time) {
      var t = TimeSpan.FromSeconds (time);
      // Minutes and seconds are not zero-padded, and hours are dropped: 75 s gives "1:15", 65 s
      // gives "1:5" and 3725 s gives "2:5".
      return String.Format ("{0}:{1}", t.Minutes, t.Seconds);
    }

    #endregion

    #region Other

    private void Update() {

      // PlayView derives directly from MonoBehaviour rather than GameViewBase, so this is its only
      // Escape handling. It uses GetKeyDown and is ignored while input is locked.
      if (viewInputEnable && Input.GetKeyDown (KeyCode.Escape)) {
        PauseEvent();
      }
    }

    #endregion
  }
}
