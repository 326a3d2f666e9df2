/*
 * Builds small icons for a file list by copying an embedded blank-document picture and drawing a
 * chart symbol onto it with the PelroZo rendering helpers. The folder icon and the blank base are
 * static and load once from the assembly's manifest resources. Every other icon is drawn the first
 * time its property is read and is then kept in an instance field. Each ImageProvider therefore
 * draws each icon at most once and returns the same Bitmap afterwards. All drawing uses fixed
 * pixel positions inside the blank picture.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using Garvelix.Aviation;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;

namespace DataCreator
{
	/// <summary>
	/// Provides an <see cref="Image"/> for each of the kinds of file.
	/// </summary>
	class ImageProvider
	{
		/// <summary>
		/// Loaded once when the type initializes. Every per-instance icon starts as a copy of this
		/// picture, and a Bitmap copy keeps the source size, so this picture sets the size of every
		/// icon except the folder.
		/// </summary>
		private static Image blankDocumentImage = Image.FromStream(typeof(ImageProvider).Assembly.GetManifestResourceStream("DataCreator.Resources.blankdocument.png"));
		private static Image folderImage = Image.FromStream(typeof(ImageProvider).Assembly.GetManifestResourceStream("DataCreator.Resources.folder.png"));

		/// <summary>
		/// Each field stays null until its property is first read, and the getter then draws and
		/// stores the bitmap. The null check is the only cache test, so setting a field back to
		/// null forces a redraw.
		/// </summary>
		private Bitmap radioAid, obstruction, airfield, visualReportingPoint, instrumentReportingPoint, airspace, airways;

		public ImageProvider()
		{
		}

		/// <summary>
		/// Gets the image for a folder.
		/// </summary>
		public static Image Folder
		{
			get
			{
				return folderImage;
			}
		}

		/// <summary>
		/// Gets the image for a radio aid.
		/// </summary>
		public Image RadioAid
		{
			get
			{
				// A new Bitmap copies the blank picture, and the symbol is then painted over it
				// with anti-aliasing.
				if (radioAid == null)
				{
					radioAid = new Bitmap(blankDocumentImage);
					using (Graphics g = Graphics.FromImage(radioAid))
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						DrawingContext dc = new DrawingContext(g);
						// The RadioAid has empty identifiers and sits at EarthPosition.PelroZo. It
						// exists only so the current renderer can choose its pen and brush, and
						// the VOR shape is then drawn into the 16x16 square at (7, 8).
						PelroZoWaypointSymbol symbol = ChartRenderer.Current.GetRadioAidSymbol(new RadioAid(String.Empty, String.Empty, Garvelix.Mapping.EarthPosition.PelroZo));
						RadioAidRendering.DrawVor(dc, new Rectangle(7, 8, 16, 16), symbol.Pen, symbol.Brush);
					}
				}
				return radioAid;
			}
		}

		/// <summary>
		/// Gets the image for an obstruction.
		/// </summary>
		public Image Obstruction
		{
			get
			{
				if (obstruction == null)
				{
					obstruction = new Bitmap(blankDocumentImage);
					using (Graphics g = Graphics.FromImage(obstruction))
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						DrawingContext dc = new DrawingContext(g);
						// A sample wind sock, with both numeric values set to 100 and lit at
						// night, gives the renderer something to draw at the point (15, 25).
						Garvelix.Aviation.Obstruction ob = new Obstruction(Garvelix.Mapping.EarthPosition.PelroZo, ObstructionType.WindSock, 100, 100, false, ObstructionLit.LitNighttime);
						ObstructionRendering.DrawObstructionSymbol(dc, ob, new PointF(15, 25), 6, 14, 12, ChartRenderer.Current, false);
					}
				}
				return obstruction;
			}
		}

		/// <summary>
		/// Gets the image for an airfield.
		/// </summary>
		public Image Airfield
		{
			get
			{
				if (airfield == null)
				{
					airfield = new Bitmap(blankDocumentImage);
					using (Graphics g = Graphics.FromImage(airfield))
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						DrawingContext dc = new DrawingContext(g);
						// The sample aerodrome is civil and open to all traffic types, which
						// selects the symbol variant the renderer draws into the 12x12 square at
						// (9, 10).
						Aerodrome airport = new Aerodrome(String.Empty, Garvelix.Mapping.EarthPosition.PelroZo) { TrafficType = AirfieldPrimaryTrafficType.All, FacilityType = AirfieldFacilityType.Civil };
						AirfieldSymbolRendering.RenderAirfieldSymbol(dc, airport, ChartRenderer.Current, new Rectangle(9, 10, 12, 12), true, true, 0);
					}
				}
				return airfield;
			}
		}

		/// <summary>
		/// Gets the image for a visual reporting point.
		/// </summary>
		public Image VisualReportingPoint
		{
			get
			{
				if (visualReportingPoint == null)
				{
					visualReportingPoint = new Bitmap(blankDocumentImage);
					using (Graphics g = Graphics.FromImage(visualReportingPoint))
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						DrawingContext dc = new DrawingContext(g);
						// Two overlapping symbols are drawn: a coordinate-type point at (7, 8) and
						// a named point at (13, 15). Both use the symbol looked up for the
						// coordinate type.
						SpotEntityRendering.DrawVisualReportingPointSymbol(dc, new RectangleF(7, 8, 10, 10), ReportingPointType.GeographicCoordinates, WaypointFlags.None, ChartRenderer.Current.GetReportingPointSymbol(ReportingPointType.GeographicCoordinates, WaypointFlags.None));
						SpotEntityRendering.DrawVisualReportingPointSymbol(dc, new RectangleF(13, 15, 10, 10), ReportingPointType.Named, WaypointFlags.None, ChartRenderer.Current.GetReportingPointSymbol(ReportingPointType.GeographicCoordinates, WaypointFlags.None));
					}
				}
				return visualReportingPoint;
			}
		}

		/// <summary>
		/// Gets the image for an instrument reporting point.
		/// </summary>
		public Image InstrumentReportingPoint
		{
			get
			{
				if (instrumentReportingPoint == null)
				{
					instrumentReportingPoint = new Bitmap(blankDocumentImage);
					using (Graphics g = Graphics.FromImage(instrumentReportingPoint))
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						DrawingContext dc = new DrawingContext(g);
						// The same IFR coordinate symbol is drawn twice, with the second offset by
						// (7, 8) pixels so the two overlap diagonally.
						SpotEntityRendering.DrawInstrumentReportingPoint(dc, new RectangleF(6, 7, 10, 10), ChartRenderer.Current.GetReportingPointSymbol(ReportingPointType.GeographicCoordinatesWithIfr, WaypointFlags.None));
						SpotEntityRendering.DrawInstrumentReportingPoint(dc, new RectangleF(13, 15, 10, 10), ChartRenderer.Current.GetReportingPointSymbol(ReportingPointType.GeographicCoordinatesWithIfr, WaypointFlags.None));
					}
				}
				return instrumentReportingPoint;
			}
		}

		/// <summary>
		/// Gets the image for an airspace.
		/// </summary>
		public Image Airspace
		{
			get
			{
				if (airspace == null)
				{
					airspace = new Bitmap(blankDocumentImage);
					using (Graphics g = Graphics.FromImage(airspace))
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						// The outline has four corners: the start position, plus the points
						// reached from it on bearings 90, 145 and 180 at distances 2, 3 and 2.
						Garvelix.Mapping.PolygonGeometry polygon = new Garvelix.Mapping.PolygonGeometry(new Garvelix.Mapping.EarthPosition[] { Garvelix.Mapping.EarthPosition.PelroZo, Garvelix.Mapping.GreatCircle.CalculatePosition(Garvelix.Mapping.EarthPosition.PelroZo, 90, 2), Garvelix.Mapping.GreatCircle.CalculatePosition(Garvelix.Mapping.EarthPosition.PelroZo, 145, 3), Garvelix.Mapping.GreatCircle.CalculatePosition(Garvelix.Mapping.EarthPosition.PelroZo, 180, 2), });
						
						Garvelix.Mapping.VerticalGeometry vertical = new Garvelix.Mapping.VerticalGeometry(Garvelix.Mapping.VerticalPosition.Surface, Garvelix.Mapping.VerticalPosition.Altitude(3000));
						// The circle-based class A airspace is drawn first at (10, 12), so the
						// polygon control zone drawn next sits on top of it. Each rendered image
						// is disposed right after it is copied.
						using (Image halfImage = ExampleMapImages.GetOrCreateEntityImage(new AirspaceEntity(AirspaceType.Class, AirspaceClassification.A, AirspaceActive.Always, AirspaceApplicability.All, String.Empty, string.Empty, string.Empty, string.Empty, string.Empty, String.Empty, new Garvelix.Mapping.CircleGeometry(Garvelix.Mapping.EarthPosition.PelroZo, 2), vertical), 16))
						{
							g.DrawImageUnscaled(halfImage, 10, 12);
						}
						using (Image fullImage = ExampleMapImages.GetOrCreateEntityImage(new AirspaceEntity(AirspaceType.ControlZone, AirspaceClassification.E, AirspaceActive.Always, AirspaceApplicability.All, String.Empty, string.Empty, "CTR", string.Empty, string.Empty, String.Empty, polygon, vertical), 16))
						{
							g.DrawImageUnscaled(fullImage, 6, 5);
						}
					}
				}
				return airspace;
			}
		}

		/// <summary>
		/// Gets the image for an airway.
		/// </summary>
		public System.Drawing.Image Airways
		{
			get
			{
				if (airways == null)
				{
					airways = new Bitmap(blankDocumentImage);
					using (Graphics g = Graphics.FromImage(airways))
					{
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						// The library pen is dark green, width 2 and dashed. CreateSdp turns it
						// into a System.Drawing pen, which is disposed after the three-segment
						// line through the four points is drawn.
						PelroZoPen pen = new PelroZoPen(ColorUtility.DarkGreen, 2);
						pen.DashStyle = PelroZoDashStyle.Dash;
						using (Pen sdp = pen.CreateSdp()) g.DrawLines(sdp, new PointF[] { new PointF(7, 7), new PointF(18, 15), new PointF(11, 20), new PointF(23, 26) });
					}
				}
				return airways;
			}
		}
	}
}
