/*
 * Checks one aerodrome record and appends errors and warnings to a caller-supplied list instead of
 * throwing, except for an unrecognised mapped entity. Disused airfields are checked only for a
 * local identifier and contact details, which must both be absent. Other airfields get format
 * checks on each website, email and telephone contact, followed by frequency, runway, circuit and
 * entity-distance checks in that order. A filename containing "germany" in any case skips the
 * frequency checks and the check for letters in telephone numbers. No message is ever removed from
 * the list, so several checks can report on the same airfield.
 */
using Garvelix.Aviation;
using Garvelix.Mapping;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Garvelix.PelroZo.Validation;

static class AirfieldValidation
{
	/// <summary>
	/// Trim and Length are called directly on LocalIdentifier, Telephone, Url and Email, so these
	/// must not be null.
	/// </summary>
	public static void ValidateAirfield(Aerodrome airfield, ValidationEnvironment environment, string filename, List<SopMessage> errors)
	{
		// Catch all block for disused airfields
		if (airfield.TrafficType == AirfieldPrimaryTrafficType.Disused)
		{
			if (airfield.LocalIdentifier.Trim().Length != 0)
			{
				errors.Add(SopMessage.Error("AF_DISUSEDLOCAL", "Local identifier should not be specified on disused airfields",
					"Only name, position and elevation are valid for disused airfields.", airfield));
			}
			if (airfield.Telephone.Trim().Length != 0 || airfield.Url.Trim().Length != 0 || airfield.Email.Trim().Length != 0)
			{
				errors.Add(SopMessage.Error("AF_DISUSEDCONTACT", "Contact methods should not be specified on disused airfields",
					"Only name, position and elevation are valid for disused airfields.", airfield));
			}

			return;
		}

		bool isGermany = filename.IndexOf("germany", StringComparison.InvariantCultureIgnoreCase) != -1;

		var contacts = AirfieldContact.ParseContactList(airfield.Url);
		foreach (var contact in contacts)
		{
			if (!Regex.IsMatch(contact.Contact, @"^(https?|ftp)://[^\s/$.?#].[^\s]*$"))
			{
				errors.Add(SopMessage.Error("AF_URL_FORMAT", $"Incorrectly formatted website \"{contact.Contact}\"",
					"Ensure the URL is correctly formatted including the http prefix.", airfield));
			}
		}

		contacts = AirfieldContact.ParseContactList(airfield.Email);
		foreach (var contact in contacts)
		{
			if (!Regex.IsMatch(contact.Contact, @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,}$", RegexOptions.IgnoreCase))
			{
				errors.Add(SopMessage.Error("AF_EMAIL_FORMAT", $"Incorrectly formatted email \"{contact.Contact}\"",
					"Ensure the email address is correctly formatted.", airfield));
			}
		}

		contacts = AirfieldContact.ParseContactList(airfield.Telephone);
		foreach (var contact in contacts)
		{
			// Under 10 characters gives a warning and over 20 gives an error. "+44 1234 567890"
			// has 15 characters and passes both checks.
			if (contact.Contact.Length < 10)
				errors.Add(SopMessage.Warning("AF_TEL_LENGTH", $"The telephone number \"{contact.Contact}\" entered is very short",
					"Ensure we have the full telephone number including country code.", airfield));

			if (!contact.Contact.StartsWith("+"))
				errors.Add(SopMessage.Error("AF_TEL_SHOULDBEINTERNATIONAL", $"The telephone number \"{contact.Contact}\" does not begin with a +",
					"All telephone numbers should be in international format, starting with a + then the country code then the telephone number.", airfield));

			if (contact.Contact.Length > 20)
				errors.Add(SopMessage.Error("AF_TEL_LENGTHLONG", $"The telephone number \"{contact.Contact}\" is suspiciously long",
					"Check this is not actually two telephone numbers that need to be separated with a comma.", airfield));

			if (!isGermany)
			{
				bool hasLetters = false;
				foreach (var letter in contact.Contact)
				{
					if (char.IsLetter(letter))
						hasLetters = true;
				}
				if (hasLetters)
				{
					errors.Add(SopMessage.Error("AF_TEL_FORMAT", $"Incorrectly formatted telephone number \"{contact.Contact}\"",
						"Ensure the telephone number is correctly formatted.", airfield));
				}
			}
		}

		// Length is used here rather than Trim, so a whitespace-only value counts as a contact.
		// The warning is raised only in the Production environment.
		if (airfield.Telephone.Length == 0 && airfield.Url.Length == 0 && airfield.Email.Length == 0 && environment == ValidationEnvironment.Production)
			errors.Add(SopMessage.Warning("AF_NOCONTACT", "No contact details provided",
				"Our policy is to only include airfields in our data if the user is able to contact them.", airfield));

		if (!isGermany)
			ValidateFrequencies(airfield, errors);

		ValidateRunways(airfield, filename, errors);

		ValidateCircuits(airfield, errors);

		ValidateMispositionedGeometryEntities(airfield, errors);
	}

	/// <summary>
	/// Spot entities are flagged at a distance of 3 or more, noise-sensitive areas when any point
	/// is beyond 3, and runway thresholds beyond 4, in the units returned by CalculateDistance. An
	/// entity of any other type throws NotSupportedException and stops the rest of the validation.
	/// </summary>
	static void ValidateMispositionedGeometryEntities(Aerodrome airfield, List<SopMessage> errors)
	{
		foreach (var entity in airfield.MappedEntities)
		{
			var spotEntity = entity as AirfieldSpotEntity;
			var geometryEntity = entity as AirfieldDetail2D;

			if (spotEntity != null)
			{
				var distance = GreatCircle.CalculateDistance(airfield.Position, spotEntity.Position);
				if (distance >= 3)
				{
					errors.Add(SopMessage.Error("AF_MAPPING_SPOTFAR",
						$"A spot entity \"{spotEntity.GetType().Name}\" is {FormattingOptions.Default.FormatDistance(GreatCircle.CalculateDistance(airfield.Position, spotEntity.Position))} away from the airfield position",
						"This is usually an indicator that a coordinate has been incorrectly typed.", airfield));
				}
			}
			else if (geometryEntity != null)
			{
				if (geometryEntity.Type == AirfieldDetail2DType.NoiseSensitiveArea)
				{
					foreach (var position in geometryEntity.Geometry.GetPointsUnfiltered())
					{
						var distance = GreatCircle.CalculateDistance(position, airfield.Position);
						if (distance > 3)
						{
							errors.Add(SopMessage.Error("AF_MAPPING_NSAFAR",
								$"A noise-sensitive area for \"{airfield.FriendlyNameAndIdentifier}\" is {FormattingOptions.Default.FormatDistance(GreatCircle.CalculateDistance(airfield.Position, position))} away from the airfield position",
								$"Our policy is not to establish noise-sensitive areas that extend more than {FormattingOptions.Default.FormatDistance(3)} from the airfield.", airfield));
							// Only the first distant point is reported, giving one message per
							// noise-sensitive area.
							break;
						}
					}
				}
			}
			else
				throw new NotSupportedException();
		}

		foreach (var runwayEnd in airfield.RunwayEnds)
		{
			// Thresholds without a known position are skipped.
			if (runwayEnd.ThresholdPosition != EarthPosition.Unknown)
			{
				var distance = GreatCircle.CalculateDistance(airfield.Position, runwayEnd.ThresholdPosition);
				if (distance > 4.0)
				{
					errors.Add(SopMessage.Error("AF_MAPPING_RUNWAYFAR",
						$"The threshold for runway {runwayEnd.Identifier} is {FormattingOptions.Default.FormatDistance(GreatCircle.CalculateDistance(airfield.Position, runwayEnd.ThresholdPosition))} away from the airfield position",
						"This is usually an indicator that a coordinate has been incorrectly typed.", airfield));
				}
			}
		}
	}

	static void ValidateFrequencies(Aerodrome airfield, List<SopMessage> errors)
	{
		if (Aerodrome.HasDuplicateFrequencies(airfield.RadioServices, out var dupe))
		{
			errors.Add(SopMessage.Error("AF_FREQ_DUPLICATE", $"Frequency {dupe.Callsign} is duplicated",
				"Ensure all frequencies have distinct callsigns and frequencies.", airfield));
		}

		if (HasUndistinguishedFrequencies(airfield.RadioServices, out var undist))
		{
			if (undist.Designation == "ATIS")
				errors.Add(SopMessage.Error("AF_FREQ_UNDISTINGUISHED", $"Multiple ATIS Frequencies need Qualifier",
				"Callsign is ignored for ATIS services so Qualifier must be set, for example one might be \"Arrivals\" and the other \"Departures\".", airfield));
			else
				errors.Add(SopMessage.Error("AF_FREQ_UNDISTINGUISHED", $"Service {undist.Callsign} has Multiple Unqualified Frequencies",
				$"You must set Qualifier for these frequencies so our users know which one to call.", airfield));
		}
	}

	/// <summary>
	/// Compares every pair i &lt; j. Two stations clash when both designation and qualifier are
	/// equal and either the callsigns match ignoring case or the designation is ATIS, so two ATIS
	/// entries with the same qualifier clash whatever their callsigns. The first station of the
	/// first clashing pair is returned.
	/// </summary>
	public static bool HasUndistinguishedFrequencies(IList<RadioStation> frequencies, out RadioStation r)
	{
		for (int i = 0; i < frequencies.Count; i++)
		{
			var left = frequencies[i];
			for (int j = i + 1; j < frequencies.Count; j++)
			{
				var right = frequencies[j];

				if (left.Designation == "ATIS" || StringComparer.InvariantCultureIgnoreCase.Compare(left.Callsign, right.Callsign) == 0)
				{
					if (left.Designation == right.Designation &&
						left.Qualifier == right.Qualifier)
					{
						r = left;
						return true;
					}
				}
			}
		}

		r = null;
		return false;
	}

	static void ValidateRunways(Aerodrome airfield, string filename, List<SopMessage> errors)
	{
		// Every ordered pair is compared, so each duplicate pair is met twice; the seen list keeps
		// this to one warning per identifier. Ends with equal identifiers but different surface
		// types are not reported.
		var seenDuplicateRunwayEnds = new List<string>();
		foreach (var left in airfield.RunwayEnds)
			foreach (var right in airfield.RunwayEnds)
				if (left.Identifier == right.Identifier &&
					left != right &&
					left.Runway.SurfaceType == right.Runway.SurfaceType &&
					!seenDuplicateRunwayEnds.Contains(left.Identifier))
				{
					seenDuplicateRunwayEnds.Add(left.Identifier);
					errors.Add(SopMessage.Warning("AF_RUNWAY_DUPLICATE", $"Runway {left.Identifier} is duplicated",
						"Ensure all runways have distinct identifiers.", airfield));
				}

		foreach (var runway in airfield.Runways)
		{
			// Only the first two characters are parsed. Base "09L" gives 9, so the far end must
			// start with 27. Base 18 expects 36, which is left as is, while base 20 gives 38 and
			// wraps to 2.
			if (runway.BaseIdentifier.Length >= 2 && runway.FarIdentifier.Length >= 2 &&
				int.TryParse(runway.BaseIdentifier[0..2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int base1) &&
				int.TryParse(runway.FarIdentifier[0..2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int base2))
			{
				var expectedFarBase = base1 + 18;
				if (expectedFarBase > 36)
					expectedFarBase -= 36;
				if (expectedFarBase != base2)
				{
					errors.Add(SopMessage.Error("AF_RUNWAY_BADIDENTS", $"Runway {runway.Identifier} has mismatching identifiers",
						"Ensure the identifier for the far end is the opposite number to the identifier for the base end.", airfield));
				}
			}
		}

		foreach (var runwayEnd in airfield.RunwayEnds)
		{
			// A NaN bearing is the signal used here that the identifier could not be turned into a
			// heading.
			if (double.IsNaN(runwayEnd.GetTrueBearing()))
			{
				errors.Add(SopMessage.Error("AF_RUNWAY_BADIDENTIFIER", $"Runway {runwayEnd.Identifier} does not appear to have a normal identifier",
					"The identifier should be two digits, then optionally one or more letters.", airfield));
			}
		}

		foreach (var entity in airfield.MappedEntities)
		{
			// Traffic guidance with an empty runway identifier is not tied to a runway and is
			// skipped.
			if (entity is AirfieldTrafficGuidance tg &&
				tg.RunwayIdentifier.Length != 0 &&
				AirfieldTrafficGuidance.FindRunway(airfield.Runways, tg.RunwayIdentifier) == null)
			{
				errors.Add(SopMessage.Error("AF_TG_RUNWAYNOTFOUND", $"Runway {tg.RunwayIdentifier} specified in traffic guidance not found",
					"Perhaps the runway identifier has recently been changed leaving the traffic guidance pointing to a missing runway.", airfield));
			}
		}
	}

	/// <summary>
	/// For each runway end, both circuit directions are checked for duplicates first. Then the
	/// heading of each full lateral circuit is checked, but only where the end has a bearing.
	/// </summary>
	public static void ValidateCircuits(Aerodrome airfield, List<SopMessage> errors)
	{
		foreach (var runwayEnd in airfield.RunwayEnds)
		{
			ValidateCircuits(airfield, runwayEnd, CircuitDirection.Left, errors);
			ValidateCircuits(airfield, runwayEnd, CircuitDirection.Right, errors);

			if (!float.IsNaN(runwayEnd.TrueBearing))
			{
				var lateralCircuits = new List<AirfieldTrafficGuidance>(AirfieldTrafficGuidance.GetLateralCircuitsForRunway(airfield, runwayEnd, false));
				foreach (var lateralCircuit in lateralCircuits)
				{
					// StartsWith lets an end "09" also match circuits for "09L". The heading from
					// the first to the second circuit point must be within 75 of the runway
					// bearing, as passed to AreAnglesClose, and the circuit needs at least two
					// points.
					if (lateralCircuit.RunwayIdentifier.StartsWith(runwayEnd.Identifier) && lateralCircuit.IsFullCircuit(runwayEnd.Runway))
					{
						var positions = lateralCircuit.Geometry.GetPointsUnfiltered();
						var circuitHeading = GreatCircle.CalculateHeading(positions[0], positions[1]);

						if (!BearingUtilities.AreAnglesClose(runwayEnd.TrueBearing, circuitHeading, 75))
						{
							errors.Add(SopMessage.Error("AF_CIRCUITS_WRONGDIRECTION", $"Runway {runwayEnd.Identifier} circuit is projecting in the wrong direction",
								"The circuit needs to be drawn projecting in the correct direction.", airfield));
						}
					}
				}
			}
		}

		// The flags are collected over all lateral circuits of the airfield, so a single mixed
		// airfield gives one warning.
		var seenSpecificTrafficType = false;
		var seenUnspecificTrafficType = false;
		foreach (var circuit in AirfieldTrafficGuidance.GetLateralCircuits(airfield, true))
			foreach (var level in circuit.TrafficLevels)
				if (level.Traffic == AirfieldTrafficGuidanceTrafficType.Unspecified)
					seenUnspecificTrafficType = true;
				else
					seenSpecificTrafficType = true;

		if (seenSpecificTrafficType && seenUnspecificTrafficType)
			errors.Add(SopMessage.Warning("AF_CIRCUITS_SPECIFICUNSPECIFIC", "There is a mix of circuits with specific traffic types and unspecific traffic types.",
				"If you are specifying a traffic type for any circuit, you should specify traffic types for all of them.", airfield));
	}

	/// <summary>
	/// Fewer than two full circuits means there is nothing to compare. Each pair of circuits is
	/// compared level by level, and the first shared traffic type where either circuit lacks notes
	/// adds one warning and returns, so there is at most one warning per runway end and direction.
	/// Pairs that both have notes are accepted.
	/// </summary>
	static void ValidateCircuits(Aerodrome airfield, RunwayEnd runwayEnd, CircuitDirection direction, List<SopMessage> errors)
	{
		var circuitsThisEnd = new List<AirfieldTrafficGuidance>(AirfieldTrafficGuidance.GetFullCircuits(airfield, runwayEnd, direction));
		if (circuitsThisEnd.Count < 2)
			return;

		for (int i = 0; i < circuitsThisEnd.Count - 1; i++)
		{
			var circuitL = circuitsThisEnd[i];
			foreach (var levelL in circuitL.TrafficLevels)
			{
				for (int j = i + 1; j < circuitsThisEnd.Count; j++)
				{
					var circuitR = circuitsThisEnd[j];
					foreach (var levelR in circuitR.TrafficLevels)
					{
						if (levelR.Traffic == levelL.Traffic)
						{
							if (circuitR.Notes == null || circuitL.Notes == null ||
								circuitR.Notes.Length == 0 || circuitL.Notes.Length == 0)
							{
								errors.Add(SopMessage.Warning($"AF_CIRCUITS_DUPLICATE", $"Duplicate circuits for runway {runwayEnd.Identifier} for {levelR.Traffic} and no Notes differentiating them",
									$"Notes are presented to the user to enable them to choose a circuit to fly.", airfield));
								return;
							}
						}
					}
				}
			}
		}
	}
}
