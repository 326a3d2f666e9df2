/*
 * Describes a line style independently of GDI+ and turns it into System.Drawing pens on demand. A
 * PelroZoPen holds colour, optional outline colour, thickness, dash offset, dash style and cap and
 * join flags as plain public fields that callers may adjust at any time. CreateSdp makes the main
 * stroke and CreateSdpOutline a wider stroke for the same line, which shows around the main one
 * only if drawn first. Each Create call returns a new Pen that the caller owns and must dispose.
 */
using System.Drawing;
using Garvelix.PelroZo.Drawing;
using System.Drawing.Drawing2D;

namespace Garvelix.PelroZo.Drawing
{
    internal class PelroZoPen
    {
        /// <summary>
        /// Constructors without a thickness use ScaledRendering.ThinPenSize. Only the
        /// three-argument one sets an outline; the others leave OutlineColor as Color.Empty.
        /// </summary>
        public PelroZoPen(Color color)
        {
            this.Color = color;
            this.Thickness = ScaledRendering.ThinPenSize;
        }

        public PelroZoPen(Color color, float thickness)
        {
            this.Color = color;
            this.Thickness = thickness;
        }

        public PelroZoPen(Color color, float thickness, Color outlineColor)
        {
            this.Color = color;
            this.Thickness = thickness;
            this.OutlineColor = outlineColor;
        }

        /// <summary>
        /// Only this constructor sets DashStyle; the others leave the enum's default value.
        /// </summary>
        public PelroZoPen(Color color, PelroZoDashStyle dashStyle)
        {
            this.Color = color;
            this.DashStyle = dashStyle;
            Thickness = ScaledRendering.ThinPenSize;
        }

        public Color Color;

        public Color OutlineColor;

        public float Thickness;

        public float DashOffset;

        public PelroZoDashStyle DashStyle;

        public bool RoundEnds;
        /// <summary>
        /// Joins default to round and ends to flat; both flags are read by the Create methods each
        /// time they are called.
        /// </summary>
        public bool RoundJoins = true;

        /// <summary>
        /// False while OutlineColor is Color.Empty, which is the state every constructor except the
        /// outline one leaves behind.
        /// </summary>
        public bool ShouldDrawOutline
        {
            get { return !OutlineColor.IsEmpty && Color.A >= 0; }
        }

        /// <summary>
        /// Translate this pen by multiplying the opacity
        /// </summary>
        public void MultiplyOpacity(float opacity)
        {
            // Opacity is expected between 0 and 1. Alpha 200 at 0.5 becomes 100, and the int cast
            // truncates, so 255 at 0.3 gives 76; a product outside 0..255 makes Color.FromArgb
            // throw ArgumentException. Both colours are scaled in place, so calling twice
            // compounds the factor.
            Color = Color.FromArgb((int)(Color.A * opacity), Color.R, Color.G, Color.B);
            OutlineColor = Color.FromArgb((int)(OutlineColor.A * opacity), OutlineColor.R, OutlineColor.G, OutlineColor.B);
        }

        public Pen CreateSdpOutline()
        {
            Pen pen;
            // Solid lines get an outline two units wider than the stroke, one unit showing on each
            // side; dashed lines get one only one unit wider. No dash style is set, so the outline
            // stays continuous under a dashed stroke.
            if (DashStyle == PelroZoDashStyle.Solid)
            {
                pen = new Pen(OutlineColor, Thickness + 2.0f);
            }
            else
            {
                pen = new Pen(OutlineColor, Thickness + 1.0f);
            }

            pen.LineJoin = RoundJoins ? LineJoin.Round : LineJoin.Miter;

            if (RoundEnds)
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
            }

            return pen;
        }

        public Pen CreateSdp()
        {
            Pen pen = new Pen(Color, Thickness);
            pen.DashOffset = DashOffset;

            if (RoundEnds)
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                pen.DashCap = DashCap.Round;
                // Round ends widen the stroke by ten percent, so thickness 2 gives 2.2; the
                // outline pen does not get this widening.
                pen.Width *= 1.1f;
            }

            // GDI+ measures custom dash patterns in multiples of the pen width, so DashSpace {3,
            // 6} on a 2-wide pen draws 6-unit dashes with 12-unit gaps. A value matching no case
            // keeps the Pen default, solid.
            switch (DashStyle)
            {
                case PelroZoDashStyle.Solid:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case PelroZoDashStyle.Dash:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case PelroZoDashStyle.Dot:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                case PelroZoDashStyle.DashDot:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
                case PelroZoDashStyle.DashSpace:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    pen.DashPattern = new float[] { 3, 6 };
                    break;
                case PelroZoDashStyle.DotSpace:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    pen.DashPattern = new float[] { 1, 3 };
                    break;
                case PelroZoDashStyle.Dash82:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    pen.DashPattern = new float[] { 8, 2 };
                    break;
                case PelroZoDashStyle.Dash3_3:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    pen.DashPattern = new float[] { 3, 3 };
                    break;
                case PelroZoDashStyle.Dash31:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case PelroZoDashStyle.Dash12_10:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    pen.DashPattern = new float[] { 12, 10 };
                    break;
                case PelroZoDashStyle.CloseDots:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    // A gap of 0.01 with round dash caps makes a nearly unbroken chain of
                    // round-capped segments.
                    pen.DashPattern = new float[] { 1, 0.01f };
                    pen.DashCap = DashCap.Round;
                    break;
            }

            pen.LineJoin = RoundJoins ? LineJoin.Round : LineJoin.Miter;

            return pen;
        }

        private static object sync = new object();
    }
}
