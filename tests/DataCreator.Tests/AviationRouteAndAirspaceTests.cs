/*
 * Unit tests for airway sections, airspace vertical limits, NOTAM levels and their binary form,
 * and shared text formatting. Airway sections cover level text, information text, culling by type
 * and scale, and ownership within an airway. Every section runs along the equator from West to
 * East, so its true track is 090 one way and 270 the other, and direction words come out as E and
 * W. Section builds a free-standing section. Attached wraps it in a throwaway Airway so that the
 * section gets a parent, whose identifier and type lead its information text. Airspace builds a
 * fixed control zone in which only the radio contact, the area or the vertical limits change.
 */
using System;
using System.IO;
using System.Text;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Xunit;

namespace DataCreator.Tests
{
	public class AviationRouteAndAirspaceTests
	{
		// Along the equator from 0E to 1E: the true track is exactly 090 both at start and finish.
		static readonly EarthPosition West = new EarthPosition(0, 0);
		static readonly EarthPosition East = new EarthPosition(1, 0);

		/// <summary>
		/// Helpers for the two level types without named factories.
		/// </summary>
		static VerticalPosition Fl(int feet) => new VerticalPosition(VerticalPositionType.FlightLevel, feet);
		static VerticalPosition Height(int feet) => new VerticalPosition(VerticalPositionType.Height, feet);

		static AirwaySection Section(AirwayType type, AirwayDirection direction, VerticalPosition min, VerticalPosition max, AirwaySectionFlags flags = AirwaySectionFlags.None)
		{
			// Flags, type and direction are packed into the single raw value the section stores.
			return new AirwaySection(new PolylineGeometry(new[] { West, East }), min, max, AirwayRawSegment.PackData(0, flags, type, direction));
		}

		static AirwaySection Attached(AirwaySection section, string identifier = "A1")
		{
			// The airway object is discarded. Constructing it is what sets the section's Parent,
			// as AirwayOwnsItsSectionsInOrder shows.
			new Airway(identifier, new[] { section });
			return section;
		}

		/// <summary>
		/// Each row is minimum, maximum, direction, flags, verbose, expected text. Verbose text
		/// adds thousands separators and AMSL; compact text drops them. Flight levels print as feet
		/// ÷ 100, so 19500 becomes FL195. Surface to unlimited gives null, meaning no text at all.
		/// </summary>
		public static TheoryData<VerticalPosition, VerticalPosition, AirwayDirection, AirwaySectionFlags, bool, string> LevelCases => new TheoryData<VerticalPosition, VerticalPosition, AirwayDirection, AirwaySectionFlags, bool, string>
		{
			{ VerticalPosition.Surface, VerticalPosition.Unlimited, AirwayDirection.Unspecified, AirwaySectionFlags.None, true, null },
			{ VerticalPosition.Surface, VerticalPosition.Altitude(4500), AirwayDirection.Unspecified, AirwaySectionFlags.None, true, "Max 4,500ft AMSL" },
			{ VerticalPosition.Surface, VerticalPosition.Altitude(4500), AirwayDirection.Unspecified, AirwaySectionFlags.None, false, "MAX 4500" },
			// 4999 as a flight level means "up to but not including 5000".
			{ VerticalPosition.Surface, Fl(4999), AirwayDirection.Unspecified, AirwaySectionFlags.None, true, "Below 5,000ft AMSL" },
			{ VerticalPosition.Surface, Fl(4999), AirwayDirection.Unspecified, AirwaySectionFlags.None, false, "BLW 5000" },
			{ VerticalPosition.Altitude(3000), Fl(19500), AirwayDirection.Unspecified, AirwaySectionFlags.None, true, "3,000ft AMSL to FL195" },
			{ VerticalPosition.Altitude(3000), Fl(19500), AirwayDirection.Unspecified, AirwaySectionFlags.None, false, "3000-FL195" },
			// Eastbound (090) flies the minimum, westbound the maximum; an easterly track lists the westbound first.
			{ Fl(5000), Fl(6000), AirwayDirection.BothWithSetLevels, AirwaySectionFlags.None, false, "FL60 W, FL50 E" },
			// Reversed: westbound flies the minimum, and the westerly track lists it first.
			{ Fl(5000), Fl(6000), AirwayDirection.BothWithSetLevels, AirwaySectionFlags.ReverseLevels, false, "FL50 W, FL60 E" },
		};

