/*
 * Defines when airspace areas are filled, plus combinable bit flags that adjust how they render.
 */
using System;
using Garvelix.PelroZo.Drawing;


namespace Garvelix.PelroZo.Mapping
{
    public enum AirspaceFillRule
    {
        NeverFill,
        AlwaysFill,
        FillAtGroundLevel
    }

    [Flags]
    public enum AirspaceRenderFlags
    {
        None = 0,
        DrawFaded = 0x001,
        EnrouteScaleOrLarger = 0x002
    }


}
