using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Reads and writes reporting points.
	///
	/// ".vrps.csv" (and ".irps.csv", the same layout): UTF-8 CSV, comma separated, numbers
	/// culture-invariant, a field quoted ("…", quotes doubled) when it holds a comma, quote, line
	/// break or outer spaces. The first line is the header:
	///     Name,Identifier,Type,Flags,AssociatedEntity,Latitude,Longitude
	///     Stockbridge,STO,Named,None,EGHH,51.1125,-1.4897
	/// Type is a ReportingPointType name, Flags WaypointFlags names ("A, B"), AssociatedEntity
	/// the raw airfield reference as typed, Latitude/Longitude decimal degrees. This text is also
	/// the clipboard format.
	///
	/// ".waypoints.bin": the same fields, little-endian through BinaryWriter: "GXWP", int32
	/// version 1, int32 count, then per point: string name, string identifier, float latitude,
	/// float longitude, byte type, byte flags, string associated entity (strings length-prefixed
	/// UTF-8).
	/// An empty file holds no points.
	/// </summary>
	public static class VisualReportingPointLoader
	{
		internal static readonly string[] Header = { "Name", "Identifier", "Type", "Flags", "AssociatedEntity", "Latitude", "Longitude" };
		const string BinaryFile = "Binary waypoints";
		static readonly byte[] Magic = Encoding.ASCII.GetBytes("GXWP");
		const int BinaryVersion = 1;

		public static void SaveReportingPointsToCsv(Stream stream, IEnumerable<VisualReportingPoint> points)
		{
			using (StreamWriter writer = LoaderSupport.OpenWriter(stream))
			{
				LoaderSupport.WriteCsvRecord(writer, Header);
				foreach (VisualReportingPoint point in points)
				{
					LoaderSupport.WriteCsvRecord(writer, point.Name, point.Identifier, LoaderSupport.Name(point.Type), LoaderSupport.Name(point.Flags), point.AssociatedEntityRaw,
						LoaderSupport.Format(point.Position.LatitudeInDegrees), LoaderSupport.Format(point.Position.LongitudeInDegrees));
				}
			}
		}

		public static EntityPackage<VisualReportingPoint> LoadReportingPointsFromCsv(Stream stream)
		{
			return LoadCsv(stream, "Reporting point file", (name, identifier, position, type, flags, associated) => new VisualReportingPoint(name, identifier, position, type, flags, associated));
		}

		internal delegate VisualReportingPoint PointFactory(string name, string identifier, EarthPosition position, ReportingPointType type, WaypointFlags flags, string associatedEntityRaw);

		internal static EntityPackage<VisualReportingPoint> LoadCsv(Stream stream, string file, PointFactory create)
		{
			var result = new List<VisualReportingPoint>();
			foreach (CsvRecord record in LoaderSupport.ReadCsv(stream, file, Header))
			{
				string[] f = record.Fields;
				result.Add(create(f[0], f[1],
					LoaderSupport.ParsePosition(f[5], f[6], file, record.Line, "Position"),
					LoaderSupport.ParseEnum<ReportingPointType>(f[2], file, record.Line, "Type"),
					LoaderSupport.ParseEnum<WaypointFlags>(f[3], file, record.Line, "Flags"),
					f[4]));
			}
			return new EntityPackage<VisualReportingPoint>(result);
		}

		public static void SaveVrpsToBinary(Stream stream, List<VisualReportingPoint> points)
		{
			using (var writer = new BinaryWriter(stream, LoaderSupport.Utf8, true))
			{
				writer.Write(Magic);
				writer.Write(BinaryVersion);
				writer.Write(points.Count);
				foreach (VisualReportingPoint point in points)
				{
					writer.Write(point.Name ?? string.Empty);
					writer.Write(point.Identifier ?? string.Empty);
					writer.Write(point.Position.LatitudeInDegrees);
					writer.Write(point.Position.LongitudeInDegrees);
					writer.Write((byte)point.Type);
					writer.Write((byte)point.Flags);
					writer.Write(point.AssociatedEntityRaw ?? string.Empty);
				}
			}
		}

		/// <summary>
		/// Reads binary waypoints; the environment shares equal strings among the points of one
		/// chart load.
		/// </summary>
		public static EntityPackage<VisualReportingPoint> LoadVrpsFromBinary(Stream stream, ChartLoadingEnvironment environment)
		{
			var result = new List<VisualReportingPoint>();
			using (var reader = new BinaryReader(stream, LoaderSupport.Utf8, true))
			{
				byte[] magic = reader.ReadBytes(Magic.Length);
				if (magic.Length == 0)
					return new EntityPackage<VisualReportingPoint>(result);
				if (Encoding.ASCII.GetString(magic) != "GXWP")
					throw new InvalidDataException(BinaryFile + ": the data does not begin with 'GXWP', so it is not a waypoints file.");

				int index = 0;
				try
				{
					int version = reader.ReadInt32();
					if (version != BinaryVersion)
						throw new InvalidDataException(BinaryFile + ": version " + version + " is not supported.");
					int count = reader.ReadInt32();
					if (count < 0 || (stream.CanSeek && count > stream.Length - stream.Position))
						throw new InvalidDataException(BinaryFile + ": the point count " + count + " is impossible.");
					for (index = 0; index < count; index++)
					{
						string name = environment.Share(reader.ReadString());
						string identifier = environment.Share(reader.ReadString());
						var position = new EarthPosition { LatitudeInDegrees = reader.ReadSingle(), LongitudeInDegrees = reader.ReadSingle() };
						if (!EarthPosition.IsValid(position))
							throw new InvalidDataException(BinaryFile + ": point " + (index + 1) + " has no valid position.");
						var type = (ReportingPointType)reader.ReadByte();
						var flags = (WaypointFlags)reader.ReadByte();
						result.Add(new VisualReportingPoint(name, identifier, position, type, flags, environment.Share(reader.ReadString())));
					}
				}
				catch (EndOfStreamException)
				{
					throw new InvalidDataException(BinaryFile + ": the data ends inside point " + (index + 1) + ".");
				}
			}
			return new EntityPackage<VisualReportingPoint>(result);
		}
	}
}
