using System;
using System.Collections.Generic;
using System.IO;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Garvelix.PelroZo.AeroData.Scenery;

namespace Garvelix.PelroZo
{
	/// <summary>
	/// Loads the map geography (land, rivers, ground cover, roads and railways) of the regions the
	/// map is shown at into the data manager's map data. The geography is read from the shapefiles
	/// in the charts terrain folder; each file's name says what it holds: it starts with "land",
	/// "river", "groundcover", "road" or "rail" (other shapefiles are not read). Only shapes that
	/// reach into an advised region, and into no region advised before, are loaded, so nothing is
	/// loaded twice. Shapes inside the region keep detail down to about a pixel at the map's
	/// scale; shapes merely reaching into it are simplified ten times as much.
	/// </summary>
	public class SelectiveGeographyLoader
	{
		// Inches to metres, and the map's assumed 96 pixels per inch.
		const double MetresPerPixelAtScaleOne = 0.0254 / 96;
		const double MetresPerNauticalMile = 1852;

		readonly DataManager dataManager;
		readonly List<SphereRegion> loadedRegions = new List<SphereRegion>();

		public SelectiveGeographyLoader(DataManager dataManager)
		{
			this.dataManager = dataManager;
		}

		/// <summary>
		/// Tells the loader the map is drawn over the region at the scale (1:scale). Geography not
		/// yet loaded there is read now and added to the map data on the user-interface thread
		/// afterwards, since the map may be in the middle of drawing.
		/// </summary>
		public void AdviseMapClippingRegion(SphereRegion region, double scale)
		{
			if (region.IsEmpty || this.loadedRegions.Exists(r => r.Contains(region)))
				return;

			string folder = this.dataManager.ChartsTerrainPath;
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
				return;

			SphereRegion[] earlier = this.loadedRegions.ToArray();
			this.loadedRegions.Add(region);

			double pixelNm = scale * MetresPerPixelAtScaleOne / MetresPerNauticalMile;
			var precision = new SceneryPrecisionParameters(pixelNm * 10, pixelNm, new SelectiveDetailRegions(new SphereRegion[] { region }));

			var entities = new List<Entity>();
			foreach (string file in Directory.GetFiles(folder, "*.shp"))
			{
				string name = Path.GetFileName(file).ToLowerInvariant();
				Func<MultiplePointsGeometry, Entity> create;
				if (name.StartsWith("land"))
					create = g => new TerrainGeography(g);
				else if (name.StartsWith("river"))
					create = g => new River(g);
				else if (name.StartsWith("groundcover"))
					create = g => new GroundCover(g);
				else if (name.StartsWith("road"))
					create = g => g is PolylineGeometry ? new Road((PolylineGeometry)g) : null;
				else if (name.StartsWith("rail"))
					create = g => g is PolylineGeometry ? new Railway((PolylineGeometry)g) : null;
				else
					continue;

				Predicate<Geometry[]> inRegion = geometries =>
				{
					bool inside = false;
					foreach (Geometry geometry in geometries)
					{
						var points = geometry as MultiplePointsGeometry;
						if (points == null)
							continue;
						foreach (SphereRegion done in earlier)
						{
							if (points.IsInside(done))
								return false;
						}
						if (points.IsInside(region))
							inside = true;
					}
					return inside;
				};

				foreach (ShapeFileGeometry shape in ShapeFileConversion.EnumerateShapefile(file, inRegion, null, precision))
				{
					var geometry = shape.Geometry as MultiplePointsGeometry;
					Entity entity = geometry != null ? create(geometry) : null;
					if (entity != null)
						entities.Add(entity);
				}
			}

			if (entities.Count != 0)
				this.dataManager.Host.EnqueueOperation(() => this.dataManager.MapData.AddEntitiesWithEvent(entities));
		}
	}
}
