using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Garvelix.Mapping;
using Garvelix.Mapping.Managers;
using Xunit;

namespace DataCreator.Tests
{
	// Expected values are worked by hand: one degree of arc is R·π/180 = 60.10774 nm for the
	// library's earth radius R = 3443.919807316 nm.
	public class MappingTests
	{
		const double Degree = 60.10773981;

		static EarthPosition P(double longitude, double latitude) => new EarthPosition(longitude, latitude);

		class Spot : SpotEntity
		{
			public Spot(EarthPosition position) : base(position) { }
		}

		static PositionEntityManager<Spot> Manager(params EarthPosition[] positions)
		{
			var manager = new PositionEntityManager<Spot>(new MapDataManager());
			manager.AddPackage(new EntityPackage<Spot>(positions.Select(p => new Spot(p)).ToArray()), false);
			return manager;
		}

		static SphereRegion Box(double west, double span, double south, double north) =>
			new SphereRegion { LongitudeStart = west, LongitudeSpan = span, FurthestSouth = south, FurthestNorth = north };

		[Fact]
		public void GreatCircleDistanceAndHeading()
		{
			Assert.Equal(Degree, GreatCircle.CalculateDistance(P(0, 0), P(1, 0)), 3);
			Assert.Equal(90, GreatCircle.CalculateHeading(P(0, 0), P(1, 0)), 3);
			Assert.Equal(0, GreatCircle.CalculateHeading(P(0, 0), P(0, 1)), 3);
			// Along the 60N parallel over 10 degrees: 2R·asin(cos60·sin5) and the initial bearing
			// atan2(sin10·cos60, cos60·sin60 − sin60·cos60·cos10) = 85.667.
			Assert.Equal(300.2525, GreatCircle.CalculateDistance(P(0, 60), P(10, 60)), 2);
			Assert.Equal(85.667, GreatCircle.CalculateHeading(P(0, 60), P(10, 60)), 2);
		}

		[Fact]
		public void QuickCloseTestsNearThePoleAndAcrossTheDateline()
		{
			// 0.002 degrees across the pole is 0.12 nm; 0.999 nm due north stays under a mile.
			Assert.True(GreatCircle.FastCloserThan(P(0, 89.999), P(180, 89.999), 1));
			Assert.True(GreatCircle.FastCloserThan(P(0, 0), P(0, 0.999 / Degree), 1));
			// 0.2 degrees across the dateline is 12 nm; 5 degrees at 80N, 2·asin(cos80·sin2.5) = 52.2 nm.
			Assert.True(GreatCircle.FastCloserThan(P(179.9, 0), P(-179.9, 0), 20));
			Assert.True(GreatCircle.FastCloserThan(P(0, 80), P(5, 80), 55));
			Assert.False(GreatCircle.FastCloserThan(P(0, 80), P(5, 80), 50));
			// 0.02 degrees across the dateline is 1.2 nm; 0.06 degrees east and north is 5.1 nm.
			Assert.True(GeometryUtilities.ArePositionsClose(P(179.99, 0), P(-179.99, 0), 5));
			Assert.True(GeometryUtilities.ArePositionsClose(P(0, 0), P(0.06, 0.06), 5.5));
		}

		[Fact]
		public void RhumbLineFollowsTheParallel()
		{
			// 10 degrees of longitude at 60N: 10 · cos60 · 60.10774 = 300.539 nm, due east.
			Assert.Equal(300.539, RhumbLine.CalculateDistance(P(0, 60), P(10, 60)), 2);
			Assert.Equal(90, RhumbLine.CalculateHeading(P(0, 60), P(10, 60)), 3);
			Assert.Equal(Degree, new RhumbLine(P(0, 0), P(0, 1)).Distance, 3);
		}

