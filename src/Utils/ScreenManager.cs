using System;
using System.Collections;
using UnityEngine;
using Zalmera.Utils;
using Zalmera.Model;
using System.Collections.Generic;
using Zalmera;

namespace Zalmera.Utils
{
	/// <summary>
	/// Manages the current screen being shown.
	/// </summary>
	public class ScreenManager : MonoBehaviour
	{
		/// <summary>
		/// The bounds showing.
		/// </summary>
		public bool ShowBounds;

		/// <summary>
		/// The left limit of the in game screen.
		/// </summary>
		public Transform leftLimitIngame;

		/// <summary>
		/// The right limit of the in game screen.
		/// </summary>
		public Transform rightLimitIngame;

		/// <summary>
		/// The left limit of the garage.
		/// </summary>
		public Transform leftLimitGarage;

		/// <summary>
		/// The right limit of the garage.
		/// </summary>
		public Transform rightLimitGarage;

		/// <summary>
		/// The left limit of the roof.
		/// </summary>
		public Transform leftLimitRoof;

		/// <summary>
		/// The right limit of the roof.
		/// </summary>
		public Transform rightLimitRoof;

		/// <summary>
		/// Transform reference for main menu position.
		/// </summary>
		public Transform mainMenu;

		/// <summary>
		/// Transform reference for fishtank position.
		/// </summary>
		public Transform fishTank;

		/// <summary>
		/// Transform reference for roof position.
		/// </summary>
		public Transform roof;

		/// <summary>
		/// The current scene.
		/// </summary>
		public static Zalmera.Model.Scene currentScene = Scene.Ingame;

		/// <summary>
		/// The previous scene.
		/// </summary>
		internal Zalmera.Model.Scene previousScene;

		/// <summary>
		/// The camera offset.
		/// </summary>
		private Vector3 cameraOffset;

		/// <summary>
		/// The negative camera offset.
		/// </summary>
		private Vector3 negativeCameraOffset;

		/// <summary>
		/// The camera.
		/// </summary>
		private Transform camera;

		/// <summary>
		/// The roof ambience sound reference.
		/// </summary>
		private AudioController roofSound;

		/// <summary>
		/// The background music reference.
		/// </summary>
		private AudioController bgSound;

		/// <summary>
		/// The menu background music.
		/// </summary>
		private AudioController menuSound;

		/// <summary>
		/// The last position of the camera.
		/// </summary>
		private Vector3 lastPosCam;

		/// <summary>
		/// Used to init the sound.
		/// </summary>
		private bool bgSoundFirst = true;

		/// <summary>
		/// Called on first frame.
		/// </summary>
		private void Start ()
		{
			// Background controllers are created once here. Init marks each one non-reusable, so
			// the pool never hands them to another sound, even while they are stopped.
			roofSound = SoundManager.Instance.Init (SoundManager.SoundType.Background, "Rooftop Ambience Loop", 1, true);
			bgSound = SoundManager.Instance.Init (SoundManager.SoundType.Background, "My Town Police - Music DEMO b", .2f, true);
			menuSound = SoundManager.Instance.Init (SoundManager.SoundType.Background, "My Town Police - Music (second time) DEMO", .2f, true);

			EventManager.Instance.OnChangeScene += TransitionTo;
			// currentScene is static, so the first transition applies whatever scene was stored
			// last, or Ingame by default.
			TransitionTo (currentScene);
		}

