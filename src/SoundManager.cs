using System;
using System.Collections.Generic;
using UnityEngine;
using Zalmera.Utils;

namespace Zalmera
{
	/// <summary>
	/// Sound manager.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		#region ENUMS
		/// <summary>
		/// Types of sounds, for easy categorization
		/// </summary>
		public enum SoundType
		{
			Background,
			Effect,
			Voice,
		}

		public enum FadeType
		{
			In,
			Out
		}

		#endregion ENUMS

		/// <summary>
		/// Static reference for single-time creation.
		/// </summary>
		public static SoundManager Instance;

		/// <summary>
		/// The audio voices.
		/// </summary>
		public AudioClip[] audioVoices;

		/// <summary>
		/// The audio effs.
		/// </summary>
		public AudioClip[] audioEffs;

		/// <summary>
		/// The audio bgs.
		/// </summary>
		public AudioClip[] audioBgs;

		//Audio objects present in play
		/// <summary>
		/// The background sounds.
		/// </summary>
		private List<AudioController> backgrounds = new List<AudioController> ();

		/// <summary>
		/// The voice sounds.
		/// </summary>
		private List<AudioController> voices = new List<AudioController> ();

		/// <summary>
		/// The effect sounds.
		/// </summary>
		private List<AudioController> effects = new List<AudioController> ();

		private AudioController target;

		private void Awake ()
		{
			// Other scripts use Instance from Start, which runs after every Awake in the scene.
			Instance = this; 
		}

		/// <summary>
		/// Gets the AudioController object by List or instantiate new one.
		/// </summary>
		/// <returns>The sound object.</returns>
		/// <param name="list">List of objects.</param>
		private AudioController GetSoundObj (List<AudioController> list)
		{
			// A controller is reused only when it is idle and still marked reusable. Loop is reset
			// so an earlier looping setting does not carry over. Otherwise a new child object is
			// created, and the lists only ever grow.
			foreach (AudioController sound in list) {
				if (!sound.IsPlaying && sound.Reuse) {
					sound.Loop = false;
					return sound;
				}
			}

			GameObject child = new GameObject ();
			child.transform.parent = this.transform;
			list.Add (child.AddComponent<AudioController> ());
			return child.GetComponent<AudioController> ();
		}

		/// <summary>
		/// Init and assign variables to AudioController object.
		/// </summary>
		/// <param name="clipType">Clip type.</param>
		/// <param name="clipName">Clip name from resources.</param>
		/// <param name="volume">Volume.</param>
		/// <param name="loop">If set to <c>true</c> loop.</param>
		public AudioController Init (SoundManager.SoundType clipType, string clipName, float volume = 1f, bool loop = false)
		{
			// An empty or single-space name returns null, so callers must handle a null
			// controller.
			if (clipName == string.Empty || clipName == " ") {
				print ("No sound name!");
				return null;
			}
			AudioClip clip = new AudioClip ();

			switch (clipType) {
			case SoundType.Voice:
				foreach (AudioClip clipref in audioVoices)
					if (clipref.name == clipName)
						clip = clipref;
				target = GetSoundObj (voices);
				// The type prefix becomes part of the object name. Fade later finds controllers by
				// a substring of that name.
				target.name = "v_" + clipName;
				break;
			case SoundType.Background:
				foreach (AudioClip clipref in audioBgs)
					if (clipref.name == clipName)
						clip = clipref;
				target = GetSoundObj (backgrounds);
				target.name = "bg_" + clipName;
				break;
			case SoundType.Effect:
				foreach (AudioClip clipref in audioEffs)
					if (clipref.name == clipName)
						clip = clipref;
				target = GetSoundObj (effects);
				target.name = "eff_" + clipName;
				break;
			}

			target.Volume = volume;
			target.SoundClip = clip;
			target.Loop = loop;
			// Init reserves the controller for its caller: with Reuse false, GetSoundObj never
			// returns it again.
			target.Reuse = false;
			return target;
		}

		/// <summary>
		/// Play the specified sound by type and name.
		/// </summary>
		/// <param name="clipType">Clip type.</param>
		/// <param name="clipName">Clip name.</param>
		/// <param name="volume">Volume.</param>
		/// <param name="fade">If set to <c>true</c> fade.</param>
		/// <param name="loop">If set to <c>true</c> loop.</param>
		/// <param name="reuse">If set to <c>true</c> reuse.</param>
		public AudioController Play (SoundManager.SoundType clipType, string clipName, float volume = 1f, bool fade = false, bool loop = false, bool reuse = true)
		{
			if (clipName == string.Empty || clipName == " ") {
				print ("No sound name!");
				return null;
			}
			AudioClip clip = new AudioClip ();

			switch (clipType) {
			case SoundType.Voice:
				foreach (AudioClip clipref in audioVoices)
					if (clipref.name == clipName)
						clip = clipref;
				target = GetSoundObj (voices);
				target.name = "v_" + clipName;
				break;
			case SoundType.Background:
				foreach (AudioClip clipref in audioBgs)
					if (clipref.name == clipName)
						clip = clipref;
				target = GetSoundObj (backgrounds);
				target.name = "bg_" + clipName;
				break;
			case SoundType.Effect:
				foreach (AudioClip clipref in audioEffs)
					if (clipref.name == clipName)
						clip = clipref;
				target = GetSoundObj (effects);
				target.name = "eff_" + clipName;
				break;
			}

			target.SoundClip = clip;
			target.Loop = loop;
			// With the default reuse of true, a one-shot goes back to the pool once it stops
			// playing.
			target.Reuse = reuse;

			if (!fade) {
				target.Volume = volume;
				target.Play ();
				return target;
			} else {
				// A fade starts silent and leaves the ramp up to volume to target.Fade.
				target.Volume = 0;
				target.Fade (0, volume);
				return target;
			}
		}

		/// <summary>
		/// Fades the volume of a sound to desired amount.
		/// </summary>
		/// <param name="clipType">Clip type.</param>
		/// <param name="clipName">Clip name.</param>
		/// <param name="volume">Volume.</param>
		public void Fade (SoundType clipType, string clipName, float volume)
		{
			// Names are matched with Contains, so any substring matches, and the last match in the
			// list wins. If nothing matches, nothing happens.
			AudioController audio = null;
			switch (clipType) {
			case SoundType.Voice:
				foreach (AudioController aud in voices) {
					if (aud.name.Contains (clipName))
						audio = aud;
				}
				break;
			case SoundType.Background:
				foreach (AudioController aud in backgrounds) {
					if (aud.name.Contains (clipName))
						audio = aud;
				}
				break;
			case SoundType.Effect:
				foreach (AudioController aud in effects) {
					if (aud.name.Contains (clipName))
						audio = aud;
				}
				break;
			}

			if (audio != null)
				audio.Fade (volume);
		}

		/// <summary>
		/// Stops all sounds.
		/// </summary>
		public void StopAll ()
		{
			foreach (AudioController sound in backgrounds) {
				sound.Stop ();
			}
			foreach (AudioController sound in voices) {
				sound.Stop ();
			}
			foreach (AudioController sound in effects) {
				sound.Stop ();
			}
		}

		/// <summary>
		/// Plays all sounds with defult preferences set on init.
		/// </summary>
		public void PlayAll ()
		{
			// Every pooled controller is played again with its last clip and loop setting,
			// including one-shots that have already finished.
			foreach (AudioController sound in backgrounds) {
				sound.Play ();
			}
			foreach (AudioController sound in voices) {
				sound.Play ();
			}
			foreach (AudioController sound in effects) {
				sound.Play ();
			}
		}
	}
}
