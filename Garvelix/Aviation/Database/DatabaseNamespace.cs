namespace Garvelix.Aviation.Database
{
	/// <summary>
	/// Declares the Garvelix.Aviation.Database namespace, which PelroZoColorTable.cs imports; the
	/// namespace holds no other type.
	/// </summary>
	internal static class DatabaseNamespace
	{
	}
}
