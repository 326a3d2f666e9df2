using Garvelix.PelroZo.Mapping;

namespace Garvelix.Aviation.Managers
{
	/// <summary>
	/// Finds the NOTAMs and airspace use plan changes that alter an airspace. This program loads
	/// no NOTAM or AUP feed, so it finds none.
	/// </summary>
	public class AirspaceAlterationsManager
	{
		/// <summary>
		/// Returns the alterations of the airspace, or null when it has none.
		/// </summary>
		internal AirspaceAlterations FindAlterations(AirspaceEntity airspace, bool includeFuture, NotamMappingOptions options)
		{
			return null;
		}
	}

	/// <summary>
	/// The data manager's finder of airspace alterations, declared beside it.
	/// </summary>
	public partial class DataManager
	{
		public AirspaceAlterationsManager AirspaceAlterationsManager { get; } = new AirspaceAlterationsManager();
	}
}
