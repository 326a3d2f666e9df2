namespace Garvelix.Mapping {
	/// <summary>
	/// The vertical extent of something: its bottom and top levels, each with an optional second
	/// level (BottomMax, TopMax) that is Invalid when not given.
	/// </summary>
	public class VerticalGeometry {
		/// <summary>
		/// Initializes a new instance of the VerticalGeometry class.
		/// </summary>
		/// <param name="bottom">The bottom level.</param>
		/// <param name="top">The top level.</param>
		public VerticalGeometry(VerticalPosition bottom, VerticalPosition top) {
			Bottom = bottom;
			Top = top;
			BottomMax = VerticalPosition.Invalid;
			TopMax = VerticalPosition.Invalid;
		}

		/// <summary>
		/// The bottom level.
		/// </summary>
		public VerticalPosition Bottom { get; private set; }

		/// <summary>
		/// The second bottom level ("whichever is higher"), or Invalid.
		/// </summary>
		public VerticalPosition BottomMax { get; private set; }

		/// <summary>
		/// The top level.
		/// </summary>
		public VerticalPosition Top { get; private set; }

		/// <summary>
		/// The second top level ("whichever is higher"), or Invalid.
		/// </summary>
		public VerticalPosition TopMax { get; private set; }
	}
}
