/*
 * Models a circuit approach with a direction and a join type. The constructor works out how far
 * from the aerodrome position the circuit reaches, and throws if the runway's true bearing is NaN.
 */
using System;

using Garvelix.Mapping;

namespace Garvelix.Aviation
{
    public class GenericCircuitApproach : RunwayApproach
	{
		CircuitDirection direction;
		CircuitJoinType joinType;
		double distanceFromArp = 0.0;

		public GenericCircuitApproach(Aerodrome airfield, RunwayEnd runway, CircuitDirection direction, CircuitJoinType joinType) : base(airfield, runway)
		{
			if(double.IsNaN(runway.GetTrueBearing()))
				throw new InvalidOperationException();

			this.direction = direction;
			this.joinType = joinType;

			// Takes the farthest lateral-circuit point, adds 20% and keeps at least 2: a farthest
			// point at 1.5 gives 2, and one at 3 gives 3.6.
			foreach(AirfieldTrafficGuidance guidance in AirfieldTrafficGuidance.GetLateralCircuits(Airfield, false))
			{
				foreach(EarthPosition position in guidance.Geometry.GetPointsUnfiltered())
				{
					double distance = GreatCircle.CalculateDistance(Airfield.Position, position);
					distanceFromArp = Math.Max(distanceFromArp, distance);
				}
			}
			distanceFromArp *= 1.2;
			distanceFromArp = Math.Max(distanceFromArp, 2);
		}

		public CircuitDirection Direction => direction;

		public double DistanceFromArp => distanceFromArp;

		public CircuitJoinType JoinType => joinType;
	}
}
