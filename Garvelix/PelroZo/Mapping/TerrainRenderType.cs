/*
 * Kinds of terrain rendering: none, flat, render-ahead or primary.
 */
namespace Garvelix.PelroZo.Mapping
{
    internal enum TerrainRenderType
    {
        None,
        Flat,
        RenderAhead,
        Primary
    }
}
