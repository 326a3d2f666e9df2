namespace Garvelix.Aviation
{
	/// <summary>
	/// The kind of an airspace. Some callers spell a kind in another way; those spellings are
	/// aliases of the one value, declared after it.
	/// </summary>
	public enum AirspaceType : byte
	{
		Other,
		NOTAM,
		Fir,
		FreeformFlightInformationService,
		ControlZone,
		Tma,
		Restricted,
		Danger,
		Prohibited,
		MatzControlledZone,
		AirTrafficZone,
		AerialSportingActivity,
		SportingArea,
		FlightTrainingArea,
		SegregatedAirspace,
		DeviationFromStandardRoute,
		UkStackPropeller,

		FIR = Fir,
		/// <summary>Flight information service areas, where radio contact is called for.</summary>
		Mandatory = FreeformFlightInformationService,
		CTR = ControlZone,
		/// <summary>Control areas (TMA and CTA subtypes).</summary>
		CTA = Tma,
		/// <summary>Controlled airspace known by its class.</summary>
		Class = Tma,
		Sporting = SportingArea,
		Segregated = SegregatedAirspace,
	}
}
