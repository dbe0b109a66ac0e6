/*
 * Base for the scrolling game views. It holds inspector-tuned scroll animation settings that
 * subclasses pass to their scroll coroutines, and it requires show and hide methods with their
 * completion events. Each frame, a released Escape key (the Android back button) calls
 * AndroidBackCallback, which does nothing unless a subclass overrides it.
 */
namespace GameView {

  using System;

  using AudioSystem;
  using GameStatistics;

  using UnityEngine;

  public abstract class GameViewBase : MonoBehaviour, IShowHideView {

    #region Constants

    const float MinScrollTime     =  0;
    const float MaxScrollTime     =  2;
    const float DefaultScrollTime =  0.4f;
    const int   MaxThreshold      =  5;
    const int   DefaultThreshold  =  1;
    const int   MinThreshold      =  1;

    #endregion

    #region Editor Fields

    /// <summary>
    /// Duration handed to the scroll coroutines by subclasses; the inspector limits it to 0–2.
    /// </summary>
    [SerializeField, Range (MinScrollTime, MaxScrollTime)]    protected float animationTime = DefaultScrollTime;
    /// <summary>
    /// Threshold handed to the scroll coroutines along with animationTime; the inspector limits it
    /// to 1–5.
    /// </summary>
    [SerializeField, Range (MinThreshold,  MaxThreshold)]     protected int    scrollThreshold = DefaultThreshold;

    #endregion

    #region Unity Events

    private void Update() {

      if (Input.GetKeyUp (KeyCode.Escape)) {
        AndroidBackCallback();
      }
    }
    #endregion

    #region API

    public   abstract void ShowView();

    public   abstract void HideView();

    public   abstract event  Action ViewShownEvent;

    public   abstract event  Action ViewHidedEvent;

    #endregion

    #region Other

    protected   virtual void AndroidBackCallback() {}

    #endregion
  }

}
