/*
 * Lazily creates one AudioSource on a new game object that is routed to the configured mixer group
 * and kept across scene loads; if that object is destroyed, the next access builds a new one.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace StandardAssets.Audio
{
	[CreateAssetMenu(menuName = "StandardAssets/Audio/AudioSourceProxy")]
	sealed class AudioSourceProxy : ScriptableObject
	{
		[SerializeField]
		private AudioMixerGroup mixerGroup;

		private AudioSource _source;

		public AudioSource source
		{
			get
			{
				if (!_source)
				{
					_source = new GameObject("AudioSourceProxy").AddComponent<AudioSource>();
					_source.outputAudioMixerGroup = mixerGroup;
					DontDestroyOnLoad (_source.gameObject);
				}
				
				return _source;
			}
		}
	}
}
