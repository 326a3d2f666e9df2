/*
 * Separates move gestures into two kinds: pan or flick.
 */
namespace Garvelix.PelroZo.UI
{
    internal enum MoveGestureType
    {
        Pan,
        Flick
    }
}
