/*
 * Builds a town scene and steers it with EventManager scene changes. It checks where the camera
 * ends up, which UI overlay is shown and which music or ambience plays, and that swipes scroll the
 * camera. The ScreenManager's limit and anchor transforms are set by reflection at fixed x
 * positions. Every expected camera x follows from those positions and the 10-unit-wide view.
 */
using UnityEngine;
using Xunit;
using Zalmera;
using Zalmera.Model;
using Zalmera.Utils;

public class SceneTests : World
{
	private readonly ScreenManager screens;
	private readonly UIController ui;
	private readonly GameObject crossButtons;

	public SceneTests ()
	{
		cam.gameObject.AddComponent<Cam2D> ();
		ui = Add<UIController> ("UI");
		ui.MenuOverlay = Make ("Menu").AddComponent<RectTransform> ().gameObject;
		ui.IngameOverlay = Make ("Ingame").AddComponent<RectTransform> ().gameObject;
		ui.FishtankOverlay = Make ("Fishtank").AddComponent<RectTransform> ().gameObject;
		Add<UIFishtank> ("FishtankScreen", 0, 0, ui.FishtankOverlay.transform).gameObject.SetActive (false);
		// The chained assignment gives the controller's buttons and this test's crossButtons the
		// same object.
		crossButtons = Add<CrossMarketingController> ("CrossMarketing").buttons = Make ("Buttons");
		screens = Add<ScreenManager> ("ScreenManager");
		screens.gameObject.AddComponent<SwipeScroll> ();
		// GetField finds only public fields by these exact names; a name it cannot find returns
		// null and SetValue then throws.
		string[] names = { "leftLimitIngame", "rightLimitIngame", "leftLimitGarage", "rightLimitGarage", "leftLimitRoof", "rightLimitRoof", "mainMenu", "fishTank", "roof" };
		// Each x pairs with the name at the same index, and index 7 (fishTank) also gets y = -50,
		// which the fishtank test expects from the camera.
		float[] xs = { 0, 100, -60, -20, 200, 240, -100, -100, 220 };
		for (int i = 0; i < names.Length; i++)
			typeof(ScreenManager).GetField (names [i]).SetValue (screens, Make (names [i], xs [i], i == 7 ? -50 : 0).transform);
		// currentScene is static and outlives each test, so it is set back to Ingame before the
		// first frame.
		ScreenManager.currentScene = Scene.Ingame;
		Frames ();
	}

	private void Go (Scene scene)
	{
		EventManager.Instance.TriggerChangeScene (scene);
		// Thirty frames, half a second, are enough for the camera glide to finish, since it lands
		// within 25 frames in the garage test.
		Frames (30);
	}

	private bool Shown (GameObject overlay)
	{
		// An overlay counts as shown when its offsetMin is zero.
		return overlay.GetComponent<RectTransform> ().offsetMin == Vector2.zero;
	}

	private bool Playing (string sound)
	{
		// Only the first child with the exact name is checked, and a missing sound counts as not
		// playing.
		foreach (Transform child in sounds.transform)
			if (child.name == sound)
				return child.GetComponent<AudioController> ().IsPlaying;
		return false;
	}

	[Fact]
	public void TheMenuPlaysTownMusicFirstThenMenuMusicAndHidesTheCrossMarketingButtons ()
	{
		// 5.01 is the left limit 0 plus half the view width 5 plus 0.01; likewise -60 + 5.01 =
		// -54.99 and 100 - 5.01 = 94.99 below.
		Assert.Equal ((5.01f, true, false, true), (cam.transform.position.x, Shown (ui.IngameOverlay), Shown (ui.MenuOverlay), crossButtons.activeSelf));
		Go (Scene.Menu);
		Assert.Equal ((-100f, true, false, false), (cam.transform.position.x, Shown (ui.MenuOverlay), Shown (ui.IngameOverlay), crossButtons.activeSelf));
		Assert.True (Playing ("bg_My Town Police - Music DEMO b"));
		Go (Scene.Ingame);
		Go (Scene.Menu);
		// On the second visit to the menu, the first track is stopped and the second-time track
		// plays.
		Assert.Equal ((false, true), (Playing ("bg_My Town Police - Music DEMO b"), Playing ("bg_My Town Police - Music (second time) DEMO")));
		Go (Scene.Fishtank);
		Assert.Equal ((true, true, -50f), (Shown (ui.FishtankOverlay), ui.FishtankOverlay.transform.GetChild (0).gameObject.activeSelf, cam.transform.position.y));
	}

	[Fact]
	public void TheCameraGlidesBetweenTownGarageAndRoofAndOnlyTheRoofHasItsAmbience ()
	{
		EventManager.Instance.TriggerChangeScene (Scene.Garage);
		Frames (5);
		// After five frames the camera lies between start and goal, so it glides rather than
		// jumps.
		Assert.InRange (cam.transform.position.x, -54, 4);
		Frames (20);
		Assert.Equal (-54.99f, cam.transform.position.x, 3);
		Go (Scene.Ingame);
		Assert.Equal (94.99f, cam.transform.position.x, 3);
		Go (Scene.Roof);
		Assert.Equal ((220f, true), (cam.transform.position.x, Playing ("bg_Rooftop Ambience Loop")));
		Go (Scene.Garage);
		Assert.False (Playing ("bg_Rooftop Ambience Loop"));
	}

	[Fact]
	public void LeavingTheFishTankBringsTheCameraBack ()
	{
		// The test moves the camera itself and expects it to come back to exactly this position
		// after the fishtank and the menu.
		cam.transform.position = new Vector3 (30, 0, -10);
		Go (Scene.Fishtank);
		Go (Scene.Menu);
		Assert.Equal (new Vector3 (30, 0, -10), cam.transform.position);
	}

	[Fact]
	public void ASwipeOnEmptySpaceScrollsTheTownWithinItsLimitsButNotTheMenu ()
	{
		Engine.Press (Screen (0, 0));
		Frames ();
		Engine.Move (Screen (-2, 0));
		Frames ();
		// Dragging 2 units left moves the camera 2 right: 5.01 to 7.01.
		Assert.Equal (7.01f, cam.transform.position.x, 3);
		Engine.Move (Screen (5, 0));
		Frames ();
		Engine.Release ();
		// Dragging 7 units right would put x at 0.01, but the left limit holds it at 5.01.
		Assert.Equal (5.01f, cam.transform.position.x, 3);
		// With the camera at 5.01, the screen centre maps to about x = 5.01, inside this unit box,
		// so the press hits an object and the swipe does not scroll.
		Add<BoxCollider2D> ("Door", 5, 0);
		Engine.Press (Screen (0, 0));
		Frames ();
		Engine.Move (Screen (-2, 0));
		Frames ();
		Engine.Release ();
		Assert.Equal (5.01f, cam.transform.position.x, 3);
		Go (Scene.Menu);
		Engine.Press (Screen (4, 4));
		Frames ();
		Engine.Move (Screen (-4, 4));
		Frames ();
		// On the menu the same kind of drag leaves the camera at the menu anchor.
		Assert.Equal (-100f, cam.transform.position.x);
	}
}
