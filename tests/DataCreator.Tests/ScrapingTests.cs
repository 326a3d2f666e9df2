/*
 * Tests two things: how free text is turned into airspace geometry with vertical limits, and how
 * shapefiles are imported. The text tests call AirspaceScraper.FindGeometry, the NOTAM item E and
 * text functions of GeometryScraping, and the coordinate matcher. They check the shape type, the
 * points, the warnings and the limits that come back. The shapefile tests first write small .shp
 * and .dbf files byte by byte into a temporary folder, using WriteShapefile, WriteBigEndian and
 * WriteDbf. They then read the files back with ShapeFileImporter and pass the geometries to
 * ShapeFileConversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Garvelix.Aviation;
using Garvelix.Aviation.Data.Scraping;
using Garvelix.Aviation.Loaders;
using Garvelix.Mapping;
using Garvelix.PelroZo.AeroData.Scenery;
using Garvelix.PelroZo.Scraping;
using Xunit;

namespace DataCreator.Tests
{
	public class ScrapingTests
	{
		/// <summary>
		/// Assert.Equal with a precision of 4 rounds both values to four decimals, so the expected
		/// and actual positions must agree to about 0.0001 degrees. EarthPosition takes longitude
		/// before latitude, and the checks here follow that order.
		/// </summary>
		private static void AssertPosition(double longitude, double latitude, EarthPosition actual)
		{
			Assert.Equal(longitude, actual.LongitudeInDegrees, 4);
			Assert.Equal(latitude, actual.LatitudeInDegrees, 4);
		}

		/// <summary>
		/// Reorders the arguments of AirspaceScraper.FindGeometry so that existing airspaces can be
		/// passed as a trailing params list. The vertical limits come back through the out
		/// parameter.
		/// </summary>
		private static Geometry FindGeometry(string text, out VerticalGeometry vertical, ScrapingParameters p, params AirspaceEntity[] airspaces)
		{
			return AirspaceScraper.FindGeometry(text, out vertical, airspaces, p);
		}

		// 513012N = 51 + 30/60 + 12/3600 = 51.50333; 0011530W = -(1 + 15/60 + 30/3600) = -1.25833.
		[Theory]
		[InlineData("CIRCLE RADIUS 2 NM CENTRED ON 513012N 0011530W\nSFC - 2500FT AMSL", 2, -1.258333, 51.503333, VerticalPositionType.Height, 0, VerticalPositionType.Altitude, 2500)]
		[InlineData("A circle, 2.5 NM radius, centred at 5130N 00115W. 1500ft AGL - FL95", 2.5, -1.25, 51.5, VerticalPositionType.Height, 1500, VerticalPositionType.FlightLevel, 9500)]
		public void FindGeometryReadsCircle(string text, double radius, double longitude, double latitude,
			VerticalPositionType bottomType, int bottom, VerticalPositionType topType, int top)
		{
			VerticalGeometry vertical;
			var circle = Assert.IsType<CircleGeometry>(FindGeometry(text, out vertical, new ScrapingParameters()));

			Assert.Equal(radius, circle.Radius, 6);
			AssertPosition(longitude, latitude, circle.Centre);
			// Surface is expected as a Height of 0. FL95 is expected as FlightLevel 9500, the
			// level times 100, so flight levels are compared in the same feet as altitudes.
			Assert.True(vertical.Bottom == new VerticalPosition(bottomType, bottom));
			Assert.True(vertical.Top == new VerticalPosition(topType, top));
		}

		[Fact]
		public void FindGeometryReadsPolygonAndLimitsWrittenTopFirst()
		{
			// The closing repeat of the first point is left out; the stacked "FL95 / SFC" is
			// SFC to FL95.
			VerticalGeometry vertical;
			var polygon = Assert.IsType<PolygonGeometry>(FindGeometry(
				"505000N 0010000W - 510000N 0010000W (BRAVO) - 510000.5N 0005000W - 505000N 0010000W\nFL95\nSFC",
				out vertical, new ScrapingParameters()));

			// Four coordinates give three points, because the last one repeats the first. The
			// "(BRAVO)" label between two coordinates does not break the run.
			Assert.Equal(3, polygon.Points.Length);
			AssertPosition(-1, 50.833333, polygon.Points[0]);
			AssertPosition(-1, 51, polygon.Points[1]);
			// 510000.5N carries decimal seconds and becomes 51 + 0.5/3600. 0005000W is -50/60,
			// which is -5/6.
			AssertPosition(-5 / 6.0, 51 + 0.5 / 3600, polygon.Points[2]);
			Assert.True(vertical.Bottom == VerticalPosition.Surface);
			Assert.True(vertical.Top == new VerticalPosition(VerticalPositionType.FlightLevel, 9500));
		}

		/// <summary>
		/// Every case gives back null. Unrecognised text and a circle with no radius raise no
		/// warning. An unclosed outline, or a second area after the first, adds exactly one warning
		/// to the parameters.
		/// </summary>
		[Theory]
		[InlineData("SEE CHART ENR 6", 0)]
		[InlineData("CIRCLE CENTRED ON 513012N 0011530W", 0)]	// no radius
		[InlineData("505000N 0010000W - 510000N 0010000W - 510000N 0005000W", 1)]	// not closed
		[InlineData("505000N 0010000W - 510000N 0010000W - 510000N 0005000W - 505000N 0010000W. " +
			"AND 525000N 0010000W - 530000N 0010000W - 530000N 0005000W TO POINT OF ORIGIN", 1)]	// two areas
		public void FindGeometryRefusesTextItCannotRead(string text, int warnings)
		{
			var p = new ScrapingParameters();
			VerticalGeometry vertical;

			Assert.Null(FindGeometry(text, out vertical, p));
			Assert.Equal(warnings, p.Warnings.Count);
			// When no geometry is found, the out limits still hold a default: surface to
			// unlimited.
			Assert.True(vertical.Bottom == VerticalPosition.Surface && vertical.Top == VerticalPosition.Unlimited);
		}

		[Fact]
		public void FindGeometryFollowsArc()
		{
			// A 10 nm tall box west of 0030000W closed by a clockwise 5 nm arc about 510000N
			// 0003000W from its north corner (510500N) round the east to its south corner (505500N).
			VerticalGeometry vertical;
			var area = Assert.IsType<ComplexGeometry>(FindGeometry(
				"505500N 0003000W - 505500N 0010000W - 510500N 0010000W - 510500N 0003000W " +
				"THEN CLOCKWISE ARC RADIUS 5 NM CENTRED ON 510000N 0003000W TO 505500N 0003000W",
				out vertical, new ScrapingParameters()));

			var centre = new EarthPosition(-0.5, 51);
			// The box's straight sides all lie at or west of 0.5W, so any point east of -0.499 can
			// only come from the arc.
			var arcPoints = area.GetPointsUnfiltered().Where(x => x.LongitudeInDegrees > -0.499).ToArray();
			Assert.NotEmpty(arcPoints);
			// A precision of 1 rounds each distance to one decimal, so every arc point must lie
			// between 4.95 and 5.05 nm from the centre.
			Assert.All(arcPoints, x => Assert.Equal(5, GreatCircle.CalculateDistance(centre, x), 1));
			// A point 4 nm due east of the centre is inside and one 6 nm east is outside. This
			// shows the arc bulges east, as a clockwise arc from the north corner should.
			Assert.True(area.ContainsPosition(GreatCircle.CalculatePosition(centre, 90, 4)));
			Assert.False(area.ContainsPosition(GreatCircle.CalculatePosition(centre, 90, 6)));
		}

		[Fact]
		public void FindGeometryFollowsBorderOfExistingAirspace()
		{
			// From 51N 0E to 52N 0E along the existing area's boundary: the short way passes its
			// vertex at 51.5N 0.5E, the long way its two vertices at 2E.
			var existing = new AirspaceEntity(AirspaceType.Danger, AirspaceClassification.None, AirspaceActive.None, AirspaceApplicability.Unspecified,
				"EAST RANGE", "D1", "", "", "", "", new PolygonGeometry(new[] {
					new EarthPosition(0, 51), new EarthPosition(0.5, 51.5), new EarthPosition(0, 52), new EarthPosition(2, 52), new EarthPosition(2, 51) }),
				new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Unlimited));
			VerticalGeometry vertical;
			var polygon = Assert.IsType<PolygonGeometry>(FindGeometry(
				"510000N 0010000W - 510000N 0000000E THEN ALONG THE EAST RANGE BOUNDARY TO 520000N 0000000E - 510000N 0010000W",
				out vertical, new ScrapingParameters(), existing));

			// The route is 51N 1W, then 51N 0E, then along the boundary, then 52N 0E. After the
			// closing repeat is dropped this gives four points. Points[2] is the 51.5N 0.5E
			// vertex, so the shorter way round the boundary was taken rather than the way through
			// the two vertices at 2E.
			Assert.Equal(4, polygon.Points.Length);
			AssertPosition(0.5, 51.5, polygon.Points[2]);
			AssertPosition(0, 52, polygon.Points[3]);
		}

		[Fact]
		public void NotamItemEGeometriesTakeTheirOwnLimits()
		{
			// Two areas, each followed by its own limits, are separated by a CRLF line break. The
			// second area's limits are joined by an en dash rather than a hyphen.
			string itemE = "E) Air display wi 2nm radius of 5130N00100W sfc-6000ft amsl.\r\n" +
				"Area bounded by 5200N00100W - 5210N00100W - 5210N00050W FL50\u2013FL95";

			// AllowOpenPolygons lets the three-point outline, which never returns to its start, be
			// accepted as an area.
			var matches = GeometryScraping.GetNotamGeometriesFromItemE(itemE, null, new ScrapingParameters { AllowOpenPolygons = true });

			Assert.Equal(2, matches.Length);
			var circle = Assert.IsType<CircleGeometry>(matches[0].Geometry);
			Assert.Equal(2, circle.Radius);
			AssertPosition(-1, 51.5, circle.Centre);
			Assert.True(matches[0].VerticalGeometry.Bottom == VerticalPosition.Surface);
			Assert.True(matches[0].VerticalGeometry.Top == VerticalPosition.Altitude(6000));
			var polygon = Assert.IsType<PolygonGeometry>(matches[1].Geometry);
			Assert.Equal(3, polygon.Points.Length);
			// 5210N00050W is latitude 52 + 10/60 = 52 1/6 and longitude -50/60 = -5/6.
			AssertPosition(-5 / 6.0, 52 + 1 / 6.0, polygon.Points[2]);
			// The polygon's bottom is its own FL50, stored as 5000, and not the circle's surface
			// limit.
			Assert.True(matches[1].VerticalGeometry.Bottom == new VerticalPosition(VerticalPositionType.FlightLevel, 5000));
		}

		[Fact]
		public void NotamItemEOpenAreaIsRefusedUnlessAllowed()
		{
			// An open outline is refused without AllowOpenPolygons, so the limits have no area.
			var p = new ScrapingParameters();
			// Without AllowOpenPolygons the same outline gives no match at all, and exactly one
			// warning.
			Assert.Empty(GeometryScraping.GetNotamGeometriesFromItemE("5200N00100W - 5210N00100W - 5210N00050W SFC-FL95", null, p));
			Assert.Single(p.Warnings);
		}

		[Fact]
		public void NotamTextGivesOneEntryPerCoordinateRun()
		{
			string clean = "DANGER AREA 5130N00100W - 5140N00100W - 5140N00050W - 5130N00100W AND 5200N00100W ACTIVE";
			string text;

			// The text is cut into runs of coordinates. A run that returns to its start becomes a
			// polygon of three points. The lone coordinate after "AND" gives a null entry. The out
			// text is the input with the coordinate runs removed and the spaces closed up.
			var polygons = GeometryScraping.GetNotamGeometriesFromText(clean, ScrapingUtilities.FindCleanCoordinateMatches(clean), null, true, out text);

			Assert.Equal(2, polygons.Length);
			Assert.Equal(3, Assert.IsType<PolygonGeometry>(polygons[0]).Points.Length);
			Assert.Null(polygons[1]);	// a lone point without a radius
			Assert.Equal("DANGER AREA AND ACTIVE", text);
		}

		[Theory]
		[InlineData("901000N 0010000W")]	// latitude above 90
		[InlineData("516000N 0010000W")]	// 60 minutes
		[InlineData("5130N 1810000W")]		// longitude above 180
		public void NonCoordinatesAreNotMatched(string text)
		{
			// Each input is out of range in one field: latitude over 90, minutes of 60, or
			// longitude over 180. In each case no match is reported at all, rather than a partial
			// one.
			Assert.Empty(ScrapingUtilities.FindCleanCoordinateMatches(text));
		}

		[Fact]
		public void ShapefilePolygonWithHoleAndFields()
		{
			// A folder with a unique GUID name keeps runs apart. It is deleted in the finally
			// block even when an assertion fails.
			string folder = Path.Combine(Path.GetTempPath(), "scraping-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try {
				// Record 0 is a Null shape; record 1 a polygon whose outer ring (lon -1..0, lat
				// 51..52) runs clockwise and whose hole (lon -0.75..-0.25, lat 51.25..51.75) runs
				// anticlockwise.
				double[][] outer = { new[] { -1.0, 51 }, new[] { -1.0, 52 }, new[] { 0.0, 52 }, new[] { 0.0, 51 }, new[] { -1.0, 51 } };
				double[][] hole = { new[] { -0.75, 51.25 }, new[] { -0.25, 51.25 }, new[] { -0.25, 51.75 }, new[] { -0.75, 51.75 }, new[] { -0.75, 51.25 } };
				WriteShapefile(Path.Combine(folder, "areas.shp"), outer, hole);
				// The attribute table has one row per shape record. The first row belongs to the
				// Null shape, so it must be skipped for "Danger Area" to pair with the polygon.
				WriteDbf(Path.Combine(folder, "areas.dbf"), new[] { "NAME", "IDENT" }, new[] { 12, 4 },
					new[] { new[] { "NOTHING", "X0" }, new[] { "Danger Area", "D123" } });

				var shapes = ShapeFileImporter.ParseShapeFile(Path.Combine(folder, "areas.shp")).ToList();

				// The Null record yields no shape, so only the polygon comes back. FractionRead of
				// 1.0 means the whole file was consumed. The two parts come back as two ring
				// geometries.
				var shape = Assert.Single(shapes);
				Assert.Equal("Danger Area", shape.Fields["NAME"]);
				Assert.Equal("D123", shape.Fields["IDENT"]);
				Assert.Equal(1.0, shape.FractionRead);
				Assert.Equal(2, shape.Geometries.Length);

				// The import's precision: simplification drops each ring's closing repeat, both
				// rings exceed 0.1 square miles (outer 1 deg² x cos 51° x 4767 = 3000).
				var precision = new SceneryPrecisionParameters(0.2, 0, null, 0.1, 0.1);
				var holy = Assert.IsType<HolyPolygonGeometry>(Assert.Single(ShapeFileConversion.ConvertShapefilePolygonGeometries(shape.Geometries, precision)));
				// Simplification drops each ring's closing repeat, leaving 4 + 4 points. The hole
				// therefore starts at index 4, and Points[5] is its second corner, (-0.25, 51.25).
				Assert.Equal(new[] { 0, 4 }, holy.StartIndices);
				Assert.Equal(8, holy.Points.Length);
				AssertPosition(-0.25, 51.25, holy.Points[5]);
				// The hole's centre is outside the area, while a point inside the outer ring but
				// west of the hole is inside.
				Assert.False(holy.ContainsPosition(new EarthPosition(-0.5, 51.5)));
				Assert.True(holy.ContainsPosition(new EarthPosition(-0.9, 51.5)));

				// The hole is 0.25 deg² x cos 51.25° x 4767 = 746 square miles: under a 1000
				// threshold it is dropped.
				precision = new SceneryPrecisionParameters(0.2, 0, null, 0.1, 1000);
				var plain = Assert.IsType<PolygonGeometry>(Assert.Single(ShapeFileConversion.ConvertShapefilePolygonGeometries(shape.Geometries, precision)));
				// With the hole dropped, what remains is a plain polygon of the outer ring's four
				// points.
				Assert.Equal(4, plain.Points.Length);
			} finally {
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ShapefilePolyLineZRecordsWithMeasuresAreReadInStep()
		{
			string folder = Path.Combine(Path.GetTempPath(), "scraping-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try {
				// Two PolyLineZ records of two points each, both with the optional M block.
				using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "lines.shp")))) {
					// The shapefile header opens with file code 9994, written big-endian, followed
					// by five unused integers. The file length is then given in 16-bit words: a
					// 100-byte header plus two records, each with an 8-byte record header and 144
					// bytes of content.
					WriteBigEndian(writer, 9994);
					for (int i = 0; i < 5; i++)
						writer.Write(0);
					WriteBigEndian(writer, (100 + 2 * (8 + 144)) / 2);
					// The version (1000) and shape type 13 (PolyLineZ) are little-endian. The 64
					// zero bytes that follow fill the X, Y, Z and M ranges.
					writer.Write(1000);
					writer.Write(13);
					writer.Write(new byte[64]);
					for (int record = 0; record < 2; record++) {
						WriteBigEndian(writer, record + 1);
						/// <summary>
						/// Each record's 144 bytes are made up as follows: 4 for the type, 32 for
						/// the box, 12 for the part count, point count and part index, 32 for the
						/// XY pairs, 16 for the Z range, 16 for the Z values, 16 for the M range
						/// and 16 for the M values.
						/// </summary>
						WriteBigEndian(writer, 144 / 2);
						writer.Write(13);
						writer.Write(new byte[32]);
						writer.Write(1);
						writer.Write(2);
						writer.Write(0);
						/// <summary>
						/// The values are, in order: two XY points shifted west by the record
						/// number, a zero Z range, Z values 10 and 20, a zero M range, and M values
						/// 5 and 6. If the reader skipped the M block, the second record would be
						/// read 32 bytes too early.
						/// </summary>
						foreach (double d in new[] { -1.0 - record, 51, -0.5 - record, 52, 0, 0, 10, 20, 0, 0, 5, 6 })
							writer.Write(d);
					}
				}
				WriteDbf(Path.Combine(folder, "lines.dbf"), new[] { "NAME" }, new[] { 4 }, new[] { new[] { "A" }, new[] { "B" } });

				var shapes = ShapeFileImporter.ParseShapeFile(Path.Combine(folder, "lines.shp")).ToList();

				Assert.Equal(2, shapes.Count);
				Assert.Equal("B", shapes[1].Fields["NAME"]);
				var line = Assert.IsType<PolylineGeometry>(Assert.Single(shapes[1].Geometries));
				// The second record reads back as (-2, 51) and (-1.5, 52). This proves the reader
				// stayed aligned after the first record's M block.
				AssertPosition(-2, 51, line.Points[0]);
				AssertPosition(-1.5, 52, line.Points[1]);
			} finally {
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ShapefileWithWrongFileCodeIsRefused()
		{
			// Header bytes 8 and 10 are the low bytes of little-endian 16-bit lengths, and 0x0D
			// ends the empty field list.
			var shp = new MemoryStream(new byte[100]);
			// An attribute table with no fields: header size 33, row size 1.
			var dbfBytes = new byte[33];
			dbfBytes[0] = 3;
			dbfBytes[8] = 33;
			dbfBytes[10] = 1;
			dbfBytes[32] = 0x0D;
			var dbf = new MemoryStream(dbfBytes);
			// The zeroed shapefile header carries file code 0 instead of 9994. Assert.Throws
			// matches the exact type Exception, not a subclass. ToList drives the enumeration so
			// the header is actually read.
			Assert.Throws<Exception>(() => ShapeFileImporter.ParseShapeFile(shp, dbf).ToList());
		}

		/// <summary>
		/// Writes a polygon shapefile with record 1 a Null shape and record 2 a two-part polygon.
		/// The outer ring is written first, then the hole.
		/// </summary>
		private static void WriteShapefile(string path, double[][] outer, double[][] hole)
		{
			var points = outer.Concat(hole).ToArray();
			// The polygon content is 4 bytes of type, 32 of box, 8 for the part and point counts,
			// 4 per part index (two parts) and 16 per XY point.
			int polygonBytes = 4 + 32 + 8 + 2 * 4 + points.Length * 16;
			using (var writer = new BinaryWriter(File.Create(path))) {
				WriteBigEndian(writer, 9994);
				for (int i = 0; i < 5; i++)
					writer.Write(0);
				// The file length in words is the 100-byte header, plus 12 for the Null record (an
				// 8-byte header and a 4-byte type), plus 8 for the polygon's record header, plus
				// polygonBytes.
				WriteBigEndian(writer, (100 + 12 + 8 + polygonBytes) / 2);
				writer.Write(1000);
				writer.Write(5);
				// The file box is written as min X, min Y, max X, max Y, followed by zero Z and M
				// ranges.
				foreach (double d in new[] { -1.0, 51, 0, 52, 0, 0, 0, 0 })
					writer.Write(d);

				WriteBigEndian(writer, 1);
				WriteBigEndian(writer, 2);
				writer.Write(0);	// Null shape

				WriteBigEndian(writer, 2);
				WriteBigEndian(writer, polygonBytes / 2);
				writer.Write(5);
				foreach (double d in new[] { -1.0, 51, 0, 52 })
					writer.Write(d);
				writer.Write(2);
				writer.Write(points.Length);
				writer.Write(0);
				// The second part starts at outer.Length, just after the outer ring's closing
				// repeat, so the hole keeps its own first point.
				writer.Write(outer.Length);
				foreach (double[] p in points) {
					writer.Write(p[0]);
					writer.Write(p[1]);
				}
			}
		}

		/// <summary>
		/// The shapefile format stores the file code, file length, record numbers and content
		/// lengths big-endian. BinaryWriter only writes little-endian, so those values go through
		/// this helper.
		/// </summary>
		private static void WriteBigEndian(BinaryWriter writer, int value)
		{
			writer.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}

		/// <summary>
		/// Writes a dBase III table of character fields. The header length is 32 bytes plus 32 per
		/// field plus a 0x0D terminator. The record length is one deletion-flag byte plus the field
		/// widths.
		/// </summary>
		private static void WriteDbf(string path, string[] names, int[] lengths, string[][] rows)
		{
			using (var writer = new BinaryWriter(File.Create(path))) {
				writer.Write((byte)3);
				writer.Write(new byte[] { 126, 1, 1 });
				writer.Write(rows.Length);
				writer.Write((short)(32 + 32 * names.Length + 1));
				writer.Write((short)(1 + lengths.Sum()));
				writer.Write(new byte[20]);
				for (int i = 0; i < names.Length; i++) {
					// Each field descriptor holds an 11-byte null-padded name, type 'C', a 4-byte
					// zero address, the width, and 15 further zero bytes.
					writer.Write(Encoding.ASCII.GetBytes(names[i].PadRight(11, '\0')));
					writer.Write((byte)'C');
					writer.Write(0);
					writer.Write((byte)lengths[i]);
					writer.Write(new byte[15]);
				}
				writer.Write((byte)0x0D);
				foreach (string[] row in rows) {
					// A leading space marks the row as not deleted. Values are space-padded to the
					// field width, and the file ends with 0x1A.
					writer.Write((byte)' ');
					for (int i = 0; i < names.Length; i++)
						writer.Write(Encoding.ASCII.GetBytes(row[i].PadRight(lengths[i])));
				}
				writer.Write((byte)0x1A);
			}
		}
	}
}
