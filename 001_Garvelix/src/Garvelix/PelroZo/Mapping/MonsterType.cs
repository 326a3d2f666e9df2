namespace Garvelix.PelroZo.Mapping
{
    /// <summary>
    /// Three values with no further meaning given here.
    /// </summary>
    internal enum MonsterType
    {
        Monster1,
        Monster2,
        Monster3
    }
}
