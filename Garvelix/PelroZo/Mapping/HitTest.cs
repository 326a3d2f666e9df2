using System.Drawing;
using System.Drawing.Drawing2D;
using Garvelix.Aviation.Core;
using System;
using Garvelix.PelroZo.Drawing;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Mapping
{
    /// <summary>
    /// Delegate to indicate a hit test of a point to a special
    /// custom hit-test interface.
    /// </summary>
    /// <param name="point">The test point</param>
    /// <param name="hitTestData">The custom data to test</param>
    /// <param name="area">The area of a polygon hit-tested, or 0</param>
    /// <returns>True for a hit</returns>
    internal delegate bool HitTest(PointF point, Object hitTestData, PortableProjection projection, out double area);

    /// <summary>
    /// Returns a double rather than a bool, so a caller can compare how closely different entities
    /// match.
    /// </summary>
    internal delegate double EntityHitTestDelegate(EntityHitTestEventArgs e);
}
