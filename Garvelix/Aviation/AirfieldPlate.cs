namespace Garvelix.Aviation
{
	/// <summary>
	/// A chart plate of an aerodrome (a PDF document), with the pages of it that are
	/// georeferenced.
	/// </summary>
	public class AirfieldPlate
	{
		readonly int id;
		readonly string name;
		readonly GeoReferencingInformation[] geoReferencedPages;

		/// <param name="id">The plate's number, which also names its file ("ID.pdf").</param>
		public AirfieldPlate(int id, string name, GeoReferencingInformation[] geoReferencedPages)
		{
			this.id = id;
			this.name = name ?? string.Empty;
			this.geoReferencedPages = geoReferencedPages ?? new GeoReferencingInformation[0];
		}

		public int ID => this.id;

		public string Name => this.name;

		public GeoReferencingInformation[] GeoReferencedPages => this.geoReferencedPages;
	}
}