		[Theory]
		[MemberData(nameof(LevelCases))]
		public void AirwayLevelTexts(VerticalPosition min, VerticalPosition max, AirwayDirection direction, AirwaySectionFlags flags, bool verbose, string expected)
		{
			Assert.Equal(expected, Section(AirwayType.AtsRoute, direction, min, max, flags).GetFriendlyLevels(verbose));
		}

		[Fact]
		public void AirwaySectionInformationShowsReferenceLevelAndDirection()
		{
			// Backwards on a west-to-east section means westbound only.
			AirwaySection section = Attached(Section(AirwayType.GaforRoute, AirwayDirection.Backwards, VerticalPosition.Altitude(2000), VerticalPosition.Unlimited), "G1");
			// A Gafor route shows its minimum as a reference level, without AMSL.
			Assert.Equal("G1 Gafor Route\r\nReference Level: 2,000ft\r\nDirection: W Only", section.ToString(EntityInformationFormattingType.MultipleLine));
		}

		[Fact]
		public void AtsRouteInformationShowsMagneticTracksBothWays()
		{
			DataManager dataManager = new DataManager();
			AirwaySection section = Attached(Section(AirwayType.AtsRoute, AirwayDirection.Unspecified, VerticalPosition.Surface, VerticalPosition.Unlimited));
			MagneticDeclinationWarning warning;
			// The declination is computed for now at (0, 0) through the same DataManager, so the
			// expected text follows whatever model that manager holds.
			double declination = dataManager.MagneticDeclination.CalculateDeclination(DateTime.UtcNow, 0f, 0, 0f, out warning);
			// Magnetic track = true track - declination, given for 090 and for the reverse 270.
			string expected = FormattingOptions.Default.FormatAngle(90 - declination) + " / " + FormattingOptions.Default.FormatAngle(270 - declination);
			Assert.Equal("A1 Ats Route\r\nMag Track: " + expected, section.ToString(EntityInformationFormattingType.MultipleLine, dataManager));
		}

		[Theory]
		[InlineData(AirwayType.HeliRoute, 750001, true)]
		[InlineData(AirwayType.HeliRoute, 750000, false)]
		[InlineData(AirwayType.VfrRoute, 2000000, true)]
		[InlineData(AirwayType.AtsRoute, 2000000, false)]
		[InlineData(AirwayType.AtsRoute, 2000001, true)]
		[InlineData(AirwayType.PassRoute, 500001, true)]
		[InlineData(AirwayType.GaforRoute, 49999, true)]
		[InlineData(AirwayType.GaforRoute, 50000, false)]
		public void AirwaySectionCullsByTypeAndScale(AirwayType type, double scale, bool culled)
		{
			// The region covers the section's midpoint with a radius of 100, so these cases turn
			// on type and scale alone.
			SphereRegion region = new SphereRegion(new EarthPosition(0.5, 0), 100);
			// Helicopter, ATS and pass routes are culled above 750000, 2000000 and 500000. A VFR
			// route is already culled at 2000000. Gafor routes are culled below 50000 instead.
			Assert.Equal(culled, Section(type, AirwayDirection.Unspecified, VerticalPosition.Surface, VerticalPosition.Unlimited).ShouldCull(region, scale, 1, 0));
		}

		[Fact]
		public void AirwayIsCulledOnlyWhenEverySectionIs()
		{
			Airway airway = new Airway("A1", new[] { Section(AirwayType.HeliRoute, AirwayDirection.Unspecified, VerticalPosition.Surface, VerticalPosition.Unlimited), Section(AirwayType.AtsRoute, AirwayDirection.Unspecified, VerticalPosition.Surface, VerticalPosition.Unlimited) });
			SphereRegion region = new SphereRegion(new EarthPosition(0.5, 0), 100);
			// At 1000000 the helicopter section is culled but the ATS section is not, so the
			// airway stays.
			Assert.False(airway.ShouldCull(region, 1000000, 1, 0));
			// At 3000000 both sections are culled.
			Assert.True(airway.ShouldCull(region, 3000000, 1, 0));
			// A region far from the section culls the airway even at a scale that keeps both
			// types.
			Assert.True(airway.ShouldCull(new SphereRegion(new EarthPosition(90, 45), 10), 100000, 1, 0));
		}