		[Fact]
		public void CrossTrackErrorIsSignedBySide()
		{
			// A point 1 degree north of an eastbound equator course is one degree of arc to the left.
			Assert.Equal(-Degree, GreatCircle.CalculateCrossTrackError(P(0, 0), P(10, 0), P(5, 1)), 2);
			Assert.Equal(Degree, GreatCircle.CalculateCrossTrackError(P(0, 0), P(10, 0), P(5, -1)), 2);
			// Beyond the segment's end there is no perpendicular foot.
			Assert.True(double.IsNaN(GreatCircle.CalculateCrossTrackErrorFromSegment(P(0, 0), P(10, 0), P(15, 1), out _)));
			// A track of 359.3 and a bearing of 0.7 to the position differ by 1.4 degrees, not 358.6:
			// the position is 15.02 nm along the segment and 0.38 nm to its right.
			Assert.Equal(0.38, GreatCircle.CalculateCrossTrackErrorFromSegment(P(0, 50), P(-0.01, 50.5), P(0.005, 50.25), out double along), 2);
			Assert.Equal(15.02, along, 2);
		}

		[Fact]
		public void DmsTextIsRoundedToTheHundredthsOfASecondShown()
		{
			Assert.StartsWith("N100000.03", new EarthPosition(0, 10 + 0.03 / 3600).ToStringDms(System.Globalization.CultureInfo.InvariantCulture, 2));
		}

		[Fact]
		public void LongPackingKeepsThePole()
		{
			Assert.Equal(P(10, 90), EarthPosition.ConvertFromLong(EarthPosition.ConvertToLong(P(10, 90))));
		}

		[Fact]
		public void BearingSideAndArcContainment()
		{
			// 350 is anticlockwise of 10, so to the left looking along 10.
			Assert.True(BearingUtilities.IsToTheLeftOf(350, 10));
			Assert.False(BearingUtilities.IsToTheLeftOf(10, 350));
			// An arc from 0 running 270 degrees east holds 260 (-100) but not 280 (-80).
			Assert.True(BearingUtilities.ArcContainsAngle(0, 270, 260));
			Assert.False(BearingUtilities.ArcContainsAngle(0, 270, 280));
		}

		[Fact]
		public void ClipPolygonToBoxGivesTheOverlap()
		{
			var square = new[] { P(0, 0), P(10, 0), P(10, 10), P(0, 10) };
			EarthPosition[] clipped = GeometryUtilities.ClipPolygon(Box(5, 10, 5, 15), square);

			Assert.Equal(4, clipped.Length);
			foreach (EarthPosition corner in new[] { P(5, 5), P(10, 5), P(10, 10), P(5, 10) })
				Assert.Contains(clipped, p => p == corner);
		}

		[Fact]
		public void ClipPolylineCutsAtTheEdges()
		{
			EarthPosition[] clipped = GeometryUtilities.ClipPolyline(Box(0, 10, 0, 10), new[] { P(-5, 5), P(5, 5) });
			Assert.Equal(new[] { P(0, 5), P(5, 5) }, clipped);
		}

		[Fact]
		public void ClippingRefusesABoxAcrossTheDateline()
		{
			Assert.Throws<InvalidOperationException>(() => GeometryUtilities.ClipPolygon(Box(170, 20, 0, 10), new[] { P(0, 0), P(1, 0), P(1, 1) }));
		}

		[Fact]
		public void LineSimplificationKeepsOnlyTheCorner()
		{
			// The middle point is a degree off the end-to-end chord and is kept; the others lie
			// on the chords either side of it.
			var line = new[] { P(0, 0), P(1, 0.5), P(2, 1), P(3, 0.5), P(4, 0) };
			Assert.Equal(new[] { P(0, 0), P(2, 1), P(4, 0) }, GeometryUtilities.ReduceLineComplexity(line, 1));

			var flat = new[] { P(0, 0), P(1, 0.001), P(2, 0), P(3, 0.001), P(4, 0) };
			Assert.Equal(new[] { P(0, 0), P(4, 0) }, GeometryUtilities.ReduceLineComplexity(flat, 1));
		}

