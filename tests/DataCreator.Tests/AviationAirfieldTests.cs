/*
 * Unit tests that pin down airfield geometry: runway bearings from thresholds or designators,
 * displaced thresholds, the circuit-approach distance, runway and circuit lookup in traffic
 * guidance, plate georeferencing and radio-frequency text. Each test builds a fresh runway and
 * aerodrome through the helpers, so a test that clears a threshold or changes a designator cannot
 * affect another test. The runway lies on the equator with its reference point at (0, 0), so
 * bearings come out at exactly 090 and 270. Longitude offsets also turn straight into nautical
 * miles through NmPerDegree.
 */
using System;
using System.Drawing;
using System.Linq;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Xunit;

namespace DataCreator.Tests
{
	public class AviationAirfieldTests
	{
		// Great-circle miles per degree of arc with the library's Earth radius (3443.919807316 nm).
		const double NmPerDegree = 3443.919807316 * Math.PI / 180;

		// Runway 09/27 along the equator, thresholds 0.005 degrees either side of the ARP at (0, 0).
		static Runway CreateRunway0927()
		{
			// Both thresholds are set, so IsPrecise starts true. Tests that need an imprecise
			// runway clear one of them afterwards.
			Runway runway = new Runway(1000, 30, RunwaySurfaceType.Grass) { BaseIdentifier = "09", FarIdentifier = "27" };
			runway.BaseThresholdPosition = new EarthPosition(-0.005, 0);
			runway.FarThresholdPosition = new EarthPosition(0.005, 0);
			return runway;
		}

		// A left-hand circuit for 09: from the 09 threshold east, then round to the north (the left
		// of 090) and back; its farthest point from the ARP is (0, 0.05).
		static readonly EarthPosition[] LeftHandCircuit09 =
		{
			new EarthPosition(-0.005, 0), new EarthPosition(0.02, 0), new EarthPosition(0.02, 0.03),
			new EarthPosition(0, 0.05), new EarthPosition(-0.02, 0.03), new EarthPosition(-0.02, 0), new EarthPosition(-0.005, 0),
		};

		/// <summary>
		/// Only the designator, type and points vary. The empty second string and the empty level
		/// array are the same for every guidance item these tests build.
		/// </summary>
		static AirfieldTrafficGuidance Guidance(string runway, AirfieldTrafficGuidanceType type, params EarthPosition[] points)
		{
			return new AirfieldTrafficGuidance(new PolylineGeometry(points), runway, string.Empty, type, new AirfieldTrafficGuidanceLevel[0]);
		}

		/// <summary>
		/// Mapped entities are where the circuit approach and the circuit lookups find their
		/// guidance. The reference point sits midway between the two thresholds.
		/// </summary>
		static Aerodrome CreateAerodrome(Runway runway, params Entity[] mapped)
		{
			return new Aerodrome("Test", new EarthPosition(0, 0)) { Runways = new[] { runway }, MappedEntities = mapped };
		}

		[Fact]
		public void CircuitApproachDistanceIsFarthestFullCircuitPointPlusTwentyPercent()
		{
			Runway runway = CreateRunway0927();
			// The departure route reaches 0.2 degrees and the two-point circuit 0.1 degrees, both
			// past the full circuit's 0.05. If either one counted, the distance would come out
			// larger.
			Aerodrome airfield = CreateAerodrome(runway,
				Guidance("09", AirfieldTrafficGuidanceType.CircuitDiagram, LeftHandCircuit09),
				// Neither a departure route nor a simple (two-point) circuit counts, however far out.
				Guidance("09", AirfieldTrafficGuidanceType.Departure, new EarthPosition(0.005, 0), new EarthPosition(0.2, 0)),
				Guidance("09", AirfieldTrafficGuidanceType.CircuitDiagram, new EarthPosition(0.005, 0), new EarthPosition(0.005, 0.1)));

			GenericCircuitApproach approach = new GenericCircuitApproach(airfield, runway.BaseEnd, CircuitDirection.Left, CircuitJoinType.Overhead);

			// 0.05 degrees × 60.11 ≈ 3.006 nm, and × 1.2 ≈ 3.607 nm.
			Assert.Equal(0.05 * NmPerDegree * 1.2, approach.DistanceFromArp, 4);
		}

