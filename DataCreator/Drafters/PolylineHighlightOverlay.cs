/*
 * Highlights one polyline on the map by stroking it with a wide, translucent red pen and no fill.
 * Setting Geometry stores the polyline and invalidates the overlay only when the value changes.
 * Each Draw pass then strokes the stored polyline, and does nothing while it is null.
 */
using System.Drawing;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;

namespace DataCreator.Drafters
{
    class PolylineHighlightOverlay : MapOverlay
    {
        #region Fields (1) 

        private PolylineGeometry geometry;

        #endregion Fields 


        #region Constructors (1) 

        public PolylineHighlightOverlay()
        {
        }

        #endregion Constructors 

        #region Methods (2) 

        // Protected Methods (1) 

        protected internal override void Draw(OverlayRenderEventArgs e, DrawingContext context, FontCache mapFonts, bool printing)
        {
            if (Geometry != null)
            {
                HighlightGeometry(e, Geometry);
            }
        }

        // Private Methods (1) 

        private void HighlightGeometry(OverlayRenderEventArgs e, PolylineGeometry geometry)
        {
            // Alpha 50 out of 255 keeps the wide red stroke see-through, so the line and the map
            // under it stay visible.
            PelroZoPen pen = new Garvelix.PelroZo.Drawing.PelroZoPen(Color.FromArgb(50, Color.Red), ScaledRendering.MM(6.0f));
            pen.RoundEnds= true;
            MapDrawingUtilities.DrawTwoDimensionalGeometry(e.Context, e.RenderingEnvironment, e.Projection,
                geometry,  null, pen);
        }

        #endregion Methods 

        #region Properties (1) 

        public PolylineGeometry Geometry
        {
            get { return geometry; }
            set
            {
                // Reassigning the current polyline is ignored, which avoids a needless Invalidate
                // and redraw.
                if (value != geometry)
                {
                    geometry = value;
                    Invalidate();
                }
            }
        }

        #endregion Properties 
    }
}
