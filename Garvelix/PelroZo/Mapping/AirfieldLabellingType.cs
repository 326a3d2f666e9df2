/*
 * Byte-sized enum choosing which parts of an airfield label appear.
 */
namespace Garvelix.PelroZo.Mapping
{
    public enum AirfieldLabellingType : byte
    {
        NameOnly,
        IdentifierAndName,
        IdentifierOnly
    };
}
