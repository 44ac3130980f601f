/*
 * Builds a roof scene out of bare game objects and the game's components, then drives it through
 * the Engine host class with frames, a scene change, direct calls on CommandCenter, and a mouse
 * press, move and release. Every object comes from Make, which sets its z to 0. Through the
 * GameObject constructor, Make also registers the object with Engine, so later frames reach it.
 * The static camera field is set early in Main and then read by Screen. Screen turns the world
 * positions of the hat and the head into the screen points that Engine.Press and Engine.Move take.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zalmera;
using Zalmera.Model;
using Zalmera.Utils;

/// <summary>
/// Does the host's part for a small roof scene: builds it from the game's own classes, goes to the
/// roof, presses the helicopter buttons, drags a hat onto its target and prints what happens.
/// Clips and sprites are blank placeholders with names and sizes.
/// </summary>
public static class Program
{
	/// <summary>
	/// Assigned near the top of Main; Screen reads it, so Screen must not run before that.
	/// </summary>
	private static Camera camera;

	private static GameObject Make (string name, float x = 0, float y = 0)
	{
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	private static AudioClip Clip (string name, float seconds)
	{
		return new AudioClip { name = name, length = seconds };
	}

	private static Sprite Blank (string name, float width, float height)
	{
		return new Sprite (new Rect (0, 0, width, height), new Vector2 (width / 2, 0)) { name = name };
	}

	/// <summary>
	/// The screen point over a world point, as the camera sees it now.
	/// </summary>
	private static Vector3 Screen (Vector3 world)
	{
		// Maps the offset from the camera onto the view, which spans 2 * orthographicSize * aspect
		// units across. The .5 puts the camera's own position at the middle of the screen. For
		// example, with orthographicSize 5 and aspect 2, a point 5 units right of the camera lands
		// at pixelWidth * (.5 + 5 / 20), which is three quarters of the way across. z is dropped.
		Vector3 offset = world - camera.transform.position;
		return new Vector3 (camera.pixelWidth * (.5f + offset.x / (2 * camera.orthographicSize * camera.aspect)),
			camera.pixelHeight * (.5f + offset.y / (2 * camera.orthographicSize)));
	}

	private static string State (Animator animator, int layer, string state)
	{
		// Any layer not in the named state prints as "Default".
		return animator.GetCurrentAnimatorStateInfo (layer).IsName (state) ? state : "Default";
	}

	public static void Main ()
	{
		// Managers, as the scene holds them.
		GameObject cameraObject = Make ("Main Camera");
		// Engine.Press and SwipeScroll go through Camera.main, which in Unity is the camera tagged
		// MainCamera.
		cameraObject.tag = "MainCamera";
		camera = cameraObject.AddComponent<Camera> ();
		// Cam2D requires a Camera; one is already present, so AddComponent adds no second one.
		// Cam2D's Awake, which runs inside AddComponent, finds the camera added on the line above.
		cameraObject.AddComponent<Cam2D> ();

		SoundManager sounds = Make ("SoundManager").AddComponent<SoundManager> ();
		sounds.audioVoices = new AudioClip[0];
		sounds.audioBgs = new[] {
			Clip ("Rooftop Ambience Loop", 30), Clip ("My Town Police - Music DEMO b", 90), Clip ("My Town Police - Music (second time) DEMO", 90)
		};
		sounds.audioEffs = new[] {
			Clip ("Button Press", .2f), Clip ("Helicopter Door Open", 1), Clip ("Helicopter Door Close", 1),
			Clip ("Helicopter Main Propeller Loop", 4), Clip ("Helicopter Rear Propeller Loop", 4), Clip ("Windsock Blowing Loop", 4),
			Clip ("Helicopter Take Off Valkyrie Version 2", 12), Clip ("Helipad Lights Turn On", 1), Clip ("Helipad Lights Turn Off", 1)
		};

		UIController ui = Make ("UI").AddComponent<UIController> ();
		// AddComponent<RectTransform> replaces the object's plain Transform, as GameObject.Attach
		// does for any Transform.
		ui.MenuOverlay = Make ("MenuOverlay").AddComponent<RectTransform> ().gameObject;
		ui.IngameOverlay = Make ("IngameOverlay").AddComponent<RectTransform> ().gameObject;
		ui.FishtankOverlay = Make ("FishtankOverlay").AddComponent<RectTransform> ().gameObject;
		GameObject fishtankScreen = Make ("FishtankScreen");
		// The fishtank screen sits under the fishtank overlay, as its first child.
		fishtankScreen.transform.SetParent (ui.FishtankOverlay.transform);
		fishtankScreen.AddComponent<UIFishtank> ();
		// The static show and hide calls go through the instance that Awake stored and its buttons
		// field, so buttons must be set here.
		Make ("CrossMarketing").AddComponent<CrossMarketingController> ().buttons = Make ("CrossMarketingButtons");

		GameObject screensObject = Make ("ScreenManager");
		ScreenManager screens = screensObject.AddComponent<ScreenManager> ();
		screensObject.AddComponent<SwipeScroll> ();
		// The limits are x positions for each scene: ingame 0 to 60, garage -40 to -10, roof 90 to
		// 110. The roof marker at 100 lies inside the roof pair, as do the helicopter, hat and
		// head below.
		screens.leftLimitIngame = Make ("IngameLeft", 0).transform;
		screens.rightLimitIngame = Make ("IngameRight", 60).transform;
		screens.leftLimitGarage = Make ("GarageLeft", -40).transform;
		screens.rightLimitGarage = Make ("GarageRight", -10).transform;
		screens.leftLimitRoof = Make ("RoofLeft", 90).transform;
		screens.rightLimitRoof = Make ("RoofRight", 110).transform;
		screens.mainMenu = Make ("MainMenu", -80, 20).transform;
		screens.fishTank = Make ("FishTank", -80, -20).transform;
		screens.roof = Make ("Roof", 100).transform;

		// The roof: the helicopter, its buttons and seat, and a hat with a target for it.
		CommandCenter center = Make ("CommandCenter").AddComponent<CommandCenter> ();
		center.helicopterAnim = Make ("Helicopter", 100).AddComponent<Animator> ();
		// State is later asked, for each layer index, for a state named like the layer itself.
		center.helicopterAnim.layers = new[] { "RotorTop", "RotorBack", "Door", "Takeoff" };
		center.lights = Make ("HelipadLights", 100, -3).AddComponent<Animator> ();
		center.windsock = Make ("Windsock", 104, 2).AddComponent<Animator> ();
		center.heliBodyFront = Make ("HeliBodyFront", 100).AddComponent<SpriteRenderer> ();
		center.heliBG = new[] { Blank ("HeliBlue", 600, 300), Blank ("HeliRed", 600, 300) };
		center.heliBodyFront.sprite = center.heliBG [0];
		center.heliSeat = Make ("HeliSeat", 99, 0).AddComponent<BoxCollider2D> ();
		// The seat collider starts disabled; its state is printed after the buttons are used.
		center.heliSeat.enabled = false;
		center.buttons = new Toggle[4];
		// The names follow the array order, so buttons[0], the one printed later, is the door
		// button.
		string[] buttonNames = { "Door", "RotorTop", "RotorBack", "Takeoff" };
		for (int i = 0; i < center.buttons.Length; i++)
			center.buttons [i] = Make ("Button" + buttonNames [i]).AddComponent<Toggle> ();

		GameObject hat = Make ("Hat", 97, -2);
		hat.AddComponent<BoxCollider2D> ();
		hat.AddComponent<SpriteRenderer> ().sprite = Blank ("Hat", 80, 50);
		hat.AddComponent<AttachToTarget> ();
		GameObject head = Make ("PilotHead", 103, 1);
		head.AddComponent<BoxCollider2D> ();

		// This first frame runs Start on every enabled behaviour of an active object. Anything
		// that subscribes in Start is hooked up only from here on.
		Engine.Frame ();
		Console.WriteLine ("-- to the roof");
		// The event calls its listeners at once; with none subscribed, nothing happens.
		EventManager.Instance.TriggerChangeScene (Scene.Roof);
		// Thirty frames at the default 1/60 s give half a second of game time.
		for (int i = 0; i < 30; i++)
			Engine.Frame ();
		Console.WriteLine ("camera at " + camera.transform.position);

		Console.WriteLine ("-- helicopter buttons");
		// These are direct calls on CommandCenter; no Toggle is pressed.
		center.Helicopter ("Door");
		center.Helicopter ("RotorTop");
		center.Helicopter ("RotorBack");
		center.RoofLights ();
		center.HeliTakeoff ();
		Animator heli = center.helicopterAnim;
		for (int layer = 0; layer < heli.layers.Length; layer++)
			Console.WriteLine ("helicopter " + heli.layers [layer] + ": " + State (heli, layer, heli.layers [layer]));
		Console.WriteLine ("helipad lights: " + State (center.lights, 0, "Lights"));
		Console.WriteLine ("heli seat enabled: " + center.heliSeat.enabled + ", buttons interactable: " + center.buttons [0].interactable);

		Console.WriteLine ("-- drag the hat onto the pilot");
		// Converted with the camera where it now stands, after the move to the roof.
		Engine.Press (Screen (hat.transform.position));
		// While the mouse is held, each frame sends OnMouseDrag to the pressed object. This first
		// frame drags at the press point. Move only updates Input.mousePosition, so the new point
		// takes effect in the following frame.
		Engine.Frame ();
		Engine.Move (Screen (head.transform.position));
		Engine.Frame ();
		// OnMouseUp goes to the object that the press picked, wherever the mouse now is.
		Engine.Release ();
		// Half a second of frames lets coroutines and Invoke timers started by the drop run on.
		for (int i = 0; i < 30; i++)
			Engine.Frame ();
		Console.WriteLine ("hat parent: " + hat.transform.parent.name + ", hat at " + hat.transform.position + ", target at " + head.transform.position);
	}
}
