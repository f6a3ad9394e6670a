/*
 * Turns a ColorModel into an opaque SolidColorBrush for WPF bindings. Null or any other value
 * gives white, and converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

using ToDoBusiness.Models.Configuration;

namespace TodoList {
	public class ColorToBrushConverter : IValueConverter {

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The comparison is exact, so a request for a Brush subclass such as SolidColorBrush
			// is rejected too.
			if (targetType != typeof(Brush)) {
				throw new ArgumentException("Target must be a SolidColorBrush");
			}
			if (value == null) {
				return new SolidColorBrush(Colors.White);
			} else if (value is ColorModel) {
				ColorModel finalColor = value as ColorModel;
				// FromRgb fixes alpha at 255, so the brush is always fully opaque.
				return new SolidColorBrush(Color.FromRgb((byte)finalColor.R, (byte)finalColor.G, (byte)finalColor.B));
			} else {
				// Nothing good has happened. Regurgitate.
				return new SolidColorBrush(Colors.White);
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}

		#endregion
	}
}
