using System;
using System.Drawing;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;

namespace DataCreator.Editors
{
	/// <summary>
	/// A scale bar in the bottom left corner of the map: the longest round distance (1, 2 or 5
	/// times a power of ten metres) that fits in 30 mm of screen at the centre of the view.
	/// </summary>
	internal class MapScaleOverlay : MapOverlay
	{
		public MapScaleOverlay()
		{
			Layer = 5;
		}

		/// <summary>
		/// The round length in metres drawn for a number of metres per pixel, and its length in
		/// pixels, no longer than maximumPixels.
		/// </summary>
		private static double GetBarLength(double metresPerPixel, float maximumPixels, out float pixels)
		{
			double maximumMetres = metresPerPixel * maximumPixels;
			double power = Math.Pow(10, Math.Floor(Math.Log10(maximumMetres)));
			double metres = power;
			foreach (double multiple in new double[] { 2, 5 })
			{
				if (power * multiple <= maximumMetres)
					metres = power * multiple;
			}

			pixels = (float)(metres / metresPerPixel);
			return metres;
		}

		protected internal override void Draw(OverlayRenderEventArgs e, DrawingContext context, FontCache mapFonts, bool printing)
		{
			double pixelsPerMile = e.Projection.RoughPixelsPerNauticalMile;
			if (pixelsPerMile <= 0 || double.IsNaN(pixelsPerMile) || double.IsInfinity(pixelsPerMile))
				return;

			float pixels;
			double metres = GetBarLength(1852.0 / pixelsPerMile, ScaledRendering.MM(30), out pixels);
			string text = metres >= 1000 ? (metres / 1000).ToString("0.#") + " km" : metres.ToString("0") + " m";

			RectangleF bounds = e.Projection.GetClientBoundsInPlatformCoordinates();
			float margin = ScaledRendering.MM(4);
			float tick = ScaledRendering.MM(1.5f);
			float left = bounds.Left + margin;
			float bottom = bounds.Bottom - margin;

			PelroZoPen pen = new PelroZoPen(Color.Black, ScaledRendering.MM(0.4f), Color.White);
			context.DrawLines(pen, new PointF[] {
				new PointF(left, bottom - tick), new PointF(left, bottom),
				new PointF(left + pixels, bottom), new PointF(left + pixels, bottom - tick) });

			using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
			{
				Size size = context.MeasureText(text, font);
				Rectangle textBounds = new Rectangle((int)left, (int)(bottom - tick) - size.Height - 1, Math.Max((int)pixels, size.Width), size.Height);
				IndependentText.DrawOutlinedText(context, text, font, textBounds, TextHAlign.Left, TextVAlign.Bottom, true, Color.Black, Color.White);
			}
		}
	}
}
