/*
 * Fuel kinds an AirfieldFuel entry pairs with its free-text comments.
 */
namespace Garvelix.Aviation
{
	public enum AirfieldFuelType
	{
		Avgas100LL,
		UL91,
		Mogas,
		JetA1,
	}
}
