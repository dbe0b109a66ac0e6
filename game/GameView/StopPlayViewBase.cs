/*
 * View for stopped play that can ask to return to the menu or to restart.
 */
using System;

namespace GameView
{
    public abstract class StopPlayViewBase : GameViewBase
    {
        public abstract event Action ReturnToMenuEvent;

        public abstract event Action RestartGameEvent;
    }
}
