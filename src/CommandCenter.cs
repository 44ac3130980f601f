/*
 * Drives a helicopter pad's controls. UI handlers toggle Animator layers between a named state and
 * "Default", and looped AudioControllers created in Start are muted or unmuted by scene.
 * HandleSceneChange records whether the Roof scene is active and sets volumes to match.
 * RotorSounds, called from outside, changes rotor volume only while on the roof. HeliTakeoff needs
 * both rotor layers running and layer 3 idle. It then plays the takeoff, locks the toggles for
 * nine seconds, and schedules another call to itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Zalmera.Model;

namespace Zalmera
{
	public class CommandCenter : MonoBehaviour {
		public Animator helicopterAnim;
		public Animator lights;
		public Animator windsock;
		public SpriteRenderer heliBodyFront;
		public Sprite[] heliBG;
		public BoxCollider2D heliSeat;
		public Toggle[] buttons;

		internal AudioController topRotorSound;
		internal AudioController rearRotorSound;
		internal AudioController windSockSound;
		internal AudioController takeOffSound;
		private bool isDoorOpened = false;
		private int heliBGCount = 0;

		private bool isRoofScene;

		void Start () {
			// play/stop sounds
			topRotorSound = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Helicopter Main Propeller Loop", 1, true);
			rearRotorSound = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Helicopter Rear Propeller Loop", 1, true);
			windSockSound = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Windsock Blowing Loop", 1, true);
			takeOffSound = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Helicopter Take Off Valkyrie Version 2", 1, false);

			// Unsubscribed in OnDestroy, so a destroyed instance is not called back on scene
			// changes.
			EventManager.Instance.OnChangeScene += HandleSceneChange;
		}

		void HandleSceneChange(Scene newScene){
			// set sounds accordingly
			isRoofScene = newScene == Scene.Roof;
			// Volume is 1 on the Roof scene and 0 elsewhere, so the looped sounds keep playing but
			// are silent off the roof.
			int volume = newScene == Scene.Roof ? 1 : 0;
			windSockSound.Volume = volume;
			takeOffSound.Volume = volume;

			// While layer 3 is in "OnAir", the rotor volumes are left as they are, so rotors keep
			// their volume across scene changes while flying.
			if(helicopterAnim.GetCurrentAnimatorStateInfo(3).IsName("OnAir")) return;
			topRotorSound.Volume = volume;
			rearRotorSound.Volume = volume;
		}

		public void RotorSounds(int volume){
			if(!isRoofScene) return;
			topRotorSound.Volume = volume;
			rearRotorSound.Volume = volume;
		}

		public void Helicopter(string state) {
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");

			// other button layers are playing two animation at the same time
			switch (state) {
			case "Door": 
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, !isDoorOpened ? "Helicopter Door Open" : "Helicopter Door Close");
				// The seat's colliders follow the door, so the seat accepts drops only while the
				// door is open.
				isDoorOpened = !isDoorOpened; HeliSeat (isDoorOpened); break;
			case "RotorTop": 
				if(topRotorSound.IsPlaying) topRotorSound.Stop();
				else topRotorSound.Play();
				break;
			case "RotorBack": 
				if(rearRotorSound.IsPlaying) rearRotorSound.Stop();
				else rearRotorSound.Play();
				break;
			}

			//Helicopter Animator
			int layer = helicopterAnim.GetLayerIndex (state);
			// The layer is looked up by the same name as the state. If that layer already plays
			// the state, it returns to "Default"; for example, pressing "RotorTop" twice starts
			// and then stops that layer.
			helicopterAnim.Play((helicopterAnim.GetCurrentAnimatorStateInfo(layer).IsName(state)) ? "Default" : state, layer);
		}

		void HeliSeat(bool state){
			heliSeat.enabled=state;
			foreach(BoxCollider2D coll in Utilities.GetChildsComponents<BoxCollider2D>(heliSeat.transform)){
				coll.enabled=state;
			}
		}

		public void RoofLights() {
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");

			// Roof Lights Animator
			bool state = lights.GetCurrentAnimatorStateInfo (0).IsName ("Lights");
			string SoundCue = (!state) ? "Helipad Lights Turn On" : "Helipad Lights Turn Off";
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, SoundCue);

			lights.Play ((state) ? "Default" : "Lights");
		}

		public void Windsock() {
			// Windsock Animator
			bool state = windsock.GetCurrentAnimatorStateInfo (0).IsName ("Windsock");
			windsock.Play ((state) ? "Default" : "Windsock");
			if(state) windSockSound.Stop ();
			else windSockSound.Play ();
		}

		public void HeliTakeoff() {
			if(isRoofScene) SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");

			//Helicopter
			if (!helicopterAnim.GetCurrentAnimatorStateInfo (0).IsName ("RotorTop")) return;
			if (!helicopterAnim.GetCurrentAnimatorStateInfo (1).IsName ("RotorBack")) return;
			if (!helicopterAnim.GetCurrentAnimatorStateInfo (3).IsName ("Default")) return;

			// Locks the toggles for 9 seconds.
			StartCoroutine(WaitToFinishCutScene());

			// Runs this method again after 10 seconds; it proceeds only if the three layer checks
			// above pass again.
			Invoke ("HeliTakeoff",10);
			helicopterAnim.Play ("Takeoff");
			takeOffSound.Play ();
		}

		public IEnumerator WaitToFinishCutScene(){
			foreach (Toggle button in buttons)
				button.interactable = false;
			yield return new WaitForSeconds(9);
			foreach (Toggle button in buttons)
				button.interactable = true;
		}

		public void HeliBackground() {
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");

			// Helicopter background
			heliBodyFront.sprite=heliBG[++heliBGCount % heliBG.Length];
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Spray Helicopter");
		}

		void OnDestroy(){
			EventManager.Instance.OnChangeScene -= HandleSceneChange;
		}
	}
}
