using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A notice to airmen: the Q-line codes and flight levels, and items E (text), F (lower
	/// limit) and G (upper limit).
	/// </summary>
	public class Notam
	{
		/// <summary>The version written first by SerializeRepresentation.</summary>
		public const byte RepresentationFormatVersion = 1;

		public Notam(NotamIdentifier identifier, string code1, string code2, int lowerFlightLevel, int upperFlightLevel, string itemE, string itemF, string itemG)
		{
			Identifier = identifier;
			Code1 = code1 ?? string.Empty;
			Code2 = code2 ?? string.Empty;
			LowerFlightLevel = lowerFlightLevel;
			UpperFlightLevel = upperFlightLevel;
			ItemE = itemE ?? string.Empty;
			ItemF = itemF ?? string.Empty;
			ItemG = itemG ?? string.Empty;
		}

		public NotamIdentifier Identifier { get; }

		/// <summary>Letters 2-3 of the Q code: the subject (e.g. "WU", "OB").</summary>
		public string Code1 { get; }

		/// <summary>Letters 4-5 of the Q code: the condition (e.g. "CA").</summary>
		public string Code2 { get; }

		/// <summary>The Q-line lower limit as a flight level (000 = surface).</summary>
		public int LowerFlightLevel { get; }

		/// <summary>The Q-line upper limit as a flight level (999 = unlimited).</summary>
		public int UpperFlightLevel { get; }

		public string ItemE { get; }

		public string ItemF { get; }

		public string ItemG { get; }

		/// <summary>A depiction that replaces the one made from the NOTAM's own text, if any.</summary>
		public object OverrideRepresentation { get; set; }

		/// <summary>
		/// Builds the vertical limits of a NOTAM: items F and G where they can be read (SFC, GND,
		/// UNL, FL95, 2500FT AMSL, 1000FT AGL, 300M AMSL), otherwise the Q-line flight levels
		/// (lower 0 is the surface, upper 999 unlimited).
		/// </summary>
		public static VerticalGeometry CreateNotamVerticalGeometry(int lowerFlightLevel, int upperFlightLevel, string itemF, string itemG)
		{
			VerticalPosition bottom;
			if(!TryParseLevel(itemF, out bottom))
				bottom = lowerFlightLevel <= 0 ? VerticalPosition.Surface : new VerticalPosition(VerticalPositionType.FlightLevel, lowerFlightLevel * 100);

			VerticalPosition top;
			if(!TryParseLevel(itemG, out top))
				top = upperFlightLevel >= 999 ? VerticalPosition.Unlimited : new VerticalPosition(VerticalPositionType.FlightLevel, upperFlightLevel * 100);

			return new VerticalGeometry(bottom, top);
		}

		static readonly Regex LevelPattern = new Regex(@"^(?:FL\s*(?<fl>\d{1,3})|(?<value>\d+)\s*(?<unit>FT|M)?\s*(?<datum>AMSL|MSL|ALT|AGL|AAL|SFC|GND)?)$", RegexOptions.CultureInvariant);

		static bool TryParseLevel(string item, out VerticalPosition level)
		{
			level = VerticalPosition.Invalid;
			string text = (item ?? string.Empty).Trim().ToUpperInvariant();
			switch(text)
			{
				case "SFC": case "GND": level = VerticalPosition.Surface; return true;
				case "MSL": level = VerticalPosition.SeaLevel; return true;
				case "UNL": case "UNLTD": case "UNLIMITED": level = VerticalPosition.Unlimited; return true;
			}

			Match m = LevelPattern.Match(text);
			if(!m.Success)
				return false;
			if(m.Groups["fl"].Success)
			{
				level = new VerticalPosition(VerticalPositionType.FlightLevel, int.Parse(m.Groups["fl"].Value, CultureInfo.InvariantCulture) * 100);
				return true;
			}

			double value = double.Parse(m.Groups["value"].Value, CultureInfo.InvariantCulture);
			if(m.Groups["unit"].Value == "M")
				value /= 0.3048;
			int feet = (int)Math.Round(value);
			switch(m.Groups["datum"].Value)
			{
				case "AGL": case "AAL": case "SFC": case "GND":
					level = new VerticalPosition(VerticalPositionType.Height, feet);
					break;
				default:
					level = VerticalPosition.Altitude(feet);
					break;
			}
			return true;
		}

		/// <summary>
		/// Writes a NOTAM's depiction in binary, little-endian as BinaryWriter writes:
		/// version byte (1); identifier (string, ToSerializedString); airspace count (int32); then
		/// for each airspace its vertical limits as four levels (bottom, bottom maximum, top, top
		/// maximum; each a type byte and an int32 value in feet, Invalid and Unlimited written as
		/// they are held) and its geometry: a kind byte, then for 1 (circle) the centre (latitude,
		/// longitude as doubles) and the radius in nm (double); for 0 (polygon) and 2 (polygon
		/// with holes) a point count (int32) and the points (latitude, longitude as doubles), and
		/// for 2 also a ring count (int32) and each ring's first point index (int32).
		/// The writer is flushed at the end.
		/// </summary>
		public static void SerializeRepresentation(NotamAirspaceRepresentation representation, BinaryWriter writer)
		{
			writer.Write(RepresentationFormatVersion);
			writer.Write(representation.Notam.Identifier.ToSerializedString());
			writer.Write(representation.Airspace.Length);
			foreach(AirspaceEntity airspace in representation.Airspace)
			{
				VerticalGeometry vertical = airspace.VerticalGeometry;
				WriteLevel(writer, vertical.Bottom);
				WriteLevel(writer, vertical.BottomMax);
				WriteLevel(writer, vertical.Top);
				WriteLevel(writer, vertical.TopMax);
				WriteGeometry(writer, airspace.Geometry);
			}
			writer.Flush();
		}

		static void WriteLevel(BinaryWriter writer, VerticalPosition level)
		{
			writer.Write((byte)level.Type);
			writer.Write(level.Value);
		}

		static void WriteGeometry(BinaryWriter writer, AreaGeometry geometry)
		{
			CircleGeometry circle = geometry as CircleGeometry;
			if(circle != null)
			{
				writer.Write((byte)1);
				WritePosition(writer, circle.Centre);
				writer.Write(circle.Radius);
				return;
			}

			HolyPolygonGeometry holy = geometry as HolyPolygonGeometry;
			writer.Write((byte)(holy != null ? 2 : 0));
			EarthPosition[] points = geometry.GetPointsUnfiltered();
			writer.Write(points.Length);
			foreach(EarthPosition p in points)
				WritePosition(writer, p);
			if(holy != null)
			{
				writer.Write(holy.StartIndices.Length);
				foreach(int index in holy.StartIndices)
					writer.Write(index);
			}
		}

		static void WritePosition(BinaryWriter writer, EarthPosition position)
		{
			writer.Write((double)position.LatitudeInDegrees);
			writer.Write((double)position.LongitudeInDegrees);
		}
	}
}
