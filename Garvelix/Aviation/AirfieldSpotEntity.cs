using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A point of an aerodrome's ground layout, such as a windsock or a fuel pump.
	/// </summary>
	public class AirfieldSpotEntity : SpotEntity
	{
		readonly AirfieldSpotEntityType type;

		public AirfieldSpotEntity(EarthPosition position, AirfieldSpotEntityType type) : base(position)
		{
			this.type = type;
		}

		public AirfieldSpotEntityType Type => this.type;

		public override string Name => this.type.ToString();

		/// <summary>Drawn above all the areas, lines and runways of the airfield detail.</summary>
		public override int MapLayer => 155;
	}
}
