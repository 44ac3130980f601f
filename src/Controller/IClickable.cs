namespace Zalmera.Controller {
	/// <summary>
	/// A script that takes its object's clicks through ClickController.
	/// </summary>
	public interface IClickable {
		void MouseDown();
		void MouseUp();
		void Init();
	}
}
