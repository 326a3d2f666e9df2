using System;
using System.Globalization;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// Turns distances, levels and angles into display text: distances in nautical miles,
	/// vertical distances in feet, angles in whole degrees.
	/// </summary>
	public class FormattingOptions
	{
		public static FormattingOptions Default { get; } = new FormattingOptions();

		static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

		/// <summary>Gives e.g. "2,500ft".</summary>
		public string FormatVerticalDistance(double feet)
		{
			return feet.ToString("N0", Culture) + "ft";
		}

		/// <summary>Gives a bearing in whole degrees in 000-359, e.g. "045°" for 45 or for -315.</summary>
		public string FormatAngle(double degrees)
		{
			int rounded = (int)Math.Round(BearingUtilities.Normalize(degrees), MidpointRounding.AwayFromZero) % 360;
			return rounded.ToString("000", Culture) + "°";
		}

		/// <summary>Gives e.g. "12.5nm", or "12.5" without units.</summary>
		public string FormatDistance(double nm, bool includeUnits = true)
		{
			return Math.Round(nm, 1).ToString("0.#", Culture) + (includeUnits ? "nm" : string.Empty);
		}

		/// <summary>
		/// Reads back a distance in nautical miles as FormatDistance writes it ("nm" optional);
		/// NaN when the text is not a number.
		/// </summary>
		public double ConvertDistanceBack(string text)
		{
			string s = (text ?? string.Empty).Trim();
			if(s.EndsWith("nm", StringComparison.OrdinalIgnoreCase))
				s = s.Substring(0, s.Length - 2).TrimEnd();
			double nm;
			if(double.TryParse(s, NumberStyles.Float, Culture, out nm))
				return nm;
			return double.NaN;
		}

		/// <summary>
		/// Formats one level. Verbose gives words ("Surface", "Sea Level", "Unlimited"), otherwise
		/// the chart abbreviations ("SFC", "MSL", "UNL"); flight levels read "FL95". Altitudes and
		/// heights carry "ft" and thousands separators with includeUnits, else plain digits.
		/// With includeDatum, a height is marked "AGL" and, when verbose, an altitude "AMSL".
		/// </summary>
		public string FormatLevel(VerticalPosition level, bool verbose, bool includeUnits, bool includeDatum = true)
		{
			if(level == VerticalPosition.Invalid)
				return verbose ? "Unknown" : "UNK";
			if(level == VerticalPosition.Unlimited)
				return verbose ? "Unlimited" : "UNL";

			switch(level.Type)
			{
				case VerticalPositionType.FlightLevel:
					return "FL" + (level.Value / 100).ToString(Culture);

				case VerticalPositionType.Height:
					if(level.Value == 0)
						return verbose ? "Surface" : "SFC";
					return FormatNumber(level.Value, includeUnits) + (includeDatum ? " AGL" : string.Empty);

				default:
					if(level.Value == 0)
						return verbose ? "Sea Level" : "MSL";
					return FormatNumber(level.Value, includeUnits) + (includeDatum && verbose ? " AMSL" : string.Empty);
			}
		}

		string FormatNumber(int feet, bool includeUnits)
		{
			return includeUnits ? FormatVerticalDistance(feet) : feet.ToString(Culture);
		}
	}
}
