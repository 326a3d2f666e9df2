using System.Collections.Generic;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// What lies under a point of the map: rendered entities, nearest or smallest first, then the
	/// overlays' own items.
	/// </summary>
	internal class MapHitTestResults
	{
		public MapHitTestResults()
		{
			this.EntityResults = new List<EntityRenderResult>();
			this.OverlayResults = new List<object>();
		}

		public List<EntityRenderResult> EntityResults { get; private set; }

		public List<object> OverlayResults { get; private set; }
	}
}
