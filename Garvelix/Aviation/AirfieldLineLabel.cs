using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// Text written along a line, such as a taxiway or apron name.
	/// </summary>
	public class AirfieldLineLabel : AirfieldDetail2D, IAirfieldDetailText
	{
		readonly AirfieldLineLabelType labelType;
		readonly string text;

		public AirfieldLineLabel(PolylineGeometry geometry, AirfieldLineLabelType labelType, string text) : base(geometry, AirfieldDetail2DType.LineLabel)
		{
			this.labelType = labelType;
			this.text = text ?? string.Empty;
		}

		public AirfieldLineLabelType LabelType => this.labelType;

		public string Text => this.text;
	}
}
