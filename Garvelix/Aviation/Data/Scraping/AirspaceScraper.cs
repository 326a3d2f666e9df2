/*
 * Turns a textual airspace description into a horizontal geometry plus a vertical band.
 * FindGeometry upper-cases the text, takes the band from GeometryScraping, then tries a circle
 * before falling back to a single coordinate polygon; a null result tells the caller to ignore the
 * entry.
 */
using System;
using System.Collections.Generic;
using Garvelix.Mapping;
using Garvelix.PelroZo.Scraping;

namespace Garvelix.Aviation.Data.Scraping
{
	internal static class AirspaceScraper
	{
		public static Geometry FindGeometry(string data, out VerticalGeometry verticalGeometry, IEnumerable<AirspaceEntity> airspaces, ScrapingParameters p)
		{
			data = data.Replace(" , ", " ");
			data = data.ToUpperInvariant();

			VerticalGeometryMatch[] altitudeMatches = GeometryScraping.GetVerticalGeometriesFromText(data);

			// Only exactly one altitude match is used; zero or several matches fall back to
			// surface-to-unlimited.
			if (altitudeMatches.Length == 1)
				verticalGeometry = altitudeMatches[0].VerticalGeometry;
			else
				verticalGeometry = new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Unlimited);

			// Any exception inside this block ends in the null return below, including the
			// NotSupportedException that DetectCircleGeometry throws when no distance is found.
			try {	// May be circle.
				Geometry circle = DetectCircleGeometry(data);
				if (circle != null)
					return circle;

				CoordinateGroup[] allGroups = ScrapingUtilities.GetCoordinateGroupsFromText(data, p);

				if (allGroups.Length != 1) {
					if (allGroups.Length > 1)
						p.AddWarning("Too many polygons found.");
					return null; // null means ignore
				}

				// Convert the coordinates to a geometry.
				AreaGeometry geometry = GeometryScraping.ConvertCoordinateGroupToGeometry(data, allGroups[0], airspaces, p);

				if (geometry != null)
					return geometry;
			} catch {
			}

			return null;
		}

		/// <summary>
		/// Detects the Circle or CircleArc. If not circle, null is returned.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns></returns>
		private static Geometry DetectCircleGeometry(string data)
		{
			// Tested first because "ARC OF A CIRCLE" contains "A CIRCLE" and would otherwise be
			// read as a full circle.
			if (data.IndexOf("ARC OF A CIRCLE") != -1)
				return null;
			else if (data.StartsWith("CIRCLE") || data.IndexOf("A CIRCLE") != -1 || data.StartsWith("RADIUS") || data.StartsWith("CERCLE")) {
				double distance = ScrapingUtilities.ScrapeDistance(data);
				if (double.IsNaN(distance))
					throw new NotSupportedException();
				CoordinateScrapingMatch[] coordinateMatches = ScrapingUtilities.FindCleanCoordinateMatches(data);
				// Zero or several coordinates leave no single centre, so no circle is built.
				if (coordinateMatches.Length != 1)
					return null;
				else
					return new CircleGeometry(coordinateMatches[0].Position, distance);
			} 

			return null;
		}
	}
}
