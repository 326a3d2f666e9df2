/*
 * Internal enum of three monster kinds, numbered zero through two by default.
 */
namespace Garvelix.PelroZo.Mapping
{
    internal enum MonsterType
    {
        Monster1,
        Monster2,
        Monster3
    }
}
