using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ToDoBusiness.Models {
	/// <summary>
	/// A named list of tasks that can hold nested sublists
	/// </summary>
	public class SubListModel : INotifyPropertyChanged, ICloneable {
		/// <summary>
		/// Raised when SubListName changes, so that the tree shows a rename at once
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The name shown in the tree; a new list starts with a default name
		/// </summary>
		public string SubListName {
			get { return subListName; }
			set {
				subListName = value;
				if (PropertyChanged != null) {
					PropertyChanged(this, new PropertyChangedEventArgs("SubListName"));
				}
			}
		}
		private string subListName = "New List";

		/// <summary>
		/// The lists nested in this one
		/// </summary>
		public ObservableCollection<SubListModel> SubLists {
			get { return subLists; }
		}
		private ObservableCollection<SubListModel> subLists = new ObservableCollection<SubListModel>();

		/// <summary>
		/// The tasks of this list
		/// </summary>
		public ObservableCollection<ToDoTaskModel> Tasks {
			get { return tasks; }
		}
		private ObservableCollection<ToDoTaskModel> tasks = new ObservableCollection<ToDoTaskModel>();

		/// <summary>
		/// True when the given list stands anywhere below this one
		/// </summary>
		public bool IsChild(SubListModel list) {
			foreach (SubListModel sublist in subLists) {
				if (sublist == list || sublist.IsChild(list)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A deep copy: the name, and clones of the sublists and tasks
		/// </summary>
		public object Clone() {
			SubListModel clone = new SubListModel();
			clone.SubListName = subListName;
			foreach (SubListModel sublist in subLists) {
				clone.SubLists.Add(sublist.Clone() as SubListModel);
			}
			foreach (ToDoTaskModel task in tasks) {
				clone.Tasks.Add(task.Clone() as ToDoTaskModel);
			}
			return clone;
		}
	}
}
