/*
 * Drives the main menu. Opening the level list refreshes the previews first, and choosing a level
 * starts the game and hides the menu; play itself begins only when the menu reports it has
 * finished hiding. On return to the menu, the previews are refreshed, the level select moves to
 * the current level's block if there is one, and the menu is shown. Preview states come from the
 * GameProgress component read from the data container.
 */
using System.Linq;
using GameStatistics;
using GameView.MainMenu;
using StandardAssets.Annotations;
using StandardAssets.DataContainer;
using UnityEngine;

namespace Presenter
{
    /// <summary>
    /// Presenter of the main menu and its level select view.
    /// </summary>
    [UsedImplicitly]
    public sealed class MenuPresenter : MonoBehaviour
    {
        [SerializeField] [NotNull] private MenuViewBase menuView;
        [SerializeField] [NotNull] private LevelSelectViewBase levelSelectView;
        [SerializeField] [NotNull] private Game.GameManagerBase gameManager;
        [SerializeField] [NotNull] private LevelsSystem.LevelManagerBase levelManager;
        [SerializeField] [NotNull] private DataConteinerBase dataContainer;

        private void Awake()
        {
            menuView.ShowLevelsEvent += ShowLevelsHandler;
            levelSelectView.StartGameEvent += StartGameHandler;
            // Play starts once the menu has slid away.
            menuView.ViewHidedEvent += gameManager.StartPlay;
            gameManager.ReturnToMenuEvent += ReturnToMenuHandler;
        }

        private void Start()
        {
            // Previews are set once at scene start, then again each time the level list opens or
            // the game returns to the menu.
            RefreshPreviews();
        }

        private void ShowLevelsHandler(bool show)
        {
            if (show)
            {
                RefreshPreviews();
                menuView.ShowLevels();
            }
            else
            {
                menuView.HideLevels();
            }
        }

        private void StartGameHandler(int blockNumber, int levelNumber)
        {
            // The game is set up before the menu hides; play starts later, through ViewHidedEvent.
            gameManager.StartGame(blockNumber, levelNumber);
            menuView.HideView();
        }

        private void ReturnToMenuHandler()
        {
            RefreshPreviews();
            if (levelManager.currentLevelInfo != null)
            {
                levelSelectView.SetBlock(levelManager.currentLevelInfo.blockNumber);
            }

            menuView.ShowView();
        }

        /// <summary>
        /// A scored level shows its stars; the first level and each level after a scored one is
        /// open, the rest closed.
        /// </summary>
        private void RefreshPreviews()
        {
            var progress = dataContainer.GetComponent<GameProgress>();
            var previousScored = true;

            // Sorting by block, then level, makes "previous" the level just before in play order,
            // across block borders too: with (1,1) scored and (1,2) not, (1,2) is open and (1,3)
            // closed.
            foreach (var preview in levelSelectView.levelPreviewsList.OrderBy(x => x.blockNum).ThenBy(x => x.levelNum))
            {
                // Without a GameProgress component no level counts as scored, so only the first
                // preview is open.
                var score = progress == null ? null : progress.GetScore(preview.blockNum, preview.levelNum);
                if (score != null)
                {
                    // The state is offset from CompleteState by the star count, so the enum must
                    // list one state per star count right after CompleteState; two stars gives
                    // CompleteState + 2.
                    preview.previewState = LevelPreviewStateEnum.CompleteState + (int) score.starsComplete;
                }
                else
                {
                    preview.previewState = previousScored ? LevelPreviewStateEnum.OpenState : LevelPreviewStateEnum.CloseState;
                }

                previousScored = score != null;
            }
        }
    }
}
