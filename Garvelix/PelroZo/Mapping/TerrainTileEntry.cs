/*
 * Declares a callback delegate that takes a TerrainTileEntry and returns nothing.
 */
using Garvelix.Mapping;
using Garvelix.Mapping.Shapes;

namespace Garvelix.PelroZo.Mapping
{
    internal delegate void TerrainTileReadyCallback(TerrainTileEntry tile);
}
