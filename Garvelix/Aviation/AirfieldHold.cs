using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A holding position marked across a taxiway, with its label (e.g. "A1") drawn on one side
	/// of the line, or on the other when flipped.
	/// </summary>
	public class AirfieldHold : AirfieldDetail2D, IAirfieldDetailText
	{
		readonly AirfieldHoldType holdType;
		readonly bool flipLabel;
		readonly string text;

		public AirfieldHold(PolylineGeometry geometry, AirfieldHoldType holdType, bool flipLabel, string text) : base(geometry, AirfieldDetail2DType.Hold)
		{
			this.holdType = holdType;
			this.flipLabel = flipLabel;
			this.text = text ?? string.Empty;
		}

		public AirfieldHoldType HoldType => this.holdType;

		public bool FlipLabel => this.flipLabel;

		public string Text => this.text;
	}
}
