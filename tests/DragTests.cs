/*
 * Drives drag and drop through press, move and release on the pointer and checks where objects end
 * up: snapped and parented to tagged targets, re-sorted into a seat's layer, eaten at a mouth,
 * filled at a dispenser, or shown with a seated sprite. Pickable builds each dragged object with a
 * box collider, a 100 by 100 sprite and the component under test. Target builds tagged box
 * colliders as drop places. Frames runs between steps wherever the behaviour completes over
 * several frames.
 */
using UnityEngine;
using Xunit;
using Zalmera;
using Zalmera.Controller;
using Zalmera.Room1;
using Zalmera.Room2;

public class DragTests : World
{
	/// <summary>
	/// The zero pivot puts the pivot at the sprite's bottom-left corner; width and height are in
	/// pixels.
	/// </summary>
	private static Sprite Art (float width = 100, float height = 100)
	{
		return new Sprite (new Rect (0, 0, width, height), Vector2.zero);
	}

	private static T Pickable<T> (string name, float x, float y) where T : Component
	{
		GameObject go = Make (name, x, y);
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<SpriteRenderer> ().sprite = Art ();
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// A default BoxCollider2D is 1 by 1, so a target at (3, 0) covers x 2.5..3.5 and y -0.5..0.5.
	/// </summary>
	private static Collider2D Target (string name, string tag, float x, float y, Transform parent = null)
	{
		BoxCollider2D target = Add<BoxCollider2D> (name, x, y, parent);
		target.tag = tag;
		return target;
	}

	[Fact]
	public void AnObjectDroppedOnAFreeTargetSnapsThereAndIsParented ()
	{
		AttachToTarget hat = Pickable<AttachToTarget> ("Hat", 0, 0);
		AttachToTarget cap = Pickable<AttachToTarget> ("Cap", 0, -3);
		// The cap searches only layer 8 (mask 256) and ignores Nose targets. Head and Nose are
		// both on layer 8, so only ignoreSnap keeps the cap off Nose.
		cap.GetComponent<PickController> ().targetLayers = 1 << 8;
		cap.ignoreSnap = "Nose";
		Collider2D head = Target ("Head", "Head", 3, 0);
		Target ("Nose", "Nose", -3, 0).gameObject.layer = head.gameObject.layer = 8;
		int snaps = 0;
		hat.OnSnap += () => snaps++;
		Frames ();
		// The drop point (3.2, 0.3) is inside Head's box. After 10 frames the hat is already
		// parented but OnSnap has not fired; after 11 more it sits at Head's centre, has snapped
		// once and is kinematic.
		Drag (0, 0, 3.2f, .3f);
		Frames (10);
		Assert.Equal ((head.transform, 0), (hat.transform.parent, snaps));
		Frames (11);
		Assert.Equal ((new Vector3 (3, 0), 1, true), (hat.transform.position, snaps, hat.GetComponent<Rigidbody2D> ().isKinematic));
		Drag (0, -3, -3, 0);
		Assert.Null (cap.transform.parent);
		// Head already holds the hat, so dropping the cap there leaves it unparented as well.
		Drag (-3, 0, 3.2f, .3f);
		Assert.Null (cap.transform.parent);
	}

	[Fact]
	public void ACharacterDroppedOnASeatTakesItsLayerAndLandsByItsMiddle ()
	{
		UpdateChildsLayers kid = Pickable<UpdateChildsLayers> ("Kid", 0, 0);
		kid.gameObject.AddComponent<AttachToTarget> ();
		kid.GetComponent<PickController> ().isHuman = true;
		// The offset puts the collider's centre 1 above the transform, and the drag starts at that
		// centre, (0, 1).
		kid.GetComponent<BoxCollider2D> ().offset = new Vector2 (0, 1);
		// The child Hat renderer shows that the seat's sorting reaches the character's children
		// too.
		SpriteRenderer hat = Add<SpriteRenderer> ("Hat", 0, 2, kid.transform);
		SpriteRenderer seat = Target ("Seat", "Seat", 3, 0).gameObject.AddComponent<SpriteRenderer> ();
		seat.sortingLayerName = "Cars";
		seat.sortingOrder = 4;
		Target ("Sensor", "Sensor", -3, 0);
		kid.GetComponent<AttachToTarget> ().ignoreSnap = "Sensor";
		Frames ();
		Drag (0, 1, -3, 1);
		SpriteRenderer body = kid.GetComponent<SpriteRenderer> ();
		// Dropped on the ignored Sensor, the body keeps the Default layer, order 0 and no parent.
		Assert.Equal (("Default", 0, null), (body.sortingLayerName, body.sortingOrder, kid.transform.parent));
		Drag (-3, 1, 3, 1);
		Frames (30);
		// The body takes the seat's Cars layer at order 5, one above the seat's 4, and the child
		// hat gets 6. The position (3, -1) plus the collider offset of 1 puts the collider's
		// centre at y 0, the seat's middle.
		Assert.Equal (("Cars", 5, "Cars", 6), (body.sortingLayerName, body.sortingOrder, hat.sortingLayerName, hat.sortingOrder));
		Assert.Equal (new Vector3 (3, -1), kid.transform.position);
	}

	[Fact]
	public void APictureStaysWhereItIsDroppedOnTheWall ()
	{
		CameraPicture picture = Pickable<CameraPicture> ("Picture", 0, 0);
		Target ("Wall", "Pictures", 3, 0);
		Frames ();
		Drag (0, 0, -3, 0);
		// Dropped on empty space the picture stays non-kinematic; dropped on the Pictures wall it
		// becomes kinematic.
		Assert.False (picture.GetComponent<Rigidbody2D> ().isKinematic);
		Drag (-3, 0, 3, 0);
		Assert.True (picture.GetComponent<Rigidbody2D> ().isKinematic);
	}

	[Fact]
	public void ADonutHeldAtAMouthIsEatenBiteByBite ()
	{
		Donut donut = Pickable<Donut> ("Donut", 0, 0);
		// A mask of ~0 lets a mouth on any layer count.
		donut.layer = ~0;
		donut.frames = new[] { Art (), Art (), Art (), Art (), Art () };
		donut.eatSounds = new[] { "Bite1", "Bite2", "Bite3", "Gulp", "Burp" };
		Target ("Mouth", "Mouth", 3, 0);
		Frames ();
		Engine.Press (Screen (0, 0));
		Engine.Move (Screen (3, 0));
		// Held over the mouth, three half-second frames show frames[2] and one each of Bite1 and
		// Bite2. Five more frames leave the donut inactive, with Bite3 heard once and Gulp twice.
		Frames (3, .5f);
		Assert.Equal ((donut.frames [2], 1, 1), (donut.GetComponent<SpriteRenderer> ().sprite, Heard ("eff_Bite1"), Heard ("eff_Bite2")));
		Frames (5, .5f);
		Assert.Equal ((false, 1, 2), (donut.gameObject.activeSelf, Heard ("eff_Bite3"), Heard ("eff_Gulp")));
	}

	[Fact]
	public void TheMegaphoneSpeaksWithTheVoiceOfTheMouthsCharacter ()
	{
		Megaphone megaphone = Pickable<Megaphone> ("Megaphone", 0, 0);
		megaphone.policeSounds = new[] { "Freeze" };
		megaphone.womanSounds = new[] { "Hello" };
		// Both targets are named and tagged Mouth, so the only difference is the parent, Cop or
		// Woman, which selects the sound set.
		Target ("Mouth", "Mouth", 3, 0, Make ("Cop").transform);
		Target ("Mouth", "Mouth", -3, 0, Make ("Woman").transform);
		Frames ();
		Engine.Press (Screen (0, 0));
		Engine.Move (Screen (3, 0));
		Frames (3);
		Engine.Move (Screen (-3, 0));
		Frames (3);
		Assert.Equal ((1, 1), (Heard ("eff_Freeze"), Heard ("eff_Hello")));
	}

	[Fact]
	public void CupsAreTakenFilledAtTheDispenserAndDrunk ()
	{
		// A 2-second clip, so a non-looping source playing it stops once 2 seconds of ticks have
		// passed.
		sounds.audioEffs = new[] { new AudioClip { name = "Drinking from Container", length = 2 } };
		WaterCup cup = Pickable<WaterCup> ("Cup", 0, 0);
		cup.gameObject.AddComponent<AttachToTarget> ();
		cup.waterMachine = Make ("Cups").transform;
		TurnWater water = Add<TurnWater> ("Tap", 3, 3);
		water.cupPlaceHolder = Target ("Holder", "Holder", 3, 0).transform;
		water.waterDrop = Make ("Drop");
		water.fullCup = Art ();
		Target ("Mouth", "Mouth", -3, 0);
		Frames ();
		Drag (0, 0, 3, 0);
		// Dropping the cup on the holder leaves a child named Cup with a disabled sprite under the
		// Cups transform.
		Transform copy = cup.waterMachine.GetChild (0);
		Assert.Equal (("Cup", false), (copy.name, copy.GetComponent<SpriteRenderer> ().enabled));
		Frames (20);
		// Clicking the tap at (3, 3) shows the drop; 61 frames later the cup shows fullCup and the
		// drop is hidden again.
		Click (3, 3);
		Assert.True (water.waterDrop.activeSelf);
		Frames (61);
		SpriteRenderer sprite = cup.GetComponent<SpriteRenderer> ();
		Assert.Equal ((water.fullCup, false), (sprite.sprite, water.waterDrop.activeSelf));
		Engine.Press (Screen (3, 0));
		Engine.Move (Screen (-3, 0));
		Frames (40);
		// Carried to the mouth, the cup loses the full sprite, the drinking sound plays once and
		// the machine still has one child.
		Assert.Equal ((false, 1, 1), (sprite.sprite == water.fullCup, Heard ("eff_Drinking from Container"), cup.waterMachine.childCount));
	}

	[Fact]
	public void ACharacterOverADeskIsSeatedAndHidesItsHatsInTheCar ()
	{
		HumanAlternative man = Pickable<HumanAlternative> ("Man", 0, 0);
		Sprite standing = man.GetComponent<SpriteRenderer> ().sprite;
		man.alternativeSprite = Art ();
		// Two tags in one comma-separated string, the form SplitStringComma splits.
		man.targetTag = "Desk,DriverSeat";
		Transform arm = Make ("Arm", 1, 1, 0, man.transform).transform;
		// While seated, the arm moves from its local (1, 1) to (2, 0).
		man.bodyPart = new[] { new Bodypart { part = arm, newPosition = new Vector3 (2, 0) } };
		man.hatPlaceHolder = Make ("Hats", 0, 0, 0, man.transform).transform;
		GameObject hat = Make ("Hat", 0, 0, 0, man.hatPlaceHolder);
		Target ("Desk", "Desk", 3, 0);
		Target ("Car", "DriverSeat", -3, 0);
		// The Pilot child is what makes the HeliSeat target occupied for the crossing below.
		Make ("Pilot", 0, -3, 0, Target ("Heli", "HeliSeat", 0, -3).transform);
		Frames ();
		// across an occupied seat and back, the character is not seated and keeps its hats
		Engine.Press (Screen (0, 0));
		Engine.Move (Screen (0, -3));
		Frames ();
		Engine.Move (Screen (0, 0));
		Frames ();
		Engine.Release ();
		Assert.True (hat.activeSelf);
		Engine.Press (Screen (0, 0));
		Engine.Move (Screen (3, 0));
		Frames ();
		// Still held over the Desk, the man already shows the seated sprite and the moved arm;
		// moving to (0, 3) restores the standing sprite and (1, 1).
		Assert.Equal ((man.alternativeSprite, new Vector3 (2, 0)), (man.GetComponent<SpriteRenderer> ().sprite, arm.localPosition));
		Engine.Move (Screen (0, 3));
		Frames ();
		Assert.Equal ((standing, new Vector3 (1, 1)), (man.GetComponent<SpriteRenderer> ().sprite, arm.localPosition));
		Engine.Move (Screen (-3, 0));
		Frames ();
		Engine.Release ();
		// Released over the Car's DriverSeat, the hats under hatPlaceHolder become inactive.
		Assert.False (hat.activeSelf);
	}
}
