// Stands in for the client of the satellite and road imagery service (Azure Maps tiles), which
// cannot be reached here. It draws a plain image of the requested region instead: a flat colour
// (green-grey for the satellite tileset, light grey for the road tileset) with a graticule, its
// line spacing finer at higher levels, georeferenced to the region.
using System;
using System.Drawing;
using System.Threading.Tasks;
using Garvelix.Aviation;
using Garvelix.Mapping;

namespace Garvelix.PelroZo
{
	public class AzureMapsClient
	{
		/// <summary>
		/// Draws the region at the level of detail (web-map zoom level: 256 pixels span the world
		/// at level 0), reporting progress from 0 to 1 as the image is drawn.
		/// </summary>
		public Task<GeoreferencedImage> GetGeoreferencedSatelliteImageAsync(SphereRegion region, int level, string tilesetId, Action<float> progress)
		{
			return Task.Run(() =>
			{
				double west = region.LongitudeStart, east = region.LongitudeStart + region.LongitudeSpan;
				double north = region.FurthestNorth, south = region.FurthestSouth;
				double top = MercatorY(north), bottom = MercatorY(south);

				// Pixels per degree of longitude (and of Mercator y) at this level, with the image
				// kept to a size that can be drawn.
				double pixelsPerDegree = 256.0 * Math.Pow(2, level) / 360.0;
				int width = Math.Max(1, Math.Min(4096, (int)Math.Ceiling((east - west) * pixelsPerDegree)));
				int height = Math.Max(1, Math.Min(4096, (int)Math.Ceiling((top - bottom) * pixelsPerDegree)));

				Color background = tilesetId == "microsoft.base.road" ? Color.FromArgb(242, 239, 233) : Color.FromArgb(86, 110, 72);
				Color line = tilesetId == "microsoft.base.road" ? Color.FromArgb(190, 190, 190) : Color.FromArgb(140, 160, 120);
				double spacing = 10.0 / Math.Pow(2, Math.Max(0, level - 5));

				var bitmap = new Bitmap(width, height);
				using (Graphics g = Graphics.FromImage(bitmap))
				using (var pen = new Pen(line))
				{
					g.Clear(background);
					int lines = 0, total = (int)Math.Ceiling((east - west) / spacing) + (int)Math.Ceiling((north - south) / spacing) + 2;
					for (double lon = Math.Ceiling(west / spacing) * spacing; lon <= east; lon += spacing)
					{
						float x = (float)((lon - west) / (east - west) * width);
						g.DrawLine(pen, x, 0, x, height);
						progress?.Invoke(Math.Min(1f, ++lines / (float)total));
					}
					for (double lat = Math.Ceiling(south / spacing) * spacing; lat <= north; lat += spacing)
					{
						float y = (float)((top - MercatorY(lat)) / (top - bottom) * height);
						g.DrawLine(pen, 0, y, width, y);
						progress?.Invoke(Math.Min(1f, ++lines / (float)total));
					}
				}
				progress?.Invoke(1f);

				// The image's corners are the region's corners, so three of them georeference it.
				var georef = new GeoReferencingInformation(0, 0, 0, 1, 1, GeoReferencePlateOrientation.Upright,
					new PointF[] { new PointF(0, 0), new PointF(1, 0), new PointF(0, 1) },
					new EarthPosition[] { new EarthPosition(west, north), new EarthPosition(east, north), new EarthPosition(west, south) });
				return new GeoreferencedImage(bitmap, georef);
			});
		}

		static double MercatorY(double latitude)
		{
			return Math.Log(Math.Tan(Math.PI / 4 + latitude * EarthPosition.DEGTORAD / 2)) * EarthPosition.RADTODEG;
		}
	}

	/// <summary>
	/// An image with the georeferencing that places it on the Earth.
	/// </summary>
	public class GeoreferencedImage
	{
		public GeoreferencedImage(Bitmap bitmap, GeoReferencingInformation georef)
		{
			this.Bitmap = bitmap;
			this.Georef = georef;
		}

		public Bitmap Bitmap { get; private set; }

		public GeoReferencingInformation Georef { get; private set; }
	}
}
