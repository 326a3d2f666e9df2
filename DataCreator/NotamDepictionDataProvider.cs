/*
 * Lets a single NOTAM be drawn as airspace and sent back to the server. The provider holds the
 * NOTAM and the connectivity and exposes exactly one entry, whose Data is filled at construction
 * from geometry scraped out of the NOTAM text. Loading raw bytes is not supported. Saving parses
 * the edited airspace, bundles it with the NOTAM into a binary representation and uploads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.Scraping;

#nullable disable

namespace DataCreator
{
    internal class NotamDepictionDataProvider : DataProviderBase
    {
        private NotamDepictionAirspaceFile airspaceFile;

        public NotamDepictionDataProvider(InternetConnectivity connectivity, Notam depictingNotam)
        {
            this.Connectivity = connectivity;
            this.DepictingNotam = depictingNotam;
            // Built last, because the entry's constructor reads DepictingNotam from this provider.
            this.airspaceFile = new NotamDepictionAirspaceFile(this);
        }

        public Notam DepictingNotam { get; private set; }

        public InternetConnectivity Connectivity { get; private set; }

        public override IEnumerable<DataEntryBase> Files
        {
            // Returns a new one-element array on every read, always holding the same entry.
            get { return new DataEntryBase[] { this.airspaceFile }; }
        }
    }

    internal class NotamDepictionAirspaceFile : DataEntryBase
    {
        public NotamDepictionAirspaceFile(NotamDepictionDataProvider parent)
        {
            this.Parent = parent;
            this.Data = this.CreateDefaultAirspaceEntities(parent.DepictingNotam);
            this.EntityType = typeof(AirspaceEntity);
            this.Title = "Depiction";
        }

        /// <summary>
        /// Tries structured geometry from Item E first, allowing open polygons, and gives each
        /// match its own vertical geometry. Only when that finds nothing does it clean Item E, look
        /// for coordinates and build polygons from them. Those polygons all share one vertical
        /// geometry made from the NOTAM's flight levels and Items F and G. The result is an empty
        /// list when neither route finds anything.
        /// </summary>
        private List<AirspaceEntity> CreateDefaultAirspaceEntities(Notam depictingNotam)
        {
            var entities = new List<AirspaceEntity>();

            var parameters = new ScrapingParameters
            {
                AllowOpenPolygons = true,
            };
            var matches = GeometryScraping.GetNotamGeometriesFromItemE(depictingNotam.ItemE, null, parameters);

            // Any structured match ends the method here, so the text fallback never runs.
            if (matches.Length > 0)
            {
                foreach (var m in matches)
                {
                    var a = new AirspaceEntity(AirspaceType.NOTAM, AirspaceClassification.None,
                    AirspaceActive.None, AirspaceApplicability.Unspecified,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    m.Geometry,
                    m.VerticalGeometry);
                    entities.Add(a);
                }
                return entities;
            }

            var clean = depictingNotam.ItemE.CleanItemE();
            var coordinateMatches = ScrapingUtilities.FindCleanCoordinateMatches(clean);

            // Without coordinates in the cleaned text there is nothing to draw.
            if (coordinateMatches.Length == 0)
            {
                return entities;
            }

            string text;
            var polygons = GeometryScraping.GetNotamGeometriesFromText(clean, coordinateMatches, null, true, out text);

            var verticalGeometry = Notam.CreateNotamVerticalGeometry(depictingNotam.LowerFlightLevel, depictingNotam.UpperFlightLevel,
                depictingNotam.ItemF, depictingNotam.ItemG);

            // Each polygon of the fallback becomes an entity; null polygons are skipped.
            if (polygons != null && polygons.Length > 0)
            {
                foreach (var p in polygons)
                {
                    if (p != null)
                    {
                        var a = new AirspaceEntity(AirspaceType.NOTAM, AirspaceClassification.None,
                        AirspaceActive.None, AirspaceApplicability.Unspecified,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, p, verticalGeometry);
                        entities.Add(a);
                    }
                }
            }

            return entities;
        }

        public override string CategoryName
        {
            get
            {
                return "NOTAM " + this.Parent.DepictingNotam.Identifier.ToSerializedString();
            }
        }

        /// <summary>
        /// Always throws, because this entry's Data is set in the constructor rather than read from
        /// raw bytes.
        /// </summary>
        public override Task<byte[]> LoadRawData(IWin32Window parentUi)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the edited bytes as airspace text, wraps them with the NOTAM in a binary
        /// representation and uploads it to an endpoint keyed by the NOTAM identifier. It returns
        /// true once the upload call completes; there is no path that returns false.
        /// </summary>
        public override async Task<bool> SaveRawData(byte[] data, IWin32Window parentUi)
        {
            var airspace = new List<AirspaceEntity>();

            using (var stream = new MemoryStream(data))
            {
                airspace.AddRange(AirspaceLoader.LoadData(stream).Entities);
            }

            var representation = new NotamAirspaceRepresentation(this.Parent.DepictingNotam, airspace.ToArray());
            MemoryStream mem = new MemoryStream();
            var output = new BinaryWriter(mem, System.Text.Encoding.UTF8);
            Notam.SerializeRepresentation(representation, output);
            var uploadBytes = mem.ToArray();

            await new ServerQuery("https://admin.chartdata.example/api/Notam/Depict/"
                + this.Parent.DepictingNotam.Identifier.ToSerializedString(), null)
            {
                UploadBytes = uploadBytes,
            }.ExecuteAsync(this.Parent.Connectivity, true);
            return true;
        }

        public NotamDepictionDataProvider Parent { get; private set; }
    }
}
