/*
 * Tests the standard-operating-procedure checks for airspace, airfields and reporting points. Each
 * check is reached through a Codes overload that runs one validator and flattens the messages it
 * reports, keeping their order. The Airspace and Point helpers build entities that pass by
 * default, so each assertion isolates the codes a single change provokes. The expected codes also
 * depend on the filename, the validation environment and any aerodrome manager passed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataCreator;
using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Garvelix.Mapping.Managers;
using Garvelix.PelroZo;
using Garvelix.PelroZo.Validation;
using Xunit;

namespace DataCreator.Tests
{
	// The standard-operating-procedure checks on transcribed airspace, airfields and reporting points.
	public class ValidationTests
	{
		/// <summary>
		/// The default area for Airspace is a three-point polygon near 51N 1W.
		/// </summary>
		static readonly AreaGeometry Square = new PolygonGeometry(new[] { new EarthPosition(-1, 51), new EarthPosition(-1, 51.1), new EarthPosition(-0.9, 51.1) });

		/// <summary>
		/// Builds an airspace named "Test" from the surface up to top, 2000 ft altitude unless
		/// given. It uses the shared polygon unless a geometry is given.
		/// </summary>
		static AirspaceEntity Airspace(AirspaceType type, AirspaceClassification classification, string identifier, string subType, string radio,
			AreaGeometry geometry = null, VerticalPosition? top = null)
		{
			return new AirspaceEntity(type, classification, AirspaceActive.None, AirspaceApplicability.Unspecified,
				"Test", identifier, subType, radio, "", "", geometry ?? Square, new VerticalGeometry(VerticalPosition.Surface, top ?? VerticalPosition.Altitude(2000)));
		}

		/// <summary>
		/// The default file name selects the UK rules and the AmendmentsTool environment. Codes
		/// come out as "Type:Code" in the order they were added.
		/// </summary>
		static string[] Codes(AirspaceEntity airspace, string filename = "uk.enr.5.1.airspace", AerodromeManager aerodromes = null)
		{
			var errors = new List<SopMessage>();
			AirspaceValidation.ValidateAirspace(airspace, aerodromes, ValidationEnvironment.AmendmentsTool, filename, errors);
			return errors.Select(e => e.Type + ":" + e.Code).ToArray();
		}

		[Fact]
		public void ValidateFilePicksTheLoaderByExtensionAndReportsUnreadableFiles()
		{
			string folder = Path.Combine(Path.GetTempPath(), "validation-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				string airspace = Path.Combine(folder, "uk.enr.5.1.airspace");
				using (var s = File.Create(airspace))
					AirspaceLoader.SaveAirspace(s, new[] { Airspace(AirspaceType.FIR, AirspaceClassification.None, "EGTT", "London", "") });
				var errors = new List<SopMessage>();
				// An FIR whose subtype is "London" is read back from the saved file and gives
				// exactly one message, AS_FIR_SUBTYPE.
				Assert.True(SopValidation.ValidateFile(airspace, errors));
				Assert.Equal("AS_FIR_SUBTYPE", errors.Single().Code);

				string vrps = Path.Combine(folder, "uk.vrps.csv");
				File.WriteAllText(vrps, "not,a,reporting point file");
				errors.Clear();
				// The .vrps.csv name still selects the reporting-point loader, so the file is
				// validated (true) but its unreadable contents become a single error.
				Assert.True(SopValidation.ValidateFile(vrps, errors));
				Assert.Equal("The file appears to be a reporting points file but its contents were not valid.", errors.Single().Message);
				Assert.Equal(SopMessageType.Error, errors.Single().Type);

				errors.Clear();
				// For a name no loader recognises, ValidateFile returns false and adds nothing,
				// even though the file does not exist.
				Assert.False(SopValidation.ValidateFile(Path.Combine(folder, "uk.airways"), errors));
				Assert.Empty(errors);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void SortAndTrimPutErrorsFirstAndDropWarnings()
		{
			var errors = new List<SopMessage> { SopMessage.Warning("W", "w", "", null), SopMessage.Error("E", "e", "", null) };
			SopValidation.SortWarnings(errors);
			Assert.Equal(new[] { "E", "W" }, errors.Select(e => e.Code));
			SopValidation.TrimWarnings(errors);
			Assert.Equal("E", errors.Single().Code);
		}

		[Fact]
		public void ControlledAirspaceNeedsClassAToFAndKnownSubtype()
		{
			Assert.Empty(Codes(Airspace(AirspaceType.CTR, AirspaceClassification.D, "EGHI", "CTR", "")));
			// The lowercase subtype gives the warning before the class G error, and the codes keep
			// that order.
			Assert.Equal(new[] { "Warning:AS_CONT_SUBTYPE", "Error:AS_CONT_CLASS" }, Codes(Airspace(AirspaceType.CTA, AirspaceClassification.G, "EGHI", "ctr", "")));
		}

		[Fact]
		public void DangerRestrictedProhibitedNeedAnIdentifierExceptInDepictions()
		{
			Assert.Equal(new[] { "Error:AS_DRP_IDENT" }, Codes(Airspace(AirspaceType.Danger, AirspaceClassification.None, "", "", "")));
			// "1R-5" gives two errors, one for the country part and one for the characters.
			Assert.Equal(new[] { "Error:AS_IDENTIFIERCOUNTRY", "Error:AS_IDENTIFIERCHARS" }, Codes(Airspace(AirspaceType.Restricted, AirspaceClassification.None, "1R-5", "", "")));
			// French files also allow '-' and '.'.
			Assert.Empty(Codes(Airspace(AirspaceType.Restricted, AirspaceClassification.None, "LFR-5", "", ""), "france.enr.5.1.airspace"));

			// Program.DataProvider is process-wide. Replacing it with a plate-depiction provider
			// lifts the identifier requirement, and the finally block restores it for the other
			// tests.
			DataProviderBase saved = Program.DataProvider;
			Program.DataProvider = new PlateDepictionDataProvider(new InternetConnectivity(), new QueuedPlateDepictionModel());
			try
			{
				Assert.Empty(Codes(Airspace(AirspaceType.Prohibited, AirspaceClassification.None, "", "", "")));
			}
			finally
			{
				Program.DataProvider = saved;
			}
		}

		[Fact]
		public void RadioContactMustBeProperCaseAndUnabbreviated()
		{
			Assert.Empty(Codes(Airspace(AirspaceType.Mandatory, AirspaceClassification.None, "", "FIS", "London Information 124.600")));
			Assert.Equal(new[] { "Error:AS_RADIOCASE" }, Codes(Airspace(AirspaceType.Other, AirspaceClassification.None, "", "Gliding", "SOLENT Radar 120.225")));
			Assert.Equal(new[] { "Error:AS_RADIONEEDSEXPANDING" }, Codes(Airspace(AirspaceType.Other, AirspaceClassification.None, "", "Gliding", "Solent App 120.225")));
			// No frequency: no station, and FIS needs one.
			Assert.Equal(new[] { "Error:AS_RADIONULL", "Error:AS_RADIO_FISRADIOMISSING" }, Codes(Airspace(AirspaceType.Mandatory, AirspaceClassification.None, "", "FIS", "London Information")));
			Assert.Equal(new[] { "Error:AS_OTHERMUSTHAVESUBTYPE" }, Codes(Airspace(AirspaceType.Other, AirspaceClassification.None, "", " ", "")));
		}

		[Fact]
		public void RadioLookupsAndIdentifiersAreCheckedAgainstTheAerodromes()
		{
			var aerodromes = new AerodromeManager(null);
			var gatwick = new Aerodrome("Gatwick", new EarthPosition(-0.19, 51.15)) { IcaoEntity = IcaoEntity.GetIcaoEntity("EGKK"),
				RadioServices = new[] { new RadioStation("Gatwick Director", 126.825) } };
			aerodromes.AddPackage(new EntityPackage<Aerodrome>(new[] { gatwick }), false);

			// The lookup form is an ICAO identifier followed by a callsign with no frequency.
			// Adding a frequency, or using a place name instead of the ICAO code, makes it an
			// ordinary radio text.
			Assert.True(AirspaceManager.IsRadioStationLookup("EGKK Director", out IcaoEntity icao, out string callsign));
			Assert.Equal("EGKK", icao.Identifier);
			Assert.Equal("Director", callsign);
			Assert.False(AirspaceManager.IsRadioStationLookup("Gatwick Director 126.825", out icao, out callsign));
			Assert.False(AirspaceManager.IsRadioStationLookup("EGKK Director 126.825", out icao, out callsign));

			Assert.Empty(Codes(Airspace(AirspaceType.CTR, AirspaceClassification.D, "EGKK", "CTR", "EGKK Director"), "uk.ad.2.airspace", aerodromes));
			// EGKK resolves to Gatwick, which has a Director service but no Tower, so the lookup
			// service is reported as missing.
			Assert.Equal(new[] { "Error:AS_RADIO_LOOKUPSERVICE" }, Codes(Airspace(AirspaceType.CTR, AirspaceClassification.D, "EGKK", "CTR", "EGKK Tower"), "uk.enr.airspace", aerodromes));
			// An unknown aerodrome of a loaded country is reported; one of a country not loaded cannot be judged.
			Assert.Equal(new[] { "Error:AS_RADIO_LOOKUPAIRFIELD", "Error:AS_IDENTIFIER_ICAONOTFOUND" },
				Codes(Airspace(AirspaceType.CTR, AirspaceClassification.D, "EGXX", "CTR", "EGXX Tower"), "uk.enr.airspace", aerodromes));
			Assert.Equal(new[] { "Error:AS_IDENTIFIER_ICAONOTFOUND" }, Codes(Airspace(AirspaceType.CTR, AirspaceClassification.D, "LFXX", "CTR", "LFXX Tower"), "uk.enr.airspace", aerodromes));
			// Italian files skip both lookups; AD files need an ICAO identifier.
			Assert.Empty(Codes(Airspace(AirspaceType.CTR, AirspaceClassification.D, "EGXX", "CTR", "EGXX Tower"), "italy.enr.airspace", aerodromes));
			// An AD file airspace with no identifier fails even when no aerodrome manager is
			// passed.
			Assert.Equal(new[] { "Error:AS_ADSECTION_IDMISSING" }, Codes(Airspace(AirspaceType.CTR, AirspaceClassification.D, "", "CTR", ""), "uk.ad.2.airspace"));
		}

		[Fact]
		public void WinchLaunchingIsASmallLimitedCircle()
		{
			var centre = new EarthPosition(-1, 51);
			// A 2 nm circle topped at 3000 ft passes. A 4 nm circle with an unlimited top gives
			// both the size error and the limit error.
			Assert.Empty(Codes(Airspace(AirspaceType.Sporting, AirspaceClassification.None, "", "Glider Winch Launching", "", new CircleGeometry(centre, 2), VerticalPosition.Altitude(3000))));
			Assert.Equal(new[] { "Error:AS_SPORT_WINCHGEOMETRYCIRCLETOOBIG", "Error:AS_SPORT_WINCHVU" },
				Codes(Airspace(AirspaceType.Sporting, AirspaceClassification.None, "", "Glider Winch Launching", "", new CircleGeometry(centre, 4), VerticalPosition.Unlimited)));
			// The default polygon is not a circle, which winch launching requires.
			Assert.Equal(new[] { "Error:AS_SPORT_WINCHGEOMETRYCIRCLE" }, Codes(Airspace(AirspaceType.Sporting, AirspaceClassification.None, "", "Glider Winch Launching", "")));
			Assert.Equal(new[] { "Warning:AS_SPORT_SUBTYPE" }, Codes(Airspace(AirspaceType.Sporting, AirspaceClassification.None, "", "ULM Area", "")));
			Assert.Empty(Codes(Airspace(AirspaceType.Sporting, AirspaceClassification.None, "", "ULM Area", ""), "italy.airspace"));
		}

		/// <summary>
		/// Same as the airspace overload, but for an airfield. The environment can be chosen,
		/// because some checks differ in Production.
		/// </summary>
		static string[] Codes(Aerodrome airfield, string filename = "uk.airfields.xml", ValidationEnvironment environment = ValidationEnvironment.AmendmentsTool)
		{
			var errors = new List<SopMessage>();
			AirfieldValidation.ValidateAirfield(airfield, environment, filename, errors);
			return errors.Select(e => e.Type + ":" + e.Code).ToArray();
		}

		[Fact]
		public void AirfieldContactsFrequenciesAndRunwaysAreChecked()
		{
			var airfield = new Aerodrome("Test", new EarthPosition(-1, 51)) { Telephone = "+441234567890", Url = "https://example.org", Email = "ops@example.org" };
			Assert.Empty(Codes(airfield));

			airfield.Telephone = "01234";
			airfield.Url = "example.org";
			// A URL with no scheme is an error, and a short national number gives a length warning
			// as well as the international-format error.
			Assert.Equal(new[] { "Error:AF_URL_FORMAT", "Warning:AF_TEL_LENGTH", "Error:AF_TEL_SHOULDBEINTERNATIONAL" }, Codes(airfield));

			airfield.Telephone = airfield.Url = airfield.Email = "";
			Assert.Empty(Codes(airfield));
			// Having no contact at all passes in AmendmentsTool but gives a warning in Production.
			Assert.Equal(new[] { "Warning:AF_NOCONTACT" }, Codes(airfield, "uk.airfields.xml", ValidationEnvironment.Production));

			airfield.RadioServices = new[] { new RadioStation("Test Radio", 123.5) { Designation = "AFIS" }, new RadioStation("test radio", 123.5) { Designation = "AFIS" } };
			// Two AFIS stations on 123.5 whose names differ only in case cannot be told apart.
			// German files do not report this.
			Assert.Contains("Error:AF_FREQ_UNDISTINGUISHED", Codes(airfield));
			Assert.DoesNotContain("Error:AF_FREQ_UNDISTINGUISHED", Codes(airfield, "germany.airfields.xml"));

			airfield.RadioServices = new RadioStation[0];
			var runway = new Runway(800, 20, RunwaySurfaceType.Grass) { BaseIdentifier = "09", FarIdentifier = "28" };
			airfield.Runways = new[] { runway };
			// Runway ends must differ by 18. 09 would need 27, so 28 is rejected.
			Assert.Equal(new[] { "Error:AF_RUNWAY_BADIDENTS" }, Codes(airfield));
			// 36 wraps: 18 + 18 = 36.
			runway.BaseIdentifier = "18";
			runway.FarIdentifier = "36";
			Assert.Empty(Codes(airfield));
			runway.BaseEnd.ThresholdPosition = new EarthPosition(-1, 51.1);
			// Moving the base threshold away from the rest of the runway leaves the far end
			// reported as mismatched.
			Assert.Equal(new[] { "Error:AF_MAPPING_RUNWAYFAR" }, Codes(airfield));
		}

		[Fact]
		public void DisusedAirfieldsGetOnlyTheLocalIdentifierAndContactChecks()
		{
			var airfield = new Aerodrome("Old", new EarthPosition(-1, 51)) { TrafficType = AirfieldPrimaryTrafficType.Disused, Telephone = "x", LocalIdentifier = "OLD" };
			airfield.Runways = new[] { new Runway(800, 20, RunwaySurfaceType.Grass) { BaseIdentifier = "09", FarIdentifier = "28" } };
			// The runway's bad 09/28 identifiers go unreported: a disused airfield gets only the
			// local-identifier and contact errors.
			Assert.Equal(new[] { "Error:AF_DISUSEDLOCAL", "Error:AF_DISUSEDCONTACT" }, Codes(airfield));
		}

		/// <summary>
		/// Returns only the codes, without the message type, for a reporting point validated as
		/// part of a UK file.
		/// </summary>
		static string[] Codes(VisualReportingPoint point, AerodromeManager aerodromes = null)
		{
			var errors = new List<SopMessage>();
			VrpValidation.ValidateReportingPoint(point, aerodromes, ValidationEnvironment.AmendmentsTool, "uk.vrps.csv", errors);
			return errors.Select(e => e.Code).ToArray();
		}

		static VisualReportingPoint Point(string name, string identifier, string associated = "")
		{
			return new VisualReportingPoint(name, identifier, new EarthPosition(-1, 51), ReportingPointType.Named, WaypointFlags.None, associated);
		}

		[Fact]
		public void ReportingPointIdentifiersAndAssociatedAerodromesAreChecked()
		{
			Assert.Empty(Codes(Point("Stockbridge", "STO")));
			// A single letter or an all-capital name with no identifier is flagged as a name that
			// should be the identifier. A mixed-case name is not.
			Assert.Equal(new[] { "VRP_NAMESHOULDBEIDENT" }, Codes(Point("N", "")));
			Assert.Equal(new[] { "VRP_NAMESHOULDBEIDENT" }, Codes(Point("ABCDE", "")));
			Assert.Empty(Codes(Point("Abcde", "")));
			Assert.Equal(new[] { "VRP_INVALIDCHARSINIDENT" }, Codes(Point("Romsey", "RO-M")));

			var aerodromes = new AerodromeManager(null);
			aerodromes.AddPackage(new EntityPackage<Aerodrome>(new[] { new Aerodrome("Thruxton", new EarthPosition(-1.6, 51.2)) { IcaoEntity = IcaoEntity.GetIcaoEntity("EGHO") } }), false);
			// Associated aerodromes are looked up only when a manager is given.
			Assert.Empty(Codes(Point("Andover", "AND", "EGHX, Thruxton")));
			Assert.Empty(Codes(Point("Andover", "AND", "EGHO"), aerodromes));
			Assert.Equal(new[] { "VRP_AIRFIELDLOOKUPFAILED", "VRP_INVALIDASSOC" }, Codes(Point("Andover", "AND", "EGHX, Thruxton"), aerodromes));
		}
	}
}
