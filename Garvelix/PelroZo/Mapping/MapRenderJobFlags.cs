/*
 * Bit flags for render jobs; RenderAhead and Printing can combine, and None is zero.
 */
using System;

namespace Garvelix.PelroZo.Mapping
{
    [Flags]
    internal enum MapRenderJobFlags
    {
        None = 0,
        RenderAhead = 1 << 0,
        Printing = 1 << 1
    }
}
