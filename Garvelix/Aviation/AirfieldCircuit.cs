using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A published traffic circuit for one runway end: its direction and height.
	/// </summary>
	public class AirfieldCircuit
	{
		readonly string runwayIdentifier;
		readonly CircuitDirection direction;
		readonly VerticalPosition level;

		/// <param name="runwayIdentifier">The runway end the circuit is flown for, e.g. "09".</param>
		/// <param name="level">The circuit height; VerticalPosition.Invalid when not published.</param>
		public AirfieldCircuit(string runwayIdentifier, CircuitDirection direction, VerticalPosition level)
		{
			this.runwayIdentifier = runwayIdentifier ?? string.Empty;
			this.direction = direction;
			this.level = level;
		}

		public string RunwayIdentifier => this.runwayIdentifier;

		public CircuitDirection Direction => this.direction;

		public VerticalPosition Level => this.level;
	}
}
