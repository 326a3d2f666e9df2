using System.Collections.Generic;

namespace Garvelix.Aviation
{
	/// <summary>
	/// The temporary changes to one airspace: the NOTAMs about it, and the changes of the
	/// airspace use plan (AUP) that allocate it.
	/// </summary>
	public class AirspaceAlterations
	{
		public AirspaceAlterations(IEnumerable<Notam> notams, IEnumerable<AupAirspaceChange> aupChanges)
		{
			this.Notams = notams;
			this.AupChanges = aupChanges;
		}

		public IEnumerable<Notam> Notams { get; private set; }

		public IEnumerable<AupAirspaceChange> AupChanges { get; private set; }
	}

	/// <summary>
	/// One allocation of an airspace in the airspace use plan.
	/// </summary>
	public class AupAirspaceChange
	{
	}
}
