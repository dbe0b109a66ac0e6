/*
 * Plays looping music on the proxy's audio source and switches tracks either at once or with a
 * fade. Fades run as coroutines on a helper component attached to the source's object, so every
 * new switch stops a fade in progress. A fade walks the volume curve from progress 0 to 0.5, swaps
 * the clip, then continues from 0.5 to 1.
 */
using System.Collections;
using UnityEngine;

namespace StandardAssets.Audio
{
	[CreateAssetMenu(menuName = "StandardAssets/Audio/TrackManager")]
	sealed class TrackManager : TrackManagerBase
	{
		[SerializeField]
		private AudioSourceProxy sourceProxy;
		[SerializeField]
		private AnimationCurve curve;
		[SerializeField, Range(MinCrossfadeTime, MaxCrossfadeTime)]
		private float crossfadeTime = DefaultCrossfadeTime;

		private const float MinCrossfadeTime = 0.1f;
		private const float DefaultCrossfadeTime = 1;
		private const float MaxCrossfadeTime = 10;
		private const float MaxVolume = 1;

		public override void SetTrack (AudioClip clip)
		{
			coroutineHost.StopAllCoroutines();
			coroutineHost.StartCoroutine(CrossFadeCoroutine (clip, crossfadeTime));
		}

		public override void SetTrackImmediately (AudioClip clip)
		{
			coroutineHost.StopAllCoroutines ();
			SetClipInternal (clip);
		}

		CoroutineHost coroutineHost 
		{ 
			get
			{ 
				var host = sourceProxy.source.gameObject.GetComponent<CoroutineHost> ();
				if (!host)
				{
					host = sourceProxy.source.gameObject.AddComponent<CoroutineHost> ();
				}

				return host;
			} 
		}

		private IEnumerator CrossFadeCoroutine (AudioClip clip, float crossfadeTime)
		{
			yield return CurveCoroutine (0, 0.5f);

			SetClipInternal (clip);

			yield return CurveCoroutine (0.5f, 1);

			sourceProxy.source.volume = MaxVolume;
		}

		void SetClipInternal(AudioClip clip)
		{
			sourceProxy.source.loop = true;
			sourceProxy.source.clip = clip;
			sourceProxy.source.Play ();
			sourceProxy.source.volume = MaxVolume;
		}

		IEnumerator CurveCoroutine (float progress, float targetProgress)
		{
			// Before any clip is set, this skips only the fade-out; the fade-in after
			// SetClipInternal still runs because a clip exists by then.
			if (sourceProxy.source.clip == null)
			{
				yield break;
			}
			
			while (progress < targetProgress)
			{
				// Progress advances by frame time divided by crossfadeTime, so with a
				// crossfadeTime of 1 each half lasts about half a second; the last step can
				// overshoot targetProgress by up to one frame.
				progress += Time.deltaTime / crossfadeTime;
				sourceProxy.source.volume = curve.Evaluate (progress);
				yield return null;
			}
		}
	}
}
