/*
 * Settings panel shown and hidden through an animator bool. Its buttons and language scroll only
 * raise events; the music, effects, authentication and language setters only update icons and the
 * scroll. Show and hide raise their events immediately instead of after the animation, and
 * MainView and PauseView use ViewHidedEvent to restore their own input. Escape closes the panel
 * while the bool says it is shown.
 */
namespace GameView {

  using System;
  using System.Collections.Generic;

  using AudioSystem;
  using StandardAssets.UI;
  using UnityEngine;
  using UnityEngine.UI;

  public sealed class SettingsView : SettingsViewBase {

    #region Serialized Fields

    [SerializeField] TextScrollBase   languageScroll;
    [SerializeField] Sprite               musicEnableSprite;
    [SerializeField] Sprite              musicDisableSprite;
    [SerializeField] Image                     musicImage;
    [SerializeField] Sprite            effectsEnableSprite;
    [SerializeField] Sprite           effectsDisableSprite;
    [SerializeField] Image                   effectsImage;
    [SerializeField] Image             authenticationImage;
    [SerializeField] Sprite  authenticationEnableSprite;
    [SerializeField] Sprite authenticationDisableSprite;
    [SerializeField] Animator                     animator;

    /// <summary>
    /// The hash is cached so that the SetBool and GetBool calls skip string lookups.
    /// </summary>
    [SerializeField, HideInInspector] int showSettingsHash = Animator.StringToHash ("ShowSettings");

    #endregion

    #region API

    public   override event Action AuthenticationChangeEvent =  delegate {};

    public   override event Action EffectsChangeEvent   =  delegate {};

    public   override event Action<int> LanguageChangedEvent = delegate {};

    public   override event Action MusicChangeEvent     =  delegate {};

    public   override event Action ViewHidedEvent       =  delegate {};

    public   override event Action ViewShownEvent       =  delegate {};

    #endregion

    #region Unity Events

    private void Awake() {

      // The lambda reads LanguageChangedEvent each time it runs, so handlers added after Awake
      // still receive scroll changes.
      languageScroll.ValueChangedEvent += x => LanguageChangedEvent (x);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Only swaps the icon; no setting value is kept in this class.
    /// </summary>
    public   override bool effectsEnable  {set {effectsImage.sprite = value ? effectsEnableSprite : effectsDisableSprite;}}

    /// <summary>
    /// Moves the language scroll to the given index within the list passed to languagesList.
    /// </summary>
    public   override int languageNum  {set {languageScroll.scrollPosition = value;}}

    public   override List<string> languagesList  {set {languageScroll.SetScrollValues(value);}}


    public   override bool musicEnable  {
      set {
          musicImage.sprite = value ? musicEnableSprite : musicDisableSprite;
        }
    }

    public   override bool authenticationEnable  {
      set {
        authenticationImage.sprite = value ? authenticationEnableSprite : authenticationDisableSprite;
      }
    }

    #endregion

    #region IShowHideView

    public   override void HideView() {
      animator.SetBool (showSettingsHash, false);
      // Raised right after the bool is set, while the hide animation may still be playing.
      ViewHidedEvent();
    }

    public   override void ShowView() {

      animator.SetBool (showSettingsHash, true);
      ViewShownEvent();
    }

    #endregion

    #region UnityEvent Commands

    /// <summary>
    /// These callbacks only notify listeners and do not flip the icons; icons change only through
    /// the setters above.
    /// </summary>
    public   void MusicChangeCallback() {
      MusicChangeEvent();
    }

    public   void EffectsChangeCallback() {
      EffectsChangeEvent();
    }

    public   void AuthenticationChangeCallback() {
      AuthenticationChangeEvent();

    }

    #endregion

    #region Other

    private void Update() {

      // The animator bool doubles as the is-shown flag, so Escape closes only an open panel.
      if (animator.GetBool (showSettingsHash) && Input.GetKeyUp (KeyCode.Escape)) {
        HideView();
      }
    }

    #endregion
  }
}