		/// <summary>
		/// Moves overlay on screens.
		/// </summary>
		/// <param name="screenGUI">Screen GOu.</param>
		/// <param name="show">If set to <c>true</c> show.</param>
		private void MoveOnScreen (GameObject screenGUI, bool show)
		{
			// Both offsets move by the same amount, so the overlay keeps its size and is only
			// shifted 2000 units up out of view. At 0 it fills its parent again.
			int posY = show ? 0 : 2000;
			screenGUI.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, posY);
			screenGUI.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, posY);
		}

		/// <summary>
		/// Moves the camera and the overlays to a scene.
		/// </summary>
		/// <param name="nextScene">New scene.</param>
		private void TransitionTo (Zalmera.Model.Scene nextScene)
		{
			camera = Camera.main.transform;
			// Half the camera width plus 0.01. For a width of 20 this gives 10.01, so a camera
			// centred at a limit plus this offset has its edge just inside that limit.
			cameraOffset = new Vector3 (Cam2D.Instance.Width / 2 + .01f, 0, 0);
			// previousScene must be stored before the switch, because the Garage and Ingame
			// branches choose between a glide and a jump based on it.
			previousScene = currentScene;
			DataManager.Instance.PrevScene = previousScene;
			print (previousScene + " - " + nextScene);
			// The roof ambience is stopped on every transition, and only the Roof branch starts it
			// again.
			if (roofSound.IsPlaying)
				roofSound.Stop ();

			switch (nextScene) {
			case Scene.Menu:
				MoveOnScreen (UIController.Instance.FishtankOverlay, false);
				MoveOnScreen (UIController.Instance.IngameOverlay, false);
				MoveOnScreen (UIController.Instance.MenuOverlay, true);
				CrossMarketingController.HideCrossMarketingButtons ();
				// A zero lastPosCam means no position is stored. A stored position is used once
				// and then reset to zero.
				if (lastPosCam == Vector3.zero)
					camera.position = mainMenu.position;
				else {
					camera.position = lastPosCam;
					lastPosCam = Vector3.zero;
				}

				// The first time the menu is entered, bgSound starts. Every later menu entry stops
				// it and plays menuSound instead.
				if (bgSoundFirst) {
					if (!bgSound.IsPlaying)
						bgSound.Play ();
					bgSoundFirst = false;
				} else {
					if (bgSound.IsPlaying)
						bgSound.Stop ();
					if (!menuSound.IsPlaying)
						menuSound.Play ();
				}
				break;
			case Scene.Fishtank:
				// This position is kept so the next Menu, Garage or Ingame entry can restore it
				// and then clear it.
				lastPosCam = camera.position;
				MoveOnScreen (UIController.Instance.FishtankOverlay, true);
				MoveOnScreen (UIController.Instance.IngameOverlay, false);
				MoveOnScreen (UIController.Instance.MenuOverlay, false);
				CrossMarketingController.HideCrossMarketingButtons ();
				// The fish tank overlay's first child must carry UIFishtank.
				UIController.Instance.FishtankOverlay.transform.GetChild (0).GetComponent<UIFishtank> ().ShowScreen ();
				camera.position = fishTank.position;
				break;
			case Scene.Garage:
				MoveOnScreen (UIController.Instance.FishtankOverlay, false);
				MoveOnScreen (UIController.Instance.IngameOverlay, true);
				MoveOnScreen (UIController.Instance.MenuOverlay, false);
				CrossMarketingController.ShowCrossMarketingButtons ();
				// Arriving from Ingame or Roof glides the camera. Arriving from any other scene
				// places it at once.
				switch (previousScene) {
				case Scene.Ingame:
				case Scene.Roof:
					StartCoroutine ("SceneLerp", leftLimitGarage.position + cameraOffset);
					break;
				default:
					if (lastPosCam == Vector3.zero)
						camera.position = leftLimitGarage.position + cameraOffset;
					else {
						camera.position = lastPosCam;
						lastPosCam = Vector3.zero;
					}
					break;
				}

				break;
			case Scene.Ingame:
				MoveOnScreen (UIController.Instance.FishtankOverlay, false);
				MoveOnScreen (UIController.Instance.IngameOverlay, true);
				MoveOnScreen (UIController.Instance.MenuOverlay, false);
				CrossMarketingController.ShowCrossMarketingButtons ();
				if (bgSound.IsPlaying)
					bgSound.Stop ();
				if (menuSound.IsPlaying)
					menuSound.Stop ();
			
				switch (previousScene) {
				case Scene.Garage:
					// Coming from the garage glides to the right end of the town, half a camera
					// width inside the right limit.
					StartCoroutine ("SceneLerp", rightLimitIngame.position - cameraOffset);
					break;
				default:
					if (lastPosCam == Vector3.zero)
						camera.position = leftLimitIngame.position + cameraOffset;
					else {
						camera.position = lastPosCam;
						lastPosCam = Vector3.zero;
					}
					break;
				}
				break;
			case Scene.Roof:
				if (!roofSound.IsPlaying)
					roofSound.Play ();
				MoveOnScreen (UIController.Instance.FishtankOverlay, false);
				MoveOnScreen (UIController.Instance.IngameOverlay, true);
				MoveOnScreen (UIController.Instance.MenuOverlay, false);
				CrossMarketingController.ShowCrossMarketingButtons ();
				StartCoroutine ("SceneLerp", roof.position);
				break;
			}
			// This is set only after the switch, so the branches above still see the old scene.
			currentScene = nextScene;
		}

		/// <summary>
		/// Smoothly lerps the camera to object.
		/// </summary>
		/// <returns>IEnumerator.</returns>
		/// <param name="to">Object's Position.</param>
		private IEnumerator SceneLerp (Vector3 to)
		{
			// t grows by 3 per second, so the glide lasts about a third of a second. The start
			// point is captured once. Lerp clamps the final overshoot of t to exactly "to". A zero
			// target skips the glide.
			float t = 0;
			Vector3 camPos = Camera.main.transform.position;
			while (t <= 1 && to != Vector3.zero) {
				t += Time.deltaTime * 3;
				camera.position = Vector3.Lerp (camPos, to, t);
				yield return null;
			}
		}

		/// <summary>
		/// Moves the camera to mouse scroll or touch movement if swipe.
		/// </summary>
		/// <param name="scrollDelta">Scroll delta.</param>
		public void TryScroll (Vector3 scrollDelta)
		{
			// Only the town, garage and roof scroll. Menu and fish tank ignore scroll input.
			if (currentScene == Scene.Ingame) {
				MoveCamera (leftLimitIngame.position.x, rightLimitIngame.position.x, scrollDelta);
			} else if (currentScene == Scene.Garage) {
				MoveCamera (leftLimitGarage.position.x, rightLimitGarage.position.x, scrollDelta);
			} else if (currentScene == Scene.Roof) {
				MoveCamera (leftLimitRoof.position.x, rightLimitRoof.position.x, scrollDelta);
			}
		}

		/// <summary>
		/// Moves the camera.
		/// </summary>
		/// <param name="minX">Minimum x.</param>
		/// <param name="maxX">Max x.</param>
		/// <param name="scrollDelta">Scroll delta.</param>
		private void MoveCamera (float minX, float maxX, Vector2 scrollDelta)
		{
			// The camera moves only while both of its edges are strictly inside the limits. The
			// clamp keeps its centre at least half a width plus 0.01 from each limit, so the next
			// scroll is still accepted. For limits 0 and 100 and a width of 20, the centre stays
			// within 10.01 to 89.99. The delta is subtracted, so dragging right moves the view
			// left.
			Cam2D cam = Cam2D.Instance;
			float offset = .01f;
			float width = cam.Width / 2;
			if (cam.MiddleLeft.x > minX) {
				if (cam.MiddleRight.x < maxX)
					cam.transform.position = new Vector3 (
						Mathf.Clamp (cam.transform.position.x - scrollDelta.x, minX + width + offset, maxX - width - offset),
						cam.transform.position.y,
						cam.transform.position.z);
			}
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy ()
		{
			// Unsubscribe so scene changes no longer reach a destroyed manager.
			EventManager.Instance.OnChangeScene -= TransitionTo;
		}

		/// <summary>
		/// Gizmo hook; returns early unless bounds are shown.
		/// </summary>
		private void OnGizmos ()
		{
			if (!ShowBounds)
				return;
		}
	}
}
