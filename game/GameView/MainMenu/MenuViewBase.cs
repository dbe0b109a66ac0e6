namespace GameView.MainMenu {
  using System;

  using UnityEngine;

  /// <summary>
  /// Menu with a level list that can be shown or hidden, and input that can be locked.
  /// </summary>
  public abstract class MenuViewBase : GameViewBase, ILockableView {

    #region API

    /// <summary>
    /// True asks to show the levels, false to hide them.
    /// </summary>
    public   abstract event Action<bool>  ShowLevelsEvent;

    /// \brief Show all levels in game
    public   abstract void ShowLevels();

    /// \brief Hide levels
    public   abstract void HideLevels();

    public   abstract bool viewInputEnable  {get; set;}

    #endregion

    #region Properties

    #endregion
  }
}