		[Fact]
		public void DensifyingUsesTheGivenSpacing()
		{
			// Two degrees of meridian, 120.2 nm, filled every 50 nm.
			EarthPosition[] dense = GeometryUtilities.EnsureSmallestLineDistance(new[] { P(0, 0), P(0, 2) }, 50);
			Assert.Equal(new double[] { 0, 50, 100, 120 }, dense.Select(p => Math.Round(GreatCircle.CalculateDistance(P(0, 0), p))));
		}

		[Fact]
		public void PointInPolygonWithHole()
		{
			var points = new[] { P(0, 0), P(0, 10), P(10, 10), P(10, 0), P(4, 4), P(6, 4), P(6, 6), P(4, 6) };
			var holy = new HolyPolygonGeometry(points, new[] { 0, 4 });

			Assert.True(holy.ContainsPosition(P(2, 2)));
			Assert.False(holy.ContainsPosition(P(5, 5)));
			Assert.False(holy.ContainsPosition(P(11, 5)));
			Assert.Equal(new[] { P(4, 4), P(6, 4), P(6, 6), P(4, 6) }, holy.GetPolygons()[1]);
			// From the hole's middle to its nearest edges, the meridians a degree east and west:
			// asin(sin1·cos5) = 0.99619 degrees of arc.
			Assert.Equal(0.99619 * Degree, GeometryUtilities.DistanceFromGeometry(holy, P(5, 5)), 1);
		}

		[Fact]
		public void RegionAcrossTheDateline()
		{
			var region = new SphereRegion(new[] { P(170, 0), P(-170, 10) });

			Assert.True(region.CrossesDateline);
			Assert.Equal(170, region.LongitudeStart, 3);
			Assert.Equal(20, region.LongitudeSpan, 3);
			Assert.True(region.Contains(P(180, 5)));
			Assert.True(region.Contains(P(-175, 5)));
			Assert.True(region.Contains(P(-170, 10)));
			Assert.False(region.Contains(P(0, 5)));
			Assert.False(region.Contains(P(165, 5)));
			Assert.True(region.IntersectsWith(new SphereRegion(P(-175, 5), 60)));
			Assert.False(region.IntersectsWith(new SphereRegion(P(0, 5), 60)));
			Assert.True(region.Contains(Box(175, 10, 2, 8)));
			Assert.False(region.Contains(Box(175, 20, 2, 8)));
		}

		[Fact]
		public void AddRangePointWidensTheShorterWay()
		{
			var region = new SphereRegion(P(175, 0));
			region.AddRangePoint(P(-175, 1));
			Assert.Equal(175, region.LongitudeStart, 3);
			Assert.Equal(10, region.LongitudeSpan, 3);

			region.AddRangePoint(P(170, -1));
			Assert.Equal(170, region.LongitudeStart, 3);
			Assert.Equal(15, region.LongitudeSpan, 3);
			Assert.Equal(-1, region.FurthestSouth, 3);
			Assert.Equal(1, region.FurthestNorth, 3);
		}

		[Fact]
		public void RegionEmptyAndEdgeRules()
		{
			SphereRegion region = default(SphereRegion);
			Assert.True(region.IsEmpty);
			Assert.True(SphereRegion.Empty.IsEmpty);
			Assert.False(region.Contains(P(0, 0)));
			Assert.False(region.IntersectsWith(Box(-180, 360, -90, 90)));
			Assert.True(new SphereRegion(new EarthPosition[0]).IsEmpty);

			// Edges count as inside: a one-point region holds its point, and a north-south line
			// (no longitude span) on a box's western edge meets the box.
			Assert.True(new SphereRegion(P(3, 4)).Contains(P(3, 4)));
			Assert.True(Box(0, 2, 0, 2).IntersectsWith(new SphereRegion(new[] { P(0, 0.5), P(0, 1.5) })));
			Assert.True(new SphereRegion(new[] { P(0, 0.5), P(0, 1.5) }).IntersectsWith(Box(0, 2, 0, 2)));
		}

