/*
 * Checks the puzzle game's tutorial in two ways: whole-game runs that drive scenes through GameRun
 * scripts and read the printed screens, and unit checks that put each tutorial state in front of
 * fakes. The fakes log every call they get into one shared static list, so a test can compare, in
 * order, what a state passed on to the presenter, the puzzle view or the proxy. State<T> builds a
 * state with its private fields set by reflection, and Calls isolates the log of a single action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameStatistics;
using GameView;
using Localization;
using Presenter.Play;
using Presenter.Play.Tutorial;
using PuzzleMVP;
using StandardAssets.TimeAssets;
using UnityEngine;
using Xunit;
using Hint = Presenter.Play.HintResultEnum;

namespace Tests
{
    public class TutorialTests
    {
        // What the fakes were asked, in order.
        static readonly List<string> calls = new List<string>();

        class FixedText : StringLocalizatorBase
        {
            /// <summary>
            /// Every state built by State&lt;T&gt; shows this text, so a test can confirm
            /// TransitionIn by the view's message being "step".
            /// </summary>
            public override string localizedString => "step";
        }

        class FakeView : TutorialViewBase
        {
            /// <summary>
            /// Each field keeps the last value a state set; null means the setter never ran, which
            /// the NoBlockingHintState test relies on for the message.
            /// </summary>
            public string message;
            public bool? hint;
            public bool? undo;

            public override string messageText { set { message = value; } }
            public override bool hintHighlight { set { hint = value; } }
            public override bool undoMoveHighlight { set { undo = value; } }
        }

        class FakePuzzleView : PuzzleViewBase
        {
            public override void SetVertex(int vertexNumber, bool state) => calls.Add("set");
            /// <summary>
            /// Logs the vertex number, so a test can check which vertex a state pointed at.
            /// </summary>
            public override void ShowHint(int vertexNumber) => calls.Add("view hint " + vertexNumber);
        }

        class FakePresenter : PlayPresenterBase, IPlayViewEvents
        {
            /// <summary>
            /// Returned by ShowHint; tests set it through the proxy before asking for a hint.
            /// </summary>
            public Hint hintResult;

            /// <summary>
            /// The events accept and drop handlers, because no test raises them.
            /// </summary>
            public override event Action<PlayResult> LevelCompleteEvent { add { } remove { } }
            public override event Action PuzzleCompleteEvent { add { } remove { } }
            public override TickTimerBase playTimer { get; set; }

            public override void NewCombination() => calls.Add("new");
            public override Hint ShowHint() => Called("hint", hintResult);
            public override void UndoMove() => calls.Add("undo");
            public void VertexPush(int vertexNum) => calls.Add("push " + vertexNum);
            public void MoveMade() => calls.Add("moveMade");
            public void PuzzleComplete() => calls.Add("complete");
        }

        class FakeProxy : ITutorialProxy
        {
            readonly FakePresenter presenter = new GameObject().AddComponent<FakePresenter>();
            public readonly FakeView view = new GameObject().AddComponent<FakeView>();
            TutorialStateBase state;

            public FakeProxy()
            {
                // The puzzle view sits on the presenter's own GameObject; the MakeMoveState test
                // expects a state's hint to land here as "view hint 2".
                presenter.gameObject.AddComponent<FakePuzzleView>();
            }

            public TutorialStateBase tutorialState
            {
                get { return state; }
                // Logs "state " plus the new state's name, which Named sets to "next" or "first",
                // and stores the state without calling its TransitionIn, so a test sees only the
                // switch.
                set { state = Called("state " + value.name, value); }
            }

            public PlayPresenterBase playPresenter => presenter;
            public TutorialViewBase tutorialView => view;
            public IPlayViewEvents iPlayViewEvents => presenter;
            public Hint hintResult { set { presenter.hintResult = value; } }
        }

        public TutorialTests()
        {
            // xUnit makes a new instance for each test, so the engine and the shared log are reset
            // before every fact.
            Engine.Reset();
            calls.Clear();
        }

        static TutorialStateBase Named(string name)
        {
            // Only the name matters: these objects are targets for the proxy's log and are never
            // run.
            var state = ScriptableObject.CreateInstance<NoBlockingHintState>();
            state.name = name;
            return state;
        }

        /// <summary>A state with the serialized fields it has set; target vertex 2.</summary>
        static T State<T>() where T : TutorialStateBase
        {
            var state = ScriptableObject.CreateInstance<T>();
            // Pairs of private field name and value, read two at a time below.
            var values = new object[]
            {
                "stringLocalizer", ScriptableObject.CreateInstance<FixedText>(), "nextState", Named("next"),
                "firstState", Named("first"), "targetVertexNum", 2
            };
            for (int i = 0; i < values.Length; i += 2)
            {
                // The null-conditional call skips any name that reflection does not find on T, so
                // one list serves every state type and a missing field keeps its default.
                typeof(T).GetField((string)values[i], BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(state, values[i + 1]);
            }
            return state;
        }

        static T Called<T>(string call, T result)
        {
            // Lets an expression-bodied member log its call and return its result in one step.
            calls.Add(call);
            return result;
        }

        // The calls that the action made.
        static string[] Calls(Action action)
        {
            // Cleared first so that only the calls made by this action are returned.
            calls.Clear();
            action();
            return calls.ToArray();
        }

        /// <summary>The printed screens, each from its line that starts with marker.</summary>
        static string[] Screens(string output, string marker)
        {
            // The marker is cut out and the text before the first marker is dropped; for example
            // "x\nPlayView a\nPlayView b" gives { "a", "b" }.
            return output.Split(new[] { "\n" + marker }, StringSplitOptions.None).Skip(1).ToArray();
        }

        [Fact]
        public void TutorialLeadsStepByStepToTheEndView()
        {
            // The script has seven "screen" commands, so seven screens are expected in order.
            var output = GameRun.PlayInNewDir("wait 1", "click PlayButton", "wait 1", "click Level1_1Button", "wait 1", "screen",
                "tap Vertex0", "wait 0.3", "screen", "click UndoButton", "wait 0.3", "screen", "click HintButton", "wait 0.3", "screen",
                "tap Vertex0", "wait 0.3", "screen", "tap Vertex1", "wait 0.3", "screen", "tap Vertex2", "wait 1", "screen");
            var screens = Screens(output, "PlayView ");

            // The message is the text between the first pair of quotes on the TutorialMessage
            // line; ElementAtOrDefault yields null when the line has no quote.
            Assert.Equal(new[]
            {
                "Tap the glowing vertex", "Press Undo to take the move back", "Press Hint to see a good move",
                "Now make a move yourself", "Now make a move yourself", "Turn every vertex off to finish",
                "Turn every vertex off to finish"
            }, screens.Select(x => GameRun.Line(x, "TutorialMessage").Split('"').ElementAtOrDefault(1)));
            // On the first screen, before any move, Vertex0 is shown glowing as the hinted vertex.
            Assert.Contains("HintState=True", GameRun.Line(screens[0], "Vertex0"));
            Assert.Contains(" text=\"Hint\"", GameRun.Line(screens[2], "TutorialHintText"));
            // After the last tap the end view is fully visible.
            Assert.Contains("alpha=1", GameRun.Line(screens[6], "EndGameView"));
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void DebugSceneButtonsDriveThePuzzleUntilExit()
        {
            var output = GameRun.Play(GameRun.NewDir(), "PuzzleScene", "wait 1", "screen",
                "click NewCombinationButton", "wait 0.5", "screen", "click ShowHintButton", "wait 0.3",
                "click UndoMoveButton", "wait 0.3", "screen", "click ExitButton", "screen");
            // The leading newline lets a Vertex0 line at the very start of the output count as a
            // split point. After ExitButton the fourth screen prints no Vertex0 line, so only
            // three pieces remain.
            var screens = Screens("\n" + output, "Vertex0 ");

            Assert.Equal(3, screens.Length);
            Assert.DoesNotContain("ActiveState=True", screens[0]);
            Assert.Contains("ActiveState=True", GameRun.Line(screens[1], "Vertex1"));
            Assert.Contains("HintState=True", screens[2]);
            Assert.Contains("ActiveState=True", GameRun.Line(screens[2], "Vertex1"));
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void MakeMoveStateLetsOnlyTheTargetVertexThrough()
        {
            var proxy = new FakeProxy();
            var state = State<MakeMoveState>();
            state.TransitionIn(proxy);

            // TransitionIn shows the text and turns both highlights off.
            Assert.Equal(new[] { "step", "False", "False" }, new[] { proxy.view.message, proxy.view.hint.ToString(), proxy.view.undo.ToString() });
            // A push on a vertex other than the target, an undo and a hint are all swallowed, and
            // the hint reports busy.
            Assert.Empty(Calls(() =>
            {
                state.VertexPush(proxy, 1);
                state.UndoMove(proxy);
                Assert.Equal(Hint.HintBusy, state.ShowHint(proxy));
            }));
            // A move without the target vertex pushed does not advance; it points the puzzle view
            // at target vertex 2.
            Assert.Equal(new[] { "view hint 2" }, Calls(() => state.MoveMade(proxy)));
            Assert.Equal(new[] { "push 2" }, Calls(() => state.VertexPush(proxy, 2)));
            // A new combination is passed on, and the MoveMade that follows only hints again, so
            // the earlier push of vertex 2 no longer counts.
            Assert.Equal(new[] { "new" }, Calls(() => state.NewCombination(proxy)));
            Assert.Equal(new[] { "view hint 2" }, Calls(() => state.MoveMade(proxy)));
            state.VertexPush(proxy, 2);
            // Only a MoveMade after pushing the target moves on to the next state.
            Assert.Equal(new[] { "state next" }, Calls(() => state.MoveMade(proxy)));
        }

        [Fact]
        public void MoveBackStateForwardsOnlyTheUndo()
        {
            var proxy = new FakeProxy();
            var state = State<MoveBackState>();
            state.TransitionIn(proxy);

            // Here only undo is highlighted, the reverse of the hint state.
            Assert.Equal(new bool?[] { false, true }, new[] { proxy.view.hint, proxy.view.undo });
            Assert.Empty(Calls(() =>
            {
                state.VertexPush(proxy, 0);
                Assert.Equal(Hint.HintBusy, state.ShowHint(proxy));
            }));
            Assert.Equal(new[] { "undo" }, Calls(() => state.UndoMove(proxy)));
            Assert.Equal(new[] { "state next" }, Calls(() => state.MoveMade(proxy)));
            // The switch to the first state is logged before the presenter's new combination.
            Assert.Equal(new[] { "state first", "new" }, Calls(() => state.NewCombination(proxy)));
        }

        [Fact]
        public void HintStateAdvancesOnAHintThatIsNotBusy()
        {
            var proxy = new FakeProxy();
            var state = State<Presenter.Play.Tutorial.HintState>();
            state.TransitionIn(proxy);

            Assert.Equal(new bool?[] { true, false }, new[] { proxy.view.hint, proxy.view.undo });
            Assert.Empty(Calls(() =>
            {
                state.VertexPush(proxy, 0);
                state.UndoMove(proxy);
                state.MoveMade(proxy);
            }));
            proxy.hintResult = Hint.HintBusy;
            // A busy hint is passed to the presenter, but the state stays put.
            Assert.Equal(new[] { "hint" }, Calls(() => Assert.Equal(Hint.HintBusy, state.ShowHint(proxy))));
            proxy.hintResult = Hint.HintFailed;
            // A failed hint still advances, and an error is logged.
            Assert.Contains("[Error]", Engine.Log(() => Assert.Equal(new[] { "hint", "state next" }, Calls(() => state.ShowHint(proxy)))));
            Assert.Equal(new[] { "state first", "new" }, Calls(() => state.NewCombination(proxy)));
        }

        [Fact]
        public void OneMoveStateAbsorbsTheFirstMoveAfterEachNewCombination()
        {
            var proxy = new FakeProxy();
            var state = State<OneMoveState>();
            state.TransitionIn(proxy);
            proxy.hintResult = Hint.HintSuccess;

            Assert.Equal(new[] { "push 1", "hint" }, Calls(() =>
            {
                state.VertexPush(proxy, 1);
                Assert.Equal(Hint.HintSuccess, state.ShowHint(proxy));
            }));
            // The first MoveMade after TransitionIn is absorbed.
            Assert.Empty(Calls(() => state.MoveMade(proxy)));
            Assert.Equal(new[] { "new" }, Calls(() => state.NewCombination(proxy)));
            // After the new combination, the first move is absorbed again and the second one
            // advances.
            Assert.Empty(Calls(() => state.MoveMade(proxy)));
            Assert.Equal(new[] { "state next" }, Calls(() => state.MoveMade(proxy)));
        }

        [Fact]
        public void CompleteStatePassesEverythingThroughAndRestartsOnNewCombination()
        {
            var proxy = new FakeProxy();
            var state = State<Presenter.Play.Tutorial.CompleteState>();
            state.TransitionIn(proxy);
            proxy.hintResult = Hint.HintFailed;

            Assert.Equal(new bool?[] { false, false }, new[] { proxy.view.hint, proxy.view.undo });
            // MoveMade adds nothing to the log, so only three calls appear.
            Assert.Equal(new[] { "push 1", "undo", "hint" }, Calls(() =>
            {
                state.VertexPush(proxy, 1);
                state.UndoMove(proxy);
                Assert.Equal(Hint.HintFailed, state.ShowHint(proxy));
                state.MoveMade(proxy);
            }));
            Assert.Equal(new[] { "state first", "new" }, Calls(() => state.NewCombination(proxy)));
        }

        [Fact]
        public void NoBlockingHintStatePassesEverythingThroughAndNeverLeaves()
        {
            var proxy = new FakeProxy();
            var state = State<NoBlockingHintState>();
            state.TransitionIn(proxy);

            // This state never sets a message.
            Assert.Null(proxy.view.message);
            Assert.Equal(new bool?[] { true, false }, new[] { proxy.view.hint, proxy.view.undo });
            proxy.hintResult = Hint.HintFailed;
            // Even a failed hint and MoveMade do not switch state, NewCombination goes to the
            // presenter without a switch to the first state, and the failed hint logs an error.
            Assert.Contains("[Error]", Engine.Log(() => Assert.Equal(new[] { "hint", "push 1", "undo", "new" }, Calls(() =>
            {
                Assert.Equal(Hint.HintFailed, state.ShowHint(proxy));
                state.VertexPush(proxy, 1);
                state.UndoMove(proxy);
                state.MoveMade(proxy);
                state.NewCombination(proxy);
            }))));
        }
    }
}
