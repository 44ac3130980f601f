/*
 * Drives two room components through simulated frames and clicks at the world origin. An alarm's
 * animator toggle starts a siren that keeps playing and is stopped by a second click. A cell door
 * opens and closes with its sounds, swaps which colliders are enabled and shows or hides its lock,
 * but stays shut while locked.
 */
using UnityEngine;
using Xunit;
using Zalmera.Controller;
using Zalmera.Room3;

public class Room3Tests : World
{
	[Fact]
	public void TheAlarmLoopsWhileItsToggleIsOn ()
	{
		GameObject alarm = Make ("Alarm");
		alarm.AddComponent<BoxCollider2D> ();
		alarm.AddComponent<AlarmSound> ();
		Frames ();
		Click (0, 0);
		// At 1/60 s a frame, 120 frames are two seconds, and the siren must still be playing after
		// them.
		Frames (120);
		// The siren is the first sound the fresh SoundManager hands out, so it sits at child index
		// 0.
		AudioSource siren = sounds.transform.GetChild (0).GetComponent<AudioSource> ();
		Assert.Equal ((true, true, "eff_Jail Cell Alarm"), (alarm.GetComponent<Animator> ().GetBool ("toggle"), siren.isPlaying, siren.name));
		Click (0, 0);
		Assert.False (siren.isPlaying);
	}

	[Fact]
	public void TheCellDoorOpensAndClosesWithItsSoundsUnlessLocked ()
	{
		GameObject cell = Make ("Cell");
		Animator animator = cell.AddComponent<Animator> ();
		cell.AddComponent<BoxCollider2D> ();
		PrisonCellController door = cell.AddComponent<PrisonCellController> ();
		cell.AddComponent<ClickController> ();
		door.doorLocker = Make ("Lock");
		// The placeholder sits at x = 3, so clicks at the origin hit only the cell's collider.
		door.thiefPlaceHolder = Make ("Thief", 3, 0);
		BoxCollider2D place = door.thiefPlaceHolder.AddComponent<BoxCollider2D> ();
		BoxCollider2D seat = Add<BoxCollider2D> ("Seat", 3, 0, door.thiefPlaceHolder.transform);
		Frames ();
		Assert.Equal ((true, false), (place.enabled, seat.enabled));
		Click (0, 0);
		Assert.Equal ((1, true, false, true), (Heard ("eff_Jail Cell Door Open"), animator.GetBool ("toggle"), door.doorLocker.activeSelf, seat.enabled));
		Click (0, 0);
		Assert.Equal ((1, false, true, false), (Heard ("eff_Jail Cell Door Close"), animator.GetBool ("toggle"), door.doorLocker.activeSelf, place.enabled));
		// The lock is set directly, so the next click plays only the locked sound and the open
		// count stays at 1.
		door.isDoorLocked = true;
		Click (0, 0);
		Assert.Equal ((1, false, 1), (Heard ("eff_Jail Cell Door Locked"), animator.GetBool ("toggle"), Heard ("eff_Jail Cell Door Open")));
	}
}
