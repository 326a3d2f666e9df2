/*
 * Enum marking whether an airspace edge draws normally or takes part in aggregation.
 */
using Garvelix.Mapping;
using Garvelix.Aviation.Core;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo;
using System.Drawing.Drawing2D;

namespace Garvelix.PelroZo.Mapping
{
    enum AirspaceEdgeDrawMode
    {
        Normal,
        WillBeAggregated,
        IsBeingAggregated
    }



}
