/*
 * Tests map projection, rendering, hit testing, touch panning and highlight overlays. Projection
 * tests build a 400 by 300 Mercator view through CreateProjection, so the view's centre is at
 * (200, 150). They check screen positions against a pixels-per-mile figure taken from the scale.
 * Tests that show controls run inside UiThread.Run and call WaitFor to pump messages until
 * asynchronous work, such as the primary map render or the long-press timer, has happened.
 * Rendering tests draw into bitmaps and read back pixel colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataCreator.Drafters;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.Mapping.Managers;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;
using Garvelix.PelroZo.UI;
using Xunit;

namespace DataCreator.Tests
{
	/// <summary>
	/// Forms under Mono share one X connection, so tests that show forms run alone, one after
	/// another.
	/// </summary>
	[CollectionDefinition("Windows Forms", DisableParallelization = true)]
	public class WindowsFormsCollection
	{
	}

	/// <summary>
	/// The class joins the collection defined above, so its form-showing tests do not run alongside
	/// other collections' tests.
	/// </summary>
	[Collection("Windows Forms")]
	public class MapTests
	{
		// 1852 m per nautical mile over 0.0254 m per inch, times 96 dots per inch.
		private const double PixelsPerMileAtOneToOne = 1852 / 0.0254 * 96;

		/// <summary>
		/// A concrete GeometryEntity that only wraps a polyline, so a plain line can be added to
		/// map data and hit tested.
		/// </summary>
		private class TestLine : GeometryEntity
		{
			public TestLine(PolylineGeometry geometry) : base(geometry)
			{
			}
		}

		/// <summary>
		/// The client bounds are always 400 by 300, and 96 dpi matches PixelsPerMileAtOneToOne. The
		/// tests' pixel arithmetic rests on both figures.
		/// </summary>
		private static MercatorProjection CreateProjection(double longitude, double latitude, double scale, float rotation)
		{
			MercatorProjection projection = new MercatorProjection(96) { CentrePoint = new EarthPosition(longitude, latitude), Scale = scale, Rotation = rotation };
			projection.ClientBounds = new RectangleF(0, 0, 400, 300);
			return projection;
		}

		/// <summary>
		/// The corners run south-west, north-west, north-east, south-east: north, then east, then
		/// south.
		/// </summary>
		private static EarthPosition[] Square(double west, double south, double east, double north)
		{
			return new[] { new EarthPosition(west, south), new EarthPosition(west, north), new EarthPosition(east, north), new EarthPosition(east, south) };
		}

		/// <summary>
		/// A restricted area from the surface to 2000 ft altitude, wrapped round the given outline.
		/// </summary>
		private static AirspaceEntity Restricted(AreaGeometry geometry)
		{
			return new AirspaceEntity(AirspaceType.Restricted, AirspaceClassification.None, AirspaceActive.Always, AirspaceApplicability.All, "Range", "EGR001", string.Empty,
				string.Empty, string.Empty, string.Empty, geometry, new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2000)));
		}

		/// <summary>
		/// Returns quietly after ten seconds even if the condition never holds. Callers therefore
		/// assert the condition themselves afterwards. Application.DoEvents lets timers and paint
		/// messages run on this thread meanwhile.
		/// </summary>
		private static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while(!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
			}
		}

		/// <summary>
		/// The cases cover a large scale, a small scale and a view rotated by 30 degrees.
		/// </summary>
		[Theory]
		[InlineData(50000, 0)]
		[InlineData(5000000, 0)]
		[InlineData(50000, 30)]
		public void ProjectionPutsAMileAlongTheUpBearingAboveTheCentreAndRoundTrips(double scale, float rotation)
		{
			MercatorProjection projection = CreateProjection(-2, 51, scale, rotation);
			// For example, at 1:50,000 this is 6,999,685 / 50,000 = 140.0 pixels per mile, and at
			// 1:5,000,000 it is 1.40.
			double pixelsPerMile = PixelsPerMileAtOneToOne / scale;

			// One nautical mile along the bearing that points up lies straight above the centre.
			EarthPosition mileUp = RhumbLine.CalculatePosition(projection.CentrePoint, rotation, 1);
			// With rotation 30, bearing 030 points up the screen. X therefore stays at the
			// centre's 200, and at 1:50,000 Y is 150 − 140 = 10.
			PointF local = projection.WorldToLocal(mileUp);
			Assert.Equal(200, local.X, 2);
			Assert.Equal(150 - pixelsPerMile, local.Y, 1);

			// world -> screen -> world, and screen -> world -> screen
			EarthPosition back = projection.LocalToWorld(local);
			Assert.Equal(mileUp.LatitudeInDegrees, back.LatitudeInDegrees, 5);
			Assert.Equal(mileUp.LongitudeInDegrees, back.LongitudeInDegrees, 5);
			// Two corners and an arbitrary interior point check that screen to world to screen
			// returns within a tenth of a pixel.
			foreach(PointF point in new[] { new PointF(0, 0), new PointF(400, 300), new PointF(37, 251) })
			{
				PointF again = projection.WorldToLocal(projection.LocalToWorld(point));
				Assert.Equal(point.X, again.X, 1);
				Assert.Equal(point.Y, again.Y, 1);
			}
		}

		[Fact]
		public void ProjectionJoinsAShapeAcrossTheDatelineInOneCoordinateGroup()
		{
			MercatorProjection projection = CreateProjection(179.5, 0, 500000, 0);
			// 14.0 pixels per mile times 60.108 nm per degree gives about 841.5 pixels per degree
			// at 1:500,000.
			double pixelsPerDegree = PixelsPerMileAtOneToOne / 500000 * EarthPosition.EARTHRADIUS * Math.PI / 180;

			// 179.5 E to 179.5 W is one degree east, not 359 degrees west.
			projection.EnterCoordinateGroup(new EarthPosition(179.5, 0), false);
			PointF east = projection.WorldToLocalPlatform(new EarthPosition(-179.5, 0));
			projection.LeaveCoordinateGroup();
			// The result is about 1041.5, well outside the 400 pixel width. Points are not clipped
			// or wrapped back into the client area.
			Assert.Equal(200 + pixelsPerDegree, east.X, 1);

			// Forced west of zero, the same points are taken as 180.5 W and 179.5 W round a centre
			// at 179.5 E, which is the copy of the world shifted by 360.
			projection.EnterCoordinateGroup(new EarthPosition(179.5, 0), true);
			PointF westernCopy = projection.WorldToLocalPlatform(new EarthPosition(179.5, 0));
			projection.LeaveCoordinateGroup();
			Assert.Equal(200, westernCopy.X, 1);
			// A point one degree right of the centre reads as 180.5 E rather than 179.5 W, because
			// this conversion does not wrap longitude.
			Assert.Equal(179.5 + 1, projection.LocalToWorldWithoutWrapping(new PointF(200 + (float)pixelsPerDegree, 150)).LongitudeInDegrees, 3);
		}

		[Fact]
		public void CreateProjectionForFitsTheRegionToTheClientArea()
		{
			SphereRegion region = new SphereRegion(Square(-3, 50, -1, 52));
			MercatorProjection projection = MercatorProjection.CreateProjectionFor(region, 0, new SizeF(400, 300), 96);

			// The region is about 75 nm wide and 120 nm tall, so its height fills the 300 pixels.
			PointF northWest = projection.WorldToLocal(new EarthPosition(-3, 52));
			PointF southEast = projection.WorldToLocal(new EarthPosition(-1, 50));
			Assert.Equal(0, northWest.Y, 1);
			Assert.Equal(300, southEast.Y, 1);
			Assert.InRange(northWest.X, 0, 200);
			Assert.InRange(southEast.X, 200, 400);
			// Equal margins on the left and right mean the region is centred horizontally.
			Assert.Equal(400 - southEast.X, northWest.X, 1);
		}

		[Fact]
		public void MapViewDrawsItsRenderAndHitTestsAnAreaAndALine()
		{
			UiThread.Run(() => {
				MapDataManager data = new MapDataManager();
				AirspaceEntity area = Restricted(new PolygonGeometry(Square(-0.1, -0.1, 0.1, 0.1)));
				TestLine line = new TestLine(new PolylineGeometry(new[] { new EarthPosition(-0.3, 0.15), new EarthPosition(0.3, 0.15) }, SphereRegion.Empty));
				// The entities are added before the view is shown, so the first render and the hit
				// tests both include them.
				data.AddEntitiesWithEvent(new List<Entity> { area, line });

				using(Form form = new Form { ClientSize = new Size(400, 300) })
				using(MapView map = new MapView { Dock = DockStyle.Fill })
				{
					form.Controls.Add(map);
					map.MapData = data;
					map.Projection.CentrePoint = new EarthPosition(0, 0);
					map.Projection.Scale = 500000;
					form.Show();
					// PrimaryMap is filled in only after a render. WaitFor pumps messages until
					// then, and the assert catches a timeout.
					WaitFor(() => map.PrimaryMap != null);
					Assert.NotNull(map.PrimaryMap);

					// 0.1 degree at the equator is 6.0 nm, 84 pixels at 14 pixels a mile.
					double pixelsPerDegree = PixelsPerMileAtOneToOne / 500000 * EarthPosition.EARTHRADIUS * Math.PI / 180;
					PointF centre = new PointF(map.ClientSize.Width / 2f, map.ClientSize.Height / 2f);
					// This point is 100 pixels east, about 0.12 degrees, so it lies within the
					// line's ±0.3 degree span. It is about 126 pixels up, beyond the area's ±84
					// pixel edge.
					PointF onLine = new PointF(centre.X + 100, centre.Y - (float)(0.15 * pixelsPerDegree));

					// The centre hits only the area, because the line lies about 126 pixels above
					// it.
					Assert.Equal(new Entity[] { area }, map.HitTest(centre, false).EntityResults.ConvertAll(r => r.Entity));
					Assert.Equal(new Entity[] { line }, map.HitTest(onLine, false).EntityResults.ConvertAll(r => r.Entity));
					// The bottom-left corner is clear of both entities.
					Assert.Empty(map.HitTest(new PointF(5, 295), false).EntityResults);

					// What a person sees: the control painted with the render drawn into it.
					using(Bitmap screen = new Bitmap(map.Width, map.Height))
					{
						map.DrawToBitmap(screen, new Rectangle(0, 0, map.Width, map.Height));
						// The corner shows the renderer's sea colour. The centre differs because
						// the restricted area is drawn there.
						Assert.Equal(ChartRenderer.Current.SeaColor.ToArgb(), screen.GetPixel(5, 295).ToArgb());
						Assert.NotEqual(screen.GetPixel(5, 295), screen.GetPixel((int)centre.X, (int)centre.Y));
					}
				}
			});
		}

		[Fact]
		public void PanMovesTheCentreByTheDraggedDistanceAndGlidesOnFromASwiftRelease()
		{
			UiThread.Run(() => {
				using(MapView map = new MapView())
				{
					map.Projection.ClientBounds = new RectangleF(0, 0, 400, 300);
					map.Projection.CentrePoint = new EarthPosition(0, 0);
					map.Projection.Scale = 500000;
					// The inverse of 841.5 pixels per degree gives about 0.0011884 degrees per
					// pixel.
					double degreesPerPixel = 1 / (PixelsPerMileAtOneToOne / 500000) / EarthPosition.EARTHRADIUS * 180 / Math.PI;

					// Dragging 100 pixels right and 50 down moves the view west and north.
					map.TouchPanStarted(new PointF(200, 150));
					map.TouchPanMoved(new PointF(250, 170), new PointF(250, 170), new PointF(50, 20), 1);
					map.TouchPanStopped(new PointF(300, 200), new PointF(100, 50), PointF.Empty, 1);
					// The centre matches the (100, 50) offset passed to TouchPanStopped, not that
					// offset plus the (50, 20) passed to TouchPanMoved. Dragging right moves the
					// centre west, and dragging down moves it north. Latitude is checked to fewer
					// places because Mercator latitude is not linear in pixels.
					Assert.Equal(-100 * degreesPerPixel, map.Projection.CentrePoint.LongitudeInDegrees, 5);
					Assert.Equal(50 * degreesPerPixel, map.Projection.CentrePoint.LatitudeInDegrees, 4);
					// The release velocity is zero, so no glide starts.
					Assert.False(map.IsAnimating);
					Assert.False(map.TouchInProgress);

					// Released at 500 px/s, it glides 500 x 0.4 s x 2/pi = 127.3 pixels further.
					map.TouchPanStarted(new PointF(200, 150));
					// The second pan starts from the centre the first pan left. It has no offset
					// and releases at 500 pixels per second eastward.
					map.TouchPanStopped(new PointF(200, 150), PointF.Empty, new PointF(500, 0), 1);
					Assert.True(map.IsAnimating);
					// EffectiveProjection, read straight after the release, already holds the
					// glide's end point while IsAnimating is true.
					Assert.Equal((-100 - 500 * 0.4 * 2 / Math.PI) * degreesPerPixel, map.EffectiveProjection.CentrePoint.LongitudeInDegrees, 4);
				}
			});
		}

		/// <summary>
		/// A TouchableView that moves each touch's X by Shift before handling it and records where
		/// a long press lands. Press feeds synthetic left-button mouse events.
		/// </summary>
		private class ShiftedView : TouchableView
		{
			public float Shift;
			public PointF? LongPressedAt;

			public override void OnTransformTouchCoordinates(ref PointF location)
			{
				location.X += this.Shift;
			}

			public override void TouchLongPress(PointF point)
			{
				this.LongPressedAt = point;
			}

			public void Press(bool down, int x, int y)
			{
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
				if(down)
					this.OnMouseDown(e);
				else
					this.OnMouseUp(e);
			}
		}

		[Fact]
		public void LongPressOnASecondViewIsTransformedByThatView()
		{
			UiThread.Run(() => {
				// LongPressDelay is static and shared by every view, so it is saved here and
				// restored in the finally block.
				int delay = TouchableView.LongPressDelay;
				using(Form form = new Form { ClientSize = new Size(400, 300) })
				{
					ShiftedView first = new ShiftedView { Bounds = new Rectangle(0, 0, 200, 300) };
					ShiftedView second = new ShiftedView { Bounds = new Rectangle(200, 0, 200, 300), Shift = 100 };
					form.Controls.AddRange(new Control[] { first, second });
					form.Show();
					try
					{
						// The short delay lets the long-press timer fire quickly while WaitFor
						// pumps messages.
						TouchableView.LongPressDelay = 50;
						second.Press(true, 10, 20);
						WaitFor(() => second.LongPressedAt != null);
						second.Press(false, 10, 20);
					}
					finally
					{
						TouchableView.LongPressDelay = delay;
					}
					// The press at x 10 in the second view's own coordinates came back as 110.
					// This shows the second view's Shift of 100 was applied, not the first view's
					// zero.
					Assert.Equal(new PointF(110, 20), second.LongPressedAt);
				}
			});
		}

		[Fact]
		public void AirspaceRenderingFillsARestrictedAreaAndLeavesItsHitTest()
		{
			MercatorProjection projection = CreateProjection(0, 0, 500000, 0);
			PolygonGeometry square = new PolygonGeometry(Square(-0.1, -0.1, 0.1, 0.1));
			AirspaceEntity airspace = Restricted(square);
			List<EntityRenderResult> results = new List<EntityRenderResult>();

			using(Bitmap bitmap = new Bitmap(400, 300))
			using(Graphics graphics = Graphics.FromImage(bitmap))
			using(DrawingContext context = new DrawingContext(graphics))
			using(FontCache fonts = new FontCache(FontCache.DefaultFontSize))
			{
				graphics.Clear(Color.White);
				MapRenderJob job = new MapRenderJob(projection, MapRenderJobFlags.None, bitmap.Size);
				// Render results are collected in results, which is checked for hit-test records
				// after the drawing is disposed.
				RenderEntityEventArgs args = new RenderEntityEventArgs(job, airspace, projection, context, new MapRenderingEnvironment(), fonts, new LabelContext(), null, false, results);
				PelroZoRenderSession session = new PelroZoRenderSession(new MappingOptions(), new NotamMappingOptions(), ChartRenderer.Current);
				AirspaceRendering.RenderAirspace(args, airspace, square, session, 1, (AirspaceFillRule)(-1), null);

				// The square spans 168 pixels round (200, 150); at 1:500,000 a surface-based area
				// is filled all over, so a point inside is tinted and one outside stays white.
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
				Color inside = bitmap.GetPixel(200, 150);
				// Tinted here means green below 255 and red above green.
				Assert.True(inside.G < 255 && inside.R > inside.G, inside.ToString());
			}

			// Beyond 1:10,000 one hit-test area is left, which holds the square's centre.
			EntityRenderResult record = Assert.Single(results);
			// Inside the square the hit test gives 0. A point away from it gives NaN.
			Assert.Equal(0, record.HitTest(new EntityHitTestEventArgs(projection, new EarthPosition(0, 0), new PointF(200, 150))));
			Assert.True(double.IsNaN(record.HitTest(new EntityHitTestEventArgs(projection, new EarthPosition(0.5, 0), new PointF(270, 150)))));
		}

		[Fact]
		public void OverlayImageAtItsOwnSizeIsDrawnTranslucent()
		{
			MercatorProjection projection = CreateProjection(0, 0, 500000, 0);
			// The screen square from 100 to 200 is converted to world corners, so the 100 by 100
			// image lands on exactly its own size.
			EarthPosition[] corners = Array.ConvertAll(new[] { new PointF(100, 100), new PointF(200, 100), new PointF(200, 200), new PointF(100, 200) }, projection.LocalToWorld);
			using(Bitmap red = new Bitmap(100, 100))
			using(Bitmap bitmap = new Bitmap(400, 300))
			{
				using(Graphics graphics = Graphics.FromImage(red))
					graphics.Clear(Color.Red);
				using(Graphics graphics = Graphics.FromImage(bitmap))
				using(DrawingContext context = new DrawingContext(graphics))
				{
					graphics.Clear(Color.White);
					MapDrawingUtilities.OverlayImage(context, red, corners, projection, 0.5f);
				}
				// Red at half opacity over white: green 255 x 0.5 = 128.
				Color middle = bitmap.GetPixel(150, 150);
				// Red stays 255 because red and white both have full red.
				Assert.Equal(255, middle.R);
				Assert.InRange(middle.G, 126, 129);
			}
		}

		/// <summary>
		/// The background is mid grey 128, so lightening and darkening both show. The caller owns
		/// the returned bitmap and disposes it.
		/// </summary>
		private static Bitmap DrawOverlay(MapOverlay overlay)
		{
			Bitmap bitmap = new Bitmap(400, 300);
			using(Graphics graphics = Graphics.FromImage(bitmap))
			using(DrawingContext context = new DrawingContext(graphics))
			{
				graphics.Clear(Color.FromArgb(128, 128, 128));
				OverlayRenderEventArgs args = new OverlayRenderEventArgs(context, CreateProjection(0, 0, 500000, 0), new MapRenderingEnvironment(), null, false, null);
				overlay.Draw(args, context, null, false);
			}
			return bitmap;
		}

		[Fact]
		public void GeometryHighlightOverlayLightensAnAreaAndIgnoresALine()
		{
			// At 1:500,000 on the equator, ±0.1 degree spans ±84 pixels round (200, 150).
			GeometryHighlightOverlay overlay = new GeometryHighlightOverlay { Geometry = new PolygonGeometry(Square(-0.1, -0.1, 0.1, 0.1)) };
			using(Bitmap bitmap = DrawOverlay(overlay))
			{
				// White at alpha 50 over grey 128: 128 + 127 x 50 / 255 = 153.
				Assert.InRange(bitmap.GetPixel(200, 150).R, 152, 154);
				Assert.Equal(128, bitmap.GetPixel(20, 20).R);
				// The black outline runs along x = 200 - 84.
				Assert.True(bitmap.GetPixel(116, 150).R < 60);
			}

			// Given a line through the centre, this overlay leaves the centre pixel grey.
			overlay.Geometry = new PolylineGeometry(new[] { new EarthPosition(-0.3, 0), new EarthPosition(0.3, 0) }, SphereRegion.Empty);
			using(Bitmap bitmap = DrawOverlay(overlay))
			{
				Assert.Equal(128, bitmap.GetPixel(200, 150).R);
			}
		}

		[Fact]
		public void PolylineHighlightOverlayDrawsARedBandAlongTheLine()
		{
			// The line runs along y 150 from x 116 to 284. The checks at (200, 100) and (350, 150)
			// lie 50 pixels off the line and past its end.
			PolylineHighlightOverlay overlay = new PolylineHighlightOverlay { Geometry = new PolylineGeometry(new[] { new EarthPosition(-0.1, 0), new EarthPosition(0.1, 0) }, SphereRegion.Empty) };
			using(Bitmap bitmap = DrawOverlay(overlay))
			{
				// Red at alpha 50 over grey 128: red 153, green and blue 128 x 205 / 255 = 103.
				Color onLine = bitmap.GetPixel(200, 150);
				Assert.InRange(onLine.R, 152, 154);
				Assert.InRange(onLine.G, 102, 104);
				Assert.Equal(128, bitmap.GetPixel(200, 100).R);
				Assert.Equal(128, bitmap.GetPixel(350, 150).R);
			}
		}
	}
}
