/*
 * Delegate that converts a coordinate pair in place through ref parameters.
 */
namespace Garvelix.Aviation.Loaders
{
    public delegate void TransformCoordinatesDelegate(ref double x, ref double y);
}
