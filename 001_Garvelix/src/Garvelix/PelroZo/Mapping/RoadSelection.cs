namespace Garvelix.PelroZo.Mapping
{
    /// <summary>
    /// Public, unlike the other map enums here; picks which roads are included.
    /// </summary>
    public enum RoadSelection
    {
        None,
        MajorOnly,
        All,
    }
}
