namespace GameView
{
    /// <summary>
    /// View which input can be enabled or disabled.
    /// </summary>
    public interface ILockableView
    {
        /// <summary>
        /// When false, the view's input is off; PlayScenePresenter switches it per play phase.
        /// </summary>
        bool viewInputEnable { get; set; }
    }
}
