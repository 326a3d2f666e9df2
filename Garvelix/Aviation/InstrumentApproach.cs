/*
 * Pairs a runway approach with an airfield plate and its geo-referencing information, both stored
 * as given and read-only.
 */
namespace Garvelix.Aviation
{
	public class InstrumentApproach : RunwayApproach
	{
		AirfieldPlate plate;
		GeoReferencingInformation georef;

		public InstrumentApproach(Aerodrome airfield, RunwayEnd runway, AirfieldPlate plate, GeoReferencingInformation georef) : base(airfield, runway)
		{
			this.plate = plate;
			this.georef = georef;
		}

		public AirfieldPlate Plate => this.plate;

		public GeoReferencingInformation Georef => this.georef;
    }
}
