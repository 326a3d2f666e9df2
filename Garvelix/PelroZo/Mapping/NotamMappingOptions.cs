namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// Which NOTAMs the map takes into account when it looks for alterations to airspace. It has
	/// no choices yet: every NOTAM counts.
	/// </summary>
	internal class NotamMappingOptions
	{
		public NotamMappingOptions()
		{
		}
	}
}
