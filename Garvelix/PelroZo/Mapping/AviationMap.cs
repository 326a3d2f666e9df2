/*
 * Declares a preview callback that draws into a context within bounds, the outcomes of drawing a
 * terrain layer, and combinable bit flags for the kinds of map source.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Garvelix.PelroZo;
using Garvelix.PelroZo.Timing;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Data;
using Garvelix.Mapping;
using Garvelix.OpenGl;

namespace Garvelix.PelroZo.Mapping
{
    delegate void DrawPreviewDelegate(DrawingContext context, Rectangle bounds);

    enum DrawTerrainLayerResult
    {
        Cancelled,
        Completed,
        CompletedWithAllTiles
    }

    [Flags]
    enum AviationMapFlags
    {
        None = 0x0000,
        NativeMap = 0x0001,
        AerialPhotography = 0x0002
    }
}
