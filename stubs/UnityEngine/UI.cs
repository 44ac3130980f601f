// Stand-in for the Unity engine's UI module: only what the game's scripts call.
namespace UnityEngine.UI
{
	public class Toggle : MonoBehaviour
	{
		public bool interactable = true;
	}
}
