using System;
using Garvelix.Mapping.Managers;

namespace Garvelix.Aviation.Managers
{
	/// <summary>
	/// The points a route can be made of: reporting points and radio navigation aids, each kept by
	/// its own manager and mapped in the same map data.
	/// </summary>
	public class WaypointManager
	{
		public WaypointManager(MapDataManager mapData)
		{
			this.VisualReportingPointManager = new VisualReportingPointManager(mapData);
			this.RadioAidManager = new RadioAidManager(mapData);
		}

		public VisualReportingPointManager VisualReportingPointManager { get; private set; }

		public RadioAidManager RadioAidManager { get; private set; }
	}

	public class VisualReportingPointManager : PositionEntityManager<VisualReportingPoint>
	{
		public VisualReportingPointManager(MapDataManager mapData)
			: base(mapData)
		{
		}
	}

	public class RadioAidManager : PositionEntityManager<RadioAid>
	{
		public RadioAidManager(MapDataManager mapData)
			: base(mapData)
		{
		}
	}
}