		[Fact]
		public void CircuitApproachWithoutCircuitsIsTwoMilesAndNeedsABearing()
		{
			Runway runway = CreateRunway0927();
			// With no mapped circuits the distance falls back to a flat 2 nm.
			Assert.Equal(2, new GenericCircuitApproach(CreateAerodrome(runway), runway.FarEnd, CircuitDirection.Right, CircuitJoinType.Downwind).DistanceFromArp);

			runway.BaseIdentifier = "9";
			// A one-digit designator gives no usable bearing even though both thresholds are
			// known, and the approach cannot be built without one.
			Assert.Throws<InvalidOperationException>(() => new GenericCircuitApproach(CreateAerodrome(runway), runway.BaseEnd, CircuitDirection.Left, CircuitJoinType.Overhead));
		}

		[Fact]
		public void RunwayBearingsComeFromThresholdsOrElseTheDesignator()
		{
			Runway runway = CreateRunway0927();
			Assert.Equal(90, runway.BaseTrueBearing, 6);
			Assert.Equal(270, runway.FarTrueBearing, 6);
			// The end's bearing is a float copy of the runway's threshold-derived value.
			Assert.Equal(270f, runway.FarEnd.TrueBearing, 4);
			Assert.True(runway.IsPrecise);

			runway.FarThresholdPosition = EarthPosition.Unknown;
			runway.FarIdentifier = "27L";
			Assert.False(runway.IsPrecise);
			// A threshold-derived bearing needs both thresholds, so clearing one makes it NaN.
			Assert.True(float.IsNaN(runway.BaseEnd.TrueBearing));
			// GetTrueBearing falls back to the designator: "27L" gives 27 × 10 = 270 with the side
			// letter ignored, and "09" gives 90.
			Assert.Equal(270, runway.FarEnd.GetTrueBearing());
			Assert.Equal(90, runway.BaseEnd.GetTrueBearing());

			// Not two digits 01-36 and then letters only: no bearing, even where thresholds are known.
			Runway precise = CreateRunway0927();
			// "9" has one digit, "37" is above 36, "00" is below 01, "09/" has a non-letter suffix
			// and "X9" starts with a letter.
			foreach (string bad in new[] { "9", "37", "00", "09/", "X9" })
			{
				precise.BaseIdentifier = bad;
				Assert.True(double.IsNaN(precise.BaseEnd.GetTrueBearing()), bad);
			}
		}

		[Fact]
		public void DisplacedThresholdLiesInsideThePhysicalEnd()
		{
			Runway runway = CreateRunway0927();
			// The far threshold moves out to 0.02 while the base threshold stays at -0.005.
			runway.FarThresholdPosition = new EarthPosition(0.02, 0);
			// 185.2 m is 0.1 × 1852 m.
			runway.BaseEnd.ThresholdDisplacementMetres = 185.2f;	// 0.1 nm

			// The physical end lies 0.1 / 60.11 ≈ 0.00166 degrees further west, beyond the
			// threshold, so it is at about -0.00666.
			Assert.Equal(-0.005 - 0.1 / NmPerDegree, runway.BaseEndPosition.LongitudeInDegrees, 6);
			Assert.Equal(0, runway.BaseEndPosition.LatitudeInDegrees, 6);
			// With no displacement set, the physical end is the threshold itself.
			Assert.Equal(runway.FarThresholdPosition, runway.FarEndPosition);
		}

		[Fact]
		public void RunwayIdentifierAndEndsOfOneWayRunway()
		{
			Runway runway = CreateRunway0927();
			// The two designators are joined with "/". With a null far designator only the base
			// one remains.
			Assert.Equal("09/27", runway.Identifier);
			runway.FarIdentifier = null;
			Assert.Equal("09", runway.Identifier);
			// A one-way runway gives the aerodrome just its base end.
			Assert.Equal(new[] { runway.BaseEnd }, CreateAerodrome(runway).RunwayEnds.ToArray());
		}

		[Fact]
		public void EstimatedBaseBearing()
		{
			Runway runway = CreateRunway0927();
			// With both thresholds known, the bearing comes from them and the position is not
			// needed.
			Assert.Equal(90, runway.EstimateBaseTrueBearing(EarthPosition.Unknown), 6);

			// From the designator, magnetic 090 turned true with London's declination (WMM2025:
			// 1.1 degrees east at 2026.0, growing by about 0.2 a year).
			Runway unmapped = new Runway(800, 0, RunwaySurfaceType.Grass) { BaseIdentifier = "09", FarIdentifier = "27" };
			Assert.Equal(91.2, unmapped.EstimateBaseTrueBearing(new EarthPosition(-0.1, 51.5)), 0.5);

			// The far designator turned round, uncorrected without a position; nothing to go on gives NaN.
			unmapped.BaseIdentifier = "A";
			// The base designator "A" is unusable, so the far "27" is turned round: 270 - 180 =
			// 90. No declination is applied because the position is unknown.
			Assert.Equal(90, unmapped.EstimateBaseTrueBearing(EarthPosition.Unknown), 6);
			unmapped.FarIdentifier = string.Empty;
			// With neither designator readable and no thresholds, there is nothing left to derive
			// a bearing from.
			Assert.True(double.IsNaN(unmapped.EstimateBaseTrueBearing(EarthPosition.Unknown)));
		}

