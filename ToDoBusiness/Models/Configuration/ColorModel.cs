namespace ToDoBusiness.Models.Configuration {
	/// <summary>
	/// A colour as its red, green and blue parts, 0 to 255 each
	/// </summary>
	public class ColorModel {
		/// <summary>
		/// Red
		/// </summary>
		public int R {
			get { return r; }
			set { r = value; }
		}
		private int r;

		/// <summary>
		/// Green
		/// </summary>
		public int G {
			get { return g; }
			set { g = value; }
		}
		private int g;

		/// <summary>
		/// Blue
		/// </summary>
		public int B {
			get { return b; }
			set { b = value; }
		}
		private int b;
	}
}
