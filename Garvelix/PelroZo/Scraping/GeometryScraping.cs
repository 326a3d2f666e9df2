using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Garvelix.Aviation;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Scraping
{
	/// <summary>
	/// Builds areas and vertical limits from AIP text and from NOTAM item E.
	/// </summary>
	internal static class GeometryScraping
	{
		/// <summary>
		/// One level: SFC, GND, MSL, UNL, FL95, 2500FT, 2500FT AMSL, 1000FT AGL.
		/// </summary>
		private static readonly Regex LevelRegex = new Regex(
			@"(?<![A-Z0-9])(?:(?<sfc>SFC|GND|SURFACE|GROUND)|(?<unl>UNL|UNLTD|UNLIMITED)|(?<msl>MSL)|FL ?(?<fl>\d{2,3})|(?<ft>\d{1,3}(?:,\d{3})+|\d{1,6}) ?(?:FT|FEET)(?: (?<ref>AMSL|MSL|ALT|AGL|AAL|HGT))?)(?![A-Z0-9])");

		/// <summary>
		/// Text between the two levels of one pair: "-", "TO", "/", "AND", "UP TO", "LOWER LIMIT:",
		/// or only white space (levels written one above the other).
		/// </summary>
		private static readonly Regex LevelLinkRegex = new Regex(
			@"^[\s:]*(?:(?:-|\u2013|\u2014|/|TO|AND|UP\s+TO|(?:UPPER|LOWER)(?:\s+LIMIT)?)[\s:]*)?$");

		/// <summary>
		/// How far (nautical miles) a point may lie from an existing airspace's vertex and still be
		/// taken as on its boundary, when an outline follows a border.
		/// </summary>
		private const double BorderToleranceNm = 1;

		/// <summary>
		/// Every pair of levels written together, in text order, lower level first whichever way
		/// round the text gives them ("FL95 - SFC" is SFC to FL95).
		/// </summary>
		public static VerticalGeometryMatch[] GetVerticalGeometriesFromText(string text)
		{
			var levels = new List<Match>();
			foreach (Match match in LevelRegex.Matches(text))
				levels.Add(match);

			var found = new List<VerticalGeometryMatch>();
			for (int i = 0; i < levels.Count - 1; i++) {
				Match first = levels[i], second = levels[i + 1];
				int firstEnd = first.Index + first.Length;
				if (!LevelLinkRegex.IsMatch(text.Substring(firstEnd, second.Index - firstEnd)))
					continue;

				double firstFeet, secondFeet;
				VerticalPosition firstLevel = ReadLevel(first, out firstFeet);
				VerticalPosition secondLevel = ReadLevel(second, out secondFeet);
				VerticalGeometry vertical = firstFeet <= secondFeet
					? new VerticalGeometry(firstLevel, secondLevel)
					: new VerticalGeometry(secondLevel, firstLevel);

				found.Add(new VerticalGeometryMatch(vertical, first.Index, second.Index + second.Length - first.Index));
				i++;
			}

			return found.ToArray();
		}

		/// <summary>
		/// The level of a LevelRegex match, and its rough height in feet for ordering a pair
		/// (surface and sea level 0, a flight level its hundreds of feet, unlimited infinity).
		/// </summary>
		private static VerticalPosition ReadLevel(Match match, out double feet)
		{
			if (match.Groups["sfc"].Success) {
				feet = 0;
				return VerticalPosition.Surface;
			}
			if (match.Groups["msl"].Success) {
				feet = 0;
				return VerticalPosition.SeaLevel;
			}
			if (match.Groups["unl"].Success) {
				feet = double.PositiveInfinity;
				return VerticalPosition.Unlimited;
			}
			if (match.Groups["fl"].Success) {
				int level = int.Parse(match.Groups["fl"].Value, CultureInfo.InvariantCulture);
				feet = level * 100;
				return new VerticalPosition(VerticalPositionType.FlightLevel, level * 100);
			}

			int value = int.Parse(match.Groups["ft"].Value.Replace(",", string.Empty), CultureInfo.InvariantCulture);
			feet = value;
			switch (match.Groups["ref"].Value) {
				case "AGL":
				case "AAL":
				case "HGT":
					return new VerticalPosition(VerticalPositionType.Height, value);
				default:
					return VerticalPosition.Altitude(value);
			}
		}

		/// <summary>
		/// The area a coordinate group outlines: a PolygonGeometry of its points (a closing repeat of
		/// the first point left out), or a ComplexGeometry when it has arcs. A stretch along a border
		/// takes the vertices of the existing airspace whose boundary runs through both its ends
		/// (one named in the border phrase first), the shorter way round; when there is none the
		/// stretch is straight and a warning is added.
		/// </summary>
		public static AreaGeometry ConvertCoordinateGroupToGeometry(string text, CoordinateGroup group, IEnumerable<AirspaceEntity> airspaces, ScrapingParameters p)
		{
			var points = new List<EarthPosition>();
			var steps = new List<ComplexGeometryStep>();
			EarthPosition start = group.Steps[0].Point.Position;
			points.Add(start);
			steps.Add(new ComplexGeometryStep(start));

			for (int i = 1; i < group.Steps.Count; i++) {
				CoordinateGroupStep step = group.Steps[i];
				EarthPosition position = step.Point.Position;

				if (step.ArcCentre != null) {
					double radius = double.IsNaN(step.ArcRadiusNm)
						? GreatCircle.CalculateDistance(step.ArcCentre.Position, position)
						: step.ArcRadiusNm;
					steps.Add(new ComplexGeometryArcStep(step.ArcCentre.Position, radius, position, step.Clockwise));
					points.Add(position);
					continue;
				}

				if (step.BorderText != null) {
					EarthPosition[] border = FindBorderPoints(points[points.Count - 1], position, step.BorderText, airspaces);
					if (border == null) {
						p.AddWarning("No airspace boundary found to follow: " + text.Substring(group.Index, group.End - group.Index));
					} else {
						foreach (EarthPosition borderPoint in border) {
							points.Add(borderPoint);
							steps.Add(new ComplexGeometryStep(borderPoint));
						}
					}
				}

				points.Add(position);
				steps.Add(new ComplexGeometryStep(position));
			}

			if (group.HasArc) {
				if (points[points.Count - 1] != start)
					steps.Add(new ComplexGeometryStep(start));
				return new ComplexGeometry(steps.ToArray());
			}

			if (points.Count > 1 && points[points.Count - 1] == start)
				points.RemoveAt(points.Count - 1);
			return new PolygonGeometry(points.ToArray());
		}

		/// <summary>
		/// The vertices strictly between from and to along the boundary of the best-fitting
		/// airspace, or null when no airspace boundary passes near both.
		/// </summary>
		private static EarthPosition[] FindBorderPoints(EarthPosition from, EarthPosition to, string borderText, IEnumerable<AirspaceEntity> airspaces)
		{
			if (airspaces == null)
				return null;

			EarthPosition[] best = null;
			double bestScore = double.MaxValue;

			foreach (AirspaceEntity airspace in airspaces) {
				if (!(airspace.Geometry is AreaGeometry area))
					continue;

				EarthPosition[] outline = area.GetPointsUnfiltered();
				int count = outline.Length;
				if (count > 1 && outline[count - 1] == outline[0])
					count--;

				double fromDistance, toDistance;
				int fromIndex = FindNearestVertex(outline, count, from, out fromDistance);
				int toIndex = FindNearestVertex(outline, count, to, out toDistance);
				if (fromIndex < 0 || fromIndex == toIndex || fromDistance > BorderToleranceNm || toDistance > BorderToleranceNm)
					continue;

				bool named = !string.IsNullOrEmpty(airspace.Name) && borderText.Contains(airspace.Name.ToUpperInvariant());
				double score = fromDistance + toDistance - (named ? 2 * BorderToleranceNm : 0);
				if (score >= bestScore)
					continue;

				var forwards = new List<EarthPosition>();
				for (int i = (fromIndex + 1) % count; i != toIndex; i = (i + 1) % count)
					forwards.Add(outline[i]);
				var backwards = new List<EarthPosition>();
				for (int i = (fromIndex - 1 + count) % count; i != toIndex; i = (i - 1 + count) % count)
					backwards.Add(outline[i]);

				bestScore = score;
				best = PathLength(from, forwards, to) <= PathLength(from, backwards, to) ? forwards.ToArray() : backwards.ToArray();
			}

			return best;
		}

		private static int FindNearestVertex(EarthPosition[] outline, int count, EarthPosition position, out double distance)
		{
			int nearest = -1;
			distance = double.MaxValue;
			for (int i = 0; i < count; i++) {
				double d = GreatCircle.CalculateDistance(outline[i], position);
				if (d < distance) {
					distance = d;
					nearest = i;
				}
			}
			return nearest;
		}

		private static double PathLength(EarthPosition from, List<EarthPosition> via, EarthPosition to)
		{
			var path = new List<EarthPosition> { from };
			path.AddRange(via);
			path.Add(to);
			return GeometryUtilities.MeasureLineLength(path);
		}

		/// <summary>
		/// The areas of a NOTAM's item E that have their own vertical limits written with them:
		/// each area takes the first unused pair of levels after it (before the next area), or else
		/// the nearest one before it (after the area before). Areas without limits are left out.
		/// </summary>
		public static NotamGeometryMatch[] GetNotamGeometriesFromItemE(string itemE, IEnumerable<AirspaceEntity> airspaces, ScrapingParameters p)
		{
			string clean = itemE.CleanItemE();
			List<ScrapedArea> areas = FindAreas(clean, ScrapingUtilities.FindCleanCoordinateMatches(clean), airspaces, p);
			areas.RemoveAll(a => a.Geometry == null);
			VerticalGeometryMatch[] verticals = GetVerticalGeometriesFromText(clean);
			bool[] used = new bool[verticals.Length];

			var matches = new List<NotamGeometryMatch>();
			for (int i = 0; i < areas.Count; i++) {
				int previousEnd = i > 0 ? areas[i - 1].End : 0;
				int nextIndex = i < areas.Count - 1 ? areas[i + 1].Index : clean.Length;

				int chosen = -1;
				for (int v = 0; v < verticals.Length && chosen < 0; v++) {
					if (!used[v] && verticals[v].Index >= areas[i].End && verticals[v].Index < nextIndex)
						chosen = v;
				}
				for (int v = verticals.Length - 1; v >= 0 && chosen < 0; v--) {
					if (!used[v] && verticals[v].Index >= previousEnd && verticals[v].Index + verticals[v].Length <= areas[i].Index)
						chosen = v;
				}

				if (chosen >= 0) {
					used[chosen] = true;
					matches.Add(new NotamGeometryMatch(areas[i].Geometry, verticals[chosen].VerticalGeometry));
				}
			}

			return matches.ToArray();
		}

		/// <summary>
		/// One entry for each run of the given coordinates in the cleaned text: its area, or null
		/// when the run outlines none (a lone point without a radius, two points, an open outline
		/// when open ones are not allowed). text is the cleaned text without the runs.
		/// </summary>
		public static AreaGeometry[] GetNotamGeometriesFromText(string clean, CoordinateScrapingMatch[] coordinateMatches, IEnumerable<AirspaceEntity> airspaces, bool allowOpenPolygons, out string text)
		{
			var p = new ScrapingParameters { AllowOpenPolygons = allowOpenPolygons };
			List<ScrapedArea> areas = FindAreas(clean, coordinateMatches, airspaces, p);

			var rest = new StringBuilder();
			int position = 0;
			var geometries = new AreaGeometry[areas.Count];
			for (int i = 0; i < areas.Count; i++) {
				rest.Append(clean, position, areas[i].Index - position).Append(' ');
				position = areas[i].End;
				geometries[i] = areas[i].Geometry;
			}
			rest.Append(clean, position, clean.Length - position);
			text = Regex.Replace(rest.ToString(), @"\s+", " ").Trim();

			return geometries;
		}

		/// <summary>
		/// Turns each run of coordinates into an area: a lone point with a radius written beside it
		/// (between the runs either side, nearest first, each radius used once) is a circle; a run
		/// that outlines an area is converted; anything else gives null.
		/// </summary>
		private static List<ScrapedArea> FindAreas(string clean, CoordinateScrapingMatch[] coordinateMatches, IEnumerable<AirspaceEntity> airspaces, ScrapingParameters p)
		{
			List<CoordinateGroup> runs = ScrapingUtilities.FindCoordinateRuns(clean, coordinateMatches);
			RadiusScrapingMatch[] radii = ScrapingUtilities.FindRadiusMatches(clean);
			bool[] used = new bool[radii.Length];

			var areas = new List<ScrapedArea>();
			for (int r = 0; r < runs.Count; r++) {
				CoordinateGroup run = runs[r];
				var area = new ScrapedArea { Index = run.Index, End = run.End };

				if (run.Steps.Count == 1) {
					int lower = r > 0 ? runs[r - 1].End : 0;
					int upper = r < runs.Count - 1 ? runs[r + 1].Index : clean.Length;
					int nearest = -1, nearestGap = int.MaxValue;
					for (int i = 0; i < radii.Length; i++) {
						int radiusEnd = radii[i].Index + radii[i].Length;
						if (used[i] || radii[i].Index < lower || radiusEnd > upper)
							continue;
						int gap = radiusEnd <= run.Index ? run.Index - radiusEnd : radii[i].Index - run.End;
						if (gap >= 0 && gap < nearestGap) {
							nearest = i;
							nearestGap = gap;
						}
					}

					if (nearest >= 0) {
						used[nearest] = true;
						area.Geometry = new CircleGeometry(run.Steps[0].Point.Position, radii[nearest].RadiusNm);
						area.Index = Math.Min(area.Index, radii[nearest].Index);
						area.End = Math.Max(area.End, radii[nearest].Index + radii[nearest].Length);
					}
				} else if (ScrapingUtilities.IsArea(run, clean, p)) {
					area.Geometry = ConvertCoordinateGroupToGeometry(clean, run, airspaces, p);
				}

				areas.Add(area);
			}

			return areas;
		}

		private class ScrapedArea
		{
			public AreaGeometry Geometry;
			public int Index, End;
		}
	}
}
