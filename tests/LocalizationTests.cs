/*
 * Checks the localization singleton: which culture it starts on, how a requested culture falls
 * back to its parent and then to the default pack, how a second instance is handled, and what a
 * missing key yields. Each test builds a fresh LocalizationSystem on a reset engine, so that
 * system is the singleton instance the tests compare against.
 */
using System.Globalization;
using System.Linq;
using Localization;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LocalizationTests
    {
        readonly LocalizationSystem system;

        public LocalizationTests()
        {
            Engine.Reset();
            system = new GameObject("LocalizationSystem").AddComponent<LocalizationSystem>();
        }

        [Fact]
        public void StartsOnTheDefaultPackAndFindsThePacks()
        {
            Assert.Same(system, LocalizationSystemBase.instance);
            Assert.Equal(CultureInfo.InvariantCulture, system.currentCulture);
            Assert.Equal("Play", system.GetString("Play"));
            // The empty name is the invariant culture's default pack; "ru" is the only other pack
            // found.
            Assert.Equal(new[] { "", "ru" }, system.avalibleCultures.Select(x => x.Name).OrderBy(x => x));
        }

        [Fact]
        public void ACultureFallsBackToItsParentPack()
        {
            LocalizationSystemBase changed = null;
            system.CultureChangedEvent += x => changed = x;

            // The fallback is logged during the setter, so the assignment runs inside Log to
            // capture it.
            var log = Engine.Log(() => system.currentCulture = new CultureInfo("ru-RU"));

            Assert.Contains("ru-RU try Parent => ru", log);
            Assert.Equal("ru", system.currentCulture.Name);
            Assert.Equal("Играть", system.GetString("Play"));
            Assert.Same(system, changed);
        }

        [Fact]
        public void ACultureWithoutPacksFallsBackToTheDefaultPack()
        {
            // Switching to ru first shows that fr-FR moves off that pack instead of staying on it.
            system.currentCulture = new CultureInfo("ru");
            var log = Engine.Log(() => system.currentCulture = new CultureInfo("fr-FR"));

            Assert.Equal(CultureInfo.InvariantCulture, system.currentCulture);
            Assert.Equal("Play", system.GetString("Play"));
            Assert.Contains("fr-FR try Parent => fr", log);
            // Falling back to the default pack is logged as a step, not as an error.
            Assert.DoesNotContain("[Error]", log);
        }

        [Fact]
        public void ASecondSystemFromAReloadedSceneLeavesTheFirstInPlace()
        {
            var log = Engine.Log(() =>
            {
                Object.Destroy(new GameObject("LocalizationSystem").AddComponent<LocalizationSystem>().gameObject);
                EngineHost.Step();
            });

            Assert.Contains("Multiple ref to ExistComponentSingleton", log);
            Assert.Same(system, LocalizationSystemBase.instance);
            Assert.Equal("Play", LocalizationSystemBase.instance.GetString("Play"));
        }

        [Fact]
        public void AMissingKeyGivesNullAndLogsAnError()
        {
            string value = "set";
            // value starts non-null, so Assert.Null proves the call itself returned null.
            var log = Engine.Log(() => value = system.GetString("NoSuchKey"));

            Assert.Null(value);
            Assert.StartsWith("[Error]", log);
            Assert.Contains("NoSuchKey", log);
        }
    }
}
