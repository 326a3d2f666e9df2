/*
 * Reads an ESRI shapefile and its companion dBase attribute file together, lazily yielding one
 * ShapeFileShape per record that produces geometry. The path overload derives the .dbf path and
 * passes both open streams to the stream overload. That overload parses the dBase field
 * descriptors first, then walks the shape records in order, seeking the dBase row with the same
 * index for each. The per-type readers share ReadCount and CheckParts, which validate counts and
 * part offsets before arrays are allocated. The static CustomTransformCoordinates and
 * CharacterEncoding fields are consulted during parsing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Imports shape files. (see http://en.wikipedia.org/wiki/Shapefile if you don't know what a shapefile is)
	/// </summary>
	public static class ShapeFileImporter
	{
		public static IEnumerable<ShapeFileShape> ParseShapeFile(string shapeFile)
		{
			if (!File.Exists(shapeFile))
				throw new FileNotFoundException("Shapefile \"" + shapeFile + "\" not found.");

			// Because this is an iterator, the existence check and both opens run on the first
			// MoveNext, not at call time; the .dbf must share the shapefile's directory and base
			// name.
			string dbfFile = Path.Combine(Path.GetDirectoryName(shapeFile), Path.GetFileNameWithoutExtension(shapeFile) + ".dbf");

			using (FileStream shapeStream = File.OpenRead(shapeFile))
			using (FileStream dbfStream = File.OpenRead(dbfFile)) {
				foreach (ShapeFileShape item in ParseShapeFile(shapeStream, dbfStream))
					yield return item;
			}
		}

		public static IEnumerable<ShapeFileShape> ParseShapeFile(Stream shapeStream, Stream dbfStream)
		{
			List<DBaseField> fields = new List<DBaseField>();

			BinaryReader dbfReader = new BinaryReader(dbfStream, CharacterEncoding);
			// The dBase version byte must be 3; any other value is rejected.
			if (dbfReader.ReadByte() != 3)
				throw new InvalidOperationException();

			// Offset 4 holds the 32-bit record count, followed by the 16-bit header size and
			// record size.
			dbfStream.Seek(4, SeekOrigin.Begin);

			dbfReader.ReadInt32(); // Number of records in the dbase file.
			long numHeaderBytes = dbfReader.ReadInt16();
			long numRecordBytes = dbfReader.ReadInt16();
			dbfStream.Seek(32, SeekOrigin.Begin);

			// Field descriptors are 32 bytes each from offset 32 up to the 0x0D terminator: an
			// 11-byte name, 1 type byte, 4 skipped bytes, a 1-byte length and 15 skipped bytes
			// (11+1+4+1+15 = 32).
			while (dbfReader.PeekChar() != '\xD') {
				byte[] buffer = dbfReader.ReadBytes(11);
				string fieldName = CharacterEncoding.GetString(buffer, 0, buffer.Length).Replace("\0", "");
				dbfReader.ReadByte();

				dbfStream.Seek(4, SeekOrigin.Current);
				byte fieldLength = dbfReader.ReadByte();
				dbfStream.Seek(15, SeekOrigin.Current);

				fields.Add(new DBaseField(fieldName, fieldLength));
			}

			dbfStream.Seek(numHeaderBytes, SeekOrigin.Begin);

			// Disposing this reader also closes shapeStream, including one supplied by the caller.
			using (BinaryReader reader = new BinaryReader(shapeStream)) {
				// The file code, record numbers and content lengths are big-endian and need
				// swapping, while the version, the shape types and the coordinates are
				// little-endian.
				int headerCode = SwapByteOrder(reader.ReadInt32());

				if (headerCode != 9994)
					throw new Exception("Invalid Shapefile.");

				// Offset 24 holds the file length, followed by the version, the file-level shape
				// type and the bounding box. The header ends at byte 100, and each record's own
				// type later overwrites shapeType.
				shapeStream.Seek(24, SeekOrigin.Begin);
				SwapByteOrder(reader.ReadInt32());
				reader.ReadInt32();
				EsriShapeType shapeType = (EsriShapeType)reader.ReadInt32();
				reader.ReadDouble();
				reader.ReadDouble();
				reader.ReadDouble();
				reader.ReadDouble();

				shapeStream.Seek(100, SeekOrigin.Begin);

				long shapeIndex = 0;
				while (shapeStream.Position < shapeStream.Length) {
					Geometry[] geometries = null;
					SwapByteOrder(reader.ReadInt32()); // Record number
					int recordLength = SwapByteOrder(reader.ReadInt32());
					// The content length counts 16-bit words and excludes the 8-byte record
					// header. For example, length 60 read at position 108 gives an end of 108 +
					// 120 = 228.
					int expectedRecordEnd = (int)reader.BaseStream.Position + recordLength * 2;
					shapeType = (EsriShapeType)reader.ReadInt32();

					// The row for shape N starts at headerSize + N × recordSize, e.g. 97 + 2 × 50
					// = 197. The first byte of the row is the deletion flag, which is skipped.
					dbfStream.Seek(numHeaderBytes + shapeIndex * numRecordBytes, SeekOrigin.Begin);
					dbfReader.ReadByte();
					Dictionary<string, string> values = new Dictionary<string, string>();
					for (int i = 0; i < fields.Count; i++) {
						byte[] buffer = dbfReader.ReadBytes(fields[i].FieldLength);
						string value = CharacterEncoding.GetString(buffer, 0, buffer.Length).Replace("\0", "").Trim();
						// A later field with the same trimmed name overwrites an earlier one.
						values[fields[i].FieldName] = value;
					}

					// Mulipoint does not work. Not needed really.
					switch (shapeType) {
						case EsriShapeType.Polygon:
							geometries = ReadPolygon(reader);
							break;
						case EsriShapeType.Multipoint:
							geometries = ReadMultiPoint(reader);
							break;
						case EsriShapeType.PolyLine:
							geometries = ReadPolyLine(reader);
							break;
						case EsriShapeType.Point:
							geometries = ReadPoint(reader);
							break;
						case EsriShapeType.PolygonZ:
							geometries = ReadPolygonZ(reader, expectedRecordEnd);
							break;
						case EsriShapeType.PolyLineZ:
							geometries = ReadPolyLineZ(reader, expectedRecordEnd);
							break;
						case EsriShapeType.Null:
							geometries = null;
							break;
						default:
							throw new NotSupportedException();
					}

					if (geometries != null) {
						// The last argument is a progress fraction; for example, position 500 in a
						// 1000-byte file gives 0.5.
						yield return new ShapeFileShape(values, geometries, shapeIndex, (double)shapeStream.Position
							/ shapeStream.Length);
					}

					// The index also advances for records that yield nothing, so dBase rows stay
					// aligned and the yielded index matches the record's position.
					shapeIndex++;
				}
			}

			if (dbfStream != null) {
				// Reached only when enumeration runs to the end; this also closes a dBase stream
				// supplied by the caller.
				dbfReader.Close();
				dbfStream.Close();
			}
		}

		/// <summary>
		/// Reads the bounding box, counts, part start indices and XY pairs, then the Z block and an
		/// optional M block. Z and M are read only to advance the stream. Each part runs from its
		/// start index to the next part's start, and the last part runs to numPoints.
		/// </summary>
		private static Geometry[] ReadPolyLineZ(BinaryReader reader, int expectedRecordEnd)
		{
			reader.ReadDouble(); // BBox1
			reader.ReadDouble(); // BBox2
			reader.ReadDouble(); // BBox3
			reader.ReadDouble(); // BBox4
			// 4 and 16 are the bytes per part index and per XY point, so counts the remaining
			// stream cannot hold are rejected before allocation.
			int numParts = ReadCount(reader, 4);
			int numPoints = ReadCount(reader, 16);
			int[] parts = new int[numParts];
			for (int i = 0; i < numParts; i++)
				parts[i] = reader.ReadInt32();
			CheckParts(parts, numPoints);
			EarthPosition[] points = new EarthPosition[numPoints];
			for (int i = 0; i < numPoints; i++) {
				double longitude = reader.ReadDouble();
				double latitude = reader.ReadDouble();
				// The hook may rewrite both values in place before the position is built.
				if (CustomTransformCoordinates != null)
					CustomTransformCoordinates.Invoke(ref longitude, ref latitude);
				points[i] = new EarthPosition(longitude, latitude);
			}
			reader.ReadDouble(); // Zmin
			reader.ReadDouble(); // Zmax
			double[] z = new double[numPoints];
			for (int i = 0; i < numPoints; i++)
				z[i] = reader.ReadDouble();

			double[] measure;
			// The M block is optional in PolyLineZ records, as in PolygonZ ones, so it is read only
			// when bytes remain before the record end.
			if (reader.BaseStream.Position != expectedRecordEnd) {
				reader.ReadDouble(); // Mmin
				reader.ReadDouble(); // Mmax
				measure = new double[numPoints];
				for (int i = 0; i < numPoints; i++)
					measure[i] = reader.ReadDouble();
			}

			List<PolylineGeometry> geometries = new List<PolylineGeometry>(numParts);
			for (int i = 0; i < numParts; i++) {
				// For example, parts {0, 5} with 8 points give lengths 5 and 3.
				int length = (i == numParts - 1) ? numPoints - parts[i] : parts[i + 1] - parts[i];
				EarthPosition[] tmp = new EarthPosition[length];
				Array.Copy(points, parts[i], tmp, 0, length);
				geometries.Add(new PolylineGeometry(tmp));
			}

			return geometries.ToArray();
		}

		/// <summary>
		/// Uses the same layout and part splitting as ReadPolyLineZ, without the Z and M blocks.
		/// </summary>
		private static Geometry[] ReadPolyLine(BinaryReader reader)
		{
			reader.ReadDouble(); // BBox1
			reader.ReadDouble(); // BBox2
			reader.ReadDouble(); // BBox3
			reader.ReadDouble(); // BBox4
			int numParts = ReadCount(reader, 4);
			int numPoints = ReadCount(reader, 16);
			int[] parts = new int[numParts];
			for (int i = 0; i < numParts; i++)
				parts[i] = reader.ReadInt32();
			CheckParts(parts, numPoints);
			EarthPosition[] points = new EarthPosition[numPoints];
			for (int i = 0; i < numPoints; i++) {
				double longitude = reader.ReadDouble();
				double latitude = reader.ReadDouble();
				if (CustomTransformCoordinates != null)
					CustomTransformCoordinates.Invoke(ref longitude, ref latitude);
				points[i] = new EarthPosition(longitude, latitude);
			}

			List<PolylineGeometry> geometries = new List<PolylineGeometry>(numParts);
			for (int i = 0; i < numParts; i++) {
				int length = (i == numParts - 1) ? numPoints - parts[i] : parts[i + 1] - parts[i];
				EarthPosition[] tmp = new EarthPosition[length];
				Array.Copy(points, parts[i], tmp, 0, length);
				geometries.Add(new PolylineGeometry(tmp));
			}

			return geometries.ToArray();
		}

		/// <summary>
		/// Reads every point only to move past the record, then returns null, so the caller yields
		/// nothing for it.
		/// </summary>
		private static Geometry[] ReadMultiPoint(BinaryReader reader)
		{
			reader.ReadDouble(); // BBox1
			reader.ReadDouble(); // BBox2
			reader.ReadDouble(); // BBox3
			reader.ReadDouble(); // BBox4
			int numPoints = ReadCount(reader, 16);
			EarthPosition[] points = new EarthPosition[numPoints];
			for (int i = 0; i < numPoints; i++)
				points[i] = new EarthPosition(reader.ReadDouble(), reader.ReadDouble());

			// Not supported.
			return null;
		}

		/// <summary>
		/// A Point record holds X then Y, which are taken as longitude and latitude.
		/// </summary>
		private static Geometry[] ReadPoint(BinaryReader reader)
		{
			double longitude = reader.ReadDouble();
			double latitude = reader.ReadDouble();

			return new Geometry[] { new PositionGeometry(new EarthPosition(longitude, latitude)) };
		}

		/// <summary>
		/// Uses the same layout as ReadPolyLineZ, but each ring becomes its own PolygonGeometry, in
		/// file order.
		/// </summary>
		private static Geometry[] ReadPolygonZ(BinaryReader reader, int expectedRecordEnd)
		{
			reader.ReadDouble(); // BBox1
			reader.ReadDouble(); // BBox2
			reader.ReadDouble(); // BBox3
			reader.ReadDouble(); // BBox4
			int numParts = ReadCount(reader, 4);
			int numPoints = ReadCount(reader, 16);
			int[] parts = new int[numParts];
			for (int i = 0; i < numParts; i++)
				parts[i] = reader.ReadInt32();
			CheckParts(parts, numPoints);
			EarthPosition[] points = new EarthPosition[numPoints];
			for (int i = 0; i < numPoints; i++) {
				double longitude = reader.ReadDouble();
				double latitude = reader.ReadDouble();
				if (CustomTransformCoordinates != null)
					CustomTransformCoordinates.Invoke(ref longitude, ref latitude);
				points[i] = new EarthPosition(longitude, latitude);
			}
			reader.ReadDouble(); // Zmin
			reader.ReadDouble(); // Zmax
			double[] z = new double[numPoints];
			for (int i = 0; i < numPoints; i++)
				z[i] = reader.ReadDouble();

			double[] measure;
			// The M block is present only if bytes remain before the record end computed by the
			// caller.
			if (reader.BaseStream.Position != expectedRecordEnd) {
				reader.ReadDouble(); // Mmin
				reader.ReadDouble(); // Mmax
				measure = new double[numPoints];
				for (int i = 0; i < numPoints; i++)
					measure[i] = reader.ReadDouble();
			}

			PolygonGeometry[] geometries = new PolygonGeometry[numParts];
			for (int i = 0; i < geometries.Length; i++) {
				int length = (i == geometries.Length - 1) ? numPoints - parts[i] : parts[i + 1] - parts[i];
				EarthPosition[] tmp = new EarthPosition[length];
				Array.Copy(points, parts[i], tmp, 0, length);
				geometries[i] = new PolygonGeometry(tmp);
			}

			return geometries;
		}

		/// <summary>
		/// Works like ReadPolyLine, but builds one PolygonGeometry per ring.
		/// </summary>
		private static Geometry[] ReadPolygon(BinaryReader reader)
		{
			reader.ReadDouble(); // BBox1
			reader.ReadDouble(); // BBox2
			reader.ReadDouble(); // BBox3
			reader.ReadDouble(); // BBox4
			int numParts = ReadCount(reader, 4);
			int numPoints = ReadCount(reader, 16);
			int[] parts = new int[numParts];
			for (int i = 0; i < numParts; i++)
				parts[i] = reader.ReadInt32();
			CheckParts(parts, numPoints);
			EarthPosition[] points = new EarthPosition[numPoints];
			for (int i = 0; i < numPoints; i++) {
				double longitude = reader.ReadDouble();
				double latitude = reader.ReadDouble();
				if (CustomTransformCoordinates != null)
					CustomTransformCoordinates.Invoke(ref longitude, ref latitude);
				points[i] = new EarthPosition(longitude, latitude);
			}

			PolygonGeometry[] geometries = new PolygonGeometry[numParts];
			for (int i = 0; i < geometries.Length; i++) {
				int length = (i == geometries.Length - 1) ? numPoints - parts[i] : parts[i + 1] - parts[i];
				EarthPosition[] tmp = new EarthPosition[length];
				Array.Copy(points, parts[i], tmp, 0, length);
				geometries[i] = new PolygonGeometry(tmp);
			}

			return geometries;
		}

		/// <summary>
		/// Reverses the four bytes. For example, the on-disk file code 00 00 27 0A reads
		/// little-endian as 0x0A270000 and becomes 0x270A = 9994 after reversal.
		/// </summary>
		private static int SwapByteOrder(int i)
		{
			byte[] bytes = BitConverter.GetBytes(i);
			Array.Reverse(bytes, 0, bytes.Length);
			return BitConverter.ToInt32(bytes, 0);
		}

		/// <summary>
		/// Rejects negative counts and counts whose items would exceed the bytes left in the
		/// stream. The long cast keeps a product such as 200,000,000 × 16 from overflowing int.
		/// </summary>
		private static int ReadCount(BinaryReader reader, int bytesPerItem)
		{
			int count = reader.ReadInt32();
			long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
			if (count < 0 || (long)count * bytesPerItem > remaining)
				throw new InvalidDataException("Invalid Shapefile.");
			return count;
		}

		/// <summary>
		/// Each start index must lie between 0 and the next start (numPoints for the last part), so
		/// the computed part lengths are never negative. For example, {0, 5} with 8 points passes,
		/// while {5, 0} fails because 5 &gt; 0.
		/// </summary>
		private static void CheckParts(int[] parts, int numPoints)
		{
			for (int i = 0; i < parts.Length; i++) {
				int limit = (i == parts.Length - 1) ? numPoints : parts[i + 1];
				if (parts[i] < 0 || parts[i] > limit)
					throw new InvalidDataException("Invalid Shapefile.");
			}
		}

		/// <summary>
		/// Optional hook applied to each polyline and polygon vertex; when it is null, coordinates
		/// are used as read.
		/// </summary>
		public static TransformCoordinatesDelegate CustomTransformCoordinates;
		/// <summary>
		/// Decodes both dBase field names and field values; ASCII by default.
		/// </summary>
		public static Encoding CharacterEncoding = Encoding.ASCII;

	}
}
