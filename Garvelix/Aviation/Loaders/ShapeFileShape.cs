using System.Collections.Generic;
using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// One non-null record of a shapefile: its attribute row (field name to trimmed text) and its
	/// geometries, one per part.
	/// </summary>
	public class ShapeFileShape
	{
		public ShapeFileShape(Dictionary<string, string> fields, Geometry[] geometries, long shapeIndex, double fractionRead)
		{
			this.Fields = fields;
			this.Geometries = geometries;
			this.ShapeIndex = shapeIndex;
			this.FractionRead = fractionRead;
		}

		public Dictionary<string, string> Fields { get; private set; }

		public Geometry[] Geometries { get; private set; }

		/// <summary>
		/// Zero-based position of the record in the .shp file, Null records included.
		/// </summary>
		public long ShapeIndex { get; private set; }

		/// <summary>
		/// Fraction of the .shp file read once this record was read, from 0 to 1.
		/// </summary>
		public double FractionRead { get; private set; }
	}
}
