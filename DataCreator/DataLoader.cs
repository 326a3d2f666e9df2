/*
 * Converts between in-memory entity lists and the byte contents of data files. SaveData picks a
 * writer from the runtime type of the list it is handed, and LoadData picks a reader from the
 * requested entity type, both working on a MemoryStream. The file name matters only for reporting
 * points, where a .waypoints.bin ending selects the binary format instead of CSV.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Aviation.Managers;

#nullable disable

namespace DataCreator
{
    static class DataLoader
    {
        /// <summary>
        /// Each type test runs independently, but a given list matches at most one of them; an
        /// object of any other type writes nothing and yields an empty array.
        /// </summary>
        public static byte[] SaveData(object data, string filename)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                var airspaces = data as List<AirspaceEntity>;

                if (airspaces != null)
                {
                    // Disposing the writer flushes its buffer into mem before ToArray. It closes
                    // the stream too, but MemoryStream.ToArray still works on a closed stream.
                    // Encoding.UTF8 makes the writer emit a byte order mark first.
                    using (StreamWriter streamWriter = new StreamWriter(mem, System.Text.Encoding.UTF8))
                    {
                        AirspaceLoader.SaveAirspace(streamWriter, airspaces);
                    }
                }

                var airways = data as List<Airway>;

                if (airways != null)
                {
                    AirwayLoader.SaveAirways(mem, airways);
                }

                var points = data as List<VisualReportingPoint>;

                if (points != null)
                {
                    // Case-insensitive suffix test, matching the check LoadData uses, so a file is
                    // read and written in the same format.
                    if (filename.EndsWith(".waypoints.bin", StringComparison.InvariantCultureIgnoreCase))
                    {
                        VisualReportingPointLoader.SaveVrpsToBinary(mem, points);
                    }
                    else
                    {
                        VisualReportingPointLoader.SaveReportingPointsToCsv(mem, points);
                    }
                }

                var fields = data as List<Aerodrome>;

                if (fields != null)
                {
                    AerodromeLoader.SaveAirfieldsToXml(mem, fields);
                }

                var radioAids = data as List<RadioAid>;

                if (radioAids != null)
                {
                    using (StreamWriter streamWriter = new StreamWriter(mem, System.Text.Encoding.UTF8))
                    {
                        RadioAidLoader.SaveRadioAids(streamWriter, radioAids);
                    }
                }

                var obstructions = data as List<Obstruction>;

                if (obstructions != null)
                {
                    ObstructionLoader.SaveObstructions(mem, obstructions);
                }
                return mem.ToArray();
            }
        }

        /// <summary>
        /// Returns a freshly built List of the loaded entities, or throws NotSupportedException
        /// when entityType has no matching reader.
        /// </summary>
        public static object LoadData(Type entityType, byte[] fileContents, string filename)
        {
            using (MemoryStream mem = new MemoryStream(fileContents))
            {
                if (entityType == typeof(RadioAid))
                {
                    return new List<RadioAid>(RadioAidLoader.LoadRadioAids(mem, null).Entities);
                }
                
                if (entityType == typeof(Obstruction))
                {
                    var obstructions = ObstructionLoader.LoadObstructions(mem);

                    // Rejects the whole file if any obstruction is linked, before any list is
                    // returned.
                    foreach (Obstruction o in obstructions.Entities)
                    {
                        if (o.IsConnected)
                        {
                            throw new InvalidOperationException("This application cannot edit obstruction files containing linked obstructions.");
                        }
                    }

                    return new List<Obstruction>(obstructions.Entities);
                }

                if (entityType == typeof(VisualReportingPoint))
                {
                    if (filename.EndsWith(".waypoints.bin", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return new List<VisualReportingPoint>(VisualReportingPointLoader.LoadVrpsFromBinary(mem, new ChartLoadingEnvironment()).Entities);
                    }
                    else
                    {
                        return new List<VisualReportingPoint>(VisualReportingPointLoader.LoadReportingPointsFromCsv(mem).Entities);
                    }
                }

                if (entityType == typeof(InstrumentReportingPoint))
                {
                    // The result is a List<VisualReportingPoint>, which is the list type SaveData
                    // writes through its reporting-point branch.
                    return new List<VisualReportingPoint>(InstrumentReportingPointLoader.LoadInstrumentReportingPoints(mem).Entities);
                }

                if (entityType == typeof(AirspaceEntity))
                {
                    var airspaces = AirspaceLoader.LoadData(mem);

                    // Each loaded airspace derives its default radio station from its radio
                    // contact text before the list is handed out.
                    foreach (AirspaceEntity a in airspaces.Entities)
                    {
                        a.CreateDefaultRadioStationFromRadioContact();
                    }
                    return new List<AirspaceEntity>(airspaces.Entities); 
                }

                if (entityType == typeof(Aerodrome))
                {
                    return new List<Aerodrome>(AerodromeLoader.LoadAirfieldsFromXml(mem).Entities);
                }

                if (entityType == typeof(Airway))
                {
                    return new List<Airway>(AirwayLoader.LoadAirways(mem).Entities);
                }

                throw new System.NotSupportedException();
            }
        }
    }
}
