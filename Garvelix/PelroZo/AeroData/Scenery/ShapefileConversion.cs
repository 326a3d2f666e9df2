/*
 * Reads a shapefile and its matching .dbf attribute file, filters each record with optional
 * geometry and field predicates, and lazily yields one ShapeFileGeometry per output shape.
 * Polyline records pass through part by part. Polygon records are grouped into outer rings with
 * holes by their winding direction, simplified with the precision parameters, and dropped when too
 * small. The precision classes choose between a default and a detailed tolerance depending on
 * whether any point lies inside a selected region.
 */
using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Mapping;
using System;
using System.Collections.Generic;
using System.IO;

namespace Garvelix.PelroZo.AeroData.Scenery;

public static class ShapeFileConversion
{

	/// <summary>
	/// Because this is an iterator, the existence check and the file opening run only on the first
	/// MoveNext, not when the method is called. Both streams stay open until enumeration finishes
	/// or the enumerator is disposed.
	/// </summary>
	public static IEnumerable<ShapeFileGeometry> EnumerateShapefile(string shapeFile, Predicate<Geometry[]> qualifier, Predicate<Dictionary<string, string>> fieldsQualifier, SceneryPrecisionParameters precision)
	{
		if (!File.Exists(shapeFile))
			throw new InvalidOperationException($"Shapefile \"{shapeFile}\" not found.");

		// The attribute file is the shapefile path with its extension swapped, so
		// "C:\data\roads.shp" reads "C:\data\roads.dbf".
		var dbfFilename = Path.Combine(Path.GetDirectoryName(shapeFile), Path.GetFileNameWithoutExtension(shapeFile) + ".dbf");

		// logTime is never reset, so after the first five seconds every record checks progress,
		// and output appears only when the rounded percentage changes.
		var logTime = DateTime.UtcNow;
		int percentage = 0;

		using var shapeStream = new FileStream(shapeFile, FileMode.Open, FileAccess.Read);
		using var dbfStream = new FileStream(dbfFilename, FileMode.Open, FileAccess.Read);
		foreach (var result in ShapeFileImporter.ParseShapeFile(shapeStream, dbfStream))
		{
			if (qualifier != null && !qualifier(result.Geometries))
				continue;
			if (fieldsQualifier != null && !fieldsQualifier(result.Fields))
				continue;

			// The first part decides the branch for the whole record, and the cast in the loop
			// requires every part to be a PolylineGeometry.
			if (result.Geometries[0] is PolylineGeometry)
			{
				foreach (PolylineGeometry polylineGeometry in result.Geometries)
					yield return new ShapeFileGeometry(result.Fields, polylineGeometry);
			}
			else
			{
				foreach (var polygonGeometry in ConvertShapefilePolygonGeometries(result.Geometries, precision))
					yield return new ShapeFileGeometry(result.Fields, polygonGeometry);
			}

			if (DateTime.UtcNow > logTime.AddSeconds(5))
			{
				// FractionRead is a 0..1 fraction, so 0.374 prints as "37% ".
				var percent = (int)Math.Round(result.FractionRead * 100);
				if (percent != percentage)
				{
					percentage = percent;
					Console.Write($"{percentage}% ");
				}
			}
		}

		// The percentage starts at 0 and "0%" is never printed, so this ends the progress line
		// only when something was written.
		if (percentage != 0)
			Console.WriteLine();
	}

	/// <summary>
	/// A clockwise ring starts a new area and the counter-clockwise rings after it become its
	/// holes, so [CW A, CCW h1, CW B] yields A with hole h1, then B. Parts that are not
	/// PolygonGeometry are skipped, and a hole seen before any outer ring ends the sequence without
	/// reading later rings.
	/// </summary>
	public static IEnumerable<AreaGeometry> ConvertShapefilePolygonGeometries(Geometry[] geometries, SceneryPrecisionParameters precision)
	{
		EarthPosition[] outerPolygon = null;
		var innerPolygons = new List<EarthPosition[]>();

		for (int i = 0; i < geometries.Length; i++)
		{
			var polygon = geometries[i] as PolygonGeometry;
			if (polygon != null)
			{
				if (polygon.Points.GetPolygonDirection() == PolygonDirection.Clockwise)
				{
					// This is an outer polygon.
					if (outerPolygon != null)
					{
						var geometry = ConvertPolygonsToGeometry(outerPolygon, innerPolygons, precision);
						if (geometry != null)
							yield return geometry;
						// The list is reused for the next outer ring, which works because the
						// geometry built above copies the points into new arrays.
						innerPolygons.Clear();
					}

					outerPolygon = polygon.Points;
				}
				else
				{
					// This is an inner polygon.
					if (outerPolygon == null)
						yield break;
					innerPolygons.Add(polygon.Points);
				}
			}
		}

		if (outerPolygon != null)
		{
			var geometry = ConvertPolygonsToGeometry(outerPolygon, innerPolygons, precision);
			if (geometry != null)
				yield return geometry;
		}
	}

