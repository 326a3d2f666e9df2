using System.IO;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Reads ".irps.csv": the layout of ".vrps.csv" (see VisualReportingPointLoader), because
	/// DataLoader saves these files with the VRP CSV writer. The points come back as
	/// InstrumentReportingPoints in a package of VisualReportingPoints, so they join the
	/// reporting point manager beside the VRPs.
	/// </summary>
	public static class InstrumentReportingPointLoader
	{
		public static EntityPackage<VisualReportingPoint> LoadInstrumentReportingPoints(Stream stream)
		{
			return VisualReportingPointLoader.LoadCsv(stream, "Instrument reporting point file", (name, identifier, position, type, flags, associated) => new InstrumentReportingPoint(name, identifier, position, type, flags, associated));
		}
	}
}
