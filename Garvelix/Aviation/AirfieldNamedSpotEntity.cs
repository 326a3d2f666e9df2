using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// An airfield-detail point with a name, such as a helicopter landing area.
	/// </summary>
	public class AirfieldNamedSpotEntity : AirfieldSpotEntity, IAirfieldDetailText
	{
		readonly string text;

		public AirfieldNamedSpotEntity(EarthPosition position, AirfieldSpotEntityType type, string text) : base(position, type)
		{
			this.text = text ?? string.Empty;
		}

		public string Text => this.text;

		public static AirfieldNamedSpotEntity CreateHelicopterLandingArea(EarthPosition position, string name)
		{
			return new AirfieldNamedSpotEntity(position, AirfieldSpotEntityType.HelicopterLandingArea, name);
		}
	}
}
