using System.Collections.ObjectModel;

namespace ToDoBusiness.Models {
	/// <summary>
	/// The root of the tree: the top-level lists
	/// </summary>
	public class ToDoListModel {
		/// <summary>
		/// The top-level lists, in the order shown
		/// </summary>
		public ObservableCollection<SubListModel> SubLists {
			get { return subLists; }
		}
		private ObservableCollection<SubListModel> subLists = new ObservableCollection<SubListModel>();

		/// <summary>
		/// Writes the whole tree, nested lists and tasks included
		/// </summary>
		public void Save() {
			ToDoBusiness.Save(this);
		}
	}
}
