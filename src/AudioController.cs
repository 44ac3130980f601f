using System.Collections;
using UnityEngine;

namespace Zalmera {
	/// <summary>
	/// One pooled sound of SoundManager: wraps the AudioSource on its object.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class AudioController : MonoBehaviour {
		/// <summary>
		/// Whether SoundManager may hand this controller to another sound once it is idle.
		/// </summary>
		public bool Reuse { get; set; }

		private AudioSource source;

		void Awake () {
			source = GetComponent<AudioSource>();
		}

		public float Volume { get { return source.volume; } set { source.volume = value; } }

		public bool Loop { get { return source.loop; } set { source.loop = value; } }

		public AudioClip SoundClip { get { return source.clip; } set { source.clip = value; } }

		public bool IsPlaying { get { return source.isPlaying; } }

		public void Play () {
			StopAllCoroutines();
			source.Play();
		}

		public void Stop () {
			StopAllCoroutines();
			source.Stop();
		}

		/// <summary>
		/// Ramps the volume from where it is to the given one.
		/// </summary>
		public void Fade (float to) {
			StopAllCoroutines();
			StartCoroutine(FadeVolume(Volume, to));
		}

		/// <summary>
		/// Starts the sound if it is silent, then ramps its volume from one value to the other.
		/// </summary>
		public void Fade (float from, float to) {
			if (!IsPlaying) Play();
			StopAllCoroutines();
			StartCoroutine(FadeVolume(from, to));
		}

		// The ramp lasts one second, whatever the frame rate.
		IEnumerator FadeVolume (float from, float to) {
			for (float t = 0; t < 1; t += Time.deltaTime) {
				Volume = Mathf.Lerp(from, to, t);
				yield return null;
			}
			Volume = to;
		}
	}
}
