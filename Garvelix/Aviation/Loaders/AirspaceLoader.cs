/*
 * Moves airspace between AirspaceEntity objects and two encodings: a line-based text form, read as
 * key/value lines from LoaderSupport.ReadKeyValueLines, and a versioned binary form written and
 * read with BinaryWriter and BinaryReader. Both writers use GetRings to split polygons into rings,
 * and both readers use CreatePolygon to rebuild them and Create to build the entity. A change to
 * ring layout or to the entity's fields therefore has to be carried through both formats. The text
 * reader is a small state machine driven by the Airspace and End lines. The binary reader checks
 * the magic, the version and each count before building anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Reads and writes airspace.
	///
	/// The ".airspace" text format (UTF-8; numbers culture-invariant; also the clipboard text):
	/// one block per airspace, blank lines between blocks ignored.
	///
	///     Airspace
	///     Type=Restricted                 AirspaceType name
	///     Classification=None             AirspaceClassification name
	///     Active=Always                   AirspaceActive name
	///     Applicability=All               AirspaceApplicability name
	///     Name=Salisbury Plain
	///     Identifier=EGR123
	///     SubType=HTZ
	///     RadioContact=Salisbury Ops 122.750
	///     PhoneContact=01980 000000
	///     Notes=first line\nsecond line   text values keep \ CR LF as \\ \r \n
	///     CreatorNote=
	///     Bottom=Altitude 0               VerticalPositionType name and value
	///     Top=FlightLevel 9500
	///     Circle=51.25 -1.8 2.5           centre latitude, longitude (decimal degrees), radius nm
	///     End
	///
	/// Instead of Circle, an outline is written as bare keyword lines followed by its points:
	///     Polygon                         a ring; the first is the outline, each later one a hole
	///     Point=51.1 -1.9                 latitude longitude
	///     Complex                         an outline of points and arcs
	///     Point=51.1 -1.9
	///     Arc=51.2 -1.9 2 51.3 -1.9 Clockwise   centre, radius nm, arc end, Clockwise|Anticlockwise
	/// Every key is written; on reading, missing text values are empty.
	///
	/// The binary format (".binaryairspace" in chart files, plate depictions) holds the same
	/// fields, little-endian through BinaryWriter: "GXAS", int32 version 1, int32 count, then per
	/// airspace: int32 type, classification, active, applicability; strings (length-prefixed
	/// UTF-8) name, identifier, sub-type, radio contact, phone contact, notes, creator note;
	/// bottom and top as byte type + int32 value; a geometry kind byte: 0 circle (float latitude,
	/// float longitude, double radius), 1 polygon (int32 rings, each int32 count and float
	/// latitude/longitude pairs), 2 complex (int32 steps, each byte 0 point: lat, lon; or byte 1
	/// arc: centre lat, lon, double radius, end lat, lon, bool clockwise).
	/// An empty file or stream holds no airspace.
	/// </summary>
	public static class AirspaceLoader
	{
		/// <summary>
		/// Labels that begin the error messages of the text reader and the binary reader,
		/// respectively.
		/// </summary>
		const string TextFile = "Airspace file";
		const string BinaryFile = "Binary airspace";
		/// <summary>
		/// Write(byte[]) puts these four bytes out raw, without a length prefix, and LoadBinaryData
		/// compares them byte by byte.
		/// </summary>
		static readonly byte[] Magic = Encoding.ASCII.GetBytes("GXAS");
		/// <summary>
		/// The reader accepts only this exact version, so any change to the binary layout needs a
		/// new number and a reader that understands it.
		/// </summary>
		const int BinaryVersion = 1;

		// ---------------------------------------------------------------------
		// Text

		public static void SaveAirspace(TextWriter writer, IEnumerable<AirspaceEntity> airspaces)
		{
			// Line ends are written as CRLF on every platform, and each block closes with End and
			// a blank line, which the reader skips.
			foreach (AirspaceEntity airspace in airspaces)
			{
				writer.Write("Airspace\r\n");
				LoaderSupport.WriteValue(writer, "Type", LoaderSupport.Name(airspace.Type));
				LoaderSupport.WriteValue(writer, "Classification", LoaderSupport.Name(airspace.Classification));
				LoaderSupport.WriteValue(writer, "Active", LoaderSupport.Name(airspace.Active));
				LoaderSupport.WriteValue(writer, "Applicability", LoaderSupport.Name(airspace.Applicability));
				LoaderSupport.WriteValue(writer, "Name", airspace.Name);
				LoaderSupport.WriteValue(writer, "Identifier", airspace.Identifier);
				LoaderSupport.WriteValue(writer, "SubType", airspace.SubType);
				LoaderSupport.WriteValue(writer, "RadioContact", airspace.RadioContact);
				LoaderSupport.WriteValue(writer, "PhoneContact", airspace.PhoneContact);
				LoaderSupport.WriteValue(writer, "Notes", airspace.Notes);
				LoaderSupport.WriteValue(writer, "CreatorNote", airspace.CreatorNote);
				// Bottom and Top are written after the text values; on reading, they are required
				// and may appear anywhere in the block before End.
				LoaderSupport.WriteValue(writer, "Bottom", LoaderSupport.Format(airspace.VerticalGeometry.Bottom));
				LoaderSupport.WriteValue(writer, "Top", LoaderSupport.Format(airspace.VerticalGeometry.Top));
				// The outline comes after every key line; if GetRings throws for an unsupported
				// geometry, this block's earlier lines are already in the writer.
				WriteGeometry(writer, airspace.Geometry);
				writer.Write("End\r\n\r\n");
			}
		}

		/// <summary>
		/// The using disposes the StreamWriter from OpenWriter once all blocks are written, so its
		/// buffered text is flushed before this returns.
		/// </summary>
		public static void SaveAirspace(Stream stream, IEnumerable<AirspaceEntity> airspaces)
		{
			using (StreamWriter writer = LoaderSupport.OpenWriter(stream))
			{
				SaveAirspace(writer, airspaces);
			}
		}

		static void WriteGeometry(TextWriter writer, MultiplePointsGeometry geometry)
		{
			// A circle fits on one line, for example "Circle=51.25 -1.8 2.5". The reader splits
			// the value on spaces into exactly three parts, so Format must give a position as two
			// tokens with no other spaces.
			if (geometry is CircleGeometry circle)
			{
				LoaderSupport.WriteValue(writer, "Circle", LoaderSupport.Format(circle.Centre) + " " + LoaderSupport.Format(circle.Radius));
			}
			else if (geometry is ComplexGeometry complex)
			{
				writer.Write("Complex\r\n");
				foreach (ComplexGeometryStep step in complex.Steps)
				{
					// An arc line holds six space-separated tokens: centre latitude and longitude,
					// radius, end latitude and longitude, then Clockwise or Anticlockwise,
					// matching the check in LoadData.
					if (step is ComplexGeometryArcStep arc)
						LoaderSupport.WriteValue(writer, "Arc", LoaderSupport.Format(arc.Centre) + " " + LoaderSupport.Format(arc.RadiusNm) + " " + LoaderSupport.Format(arc.Position) + " " + (arc.Clockwise ? "Clockwise" : "Anticlockwise"));
					else
						LoaderSupport.WriteValue(writer, "Point", LoaderSupport.Format(step.Position));
				}
			}
			else
			{
				// Each ring gets its own Polygon keyword followed by its points; the first ring
				// written is the outline.
				foreach (EarthPosition[] ring in GetRings(geometry))
				{
					writer.Write("Polygon\r\n");
					foreach (EarthPosition point in ring)
						LoaderSupport.WriteValue(writer, "Point", LoaderSupport.Format(point));
				}
			}
		}

		/// <summary>The rings of a polygon: its outline, then its holes.</summary>
		static List<EarthPosition[]> GetRings(MultiplePointsGeometry geometry)
		{
			// Any geometry other than a holed polygon or a plain polygon, such as a polyline,
			// throws NotSupportedException here, which stops both writers.
			var rings = new List<EarthPosition[]>();
			if (geometry is HolyPolygonGeometry holy)
			{
				for (int i = 0; i < holy.StartIndices.Length; i++)
				{
					// A ring runs from its start to the next ring's start, and the last ring runs
					// to the end of Points. With starts {0, 4} and 7 points, this gives rings of 4
					// and 3 points.
					int end = i + 1 < holy.StartIndices.Length ? holy.StartIndices[i + 1] : holy.Points.Length;
					EarthPosition[] ring = new EarthPosition[end - holy.StartIndices[i]];
					Array.Copy(holy.Points, holy.StartIndices[i], ring, 0, ring.Length);
					rings.Add(ring);
				}
			}
			else if (geometry is PolygonGeometry polygon)
			{
				rings.Add(polygon.Points);
			}
			else
			{
				throw new NotSupportedException("Airspace geometry of type " + geometry.GetType().Name + " cannot be saved.");
			}
			return rings;
		}

		/// <summary>
		/// The rings keep their order, so the first becomes the outline and the rest become holes.
		/// Both callers pass at least one ring: LoadData only calls this when rings is not empty,
		/// and LoadBinaryData throws first when there are none.
		/// </summary>
		static AreaGeometry CreatePolygon(List<List<EarthPosition>> rings)
		{
			if (rings.Count == 1)
				return new PolygonGeometry(rings[0].ToArray());

			var points = new List<EarthPosition>();
			int[] starts = new int[rings.Count];
			for (int i = 0; i < rings.Count; i++)
			{
				starts[i] = points.Count;
				points.AddRange(rings[i]);
			}
			return new HolyPolygonGeometry(points.ToArray(), starts);
		}

		/// <summary>
		/// values is null between blocks. An Airspace line starts a block with fresh rings and no
		/// circle or steps, and an End line builds the entity and sets values back to null.
		/// </summary>
		public static EntityPackage<AirspaceEntity> LoadData(Stream stream)
		{
			var result = new List<AirspaceEntity>();
			Dictionary<string, KeyValueLine> values = null;
			List<List<EarthPosition>> rings = null;
			List<int> ringLines = null;
			List<ComplexGeometryStep> steps = null;
			AreaGeometry circle = null;
			int blockLine = 0;

			foreach (KeyValueLine line in LoaderSupport.ReadKeyValueLines(stream, TextFile))
			{
				if (values == null)
				{
					// Outside a block, only a bare Airspace line, with no value, is allowed.
					if (line.Key != "Airspace" || line.Value != null)
						throw LoaderSupport.Error(TextFile, line.Line, "'Airspace' expected, found '" + line.Key + "'");
					values = new Dictionary<string, KeyValueLine>();
					rings = new List<List<EarthPosition>>();
					ringLines = new List<int>();
					steps = null;
					circle = null;
					blockLine = line.Line;
					continue;
				}

				// Bare keyword lines have a null Value and are handled by this first switch. Lines
				// with a value map to the null case and fall through to the key switch below, so a
				// key written with a value, such as "End=x", is not taken as a keyword.
				switch (line.Value == null ? line.Key : null)
				{
					case "End":
						// ringLines runs in step with rings, so the error points at the line where
						// the short Polygon began.
						int shortRing = rings.FindIndex(ring => ring.Count < 3);
						if (shortRing >= 0)
							throw LoaderSupport.Error(TextFile, ringLines[shortRing], "the Polygon begun here has fewer than three points");
						// When a block holds more than one kind of outline, Circle takes
						// precedence, then Complex, then Polygon, and the others are dropped
						// without an error.
						AreaGeometry geometry = circle
							?? (steps != null ? new ComplexGeometry(steps.ToArray()) : null)
							?? (rings.Count != 0 ? CreatePolygon(rings) : null);
						if (geometry == null)
							throw LoaderSupport.Error(TextFile, line.Line, "the airspace begun at line " + blockLine + " has no Circle, Polygon or Complex outline");
						// Only values is cleared here; rings, steps and circle are reset by the
						// next Airspace line.
						result.Add(CreateAirspace(values, geometry, blockLine));
						values = null;
						continue;
					case "Polygon":
						rings.Add(new List<EarthPosition>());
						ringLines.Add(line.Line);
						continue;
					// A second Complex keyword in the same block starts a new list and discards
					// the earlier steps.
					case "Complex":
						steps = new List<ComplexGeometryStep>();
						continue;
					case null:
						break;
					default:
						throw LoaderSupport.Error(TextFile, line.Line, "unknown keyword '" + line.Key + "'");
				}

				switch (line.Key)
				{
					case "Circle":
						// The value must split into exactly three parts on spaces; the first two
						// go to the ParsePosition overload that takes latitude and longitude
						// separately.
						string[] parts = line.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						if (parts.Length != 3)
							throw LoaderSupport.Error(TextFile, line.Line, "Circle '" + line.Value + "' is not 'latitude longitude radius'");
						circle = new CircleGeometry(LoaderSupport.ParsePosition(parts[0], parts[1], TextFile, line.Line, "Circle centre"), LoaderSupport.ParseDouble(parts[2], TextFile, line.Line, "Circle radius"));
						break;
					case "Point":
						EarthPosition point = LoaderSupport.ParsePosition(line.Value, TextFile, line.Line, "Point");
						// Once Complex has appeared in a block, every later Point goes to its
						// steps, even after a Polygon line; otherwise the Point goes to the last
						// ring begun.
						if (steps != null)
							steps.Add(new ComplexGeometryStep(point));
						else if (rings.Count != 0)
							rings[rings.Count - 1].Add(point);
						else
							throw LoaderSupport.Error(TextFile, line.Line, "a Point must follow 'Polygon' or 'Complex'");
						break;
					case "Arc":
						if (steps == null)
							throw LoaderSupport.Error(TextFile, line.Line, "an Arc must follow 'Complex'");
						string[] arc = line.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						// The direction word is compared exactly, so "clockwise" in lower case is
						// rejected.
						if (arc.Length != 6 || (arc[5] != "Clockwise" && arc[5] != "Anticlockwise"))
							throw LoaderSupport.Error(TextFile, line.Line, "Arc '" + line.Value + "' is not 'centre-latitude centre-longitude radius end-latitude end-longitude Clockwise|Anticlockwise'");
						steps.Add(new ComplexGeometryArcStep(
							LoaderSupport.ParsePosition(arc[0], arc[1], TextFile, line.Line, "Arc centre"),
							LoaderSupport.ParseDouble(arc[2], TextFile, line.Line, "Arc radius"),
							LoaderSupport.ParsePosition(arc[3], arc[4], TextFile, line.Line, "Arc end"),
							arc[5] == "Clockwise"));
						break;
					default:
						// Only the names in Keys are accepted. A repeated key keeps its last line,
						// and the whole KeyValueLine is stored so that later parse errors can name
						// its line.
						if (Array.IndexOf(Keys, line.Key) < 0)
							throw LoaderSupport.Error(TextFile, line.Line, "unknown key '" + line.Key + "'");
						values[line.Key] = line;
						break;
				}
			}

			// A file that ends inside a block fails and names the line where that block began; a
			// file with no lines gives an empty package.
			if (values != null)
				throw LoaderSupport.Error(TextFile, blockLine, "the airspace begun here has no 'End'");
			return new EntityPackage<AirspaceEntity>(result);
		}

		/// <summary>
		/// These are the keys that carry values, apart from Circle, Point and Arc. A new field has
		/// to be added here, in SaveAirspace, in CreateAirspace and in both binary methods.
		/// </summary>
		static readonly string[] Keys = { "Type", "Classification", "Active", "Applicability", "Name", "Identifier", "SubType", "RadioContact", "PhoneContact", "Notes", "CreatorNote", "Bottom", "Top" };

		static AirspaceEntity CreateAirspace(Dictionary<string, KeyValueLine> values, AreaGeometry geometry, int blockLine)
		{
			// Missing text values become empty strings, while the enum and level keys go through
			// required.
			Func<string, string> text = key => values.TryGetValue(key, out KeyValueLine line) ? line.Value : string.Empty;
			Func<string, string> required = key =>
			{
				if (!values.ContainsKey(key))
					throw LoaderSupport.Error(TextFile, blockLine, "the airspace begun here has no " + key);
				return values[key].Value;
			};
			// lineOf is only called after required has confirmed the key, since each required call
			// comes before its lineOf call in the argument list.
			Func<string, int> lineOf = key => values[key].Line;

			// Bottom and Top are parsed first, so in a block missing both Bottom and Type, the
			// missing Bottom is the one reported.
			var vertical = new VerticalGeometry(
				LoaderSupport.ParseLevel(required("Bottom"), TextFile, lineOf("Bottom"), "Bottom"),
				LoaderSupport.ParseLevel(required("Top"), TextFile, lineOf("Top"), "Top"));

			return Create(
				LoaderSupport.ParseEnum<AirspaceType>(required("Type"), TextFile, lineOf("Type"), "Type"),
				LoaderSupport.ParseEnum<AirspaceClassification>(required("Classification"), TextFile, lineOf("Classification"), "Classification"),
				LoaderSupport.ParseEnum<AirspaceActive>(required("Active"), TextFile, lineOf("Active"), "Active"),
				LoaderSupport.ParseEnum<AirspaceApplicability>(required("Applicability"), TextFile, lineOf("Applicability"), "Applicability"),
				text("Name"), text("Identifier"), text("SubType"), text("RadioContact"), text("PhoneContact"), text("Notes"), text("CreatorNote"),
				geometry, vertical);
		}

		static AirspaceEntity Create(AirspaceType type, AirspaceClassification classification, AirspaceActive active, AirspaceApplicability applicability,
			string name, string identifier, string subType, string radioContact, string phoneContact, string notes, string creatorNote,
			AreaGeometry geometry, VerticalGeometry vertical)
		{
			// The constructor takes no creator note, so it is set afterwards; both the text and
			// the binary readers build their entities through here.
			var airspace = new AirspaceEntity(type, classification, active, applicability, name, identifier, subType, radioContact, phoneContact, notes, geometry, vertical);
			airspace.CreatorNote = creatorNote;
			return airspace;
		}

		// ---------------------------------------------------------------------
		// Binary

		public static void WriteBinaryAirspace(List<AirspaceEntity> airspaces, Stream stream)
		{
			// leaveOpen is true, so disposing the writer leaves the caller's stream open. Strings
			// are written as UTF-8 with BinaryWriter's length prefix.
			using (var writer = new BinaryWriter(stream, LoaderSupport.Utf8, true))
			{
				writer.Write(Magic);
				writer.Write(BinaryVersion);
				// The count comes before the items, which is why this method takes a List and not
				// a lazy sequence.
				writer.Write(airspaces.Count);
				foreach (AirspaceEntity airspace in airspaces)
				{
					writer.Write((int)airspace.Type);
					writer.Write((int)airspace.Classification);
					writer.Write((int)airspace.Active);
					writer.Write((int)airspace.Applicability);
					// These seven strings are written in this order, and the reader stores them in
					// texts[0] to texts[6] in the same order. BinaryWriter.Write(string) throws on
					// null, so null is written as empty and reads back as "".
					foreach (string text in new[] { airspace.Name, airspace.Identifier, airspace.SubType, airspace.RadioContact, airspace.PhoneContact, airspace.Notes, airspace.CreatorNote })
						writer.Write(text ?? string.Empty);
					WriteLevel(writer, airspace.VerticalGeometry.Bottom);
					WriteLevel(writer, airspace.VerticalGeometry.Top);

					MultiplePointsGeometry geometry = airspace.Geometry;
					// Geometry kind byte: 0 for a circle, 2 for a complex outline, and 1 for
					// polygons, with GetRings throwing for any other geometry.
					if (geometry is CircleGeometry circle)
					{
						writer.Write((byte)0);
						WritePosition(writer, circle.Centre);
						writer.Write(circle.Radius);
					}
					else if (geometry is ComplexGeometry complex)
					{
						writer.Write((byte)2);
						writer.Write(complex.Steps.Length);
						foreach (ComplexGeometryStep step in complex.Steps)
						{
							if (step is ComplexGeometryArcStep arc)
							{
								writer.Write((byte)1);
								WritePosition(writer, arc.Centre);
								writer.Write(arc.RadiusNm);
								WritePosition(writer, arc.Position);
								writer.Write(arc.Clockwise);
							}
							else
							{
								writer.Write((byte)0);
								WritePosition(writer, step.Position);
							}
						}
					}
					else
					{
						// Every ring is written with its count first, the outline before the
						// holes, the same order that CreatePolygon rebuilds them in.
						List<EarthPosition[]> rings = GetRings(geometry);
						writer.Write((byte)1);
						writer.Write(rings.Count);
						foreach (EarthPosition[] ring in rings)
						{
							writer.Write(ring.Length);
							foreach (EarthPosition point in ring)
								WritePosition(writer, point);
						}
					}
				}
			}
		}

		static void WriteLevel(BinaryWriter writer, VerticalPosition level)
		{
			// The type is cast to one byte, and the reader casts that single byte back, so a type
			// value above 255 would not survive the round trip.
			writer.Write((byte)level.Type);
			writer.Write(level.Value);
		}

		static void WritePosition(BinaryWriter writer, EarthPosition position)
		{
			// The reader reads both values with ReadSingle, so these writes must stay 4-byte
			// floats for the layout to line up.
			writer.Write(position.LatitudeInDegrees);
			writer.Write(position.LongitudeInDegrees);
		}

		static EarthPosition ReadPosition(BinaryReader reader)
		{
			// Latitude is read before longitude, the order WritePosition writes them in.
			return new EarthPosition { LatitudeInDegrees = reader.ReadSingle(), LongitudeInDegrees = reader.ReadSingle() };
		}

		public static EntityPackage<AirspaceEntity> LoadBinaryData(Stream stream)
		{
			var result = new List<AirspaceEntity>();
			using (var reader = new BinaryReader(stream, LoaderSupport.Utf8, true))
			{
				// ReadBytes returns fewer bytes at the end of the stream, so zero bytes means an
				// empty stream and no airspace, while one to three bytes fail the magic check.
				byte[] magic = reader.ReadBytes(Magic.Length);
				if (magic.Length == 0)
					return new EntityPackage<AirspaceEntity>(result);
				if (magic.Length != Magic.Length || magic[0] != Magic[0] || magic[1] != Magic[1] || magic[2] != Magic[2] || magic[3] != Magic[3])
					throw new InvalidDataException(BinaryFile + ": the data does not begin with 'GXAS', so it is not binary airspace.");

				// index numbers the airspace in error messages; it starts at 0, so a stream cut
				// off in the header reports airspace 1.
				int index = 0;
				try
				{
					int version = reader.ReadInt32();
					if (version != BinaryVersion)
						throw new InvalidDataException(BinaryFile + ": version " + version + " is not supported.");
					int count = ReadCount(reader, "airspace count", index);
					for (index = 0; index < count; index++)
					{
						// These casts do not check the values, so any int read here becomes an
						// enum value, named or not.
						var type = (AirspaceType)reader.ReadInt32();
						var classification = (AirspaceClassification)reader.ReadInt32();
						var active = (AirspaceActive)reader.ReadInt32();
						var applicability = (AirspaceApplicability)reader.ReadInt32();
						// Seven strings, in the order the writer wrote them.
						string[] texts = new string[7];
						for (int i = 0; i < texts.Length; i++)
							texts[i] = reader.ReadString();
						var bottom = new VerticalPosition((VerticalPositionType)reader.ReadByte(), reader.ReadInt32());
						var top = new VerticalPosition((VerticalPositionType)reader.ReadByte(), reader.ReadInt32());

						AreaGeometry geometry;
						byte kind = reader.ReadByte();
						switch (kind)
						{
							case 0:
								geometry = new CircleGeometry(ReadPosition(reader), reader.ReadDouble());
								break;
							case 1:
								var rings = new List<List<EarthPosition>>();
								int ringCount = ReadCount(reader, "ring count", index);
								for (int r = 0; r < ringCount; r++)
								{
									var ring = new List<EarthPosition>();
									int points = ReadCount(reader, "point count", index);
									for (int p = 0; p < points; p++)
										ring.Add(ReadPosition(reader));
									rings.Add(ring);
								}
								// At least one ring is needed, because CreatePolygon treats the
								// first ring as the outline.
								if (rings.Count == 0)
									throw new InvalidDataException(BinaryFile + ": airspace " + (index + 1) + " has a polygon without points.");
								geometry = CreatePolygon(rings);
								break;
							case 2:
								// The array is allocated only after ReadCount has checked the
								// count against the bytes left, so a corrupt count cannot cause a
								// huge allocation.
								var steps = new ComplexGeometryStep[ReadCount(reader, "step count", index)];
								for (int s = 0; s < steps.Length; s++)
								{
									byte stepKind = reader.ReadByte();
									if (stepKind == 0)
										steps[s] = new ComplexGeometryStep(ReadPosition(reader));
									else if (stepKind == 1)
										steps[s] = new ComplexGeometryArcStep(ReadPosition(reader), reader.ReadDouble(), ReadPosition(reader), reader.ReadBoolean());
									else
										throw new InvalidDataException(BinaryFile + ": airspace " + (index + 1) + " has an outline step of unknown kind " + stepKind + ".");
								}
								geometry = new ComplexGeometry(steps);
								break;
							default:
								throw new InvalidDataException(BinaryFile + ": airspace " + (index + 1) + " has a geometry of unknown kind " + kind + ".");
						}

						// Create is the same path the text reader uses, so CreatorNote is set the
						// same way.
						result.Add(Create(type, classification, active, applicability, texts[0], texts[1], texts[2], texts[3], texts[4], texts[5], texts[6], geometry, new VerticalGeometry(bottom, top)));
					}
				}
				catch (EndOfStreamException)
				{
					// BinaryReader throws EndOfStreamException when the data runs out in the
					// middle of a value; this turns it into InvalidDataException and names the
					// airspace being read.
					throw new InvalidDataException(BinaryFile + ": the data ends inside airspace " + (index + 1) + ".");
				}
				// Extra bytes after the last airspace are only detected on seekable streams; on
				// other streams they are left unread.
				if (stream.CanSeek && stream.Position != stream.Length)
					throw new InvalidDataException(BinaryFile + ": data follows the last airspace at byte " + stream.Position + ".");
			}
			return new EntityPackage<AirspaceEntity>(result);
		}

		/// <summary>
		/// On a seekable stream, a count of 1000 with only 10 bytes left is rejected. On other
		/// streams, only a negative count is caught.
		/// </summary>
		static int ReadCount(BinaryReader reader, string what, int index)
		{
			int count = reader.ReadInt32();
			// A count larger than the bytes left cannot be right (every item takes a byte or more).
			if (count < 0 || (reader.BaseStream.CanSeek && count > reader.BaseStream.Length - reader.BaseStream.Position))
				throw new InvalidDataException(BinaryFile + ": airspace " + (index + 1) + " has an impossible " + what + " " + count + ".");
			return count;
		}
	}
}
