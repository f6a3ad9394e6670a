using System.Collections.ObjectModel;

namespace ToDoBusiness.Models.Configuration {
	/// <summary>
	/// The program's settings, kept beside the to-do list
	/// </summary>
	public class ConfigurationModel {
		/// <summary>
		/// The task priorities, searched by PriorityTextToPriorityConverter
		/// </summary>
		public ObservableCollection<TaskPriorityModel> Priorities {
			get { return priorities; }
		}
		private ObservableCollection<TaskPriorityModel> priorities = new ObservableCollection<TaskPriorityModel>();

		/// <summary>
		/// Writes the configuration beside the to-do list file
		/// </summary>
		public void Save() {
			ToDoBusiness.Save(this);
		}
	}
}
