using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A taxiway's centreline, with the taxiway's name as its text.
	/// </summary>
	public class AirfieldTaxiwayCentreline : AirfieldDetail2D, IAirfieldDetailText
	{
		readonly string text;

		public AirfieldTaxiwayCentreline(PolylineGeometry geometry, string text) : base(geometry, AirfieldDetail2DType.TaxiwayCentreline)
		{
			this.text = text ?? string.Empty;
		}

		public string Text => this.text;
	}
}
