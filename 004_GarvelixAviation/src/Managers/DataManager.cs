namespace Garvelix.Aviation.Managers
{
	/// <summary>Holds the aviation data and services the entities look up.</summary>
	public class DataManager
	{
		public MagneticDeclination MagneticDeclination { get; } = new MagneticDeclination();
	}
}
