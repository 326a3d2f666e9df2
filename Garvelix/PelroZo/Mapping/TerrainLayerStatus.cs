/*
 * Three terrain layer states: invalid, valid, or valid and complete.
 */
namespace Garvelix.PelroZo.Mapping
{
    internal enum TerrainLayerStatus
    {
        Invalid,
        Valid,
        ValidAndComplete
    }
}
