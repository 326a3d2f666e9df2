/*
 * Names five map commands: fixed zoom steps, default zoom, layers and orientation.
 */
namespace Garvelix.PelroZo.Mapping
{
    internal enum MapCommands
    {
        ZoomOutFixed,
        ZoomInFixed,
        ShowLayers,
        ShowOrientation,
        ZoomDefault,
    }
}
