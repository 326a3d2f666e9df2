using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Scraping
{
	/// <summary>
	/// Finds coordinates, coordinate groups and radii in upper-case AIP and NOTAM text.
	/// </summary>
	internal static class ScrapingUtilities
	{
		/// <summary>
		/// Latitude DDMM or DDMMSS and longitude DDDMM or DDDMMSS, each with optional decimals and its
		/// hemisphere letter: "513012N 0011530W", "513012.50N0011530.25W", "5130N 00115W".
		/// </summary>
		private static readonly Regex CoordinateRegex = new Regex(
			@"(?<![\d.])(?<lat>\d{4}(?:\d{2})?(?:\.\d+)?) ?(?<ns>[NS])[\s,/]*(?<lon>\d{5}(?:\d{2})?(?:\.\d+)?) ?(?<ew>[EW])(?![A-Z])");

		private const string DistancePattern = @"(?<value>\d+(?:[.,]\d+)?)\s*(?<unit>NAUTICAL\s+MILES?|MILES?|NMI|NM|KM|M)(?![A-Z])";

		/// <summary>
		/// "RADIUS 2 NM", "2NM RADIUS", "RAYON DE 2 NM", "2 NM DE RAYON", "WI 2NM OF".
		/// </summary>
		private static readonly Regex[] RadiusRegexes = new Regex[] {
			new Regex(@"\bRADIUS[\s:,]*(?:OF\s+)?" + DistancePattern),
			new Regex(DistancePattern + @"[\s,]*(?:RADIUS|RAD|(?:DE\s+)?RAYON)\b"),
			new Regex(@"\bRAYON\s+(?:DE\s+)?" + DistancePattern),
			new Regex(@"\b(?:WI|WITHIN)\s+" + DistancePattern + @"\s+(?:OF|FROM|AROUND)\b"),
		};

		/// <summary>
		/// Text between two coordinates of one outline: punctuation and the words TO, THEN, THENCE
		/// and AND only.
		/// </summary>
		private static readonly Regex LinkRegex = new Regex(@"^[\s,;:\-\u2013\u2014/]*(?:(?:THEN|THENCE|TO|AND)\b[\s,;:\-\u2013\u2014/]*)*$");

		private static readonly Regex ArcRegex = new Regex(@"\bARC\b");

		private static readonly Regex AnticlockwiseRegex = new Regex(@"\b(?:ANTI|COUNTER)[\s\-]?CLOCKWISE\b");

		private static readonly Regex BorderRegex = new Regex(@"\bALONG\b");

		private static readonly Regex BracketRegex = new Regex(@"\([^)]*\)");

		/// <summary>
		/// Says, after the last coordinate, that the outline goes back to its start.
		/// </summary>
		private static readonly Regex ClosingRegex = new Regex(
			@"^[\s,;:\-\u2013\u2014/]*(?:THEN(?:CE)?\s+)?(?:BACK\s+)?TO\s+(?:THE\s+)?(?:POINT\s+OF\s+(?:ORIGIN|BEGINNING|DEPARTURE)|ORIGIN|BEGINNING|START(?:ING\s+POINT)?|FIRST\s+POINT)\b");

		private static readonly Regex WhitespaceRegex = new Regex(@"\s+");

		/// <summary>
		/// Puts a NOTAM's item E in the form the scraping expects: upper case, dashes as '-',
		/// every run of white space (line breaks included) as one space, without the "E)" label.
		/// </summary>
		public static string CleanItemE(this string itemE)
		{
			if (itemE == null)
				return string.Empty;

			string clean = itemE.ToUpperInvariant().Replace('\u2013', '-').Replace('\u2014', '-');
			clean = WhitespaceRegex.Replace(clean, " ").Trim();
			if (clean.StartsWith("E)", StringComparison.Ordinal))
				clean = clean.Substring(2).TrimStart();
			return clean;
		}

		/// <summary>
		/// Every coordinate pair in the text, in text order. Pairs whose minutes or seconds reach 60
		/// or whose degrees exceed 90 (latitude) or 180 (longitude) are not coordinates and are
		/// left out.
		/// </summary>
		public static CoordinateScrapingMatch[] FindCleanCoordinateMatches(string text)
		{
			var matches = new List<CoordinateScrapingMatch>();

			foreach (Match match in CoordinateRegex.Matches(text)) {
				double latitude = ParseAngle(match.Groups["lat"].Value, 2);
				double longitude = ParseAngle(match.Groups["lon"].Value, 3);
				if (double.IsNaN(latitude) || double.IsNaN(longitude) || latitude > 90 || longitude > 180)
					continue;

				if (match.Groups["ns"].Value == "S")
					latitude = -latitude;
				if (match.Groups["ew"].Value == "W")
					longitude = -longitude;

				matches.Add(new CoordinateScrapingMatch(new EarthPosition(longitude, latitude), match.Index, match.Length));
			}

			return matches.ToArray();
		}

		/// <summary>
		/// Reads "DDMM[.m]" or "DDMMSS[.s]" (degreeDigits 2) or the longitude forms with three degree
		/// digits, in degrees. NaN when minutes or seconds are 60 or more.
		/// </summary>
		private static double ParseAngle(string digits, int degreeDigits)
		{
			int dot = digits.IndexOf('.');
			string whole = dot < 0 ? digits : digits.Substring(0, dot);
			string fraction = dot < 0 ? string.Empty : digits.Substring(dot);

			double degrees = int.Parse(whole.Substring(0, degreeDigits), CultureInfo.InvariantCulture);
			double minutes, seconds = 0;
			if (whole.Length == degreeDigits + 2) {
				minutes = double.Parse(whole.Substring(degreeDigits) + fraction, CultureInfo.InvariantCulture);
			} else {
				minutes = int.Parse(whole.Substring(degreeDigits, 2), CultureInfo.InvariantCulture);
				seconds = double.Parse(whole.Substring(degreeDigits + 2) + fraction, CultureInfo.InvariantCulture);
			}

			if (minutes >= 60 || seconds >= 60)
				return double.NaN;
			return degrees + minutes / 60 + seconds / 3600;
		}

		/// <summary>
		/// The outlines in the text that make areas: at least three distinct points, or two with an
		/// arc between them. An outline that does not come back to its start is refused with a
		/// warning unless AllowOpenPolygons is set.
		/// </summary>
		public static CoordinateGroup[] GetCoordinateGroupsFromText(string text, ScrapingParameters p)
		{
			var groups = new List<CoordinateGroup>();

			foreach (CoordinateGroup group in FindCoordinateRuns(text, FindCleanCoordinateMatches(text))) {
				if (IsArea(group, text, p))
					groups.Add(group);
			}

			return groups.ToArray();
		}

		/// <summary>
		/// Whether a run of coordinates outlines an area (see GetCoordinateGroupsFromText); a run that
		/// is refused only for being open adds a warning.
		/// </summary>
		internal static bool IsArea(CoordinateGroup group, string text, ScrapingParameters p)
		{
			int points = group.DistinctPointCount;
			if (points < 3 && !(points == 2 && group.HasArc))
				return false;

			if (!group.IsClosed && !p.AllowOpenPolygons) {
				p.AddWarning("Polygon does not return to its first point: " + text.Substring(group.Index, group.End - group.Index));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Splits the coordinates of a text into runs (a lone coordinate is a run of one). A run
		/// goes on while the text between two coordinates is a link, an arc about a centre
		/// coordinate, or a border phrase, and ends when it returns to its first point.
		/// </summary>
		internal static List<CoordinateGroup> FindCoordinateRuns(string text, CoordinateScrapingMatch[] matches)
		{
			var runs = new List<CoordinateGroup>();
			CoordinateGroup run = null;
			CoordinateScrapingMatch arcCentre = null;
			string arcText = null;

			foreach (CoordinateScrapingMatch match in matches) {
				if (run == null) {
					run = new CoordinateGroup(match);
					continue;
				}

				int previousEnd = arcCentre != null ? arcCentre.End : run.End;
				string between = BracketRegex.Replace(text.Substring(previousEnd, match.Index - previousEnd), " ");

				if (arcCentre != null) {
					// The coordinate after an arc's centre is where the arc ends; the radius may
					// stand between them ("CENTRED ON x RADIUS 5 NM TO y").
					if (LinkRegex.IsMatch(RemoveRadii(between))) {
						string arcDescription = arcText + " " + between;
						run.Add(new CoordinateGroupStep(match) {
							ArcCentre = arcCentre,
							ArcRadiusNm = ScrapeDistance(arcDescription),
							Clockwise = !AnticlockwiseRegex.IsMatch(arcDescription),
						});
						arcCentre = null;
						continue;
					}
					arcCentre = null;
				} else if (!run.IsClosed) {
					if (ArcRegex.IsMatch(between)) {
						arcCentre = match;
						arcText = between;
						continue;
					}
					if (LinkRegex.IsMatch(between)) {
						run.Add(new CoordinateGroupStep(match));
						continue;
					}
					if (BorderRegex.IsMatch(between)) {
						run.Add(new CoordinateGroupStep(match) { BorderText = between });
						continue;
					}
				}

				runs.Add(run);
				run = new CoordinateGroup(match);
			}

			if (run != null)
				runs.Add(run);

			foreach (CoordinateGroup r in runs) {
				if (!r.IsClosed && r.Steps.Count > 1 && ClosingRegex.IsMatch(text.Substring(r.End)))
					r.IsClosed = true;
			}

			return runs;
		}

		private static string RemoveRadii(string text)
		{
			RadiusScrapingMatch[] radii = FindRadiusMatches(text);
			for (int i = radii.Length - 1; i >= 0; i--)
				text = text.Remove(radii[i].Index, radii[i].Length).Insert(radii[i].Index, " ");
			return text;
		}

		/// <summary>
		/// The first radius written in the text, in nautical miles (kilometres and metres are
		/// converted); NaN when there is none.
		/// </summary>
		public static double ScrapeDistance(string text)
		{
			RadiusScrapingMatch[] radii = FindRadiusMatches(text);
			return radii.Length == 0 ? double.NaN : radii[0].RadiusNm;
		}

		/// <summary>
		/// Every radius written in the text ("RADIUS 2 NM", "2NM RADIUS", "WI 2NM OF", the French
		/// "RAYON"), in text order, without overlaps.
		/// </summary>
		internal static RadiusScrapingMatch[] FindRadiusMatches(string text)
		{
			var found = new List<RadiusScrapingMatch>();
			foreach (Regex regex in RadiusRegexes) {
				foreach (Match match in regex.Matches(text)) {
					double value = double.Parse(match.Groups["value"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
					found.Add(new RadiusScrapingMatch {
						RadiusNm = ToNauticalMiles(value, match.Groups["unit"].Value),
						Index = match.Index,
						Length = match.Length,
					});
				}
			}

			found.Sort((a, b) => a.Index.CompareTo(b.Index));

			var radii = new List<RadiusScrapingMatch>();
			foreach (RadiusScrapingMatch radius in found) {
				if (radii.Count == 0 || radius.Index >= radii[radii.Count - 1].Index + radii[radii.Count - 1].Length)
					radii.Add(radius);
			}
			return radii.ToArray();
		}

		private static double ToNauticalMiles(double value, string unit)
		{
			switch (unit) {
				case "KM":
					return value / 1.852;
				case "M":
					return value / 1852;
				default:
					return value;
			}
		}
	}
}
