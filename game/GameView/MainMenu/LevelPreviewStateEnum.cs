namespace GameView.MainMenu
{
    /// <summary>
    /// Display state of level preview in main menu.
    /// </summary>
    public enum LevelPreviewStateEnum
    {
        /// <summary>
        /// Explicit values keep each member's number fixed if members are reordered.
        /// </summary>
        CloseState = 0,
        OpenState = 1,
        CompleteState = 2,
        StarState = 3,
        PerfectState = 4,
    }
}
