/*
 * Exercises SoundManager: finding clips by name, naming each sound object by type and clip,
 * reusing sound objects, fading volume over frames, and stopping or starting every sound at once.
 * The objects that Play and Init return are AudioControllers. A one-shot sound's object is handed
 * out again after it stops; an object taken with Init stays reserved.
 */
using UnityEngine;
using Xunit;
using Zalmera;
using static Zalmera.SoundManager.SoundType;

public class SoundTests : World
{
	[Fact]
	public void PlayFindsTheClipByNameAndAnEmptyNameGivesNull ()
	{
		AudioClip siren = new AudioClip { name = "Siren" };
		sounds.audioEffs = new[] { new AudioClip { name = "Bell" }, siren };
		AudioController sound = sounds.Play (Effect, "Siren", .5f);
		Assert.Equal ((siren, .5f, true, 1), (sound.SoundClip, sound.Volume, sound.IsPlaying, Heard ("eff_Siren")));
		// A name with only whitespace, and an empty name, both yield null rather than a sound.
		Assert.Null (sounds.Play (Effect, " "));
		Assert.Null (sounds.Init (Voice, ""));
	}

	[Fact]
	public void AFinishedOneShotIsHandedOutAgainButAnInitSoundNever ()
	{
		AudioController shot = sounds.Play (Effect, "Knock", 1, false, true);
		AudioController kept = sounds.Init (Effect, "Siren");
		// Stopping frees the one-shot, so the next Play returns the same object with Loop cleared.
		shot.Stop ();
		Assert.Same (shot, sounds.Play (Effect, "Bell"));
		Assert.False (shot.Loop);
		Frames ();
		// Init creates the sound without starting it.
		Assert.False (kept.IsPlaying);
		AudioController next = sounds.Init (Effect, "Horn");
		// Init may take the freed one-shot object and renames it to match its new clip.
		Assert.Same (shot, next);
		// The object reserved by Init is never handed out by a later Play.
		Assert.NotSame (kept, sounds.Play (Effect, "Drum"));
		Assert.Equal ("eff_Horn", next.name);
	}

	[Fact]
	public void AFadeStartsSilentAndRampsOverFrames ()
	{
		AudioController music = sounds.Play (Background, "Theme", .8f, true, true);
		Assert.Equal ((true, 0f), (music.IsPlaying, music.Volume));
		Frames (30);
		// The volume ramps from 0 toward 0.8 over about a second, so half a second in it sits
		// between 0.3 and 0.5.
		Assert.InRange (music.Volume, .3f, .5f);
		Frames (31);
		Assert.Equal (.8f, music.Volume);
		sounds.Fade (Background, "Them", .2f);
		Frames (61);
		Assert.Equal (.2f, music.Volume);
		sounds.Fade (Background, "Them", 1);
		music.Stop ();
		Frames (61);
		// Fading a stopped sound does not change its volume.
		Assert.Equal (.2f, music.Volume);
		sounds.audioEffs = new[] { new AudioClip { name = "Knock", length = .5f } };
		AudioController knock = sounds.Play (Effect, "Knock", 1, true);
		Frames (40);
		// Forty frames exceed the clip's half-second length, so the knock's object is free and is
		// reused for Bell.
		Assert.Same (knock, sounds.Play (Effect, "Bell", .5f));
		Frames (65);
		Assert.Equal (.5f, knock.Volume);
	}

	[Fact]
	public void StopAllAndPlayAllReachEveryKindOfSound ()
	{
		AudioController[] all = {
			sounds.Init (Background, "Theme", 1, true), sounds.Init (Voice, "Hello", 1, true), sounds.Init (Effect, "Siren", 1, true)
		};
		sounds.PlayAll ();
		Assert.All (all, sound => Assert.True (sound.IsPlaying));
		sounds.StopAll ();
		Assert.All (all, sound => Assert.False (sound.IsPlaying));
	}
}
