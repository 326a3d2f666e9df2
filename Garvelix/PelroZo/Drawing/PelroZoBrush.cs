using System.Drawing;

namespace Garvelix.PelroZo.Drawing
{
    /// <summary>
    /// Describes a fill that DrawingContext turns into a GDI+ brush; CreateBrush returns a new Brush
    /// that the caller must dispose.
    /// </summary>
    internal abstract class PelroZoBrush
    {
        public abstract Brush CreateBrush();

        /// <summary>
        /// A copy of this brush with its opacity multiplied (0 to 1).
        /// </summary>
        protected abstract PelroZoBrush MultiplyOpacity(float opacity);

        /// <summary>
        /// Returns the brush with its opacity multiplied; the brush passed in is left as it was, as
        /// it may be shared by the chart styling. A null brush stays null.
        /// </summary>
        public static PelroZoBrush ApplyOpacityMultiplier(PelroZoBrush brush, float opacity)
        {
            if (brush == null || opacity == 1.0f)
                return brush;
            return brush.MultiplyOpacity(opacity);
        }
    }

    internal class PelroZoSolidBrush : PelroZoBrush
    {
        public PelroZoSolidBrush(Color color)
        {
            this.Color = color;
        }

        public Color Color;

        public override Brush CreateBrush()
        {
            return new SolidBrush(Color);
        }

        protected override PelroZoBrush MultiplyOpacity(float opacity)
        {
            return new PelroZoSolidBrush(Color.FromArgb((int)(Color.A * opacity), Color.R, Color.G, Color.B));
        }
    }
}
