using System;

namespace ToDoBusiness.Models {
	/// <summary>
	/// A task in a list
	/// </summary>
	public class ToDoTaskModel : ICloneable {
		/// <summary>
		/// The text shown in the task list
		/// </summary>
		public string TaskText {
			get { return taskText; }
			set { taskText = value; }
		}
		private string taskText;

		/// <summary>
		/// A copy with the same text
		/// </summary>
		public object Clone() {
			ToDoTaskModel clone = new ToDoTaskModel();
			clone.TaskText = taskText;
			return clone;
		}
	}
}
