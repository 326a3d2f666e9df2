namespace Garvelix.PelroZo.Global
{
	/// <summary>
	/// Holds the Garvelix.PelroZo.Global namespace that PelroZoLicenseType.cs imports; nothing in
	/// the program is kept in it yet.
	/// </summary>
	internal static class GlobalNamespace
	{
	}
}
