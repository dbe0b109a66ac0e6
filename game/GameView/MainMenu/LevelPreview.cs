/*
 * Displays one level in the level-select screen. Setting previewState stores the value and then
 * switches which child graphics are active and how the circle is tinted: locked, open, complete,
 * star or full star. A click on any preview that is not locked raises GameStartEvent with its
 * block and level numbers, and LevelSelectView relays that event.
 */
namespace GameView.MainMenu {

  using System;
  using Localization.Stub;
  using UnityEngine;
  using UnityEngine.UI;

  public sealed class LevelPreview : LevelPreviewBase {

    [SerializeField] Image     lockImage;
    [SerializeField] Image   cirleImage;
    [SerializeField] Image     starImage;
    [SerializeField] Sprite   starSprite;
    [SerializeField] Sprite fullStarSprite;
    [SerializeField] Text    levelNumberText;
    [SerializeField] Color  completeColor   =  Color.green;
    [SerializeField] Color     closeColor   =  Color.grey;
    [SerializeField] Color      openColor   =  Color.black;

    /// <summary>
    /// This field is not serialized, so it holds the enum's default value after load until
    /// previewState is assigned. The images do not reflect any state until the setter runs.
    /// </summary>
    [NonSerialized]  LevelPreviewStateEnum _previewState;

    /// <summary>
    /// Starts with an empty handler, so OnClick can raise it even when nothing has subscribed.
    /// </summary>
    public   override event Action <int, int> GameStartEvent =  (a, b) => {};

    private void Awake() {
      // levelNum is zero-based, so level 0 is labelled "1". The text, star and lock colours are
      // fixed here once; later state changes only retint the circle.
      levelNumberText.text = (levelNum + 1) . ToString();
      levelNumberText.color = openColor;
      starImage.color = completeColor;
      lockImage.color = closeColor;
    }

    #region LevelPreviewBase

    public   override LevelPreviewStateEnum  previewState {
      get { return _previewState; }
      set {
        _previewState = value;
        // The value is stored before the visuals change. A value outside these five cases is still
        // stored but changes no graphics.
        switch (value) {
          case LevelPreviewStateEnum.CloseState    : SetCloseState();    break;
          case LevelPreviewStateEnum.OpenState     : SetOpenState();     break;
          case LevelPreviewStateEnum.CompleteState : SetCompleteState(); break;
          case LevelPreviewStateEnum.StarState     : SetStarState();     break;
          case LevelPreviewStateEnum.PerfectState  : SetPerfectState();  break;
        }
      }
    }

    public   void OnClick () {
      // Clicks on a locked preview are ignored.
      if (previewState != LevelPreviewStateEnum.CloseState) {
        GameStartEvent (blockNum, levelNum);
      }
    }

    #endregion

    #region private methods


    /// <summary>
    /// Locked look: only the lock icon shows, and the circle takes closeColor.
    /// </summary>
    void SetCloseState() {

      starImage.gameObject . SetActive (false);
      levelNumberText.gameObject . SetActive (false);
      lockImage.gameObject . SetActive (true);
      cirleImage.color = closeColor;
    }

    void SetOpenState() {

      starImage.gameObject . SetActive (false);
      levelNumberText.gameObject . SetActive (true);
      lockImage.gameObject . SetActive (false);
      cirleImage.color = openColor;
    }

    void SetCompleteState() {
      starImage.gameObject . SetActive (false);
      levelNumberText.gameObject . SetActive (true);
      lockImage.gameObject . SetActive (false);
      cirleImage.color = completeColor;
    }

    /// <summary>
    /// Star and perfect differ only in the star sprite. Both show the number and use completeColor
    /// for the circle.
    /// </summary>
    void SetStarState() {
      starImage.gameObject . SetActive (true);
      starImage.sprite = starSprite;
      lockImage.gameObject . SetActive (false);
      levelNumberText.gameObject . SetActive (true);
      cirleImage.color = completeColor;
    }

    void SetPerfectState() {
      starImage.gameObject . SetActive (true);
      starImage.sprite = fullStarSprite;
      lockImage.gameObject . SetActive (false);
      levelNumberText.gameObject . SetActive (true);
      cirleImage.color = completeColor;
    }

    #endregion
  }}
