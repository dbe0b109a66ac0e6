/*
 * Main menu view that slides itself horizontally in multiples of its panel width, which is read in
 * Start. HideLevels scrolls to x 0; ShowLevels and ShowView scroll to minus one width; HideView
 * scrolls to minus two widths and then makes the view transparent. The raycaster gates input: each
 * move turns it off, the scroll's completion callback turns it back on, and when the settings or
 * shop view closes, input returns only if this view is still shown. The back key hides the levels,
 * or quits the app when the levels are not shown.
 */
namespace GameView.MainMenu {

  using System;
  using SocialServices.Leaderboards;
  using UI = StandardAssets.UI.ScrollCoroutines;
  using UnityEngine;
  using UnityEngine.UI;

  public sealed class MainView : MenuViewBase {

    #region Serialized Fields

    [SerializeField] SettingsViewBase   settingsView;
    [SerializeField] GameViewBase       shopView;
    [SerializeField] GameLeaderboard    leaderboard;
    [SerializeField] GraphicRaycaster   raycaster;
    [SerializeField] CanvasGroup        canvasGroup;

    #endregion

    #region Private Fields

    /// \brief Default start and end position of levelHolder
    float levelHolderPosition;
    /// <summary>
    /// AndroidBackCallback reads this to choose between hiding the levels and quitting.
    /// </summary>
    bool levelsShown;
    /// <summary>
    /// Starts true. It is cleared as soon as hiding begins but set again only when a show scroll
    /// finishes.
    /// </summary>
    public bool viewShown =  true;

    #endregion

    #region API

    public   override event Action ViewHidedEvent   =  () => {};
    public   override event Action ViewShownEvent   =  () => {};
    public   override event Action<bool> ShowLevelsEvent = (a) => {};

    #endregion

    #region Unity Events

    /// <inheritdoc/>
    void Start() {
      levelHolderPosition = GetComponent <RectTransform>() . rect.width;

      // Shared close handler for the settings and shop views: input comes back only if this view
      // was not hidden in the meantime.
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

    public   override bool viewInputEnable {
      // The getter reads isActiveAndEnabled, so it is also false when the raycaster's object is
      // inactive, while the setter changes only enabled.
      get {return raycaster . isActiveAndEnabled;}
      set {raycaster . enabled = value;}
    }

    #endregion

    #region IShowHideView

    public   override void HideView() {
      StopAllCoroutines();
      viewInputEnable = false;
      viewShown       = false;
      StartCoroutine(
        UI.ScrollToPositionDamp(transform, -2 * levelHolderPosition , animationTime, scrollThreshold, () => {
          ViewHidedEvent();
          canvasGroup.alpha = 0;
        })
      );
    }

    public   override void ShowView() {
      // The view becomes visible before the slide starts, so the slide-in can be seen.
      canvasGroup.alpha = 1;
      StopAllCoroutines();
      StartCoroutine(
        UI.ScrollToPositionDamp(transform, -levelHolderPosition , animationTime, scrollThreshold,() => {
          viewInputEnable = true;
          ViewShownEvent();
          viewShown =  true;
        })
      );
    }


    #endregion

    #region MenuViewBase

    public   override void ShowLevels() {
      levelsShown =  true;
      viewInputEnable = false;
      StopAllCoroutines();
      StartCoroutine (
        UI.ScrollToPositionDamp (transform, -levelHolderPosition, animationTime, scrollThreshold, () => {
          viewInputEnable = true;
        })
      );
    }

    public   override void HideLevels() {
      levelsShown =  false;
      viewInputEnable = false;
      StopAllCoroutines();
      StartCoroutine (
        UI.ScrollToPositionDamp (transform, 0, animationTime, scrollThreshold, () => {
          viewInputEnable = true;
        })
      );
    }

    #endregion

    #region UnityEvent Commands

    /// <summary>
    /// These callbacks only raise ShowLevelsEvent; they do not scroll the view.
    /// </summary>
    public   void ShowLevelsCallback() {
      ShowLevelsEvent (true);
    }

    public   void HideLevelsCallback() {
      ShowLevelsEvent (false);
    }

    public   void ShowShopCallback() {
      // Input stays off while the shop is open; openCommand restores it when the shop raises
      // ViewHidedEvent.
      viewInputEnable = false;
      shopView.ShowView();
    }

    public   void ShowSettingsCallback() {
      viewInputEnable = false;
      settingsView.ShowView();
    }

    public   void ShowLeaderboard() {
      leaderboard.Show();
    }

    #endregion

    #region Other

    protected   override void AndroidBackCallback() {
      // The back key does nothing while a scroll runs or an overlay has turned input off.
      if (viewInputEnable) {
        if (levelsShown) {
          HideLevels();
        } else {
          Application.Quit();
        }
      }
    }

    #endregion
  }
}
