/*
 * Tests for polygon utilities: containment, area, centroid, clipping, distances and screen angles.
 * They also cover drawing through DrawingContext, colour conversions and the storage paths of the
 * library's storage services. The drawing tests render into 100 × 100 bitmaps cleared to white and
 * check single pixels by ARGB value. The storage test builds a small probe program and runs it
 * under mono with a temporary HOME. It then checks the printed paths and the folders left behind,
 * and deletes the temporary home whatever the outcome.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Microsoft.CSharp;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.IO;
using Xunit;

namespace DataCreator.Tests
{
	public class DrawingTests
	{
		/// <summary>
		/// The clip rectangle for the clipping tests, matching the 100 × 100 bitmaps.
		/// </summary>
		private static readonly RectangleF View = new RectangleF(0, 0, 100, 100);

		// An L: the 100 x 100 square less its 60 x 60 lower-right corner.
		private static readonly PointF[] LShape =
		{
			new PointF(0, 0), new PointF(100, 0), new PointF(100, 40), new PointF(40, 40), new PointF(40, 100), new PointF(0, 100)
		};

		[Fact]
		public void PointInPolygonFollowsConcaveOutline()
		{
			Assert.True(PolygonUtilities.PointInPolygon(LShape, new PointF(20, 80)));
			// The integer Point overload is checked here as well.
			Assert.True(PolygonUtilities.PointInPolygon(LShape, new Point(80, 20)));
			// (80, 80) lies in the removed corner, inside the L's bounding box.
			Assert.False(PolygonUtilities.PointInPolygon(LShape, new PointF(80, 80)));
			Assert.False(PolygonUtilities.PointInPolygon(LShape, new PointF(120, 20)));
		}

		[Fact]
		public void AreaAndCentroidOfConcavePolygon()
		{
			// 10000 - 3600; centroid (10000 * 50 - 3600 * 70) / 6400 = 38.75 on both axes.
			Assert.Equal(6400, PolygonUtilities.AreaOfPolygon(LShape), 3);
			PointF centroid = PolygonUtilities.ComputeCentroid(LShape);
			Assert.Equal(38.75f, centroid.X, 3);
			Assert.Equal(38.75f, centroid.Y, 3);
		}

		[Fact]
		public void PolygonClippedToRectangle()
		{
			// The triangle's right tip is cut at x = 100 and its lower tip at y = 100; the
			// hypotenuse x + y = 200 just touches the corner (100, 100).
			PointF[] triangle = { new PointF(50, 50), new PointF(150, 50), new PointF(50, 150) };
			PointF[] clipped = PolygonUtilities.ClipPolygonToRectangle(triangle, View);
			// The clipped outline starts from the cut on the lower edge, so the expected array
			// follows that order.
			Assert.Equal(new[] { new PointF(50, 100), new PointF(50, 50), new PointF(100, 50), new PointF(100, 100) }, clipped);

			// A polygon covering the whole view becomes the view's four corners.
			PointF[] cover = { new PointF(-100, -100), new PointF(200, -100), new PointF(200, 200), new PointF(-100, 200) };
			PointF[] whole = PolygonUtilities.ClipPolygonToRectangle(cover, View);
			Assert.Equal(4, whole.Length);
			// The four corners span exactly the view.
			Assert.Equal(View, PolygonUtilities.GetPolygonBounds(whole));

			PointF[] outside = { new PointF(150, 0), new PointF(200, 0), new PointF(200, 50) };
			// A polygon wholly outside gives an empty array, not null.
			Assert.Empty(PolygonUtilities.ClipPolygonToRectangle(outside, View));
		}

		[Fact]
		public void PolylineClippedToRectangleJoinsAlongEdge()
		{
			// Leaves through x = 100 at y = 50 and comes back at y = 80: the two points are joined
			// along the edge, and the part outside is gone.
			PointF[] line = { new PointF(50, 50), new PointF(150, 50), new PointF(150, 80), new PointF(50, 80) };
			// The outside detour is replaced by the edge segment from (100, 50) to (100, 80).
			Assert.Equal(new[] { new PointF(50, 50), new PointF(100, 50), new PointF(100, 80), new PointF(50, 80) },
				PolygonUtilities.ClipPolylineToRectangle(line, View));

			// Starting outside, the line begins where it enters.
			PointF[] entering = { new PointF(-50, 20), new PointF(50, 20) };
			Assert.Equal(new[] { new PointF(0, 20), new PointF(50, 20) }, PolygonUtilities.ClipPolylineToRectangle(entering, View));

			PointF[] outside = { new PointF(150, 0), new PointF(150, 100) };
			// A line wholly outside also gives an empty array.
			Assert.Empty(PolygonUtilities.ClipPolylineToRectangle(outside, View));
		}

		[Fact]
		public void DistancesAndScreenAngles()
		{
			PointF[] line = { new PointF(0, 0), new PointF(100, 0), new PointF(100, 100) };
			// (50, 10) lies over the first segment, 10 above it.
			Assert.Equal(10f, PolygonUtilities.DistanceToPolyline(new PointF(50, 10), line), 3);
			// Beyond the last point the distance is to that point: 3-4-5.
			Assert.Equal(5f, PolygonUtilities.DistanceToPolyline(new PointF(103, 104), line), 3);
			// Clockwise from screen up, so an image's top edge running right is 90 degrees.
			Assert.Equal(90, PolygonUtilities.GetAngleBetween(new PointF(0, 0), new PointF(10, 0)), 6);
			Assert.Equal(180, PolygonUtilities.GetAngleBetween(new PointF(0, 0), new PointF(0, 10)), 6);
			Assert.Equal(270, PolygonUtilities.GetAngleBetween(new PointF(0, 0), new PointF(-10, 0)), 6);
			// (10, -10) is up and right on screen, halfway between 0 and 90.
			Assert.Equal(45, PolygonUtilities.GetAngleBetween(new PointF(0, 0), new PointF(10, -10)), 6);
		}

		private static Bitmap Draw(Action<DrawingContext> draw)
		{
			// The bitmap outlives the graphics and context, so disposing it is left to the caller.
			Bitmap bitmap = new Bitmap(100, 100);
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				// The context is disposed before the Graphics, so anything it holds is released
				// first.
				using(DrawingContext context = new DrawingContext(g))
					draw(context);
			}
			return bitmap;
		}

		private static void AssertPixel(Color expected, Bitmap bitmap, int x, int y)
		{
			// ARGB integers are compared because Color equality also compares names, so Color.Red
			// would not equal a pixel read back with the same channels.
			Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
		}

		[Fact]
		public void PolygonFilledAndOutlined()
		{
			PointF[] square = { new PointF(20, 20), new PointF(80, 20), new PointF(80, 80), new PointF(20, 80) };
			// The 4-pixel pen is centred on the outline and drawn over the fill.
			using(Bitmap bitmap = Draw(c => c.DrawPolygon(square, new PelroZoSolidBrush(Color.Red), new PelroZoPen(Color.Blue, 4))))
			{
				AssertPixel(Color.Red, bitmap, 50, 50);
				AssertPixel(Color.Blue, bitmap, 20, 50);
				// y = 81 is within the pen's outer 2 pixels.
				AssertPixel(Color.Blue, bitmap, 50, 81);
				AssertPixel(Color.White, bitmap, 10, 50);
			}
		}

		[Fact]
		public void StrokeAndEdgeFillStayInsideThePath()
		{
			using(Bitmap bitmap = Draw(c =>
			{
				GraphicsPath path = c.GetSharedPath();
				path.AddRectangle(new RectangleF(20, 20, 60, 60));
				// The full 4-pixel width falls inside the rectangle.
				c.StrokeInsidePath(path, new PelroZoPen(Color.Blue, 4));
			}))
			{
				AssertPixel(Color.Blue, bitmap, 22, 50);
				// x = 18 lies outside the rectangle, where a centred pen would have painted.
				AssertPixel(Color.White, bitmap, 18, 50);
				// x = 30 lies beyond the 4-pixel width.
				AssertPixel(Color.White, bitmap, 30, 50);
			}
			using(Bitmap bitmap = Draw(c =>
			{
				GraphicsPath path = c.GetSharedPath();
				path.AddRectangle(new RectangleF(20, 20, 60, 60));
				// A 10-pixel band is filled inward from every edge, leaving the centre untouched.
				c.FillPathEdges(path, new PelroZoSolidBrush(Color.Lime), 10);
			}))
			{
				AssertPixel(Color.Lime, bitmap, 25, 50);
				// y = 75 is 5 pixels inside the bottom edge.
				AssertPixel(Color.Lime, bitmap, 50, 75);
				AssertPixel(Color.White, bitmap, 15, 50);
				AssertPixel(Color.White, bitmap, 50, 50);
			}
		}

		[Fact]
		public void OutlinedTextHasTextAndHalo()
		{
			using(Font font = new Font(FontFamily.GenericSansSerif, 30, FontStyle.Bold))
			using(Bitmap bitmap = Draw(c =>
			{
				// A grey background lets a white halo pixel be told apart from the background.
				c.Graphics.Clear(Color.Gray);
				IndependentText.DrawOutlinedText(c, "W", font, new Rectangle(0, 0, 100, 100), TextHAlign.Center, TextVAlign.Middle, true, Color.Black, Color.White);
			}))
			{
				bool black = false, white = false;
				// Every pixel is scanned, because the exact positions of glyph and halo depend on
				// the font.
				for(int x = 0; x < 100; x++)
				{
					for(int y = 0; y < 100; y++)
					{
						int argb = bitmap.GetPixel(x, y).ToArgb();
						black |= argb == Color.Black.ToArgb();
						white |= argb == Color.White.ToArgb();
					}
				}
				Assert.True(black && white);
				// Centred: the corners keep the background.
				AssertPixel(Color.Gray, bitmap, 1, 1);
			}
		}

		[Fact]
		public void ContextLeavesCallersGraphicsUsable()
		{
			using(Bitmap bitmap = new Bitmap(10, 10))
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				using(DrawingContext context = new DrawingContext(g))
				{
					// The caller's transform is changed between Save and Restore, so Restore must
					// put the caller's state back.
					context.Save();
					g.TranslateTransform(5, 5);
					context.Restore();
				}
				// Neither Restore nor disposing the context may leave the transform changed or
				// dispose the Graphics; Clear proves the Graphics still works.
				Assert.True(g.Transform.IsIdentity);
				g.Clear(Color.Black);
				AssertPixel(Color.Black, bitmap, 0, 0);
			}
		}

		[Fact]
		public void ColourConversions()
		{
			Hsv orange = ColorUtility.ColorToHsv(ColorUtility.FromArgb(255, 128, 0));
			// Red is the largest channel, so hue = 60 * (G - B) / (max - min) = 60 * 128 / 255.
			Assert.Equal(60.0 * 128 / 255, orange.Hue, 6);
			Assert.Equal(100, orange.Saturation, 6);
			Assert.Equal(100, orange.Value, 6);
			// Hue 120, S 50, V 75: chroma 0.375, green 0.75 * 255 = 191.25, others 0.375 * 255 = 95.6.
			Assert.Equal(Color.FromArgb(255, 96, 191, 96), ColorUtility.HsvToColor(new Hsv(120, 50, 75)));
			// 255 + (0 - 255) * 0.75 = 63.75 on each colour channel; alpha stays 255.
			Assert.Equal(Color.FromArgb(255, 64, 64, 64), ColorUtility.InterpolateColors(ColorUtility.White, ColorUtility.Black, 0.75f));
			Assert.Equal(Color.FromArgb(50, 255, 0, 0), ColorUtility.FromArgb(50, ColorUtility.Red));
			// 255, 128, 0 as upper-case hexadecimal.
			Assert.Equal("#FF8000", ColorUtility.GetHtmlColor(ColorUtility.FromArgb(255, 128, 0)));
			Assert.Equal("background: #FFFFFF;color: #000000; border-bottom: 3px solid #F7C600; border-top: 3px solid #F7C600",
				PelroZoColorTable.YellowWarningColors.GetHtmlStyle());
		}

		// Mono reads HOME once per process, so the storage services run in a small probe program
		// started with a temporary HOME.
		[Fact]
		public void StoragePathsUnderTemporaryHome()
		{
			// A GUID in the name keeps parallel or repeated runs apart.
			string home = Path.Combine(Path.GetTempPath(), "drawing-home-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(home);
			try
			{
				string probe = Path.Combine(home, "probe.exe");
				// The probe calls Initialize twice to show that a repeat call is tolerated. It
				// then prints whether the charts folder already exists, calls
				// EnsureDirectoryStructure and prints seven path properties in a fixed order that
				// the assertions below index by line.
				string source = @"using System; using System.IO; using System.Reflection;
class Probe { static void Main(string[] args) {
	Type type = Assembly.LoadFrom(args[0]).GetType(""Garvelix.PelroZo.IO.StorageServices"");
	type.GetMethod(""Initialize"").Invoke(null, new object[] { null });
	type.GetMethod(""Initialize"").Invoke(null, new object[] { null });
	object storage = type.GetProperty(""Instance"").GetValue(null, null);
	Func<string, string> get = name => (string)type.GetProperty(name).GetValue(storage, null);
	Console.WriteLine(Directory.Exists(get(""ChartsPath"")));
	type.GetMethod(""EnsureDirectoryStructure"").Invoke(storage, null);
	foreach(string name in new[] { ""DocumentsPath"", ""SettingsPath"", ""ChartsPath"", ""CustomDataPath"", ""PlatesCachePath"", ""AutoSaveFile"", ""UniqueDeviceIdentifier"" })
		Console.WriteLine(get(name));
} }";
				// The executable is written inside the temporary home, so the final delete removes
				// it too.
				CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
					new CompilerParameters { GenerateExecutable = true, OutputAssembly = probe }, source);
				Assert.Empty(compiled.Errors);

				// The probe receives the path of the library under test as its argument.
				ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + probe + "\" \"" + typeof(StorageServices).Assembly.Location + "\"");
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				start.EnvironmentVariables["HOME"] = home;
				// Removing XDG_CONFIG_HOME makes the settings folder fall under HOME/.config.
				start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
				string[] lines;
				using(Process process = Process.Start(start))
				{
					// Output is read to the end before WaitForExit, so a full pipe cannot block
					// the child. Splitting on '\n' with empty entries dropped gives one line per
					// printed value.
					lines = process.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
					process.WaitForExit();
				}

				string documents = Path.Combine(home, "PelroZo");
				string settings = Path.Combine(home, ".config", "Garvelix Limited", "PelroZo Plan");
				// The charts folder is only made by EnsureDirectoryStructure.
				Assert.Equal("False", lines[0]);
				Assert.Equal(documents, lines[1]);
				Assert.Equal(settings, lines[2]);
				Assert.Equal(Path.Combine(settings, "Charts"), lines[3]);
				Assert.Equal(Path.Combine(documents, "CustomData"), lines[4]);
				Assert.Equal(Path.Combine(settings, "Plates"), lines[5]);
				Assert.Equal(Path.Combine(settings, "autosave.flightplan"), lines[6]);
				// The device identifier is only checked for its prefix.
				Assert.StartsWith("P|", lines[7]);
				// EnsureDirectoryStructure creates these subfolders of the documents folder.
				foreach(string folder in new[] { "Logs", "Waypoints", "CustomData", "Routes", "Aircraft" })
					Assert.True(Directory.Exists(Path.Combine(documents, folder)), folder);
				Assert.True(Directory.Exists(Path.Combine(settings, "Charts")));
				Assert.True(Directory.Exists(Path.Combine(settings, "Plates")));
			}
			finally
			{
				// Recursive delete removes the probe, the settings tree and every folder created.
				Directory.Delete(home, true);
			}
		}
	}
}
