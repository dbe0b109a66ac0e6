using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandardAssets.AI;
using StandardAssets.InitSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AssetsTests
    {
        [Fact]
        public void LibraryExampleMovesPicksPlaysAndLoadsTheGame()
        {
            var output = GameRun.Play(GameRun.NewDir(), "AssetsScene",
                "wait 1", "tap Target", "screen", "click LoadButton", "wait 1", "screen");

            var expected = new[]
            {
                "[Log] mover: brake at velocity (3.0, 0.0)", "[Log] mover: stopped", "[Log] picked Target",
                "AudioSourceProxy x=0 clip=ExampleTrack playing=True", "[Log] loading 0", "[Log] loading 0.45",
                "[Log] loading 1", "[Log] loaded True", "\nPlayButton "
            };
            // Each search starts where the previous line was found, so the lines must appear in
            // this order but other output may come between them; "[Log] loading 0" must be found
            // before "[Log] loading 0.45".
            var at = 0;
            foreach (var text in expected)
            {
                at = output.IndexOf(text, at, System.StringComparison.Ordinal);
                Assert.True(at >= 0, "missing in order: " + text + "\n" + output);
            }
            // Beyond the ordered lines, the whole run must log no exception and no error.
            Assert.DoesNotContain("[Exception]", output);
            Assert.DoesNotContain("[Error]", output);
        }

        [Fact]
        public void KinematicMoverAddsOnceFreezesClampsAndStopsWhenDisabled()
        {
            Engine.Reset();
            var mover = Mover(RigidbodyType2D.Kinematic, 1);
            mover.maxVelocity = 5;

            mover.AddVelocity(new Vector2(1, 2));
            mover.AddVelocity(new Vector2(1, 0));
            // Two steps still give (2, 2): the additions (1, 2) and (1, 0) are summed and applied
            // on one step, not again on the next.
            EngineHost.Step();
            EngineHost.Step();
            Assert.Equal(new Vector2(2, 2), mover.velocity);

            mover.freezeX = true;
            EngineHost.Step();
            // With freezeX set, the next step zeroes x, so (2, 2) becomes (0, 2).
            Assert.Equal(new Vector2(0, 2), mover.velocity);

            mover.freezeX = false;
            mover.freezeY = true;
            mover.AddVelocity(new Vector2(6, 0));
            EngineHost.Step();
            // Trace: freezeY zeroes y, x becomes 0 + 6 = 6, and the limit of 5 cuts it to 5,
            // giving (5, 0).
            Assert.Equal(new Vector2(5, 0), mover.velocity);

            mover.freezeY = false;
            mover.velocity = Vector2.zero;
            mover.AddVelocity(new Vector2(6, 8));
            EngineHost.Step();
            // (6, 8) has length 10, so the limit of 5 scales it by one half to (3, 4) and keeps
            // its direction; the float division allows a small error, checked to 4 decimal places.
            Assert.Equal(3, mover.velocity.x, 4);
            Assert.Equal(4, mover.velocity.y, 4);

            mover.enabled = false;
            // Disabling a kinematic mover zeroes its velocity at once, with no step.
            Assert.Equal(Vector2.zero, mover.velocity);
        }

        [Fact]
        public void DynamicMoverGetsAnImpulseOfTheAddedVelocityWhateverItsMass()
        {
            Engine.Reset();
            var mover = Mover(RigidbodyType2D.Dynamic, 4);

            mover.AddVelocity(new Vector2(2, 1));
            EngineHost.Step();
            // With mass 4 the velocity still equals the added (2, 1) and not (0.5, 0.25), so the
            // mass does not shrink the change.
            Assert.Equal(new Vector2(2, 1), mover.velocity);

            mover.enabled = false;
            // Unlike the kinematic case, disabling a dynamic mover leaves its velocity as it was.
            Assert.Equal(new Vector2(2, 1), mover.velocity);
        }

        [Fact]
        public void ZeroSpeedLimitSleepsTheBodyAndARaisedLimitWakesIt()
        {
            Engine.Reset();
            var mover = Mover(RigidbodyType2D.Kinematic, 1);
            var body = mover.GetComponent<Rigidbody2D>();
            mover.velocity = new Vector2(2, 0);
            mover.AddVelocity(new Vector2(1, 0));

            mover.maxVelocity = -3;
            EngineHost.Step();
            // A negative limit is stored as 0, and a zero limit puts the body to sleep and gives
            // zero velocity on the next step, whatever velocity was set or added before.
            Assert.Equal(0, mover.maxVelocity);
            Assert.True(body.IsSleeping());
            Assert.Equal(Vector2.zero, mover.velocity);

            mover.maxVelocity = 1000;
            // A limit above Mover2DBase.MaxMaxVelocity is stored as that maximum, and raising the
            // limit wakes the body at once, before any step.
            Assert.Equal(Mover2DBase.MaxMaxVelocity, mover.maxVelocity);
            Assert.False(body.IsSleeping());
            EngineHost.Step();
            // The (1, 0) added before the zero-limit step was used up on that step and does not
            // come back.
            Assert.Equal(Vector2.zero, mover.velocity);
        }

        [Fact]
        public void MachineKeepsAStateUntilOneIsReturnedThenExitsItBeforeEnteringTheNext()
        {
            Engine.Reset();
            // B is made first because A's next must already point to it; B's next is null.
            var second = State("B", null);
            var first = State("A", second);
            Machine machine = null;
            EngineHost.Build(() =>
            {
                machine = new GameObject("Machine").AddComponent<Machine>();
                // GetField is asked of the generic base type, since Type.GetField does not return
                // a base class's private fields through the derived type Machine.
                typeof(BehaviourSM<Probe, List<string>>).GetField("startState", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(machine, first);
            });

            EngineHost.Step();
            EngineHost.Step();
            EngineHost.Step();

            // Trace: step 1 updates A, which returns B, so A is exited and B entered in that
            // order; steps 2 and 3 update B, which returns null, so B stays. The log shows no
            // "enter A", so the start state gets no enter call.
            Assert.Equal(new[] { "update A", "exit A", "enter B", "update B", "update B" }, machine.log);
        }

        [Fact]
        public void MachineWithoutStartStateFailsTheGame()
        {
            Engine.Reset();

            var log = Engine.Log(() => EngineHost.Build(() => new GameObject("Machine").AddComponent<Machine>()));

            Assert.Contains("[Error] Null startState ref", log);
            // A missing start state both logs the error and asks the host to quit.
            Assert.True(EngineHost.quitRequested);
        }

        [Fact]
        public void LoaderReachesFullProgressAndCompletesBeforeTheSceneIsActivated()
        {
            Engine.Reset();
            EngineHost.RegisterScene("First", () => new GameObject("Old"));
            // Scenes get indexes in the order they are registered: First is 0 and Second is 1, so
            // Loader(1) below loads Second.
            EngineHost.RegisterScene("Second", () => new GameObject("New"));
            EngineHost.LoadScene("First");
            var loader = Loader(1);
            var seen = new List<string>();
            loader.ProgressChangedEvent += x => seen.Add(x < 1 ? "loading" : "ready");
            loader.InitCompleteEvent += x => seen.Add("done " + x + (Live("New") ? " in New" : " in Old"));

            loader.Init();
            for (var i = 0; i < 10; i++)
            {
                EngineHost.Step();
            }

            Assert.Equal("loading", seen[0]);
            // Progress is below 1 at first, reaches 1 exactly once, and completion comes with true
            // while Old is still live and New is not yet, so the loader finishes before the scene
            // is switched.
            Assert.Equal(new[] { "ready", "done True in Old" }, seen.Skip(seen.Count - 2));
            Assert.Single(seen, "ready");
            Assert.True(Live("New"));
            // After ten steps Second has replaced First: New is live and Old is gone.
            Assert.False(Live("Old"));
        }

        [Fact]
        public void LoaderReportsAMissingSceneAndFailsTheGameWhenCalledWhileBusy()
        {
            Engine.Reset();
            EngineHost.RegisterScene("First", () => new GameObject("Old"));
            var results = new List<bool>();
            var missing = Loader(5);
            missing.InitCompleteEvent += results.Add;
            // Index 5 was never registered, so Init reports false once; Engine.Log captures the
            // output it logs.
            Engine.Log(missing.Init);
            Assert.Equal(new[] { false }, results);

            var loader = Loader(0);
            loader.Init();
            for (var i = 0; i < 10; i++)
            {
                EngineHost.Step();
            }
            var again = Engine.Log(loader.Init);
            // Once the earlier load has had ten steps, Init may be called again with no error and
            // no quit.
            Assert.DoesNotContain("[Error]", again);
            Assert.False(EngineHost.quitRequested);

            // This call comes right after the previous Init, whose load has not had a step yet, so
            // the loader is still busy, logs an error and asks the host to quit.
            var busy = Engine.Log(loader.Init);
            Assert.Contains("[Error] Loader is Busy", busy);
            Assert.True(EngineHost.quitRequested);
        }

        static PhysicsMover2D Mover(RigidbodyType2D type, float mass)
        {
            var go = new GameObject("Mover");
            var body = go.AddComponent<Rigidbody2D>();
            body.bodyType = type;
            body.mass = mass;
            return go.AddComponent<PhysicsMover2D>();
        }

        static SceneLoader Loader(int sceneId)
        {
            var loader = ScriptableObject.CreateInstance<SceneLoader>();
            // sceneId is private, so it is set by reflection; it is the index of a registered
            // scene.
            typeof(SceneLoader).GetField("sceneId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, sceneId);
            return loader;
        }

        static Probe State(string label, Probe next)
        {
            var state = ScriptableObject.CreateInstance<Probe>();
            state.label = label;
            state.next = next;
            return state;
        }

        static bool Live(string name)
        {
            // A name counts as live when any object in EngineHost.liveObjects has it.
            return EngineHost.liveObjects.Any(x => x.name == name);
        }

        /// <summary>Records its enters, exits and updates in the machine's log; its update returns next.</summary>
        sealed class Probe : BehaviourState<List<string>>
        {
            public string label;
            public Probe next;

            public override void OnEnter(List<string> log)
            {
                log.Add("enter " + label);
            }

            public override void OnExit(List<string> log)
            {
                log.Add("exit " + label);
            }

            public override BehaviourState<List<string>> OnUpdate(List<string> log)
            {
                log.Add("update " + label);
                // A null next keeps the machine in this state; a state returned here is exited and
                // entered as the machine test traces.
                return next;
            }
        }

        sealed class Machine : BehaviourSM<Probe, List<string>>
        {
            public readonly List<string> log = new List<string>();

            /// <summary>
            /// The machine hands this list to each state's callbacks, so every state writes into
            /// the same log the tests read.
            /// </summary>
            protected override List<string> data
            {
                get { return log; }
            }
        }
    }
}
