namespace Garvelix.Aviation
{
	/// <summary>
	/// A fuel an aerodrome sells.
	/// </summary>
	public class AirfieldFuel
	{
		readonly AirfieldFuelType type;
		readonly string comments;

		public AirfieldFuel(AirfieldFuelType type, string comments)
		{
			this.type = type;
			this.comments = comments ?? string.Empty;
		}

		public AirfieldFuelType Type => this.type;

		/// <summary>Notes such as opening hours or payment; empty when none.</summary>
		public string Comments => this.comments;
	}
}
