/*
 * Routes sound effects to an AudioPlayer and the music track to a TrackManagerBase, each behind
 * its own switch. effectsEnable is read on every PlayEffect call, so it gates only effects played
 * later, while PlayTrack reads neither switch.
 */
using Localization.Stub;
using StandardAssets.Audio;
using UnityEngine;

namespace AudioSystem
{
    /// <summary>
    /// Plays the effects and the music track; each can be switched off.
    /// </summary>
    public sealed class SoundManager : ExistComponentSingleton<SoundManager>
    {
        [SerializeField] private AudioPlayer effectsPlayer;
        [SerializeField] private AudioSourceProxy musicSource;
        [SerializeField] private TrackManagerBase trackManager;
        [SerializeField] private AudioClip track;

        private bool _musicEnable = true;

        /// <summary>
        /// While false, effects are not played.
        /// </summary>
        public bool effectsEnable { get; set; } = true;

        public bool musicEnable
        {
            get { return _musicEnable; }
            set
            {
                _musicEnable = value;
                // Only the mute flag changes, so whatever the source plays goes on silently and is
                // heard again when the switch turns back on.
                musicSource.source.mute = !value;
            }
        }

        public void PlayEffect(AudioClip clip)
        {
            if (effectsEnable)
            {
                effectsPlayer.PlayEffect(clip);
            }
        }

        public void PlayTrack()
        {
            trackManager.SetTrack(track);
        }
    }
}
