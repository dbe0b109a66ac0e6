/*
 * Plays a clip once on the shared source held by the assigned proxy, without stopping what that
 * source already plays.
 */
using UnityEngine;

namespace StandardAssets.Audio
{
	[AddComponentMenu("StandardAssets/Audio/AudioPlayer")]
	sealed class AudioPlayer : MonoBehaviour
	{
		[SerializeField]
		private AudioSourceProxy proxy;

		public void PlayEffect (AudioClip clip)
		{
			proxy.source.PlayOneShot(clip);
		}
	}
}
