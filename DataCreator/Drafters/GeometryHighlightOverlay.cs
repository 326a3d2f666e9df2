/*
 * Highlights one assigned geometry on the map. Setting Geometry stores the value and invalidates
 * the overlay so a redraw follows. Each Draw pass then hands the stored value to HighlightGeometry
 * when it is non-null. Only area geometries are drawn, with a thin black outline and a faint white
 * fill; any other geometry type draws nothing.
 */
using System.Drawing;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;

namespace DataCreator.Drafters
{
    class GeometryHighlightOverlay : MapOverlay
    {
        #region Fields (1) 

        private Geometry geometry;

        #endregion Fields 


        #region Constructors (1) 

        public GeometryHighlightOverlay()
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

        private void HighlightGeometry(OverlayRenderEventArgs e, Geometry geometry)
        {
            PelroZoPen pen = new PelroZoPen(Color.Black, ScaledRendering.MMPrecise(0.5f));
            // Alpha 50 out of 255 keeps the white fill translucent, so the map beneath stays
            // readable.
            PelroZoSolidBrush brush = new PelroZoSolidBrush(Color.FromArgb(50, 255, 255, 255));
            // The "as" cast yields null for non-area geometries, which are then skipped without
            // drawing.
            AreaGeometry area = geometry as AreaGeometry;
            if (area != null)
            {
                MapDrawingUtilities.DrawTwoDimensionalGeometry(e.Context, null, e.Projection,
                    area, brush, pen);
            }
        }

        #endregion Methods 


        #region Properties (1) 

        public Geometry Geometry
        {
            get { return geometry; }
            set
            {
                // Assigning the same reference again skips Invalidate, so repeated sets cause no
                // extra redraw.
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
