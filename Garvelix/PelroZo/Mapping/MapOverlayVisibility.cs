/*
 * Overlay visibility: hidden, visible, or visible only when there is no touch.
 */
namespace Garvelix.PelroZo.Mapping
{
    internal enum MapOverlayVisibility
    {
        Hidden,
        Visible,
        VisibleWhenNoTouch
    }
}
