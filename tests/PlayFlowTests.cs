/*
 * Drives the compiled game end to end: each test starts Game.exe in its own directory, feeds a
 * command script and reads the printed screen lines. Every scenario except the locked-level one
 * starts from saved prefs in which the tutorial is solved; those prefs come from one lazily run
 * playthrough and are copied into each new directory. Screens splits output at each PlayView line
 * so that every `screen` dump is checked on its own. AssertPaused and AssertPlaying read the
 * position, alpha and interactable values of the pause and play views.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    /// <summary>Menu, play, end of level and pause through Game.exe, one process a scenario.</summary>
    public class PlayFlowTests
    {
        // Commands joined by new lines, as stdin takes them.
        const string StartLevelOne = "wait 1\nclick PlayButton\nwait 1\nclick Level1_2Button\nwait 1.5";
        /// <summary>
        /// Taps the three vertices, waiting after each tap and longer at the end; the result checks
        /// show a solve takes three moves.
        /// </summary>
        const string SolveLevelOne = "tap Vertex0\nwait 0.3\ntap Vertex1\nwait 0.3\ntap Vertex2\nwait 1.5";

        /// <summary>Saved data with the tutorial solved, so that Level 1 is open; played once.</summary>
        static readonly Lazy<string> tutorialSolved = new Lazy<string>(() =>
        {
            // Lazy runs this playthrough once for the test process; every test that uses SavedDir
            // shares its result.
            var dir = NewDir();
            // The start script is changed to open Level1_1, then a tap, an undo and a hint are
            // played before the solving taps.
            Play(dir, string.Empty, StartLevelOne.Replace("Level1_2", "Level1_1"), "tap Vertex0\nwait 0.3",
                "click UndoButton\nwait 0.3\nclick HintButton\nwait 0.3", SolveLevelOne);
            // The game writes its prefs to PlayerPrefs.txt in its working directory; Play has
            // already waited for the process to exit.
            return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt"));
        });

        static string SavedDir()
        {
            var dir = NewDir();
            // Each test gets its own copy, so anything the test saves leaves the shared text
            // unchanged.
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), tutorialSolved.Value);
            return dir;
        }

        static string PlayLevelOne(string dir, params string[] commands)
        {
            // StartLevelOne opens the menu and clicks Level1_2Button before the test's own
            // commands run.
            return Play(dir, string.Empty, new[] { StartLevelOne }.Concat(commands).ToArray());
        }

        /// <summary>What each `screen` printed, in order (each starts with the play view's line).</summary>
        static string[] Screens(string output)
        {
            // The lookahead split keeps each PlayView line at the start of its piece; Skip(1)
            // drops the output printed before the first screen.
            return Regex.Split(output, "(?m)^(?=PlayView )").Skip(1).ToArray();
        }

        static void AssertPaused(string screen)
        {
            Assert.Contains("x=0 alpha=1 interactable=True", Line(screen, "PauseView"));
            Assert.Contains("interactable=False", Line(screen, "PlayView"));
        }

        static void AssertPlaying(string screen)
        {
            Assert.Contains("alpha=0", Line(screen, "PauseView"));
            Assert.Contains("interactable=True", Line(screen, "PlayView"));
        }

        [Fact]
        public void SolvedLevelShowsItsResultAndItsStarsAndOpensTheNextLevelAfterARestart()
        {
            var dir = SavedDir();
            // The first screen is the level result and the second is the menu after EndMenuButton;
            // a new process in the same directory then shows what was saved.
            var screens = Screens(PlayLevelOne(dir, SolveLevelOne, "screen", "click EndMenuButton", "wait 1.5", "screen"));
            var again = Play(dir, string.Empty, "wait 1", "click PlayButton", "wait 1", "screen");

            Assert.Contains("text=\"10000\"", Line(screens[0], "ScoreText"));
            Assert.Contains("text=\"3\"", Line(screens[0], "MovesText"));
            // The elapsed time may print as one or two seconds, depending on timing.
            Assert.Matches("text=\"00:0[12]\"", Line(screens[0], "TimeText"));
            Assert.Contains("image=FullStar", Line(screens[0], "StarImage"));
            Assert.EndsWith(" button", Line(screens[0], "NextLevelButton"));
            // The menu right after the level and the menu in a fresh process must match, which
            // shows that the progress was saved to disk.
            foreach (var menu in new[] { screens[1], again })
            {
                Assert.Contains("x=-800 alpha=1", Line(menu, "MainView"));
                Assert.Contains("color=green", Line(menu, "Level1_1"));
                Assert.Contains("x=100 image=FullStar color=green", Line(menu, "Star"));
                Assert.Contains("color=black", Line(menu, "Level1_3"));
                Assert.Contains("color=grey", Line(menu, "Level2_1"));
            }
        }

        [Fact]
        public void LockedLevelIgnoresClicks()
        {
            var output = PlayInNewDir(StartLevelOne, "screen");

            Assert.Contains("color=grey", Line(output, "Level1_2"));
            Assert.Contains("x=-800 alpha=1", Line(output, "MainView"));
            // No Vertex0 line means that no level was loaded by the click.
            Assert.Equal(string.Empty, Line(output, "Vertex0"));
        }

        [Fact]
        public void UndoRestoresTheVertexAndCountsAsAMove()
        {
            var screens = Screens(PlayLevelOne(SavedDir(), "tap Vertex0", "wait 0.3", "click UndoButton", "wait 0.3",
                "screen", SolveLevelOne, "screen"));

            // After a tap and its undo the vertices show the same states that the restart test
            // finds at the start of the level.
            Assert.Contains("ActiveState=False", Line(screens[0], "Vertex0"));
            Assert.Contains("ActiveState=True", Line(screens[0], "Vertex1"));
            // Five moves: the tap, the undo and the three solving taps.
            Assert.Contains("text=\"5\"", Line(screens[1], "MovesText"));
        }

        [Fact]
        public void PauseButtonEscapeAndApplicationPauseStopPlayUntilResumed()
        {
            // Six screens: paused by button, resumed, paused by Escape, resumed by Escape, paused
            // by the application pause, and finally resumed with a tap.
            var screens = Screens(PlayLevelOne(SavedDir(),
                "click PauseButton", "wait 1", "tap Vertex0", "wait 2", "screen",
                "click ResumeButton", "wait 1", "screen",
                "key Escape", "wait 1", "screen",
                "key Escape", "wait 1", "screen",
                "pause", "wait 1", "screen",
                "resume", "click ResumeButton", "wait 1", "tap Vertex0", "wait 0.3", "screen"));

            AssertPaused(screens[0]);
            // The tap made while paused changed nothing, and the timer reads 0 or 1 second, so the
            // time spent paused was not counted.
            Assert.Contains("ActiveState=False", Line(screens[0], "Vertex0"));
            Assert.Matches("text=\"0:[01]\"", Line(screens[0], "TimerText"));
            AssertPlaying(screens[1]);
            AssertPaused(screens[2]);
            AssertPlaying(screens[3]);
            // An application pause also opens the pause view; the script needs both "resume" and a
            // ResumeButton click before play goes on.
            AssertPaused(screens[4]);
            AssertPlaying(screens[5]);
            // After resuming, a tap reaches Vertex0 again.
            Assert.Contains("ActiveState=True", Line(screens[5], "Vertex0"));
        }

        [Fact]
        public void PauseRestartStartsTheLevelAgain()
        {
            // A tap and 2.3 seconds of play come before the restart, so the next checks show that
            // both the move and the time are reset.
            var screens = Screens(PlayLevelOne(SavedDir(), "tap Vertex0", "wait 2.3", "click PauseButton", "wait 1",
                "click PauseRestartButton", "wait 1.5", "screen", SolveLevelOne, "screen"));

            AssertPlaying(screens[0]);
            Assert.Contains("ActiveState=False", Line(screens[0], "Vertex0"));
            Assert.Contains("ActiveState=True", Line(screens[0], "Vertex1"));
            Assert.Matches("text=\"0:[01]\"", Line(screens[0], "TimerText"));
            // Three moves after the restart show that the earlier tap was not carried over.
            Assert.Contains("text=\"3\"", Line(screens[1], "MovesText"));
        }

        [Fact]
        public void PauseMenuReturnsToTheLevelsFromWhereALevelStartsAgain()
        {
            var screens = Screens(PlayLevelOne(SavedDir(), "tap Vertex0", "wait 0.3", "click PauseButton", "wait 1",
                "click PauseMenuButton", "wait 1.5", "screen", "click Level1_2Button", "wait 1.5", "screen"));

            // PauseMenuButton brings the main view back in front, with the pause view hidden.
            Assert.Contains("x=-800 alpha=1 interactable=True", Line(screens[0], "MainView"));
            Assert.Contains("alpha=0", Line(screens[0], "PauseView"));
            AssertPlaying(screens[1]);
            Assert.Contains("ActiveState=False", Line(screens[1], "Vertex0"));
        }

        [Fact]
        public void NextLevelStartsLevelTwo()
        {
            var output = PlayLevelOne(SavedDir(), SolveLevelOne, "click NextLevelButton", "wait 2", "screen");

            AssertPlaying(output);
            // Level 2 has four vertices, all active and none complete.
            Assert.All(new[] { "Vertex0", "Vertex1", "Vertex2", "Vertex3" },
                x => Assert.Contains("ActiveState=True CompleteState=False", Line(output, x)));
        }
    }
}
