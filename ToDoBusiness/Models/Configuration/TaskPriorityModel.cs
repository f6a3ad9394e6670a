namespace ToDoBusiness.Models.Configuration {
	/// <summary>
	/// A task priority such as 'low'
	/// </summary>
	public class TaskPriorityModel {
		/// <summary>
		/// The priority's text
		/// </summary>
		public string Priority {
			get { return priority; }
			set { priority = value; }
		}
		private string priority;

		/// <summary>
		/// The priority's text, which PriorityTextToPriorityConverter.ConvertBack relies on
		/// </summary>
		public override string ToString() {
			return priority;
		}
	}
}
