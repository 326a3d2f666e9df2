using System.Drawing;

namespace Garvelix.PelroZo.Drawing
{
    /// <summary>
    /// Text drawn with plain GDI+ calls (no GDI text functions), so it works on any platform.
    /// </summary>
    internal static class IndependentText
    {
        /// <summary>
        /// Draws the text aligned inside the rectangle. With outline set, the text is first drawn in
        /// the outline colour shifted one pixel in each of the eight directions, which leaves a
        /// one-pixel halo around the glyphs that keeps them readable over the map.
        /// </summary>
        public static void DrawOutlinedText(DrawingContext context, string text, Font font, Rectangle bounds, TextHAlign hAlign, TextVAlign vAlign, bool outline, Color textColor, Color outlineColor)
        {
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = hAlign == TextHAlign.Left ? StringAlignment.Near : hAlign == TextHAlign.Right ? StringAlignment.Far : StringAlignment.Center;
                format.LineAlignment = vAlign == TextVAlign.Top ? StringAlignment.Near : vAlign == TextVAlign.Bottom ? StringAlignment.Far : StringAlignment.Center;
                RectangleF layout = bounds;
                if (outline)
                {
                    using (SolidBrush outlineBrush = new SolidBrush(outlineColor))
                    {
                        for (int dx = -1; dx <= 1; dx++)
                        {
                            for (int dy = -1; dy <= 1; dy++)
                            {
                                if (dx == 0 && dy == 0)
                                    continue;
                                layout.Location = new PointF(bounds.X + dx, bounds.Y + dy);
                                context.Graphics.DrawString(text, font, outlineBrush, layout, format);
                            }
                        }
                    }
                    layout.Location = bounds.Location;
                }
                using (SolidBrush textBrush = new SolidBrush(textColor))
                {
                    context.Graphics.DrawString(text, font, textBrush, layout, format);
                }
            }
        }
    }
}
