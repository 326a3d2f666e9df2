namespace Garvelix.Aviation.Database
{
	/// <summary>
	/// Holds the Garvelix.Aviation.Database namespace that PelroZoColorTable.cs imports; nothing in
	/// the program is kept in it yet.
	/// </summary>
	internal static class DatabaseNamespace
	{
	}
}
