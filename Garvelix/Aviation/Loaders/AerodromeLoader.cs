/*
 * Converts airfields to and from an XML tree built with LINQ to XML. Saving maps each Aerodrome
 * through the CreateElement overloads (airfield, runway end, mapped entity) and CreateGeometry.
 * Loading walks the parsed tree back through ReadAirfield, ReadEnd, ReadEntity and Geometry. The
 * two halves must match by element and attribute name, so a name changed on one side must change
 * on the other or saved files stop loading. All parsing and error building goes through
 * LoaderSupport with the file label, the element's line and the attribute name, so every read
 * failure surfaces as an InvalidDataException that points at a line. Nothing is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Reads and writes ".airfields.xml" (".airfields.csv" files are read and written the same
	/// way). UTF-8 XML; numbers culture-invariant; enums by name; positions "latitude longitude"
	/// in decimal degrees ("?" for an unknown runway threshold); levels "&lt;VerticalPositionType&gt;
	/// &lt;value&gt;"; LastUpdated as an XML date-time. Also the clipboard text.
	///
	///     &lt;AirfieldsList&gt;                          an empty list is &lt;AirfieldsList /&gt;
	///       &lt;Airfield Name="Southampton" Position="50.95 -1.3567" Icao="EGHI" LocalIdentifier=""
	///           TrafficType="All" FacilityType="Civil" LastUpdated="2025-06-12T00:00:00"
	///           Telephone="" Url="" Email=""&gt;       Icao left out when the airfield has none
	///         &lt;Runway Length="1723" Width="37" Surface="Concrete" Accuracy="Unspecified" Notes=""&gt;
	///           &lt;End Identifier="02" Threshold="50.94 -1.36" DisplacementMetres="0" /&gt;   base end
	///           &lt;End Identifier="20" Threshold="?" DisplacementMetres="0" /&gt;          far end
	///         &lt;/Runway&gt;
	///         &lt;Circuit RunwayIdentifier="20" Direction="Left" Level="Height 1000" /&gt;
	///         &lt;Radio Designation="TWR" Callsign="Southampton Tower" Qualifier="" FrequencyMhz="118.2" /&gt;
	///         &lt;Fuel Type="Avgas100LL" Comments="" /&gt;
	///         &lt;MappedEntities&gt;                      the airfield mapper's entities, each named
	///           &lt;AirfieldBuilding&gt;                   by its class with its own fields as
	///             &lt;Polygon&gt;50.9 -1.3, 50.9 -1.2, 51 -1.2&lt;/Polygon&gt;   attributes and its geometry
	///           &lt;/AirfieldBuilding&gt;                  inside: Polyline, Polygon (several = holes),
	///           &lt;AirfieldWindsock Position="50.95 -1.35" /&gt;   Circle (Centre, Radius nm) or
	///         &lt;/MappedEntities&gt;                     Complex (Point and Arc steps)
	///       &lt;/Airfield&gt;
	///     &lt;/AirfieldsList&gt;
	/// Traffic guidance holds its levels as &lt;Level Traffic="Powered, Gliders" Level="Height 1000"
	/// Notes="…" /&gt; (Notes left out when there are none). An empty file holds no airfields.
	/// </summary>
	public static class AerodromeLoader
	{
		/// <summary>
		/// Label that starts every error message from this loader; it is passed with a line number
		/// to LoaderSupport.
		/// </summary>
		const string File = "Airfield file";

		// ---------------------------------------------------------------------
		// Writing

		public static void SaveAirfieldsToXml(Stream stream, IEnumerable<Aerodrome> airfields)
		{
			// CloseOutput false leaves the caller's stream open when the XmlWriter is disposed, so
			// the caller keeps ownership of it. The tab indentation adds only whitespace between
			// elements, which the reader never sees because it walks Elements().
			var settings = new XmlWriterSettings { Encoding = LoaderSupport.Utf8, Indent = true, IndentChars = "\t", CloseOutput = false };
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				// The root is written even when the sequence is empty, giving <AirfieldsList />,
				// which reads back as an empty package. The XElement constructors enumerate their
				// content at once, so a NotSupportedException from an unsavable mapped entity is
				// thrown while the tree is built, before Save writes anything.
				new XDocument(new XElement("AirfieldsList", airfields.Select(CreateElement))).Save(writer);
			}
		}

		static XElement CreateElement(Aerodrome airfield)
		{
			// XElement skips null content, which is how Icao and MappedEntities are left out.
			// Every other attribute is always written, because the reader's Text helper treats a
			// missing one as an error. The Select sequences are flattened into child elements,
			// grouped as runways, circuits, radios, fuel, then mapped entities; the reader accepts
			// them in any order.
			return new XElement("Airfield",
				new XAttribute("Name", airfield.Name),
				new XAttribute("Position", LoaderSupport.Format(airfield.Position)),
				airfield.IcaoEntity != null ? new XAttribute("Icao", airfield.IcaoEntity.Identifier) : null,
				new XAttribute("LocalIdentifier", airfield.LocalIdentifier),
				new XAttribute("TrafficType", LoaderSupport.Name(airfield.TrafficType)),
				new XAttribute("FacilityType", LoaderSupport.Name(airfield.FacilityType)),
				new XAttribute("LastUpdated", XmlConvert.ToString(airfield.LastUpdated, XmlDateTimeSerializationMode.RoundtripKind)),
				new XAttribute("Telephone", airfield.Telephone),
				new XAttribute("Url", airfield.Url),
				new XAttribute("Email", airfield.Email),
				airfield.Runways.Select(runway => new XElement("Runway",
					new XAttribute("Length", LoaderSupport.Format(runway.Length)),
					new XAttribute("Width", LoaderSupport.Format(runway.Width)),
					new XAttribute("Surface", LoaderSupport.Name(runway.SurfaceType)),
					new XAttribute("Accuracy", LoaderSupport.Name(runway.Accuracy)),
					new XAttribute("Notes", runway.Notes),
					CreateElement(runway.BaseEnd),
					CreateElement(runway.FarEnd))),
				airfield.Circuits.Select(circuit => new XElement("Circuit",
					new XAttribute("RunwayIdentifier", circuit.RunwayIdentifier),
					new XAttribute("Direction", LoaderSupport.Name(circuit.Direction)),
					new XAttribute("Level", LoaderSupport.Format(circuit.Level)))),
				airfield.RadioServices.Select(radio => new XElement("Radio",
					new XAttribute("Designation", radio.Designation),
					new XAttribute("Callsign", radio.Callsign),
					new XAttribute("Qualifier", radio.Qualifier),
					new XAttribute("FrequencyMhz", LoaderSupport.Format(radio.FrequencyMhz)))),
				airfield.Fuel.Select(fuel => new XElement("Fuel",
					new XAttribute("Type", LoaderSupport.Name(fuel.Type)),
					new XAttribute("Comments", fuel.Comments))),
				airfield.MappedEntities.Length != 0 ? new XElement("MappedEntities", airfield.MappedEntities.Select(CreateElement)) : null);
		}

		/// <summary>
		/// The runway writes its base end before its far end, and the End element carries nothing
		/// saying which end it is, so ReadAirfield takes the first End as the base end and the
		/// second as the far end.
		/// </summary>
		static XElement CreateElement(RunwayEnd end)
		{
			return new XElement("End",
				new XAttribute("Identifier", end.Identifier),
				new XAttribute("Threshold", LoaderSupport.Format(end.ThresholdPosition)),
				new XAttribute("DisplacementMetres", LoaderSupport.Format(end.ThresholdDisplacementMetres)));
		}

		/// <summary>
		/// The element is named after the runtime class, and ReadEntity switches on the same names,
		/// so renaming a class changes the file format. Cases are tested top to bottom and the
		/// first matching pattern wins, so a subclass must be listed above any case that its base
		/// type would also match.
		/// </summary>
		static XElement CreateElement(Entity entity)
		{
			var element = new XElement(entity.GetType().Name);
			switch (entity)
			{
				case AirfieldTrafficGuidance guidance:
					// A level's Notes attribute is written only when it is not null, and
					// ReadEntity turns a missing attribute back into null, so both null and an
					// empty string survive a save and load.
					element.Add(new XAttribute("RunwayIdentifier", guidance.RunwayIdentifier), new XAttribute("Notes", guidance.Notes), new XAttribute("GuidanceType", LoaderSupport.Name(guidance.GuidanceType)),
						guidance.TrafficLevels.Select(level => new XElement("Level",
							new XAttribute("Traffic", LoaderSupport.Name(level.Traffic)),
							new XAttribute("Level", LoaderSupport.Format(level.Level)),
							level.Notes != null ? new XAttribute("Notes", level.Notes) : null)));
					break;
				case AirfieldBorderedSurface bordered:
					element.Add(new XAttribute("Surface", LoaderSupport.Name(bordered.Surface)), new XAttribute("Border", LoaderSupport.Name(bordered.Border)));
					break;
				case AirfieldSurfaceDetail surface:
					element.Add(new XAttribute("Surface", LoaderSupport.Name(surface.Surface)));
					break;
				case AirfieldBorderLine border:
					element.Add(new XAttribute("Border", LoaderSupport.Name(border.Border)));
					break;
				case AirfieldLineLabel label:
					element.Add(new XAttribute("LabelType", LoaderSupport.Name(label.LabelType)), new XAttribute("Text", label.Text));
					break;
				case AirfieldHold hold:
					element.Add(new XAttribute("HoldType", LoaderSupport.Name(hold.HoldType)), new XAttribute("FlipLabel", hold.FlipLabel), new XAttribute("Text", hold.Text));
					break;
				case AirfieldTaxiwayCentreline centreline:
					element.Add(new XAttribute("Text", centreline.Text));
					break;
				// Nothing is added for these three; they get only the Position or geometry written
				// below, which matches ReadEntity building them from that alone.
				case AirfieldBuilding _:
				case AirfieldNoiseSensitiveArea _:
				case AirfieldWindsock _:
					break;
				case AirfieldBusiness business:
					element.Add(new XAttribute("BusinessType", LoaderSupport.Name(business.BusinessType)), new XAttribute("Text", business.Text));
					break;
				case AirfieldNamedSpotEntity named:
					element.Add(new XAttribute("Type", LoaderSupport.Name(named.Type)), new XAttribute("Text", named.Text));
					break;
				// The GetType() guard matches only the exact class, so a derived type without its
				// own case falls through to the throw instead of being saved as its base and
				// losing its own fields.
				case AirfieldDetail2D detail when detail.GetType() == typeof(AirfieldDetail2D):
					element.Add(new XAttribute("Type", LoaderSupport.Name(detail.Type)));
					break;
				case AirfieldSpotEntity spot when spot.GetType() == typeof(AirfieldSpotEntity):
					element.Add(new XAttribute("Type", LoaderSupport.Name(spot.Type)));
					break;
				default:
					throw new NotSupportedException("An airfield's mapped entity of type " + entity.GetType().Name + " cannot be saved.");
			}

			// Spot entities save a single Position attribute; every other entity is cast to
			// GeometryEntity and saves its geometry as child elements. An entity that is neither
			// fails at that cast with an InvalidCastException.
			if (entity is SpotEntity point)
				element.Add(new XAttribute("Position", LoaderSupport.Format(point.Position)));
			else
				element.Add(CreateGeometry(((GeometryEntity)entity).Geometry));
			return element;
		}

		/// <summary>
		/// Returns object rather than XElement because a holed polygon yields a sequence of Polygon
		/// elements, one per ring. XElement.Add flattens that sequence into sibling children, which
		/// Geometry reads back in document order as the rings of one HolyPolygonGeometry.
		/// </summary>
		static object CreateGeometry(MultiplePointsGeometry geometry)
		{
			switch (geometry)
			{
				case PolylineGeometry polyline:
					return new XElement("Polyline", FormatPoints(polyline.Points));
				case PolygonGeometry polygon:
					return new XElement("Polygon", FormatPoints(polygon.Points));
				case HolyPolygonGeometry holy:
					return holy.GetPolygons().Select(ring => new XElement("Polygon", FormatPoints(ring)));
				case CircleGeometry circle:
					return new XElement("Circle", new XAttribute("Centre", LoaderSupport.Format(circle.Centre)), new XAttribute("Radius", LoaderSupport.Format(circle.Radius)));
				case ComplexGeometry complex:
					// Each step becomes either a Point whose text is the position or an Arc with
					// centre, radius, end and direction attributes, in step order. Geometry on the
					// reading side rebuilds them in that same order.
					return new XElement("Complex", complex.Steps.Select(step => step is ComplexGeometryArcStep arc
						? new XElement("Arc", new XAttribute("Centre", LoaderSupport.Format(arc.Centre)), new XAttribute("Radius", LoaderSupport.Format(arc.RadiusNm)),
							new XAttribute("End", LoaderSupport.Format(arc.Position)), new XAttribute("Clockwise", arc.Clockwise))
						: new XElement("Point", LoaderSupport.Format(step.Position))));
				default:
					throw new NotSupportedException("Geometry of type " + geometry.GetType().Name + " cannot be saved.");
			}
		}

		/// <summary>
		/// Positions are joined with ", " and Points splits on the comma, so LoaderSupport.Format
		/// must never put a comma inside a position. Two points, for example, give "50.9 -1.3, 50.9
		/// -1.2".
		/// </summary>
		static string FormatPoints(EarthPosition[] points)
		{
			return string.Join(", ", points.Select(LoaderSupport.Format));
		}

		// ---------------------------------------------------------------------
		// Reading

		public static EntityPackage<Aerodrome> LoadAirfieldsFromXml(Stream stream)
		{
			// The whole text is read first so that an empty or whitespace-only file can return an
			// empty package instead of failing as malformed XML.
			string text;
			using (StreamReader reader = LoaderSupport.OpenReader(stream))
			{
				text = reader.ReadToEnd();
			}
			var result = new List<Aerodrome>();
			if (text.Trim().Length == 0)
				return new EntityPackage<Aerodrome>(result);

			XDocument document;
			try
			{
				// SetLineInfo is what lets LineOf report real line numbers; without it
				// IXmlLineInfo.LineNumber would be 0 in every error message.
				document = XDocument.Parse(text, LoadOptions.SetLineInfo);
			}
			catch (XmlException e)
			{
				// The XmlException is wrapped, and kept as the inner exception, so callers handle
				// a single InvalidDataException type for every unreadable file.
				throw new InvalidDataException(File + ", line " + e.LineNumber + ": " + e.Message, e);
			}

			// The comparison is with a name in no namespace, so a root element that carries a
			// namespace is also rejected.
			if (document.Root.Name != "AirfieldsList")
				throw Error(document.Root, "the root element is <" + document.Root.Name + ">, not <AirfieldsList>");
			// Elements() skips text and comment nodes, but every element child must be <Airfield>;
			// anything else stops the load.
			foreach (XElement element in document.Root.Elements())
			{
				Expect(element, "Airfield");
				result.Add(ReadAirfield(element));
			}
			return new EntityPackage<Aerodrome>(result);
		}

		static Aerodrome ReadAirfield(XElement element)
		{
			// Name and Position are required; a missing attribute throws through Text before the
			// Aerodrome exists.
			var airfield = new Aerodrome(Text(element, "Name"), Position(element, "Position"));
			XAttribute icao = element.Attribute("Icao");
			// Icao is optional. When it is present, it is checked first so that a bad value gives
			// a line-numbered error instead of the ArgumentException from GetIcaoEntity. The
			// shared instance holds the upper-case form, so "eghi" is saved back as "EGHI".
			if (icao != null)
			{
				if (!IcaoEntity.IsValidIdentifier(icao.Value))
					throw Error(element, "Icao '" + icao.Value + "' is not an ICAO identifier");
				airfield.IcaoEntity = IcaoEntity.GetIcaoEntity(icao.Value);
			}
			airfield.LocalIdentifier = Text(element, "LocalIdentifier");
			airfield.TrafficType = Enum<AirfieldPrimaryTrafficType>(element, "TrafficType");
			airfield.FacilityType = Enum<AirfieldFacilityType>(element, "FacilityType");
			// Only the date format is caught here. A missing attribute already throws
			// InvalidDataException from Text, which passes through untouched. The second Text call
			// in the handler cannot fail, because the first one found the attribute.
			try
			{
				airfield.LastUpdated = XmlConvert.ToDateTime(Text(element, "LastUpdated"), XmlDateTimeSerializationMode.RoundtripKind);
			}
			catch (FormatException)
			{
				throw Error(element, "LastUpdated '" + Text(element, "LastUpdated") + "' is not a date");
			}
			airfield.Telephone = Text(element, "Telephone");
			airfield.Url = Text(element, "Url");
			airfield.Email = Text(element, "Email");

			var runways = new List<Runway>();
			var circuits = new List<AirfieldCircuit>();
			var radios = new List<RadioStation>();
			var fuel = new List<AirfieldFuel>();
			var mapped = new List<Entity>();
			// Children may come in any order and may repeat. An unknown element name stops the
			// load rather than being skipped, so a new child kind needs its own case here.
			foreach (XElement child in element.Elements())
			{
				switch (child.Name.LocalName)
				{
					case "Runway":
						var runway = new Runway(Float(child, "Length"), Float(child, "Width"), Enum<RunwaySurfaceType>(child, "Surface"));
						runway.Accuracy = Enum<RunwayAccuracy>(child, "Accuracy");
						runway.Notes = Text(child, "Notes");
						// Every child element is counted, not only End elements, so an extra
						// element of any kind fails this check; ReadEnd then checks that each of
						// the two is an End.
						XElement[] ends = child.Elements().ToArray();
						if (ends.Length != 2)
							throw Error(child, "a runway needs two <End> elements, base end first");
						ReadEnd(ends[0], runway.BaseEnd);
						ReadEnd(ends[1], runway.FarEnd);
						runways.Add(runway);
						break;
					case "Circuit":
						circuits.Add(new AirfieldCircuit(Text(child, "RunwayIdentifier"), Enum<CircuitDirection>(child, "Direction"), Level(child, "Level")));
						break;
					case "Radio":
						// Designation and Qualifier are set through the initializer but are still
						// required, since Text throws when they are missing.
						radios.Add(new RadioStation(Text(child, "Callsign"), Double(child, "FrequencyMhz")) { Designation = Text(child, "Designation"), Qualifier = Text(child, "Qualifier") });
						break;
					case "Fuel":
						fuel.Add(new AirfieldFuel(Enum<AirfieldFuelType>(child, "Type"), Text(child, "Comments")));
						break;
					// Several MappedEntities elements simply add to one list.
					case "MappedEntities":
						mapped.AddRange(child.Elements().Select(ReadEntity));
						break;
					default:
						throw Error(child, "unknown element <" + child.Name + "> in an airfield");
				}
			}
			// An airfield with no children of a kind gets an empty array, never null; the writer
			// reads MappedEntities.Length, so it depends on this.
			airfield.Runways = runways.ToArray();
			airfield.Circuits = circuits.ToArray();
			airfield.RadioServices = radios.ToArray();
			airfield.Fuel = fuel.ToArray();
			airfield.MappedEntities = mapped.ToArray();
			return airfield;
		}

		/// <summary>
		/// Fills in the RunwayEnd it is handed rather than creating one, so the values land in the
		/// runway built by ReadAirfield.
		/// </summary>
		static void ReadEnd(XElement element, RunwayEnd end)
		{
			Expect(element, "End");
			end.Identifier = Text(element, "Identifier");
			end.ThresholdPosition = Position(element, "Threshold");
			end.ThresholdDisplacementMetres = Float(element, "DisplacementMetres");
		}

		/// <summary>
		/// The names here must match the class names written by CreateElement(Entity), and each
		/// case reads the same attributes that its writer case writes.
		/// </summary>
		static Entity ReadEntity(XElement element)
		{
			switch (element.Name.LocalName)
			{
				case "AirfieldTrafficGuidance":
					// A guidance element holds one Polyline plus Level elements; every child that
					// is not a Polyline must be a Level, or Expect throws.
					return new AirfieldTrafficGuidance(Polyline(element), Text(element, "RunwayIdentifier"), Text(element, "Notes"), Enum<AirfieldTrafficGuidanceType>(element, "GuidanceType"),
						element.Elements().Where(e => e.Name != "Polyline").Select(level =>
						{
							Expect(level, "Level");
							return new AirfieldTrafficGuidanceLevel(Enum<AirfieldTrafficGuidanceTrafficType>(level, "Traffic"), Level(level, "Level"), level.Attribute("Notes")?.Value);
						}).ToArray());
				case "AirfieldBorderedSurface":
					return new AirfieldBorderedSurface(Geometry(element), Enum<AirfieldSurfaceType>(element, "Surface"), Enum<AirfieldBorderType>(element, "Border"));
				case "AirfieldSurfaceDetail":
					return new AirfieldSurfaceDetail(Geometry(element), Enum<AirfieldSurfaceType>(element, "Surface"));
				case "AirfieldBorderLine":
					return new AirfieldBorderLine(Polyline(element), Enum<AirfieldBorderType>(element, "Border"));
				case "AirfieldLineLabel":
					return new AirfieldLineLabel(Polyline(element), Enum<AirfieldLineLabelType>(element, "LabelType"), Text(element, "Text"));
				case "AirfieldHold":
					return new AirfieldHold(Polyline(element), Enum<AirfieldHoldType>(element, "HoldType"), Bool(element, "FlipLabel"), Text(element, "Text"));
				case "AirfieldTaxiwayCentreline":
					return new AirfieldTaxiwayCentreline(Polyline(element), Text(element, "Text"));
				case "AirfieldBuilding":
					return new AirfieldBuilding(Geometry(element));
				case "AirfieldNoiseSensitiveArea":
					return new AirfieldNoiseSensitiveArea(Geometry(element));
				case "AirfieldDetail2D":
					return new AirfieldDetail2D(Geometry(element), Enum<AirfieldDetail2DType>(element, "Type"));
				case "AirfieldWindsock":
					return new AirfieldWindsock(Position(element, "Position"));
				case "AirfieldBusiness":
					return new AirfieldBusiness(Position(element, "Position"), Enum<AirfieldBusinessType>(element, "BusinessType"), Text(element, "Text"));
				case "AirfieldNamedSpotEntity":
					return new AirfieldNamedSpotEntity(Position(element, "Position"), Enum<AirfieldSpotEntityType>(element, "Type"), Text(element, "Text"));
				case "AirfieldSpotEntity":
					return new AirfieldSpotEntity(Position(element, "Position"), Enum<AirfieldSpotEntityType>(element, "Type"));
				default:
					throw Error(element, "unknown mapped entity <" + element.Name + ">");
			}
		}

		/// <summary>
		/// A Polygon, Circle or Complex found where a line is expected gives a line-numbered error
		/// here instead of a cast failure.
		/// </summary>
		static PolylineGeometry Polyline(XElement element)
		{
			var geometry = Geometry(element) as PolylineGeometry;
			if (geometry == null)
				throw Error(element, "<" + element.Name + "> needs a <Polyline>");
			return geometry;
		}

		/// <summary>
		/// Several Polygon elements form one polygon with holes, in document order; Polyline,
		/// Circle and Complex stand alone.
		/// </summary>
		static MultiplePointsGeometry Geometry(XElement element)
		{
			XElement[] rings = element.Elements("Polygon").ToArray();
			XElement other = element.Elements().FirstOrDefault(e => e.Name == "Polyline" || e.Name == "Circle" || e.Name == "Complex");
			// Exactly one kind must be present. With one Polygon and one Polyline both sides are
			// true, and with no geometry both are false, so either case throws. When several
			// Polyline, Circle or Complex elements are present, only the first is used.
			if ((rings.Length != 0) == (other != null))
				throw Error(element, "<" + element.Name + "> needs one Polyline, Polygon, Circle or Complex geometry");

			if (rings.Length == 1)
				return new PolygonGeometry(Points(rings[0]));
			if (rings.Length > 1)
			{
				var points = new List<EarthPosition>();
				// Each ring's start is its offset in the joined list; rings of 4 and 3 points give
				// 7 points and starts {0, 4}.
				int[] starts = new int[rings.Length];
				for (int i = 0; i < rings.Length; i++)
				{
					starts[i] = points.Count;
					points.AddRange(Points(rings[i]));
				}
				return new HolyPolygonGeometry(points.ToArray(), starts);
			}
			// other is not null here, because rings was empty and the check above would otherwise
			// have thrown.
			switch (other.Name.LocalName)
			{
				case "Polyline":
					return new PolylineGeometry(Points(other));
				case "Circle":
					return new CircleGeometry(Position(other, "Centre"), Double(other, "Radius"));
				default:
					// Only Complex reaches this default, since other is limited to three names.
					// Steps may be Point or Arc elements, kept in document order.
					return new ComplexGeometry(other.Elements().Select(step =>
					{
						if (step.Name == "Point")
							return new ComplexGeometryStep(LoaderSupport.ParsePosition(step.Value, File, LineOf(step), "Point"));
						Expect(step, "Arc");
						return new ComplexGeometryArcStep(Position(step, "Centre"), Double(step, "Radius"), Position(step, "End"), Bool(step, "Clockwise"));
					}).ToArray());
			}
		}

		static EarthPosition[] Points(XElement element)
		{
			// Value joins all the text inside the element. Empty entries are dropped, so a
			// trailing comma in "a, b," still gives two points.
			string[] points = element.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (points.Length == 0)
				throw Error(element, "<" + element.Name + "> has no points");
			// A bad point reports the line of the whole element, labelled as, for example,
			// "Polygon point", because single points carry no line of their own.
			return points.Select(p => LoaderSupport.ParsePosition(p, File, LineOf(element), element.Name.LocalName + " point")).ToArray();
		}

		// ---------------------------------------------------------------------
		// Attribute values, with the line of the element in every error

		static int LineOf(XElement element) => ((IXmlLineInfo)element).LineNumber;

		/// <summary>
		/// Every read error goes through here, so each one names the file label and the line of the
		/// offending element.
		/// </summary>
		static InvalidDataException Error(XElement element, string problem) => LoaderSupport.Error(File, LineOf(element), problem);

		/// <summary>
		/// Compares the full name with no namespace, so the match is exact and case-sensitive.
		/// </summary>
		static void Expect(XElement element, string name)
		{
			if (element.Name != name)
				throw Error(element, "<" + name + "> expected, found <" + element.Name + ">");
		}

		/// <summary>
		/// Only a missing attribute is an error; an empty value is returned as "", which is how
		/// blank fields such as Telephone load.
		/// </summary>
		static string Text(XElement element, string attribute)
		{
			XAttribute value = element.Attribute(attribute);
			if (value == null)
				throw Error(element, "<" + element.Name + "> has no " + attribute);
			return value.Value;
		}

		/// <summary>
		/// Each typed helper below goes through Text first, so a missing attribute is reported as
		/// missing before any parsing is tried, and a parse error names the attribute.
		/// </summary>
		static EarthPosition Position(XElement element, string attribute) => LoaderSupport.ParsePosition(Text(element, attribute), File, LineOf(element), attribute);

		static float Float(XElement element, string attribute) => LoaderSupport.ParseFloat(Text(element, attribute), File, LineOf(element), attribute);

		static double Double(XElement element, string attribute) => LoaderSupport.ParseDouble(Text(element, attribute), File, LineOf(element), attribute);

		static bool Bool(XElement element, string attribute) => LoaderSupport.ParseBool(Text(element, attribute), File, LineOf(element), attribute);

		static VerticalPosition Level(XElement element, string attribute) => LoaderSupport.ParseLevel(Text(element, attribute), File, LineOf(element), attribute);

		static T Enum<T>(XElement element, string attribute) where T : struct => LoaderSupport.ParseEnum<T>(Text(element, attribute), File, LineOf(element), attribute);
	}
}
