using System.Buffers;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// Scratch objects reused while drawing, so projecting and outlining shapes does not allocate
	/// for every entity. One environment serves one drawing thread at a time.
	/// </summary>
	internal class MapRenderingEnvironment
	{
		private readonly ArrayPool<PointF> pointFArrayCache = ArrayPool<PointF>.Create();
		private GraphicsPath sharedPath;

		public ArrayPool<PointF> PointFArrayCache
		{
			get { return this.pointFArrayCache; }
		}

		/// <summary>
		/// The same path every time, emptied first; its contents last only until the next call.
		/// The environment owns it, so callers must not dispose it.
		/// </summary>
		public GraphicsPath GetSharedPath()
		{
			if (this.sharedPath == null)
			{
				this.sharedPath = new GraphicsPath();
			}
			else
			{
				this.sharedPath.Reset();
			}

			return this.sharedPath;
		}
	}
}
