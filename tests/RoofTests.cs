/*
 * Exercises the roof's CommandCenter: toggles for the helicopter door, rotors, lights, windsock
 * and paint; a takeoff that needs both rotors and locks the buttons; loop volumes tied to the
 * scene and to the Takeoff layer; windsock sorting in flight; and drops behind panels. The
 * constructor builds the same scene for every test, then switches to the Roof scene. State reads
 * the helicopter Animator, whose layers here are RotorTop, RotorBack, Door and Takeoff at indexes
 * 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;
using Zalmera.Controller;
using Zalmera.Model;
using Zalmera.Roof;

public class RoofTests : World
{
	private readonly CommandCenter center;
	private readonly Animator heli;
	private readonly BoxCollider2D seatBack;
	private readonly Toggle button;

	public RoofTests ()
	{
		center = Add<CommandCenter> ("CommandCenter");
		heli = center.helicopterAnim = Add<Animator> ("Helicopter");
		// With these names, Animator.Play without a layer sends "Door" to index 2, and a name that
		// matches no layer goes to index 0.
		heli.layers = new[] { "RotorTop", "RotorBack", "Door", "Takeoff" };
		center.lights = Add<Animator> ("Lights");
		center.windsock = Add<Animator> ("Windsock");
		center.heliBodyFront = Add<SpriteRenderer> ("HeliBody");
		center.heliBG = new[] { new Sprite (new Rect (), Vector2.zero), new Sprite (new Rect (), Vector2.zero) };
		center.heliSeat = Add<BoxCollider2D> ("HeliSeat");
		// SeatBack is a child of the seat, so the door test can check that both colliders switch
		// together.
		seatBack = Add<BoxCollider2D> ("SeatBack", 0, 0, center.heliSeat.transform);
		center.buttons = new[] { button = Add<Toggle> ("Button") };
		Frames ();
		EventManager.Instance.TriggerChangeScene (Scene.Roof);
	}

	/// <summary>
	/// Returns the first known name the layer's state matches, or null for any other state, such as
	/// OnAir.
	/// </summary>
	private string State (int layer)
	{
		foreach (string state in new[] { "Default", "RotorTop", "RotorBack", "Door", "Takeoff" })
			if (heli.GetCurrentAnimatorStateInfo (layer).IsName (state))
				return state;
		return null;
	}

	[Fact]
	public void TheButtonsToggleDoorAndSeatRotorsLightsWindsockAndPaint ()
	{
		center.Helicopter ("Door");
		// Opening plays the open sound, sets the Door layer to Door and enables the seat and its
		// back; closing reverses all three.
		Assert.Equal ((1, "Door", true, true), (Heard ("eff_Helicopter Door Open"), State (2), center.heliSeat.enabled, seatBack.enabled));
		center.Helicopter ("Door");
		Assert.Equal ((1, "Default", false, false), (Heard ("eff_Helicopter Door Close"), State (2), center.heliSeat.enabled, seatBack.enabled));
		center.Helicopter ("RotorTop");
		center.Helicopter ("RotorBack");
		// Each rotor button sets its own layer and starts its own loop; pressing RotorTop again
		// returns only layer 0 to Default and stops that loop.
		Assert.Equal (("RotorTop", "RotorBack", true, true), (State (0), State (1), center.topRotorSound.IsPlaying, center.rearRotorSound.IsPlaying));
		center.Helicopter ("RotorTop");
		Assert.Equal (("Default", false), (State (0), center.topRotorSound.IsPlaying));
		center.RoofLights ();
		center.RoofLights ();
		Assert.Equal ((1, 1, true), (Heard ("eff_Helipad Lights Turn On"), Heard ("eff_Helipad Lights Turn Off"), center.lights.GetCurrentAnimatorStateInfo (0).IsName ("Default")));
		center.Windsock ();
		Assert.True (center.windsock.GetCurrentAnimatorStateInfo (0).IsName ("Windsock") && center.windSockSound.IsPlaying);
		center.HeliBackground ();
		// One HeliBackground call moves the body from its starting sprite to heliBG[1].
		Assert.Equal ((center.heliBG [1], 1, 8), (center.heliBodyFront.sprite, Heard ("eff_Spray Helicopter"), Heard ("eff_Button Press")));
	}

	[Fact]
	public void TakeoffNeedsBothRotorsAndLocksTheButtonsForNineSeconds ()
	{
		center.Helicopter ("RotorTop");
		center.HeliTakeoff ();
		// With only the top rotor running, takeoff is refused: the Takeoff layer stays Default and
		// the button stays interactable.
		Assert.Equal (("Default", true), (State (3), button.interactable));
		center.Helicopter ("RotorBack");
		center.HeliTakeoff ();
		Assert.Equal (("Takeoff", false, true), (State (3), button.interactable, center.takeOffSound.IsPlaying));
		// Eight one-second frames keep the button locked and the ninth unlocks it.
		Frames (8, 1);
		Assert.False (button.interactable);
		Frames (1, 1);
		Assert.True (button.interactable);
	}

	[Fact]
	public void LoopVolumesFollowTheSceneAndRotorEventsOnlyCountOnTheRoof ()
	{
		HeliSoundsControl events = Add<HeliSoundsControl> ("Rotors");
		events.commandCenter = center;
		events.gameObject.SendMessage ("SetSoundsVolume", 0);
		Assert.Equal (0, center.topRotorSound.Volume);
		EventManager.Instance.TriggerChangeScene (Scene.Menu);
		events.gameObject.SendMessage ("SetSoundsVolume", 1);
		// Outside the roof, volume 1 leaves every loop at 0.
		Assert.Equal ((0f, 0f, 0f), (center.rearRotorSound.Volume, center.windSockSound.Volume, center.takeOffSound.Volume));
		// OnAir on the Takeoff layer (index 3) keeps the top rotor silent on the Roof while the
		// windsock plays at 1; Default there lets the top rotor play at 1.
		heli.Play ("OnAir", 3);
		EventManager.Instance.TriggerChangeScene (Scene.Roof);
		Assert.Equal ((0f, 1f), (center.topRotorSound.Volume, center.windSockSound.Volume));
		heli.Play ("Default", 3);
		EventManager.Instance.TriggerChangeScene (Scene.Roof);
		Assert.Equal (1, center.topRotorSound.Volume);
	}

	[Fact]
	public void TheWindsockChangesLayerInFlight ()
	{
		HideWindsockWhenHeliFlys hide = Add<HideWindsockWhenHeliFlys> ("Flight");
		hide.windsock = Add<SpriteRenderer> ("WindsockSprite");
		hide.gameObject.SendMessage ("StartFlying");
		// Each layer name is added to the shared sorting layer list when it is first set.
		Assert.Equal ("S_DRAG", hide.windsock.sortingLayerName);
		hide.gameObject.SendMessage ("StopFlying");
		Assert.Equal ("S_ACTIVE", hide.windsock.sortingLayerName);
	}

	[Fact]
	public void ADropBehindAPanelSlidesOutToThatPanelsEdgeAndTheHeliSeatResetsTheScale ()
	{
		RoofInteractions box = Add<RoofInteractions> ("Box", 0, 3);
		box.gameObject.AddComponent<BoxCollider2D> ();
		box.transform.localScale = Vector3.one * 2;
		foreach (float x in new[] { 3f, -3f }) {
			// Each panel is 2 wide, so the right one spans x 2..4 and the left one -4..-2. A drop
			// at 3.5 lands behind the right panel and slides out to its outer edge at 4, and a
			// drop at -3.5 slides to -4.
			BoxCollider2D panel = Add<BoxCollider2D> ("Panel", x, 3);
			panel.size = new Vector2 (2, 1);
			panel.tag = "BehindPanel";
		}
		// Collision messages are sent by hand after each drop, with this floor as the other
		// collider.
		Collision2D floor = new Collision2D (Add<BoxCollider2D> ("FloorCollider", 0, -4));
		Frames ();
		Drag (0, 3, 3.5f, 3);
		box.gameObject.SendMessage ("OnCollisionEnter2D", floor);
		Frames (40);
		// Compared to 3 decimal places.
		Assert.Equal (4, box.transform.position.x, 3);
		Drag (4.2f, 3, -3.5f, 3);
		box.gameObject.SendMessage ("OnCollisionEnter2D", floor);
		Frames (40);
		Assert.Equal (-4, box.transform.position.x, 3);
		center.heliSeat.tag = "HeliSeat";
		// The origin is inside the HeliSeat's unit box, and dropping there sets the box's scale of
		// 2 back to 1.
		Drag (-4.2f, 3, 0, 0);
		Assert.Equal (Vector3.one, box.transform.localScale);
	}
}
