/*
 * Converts airways to and from the block text format described below. SaveAirways writes each
 * airway's keys, then each section's keys, through LoaderSupport, which escapes values and picks
 * enum names. LoadAirways reads the lines back as a small state machine. Outside a block it
 * expects a bare Airway. Key=value lines before the first Section belong to the airway, and later
 * ones to the current SectionBuilder; each Section or End keyword completes the previous section.
 * Errors carry the line of the offending key, or of the block or section that began the incomplete
 * item.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Reads and writes ".airways" (UTF-8 text, culture-invariant numbers; also the clipboard
	/// text): one block per airway, blank lines ignored; text values keep \ CR LF as \\ \r \n.
	///
	///     Airway
	///     Identifier=L9
	///     CreatorNote=
	///     Section                     one per section, in order
	///     Type=AtsRoute               AirwayType name
	///     Direction=Forwards          AirwayDirection name
	///     Flags=None                  AirwaySectionFlags names ("A, B")
	///     LeftWidth=5                 the left width byte, 0-255
	///     Minimum=Altitude 0          VerticalPositionType name and value
	///     Maximum=FlightLevel 9500
	///     Point=51.1 -1.9             latitude longitude, two or more per section
	///     Point=51.3 -1.7
	///     End
	/// An empty file holds no airways.
	/// </summary>
	public static class AirwayLoader
	{
		/// <summary>
		/// Names the file kind in every error message this loader raises.
		/// </summary>
		const string File = "Airway file";

		/// <summary>
		/// The stream stays open after saving, and disposing the writer at the end of the using
		/// block flushes the text. Sections and their points are written in the order the airway
		/// holds them.
		/// </summary>
		public static void SaveAirways(Stream stream, IEnumerable<Airway> airways)
		{
			using (StreamWriter writer = LoaderSupport.OpenWriter(stream))
			{
				foreach (Airway airway in airways)
				{
					writer.Write("Airway\r\n");
					LoaderSupport.WriteValue(writer, "Identifier", airway.Identifier);
					LoaderSupport.WriteValue(writer, "CreatorNote", airway.CreatorNote);
					foreach (AirwaySection section in airway.Sections)
					{
						writer.Write("Section\r\n");
						LoaderSupport.WriteValue(writer, "Type", LoaderSupport.Name(section.Type));
						LoaderSupport.WriteValue(writer, "Direction", LoaderSupport.Name(section.Direction));
						LoaderSupport.WriteValue(writer, "Flags", LoaderSupport.Name(section.Flags));
						LoaderSupport.WriteValue(writer, "LeftWidth", LoaderSupport.Format(section.LeftWidthByte));
						LoaderSupport.WriteValue(writer, "Minimum", LoaderSupport.Format(section.MinimumLevel));
						LoaderSupport.WriteValue(writer, "Maximum", LoaderSupport.Format(section.MaximumLevel));
						foreach (EarthPosition point in section.Geometry.Points)
							LoaderSupport.WriteValue(writer, "Point", LoaderSupport.Format(point));
					}
					writer.Write("End\r\n\r\n");
				}
			}
		}

		/// <summary>
		/// Reading stops with an InvalidDataException at the first problem, so a package is
		/// returned only for a file that passes every check.
		/// </summary>
		public static EntityPackage<Airway> LoadAirways(Stream stream)
		{
			var result = new List<Airway>();
			string identifier = null, creatorNote = null;
			// Null while between blocks and a list while inside one; this is the state the loop
			// tests first.
			List<AirwaySection> sections = null;
			SectionBuilder section = null;
			int blockLine = 0;

			foreach (KeyValueLine line in LoaderSupport.ReadKeyValueLines(stream, File))
			{
				if (sections == null)
				{
					if (line.Key != "Airway" || line.Value != null)
						throw LoaderSupport.Error(File, line.Line, "'Airway' expected, found '" + line.Key + "'");
					sections = new List<AirwaySection>();
					identifier = null;
					// CreatorNote may be left out and then reads as empty, while a missing
					// Identifier stays null and is rejected at End.
					creatorNote = string.Empty;
					section = null;
					blockLine = line.Line;
					continue;
				}

				if (line.Value == null)
				{
					if (line.Key != "Section" && line.Key != "End")
						throw LoaderSupport.Error(File, line.Line, "unknown keyword '" + line.Key + "'");
					// Section and End both finish the open section, so Create's checks run before
					// the next section starts or the airway is built.
					if (section != null)
						sections.Add(section.Create());
					section = line.Key == "Section" ? new SectionBuilder(line.Line) : null;
					if (line.Key == "End")
					{
						if (identifier == null)
							throw LoaderSupport.Error(File, blockLine, "the airway begun here has no Identifier");
						if (sections.Count == 0)
							throw LoaderSupport.Error(File, blockLine, "the airway begun here has no Section");
						result.Add(new Airway(identifier, sections.ToArray()) { CreatorNote = creatorNote });
						sections = null;
					}
					continue;
				}

				// Before the first Section, keys belong to the airway itself; a key given twice
				// keeps the later value.
				if (section == null)
				{
					if (line.Key == "Identifier")
						identifier = line.Value;
					else if (line.Key == "CreatorNote")
						creatorNote = line.Value;
					else
						throw LoaderSupport.Error(File, line.Line, "unknown airway key '" + line.Key + "'");
					continue;
				}

				// Section keys may come in any order. Repeated scalar keys keep the last value,
				// while each Point line appends, so point order follows the file.
				switch (line.Key)
				{
					case "Type": section.Type = LoaderSupport.ParseEnum<AirwayType>(line.Value, File, line.Line, "Type"); break;
					case "Direction": section.Direction = LoaderSupport.ParseEnum<AirwayDirection>(line.Value, File, line.Line, "Direction"); break;
					case "Flags": section.Flags = LoaderSupport.ParseEnum<AirwaySectionFlags>(line.Value, File, line.Line, "Flags"); break;
					case "LeftWidth":
						int width = LoaderSupport.ParseInt(line.Value, File, line.Line, "LeftWidth");
						// ParseInt accepts any int, so a value such as 300 or -1 has to be
						// rejected here, before the byte cast.
						if (width < 0 || width > 255)
							throw LoaderSupport.Error(File, line.Line, "LeftWidth " + width + " is outside 0-255");
						section.LeftWidth = (byte)width;
						break;
					case "Minimum": section.Minimum = LoaderSupport.ParseLevel(line.Value, File, line.Line, "Minimum"); break;
					case "Maximum": section.Maximum = LoaderSupport.ParseLevel(line.Value, File, line.Line, "Maximum"); break;
					case "Point": section.Points.Add(LoaderSupport.ParsePosition(line.Value, File, line.Line, "Point")); break;
					default: throw LoaderSupport.Error(File, line.Line, "unknown section key '" + line.Key + "'");
				}
			}

			// A file that ends inside a block is reported at the line of that block's Airway
			// keyword.
			if (sections != null)
				throw LoaderSupport.Error(File, blockLine, "the airway begun here has no 'End'");
			return new EntityPackage<Airway>(result);
		}

		/// <summary>
		/// Gathers one section's values in any order and checks them only when the section is
		/// closed, reporting problems at its Section line.
		/// </summary>
		class SectionBuilder
		{
			readonly int line;

			public SectionBuilder(int line)
			{
				this.line = line;
			}

			/// <summary>
			/// Nullable so that a missing key can be told apart from a given one; Flags and
			/// LeftWidth have no such check and default to zero.
			/// </summary>
			public AirwayType? Type;
			public AirwayDirection? Direction;
			public AirwaySectionFlags Flags;
			public byte LeftWidth;
			public VerticalPosition? Minimum, Maximum;
			public readonly List<EarthPosition> Points = new List<EarthPosition>();

			public AirwaySection Create()
			{
				if (Type == null || Direction == null || Minimum == null || Maximum == null)
					throw LoaderSupport.Error(File, line, "the section begun here needs Type, Direction, Minimum and Maximum");
				if (Points.Count < 2)
					throw LoaderSupport.Error(File, line, "the section begun here has fewer than two points");
				// Left width, flags, type and direction are combined into one value by
				// AirwayRawSegment.PackData, beside the geometry and the two levels.
				return new AirwaySection(new PolylineGeometry(Points.ToArray()), Minimum.Value, Maximum.Value, AirwayRawSegment.PackData(LeftWidth, Flags, Type.Value, Direction.Value));
			}
		}
	}
}
