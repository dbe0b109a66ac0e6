/*
 * Abstract end-of-game view: it shows a level score and result with a new-record flag, raises a
 * next-level event and takes whether a next level is available.
 */
namespace GameView {

  using System;
  using GameStatistics;

  using UnityEngine;

  /// \ingroup MVP_Base
  public abstract class EndGameViewBase : StopPlayViewBase {

    public abstract void ShowScore (LevelScore score, PlayResult result, bool newRecord);

    /// \ingroup API
    public   abstract event Action NextLevelEvent;

    /// \ingroup API
    public   abstract bool nextLevelAvalible  {set;}
  }

}
