using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

using ToDoBusiness.Models.Configuration;

namespace TodoList {
	/// <summary>
	/// Used to convert a 'low' (text) TaskPriorityModel.Priority value into a TaskPriorityModel
	/// </summary>
	public class PriorityTextToPriorityConverter : IValueConverter {

		#region IValueConverter Members

		/// <summary>
		/// Maps priority text to the matching object from the ObjectDataProvider passed as the
		/// parameter. Any miss returns a fresh TaskPriorityModel, not one from the collection.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (value == null) {
				return new TaskPriorityModel();
			}

			ObjectDataProvider odp = parameter as ObjectDataProvider;
			if (odp == null) {
				return new TaskPriorityModel();
			}
			
			ObservableCollection<TaskPriorityModel> priorities = odp.Data as ObservableCollection<TaskPriorityModel>;

			// If we have a Priority text and a collection of priority objects, try to find the correct object and return it
			if (value is string && priorities != null) {
				foreach (var item in priorities) {
					// The first match wins, so a later entry with the same text is never returned.
					if (item.Priority == value.ToString()) {
						return item;
					}
				}
				// If we didn't find it, return a default object
				return new TaskPriorityModel();
			} else {
				return new TaskPriorityModel();
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The text comes from the model's own ToString.
			return value.ToString();
		}

		#endregion
	}
}
