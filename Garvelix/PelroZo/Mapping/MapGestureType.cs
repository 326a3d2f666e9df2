/*
 * Lists eight map gesture kinds, from pan and taps to rotate and double long press.
 */
namespace Garvelix.PelroZo.Mapping
{
    internal enum MapGestureType
    {
        Pan,
        DoubleTap,
        Tap,
        Pinch,
        Rotate,
        LongPress,
        Swipe,
        DoubleLongPress,
    }
}
