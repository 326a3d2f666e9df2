using System;
using System.Collections.Generic;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A line drawn to guide traffic at an aerodrome: a circuit diagram, an arrival or departure
	/// route, a hold or an extended centreline, for the runway named by its runway identifier
	/// (one end, e.g. "09", both ends, e.g. "09/27", or empty).
	/// </summary>
	/// <remarks>
	/// The circuit diagrams (and centreline-with-circuit lines) are the lateral circuits. A
	/// simple circuit is one drawn with two points, from the runway's end out to the side the
	/// circuit turns to (the airfield mapper's simple left and right circuits); it shows the
	/// direction only. A full circuit is drawn from the runway round the whole pattern and back.
	/// </remarks>
	public class AirfieldTrafficGuidance : AirfieldDetail2D
	{
		/// <summary>How near the runway a full circuit must start and end.</summary>
		const double FullCircuitRunwayDistanceNm = 0.25;

		readonly string runwayIdentifier;
		readonly string notes;
		readonly AirfieldTrafficGuidanceType guidanceType;
		readonly AirfieldTrafficGuidanceLevel[] trafficLevels;

		public AirfieldTrafficGuidance(PolylineGeometry geometry, string runwayIdentifier, string notes, AirfieldTrafficGuidanceType guidanceType, AirfieldTrafficGuidanceLevel[] trafficLevels) : base(geometry, AirfieldDetail2DType.TrafficGuidance)
		{
			this.runwayIdentifier = runwayIdentifier ?? string.Empty;
			this.notes = notes ?? string.Empty;
			this.guidanceType = guidanceType;
			this.trafficLevels = trafficLevels ?? new AirfieldTrafficGuidanceLevel[0];
		}

		public string RunwayIdentifier => this.runwayIdentifier;

		/// <summary>Notes for a circuit diagram, or the route or hold's identifier.</summary>
		public string Notes => this.notes;

		public AirfieldTrafficGuidanceType GuidanceType => this.guidanceType;

		public AirfieldTrafficGuidanceLevel[] TrafficLevels => this.trafficLevels;

		bool IsLateralCircuit => this.guidanceType == AirfieldTrafficGuidanceType.CircuitDiagram || this.guidanceType == AirfieldTrafficGuidanceType.CentrelineAndCircuit;

		bool IsSimpleCircuit => Geometry.GetPointsUnfiltered().Length == 2;

		/// <summary>
		/// Whether this is drawn as a whole circuit for the runway: at least four points, the
		/// first and the last within a quarter of a mile of the runway. False when the runway's
		/// thresholds are not both known.
		/// </summary>
		public bool IsFullCircuit(Runway runway)
		{
			EarthPosition[] points = Geometry.GetPointsUnfiltered();
			if(runway == null || !runway.IsPrecise || points.Length < 4)
				return false;

			return DistanceFromRunway(runway, points[0]) <= FullCircuitRunwayDistanceNm &&
				DistanceFromRunway(runway, points[points.Length - 1]) <= FullCircuitRunwayDistanceNm;
		}

		/// <summary>
		/// The distance from the runway's centreline between its thresholds, or from the nearer
		/// threshold when the position is beyond either of them.
		/// </summary>
		static double DistanceFromRunway(Runway runway, EarthPosition position)
		{
			double along;
			double crossTrack = GreatCircle.CalculateCrossTrackErrorFromSegment(runway.BaseThresholdPosition, runway.FarThresholdPosition, position, out along);
			if(!double.IsNaN(crossTrack))
				return Math.Abs(crossTrack);

			return Math.Min(GreatCircle.CalculateDistance(runway.BaseThresholdPosition, position),
				GreatCircle.CalculateDistance(runway.FarThresholdPosition, position));
		}

		/// <summary>
		/// The side of the runway end's direction on which the circuit lies, judged by its point
		/// farthest from the centreline.
		/// </summary>
		CircuitDirection GetDirection(RunwayEnd end)
		{
			double farthest = 0;
			foreach(EarthPosition position in Geometry.GetPointsUnfiltered())
			{
				double crossTrack = GreatCircle.CalculateCrossTrackError(end.ThresholdPosition, end.OppositeEnd.ThresholdPosition, position);
				if(Math.Abs(crossTrack) > Math.Abs(farthest))
					farthest = crossTrack;
			}

			return farthest < 0 ? CircuitDirection.Left : CircuitDirection.Right;
		}

		/// <summary>
		/// Finds the runway a runway identifier names: one end's designator (that end is
		/// returned) or the runway's full identifier such as "09/27" (the base end is returned).
		/// Null, with a null end, when none matches or the identifier is empty.
		/// </summary>
		public static Runway FindRunway(IEnumerable<Runway> runways, string runwayIdentifier, out RunwayEnd end)
		{
			end = null;
			if(string.IsNullOrEmpty(runwayIdentifier))
				return null;

			foreach(Runway runway in runways)
			{
				if(runwayIdentifier == runway.BaseIdentifier || runwayIdentifier == runway.Identifier)
				{
					end = runway.BaseEnd;
					return runway;
				}

				if(runwayIdentifier == runway.FarIdentifier)
				{
					end = runway.FarEnd;
					return runway;
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the runway a runway identifier names (see the overload with the end).
		/// </summary>
		public static Runway FindRunway(IEnumerable<Runway> runways, string runwayIdentifier)
		{
			RunwayEnd end;
			return FindRunway(runways, runwayIdentifier, out end);
		}

		/// <summary>
		/// Returns the aerodrome's lateral circuits, in the order of its mapped entities, with or
		/// without the simple ones.
		/// </summary>
		public static IEnumerable<AirfieldTrafficGuidance> GetLateralCircuits(Aerodrome airfield, bool includeSimple)
		{
			List<AirfieldTrafficGuidance> result = new List<AirfieldTrafficGuidance>();
			foreach(Entity entity in airfield.MappedEntities)
			{
				AirfieldTrafficGuidance guidance = entity as AirfieldTrafficGuidance;
				if(guidance != null && guidance.IsLateralCircuit && (includeSimple || !guidance.IsSimpleCircuit))
					result.Add(guidance);
			}
			return result;
		}

		/// <summary>
		/// Returns the lateral circuits whose runway identifier names the runway of the given
		/// end (either end of it, or both).
		/// </summary>
		public static IEnumerable<AirfieldTrafficGuidance> GetLateralCircuitsForRunway(Aerodrome airfield, RunwayEnd runwayEnd, bool includeSimple)
		{
			Runway[] runway = new Runway[] { runwayEnd.Runway };
			List<AirfieldTrafficGuidance> result = new List<AirfieldTrafficGuidance>();
			foreach(AirfieldTrafficGuidance guidance in GetLateralCircuits(airfield, includeSimple))
			{
				if(FindRunway(runway, guidance.RunwayIdentifier) != null)
					result.Add(guidance);
			}
			return result;
		}

		/// <summary>
		/// Returns the full circuits flown from the given runway end in the given direction: those
		/// for that end's designator or for the whole runway ("09/27"), lying on that side of the
		/// end's direction.
		/// </summary>
		public static IEnumerable<AirfieldTrafficGuidance> GetFullCircuits(Aerodrome airfield, RunwayEnd runwayEnd, CircuitDirection direction)
		{
			List<AirfieldTrafficGuidance> result = new List<AirfieldTrafficGuidance>();
			foreach(AirfieldTrafficGuidance guidance in GetLateralCircuitsForRunway(airfield, runwayEnd, false))
			{
				if((guidance.RunwayIdentifier == runwayEnd.Identifier || guidance.RunwayIdentifier == runwayEnd.Runway.Identifier) &&
					guidance.IsFullCircuit(runwayEnd.Runway) && guidance.GetDirection(runwayEnd) == direction)
					result.Add(guidance);
			}
			return result;
		}
	}
}
