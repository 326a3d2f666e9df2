using System.Collections.Generic;
using System.IO;

using Garvelix.Mapping;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Reads and writes ".obstructions.csv": UTF-8 CSV as the reporting point files (comma
	/// separated, quoted fields, culture-invariant numbers), header first:
	///     Latitude,Longitude,Type,AltitudeFeet,HeightFeet,Connected,Lit
	///     51.0123,-1.2345,WindSock,420,30,False,LitNighttime
	/// Type is an ObstructionType name, the altitude (top above mean sea level) and height (above
	/// ground) whole feet, Connected True for an obstruction linked to its neighbours (e.g. by
	/// cables), Lit an ObstructionLit name. An empty file holds no obstructions.
	/// </summary>
	public static class ObstructionLoader
	{
		const string File = "Obstruction file";
		static readonly string[] Header = { "Latitude", "Longitude", "Type", "AltitudeFeet", "HeightFeet", "Connected", "Lit" };

		public static void SaveObstructions(Stream stream, List<Obstruction> obstructions)
		{
			using (StreamWriter writer = LoaderSupport.OpenWriter(stream))
			{
				LoaderSupport.WriteCsvRecord(writer, Header);
				foreach (Obstruction o in obstructions)
				{
					LoaderSupport.WriteCsvRecord(writer, LoaderSupport.Format(o.Position.LatitudeInDegrees), LoaderSupport.Format(o.Position.LongitudeInDegrees),
						LoaderSupport.Name(o.Type), LoaderSupport.Format(o.AltitudeFeet), LoaderSupport.Format(o.HeightFeet), o.IsConnected.ToString(), LoaderSupport.Name(o.Lit));
				}
			}
		}

		public static EntityPackage<Obstruction> LoadObstructions(Stream stream)
		{
			var result = new List<Obstruction>();
			foreach (CsvRecord record in LoaderSupport.ReadCsv(stream, File, Header))
			{
				string[] f = record.Fields;
				result.Add(new Obstruction(
					LoaderSupport.ParsePosition(f[0], f[1], File, record.Line, "Position"),
					LoaderSupport.ParseEnum<ObstructionType>(f[2], File, record.Line, "Type"),
					LoaderSupport.ParseInt(f[3], File, record.Line, "AltitudeFeet"),
					LoaderSupport.ParseInt(f[4], File, record.Line, "HeightFeet"),
					LoaderSupport.ParseBool(f[5], File, record.Line, "Connected"),
					LoaderSupport.ParseEnum<ObstructionLit>(f[6], File, record.Line, "Lit")));
			}
			return new EntityPackage<Obstruction>(result);
		}
	}
}