		[Fact]
		public void CircleRegionClampsAtThePole()
		{
			var region = new SphereRegion(P(0, 89.5), 60);
			Assert.Equal(90, region.FurthestNorth, 3);
			Assert.Equal(360, region.LongitudeSpan, 3);

			// Away from the poles: 60 nm is 0.9982 degrees of latitude either side.
			region = new SphereRegion(P(10, 0), 60);
			Assert.Equal(60 / Degree, region.FurthestNorth, 3);
			Assert.Equal(10 - 60 / Degree, region.LongitudeStart, 3);
		}

		[Fact]
		public void FindWithinUsesTheGreatCircleDistance()
		{
			var manager = Manager(P(0, 0), P(0, 1), P(1, 0), P(0, 2), P(1.5, 1.5));
			// 0, 60.1, 60.1 nm are inside 100 nm; 120.2 and 127.5 nm are not.
			Assert.Equal(3, manager.FindWithin(P(0, 0), 100).Count());
			Assert.Single(manager.FindWithin(P(0, 0), 100, s => s.Position.LatitudeInDegrees > 0.5));
		}

		[Fact]
		public void FindWithinAcrossTheDatelineAndNearThePole()
		{
			// 0.2 degrees of longitude on the equator is 12 nm.
			Assert.Single(Manager(P(179.9, 0)).FindWithin(P(-179.9, 0), 20));
			// Across the pole: 0.2 degrees of latitude, 12 nm.
			Assert.Single(Manager(P(180, 89.9)).FindWithin(P(0, 89.9), 20));
		}

		[Fact]
		public void SafeEnumeratorsDisposeTheWrappedIterator()
		{
			bool released = false;
			IEnumerable<int> Items() { try { yield return 1; yield return 2; } finally { released = true; } }

			var sync = new ReaderWriterLockSlim();
			using (var enumerator = new SafeEnumeratorSlim<int>(Items(), sync)) Assert.True(enumerator.MoveNext());
			Assert.True(released);
			Assert.False(sync.IsReadLockHeld);

			released = false;
			using (var enumerator = new SafeEnumerator<int>(Items(), new object())) Assert.True(enumerator.MoveNext());
			Assert.True(released);
		}

		[Fact]
		public void FindNearestHonoursTheLimit()
		{
			var manager = Manager(P(0, 0), P(0, 2));
			Assert.Equal(P(0, 2), manager.FindNearest(P(0, 1.9)).Position);
			// The nearest is 0.1 degree, 6.01 nm, away.
			Assert.Null(manager.FindNearest(P(0, 1.9), 5));
			Assert.Equal(P(0, 2), manager.FindNearest(P(0, 1.9), 10).Position);
			Assert.Equal(P(0, 0), manager.FindNearest(P(0, 1.9), double.NaN, s => s.Position.LatitudeInDegrees < 1).Position);
			Assert.Equal(P(0, 2), manager.FindAt(P(0, 2)).Position);
			Assert.Throws<ArgumentOutOfRangeException>(() => manager.FindNearest(P(0, 0), 1001));
		}

		[Fact]
		public void CircleOutline()
		{
			var circle = new CircleGeometry(P(0, 0), 3);
			EarthPosition[] points = circle.GetPointsUnfiltered();

			// Under 5 nm a circle has 36 points, the first due north at 3/R radians of latitude.
			Assert.Equal(36, points.Length);
			Assert.Equal(0.04991, points[0].LatitudeInDegrees, 4);
			Assert.Equal(0, points[0].LongitudeInDegrees, 4);
			Assert.All(points, p => Assert.Equal(3, GreatCircle.CalculateDistance(P(0, 0), p), 3));
			Assert.True(circle.ContainsPosition(P(0, 0.04)));
			Assert.False(circle.ContainsPosition(P(0.06, 0)));
			// 20 nm: ceil(2π·20) = 126 points.
			Assert.Equal(126, new CircleGeometry(P(0, 0), 20).GetPointsUnfiltered().Length);
		}

