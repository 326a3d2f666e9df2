using System;
using Garvelix.Mapping.Managers;

namespace Garvelix.Aviation.Managers
{
	/// <summary>
	/// Holds packages of airspace, mapping them in the map data when one is given.
	/// </summary>
	public class AirspaceManager : EntityManager<AirspaceEntity>
	{
		public AirspaceManager(MapDataManager mapData)
			: base(mapData)
		{
		}

		/// <summary>
		/// Whether the radio contact names a station to look up at an aerodrome rather than giving
		/// it in full: an upper-case ICAO indicator, then the service's callsign, with no frequency,
		/// e.g. "EGKK Director". A full contact ends with its frequency ("London Approach 123.450").
		/// </summary>
		public static bool IsRadioStationLookup(string radioContact, out IcaoEntity icao, out string callsign)
		{
			icao = null;
			callsign = null;

			string contact = radioContact.Trim();
			int space = contact.IndexOf(' ');
			if (space == -1)
				return false;

			string indicator = contact.Substring(0, space);
			string service = contact.Substring(space + 1).Trim();
			if (!IcaoEntity.IsValidIdentifier(indicator) || indicator != indicator.ToUpperInvariant())
				return false;

			// A last word that starts with a digit is a frequency, so the station is given in full.
			string[] words = service.Split(' ');
			if (char.IsDigit(words[words.Length - 1], 0))
				return false;

			icao = IcaoEntity.GetIcaoEntity(indicator);
			callsign = service;
			return true;
		}
	}
}
