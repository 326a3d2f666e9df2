using System.Drawing;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// Left by the renderer for each entity drawn, so a point on the map can later be traced back
	/// to it. MapView.HitTest uses the first form that is set: HitTestFunction with its
	/// HitTestData, HitTest, HitTestPolygon, then HitTestBounds.
	/// </summary>
	internal class EntityRenderResult
	{
		public EntityRenderResult(Entity entity)
		{
			this.Entity = entity;
		}

		public Entity Entity { get; private set; }

		public HitTest HitTestFunction { get; set; }

		public object HitTestData { get; set; }

		/// <summary>
		/// Returns a ranking distance for a hit, or NaN for a miss.
		/// </summary>
		public EntityHitTestDelegate HitTest { get; set; }

		/// <summary>
		/// An outline in platform coordinates; rings may follow one another, each closed by
		/// repeating its first point.
		/// </summary>
		public PointF[] HitTestPolygon { get; set; }

		public RectangleF HitTestBounds { get; set; }

		/// <summary>
		/// A hit anywhere inside the area, tested on the world position so it holds for any
		/// projection; every hit ranks at distance 0.
		/// </summary>
		public static EntityRenderResult CreateHitTestAreaGeometry(Entity entity, AreaGeometry geometry)
		{
			EntityRenderResult result = new EntityRenderResult(entity);
			result.HitTest = e => geometry.ContainsPosition(e.World) ? 0 : double.NaN;
			return result;
		}
	}
}
