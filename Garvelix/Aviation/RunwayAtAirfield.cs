/*
 * Pairs an aerodrome with a runway end; Runway comes from that end, or is null when the end is
 * null.
 */
namespace Garvelix.Aviation
{
	public class RunwayAtAirfield
	{
		public RunwayAtAirfield(Aerodrome airfield, RunwayEnd runwayEnd)
		{
			Airfield = airfield;
			RunwayEnd = runwayEnd;
		}
		
		public Aerodrome Airfield { get; private set; }

		public RunwayEnd RunwayEnd { get; private set; }

		public Runway Runway => RunwayEnd?.Runway;
	}
}
