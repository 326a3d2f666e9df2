using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// The plates known for each aerodrome, read from the plate index ("Plates\index.xml" in the
	/// settings folder):
	/// <code>
	/// &lt;AirfieldPlateIndex&gt;
	///   &lt;Airfield Icao="EGKA" Name="Shoreham"&gt;
	///     &lt;Plate ID="1201" Name="Aerodrome Chart"&gt;
	///       &lt;GeoReferencingContainer&gt;
	///         &lt;Page Index="0" X="0" Y="0" Width="1" Height="1" Orientation="Upright"&gt;
	///           &lt;Reference PlateX="0" PlateY="0" Longitude="-0.32" Latitude="50.84" /&gt; (three or more)
	///         &lt;/Page&gt;
	///       &lt;/GeoReferencingContainer&gt;
	///     &lt;/Plate&gt;
	///   &lt;/Airfield&gt;
	/// &lt;/AirfieldPlateIndex&gt;
	/// </code>
	/// Numbers use the invariant culture; plate coordinates are fractions of the plate.
	/// </summary>
	public class AirfieldPlateContainer
	{
		readonly List<AirfieldPlateResults> airfields = new List<AirfieldPlateResults>();

		/// <summary>
		/// Returns the plates of the aerodrome, found by its ICAO indicator or, when it has none, by
		/// its name (ignoring case); null when there are none.
		/// </summary>
		public AirfieldPlateResults FindPlates(Aerodrome airfield)
		{
			string icao = airfield.IcaoEntity != null ? airfield.IcaoEntity.Identifier : string.Empty;
			foreach (AirfieldPlateResults results in this.airfields)
			{
				if (icao.Length != 0 ? string.Equals(results.Icao, icao, StringComparison.OrdinalIgnoreCase) :
					results.Icao.Length == 0 && string.Equals(results.Name, airfield.Name, StringComparison.OrdinalIgnoreCase))
					return results;
			}
			return null;
		}

		/// <summary>
		/// Adds the results: plates of an aerodrome already held join its list unless a plate of
		/// the same ID is there.
		/// </summary>
		public void MergeResults(List<AirfieldPlateResults> results)
		{
			foreach (AirfieldPlateResults added in results)
			{
				AirfieldPlateResults known = this.airfields.Find(r => r.Icao.Length != 0 ? string.Equals(r.Icao, added.Icao, StringComparison.OrdinalIgnoreCase) :
					added.Icao.Length == 0 && string.Equals(r.Name, added.Name, StringComparison.OrdinalIgnoreCase));
				if (known == null)
				{
					this.airfields.Add(added);
					continue;
				}
				foreach (AirfieldPlate plate in added.Results)
				{
					if (!known.Results.Exists(p => p.ID == plate.ID))
						known.Results.Add(plate);
				}
			}
		}

		/// <summary>Reads a plate index.</summary>
		public static List<AirfieldPlateResults> Deserialize(Stream stream)
		{
			var list = new List<AirfieldPlateResults>();
			XDocument document = XDocument.Load(stream);
			foreach (XElement airfield in document.Root.Elements("Airfield"))
			{
				var results = new AirfieldPlateResults((string)airfield.Attribute("Icao"), (string)airfield.Attribute("Name"));
				foreach (XElement plate in airfield.Elements("Plate"))
				{
					var pages = new List<GeoReferencingInformation>();
					XElement container = plate.Element("GeoReferencingContainer");
					if (container != null)
						ReadPages(container, pages);
					results.Results.Add(new AirfieldPlate(int.Parse((string)plate.Attribute("ID"), CultureInfo.InvariantCulture), (string)plate.Attribute("Name"), pages.ToArray()));
				}
				list.Add(results);
			}
			return list;
		}

		/// <summary>
		/// Reads the pages of the GeoReferencingContainer element the reader is on, leaving the
		/// reader after it.
		/// </summary>
		public static void ReadGeoReferencedPages(XmlReader reader, List<GeoReferencingInformation> pages)
		{
			ReadPages((XElement)XNode.ReadFrom(reader), pages);
		}

		static void ReadPages(XElement container, List<GeoReferencingInformation> pages)
		{
			foreach (XElement page in container.Elements("Page"))
			{
				var platePoints = new List<PointF>();
				var worldPoints = new List<EarthPosition>();
				foreach (XElement reference in page.Elements("Reference"))
				{
					platePoints.Add(new PointF(Number(reference, "PlateX"), Number(reference, "PlateY")));
					worldPoints.Add(new EarthPosition(Number(reference, "Longitude"), Number(reference, "Latitude")));
				}
				string orientation = (string)page.Attribute("Orientation");
				pages.Add(new GeoReferencingInformation(
					int.Parse((string)page.Attribute("Index") ?? "0", CultureInfo.InvariantCulture),
					Number(page, "X"), Number(page, "Y"), Number(page, "Width", 1), Number(page, "Height", 1),
					orientation != null ? (GeoReferencePlateOrientation)Enum.Parse(typeof(GeoReferencePlateOrientation), orientation) : GeoReferencePlateOrientation.Upright,
					platePoints.ToArray(), worldPoints.ToArray()));
			}
		}

		static float Number(XElement element, string name, float missing = 0)
		{
			string text = (string)element.Attribute(name);
			return text != null ? float.Parse(text, CultureInfo.InvariantCulture) : missing;
		}
	}

	/// <summary>
	/// The plates of one aerodrome in the plate index.
	/// </summary>
	public class AirfieldPlateResults
	{
		public AirfieldPlateResults(string icao, string name)
		{
			this.Icao = icao ?? string.Empty;
			this.Name = name ?? string.Empty;
		}

		/// <summary>The aerodrome's ICAO indicator; empty when it has none.</summary>
		public string Icao { get; private set; }

		public string Name { get; private set; }

		public List<AirfieldPlate> Results { get; } = new List<AirfieldPlate>();
	}
}
