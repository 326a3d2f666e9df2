using System;
using Garvelix.Mapping.Managers;

namespace Garvelix.Aviation.Managers
{
	/// <summary>
	/// Holds packages of aerodromes and finds them by their ICAO indicator.
	/// </summary>
	public class AerodromeManager : PositionEntityManager<Aerodrome>
	{
		public AerodromeManager(MapDataManager mapData)
			: base(mapData)
		{
		}

		/// <summary>
		/// Returns the first aerodrome with the indicator, or null when there is none.
		/// </summary>
		public Aerodrome FindByIcao(IcaoEntity icao)
		{
			foreach (Aerodrome aerodrome in this)
			{
				// Indicators are shared instances, so they compare by reference.
				if (aerodrome.IcaoEntity == icao)
					return aerodrome;
			}
			return null;
		}
	}
}
