/*
 * Pause overlay that slides in from the right and back out, and hides through its canvas group's
 * alpha. Start parks it one width to the right and makes it invisible. ShowView scrolls it to x 0
 * and enables interaction when it arrives; HideView disables interaction at once and raises
 * ViewHidedEvent only after it has slid back. Its buttons raise return, restart and resume events,
 * and opening the shop or settings locks the overlay until that view reports it is hidden.
 */
namespace GameView {

  using System;

  using UnityEngine;

  using UI       = StandardAssets.UI.ScrollCoroutines;

  public sealed class PauseView : PauseViewBase {

    #region Serialized Fields

    [SerializeField] CanvasGroup   canvasGroup;
    [SerializeField] SettingsViewBase settingsView;
    [SerializeField] GameViewBase  shopView;

    #endregion

    #region Private Fields

    /// \brief Start and End Position of View in Coordinates
    float startPosition;
    bool viewShown;

    #endregion

    #region API

    public   override event Action ViewHidedEvent = () => {};

    public   override event Action ViewShownEvent = () => {};

    public   override event Action ReturnToMenuEvent = () => {};

    public   override event Action RestartGameEvent = () => {};

    public   override event Action ResumeGameEvent = () => {};

    #endregion

    #region Unity Events

    /// <inheritdoc/>
    void Start() {
      // The rect width serves both as the off-screen x used here and as the target of HideView's
      // scroll.
      startPosition = GetComponent <RectTransform>().rect.width;
      transform.localPosition = new Vector3(startPosition, transform.localPosition.y, 0);
      canvasGroup.alpha = 0;
      // Restores input after settings or shop closes, but only while the pause view is still
      // shown.
      Action openCommand = () => {
        if (viewShown) {
          viewInputEnable = true;
        }
      };
      settingsView.ViewHidedEvent += openCommand;
      shopView.ViewHidedEvent     += openCommand;
    }

    #endregion

    #region Properties

    /// \brief Enable/Disable View Input State
    bool viewInputEnable {
      // Input follows the canvas group's interactable flag, so turning it off blocks every control
      // under the group.
      get {return canvasGroup.interactable;}
      set {canvasGroup.interactable = value;}
    }

    #endregion

    #region IShowHideView

    public   override void HideView() {
      // viewShown is cleared before the slide-out so that openCommand cannot re-enable input while
      // the view leaves.
      viewShown = false;
      viewInputEnable = false;
      StartCoroutine(
        UI.ScrollToPositionDamp(transform, startPosition, animationTime, scrollThreshold, () => {
          ViewHidedEvent();
          canvasGroup.alpha = 0;
        })
      );
    }

    public   override void ShowView() {
      canvasGroup.alpha = 1;
      StartCoroutine(
        UI.ScrollToPositionDamp(transform, 0, animationTime, scrollThreshold, () => {
          // viewShown becomes true only after the slide-in completes, so the back key is ignored
          // during the animation.
          ViewShownEvent();
          viewInputEnable = true;
          viewShown = true;
        })
      );
    }

    #endregion

    #region UnityEvent Commands

    public   void MainMenuCallback() {
      ReturnToMenuEvent();
    }

    public   void ResetLevelCallback() {
      RestartGameEvent();
    }

    public   void ResumeGameCallback() {
      ResumeGameEvent();
    }

    public   void ShowShopCallback() {
      viewInputEnable = false;
      shopView.ShowView();
    }

    public    void ShowSettingsCallback() {
      viewInputEnable = false;
      settingsView.ShowView();
    }

    #endregion

    #region Other

    protected   override void AndroidBackCallback() {
      // Back acts as resume only when the view is fully shown and no overlay has locked its input.
      if (viewInputEnable && viewShown) {
        ResumeGameCallback();
      }
    }

    #endregion

  }

}
