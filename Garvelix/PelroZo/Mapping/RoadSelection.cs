namespace Garvelix.PelroZo.Mapping
{
    /// <summary>
    /// Picks which roads are included.
    /// </summary>
    public enum RoadSelection
    {
        None,
        MajorOnly,
        All,
    }
}
