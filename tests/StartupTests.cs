using System.IO;
using GameData;
using StandardAssets.DataContainer;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Start-up, settings and language through Game.exe, one process a run.</summary>
    public class StartupTests
    {
        static string Run(string dir, params string[] commands)
        {
            return GameRun.Play(dir, string.Empty, commands);
        }

        /// <summary>The music source's line (the effects source has no clip).</summary>
        static string Music(string output)
        {
            return GameRun.Line(output, "AudioSourceProxy x=0 clip=MainTheme");
        }

        static void Buttons(string output, string music, string effects, string signIn)
        {
            Assert.Contains("image=" + music + " ", GameRun.Line(output, "MusicButton"));
            Assert.Contains("image=" + effects + " ", GameRun.Line(output, "EffectsButton"));
            Assert.Contains("image=" + signIn + " ", GameRun.Line(output, "SignInButton"));
        }

        /// <summary>The GameSettings that the game's data container reads in dir.</summary>
        static GameSettings Saved(string dir)
        {
            var cwd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                Engine.Reset();
                return ScriptableObject.CreateInstance<LocalDataContainer>().GetComponent<GameSettings>();
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                Engine.Reset();
            }
        }

        [Fact]
        public void StartReachesTheMenuWithTheMusicPlaying()
        {
            var output = Run(GameRun.NewDir(), "wait 3", "click SettingsButton", "screen");

            Assert.Equal("AudioSourceProxy x=0 clip=MainTheme playing=True mute=False", Music(output));
            Assert.Equal("PlayButton x=0 button", GameRun.Line(output, "PlayButton"));
            Assert.Equal("PlayButtonLabel x=0 text=\"Play\"", GameRun.Line(output, "PlayButtonLabel"));
            Assert.Contains("alpha=1 interactable=True", GameRun.Line(output, "MainView"));
            Buttons(output, "MusicOn", "EffectsOn", "SignedOut");
            Assert.DoesNotContain("[Error]", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void TogglesChangeTheViewTheSoundAndTheSavedSettings()
        {
            var dir = GameRun.NewDir();
            string[] toggleAndPlay =
            {
                "wait 3", "click SettingsButton", "click MusicButton", "click EffectsButton", "click SignInButton",
                "wait 1", "screen", "click SettingsCloseButton", "click PlayButton", "wait 1", "click Level1_1Button", "wait 3",
                "tap Vertex0", "wait 2", "screen"
            };

            var off = Run(dir, toggleAndPlay);
            Buttons(off, "MusicOff", "EffectsOff", "SignedIn");
            Assert.Contains("playing=True mute=True", Music(off));
            Assert.Contains("Vertex0 x=-2 ActiveState=True", off);
            Assert.DoesNotContain("oneShot=", off);
            var saved = Saved(dir);
            Assert.False(saved.musicEnable);
            Assert.False(saved.effectsEnable);
            Assert.True(saved.authenticationEnable);

            var next = Run(dir, "wait 3", "click SettingsButton", "screen");
            Buttons(next, "MusicOff", "EffectsOff", "SignedIn");
            Assert.Contains("mute=True", Music(next));

            var on = Run(dir, toggleAndPlay);
            Buttons(on, "MusicOn", "EffectsOn", "SignedOut");
            Assert.Contains("playing=True mute=False", Music(on));
            Assert.Equal("AudioSourceProxy x=0 clip=none playing=False mute=False oneShot=Move", GameRun.Line(on, "AudioSourceProxy"));
            saved = Saved(dir);
            Assert.True(saved.musicEnable && saved.effectsEnable);
            Assert.False(saved.authenticationEnable);
        }

        [Fact]
        public void LanguageSwitchRelabelsTheTextsAndPersists()
        {
            var dir = GameRun.NewDir();

            var russian = Run(dir, "wait 3", "click SettingsButton", "click LanguageRightButton", "wait 1", "screen");
            Assert.Contains("text=\"русский\"", GameRun.Line(russian, "LanguageName"));
            Assert.Contains("text=\"Играть\"", GameRun.Line(russian, "PlayButtonLabel"));
            Assert.Contains("text=\"Назад\"", GameRun.Line(russian, "SettingsCloseButtonLabel"));
            Assert.Equal("ru", Saved(dir).currentCulture.Name);

            var next = Run(dir, "wait 3", "click SettingsButton", "screen");
            Assert.Contains("text=\"Играть\"", GameRun.Line(next, "PlayButtonLabel"));
            Assert.Contains("text=\"Музыка\"", GameRun.Line(next, "MusicButtonLabel"));

            var back = Run(dir, "wait 3", "click SettingsButton", "click LanguageLeftButton", "wait 1", "screen");
            Assert.Contains("text=\"English\"", GameRun.Line(back, "LanguageName"));
            Assert.Contains("text=\"Play\"", GameRun.Line(back, "PlayButtonLabel"));
            Assert.Contains("text=\"Music\"", GameRun.Line(back, "MusicButtonLabel"));
            Assert.Equal(string.Empty, Saved(dir).currentCulture.Name);
        }
    }
}
