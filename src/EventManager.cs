using Zalmera.Model;

namespace Zalmera {
	/// <summary>
	/// Game-wide events: scene changes and cabinet drawer clicks.
	/// </summary>
	public class EventManager {
		private static EventManager _instance;

		public static EventManager Instance
		{
			get 
			{
				return _instance ?? (_instance = new EventManager());
			}
		}

		public event System.Action<Scene> OnChangeScene;
		public event System.Action<int> OnOpenCabinetDrawer;

		/// <summary>
		/// Called by the scene buttons; ScreenManager and CommandCenter follow the new scene.
		/// </summary>
		public void TriggerChangeScene(Scene scene){
			if (OnChangeScene != null) OnChangeScene(scene);
		}

		public void TriggerOpenCabinetDrawer(int index){
			if (OnOpenCabinetDrawer != null) OnOpenCabinetDrawer(index);
		}
	}
}
