/*
 * Product kinds, where zero is Unspecified and is therefore the default.
 */
namespace Garvelix.PelroZo
{
	internal enum ProductType
	{
		Unspecified = 0,
		Plates = 1,
	}
}
