using System.Collections.Generic;
using System.IO;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Reads and writes ".radioaids.csv": UTF-8 CSV as the reporting point files (comma
	/// separated, quoted fields, culture-invariant numbers), header first:
	///     Location,Identifier,Type,Frequency,Latitude,Longitude
	///     Southampton,SAM,VorDme,113.35,50.955,-1.345
	/// Type is a RadioAidType name, Frequency the number the aid holds (MHz for VORs and DMEs,
	/// kHz for NDBs), Latitude/Longitude decimal degrees. An empty file holds no aids.
	/// </summary>
	public static class RadioAidLoader
	{
		const string File = "Radio aid file";
		static readonly string[] Header = { "Location", "Identifier", "Type", "Frequency", "Latitude", "Longitude" };

		public static void SaveRadioAids(TextWriter writer, List<RadioAid> radioAids)
		{
			LoaderSupport.WriteCsvRecord(writer, Header);
			foreach (RadioAid aid in radioAids)
			{
				LoaderSupport.WriteCsvRecord(writer, aid.Location, aid.Identifier, LoaderSupport.Name(aid.Type), LoaderSupport.Format(aid.Frequency),
					LoaderSupport.Format(aid.Position.LatitudeInDegrees), LoaderSupport.Format(aid.Position.LongitudeInDegrees));
			}
		}

		/// <summary>
		/// The declination model (may be null) is not needed by this format: a RadioAid holds no
		/// magnetic variation of its own to fill from it.
		/// </summary>
		public static EntityPackage<RadioAid> LoadRadioAids(Stream stream, MagneticDeclination declination)
		{
			var result = new List<RadioAid>();
			foreach (CsvRecord record in LoaderSupport.ReadCsv(stream, File, Header))
			{
				string[] f = record.Fields;
				var aid = new RadioAid(f[0], f[1], LoaderSupport.ParsePosition(f[4], f[5], File, record.Line, "Position"));
				aid.Type = LoaderSupport.ParseEnum<RadioAidType>(f[2], File, record.Line, "Type");
				aid.Frequency = LoaderSupport.ParseDouble(f[3], File, record.Line, "Frequency");
				result.Add(aid);
			}
			return new EntityPackage<RadioAid>(result);
		}
	}
}
