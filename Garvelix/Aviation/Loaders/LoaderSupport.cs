using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Shared pieces of the text formats: culture-invariant numbers, positions, levels, escaped
	/// key=value lines, CSV records, and errors that say what is wrong and where.
	/// </summary>
	internal static class LoaderSupport
	{
		public static readonly Encoding Utf8 = new UTF8Encoding(false);

		public static InvalidDataException Error(string file, int line, string problem)
		{
			return new InvalidDataException(string.Format(CultureInfo.InvariantCulture, "{0}, line {1}: {2}", file, line, problem));
		}

		/// <summary>Reads a stream as UTF-8 (a byte order mark is skipped) without closing it.</summary>
		public static StreamReader OpenReader(Stream stream)
		{
			return new StreamReader(stream, Encoding.UTF8, true, 4096, true);
		}

		/// <summary>A writer that leaves the stream open; dispose it to flush.</summary>
		public static StreamWriter OpenWriter(Stream stream)
		{
			return new StreamWriter(stream, Utf8, 4096, true);
		}

		// The shortest text that reads back to the same number; "R" misses a few values on some
		// runtimes, which G17/G9 (always exact, but longer) then cover.
		public static string Format(double value)
		{
			string text = value.ToString("R", CultureInfo.InvariantCulture);
			return double.Parse(text, CultureInfo.InvariantCulture).Equals(value) ? text : value.ToString("G17", CultureInfo.InvariantCulture);
		}

		public static string Format(float value)
		{
			string text = value.ToString("R", CultureInfo.InvariantCulture);
			return float.Parse(text, CultureInfo.InvariantCulture).Equals(value) ? text : value.ToString("G9", CultureInfo.InvariantCulture);
		}

		public static string Format(int value) => value.ToString(CultureInfo.InvariantCulture);

		public static double ParseDouble(string text, string file, int line, string field)
		{
			double value;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw Error(file, line, string.Format("{0} '{1}' is not a number", field, text));
			return value;
		}

		public static float ParseFloat(string text, string file, int line, string field)
		{
			float value;
			if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw Error(file, line, string.Format("{0} '{1}' is not a number", field, text));
			return value;
		}

		public static int ParseInt(string text, string file, int line, string field)
		{
			int value;
			if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				throw Error(file, line, string.Format("{0} '{1}' is not a whole number", field, text));
			return value;
		}

		public static bool ParseBool(string text, string file, int line, string field)
		{
			bool value;
			if (!bool.TryParse(text, out value))
				throw Error(file, line, string.Format("{0} '{1}' is neither True nor False", field, text));
			return value;
		}

		/// <summary>
		/// The name an enum value is written with: the first name declared for it (the enums
		/// have aliases, which ToString may pick instead); flags as "A, B".
		/// </summary>
		public static string Name(Enum value)
		{
			Type type = value.GetType();
			if (!type.IsDefined(typeof(FlagsAttribute), false))
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					if (field.GetValue(null).Equals(value))
						return field.Name;
				}
			}
			return value.ToString();
		}

		/// <summary>Enum values are written by name (flags as "A, B").</summary>
		public static T ParseEnum<T>(string text, string file, int line, string field) where T : struct
		{
			T value;
			if (text.Length == 0 || char.IsDigit(text[0]) || text[0] == '-' || !Enum.TryParse(text, false, out value))
				throw Error(file, line, string.Format("{0} '{1}' is not one of {2}", field, text, string.Join(", ", Enum.GetNames(typeof(T)))));
			return value;
		}

		/// <summary>A position is "latitude longitude" in decimal degrees; Unknown is "?".</summary>
		public static string Format(EarthPosition position)
		{
			if (float.IsNaN(position.LatitudeInDegrees))
				return "?";
			return Format(position.LatitudeInDegrees) + " " + Format(position.LongitudeInDegrees);
		}

		public static EarthPosition ParsePosition(string text, string file, int line, string field)
		{
			text = text.Trim();
			if (text == "?")
				return EarthPosition.Unknown;
			string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 2)
				throw Error(file, line, string.Format("{0} '{1}' is not 'latitude longitude'", field, text));
			return ParsePosition(parts[0], parts[1], file, line, field);
		}

		public static EarthPosition ParsePosition(string latitude, string longitude, string file, int line, string field)
		{
			float lat = ParseFloat(latitude, file, line, field + " latitude");
			float lon = ParseFloat(longitude, file, line, field + " longitude");
			if (!(lat >= -90 && lat <= 90 && lon >= -180 && lon <= 180))
				throw Error(file, line, string.Format("{0} {1} {2} is outside the Earth's range", field, latitude, longitude));
			return new EarthPosition { LatitudeInDegrees = lat, LongitudeInDegrees = lon };
		}

		/// <summary>A level is "&lt;VerticalPositionType&gt; &lt;value&gt;", e.g. "FlightLevel 9500" for FL95 (values in feet).</summary>
		public static string Format(VerticalPosition position)
		{
			return position.Type.ToString() + " " + Format(position.Value);
		}

		public static VerticalPosition ParseLevel(string text, string file, int line, string field)
		{
			string[] parts = text.Trim().Split(' ');
			if (parts.Length != 2)
				throw Error(file, line, string.Format("{0} '{1}' is not 'type value'", field, text));
			return new VerticalPosition(ParseEnum<VerticalPositionType>(parts[0], file, line, field), ParseInt(parts[1], file, line, field));
		}

		/// <summary>Values in key=value lines keep backslash, CR and LF as \\, \r and \n.</summary>
		public static string Escape(string value)
		{
			if (value == null)
				return string.Empty;
			return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		public static string Unescape(string value, string file, int line)
		{
			if (value.IndexOf('\\') < 0)
				return value;
			StringBuilder result = new StringBuilder(value.Length);
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				if (c != '\\')
				{
					result.Append(c);
					continue;
				}
				char next = ++i < value.Length ? value[i] : '\0';
				switch (next)
				{
					case '\\': result.Append('\\'); break;
					case 'n': result.Append('\n'); break;
					case 'r': result.Append('\r'); break;
					default: throw Error(file, line, "unknown escape '\\" + next + "'");
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Reads the lines of a block format: yields (line number, keyword, value) for each line
		/// that is not blank; a line is "Key=value" or a bare keyword (value null).
		/// </summary>
		public static IEnumerable<KeyValueLine> ReadKeyValueLines(Stream stream, string file)
		{
			using (StreamReader reader = OpenReader(stream))
			{
				string text;
				int line = 0;
				while ((text = reader.ReadLine()) != null)
				{
					line++;
					if (text.Trim().Length == 0)
						continue;
					int equals = text.IndexOf('=');
					if (equals < 0)
						yield return new KeyValueLine(line, text.Trim(), null);
					else
						yield return new KeyValueLine(line, text.Substring(0, equals).Trim(), Unescape(text.Substring(equals + 1), file, line));
				}
			}
		}

		public static void WriteValue(TextWriter writer, string key, string value)
		{
			writer.Write(key);
			writer.Write('=');
			writer.Write(Escape(value));
			writer.Write("\r\n");
		}

		// ---------------------------------------------------------------------
		// CSV (RFC 4180): comma separated, fields quoted when they hold a comma, quote or line
		// break, quotes doubled; the first record is the header.

		public static void WriteCsvRecord(TextWriter writer, params string[] fields)
		{
			for (int i = 0; i < fields.Length; i++)
			{
				if (i != 0)
					writer.Write(',');
				string field = fields[i] ?? string.Empty;
				if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 || field.Trim().Length != field.Length)
					writer.Write("\"" + field.Replace("\"", "\"\"") + "\"");
				else
					writer.Write(field);
			}
			writer.Write("\r\n");
		}

		/// <summary>
		/// Reads the records of a CSV stream after checking its header; each record must have as
		/// many fields as the header. An empty stream gives no records.
		/// </summary>
		public static IEnumerable<CsvRecord> ReadCsv(Stream stream, string file, string[] header)
		{
			using (StreamReader reader = OpenReader(stream))
			{
				int line = 1;
				bool first = true;
				while (reader.Peek() >= 0)
				{
					int startLine = line;
					List<string> fields = ReadCsvFields(reader, file, ref line);
					if (fields.Count == 1 && fields[0].Length == 0)
						continue;
					if (first)
					{
						first = false;
						if (string.Join(",", fields) != string.Join(",", header))
							throw Error(file, startLine, "the header is not '" + string.Join(",", header) + "'");
						continue;
					}
					if (fields.Count != header.Length)
						throw Error(file, startLine, string.Format("{0} fields where {1} are expected ({2})", fields.Count, header.Length, string.Join(",", header)));
					yield return new CsvRecord(startLine, fields.ToArray());
				}
			}
		}

		static List<string> ReadCsvFields(StreamReader reader, string file, ref int line)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			bool wasQuoted = false;
			int quoteLine = line;
			while (true)
			{
				int c = reader.Read();
				if (quoted)
				{
					if (c < 0)
						throw Error(file, quoteLine, "a quoted field is not closed");
					if (c == '"')
					{
						if (reader.Peek() == '"')
						{
							reader.Read();
							field.Append('"');
						}
						else
							quoted = false;
					}
					else
					{
						if (c == '\n')
							line++;
						field.Append((char)c);
					}
					continue;
				}
				if (c == '"' && field.Length == 0 && !wasQuoted)
				{
					quoted = wasQuoted = true;
					quoteLine = line;
				}
				else if (c == ',' || c == '\n' || c == '\r' || c < 0)
				{
					fields.Add(field.ToString());
					field.Clear();
					wasQuoted = false;
					if (c == ',')
						continue;
					if (c == '\r' && reader.Peek() == '\n')
						reader.Read();
					if (c >= 0)
						line++;
					return fields;
				}
				else if (wasQuoted)
					throw Error(file, line, "text follows a closing quote");
				else
					field.Append((char)c);
			}
		}
	}

	internal struct KeyValueLine
	{
		public KeyValueLine(int line, string key, string value)
		{
			Line = line;
			Key = key;
			Value = value;
		}

		public int Line { get; }

		public string Key { get; }

		/// <summary>Null for a bare keyword line.</summary>
		public string Value { get; }
	}

	internal struct CsvRecord
	{
		public CsvRecord(int line, string[] fields)
		{
			Line = line;
			Fields = fields;
		}

		public int Line { get; }

		public string[] Fields { get; }
	}
}
