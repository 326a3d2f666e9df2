namespace Garvelix.Aviation
{
	/// <summary>
	/// How a plate is turned on its PDF page.
	/// </summary>
	public enum GeoReferencePlateOrientation
	{
		Upright,
		/// <summary>The page must be turned a quarter to the left to read the plate: its top lies along the page's right edge.</summary>
		RotatedLeft,
		/// <summary>The page must be turned a quarter to the right to read the plate: its top lies along the page's left edge.</summary>
		RotatedRight,
	}
}
