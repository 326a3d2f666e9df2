/*
 * An airfield spot fixed to the Windsock type, so its inherited Name reads "Windsock".
 */
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	public class AirfieldWindsock : AirfieldSpotEntity
	{
		public AirfieldWindsock(EarthPosition position) : base(position, AirfieldSpotEntityType.Windsock)
		{
		}
	}
}
