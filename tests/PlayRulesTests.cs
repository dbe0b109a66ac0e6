/*
 * Checks game and puzzle rules in-process by creating ScriptableObject assets and components
 * directly and wiring their private fields with Set. Levels builds two blocks of level prefabs
 * (two levels, then one) for the next-level and transition tests. EndGame links the end-game, menu
 * and preview states. Puzzle builds Level 1's three-vertex puzzle, with idle, hint, move and
 * complete states, and leaves it ready for pushes. Each test resets the engine first, and objects
 * that live in the scene are created inside EngineHost.Build.
 */
using System.Linq;
using System.Reflection;
using Game;
using GameData;
using GameStatistics;
using Hints;
using LevelsSystem;
using LogicModel;
using Presenter.Play;
using Presenter.Play.Tutorial;
using PuzzleMVP;
using StandardAssets.DataContainer;
using StandardAssets.MotionInput;
using StandardAssets.TimeAssets;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules under play and the end of a level.</summary>
    public class PlayRulesTests
    {
        /// <summary>
        /// The view ignores vertex and hint calls, so tests read the puzzle state from the model
        /// instead.
        /// </summary>
        sealed class View : PuzzleViewBase
        {
            public override void SetVertex(int vertexNumber, bool state)
            {
            }

            public override void ShowHint(int vertexNumber)
            {
            }
        }

        /// <summary>Sets fields by name: name, value pairs.</summary>
        static T Set<T>(T target, params object[] fields)
        {
            // Arguments are read in pairs: fields[i] is the field name and fields[i + 1] is its
            // value.
            for (int i = 0; i < fields.Length; i += 2)
            {
                FieldInfo field = null;
                // Walks up the base types until one of them declares the field, because private
                // fields of a base are not returned for a derived type.
                for (var type = target.GetType(); field == null; type = type.BaseType)
                {
                    field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                }
                field.SetValue(target, fields[i + 1]);
            }
            return target;
        }

        static T Asset<T>(params object[] fields) where T : ScriptableObject
        {
            return Set(ScriptableObject.CreateInstance<T>(), fields);
        }

        /// <summary>Two blocks of level prefabs: two levels, then one.</summary>
        static LevelManager Levels(out Level[][] prefabs)
        {
            // Block sizes come from {2, 1}; prefabs[b][i] is level i of block b.
            prefabs = new[] { 2, 1 }.Select(n => Enumerable.Range(0, n)
                .Select(i => EngineHost.CreatePrefab("Level").AddComponent<Level>()).ToArray()).ToArray();
            var blocks = prefabs.Select(x => (LevelBlockBase)Asset<LevelBlock>("levelsList", x.ToList())).ToList();
            // The manager holds a LevelsHolder whose blocksList has one LevelBlock for each prefab
            // array.
            return Asset<LevelManager>("levelsHolder", Asset<LevelsHolder>("blocksList", blocks));
        }

        static EndGameState EndGame(out GameStateBase previewState)
        {
            previewState = Asset<LevelPreviewState>();
            // The same preview state is given to both the menu state and the end state, so tests
            // can check that LoadNextLevel returns it.
            return Asset<EndGameState>("menuState", Asset<MenuState>("levelPreviewState", previewState),
                "levelPreviewState", previewState);
        }

        /// <summary>Level 1's puzzle ({0,1}, {0,1,2}, {1,2}), idle on its new combination 010.</summary>
        static PlayPresenter Puzzle(HintManagerBase hintManager)
        {
            var idle = Asset<Presenter.Play.PlayState>("hintManager", hintManager);
            var move = Asset<MoveState>("playState", idle);
            Set(idle, "moveState", move, "hintState", Asset<Presenter.Play.HintState>("moveState", move));
            // Row v lists the components that vertex v flips: 0 flips {0,1}, 1 flips all three and
            // 2 flips {1,2}.
            var operations = new[] { "110", "111", "011" }
                .Select(x => new BinaryVector(x.Select(c => (BVComponent)(c - '0'))));
            PlayPresenter presenter = null;
            EngineHost.Build(() =>
            {
                var go = new GameObject("Puzzle");
                go.AddComponent<View>();
                var model = Set(go.AddComponent<PuzzleModel>(), "binaryModel",
                    new BinaryModel(operations, null, Asset<DefaultLoopMaximizer>()));
                presenter = Set(go.AddComponent<PlayPresenter>(), "model", model, "resultCalculator", Asset<SimpleResultCalculator>(),
                    "startState", idle, "completeState", Asset<Presenter.Play.CompleteState>("moveState", move));
            });
            // The presenter test shows that MoveMade ends a move; calling it here leaves the new
            // puzzle ready for pushes.
            presenter.NewCombination();
            presenter.MoveMade();
            return presenter;
        }

        static string Where(LevelInfo info)
        {
            return info.blockNumber + "/" + info.levelNumber;
        }

        static string State(PlayPresenter presenter)
        {
            // Index 0 is printed first, as '1' for true and '0' for false.
            return string.Concat(presenter.GetComponent<PuzzleModelBase>().state.Select(x => x ? '1' : '0'));
        }

        [Fact]
        public void GameManagerRefusesAWrongTransitionAndStaysInItsState()
        {
            Engine.Reset();
            // The manager starts in the play state, where StartGame is a wrong transition.
            var play = Asset<Game.PlayState>("pauseState", Asset<PauseState>());
            GameManager manager = null;
            DiscreteMotionBase motion = null;
            EngineHost.Build(() =>
            {
                var go = new GameObject("GameManager");
                motion = go.AddComponent<MousePickMotion>();
                var data = new GameManagerData(Levels(out _), go.AddComponent<TickTimer>(), motion);
                manager = Set(go.AddComponent<GameManager>(), "_state", play, "managerData", data,
                    "hintManager", Asset<TutorialHintManager>());
            });

            var log = Engine.Log(() => manager.StartGame(0, 0));

            Assert.Contains("[Error] Wrong Transition", log);
            // The wrong transition asks the engine to quit, yet the manager keeps working: motion
            // is still enabled and PauseGame still disables it.
            Assert.True(EngineHost.quitRequested);
            Assert.True(motion.enabled);
            manager.PauseGame();
            Assert.False(motion.enabled);
        }

        [Fact]
        public void MousePickIgnoringUIPicksOnAMouseClickWithoutATouch()
        {
            Engine.Reset();
            MotionData picked = null;
            EngineHost.Build(() =>
            {
                new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
                new GameObject("Vertex0").AddComponent<CircleCollider2D>();
                var motion = Set(new GameObject("PickMotion").AddComponent<MousePickMotion>(),
                    "motionCamera", new GameObject("MainCamera").AddComponent<Camera>(), "ignorUI", true);
                motion.MotionCompleteEvent += x => picked = x;
            });
            typeof(Input).GetField("mouseDown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);

            EngineHost.Step();

            // The click picks the only collider, Vertex0.
            Assert.Equal("Vertex0", picked.selectedObject.name);
        }

        [Fact]
        public void EndGameNextLevelStartsTheNextLevelThroughTheMenuAndStartPlayIsWrong()
        {
            Engine.Reset();
            var levels = Levels(out _);
            var end = EndGame(out var previewState);
            var data = new GameManagerData(levels, null, null);
            // Level 1 is the last level of block 0, so the next level is the first level of block
            // 1.
            levels.LoadLevel(0, 1);

            Assert.Same(previewState, end.LoadNextLevel(data));
            Assert.Equal("1/0", Where(levels.currentLevelInfo));

            // From the end state, StartPlay is refused: it returns null and logs the wrong
            // transition.
            var log = Engine.Log(() => Assert.Null(end.StartPlay(data)));

            Assert.Contains("[Error] Wrong Transition", log);
            Assert.True(EngineHost.quitRequested);
        }

        [Fact]
        public void EndGameNextLevelAfterTheLastLevelFailsTheGameWithoutThrowing()
        {
            Engine.Reset();
            var levels = Levels(out _);
            var end = EndGame(out _);
            // Level 0 of block 1 is the last level of the whole layout.
            levels.LoadLevel(1, 0);
            GameStateBase next = end;

            // next starts as the end state, so Assert.Null proves that LoadNextLevel returned
            // null.
            var log = Engine.Log(() => next = end.LoadNextLevel(new GameManagerData(levels, null, null)));

            Assert.Null(next);
            Assert.Contains("[Error] Wrong Transition", log);
        }

        [Fact]
        public void ResultPublisherKeepsTheOldBestOnAWorseScore()
        {
            Engine.Reset();
            var container = ScriptableObject.CreateInstance<LocalDataContainer>();
            container.SetComponent(new GameProgress());
            var publisher = Asset<ResultPublisher>("dataContainer", container, "scoreCalculator", Asset<ComplexCalculator>());
            var level = new GameObject().AddComponent<Level>();
            var info = new LevelInfo(0, 1, Set(level, "_settings", new LevelSettings(10000, 1000f, 10)));

            // The first result sets the best score of 10000; the slower, longer second result does
            // not replace it.
            var best = publisher.PublishResult(info, new PlayResult(11, 14f));
            var worse = publisher.PublishResult(info, new PlayResult(100, 100f));

            Assert.True(best.newBest);
            Assert.False(worse.newBest);
            Assert.Equal(10000, worse.oldScore.score);
            // The stored progress still holds the first score, so a worse result is not written
            // over the best.
            Assert.Equal(10000, container.GetComponent<GameProgress>().GetScore(0, 1).score);
        }

        [Fact]
        public void PresenterRefusesMovesUndoAndHintsWhileAMoveAnimates()
        {
            Engine.Reset();
            var presenter = Puzzle(Asset<TutorialHintManager>());

            // Push 0 starts a move; push 1, the undo and the hint are refused while it runs.
            // Worked: 010 ^ 110 = 100.
            presenter.VertexPush(0);
            presenter.VertexPush(1);
            presenter.UndoMove();
            Assert.Equal(HintResultEnum.HintBusy, presenter.ShowHint());
            Assert.Equal("100", State(presenter));

            // Once the move has ended, push 1 is taken. Worked: 100 ^ 111 = 011.
            presenter.MoveMade();
            presenter.VertexPush(1);
            Assert.Equal("011", State(presenter));
        }

        [Fact]
        public void SecondHintIsBusyWhileOneShowsAndTakesNoHint()
        {
            Engine.Reset();
            var container = ScriptableObject.CreateInstance<LocalDataContainer>();
            container.SetComponent(new HintsDataComponent { hintsNumber = 2 });
            var hintManager = Asset<HintManager>("dataContainer", container);
            var presenter = Puzzle(hintManager);

            // The first hint takes one of the two stored hints; the busy second request takes
            // none, which leaves one.
            Assert.Equal(HintResultEnum.HintSuccess, presenter.ShowHint());
            Assert.Equal(HintResultEnum.HintBusy, presenter.ShowHint());
            Assert.Equal(1u, hintManager.hintsCount);

            // A push is still taken while the hint shows. Worked: 010 ^ 110 = 100.
            presenter.VertexPush(0);
            Assert.Equal("100", State(presenter));
        }

        [Fact]
        public void NextLevelInfoGoesThroughTheBlockThenToTheNextBlockAndIsNullAtTheEnd()
        {
            Engine.Reset();
            var levels = Levels(out var prefabs);
            levels.LoadLevel(0, 0);
            // The level after 0/0 is 0/1, the one after 0/1 is the first level of block 1, and
            // after 1/0 there is none.
            Assert.Equal("0/1", Where(levels.nextLevelInfo));
            levels.LoadLevel(0, 1);
            Assert.Equal("1/0", Where(levels.nextLevelInfo));
            Assert.Same(prefabs[1][0], levels.nextLevelInfo.level);
            levels.LoadLevel(1, 0);
            Assert.Null(levels.nextLevelInfo);
        }
    }
}
