using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// The airspace a NOTAM describes, drawn with the NOTAM it comes from.
	/// </summary>
	public class NotamDefaultAirspace : AirspaceEntity
	{
		public NotamDefaultAirspace(Notam notam, string name, AreaGeometry geometry, VerticalGeometry verticalGeometry)
			: base(AirspaceType.Other, AirspaceClassification.None, AirspaceActive.None, AirspaceApplicability.Unspecified, name, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, geometry, verticalGeometry)
		{
			this.Notam = notam;
		}

		public Notam Notam { get; private set; }
	}
}
