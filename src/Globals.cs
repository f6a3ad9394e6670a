namespace TodoList {
	/// <summary>
	/// Globally accessable variables
	/// </summary>
	public class Globals {
		/// <summary>
		/// Used as the main window title through x:Static and as the caption of every message box.
		/// </summary>
		public static string ProductName = "Don't Forget ToDo";
	}
}
