/*
 * A runway approach that adds nothing to RunwayAtAirfield.
 */
namespace Garvelix.Aviation
{
	public class RunwayApproach : RunwayAtAirfield
    {
		public RunwayApproach(Aerodrome airfield, RunwayEnd runwayEnd) : base(airfield, runwayEnd) {}
	}
}