	/// <summary>
	/// Returns null when the simplified outer ring has fewer than 3 points or its area is below
	/// SizeThreshold. Holes are simplified and pruned against HoleThreshold in place, so the
	/// caller's list is modified.
	/// </summary>
	public static AreaGeometry ConvertPolygonsToGeometry(EarthPosition[] outerPolygon, List<EarthPosition[]> innerPolygons,
		SceneryPrecisionParameters precision)
	{
		outerPolygon = ReduceLineComplexity(outerPolygon, precision);
		if (outerPolygon.Length < 3 || (precision != null && outerPolygon.AreaOfPolygonInMiles() < precision.SizeThreshold))
			return null;

		// Iterating backwards keeps RemoveAt from shifting entries that have not been visited yet.
		for (int i = innerPolygons.Count - 1; i >= 0; i--)
		{
			innerPolygons[i] = ReduceLineComplexity(innerPolygons[i], precision);
			if (innerPolygons[i].Length < 3 || (precision != null && innerPolygons[i].AreaOfPolygonInMiles() < precision.HoleThreshold))
				innerPolygons.RemoveAt(i);
		}

		if (innerPolygons.Count != 0)
		{
			// All rings are packed into one array with start offsets: an outer ring of 5 points
			// and holes of 4 and 3 give 12 points and part indexes [0, 5, 9].
			var entirePolyline = new List<EarthPosition>();
			var partIndexes = new List<int>();

			entirePolyline.AddRange(outerPolygon);
			partIndexes.Add(0);

			foreach (var innerPolygon in innerPolygons)
			{
				partIndexes.Add(entirePolyline.Count);
				entirePolyline.AddRange(innerPolygon);
			}

			return new HolyPolygonGeometry(entirePolyline.ToArray(), partIndexes.ToArray());
		}

		return new PolygonGeometry(outerPolygon);
	}

	/// <summary>
	/// With no precision the points are returned unchanged. Otherwise the detailed tolerance
	/// applies when any point falls in a detailed region.
	/// </summary>
	static EarthPosition[] ReduceLineComplexity(EarthPosition[] positions, SceneryPrecisionParameters precision)
	{
		if (precision == null)
			return positions;

		if (precision.IsDetailed(new PolylineGeometry(positions)))
			return GeometryUtilities.ReduceLineComplexity(positions, precision.DetailedPrecision);

		return GeometryUtilities.ReduceLineComplexity(positions, precision.DefaultPrecision);
	}
}

public class ShapeFileGeometry
{
	public Dictionary<string, string> Fields;
	public Geometry Geometry;

	public ShapeFileGeometry(Dictionary<string, string> fields, Geometry geometry)
	{
		this.Fields = fields;
		this.Geometry = geometry;
	}
}

public class LinearPrecisionParameters
{
	public double Precision;
	public double DetailedPrecision;
	public SelectiveDetailRegions DetailedRegions;


	/// <summary>
	/// With this constructor DetailedRegions stays null, so IsDetailed returns false and only
	/// Precision is relevant.
	/// </summary>
	public LinearPrecisionParameters(double precision)
	{
		this.Precision = precision;
	}

	public LinearPrecisionParameters(double precision, double detailedPrecision, SelectiveDetailRegions detailedRegions)
		: this(precision)
	{
		this.DetailedPrecision = detailedPrecision;
		this.DetailedRegions = detailedRegions;
	}

	public bool IsDetailed(MultiplePointsGeometry geometry)
	{
		if (DetailedRegions == null)
			return false;
		return DetailedRegions.IsDetailed(geometry);
	}
}

public class SceneryPrecisionParameters
{
	public double DefaultPrecision;
	public double DetailedPrecision;
	public SelectiveDetailRegions SelectiveDetailRegions;
	public double SizeThreshold;
	public double HoleThreshold;
	public float BufferSize;

	/// <summary>
	/// With this constructor both area thresholds stay 0.
	/// </summary>
	public SceneryPrecisionParameters(double defaultPrecision, double detailedPrecision, SelectiveDetailRegions detailedRegions)
	{
		this.DefaultPrecision = defaultPrecision;
		this.DetailedPrecision = detailedPrecision;
		this.SelectiveDetailRegions = detailedRegions;
	}

	public SceneryPrecisionParameters(double defaultPrecision, double detailedPrecision, SelectiveDetailRegions detailedRegions,
		double sizeThreshold, double holeThreshold)
		: this(defaultPrecision, detailedPrecision, detailedRegions)
	{
		this.SizeThreshold = sizeThreshold;
		this.HoleThreshold = holeThreshold;
	}

	public bool IsDetailed(MultiplePointsGeometry geometry)
	{
		if (SelectiveDetailRegions == null)
			return false;
		return SelectiveDetailRegions.IsDetailed(geometry);
	}
}

public class SelectiveDetailRegions
{
	public IEnumerable<SphereRegion> DetailedRegions;

	public SelectiveDetailRegions(IEnumerable<SphereRegion> detailedRegions)
	{
		this.DetailedRegions = detailedRegions;
	}

	/// <summary>
	/// The region's intersection with the shape's ClippingRegion is tested before walking the
	/// points, and the method returns true on the first point inside any region. A shape that
	/// crosses a region without having a vertex inside it counts as not detailed.
	/// </summary>
	public bool IsDetailed(MultiplePointsGeometry geometry)
	{
		if (DetailedRegions == null)
			return false;

		foreach (var detailedRegion in DetailedRegions)
		{
			if (detailedRegion.IntersectsWith(geometry.ClippingRegion))
				foreach (var point in geometry.GetPointsUnfiltered())
					if (detailedRegion.Contains(point))
						return true;
		}

		return false;
	}
}
