/*
 * A generic circuit approach that also carries a given AirfieldCircuit; the base constructor still
 * computes the reach distance.
 */
namespace Garvelix.Aviation
{
	public class SpecificCircuitApproach : GenericCircuitApproach
	{
		AirfieldCircuit circuit;

		public SpecificCircuitApproach(Aerodrome airfield, RunwayEnd runway, CircuitDirection direction, CircuitJoinType joinType, AirfieldCircuit circuit) : base(airfield, runway, direction, joinType)
		{
			this.circuit = circuit;
		}

		public AirfieldCircuit Circuit => this.circuit;
    }
}
