/*
 * Defines two ways to change the playing track: with a transition or at once.
 */
using UnityEngine;

namespace StandardAssets.Audio
{
	public abstract class TrackManagerBase : ScriptableObject
	{
		public abstract void SetTrack (AudioClip clip);
		public abstract void SetTrackImmediately (AudioClip clip);
	}
}
