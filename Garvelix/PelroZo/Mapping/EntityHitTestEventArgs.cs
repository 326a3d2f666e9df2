using System;
using System.Drawing;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// The point being hit-tested, both as a world position and in the rendered map's platform
	/// coordinates, with that map's projection.
	/// </summary>
	internal class EntityHitTestEventArgs : EventArgs
	{
		public EntityHitTestEventArgs(PortableProjection projection, EarthPosition world, PointF platformLocal)
		{
			this.Projection = projection;
			this.World = world;
			this.PlatformLocal = platformLocal;
		}

		public PortableProjection Projection { get; private set; }

		public EarthPosition World { get; private set; }

		public PointF PlatformLocal { get; private set; }
	}
}
