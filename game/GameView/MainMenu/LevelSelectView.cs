/*
 * Level-select screen that scrolls a holder of level previews horizontally, one block at a time.
 * On Start it relays every preview's GameStartEvent as StartGameEvent and moves itself one panel
 * width to the right. SetBlock animates the scroll and locks the menu's input until the scroll
 * finishes; SetBlockInstantly jumps without animation.
 */
namespace GameView.MainMenu {

  using System;
  using StandardAssets.UI;
  using UnityEngine;

  public sealed class LevelSelectView : LevelSelectViewBase {

    #region Constants

    const float MinScrollTime     =  0;
    const float MaxScrollTime     =  2;
    const float DefaultScrollTime =  0.4f;
    const int   MaxThreshold      =  5;
    const int   DefaultThreshold  =  1;
    const int   MinThreshold      =  1;

    #endregion

    #region Editor Fields

    [SerializeField] MenuViewBase menuView;

      [SerializeField, Range (MinScrollTime, MaxScrollTime)]    float animationTime = DefaultScrollTime;
    [SerializeField, Range (MinThreshold,  MaxThreshold)]     int    scrollThreshold = DefaultThreshold;

    #endregion

    #region API

    public   override event Action <int,int> StartGameEvent =  delegate {};

    #endregion

    #region Unity Events

    /// <inheritdoc/>
    void Start() {
      // The subscription happens once, in Start, so only previews that are in the list at that
      // point are relayed.
      foreach (var levelPreview in levelPreviewsList) {
        levelPreview.GameStartEvent += StartGameCallback;
      }

      transform.localPosition  =  new Vector3 (
                              GetComponent<RectTransform>() . rect.width, transform.localPosition.y);
    }

    #endregion

    public   override void SetBlock (int blockNum) {
      // Cancels any scroll still running so that only one coroutine moves the holder. Input stays
      // off until the new scroll's completion callback turns it back on.
      StopAllCoroutines();
      menuView.viewInputEnable = false;
      StartCoroutine (
        ScrollCoroutines.ScrollToPositionDamp (
          levelsHolder.transform,
          -blockNum * blockOffset,
          animationTime,
          scrollThreshold, () => menuView.viewInputEnable = true)
        );
    }

    public   override void SetBlockInstantly (int blockNum) {
      // The target x is -blockNum * blockOffset; for example, block 2 with an offset of 800 puts
      // the holder at x = -1600, and y is reset to 0.
      levelsHolder.transform.localPosition    =    (-blockNum * blockOffset) * Vector2.right;
    }

    #region private methods

    private void StartGameCallback(int blockNum, int levelNum) {
        StartGameEvent (blockNum, levelNum);
    }

    #endregion
  }
}
