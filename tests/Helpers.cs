using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Localization.Stub;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the host program as a player would: one process a scenario, a command script on stdin.
    /// </summary>
    static class GameRun
    {
        public static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs Game.exe in dir with the commands (and an optional scene name); returns what it printed.</summary>
        public static string Play(string dir, string scene, params string[] commands)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Game.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + scene)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = new System.Text.UTF8Encoding(false),
                WorkingDirectory = dir
            };
            info.EnvironmentVariables["LANG"] = "en_US.UTF-8";
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(string.Join("\n", commands) + "\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the game did not end");
                return output;
            }
        }

        public static string PlayInNewDir(params string[] commands)
        {
            return Play(NewDir(), string.Empty, commands);
        }

        /// <summary>The last screen line of the object with that name, empty when none.</summary>
        public static string Line(string output, string name)
        {
            return output.Split('\n').LastOrDefault(x => x.StartsWith(name + " ")) ?? string.Empty;
        }
    }

    /// <summary>
    /// Resets the engine stand-in and the game's singletons between in-process tests, and captures
    /// what the game logs.
    /// </summary>
    static class Engine
    {
        public static void Reset()
        {
            EngineHost.Reset();
            foreach (var type in typeof(Game.GameManager).Assembly.GetTypes().Where(x => !x.IsGenericTypeDefinition))
            {
                for (var t = type.BaseType; t != null; t = t.BaseType)
                {
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ExistComponentSingleton<>))
                    {
                        t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                        t.GetField("noRefState", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
                    }
                }
            }
        }

        /// <summary>Runs the action and returns the lines that it logged.</summary>
        public static string Log(Action action)
        {
            var old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return log.ToString();
        }
    }
}
