namespace Garvelix.Aviation
{
	/// <summary>
	/// Where an arriving aircraft joins the traffic circuit.
	/// </summary>
	public enum CircuitJoinType
	{
		Overhead,
		Crosswind,
		Downwind,
		Base,
		StraightIn,
	}
}
