// Part of the Unity engine stand-in: stands in for the audio device (AudioClip, AudioSource,
// AudioMixerGroup) and AnimationCurve/Keyframe; nothing is heard.
using System;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// A silent, named sound.
    /// </summary>
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Unity gives AudioClip no public constructor and makes clips through AudioClip.Create;
        /// here a clip is built directly from its name.
        /// </summary>
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A player of clips that remembers what it was told.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float currentVolume = 1;
        private bool playing;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public float volume
        {
            get { return currentVolume; }
            set { currentVolume = value < 0 ? 0 : value > 1 ? 1 : value; }
        }

        /// <summary>Played with a clip and not stopped since.</summary>
        public bool isPlaying
        {
            // Unlike Unity, where an unlooped clip stops playing at its end, this stays true until
            // Stop, as no clip time passes here.
            get { return playing && clip != null; }
        }

        /// <summary>Host: the clip of the last PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            lastOneShot = clip;
        }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            AudioSource audio = (AudioSource)source;
            clip = audio.clip;
            loop = audio.loop;
            mute = audio.mute;
            currentVolume = audio.currentVolume;
            outputAudioMixerGroup = audio.outputAudioMixerGroup;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        [SerializeField]
        private float keyTime;
        [SerializeField]
        private float keyValue;

        public Keyframe(float time, float value)
        {
            keyTime = time;
            keyValue = value;
        }

        public float time
        {
            get { return keyTime; }
        }

        public float value
        {
            get { return keyValue; }
        }
    }

    /// <summary>
    /// Values over time: linear between keys, held at the ends.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        private Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (keys ?? new Keyframe[0]).OrderBy(x => x.time).ToArray();
        }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe from = keys[i - 1];
                Keyframe to = keys[i];
                if (time <= to.time)
                {
                    float span = to.time - from.time;
                    if (span <= 0)
                    {
                        return to.value;
                    }
                    // Straight-line blending between neighbouring keys, unlike Unity, which shapes
                    // each segment with the keys' tangents.
                    return from.value + (to.value - from.value) * (time - from.time) / span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// A mixer output, only passed around.
    /// </summary>
    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup()
        {
        }
    }
}
