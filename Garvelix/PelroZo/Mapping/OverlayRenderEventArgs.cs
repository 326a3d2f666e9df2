using System;
using Garvelix.PelroZo.Drawing;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// What an overlay draws with: the paint's context, the map's projection and fonts, and the
	/// state a BeforeOverlayRender handler supplied.
	/// </summary>
	internal class OverlayRenderEventArgs : EventArgs
	{
		public OverlayRenderEventArgs(DrawingContext context, MercatorProjection projection, MapRenderingEnvironment renderingEnvironment, FontCache fonts, bool printing, object state)
		{
			this.Context = context;
			this.Projection = projection;
			this.RenderingEnvironment = renderingEnvironment;
			this.Fonts = fonts;
			this.Printing = printing;
			this.State = state;
		}

		public DrawingContext Context { get; private set; }

		public MercatorProjection Projection { get; private set; }

		public MapRenderingEnvironment RenderingEnvironment { get; private set; }

		public FontCache Fonts { get; private set; }

		public bool Printing { get; private set; }

		public object State { get; private set; }
	}
}
