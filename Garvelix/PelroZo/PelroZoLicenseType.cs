/*
 * Licence kinds numbered from 1, so the default value 0 has no name.
 */
using Garvelix.PelroZo.Global;


namespace Garvelix.PelroZo
{
	public enum PelroZoLicenseType
	{
		Personal = 1,
		Device = 2,
		Evaluation = 3,
		Corporate = 4,
		iOS = 5
	}
}
