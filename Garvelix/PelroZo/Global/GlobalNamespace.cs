namespace Garvelix.PelroZo.Global
{
	/// <summary>
	/// Declares the Garvelix.PelroZo.Global namespace, which PelroZoLicenseType.cs imports; the
	/// namespace holds no other type.
	/// </summary>
	internal static class GlobalNamespace
	{
	}
}
