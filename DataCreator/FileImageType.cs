/*
 * Enumerates the kinds of aviation features a file image can hold.
 */
namespace DataCreator
{
    enum FileImageType
    {
        RadioAid,

        Obstruction,

        Airfield,

        VisualReportingPoint,

        InstrumentReportingPoint,

        Airspace,

        Airways

    };
}
