namespace GameView {

  using System;

  /// \ingroup MVP_Base
  public abstract class PauseViewBase : StopPlayViewBase {



    /// \ingroup API
    public   abstract event Action ResumeGameEvent;

    }

}
