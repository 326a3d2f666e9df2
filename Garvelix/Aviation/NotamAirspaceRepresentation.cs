namespace Garvelix.Aviation
{
	/// <summary>A NOTAM together with the airspace that depicts it.</summary>
	public class NotamAirspaceRepresentation
	{
		public NotamAirspaceRepresentation(Notam notam, AirspaceEntity[] airspace)
		{
			Notam = notam;
			Airspace = airspace;
		}

		public Notam Notam { get; }

		public AirspaceEntity[] Airspace { get; }
	}
}
