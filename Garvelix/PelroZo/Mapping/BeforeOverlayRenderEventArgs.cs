using System;
using Garvelix.PelroZo.Drawing;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// Raised before the overlays draw; a handler may hand over the fonts and a state object that
	/// every overlay then receives.
	/// </summary>
	internal class BeforeOverlayRenderEventArgs : EventArgs
	{
		public FontCache MapFonts { get; set; }

		public object State { get; set; }
	}
}