		[Fact]
		public void ComplexGeometryArcRunsTheGivenWay()
		{
			EarthPosition centre = P(0, 0);
			EarthPosition north = P(0, 0.04991);
			EarthPosition end = GreatCircle.CalculatePosition(centre, 95, 3);

			ComplexGeometry Slice(bool clockwise) => new ComplexGeometry(new[] {
				new ComplexGeometryStep(centre), new ComplexGeometryStep(north),
				new ComplexGeometryArcStep(centre, 3, end, clockwise), new ComplexGeometryStep(centre) });

			// 36 points to the circle: 95 degrees take 10 chords (9 new points), 265 degrees 27 (26).
			ComplexGeometry clockwiseSlice = Slice(true);
			EarthPosition[] points = clockwiseSlice.GetPointsUnfiltered();
			Assert.Equal(13, points.Length);
			Assert.All(points.Skip(1).Take(11), p => Assert.Equal(3, GreatCircle.CalculateDistance(centre, p), 2));
			Assert.True(clockwiseSlice.ContainsPosition(P(0.02, 0.02)));
			Assert.False(clockwiseSlice.ContainsPosition(P(-0.02, 0.02)));

			ComplexGeometry anticlockwiseSlice = Slice(false);
			Assert.Equal(30, anticlockwiseSlice.GetPointsUnfiltered().Length);
			Assert.True(anticlockwiseSlice.ContainsPosition(P(-0.02, 0.02)));
			Assert.False(anticlockwiseSlice.ContainsPosition(P(0.02, 0.02)));
		}

		[Fact]
		public void JoinedCirclesCoverBothCirclesAndTheGap()
		{
			// Two 1 nm circles 6 nm apart on the equator make one stadium-shaped outline.
			AreaGeometry joined = GeometryUtilities.CreateJoinedCircles(P(0, 0), 1, P(0.1, 0), 1);

			Assert.IsType<ComplexGeometry>(joined);
			Assert.True(joined.ContainsPosition(P(0.05, 0)));
			Assert.True(joined.ContainsPosition(P(-0.01, 0)));
			Assert.True(joined.ContainsPosition(P(0.11, 0)));
			Assert.False(joined.ContainsPosition(P(0.05, 0.03)));
			Assert.False(joined.ContainsPosition(P(-0.02, 0)));
		}

		[Fact]
		public void PolygonAcrossTheDatelineContainsBothSides()
		{
			var polygon = new PolygonGeometry(new[] { P(170, -5), P(-170, -5), P(-170, 5), P(170, 5) });

			Assert.True(polygon.CrossesDateline);
			Assert.True(polygon.ContainsPosition(P(179.5, 0)));
			Assert.True(polygon.ContainsPosition(P(-179.5, 0)));
			Assert.False(polygon.ContainsPosition(P(0, 0)));
			Assert.Equal(190, MultiplePointsGeometry.GetPointsAdjustedForDateline(polygon.Points, true)[1].LongitudeInDegrees, 3);
		}

		[Fact]
		public void GeometriesIntersectAndNest()
		{
			var a = new PolygonGeometry(new[] { P(0, 0), P(0, 4), P(4, 4), P(4, 0) });
			var b = new PolygonGeometry(new[] { P(3, 3), P(3, 6), P(6, 6), P(6, 3) });
			var c = new PolygonGeometry(new[] { P(10, 10), P(10, 12), P(12, 12), P(12, 10) });

			Assert.True(GeometryUtilities.DoGeometriesIntersect(a, b));
			Assert.False(GeometryUtilities.DoGeometriesIntersect(a, c));
			Assert.True(GeometryUtilities.PolygonInPolygon(a.Points, new[] { P(1, 1), P(1, 2), P(2, 2), P(2, 1) }));
			Assert.False(GeometryUtilities.PolygonInPolygon(a.Points, b.Points));
		}