		[Fact]
		public void FindRunwayByEndOrWholeIdentifier()
		{
			Runway runway = CreateRunway0927();
			RunwayEnd end;
			// Matching one end's designator returns the runway and that end.
			Assert.Same(runway, AirfieldTrafficGuidance.FindRunway(new[] { runway }, "27", out end));
			Assert.Same(runway.FarEnd, end);
			Assert.Same(runway, AirfieldTrafficGuidance.FindRunway(new[] { runway }, "09/27", out end));
			// A whole "09/27" identifier matches too and gives the base end.
			Assert.Same(runway.BaseEnd, end);
			Assert.Null(AirfieldTrafficGuidance.FindRunway(new[] { runway }, "18", out end));
			// When no runway matches, both the result and the out end are null.
			Assert.Null(end);
			Assert.Null(AirfieldTrafficGuidance.FindRunway(new[] { runway }, string.Empty));
		}

		[Fact]
		public void FullCircuitsBySideOfTheRunwayEnd()
		{
			Runway runway = CreateRunway0927();
			// The 09/27 guidance starts at the 09 threshold, so it is a full circuit.
			AirfieldTrafficGuidance both = Guidance("09/27", AirfieldTrafficGuidanceType.CircuitDiagram, LeftHandCircuit09);
			// Starts on the crosswind leg, far from the runway, so it is not a full circuit.
			AirfieldTrafficGuidance partial = Guidance("09", AirfieldTrafficGuidanceType.CircuitDiagram, LeftHandCircuit09.Skip(2).ToArray());
			Aerodrome airfield = CreateAerodrome(runway, both, partial);

			// The circuit lies north of the runway.
			Assert.True(both.IsFullCircuit(runway));
			Assert.False(partial.IsFullCircuit(runway));
			// With false, circuits are returned whether full or not, in mapped order.
			Assert.Equal(new[] { both, partial }, AirfieldTrafficGuidance.GetLateralCircuitsForRunway(airfield, runway.BaseEnd, false).ToArray());
			// North of an eastbound 09 is its left side, so only the left-hand query finds the
			// full circuit.
			Assert.Equal(new[] { both }, AirfieldTrafficGuidance.GetFullCircuits(airfield, runway.BaseEnd, CircuitDirection.Left).ToArray());
			Assert.Empty(AirfieldTrafficGuidance.GetFullCircuits(airfield, runway.BaseEnd, CircuitDirection.Right));
			// North of the runway is the right-hand side for 27.
			Assert.Equal(new[] { both }, AirfieldTrafficGuidance.GetFullCircuits(airfield, runway.FarEnd, CircuitDirection.Right).ToArray());

			runway.FarThresholdPosition = EarthPosition.Unknown;
			// Judging a full circuit needs both thresholds, so clearing the far one makes the same
			// guidance fail.
			Assert.False(both.IsFullCircuit(runway));
		}

		// Plate corners tied to 10E 50N (top left), 11E 50N (top right) and 10E 49N (bottom left).
		static GeoReferencingInformation CreateGeoref(int count)
		{
			PointF[] plate = { new PointF(0, 0), new PointF(1, 0), new PointF(0, 1), new PointF(1, 1) };
			EarthPosition[] world = { new EarthPosition(10, 50), new EarthPosition(11, 50), new EarthPosition(10, 49), new EarthPosition(11, 49) };
			// Take(count) chooses between three and four control pairs. The four pairs are
			// consistent with each other.
			return new GeoReferencingInformation(1, 0.1f, 0.2f, 0.8f, 0.6f, GeoReferencePlateOrientation.Upright, plate.Take(count).ToArray(), world.Take(count).ToArray());
		}