		[Fact]
		public void AirwayOwnsItsSectionsInOrder()
		{
			AirwaySection[] sections = { Section(AirwayType.AtsRoute, AirwayDirection.Unspecified, VerticalPosition.Surface, VerticalPosition.Unlimited), Section(AirwayType.AtsRoute, AirwayDirection.Unspecified, VerticalPosition.Surface, VerticalPosition.Unlimited) };
			Airway airway = new Airway("B2", sections);
			// Constructing the airway sets the parent of each section handed in.
			Assert.Same(airway, sections[1].Parent);
			Assert.Same(sections[1], sections[0].GetNextSection());
			Assert.Same(sections[0], sections[1].GetPreviousSection());
			Assert.Null(sections[1].GetNextSection());
			Assert.Null(sections[0].GetPreviousSection());
			// A section with no parent airway has no order, so asking for its neighbour throws
			// instead of returning null.
			Assert.Throws<InvalidOperationException>(() => Section(AirwayType.AtsRoute, AirwayDirection.Unspecified, VerticalPosition.Surface, VerticalPosition.Unlimited).GetNextSection());
		}

		[Theory]
		[InlineData(true, true, "Surface to 2,500ft AMSL")]
		[InlineData(false, false, "SFC-2500")]
		public void AirspaceVerticalLimitText(bool verbose, bool includeUnits, string expected)
		{
			Assert.Equal(expected, AirspaceEntity.FormatFriendlyVerticalGeometry(new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2500)), verbose, includeUnits));
		}

		[Fact]
		public void LevelTextMarksHeightsAndNamesTheEnds()
		{
			// Compact text marks a height with AGL and prints FL65 for 6500.
			Assert.Equal("1500 AGL-FL65", AirspaceEntity.FormatFriendlyVerticalGeometry(new VerticalGeometry(Height(1500), Fl(6500)), false, false));
			Assert.Equal("Sea Level to Unlimited", AirspaceEntity.FormatFriendlyVerticalGeometry(new VerticalGeometry(VerticalPosition.SeaLevel, VerticalPosition.Unlimited), true, true));
			// A traffic-zone chart label leaves the datum off.
			Assert.Equal("2000", FormattingOptions.Default.FormatLevel(Height(2000), false, false, false));
		}

		static AirspaceEntity Airspace(string radioContact, AreaGeometry geometry = null, VerticalGeometry vertical = null)
		{
			// Classification, activity and the text fields stay fixed. The default circle is
			// centred at (-1.5, 51.25) with radius 2.5, and the default limits run from surface to
			// 2,500 ft.
			return new AirspaceEntity(AirspaceType.ControlZone, AirspaceClassification.D, AirspaceActive.Always, AirspaceApplicability.All, "Solent", "EGHI", "CTR", radioContact, string.Empty, string.Empty,
				geometry ?? new CircleGeometry(new EarthPosition(-1.5, 51.25), 2.5), vertical ?? new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2500)));
		}

		[Fact]
		public void RadioStationFromRadioContact()
		{
			AirspaceEntity airspace = Airspace("Solent Radar 120.225");
			airspace.CreateDefaultRadioStationFromRadioContact();
			// A second call must not add another station.
			airspace.CreateDefaultRadioStationFromRadioContact();
			RadioStation station = Assert.Single(airspace.RadioStations);
			// The callsign is the text before the frequency.
			Assert.Equal("Solent Radar", station.Callsign);
			Assert.Equal(120.225, (double)station.FrequencyMhz, 3);
		}

		[Theory]
		[InlineData("")]
		[InlineData("120.225")]
		[InlineData("Solent Radar")]
		public void RadioContactWithoutCallsignAndFrequencyGivesNoStation(string contact)
		{
			AirspaceEntity airspace = Airspace(contact);
			airspace.CreateDefaultRadioStationFromRadioContact();
			// A station needs both a callsign and a frequency; an empty contact has neither.
			Assert.False(airspace.HasRadioStations);
		}

		/// <summary>
		/// Q-line limits are in hundreds of feet: 50 becomes FL 5000 and 120 becomes FL 12000. A
		/// lower limit of 0 becomes height 0, and an upper limit of 999 becomes unlimited
		/// (int.MaxValue). Items F and G, when readable, replace them: GND is height 0 and 1000ft
		/// agl is a height.
		/// </summary>
		[Theory]
		[InlineData(0, 999, "", "", VerticalPositionType.Height, 0, VerticalPositionType.FlightLevel, int.MaxValue)]
		[InlineData(50, 120, "", "", VerticalPositionType.FlightLevel, 5000, VerticalPositionType.FlightLevel, 12000)]
		[InlineData(0, 999, "GND", "2500FT AMSL", VerticalPositionType.Height, 0, VerticalPositionType.Altitude, 2500)]
		[InlineData(0, 999, "1000ft agl", "FL95", VerticalPositionType.Height, 1000, VerticalPositionType.FlightLevel, 9500)]
		// 300 m / 0.3048 = 984.25 ft.
		[InlineData(30, 999, "300M AMSL", "UNL", VerticalPositionType.Altitude, 984, VerticalPositionType.FlightLevel, int.MaxValue)]
		// Items that cannot be read fall back to the Q-line levels.
		[InlineData(30, 80, "ABOUT 5000", "TBC", VerticalPositionType.FlightLevel, 3000, VerticalPositionType.FlightLevel, 8000)]
		public void NotamVerticalGeometry(int lower, int upper, string itemF, string itemG, VerticalPositionType bottomType, int bottom, VerticalPositionType topType, int top)
		{
			VerticalGeometry geometry = Notam.CreateNotamVerticalGeometry(lower, upper, itemF, itemG);
			Assert.Equal(new VerticalPosition(bottomType, bottom), geometry.Bottom);
			Assert.Equal(new VerticalPosition(topType, top), geometry.Top);
		}

		[Fact]
		public void NotamRepresentationIsWrittenInBinary()
		{
			Notam notam = new Notam(new NotamIdentifier('A', 123, 2024), "RT", "CA", 0, 25, "TEMPO RESTRICTED AREA", "SFC", "2500FT AMSL");
			MemoryStream stream = new MemoryStream();
			// UTF-8 is named here; the second serialization test relies on BinaryWriter's default
			// encoding.
			Notam.SerializeRepresentation(new NotamAirspaceRepresentation(notam, new[] { Airspace(string.Empty) }), new BinaryWriter(stream, Encoding.UTF8));

			BinaryReader reader = new BinaryReader(new MemoryStream(stream.ToArray()), Encoding.UTF8);
			Assert.Equal(1, reader.ReadByte());
			// The identifier is the series letter, the number padded to four digits, a dash and a
			// two-digit year.
			Assert.Equal("A0123-24", reader.ReadString());
			Assert.Equal(1, reader.ReadInt32());
			// Four (type byte, Int32 value) pairs, 5 bytes each. A height of int.MinValue fills
			// the slots with no level given.
			int[] levels = { (byte)VerticalPositionType.Height, 0, (byte)VerticalPositionType.Height, int.MinValue, (byte)VerticalPositionType.Altitude, 2500, (byte)VerticalPositionType.Height, int.MinValue };
			for(int i = 0; i < levels.Length; i += 2)
			{
				Assert.Equal(levels[i], reader.ReadByte());
				Assert.Equal(levels[i + 1], reader.ReadInt32());
			}
			// Geometry tag 1 is a circle.
			Assert.Equal(1, reader.ReadByte());
			// Latitude is written before longitude, the reverse of EarthPosition's constructor
			// order, and the radius comes last.
			Assert.Equal(51.25, reader.ReadDouble());
			Assert.Equal(-1.5, reader.ReadDouble());
			Assert.Equal(2.5, reader.ReadDouble());
			// The reader is at the end of the stream, so nothing trails the circle.
			Assert.Equal(stream.Length, reader.BaseStream.Position);
		}

		[Fact]
		public void PolygonWithHolesIsWrittenWithItsRings()
		{
			EarthPosition[] points = { new EarthPosition(0, 0), new EarthPosition(1, 0), new EarthPosition(0, 1), new EarthPosition(0.2, 0.2), new EarthPosition(0.4, 0.2), new EarthPosition(0.2, 0.4) };
			// Rings start at point indices 0 (outer triangle) and 3 (hole).
			HolyPolygonGeometry geometry = new HolyPolygonGeometry(points, new[] { 0, 3 });
			MemoryStream stream = new MemoryStream();
			Notam notam = new Notam(new NotamIdentifier('B', 7, 2025), "RD", "CA", 0, 999, string.Empty, string.Empty, string.Empty);
			Notam.SerializeRepresentation(new NotamAirspaceRepresentation(notam, new[] { Airspace(string.Empty, geometry) }), new BinaryWriter(stream));

			BinaryReader reader = new BinaryReader(new MemoryStream(stream.ToArray()));
			reader.ReadByte();
			Assert.Equal("B0007-25", reader.ReadString());
			// Skips the Int32 that follows the identifier plus the four 5-byte level pairs: 4 + 4
			// × 5 = 24 bytes.
			reader.ReadBytes(4 + 4 * 5);
			// Geometry tag 2 is a polygon with holes.
			Assert.Equal(2, reader.ReadByte());
			int count = reader.ReadInt32();
			// Every point is written, as GetPointsUnfiltered returns them.
			Assert.Equal(geometry.GetPointsUnfiltered().Length, count);
			// Each point takes 16 bytes, two doubles.
			reader.ReadBytes(count * 16);
			// The ring count comes next, then each ring's starting index.
			Assert.Equal(2, reader.ReadInt32());
			Assert.Equal(0, reader.ReadInt32());
			Assert.Equal(3, reader.ReadInt32());
		}

		[Theory]
		[InlineData(typeof(ReportingPointType), ReportingPointType.GeographicCoordinatesWithIfr, "Geographic Coordinates With Ifr")]
		[InlineData(typeof(AirspaceType), AirspaceType.NOTAM, "NOTAM")]
		// An alias gives the first name declared for its value.
		[InlineData(typeof(AirspaceType), AirspaceType.CTR, "Control Zone")]
		[InlineData(typeof(AirwayType), (AirwayType)99, "99")]
		public void FriendlyEnumSplitsPascalCase(Type type, object value, string expected)
		{
			// Pascal case is split into words, and an all-capitals name stays whole. A value with
			// no declared name prints as its number.
			Assert.Equal(expected, Obstruction.GetFriendlyEnum(type, value));
		}

		[Fact]
		public void AirspaceFriendlyTypeAddsSubType()
		{
			// The subtype string given to the constructor is appended in brackets.
			Assert.Equal("Control Zone (CTR)", Airspace(string.Empty).FriendlyType);
		}

		[Fact]
		public void AnglesAndDistancesFormatAndReadBack()
		{
			// Angles are normalised to 0-360: -315 + 360 = 45.
			Assert.Equal("045°", FormattingOptions.Default.FormatAngle(-315));
			// 359.6 rounds to 360, which wraps to 000.
			Assert.Equal("000°", FormattingOptions.Default.FormatAngle(359.6));
			// Distances round to one decimal and carry an nm suffix.
			Assert.Equal("12.5nm", FormattingOptions.Default.FormatDistance(12.46));
			Assert.Equal("3", FormattingOptions.Default.FormatDistance(3, false));
			// Surrounding spaces and upper-case units are accepted.
			Assert.Equal(12.5, FormattingOptions.Default.ConvertDistanceBack(" 12.5 NM"));
			// Text that cannot be read returns NaN rather than throwing.
			Assert.True(double.IsNaN(FormattingOptions.Default.ConvertDistanceBack("abc")));
		}
	}
}
