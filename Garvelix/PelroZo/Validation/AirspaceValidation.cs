/*
 * Checks one airspace entity against the transcription rules and appends each breach, as an error
 * or warning keyed by a code, to a shared message list. ValidateAirspace is the single entry
 * point. It runs the radio-format, vertical-limit and telephone checks on every airspace, and adds
 * aerodrome and radio lookups unless the file name contains "italy". It then dispatches on the
 * airspace type to a type-specific method, which calls small helpers that each reject one field
 * the type must leave empty. The file name also steers other rules: it sets the allowed identifier
 * characters and the AIP section, which decides whether an aerodrome identifier is required.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using Garvelix.Mapping;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using DataCreator;

namespace Garvelix.PelroZo.Validation
{
	internal static class AirspaceValidation
	{
		/// <summary>
		/// airfieldManager may be null, in which case both lookup checks return without a message.
		/// The list is only appended to, so one list can collect results for many entities.
		/// </summary>
		public static void ValidateAirspace(AirspaceEntity airspace, AerodromeManager airfieldManager, ValidationEnvironment environment, string filename, List<SopMessage> errors)
		{
			// Runs first because it may build the airspace's radio stations from RadioContact, and
			// the FIS check reached through the Mandatory case reads HasRadioStations afterwards.
			ValidateRadioCorrectlyFormed(airspace, errors);
			// File names containing "italy", in any case, skip both aerodrome-backed lookups, here
			// and further down.
			if (filename.IndexOf("italy", StringComparison.InvariantCultureIgnoreCase) == -1)
				ValidateRadioLookup(airspace, airfieldManager, errors);
			ValidateVerticalGeometry(airspace, errors);
			// Only the types listed get type-specific checks; any other type passes straight
			// through.
			switch (airspace.Type)
			{
				case AirspaceType.FIR:
					ValidateFir(airspace, errors);
					break;
				case AirspaceType.Mandatory:
					ValidateRadioService(airspace, errors);
					break;
				case AirspaceType.CTR:
				case AirspaceType.CTA:
					ValidateControlled(airspace, errors);
					break;
				case AirspaceType.Danger:
				case AirspaceType.Restricted:
				case AirspaceType.Prohibited:
					ValidateDangerRestrictedProhibited(airspace, filename, errors);
					break;
				case AirspaceType.Sporting:
					ValidateSporting(airspace, filename, errors);
					break;
				case AirspaceType.Other:
					// Trim makes a subtype made only of spaces count as missing.
					if (airspace.SubType.Trim().Length == 0)
						errors.Add(SopMessage.Error("AS_OTHERMUSTHAVESUBTYPE", "Subtype is missing", "Airspace of type Other must have its Subtype explicitly defined.", airspace));
					break;
			}
			ValidateUnnecessaryTelephone(airspace, errors);
			if (filename.IndexOf("italy", StringComparison.InvariantCultureIgnoreCase) == -1)
				ValidateAirfieldLookup(airspace, airfieldManager, errors);
			// sectionName comes back as "AD" or "ENR" from the file name, or null when neither
			// marker is found; the section number is not used here.
			string aipSection, aipSectionNumber;
			SopValidation.GetAipSectionFromFilename(filename, out aipSection, out aipSectionNumber);
			// Transcriptions of AD sections must carry the aerodrome's ICAO identifier, except for
			// file names containing "serbia.vfr" or "greece.ad1.6".
			if (aipSection == "AD" && filename.IndexOf("serbia.vfr", StringComparison.InvariantCultureIgnoreCase) == -1 && filename.IndexOf("greece.ad1.6", StringComparison.InvariantCultureIgnoreCase) == -1 &&
				!IcaoEntity.IsValidIdentifier(airspace.Identifier))
			{
				errors.Add(SopMessage.Error("AS_ADSECTION_IDMISSING", "Airfield ICAO identifier missing", "Airspace in a transcription of an AD file must have the ICAO identifier of the aerodrome it's defined in.", airspace));
			}

		}

		/// <summary>
		/// Only a subtype of exactly "FIS" is checked, case-sensitively; its stations may have been
		/// built earlier by ValidateRadioCorrectlyFormed.
		/// </summary>
		private static void ValidateRadioService(AirspaceEntity airspace, List<SopMessage> errors)
		{
			if (airspace.SubType == "FIS" && airspace.HasRadioStations == false)
				errors.Add(SopMessage.Error("AS_RADIO_FISRADIOMISSING", "Radio callsign and frequency missing", "Flight Information Services always need their full callsign and frequency specified.", airspace));
		}

		private static void ValidateDangerRestrictedProhibited(AirspaceEntity airspace, string filename, List<SopMessage> errors)
		{
			bool ident_needed = true;
			// The identifier is not demanded when the running data provider is a NOTAM or plate
			// depiction provider.
			if (Program.DataProvider is NotamDepictionDataProvider || Program.DataProvider is PlateDepictionDataProvider)
				ident_needed = false;
			// A missing identifier is accepted whenever a subtype is given.
			if (airspace.Identifier.Trim().Length == 0 && airspace.SubType.Length == 0 && ident_needed)
				errors.Add(SopMessage.Error("AS_DRP_IDENT", "Identifier is missing", "Airspace of type " + airspace.Type.ToString() + " must have its identifier specified.", airspace));
			// The format and class checks run whether or not an identifier was required.
			ValidateIdentifierCorrectlyFormed(airspace, filename, errors);
			ValidateUnnecessaryClassForType(airspace, errors);
		}

		private static void ValidateControlled(AirspaceEntity airspace, List<SopMessage> errors)
		{
			// Unrecognised subtypes only warn, so SopValidation.TrimWarnings can drop them; the
			// match against CTR, TMA and CTA is exact and case-sensitive.
			if (airspace.SubType.Length != 0 && Array.IndexOf(RecognisedControlledSubtypes, airspace.SubType) == -1)
				errors.Add(SopMessage.Warning("AS_CONT_SUBTYPE", "Subtype \"" + airspace.SubType + "\" is not a recognised subtype for controlled airspace", "This may be ok in rare circumstances but PelroZo may not be able to properly colour it on the map.", airspace));
			// Only Unclassified and G are rejected; every other classification value passes.
			if (airspace.Classification == AirspaceClassification.Unclassified || airspace.Classification == AirspaceClassification.G)
				errors.Add(SopMessage.Error("AS_CONT_CLASS", "Invalid classification " + airspace.Classification.ToString() + " for controlled airspace", "Controlled airspace must have a classification from A-F.", airspace));

		}

		/// <summary>
		/// An FIR needs its ICAO identifier and must leave subtype, class, activity, radio and
		/// notes empty; each breach adds its own message.
		/// </summary>
		private static void ValidateFir(AirspaceEntity airspace, List<SopMessage> errors)
		{
			if (airspace.SubType.Length != 0)
				errors.Add(SopMessage.Error("AS_FIR_SUBTYPE", "Subtype is not valid", "Flight Information Regions cannot have a subtype.", airspace));
			if (IcaoEntity.IsValidIdentifier(airspace.Identifier) == false)
				errors.Add(SopMessage.Error("AS_FIR_IDENTIFIER", "Identifier is not valid", "Flight Information Regions must have their ICAO identifier as their identifier.", airspace));
			ValidateUnnecessaryClassForType(airspace, errors);
			ValidateUnnecessaryActivityForType(airspace, errors);
			ValidateUnnecessaryRadioForType(airspace, errors);
			ValidateUnnecessaryNotesForType(airspace, errors);
		}

		/// <summary>
		/// Base and top are checked separately, and within each only the first matching branch
		/// reports. For example, a base given as two Height values fails as same type, not as
		/// height-first. The surface/sea-level pair test applies to the base only.
		/// </summary>
		private static void ValidateVerticalGeometry(AirspaceEntity airspace, List<SopMessage> errors)
		{
			if (airspace.VerticalGeometry.BottomMax != VerticalPosition.Invalid && airspace.VerticalGeometry.BottomMax.Type == airspace.VerticalGeometry.Bottom.Type)
				errors.Add(SopMessage.Error("AS_VG_BOTTOMSAMETYPE", "The two base levels are of the same type", "The second one must be of a different type to the first one, and is normally a value AGL.", airspace));
			else if (airspace.VerticalGeometry.BottomMax != VerticalPosition.Invalid && airspace.VerticalGeometry.Bottom.Type == VerticalPositionType.Height)
				errors.Add(SopMessage.Error("AS_VG_BOTTOMHEIGHTSECOND", "Height specified as first bottom level", "When there are two base levels specified, the second one must be the height above terrain.", airspace));
			else if ((airspace.VerticalGeometry.Bottom == VerticalPosition.Surface && airspace.VerticalGeometry.BottomMax == VerticalPosition.SeaLevel) ||
				(airspace.VerticalGeometry.Bottom == VerticalPosition.SeaLevel && airspace.VerticalGeometry.BottomMax == VerticalPosition.Surface))
				errors.Add(SopMessage.Error("AS_VG_BOTTOMMLS", "Base level maximum should not be specified", "Sea level or surface, whichever is higher, just means surface.", airspace));
			if (airspace.VerticalGeometry.TopMax != VerticalPosition.Invalid && airspace.VerticalGeometry.TopMax.Type == airspace.VerticalGeometry.Top.Type)
				errors.Add(SopMessage.Error("AS_VG_TOPSAMETYPE", "The two top levels are of the same type", "The second one must be of a different type to the first one, and is normally a value AGL.", airspace));
			else if (airspace.VerticalGeometry.TopMax != VerticalPosition.Invalid && airspace.VerticalGeometry.Top.Type == VerticalPositionType.Height)
				errors.Add(SopMessage.Error("AS_VG_TOPHEIGHTSECOND", "Height specified as first top level", "When there are two top levels specified, the second one must be the height above terrain.", airspace));
		}

		/// <summary>
		/// Only identifiers that are valid ICAO codes with four leading letters are looked up, so
		/// codes containing a digit are skipped. FIR and Mandatory airspace are not looked up at
		/// all.
		/// </summary>
		private static void ValidateAirfieldLookup(AirspaceEntity airspace, AerodromeManager airfieldManager, List<SopMessage> errors)
		{
			if (airfieldManager == null)
				return;
			if (airspace.Type == AirspaceType.FIR || airspace.Type == AirspaceType.Mandatory)
				return;
			if (IcaoEntity.IsValidIdentifier(airspace.Identifier) == false)
				return;
			if (!char.IsLetter(airspace.Identifier, 0) || !char.IsLetter(airspace.Identifier, 1) || !char.IsLetter(airspace.Identifier, 2) || !char.IsLetter(airspace.Identifier, 3))
				return;
			IcaoEntity icao = IcaoEntity.GetIcaoEntity(airspace.Identifier);
			Aerodrome a = airfieldManager.FindByIcao(icao);
			if (a == null)
				errors.Add(SopMessage.Error("AS_IDENTIFIER_ICAONOTFOUND", "Airfield " + icao.Identifier + " was not found", "The airfield is being referenced in the Airspace Identifier attribute.", airspace));

		}

		/// <summary>
		/// Handles only a RadioContact in the lookup form recognised by IsRadioStationLookup, which
		/// also yields the ICAO code and callsign quoted in the messages.
		/// </summary>
		private static void ValidateRadioLookup(AirspaceEntity airspace, AerodromeManager airfieldManager, List<SopMessage> errors)
		{
			if (airfieldManager == null)
				return;
			if (airspace.RadioContact.Length == 0)
				return;
			IcaoEntity icao;
			string callsign;
			if (AirspaceManager.IsRadioStationLookup(airspace.RadioContact, out icao, out callsign) == false)
				return;
			// The fresh list passed in is not kept; only the returned result is used here.
			AirspaceEntity.RadioServiceLookupResult result = airspace.PopulateRadioService(airfieldManager, new List<RadioStation>());
			// A location that is not on the map is accepted silently, and results other than the
			// two cases below add nothing.
			if (result == AirspaceEntity.RadioServiceLookupResult.LocationNotOnMap)
				return;
			switch (result)
			{
				case AirspaceEntity.RadioServiceLookupResult.LocationNotFound:
					errors.Add(SopMessage.Error("AS_RADIO_LOOKUPAIRFIELD", "Airfield " + icao.Identifier + " in radio lookup not found", "Check that the airfield is correctly defined in our data.", airspace));
					break;
				case AirspaceEntity.RadioServiceLookupResult.ServiceNotFound:
					errors.Add(SopMessage.Error("AS_RADIO_LOOKUPSERVICE", "Airfield " + icao.Identifier + " does not offer \"" + callsign + "\" service", "Check that the airfield has an \"" + callsign + "\" service defined in its frequencies.", airspace));
					break;
			}
		}

		/// <summary>
		/// Checks radio contact typed as free text; lookup-form contacts return early and are left
		/// to ValidateRadioLookup.
		/// </summary>
		private static void ValidateRadioCorrectlyFormed(AirspaceEntity airspace, List<SopMessage> errors)
		{
			if (airspace.RadioContact.Trim().Length == 0)
				return;
			IcaoEntity icao;
			string callsign;
			if (AirspaceManager.IsRadioStationLookup(airspace.RadioContact, out icao, out callsign))
				return;
			// Parses RadioContact into the airspace's stations; if HasRadioStations is still false
			// afterwards, the text is reported as badly formed.
			airspace.CreateDefaultRadioStationFromRadioContact();
			if (airspace.HasRadioStations == false)
			{
				errors.Add(SopMessage.Error("AS_RADIONULL", "The radio information for this airspace is not properly defined.", "Normally you specify a callsign followed by a frequency, for example \"London Approach 123.450\".", airspace));
				return;
			}
			// Stops at the first offending word, so at most one case or abbreviation message is
			// added per airspace. Words not starting with a letter, such as frequencies, are
			// skipped.
			foreach (RadioStation r in airspace.RadioStations)
			{
				foreach (var w in r.Callsign.Split(' '))
				{
					if (w.Length > 0 && char.IsLetter(w, 0))
					{
						// Case is tested before abbreviations. "London APP" fails as
						// all-uppercase, so the abbreviation branch is reached only for mixed case
						// such as "London Twr". A one-letter word like "A" counts as
						// all-uppercase.
						if (w == w.ToUpper())
						{
							errors.Add(SopMessage.Error("AS_RADIOCASE", "All-uppercase word found in callsign \"" + r.Callsign + "\"", "If the AIP has given all-uppercase information, convert it to Proper Case.", airspace));
							return;
						}
						else if (w == w.ToLower())
						{
							errors.Add(SopMessage.Error("AS_RADIOCASE", "All-lowercase word found in callsign \"" + r.Callsign + "\"", "If the AIP has given all-lowercase information, convert it to Proper Case.", airspace));
							return;
						}
						else if (StringComparer.InvariantCultureIgnoreCase.Compare(w, "APP") == 0 || StringComparer.InvariantCultureIgnoreCase.Compare(w, "TWR") == 0 || StringComparer.InvariantCultureIgnoreCase.Compare(w, "GND") == 0 ||
							StringComparer.InvariantCultureIgnoreCase.Compare(w, "RAD") == 0 || StringComparer.InvariantCultureIgnoreCase.Compare(w, "ACC") == 0)
						{
							errors.Add(SopMessage.Error("AS_RADIONEEDSEXPANDING", "Abbreviation \"" + w + "\" needs to be expanded in \"" + r.Callsign + "\"", "APP needs to be Approach, TWR needs to be Tower, etc.", airspace));
							return;
						}
					}
				}
			}


		}

		/// <summary>
		/// Letters, digits and '/' are allowed everywhere, and names starting with "france" also
		/// allow '-' and '.'. For example, "EG-R101" passes in such a file but fails elsewhere.
		/// This test uses StartsWith, while the other country tests search anywhere in the name.
		/// </summary>
		private static void ValidateIdentifierCorrectlyFormed(AirspaceEntity airspace, string filename, List<SopMessage> errors)
		{
			List<char> allowedChars = new List<char>(new char[] { '/' });
			if (filename.StartsWith("france", StringComparison.InvariantCultureIgnoreCase))
				allowedChars.AddRange(new char[] { '-', '.' });
			if (airspace.Identifier.Length != 0)
			{
				// The country-code test needs at least two characters, so a one-character
				// identifier only gets the character check.
				if (airspace.Identifier.Length >= 2 && !(char.IsLetter(airspace.Identifier, 0) && char.IsLetter(airspace.Identifier, 1)))
					errors.Add(SopMessage.Error("AS_IDENTIFIERCOUNTRY", "Identifier must begin with ICAO country code", "For example EG for United Kingdom", airspace));
				// found only records that some bad character exists, so one message is added
				// however many bad characters there are.
				bool found = false;
				for (int n = 0; n < airspace.Identifier.Length; n++)
				{
					if (!char.IsLetterOrDigit(airspace.Identifier, n))
						if (!allowedChars.Contains(airspace.Identifier[n]))
							found = true;
				}
				if (found)
					errors.Add(SopMessage.Error("AS_IDENTIFIERCHARS", "Invalid characters in Identifier", "Identifiers can only contain letters and digits", airspace));
			}
		}

		private static void ValidateUnnecessaryTelephone(AirspaceEntity airspace, List<SopMessage> errors)
		{
			// Any non-empty phone text warns, whatever the airspace type.
			if (airspace.PhoneContact.Length != 0)
				errors.Add(SopMessage.Warning("AS_UNNECESSARYTEL", "Specifying telephone contact is not valid for " + airspace.Type.ToString(), "We are phasing out the maintenance of telephone data for airspace in PelroZo.", airspace));
		}

		private static void ValidateSporting(AirspaceEntity airspace, string filename, List<SopMessage> errors)
		{
			// Subtypes outside GetSportingSubtypes only warn, and "Glider Activity" is accepted in
			// addition to that list.
			if (airspace.SubType.Length != 0 && Array.IndexOf(GetSportingSubtypes(filename), airspace.SubType) == -1 &&
				airspace.SubType != "Glider Activity")
				errors.Add(SopMessage.Warning("AS_SPORT_SUBTYPE", "Subtype \"" + airspace.SubType + "\" is not a recognised subtype for sporting airspace", "This is ok in rare circumstances as long as it's depicted on the ICAO chart and the subtype makes it clear the nature of the activity.", airspace));
			// Winch launching needs a circle geometry with a Radius of at most 3.0 and a top that
			// is not Unlimited.
			if (airspace.SubType == "Glider Winch Launching")
			{
				CircleGeometry c = airspace.Geometry as CircleGeometry;
				if (c == null)
					errors.Add(SopMessage.Error("AS_SPORT_WINCHGEOMETRYCIRCLE", "Geometry is not a circle", "If the AIP gives something else, question whether it really means a winch launching site.", airspace));
				else if (c.Radius > 3.0)
					errors.Add(SopMessage.Error("AS_SPORT_WINCHGEOMETRYCIRCLETOOBIG", "Circle is too large", "A winch launching hazard area cannot possibly be " + FormattingOptions.Default.FormatDistance(c.Radius) + " radius given the nature of the hazard.", airspace));

				if (airspace.VerticalGeometry.Top == VerticalPosition.Unlimited)
					errors.Add(SopMessage.Error("AS_SPORT_WINCHVU", "Winch launching cannot be unlimited", "If an upper limit is not specified use 3000 AGL.", airspace));
			}
			// The three base tests below share the code AS_SPORT_SURFACE but differ in severity:
			// winch and parachute breaches are errors, hang-gliding and paragliding breaches only
			// warnings. Each compares Bottom.Value alone, without its type.
			if (airspace.SubType == "Glider Winch Launching")
			{
				if (airspace.VerticalGeometry.Bottom.Value > 0)
					errors.Add(SopMessage.Error("AS_SPORT_SURFACE", "Winch launching must start at surface", "Winches are always on airfields so these areas must have their base levels specified appropriately.", airspace));
			}
			if (airspace.IsHangGliding() || airspace.IsParaGliding())
			{
				if (airspace.VerticalGeometry.Bottom.Value > 0)
					errors.Add(SopMessage.Warning("AS_SPORT_SURFACE", "Paragliding and Hang-Gliding should start at surface", "It would be unusual for a paragliding or hang-gliding zone not to start at surface level.", airspace));
			}

			if (airspace.IsParachuteDropzone())
			{
				if (airspace.VerticalGeometry.Bottom.Value > 0)
					errors.Add(SopMessage.Error("AS_SPORT_SURFACE", "Should start at surface", "It does not make sense to have a parachuting area that doesn't start at the surface.", airspace));
			}

			// Sporting airspace must carry no class and no radio contact.
			ValidateUnnecessaryClassForType(airspace, errors);
			ValidateUnnecessaryRadioForType(airspace, errors);
		}

		private static void ValidateUnnecessaryNotesForType(AirspaceEntity airspace, List<SopMessage> errors)
		{
			// Trims first, as the radio helper does, so notes of only whitespace pass.
			if (airspace.Notes.Trim().Length != 0)
				errors.Add(SopMessage.Error("AS_UNNECESSARYNOTES", "Specifying notes is not valid for " + airspace.Type.ToString(), "There should not be a need for notes to be specified.", airspace));
		}

		private static void ValidateUnnecessaryActivityForType(AirspaceEntity airspace, List<SopMessage> errors)
		{
			// Any activity other than Unknown counts as specified.
			if (airspace.Active != AirspaceActive.Unknown)
				errors.Add(SopMessage.Error("AS_UNNECESSARYACTIVITY", "Specifying activity is not valid for " + airspace.Type.ToString(), "There should not be a need for activity to be specified.", airspace));
		}

		private static void ValidateUnnecessaryRadioForType(AirspaceEntity airspace, List<SopMessage> errors)
		{
			if (airspace.RadioContact.Trim().Length != 0)
				errors.Add(SopMessage.Error("AS_UNNECESSARYRADIO", "Specifying radio contact is not valid for " + airspace.Type.ToString(), "It is our policy not to maintain this data in PelroZo even if the AIP gives it.", airspace));
		}

		private static void ValidateUnnecessaryClassForType(AirspaceEntity airspace, List<SopMessage> errors)
		{
			// Any classification other than Unclassified is reported, G included.
			if (airspace.Classification != AirspaceClassification.Unclassified)
				errors.Add(SopMessage.Error("AS_UNNECESSARYCLASS", "Specifying a class is not valid for " + airspace.Type.ToString(), "If the AIP gives one, it is probably just a reminder that it sits within controlled airspace defined elsewhere.", airspace));
		}

		private static void ValidateUnnecessaryIdentifierForType(AirspaceEntity airspace, List<SopMessage> errors)
		{
			if (airspace.Identifier.Trim().Length != 0)
				errors.Add(SopMessage.Error("AS_UNNECESSARYIDENTIFIER", "An Identifier should not be specified for " + airspace.Type.ToString() + " areas", "If the AIP gives one, either do not include it or include it as our private note.", airspace));
		}

		/// <summary>
		/// Builds a new array on each call, so callers may change the result freely; file names
		/// containing "italy" add "ULM Area".
		/// </summary>
		public static string[] GetSportingSubtypes(string filename)
		{
			string[] subtypes = new string[] {"Glider Winch Launching", "Parachute Dropzone", "Hang-Gliding", "Paragliding", "Aerobatics", "Balloon Launching", "Model Aircraft Flying"};
			if (filename.IndexOf("italy", StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				return new List<string>(subtypes) { "ULM Area" }.ToArray();
			}
			return subtypes;
		}

		/// <summary>
		/// A new array is built on each read, so callers cannot change the recognised list.
		/// </summary>
		public static string[] RecognisedControlledSubtypes { get { return new string[] { "CTR", "TMA", "CTA" }; } }
	}
}
