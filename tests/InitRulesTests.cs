/*
 * Checks start-up in-process: a data initializer that brings a container's components to the
 * expected set, and an InitManager that runs its systems one after another. Step stands in for a
 * real system; it records its name in a shared list, reports half progress and then answers with a
 * preset result. Manager builds an InitManager over such steps by writing its private list through
 * reflection. Each test starts from a reset engine and empty PlayerPrefs, so no singleton or saved
 * value carries over from an earlier test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameData;
using GameStatistics;
using InitSystem;
using StandardAssets.DataContainer;
using StandardAssets.InitSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class InitRulesTests
    {
        /// <summary>
        /// A component type that the initializer does not expect, so the test can see it removed
        /// from the container.
        /// </summary>
        [Serializable]
        class Stale : IDataComponent
        {
        }

        /// <summary>Records its calls, reports half done, then answers.</summary>
        class Step : InitializableSystem
        {
            /// <summary>
            /// One list is shared by all steps built for a manager, so its order is the order in
            /// which the manager called them.
            /// </summary>
            public List<string> calls;
            public bool answer = true;
            public override event Action<float> ProgressChangedEvent = delegate { };
            public override event Action<bool> InitCompleteEvent = delegate { };

            /// <summary>
            /// Progress is reported before the answer, so the manager's progress sequence shows how
            /// it scales a step's own progress into that step's share.
            /// </summary>
            public override void Init()
            {
                calls.Add(name);
                ProgressChangedEvent(0.5f);
                InitCompleteEvent(answer);
            }
        }

        /// <summary>
        /// The declaring type is passed in because GetField on a derived type does not return
        /// private fields declared on its base types.
        /// </summary>
        static void Set(object target, Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        public InitRulesTests()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
        }

        [Fact]
        public void GameDataInitAddsMissingDefaultsAndRemovesStaleComponents()
        {
            var container = ScriptableObject.CreateInstance<LocalDataContainer>();
            container.SetComponent(new Stale());
            container.SetComponent(new GameSettings { musicEnable = false });
            var init = ScriptableObject.CreateInstance<GameDataInit>();
            // The field is declared on ComponentsInitializer, so it is looked up there and set on
            // the GameDataInit instance.
            Set(init, typeof(ComponentsInitializer), "dataContainer", container);
            var results = new List<bool>();
            init.InitCompleteEvent += results.Add;

            init.Init();

            Assert.Equal(new[] { true }, results);
            // Sorting by name makes the check independent of the container's order: the three
            // default types are present and Stale is gone.
            Assert.Equal(new[] { typeof(GameProgress), typeof(GameSettings), typeof(HintsDataComponent) },
                container.dataTypes.OrderBy(x => x.Name));
            Assert.Null(container.GetComponent(typeof(Stale)));
            // The settings component that was already there keeps its value, so adding defaults
            // does not overwrite existing components.
            Assert.False(container.GetComponent<GameSettings>().musicEnable);
        }

        static InitManager Manager(List<string> calls, params bool[] answers)
        {
            var manager = ScriptableObject.CreateInstance<InitManager>();
            // Select is lazy; the ToList below creates each step once, named S0, S1 and so on by
            // position.
            var steps = answers.Select((answer, i) =>
            {
                var step = ScriptableObject.CreateInstance<Step>();
                step.name = "S" + i;
                step.calls = calls;
                step.answer = answer;
                return (InitializableSystem)step;
            });
            Set(manager, typeof(InitManager), "systemsList", steps.ToList());
            return manager;
        }

        [Fact]
        public void InitManagerRunsItsSystemsInOrderAndReportsProgress()
        {
            var calls = new List<string>();
            var progress = new List<float>();
            var results = new List<bool>();
            var manager = Manager(calls, true, true);
            manager.ProgressChangedEvent += progress.Add;
            manager.InitCompleteEvent += results.Add;

            manager.Init();

            Assert.Equal(new[] { "S0", "S1" }, calls);
            // Worked: S0 at half gives 0.25, S0 done gives 0.5, S1 at half gives 0.75 and S1 done
            // gives 1, after a starting 0.
            Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f, 1f }, progress);
            Assert.Equal(new[] { true }, results);
        }

        [Fact]
        public void InitManagerStopsOnAFailureAndCanStartAgain()
        {
            var calls = new List<string>();
            var results = new List<bool>();
            var manager = Manager(calls, true, false, true);
            manager.InitCompleteEvent += results.Add;

            manager.Init();
            manager.Init();

            // S1 answers false, so S2 never runs; the second Init starts again from S0 rather than
            // resuming after the failure.
            Assert.Equal(new[] { "S0", "S1", "S0", "S1" }, calls);
            Assert.Equal(new[] { false, false }, results);
            // A failed start-up reports false to listeners without asking the engine to quit.
            Assert.False(EngineHost.quitRequested);
        }
    }
}