		[Fact]
		public void PolygonDirectionFromWinding()
		{
			// North, east, south: clockwise seen from above.
			var clockwise = new[] { P(0, 0), P(0, 10), P(10, 10), P(10, 0) };
			Assert.Equal(PolygonDirection.Clockwise, clockwise.GetPolygonDirection());
			Assert.Equal(PolygonDirection.Anticlockwise, clockwise.Reverse().ToArray().GetPolygonDirection());
		}

		[Fact]
		public void ClippingManagerCullsAndCaches()
		{
			var mapData = new MapDataManager();
			var inside = new Spot(P(1, 1));
			var line = new TestLine(new PolylineGeometry(new[] { P(0, 0), P(0.001, 0) }));
			var meridian = new TestLine(new PolylineGeometry(new[] { P(1, 0.5), P(1, 1.5) }));
			mapData.AddEntitiesCore(new Entity[] { inside, new Spot(P(50, 50)), line, meridian });
			var manager = new EarthClippingManager(mapData);

			// The 0.06 nm line is smaller than the 1 nm detail size and is culled.
			List<Entity> found = manager.GetEntities(Box(0, 2, 0, 2), 100000, 1, 1).ToList();
			Assert.Equal(new Entity[] { inside, meridian }, found);

			// A request inside the enlarged (3x) region at the same scale reuses the cache.
			var first = manager.GetEntities(Box(0, 2, 0, 2), 100000, 1, 1);
			Assert.Same(first, manager.GetEntities(Box(-1, 2, 0, 2), 100000.5, 1, 1));
			mapData.RaiseMappedEntitiesChanged();
			Assert.NotSame(first, manager.GetEntities(Box(-1, 2, 0, 2), 100000.5, 1, 1));
			// Beyond 1:3,000,000 spot entities are culled; lines are not culled by scale.
			Assert.Equal(new Entity[] { meridian }, manager.GetEntities(Box(0, 2, 0, 2), 4000000, 1, 1));
			// A smaller detail size at the same region and scale is not served the culled list.
			Assert.Equal(new Entity[] { line, meridian }, manager.GetEntities(Box(0, 2, 0, 2), 4000000, 1, 0.01f));
		}

		class TestLine : LinearEntity
		{
			public TestLine(PolylineGeometry geometry) : base(geometry) { }
		}

		[Fact]
		public void VerticalPositionsCompareAndConvert()
		{
			var height = new VerticalPosition(VerticalPositionType.Height, 1000);
			Assert.Equal(1500, height.GetAltitude(500));
			Assert.Equal(2000, VerticalPosition.Altitude(2000).GetAltitude(500));
			Assert.True(VerticalPosition.Surface == new VerticalPosition(VerticalPositionType.Height, 0));
			Assert.True(VerticalPosition.Surface != VerticalPosition.SeaLevel);
			Assert.True(VerticalPosition.Unlimited.GetAltitude(0) > VerticalPosition.Altitude(60000).GetAltitude(0));
			// The text the circuit level box reads back as AAL or MSL.
			Assert.Equal("1000 AAL", height.ToPlainString());
			Assert.Equal("2000 MSL", VerticalPosition.Altitude(2000).ToPlainString());
			Assert.Equal(string.Empty, VerticalPosition.Invalid.ToPlainString());
		}

		[Fact]
		public void EntityDescriptionFormats()
		{
			var info = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Elev", "100ft"), new KeyValuePair<string, string>("", "Note") };
			Assert.Equal("Name", Entity.GetDescription("Name", info, EntityInformationFormattingType.NameOnly));
			Assert.Equal("Name (Elev: 100ft, Note)", Entity.GetDescription("Name", info, EntityInformationFormattingType.SingleLine));
			Assert.Equal("Name\r\nElev: 100ft\r\nNote", Entity.GetDescription("Name", info, EntityInformationFormattingType.MultipleLine));
		}
	}
}