		[Fact]
		public void PlateToWorldFollowsTheMercatorFit()
		{
			// Three points fit exactly; a fourth consistent one changes nothing.
			foreach (GeoReferencingInformation georef in new[] { CreateGeoref(3), CreateGeoref(4) })
			{
				// The top-left control point maps back exactly.
				Assert.Equal(new EarthPosition(10, 50), georef.PlateToWorld(0, 0));
				EarthPosition corner = georef.PlateToWorld(1, 1);
				Assert.Equal(11, corner.LongitudeInDegrees, 4);
				Assert.Equal(49, corner.LatitudeInDegrees, 4);

				// Half way down the plate is half way in Mercator y, north of the 49.5 degree parallel:
				// 2 atan(exp((y(50) + y(49)) / 2)) - 90 degrees, y(p) = ln tan(45 + p/2).
				EarthPosition middle = georef.PlateToWorld(0.5, 0.5);
				// Longitude is linear in plate x, so x = 0.5 gives 10.5.
				Assert.Equal(10.5, middle.LongitudeInDegrees, 4);
				Assert.Equal(49.502555, middle.LatitudeInDegrees, 4);
			}
		}

		[Fact]
		public void PlateAcrossTheDatelineStaysContinuous()
		{
			GeoReferencingInformation georef = new GeoReferencingInformation(0, 0, 0, 1, 1, GeoReferencePlateOrientation.RotatedLeft,
				new[] { new PointF(0, 0), new PointF(1, 0), new PointF(0, 1) },
				new[] { new EarthPosition(179.5, 1), new EarthPosition(-179.5, 1), new EarthPosition(179.5, 0) });

			// The control points at x 0 and 1 are 179.5 and -179.5, one degree apart across the
			// dateline rather than 359 apart. Halfway is therefore 180, and either sign is
			// accepted.
			Assert.Equal(180, Math.Abs(georef.PlateToWorld(0.5, 0).LongitudeInDegrees), 4);
			// 179.5 + 0.25 = 179.75 past the first point, i.e. 180.25, which wraps to -179.75.
			Assert.Equal(-179.75, georef.PlateToWorld(0.75, 0).LongitudeInDegrees, 4);
		}

		[Fact]
		public void GeoreferencingNeedsThreePointsNotInALine()
		{
			PointF[] plate = { new PointF(0, 0), new PointF(1, 0) };
			EarthPosition[] world = { new EarthPosition(10, 50), new EarthPosition(11, 50) };
			// Two control pairs are too few.
			Assert.Throws<ArgumentException>(() => new GeoReferencingInformation(0, 0, 0, 1, 1, GeoReferencePlateOrientation.Upright, plate, world));

			PointF[] inLine = { new PointF(0, 0), new PointF(0.5f, 0.5f), new PointF(1, 1) };
			EarthPosition[] three = { new EarthPosition(10, 50), new EarthPosition(11, 50), new EarthPosition(10, 49) };
			// The three plate points lie on the line y = x, so no plane fit exists.
			Assert.Throws<ArgumentException>(() => new GeoReferencingInformation(0, 0, 0, 1, 1, GeoReferencePlateOrientation.Upright, inLine, three));
			// Three plate points with only two world points must also be rejected.
			Assert.Throws<ArgumentException>(() => new GeoReferencingInformation(0, 0, 0, 1, 1, GeoReferencePlateOrientation.Upright, inLine, world));
		}

		[Fact]
		public void FrequenciesShowInMegahertzOrKilohertz()
		{
			// Without units the value is shown in MHz with three decimals.
			Assert.Equal("123.450", RadioService.FormatFrequency(123.45, false));
			Assert.Equal("118.250 MHz", RadioService.FormatFrequency(118.25, true));
			// Below 1 MHz the value is shown in kHz: 0.4155 × 1000 = 415.5.
			Assert.Equal("415.5 kHz", RadioService.FormatFrequency(0.4155, true));
		}

		[Fact]
		public void DuplicateFrequencyIsSameCallsignOnSameFrequency()
		{
			RadioStation tower = new RadioStation("Compton Tower", 122.7);
			RadioStation other = new RadioStation("Compton Radio", 122.7);
			RadioStation repeat = new RadioStation("COMPTON TOWER", 122.7);
			RadioStation duplicate;

			// The same frequency under a different callsign is not a duplicate, and neither is the
			// same callsign on another frequency.
			Assert.False(Aerodrome.HasDuplicateFrequencies(new[] { tower, other, new RadioStation("Compton Tower", 121.5) }, out duplicate));
			Assert.Null(duplicate);
			Assert.True(Aerodrome.HasDuplicateFrequencies(new[] { tower, other, repeat }, out duplicate));
			// Callsigns are compared without regard to case. The later station of the matching
			// pair is the one reported.
			Assert.Same(repeat, duplicate);
		}
	}
}
