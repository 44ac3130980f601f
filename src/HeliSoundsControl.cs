using UnityEngine;
using Zalmera;

namespace Zalmera
{
	/// <summary>
	/// Lets animation events on the rotor layers reach CommandCenter.RotorSounds, which only
	/// applies the volume in the roof scene.
	/// </summary>
	public class HeliSoundsControl : MonoBehaviour {
		/// <summary>
		/// heli Main/Back Rotors animations have three layers which can have sounds of their own by having them in its animation events
		/// as animation events can't trigger two events at the same time
		/// this class have to control and update the volume of Rotor sounds upon changing the scene OnEnable
		/// </summary>

		public CommandCenter commandCenter;
		public void SetSoundsVolume(int volume){
			commandCenter.RotorSounds(volume);
		}
	}
}
