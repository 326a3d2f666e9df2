/*
 * The four swipe directions: up, down, left and right.
 */
namespace Garvelix.PelroZo.UI
{
    internal enum SwipeDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
