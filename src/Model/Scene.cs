namespace Zalmera.Model {
	/// <summary>
	/// The screens of the game; ScreenManager moves the camera and the overlays between them.
	/// </summary>
	public enum Scene {
		Menu,
		Fishtank,
		Garage,
		Ingame,
		Roof
	}
}
