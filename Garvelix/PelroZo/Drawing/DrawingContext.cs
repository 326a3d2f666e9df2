using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garvelix.PelroZo.Drawing
{
    /// <summary>
    /// Draws PelroZoPen/PelroZoBrush styled shapes on a Graphics it does not own: Dispose releases
    /// only the context's own resources, never the Graphics (which may belong to a PaintEventArgs).
    /// Where a shape gets both, the brush fills first, then the pen's outline (if it has one) and
    /// the pen itself are stroked over it.
    /// </summary>
    internal class DrawingContext : IDisposable
    {
        private readonly Graphics graphics;
        private readonly Stack<GraphicsState> savedStates = new Stack<GraphicsState>();
        private GraphicsPath sharedPath;

        public DrawingContext(Graphics graphics)
        {
            this.graphics = graphics;
        }

        public Graphics Graphics
        {
            get { return graphics; }
        }

        /// <summary>
        /// Saves the transform, clip and quality settings; each Save is undone by one Restore.
        /// </summary>
        public void Save()
        {
            savedStates.Push(graphics.Save());
        }

        public void Restore()
        {
            graphics.Restore(savedStates.Pop());
        }

        /// <summary>
        /// Size in whole pixels of the text as DrawString lays it out (line breaks included).
        /// </summary>
        public Size MeasureText(string text, Font font)
        {
            return Size.Ceiling(graphics.MeasureString(text, font));
        }

        /// <summary>
        /// An emptied path owned by this context, for building one shape at a time: the caller must
        /// not dispose it, and must be done with it before the next call.
        /// </summary>
        public GraphicsPath GetSharedPath()
        {
            if (sharedPath == null)
                sharedPath = new GraphicsPath();
            else
                sharedPath.Reset();
            return sharedPath;
        }

        public void DrawPath(GraphicsPath path, PelroZoBrush brush, PelroZoPen pen)
        {
            if (brush != null)
            {
                using (Brush b = brush.CreateBrush())
                    graphics.FillPath(b, path);
            }
            if (pen != null)
            {
                if (pen.ShouldDrawOutline)
                {
                    using (Pen outline = pen.CreateSdpOutline())
                        graphics.DrawPath(outline, path);
                }
                using (Pen p = pen.CreateSdp())
                    graphics.DrawPath(p, path);
            }
        }

        public void DrawPolygon(PointF[] points, PelroZoBrush brush, PelroZoPen pen)
        {
            if (brush != null)
            {
                using (Brush b = brush.CreateBrush())
                    graphics.FillPolygon(b, points);
            }
            if (pen != null)
            {
                if (pen.ShouldDrawOutline)
                {
                    using (Pen outline = pen.CreateSdpOutline())
                        graphics.DrawPolygon(outline, points);
                }
                using (Pen p = pen.CreateSdp())
                    graphics.DrawPolygon(p, points);
            }
        }

        public void DrawRectangle(RectangleF rectangle, PelroZoBrush brush, PelroZoPen pen)
        {
            if (brush != null)
            {
                using (Brush b = brush.CreateBrush())
                    graphics.FillRectangle(b, rectangle);
            }
            if (pen != null)
            {
                if (pen.ShouldDrawOutline)
                {
                    using (Pen outline = pen.CreateSdpOutline())
                        graphics.DrawRectangle(outline, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                }
                using (Pen p = pen.CreateSdp())
                    graphics.DrawRectangle(p, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
        }

        public void DrawEllipse(RectangleF bounds, PelroZoBrush brush, PelroZoPen pen)
        {
            if (brush != null)
            {
                using (Brush b = brush.CreateBrush())
                    graphics.FillEllipse(b, bounds);
            }
            if (pen != null)
            {
                if (pen.ShouldDrawOutline)
                {
                    using (Pen outline = pen.CreateSdpOutline())
                        graphics.DrawEllipse(outline, bounds);
                }
                using (Pen p = pen.CreateSdp())
                    graphics.DrawEllipse(p, bounds);
            }
        }

        /// <summary>
        /// An open line through the points (at least two).
        /// </summary>
        public void DrawLines(PelroZoPen pen, PointF[] points)
        {
            if (pen.ShouldDrawOutline)
            {
                using (Pen outline = pen.CreateSdpOutline())
                    graphics.DrawLines(outline, points);
            }
            using (Pen p = pen.CreateSdp())
                graphics.DrawLines(p, points);
        }

        /// <summary>
        /// Strokes the path so the whole line lies inside the shape: the pen is drawn at twice its
        /// thickness, centred on the outline, with the drawing clipped to the shape.
        /// </summary>
        public void StrokeInsidePath(GraphicsPath path, PelroZoPen pen)
        {
            GraphicsState state = graphics.Save();
            try
            {
                graphics.SetClip(path, CombineMode.Intersect);
                if (pen.ShouldDrawOutline)
                {
                    using (Pen outline = pen.CreateSdpOutline())
                    {
                        outline.Width *= 2;
                        graphics.DrawPath(outline, path);
                    }
                }
                using (Pen p = pen.CreateSdp())
                {
                    p.Width *= 2;
                    graphics.DrawPath(p, path);
                }
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        /// <summary>
        /// Fills a band of the given width along the inside of the shape's edges, leaving its middle
        /// unfilled (the edge shading of airspace).
        /// </summary>
        public void FillPathEdges(GraphicsPath path, PelroZoBrush brush, float width)
        {
            GraphicsState state = graphics.Save();
            try
            {
                graphics.SetClip(path, CombineMode.Intersect);
                using (Brush b = brush.CreateBrush())
                using (Pen p = new Pen(b, width * 2))
                {
                    p.LineJoin = LineJoin.Round;
                    graphics.DrawPath(p, path);
                }
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        public void Dispose()
        {
            if (sharedPath != null)
            {
                sharedPath.Dispose();
                sharedPath = null;
            }
        }
    }
}
