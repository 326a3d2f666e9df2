/*
 * Lets airspace be drawn for one queued plate and uploaded. The provider wraps the plate and the
 * connectivity and exposes one entry, which starts from the plate's existing depiction when there
 * is one. Saving asks the user to confirm effective dates in a dialog, then writes the airspace in
 * binary form and uploads it as JSON keyed by the plate's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.PelroZo;

#nullable disable

namespace DataCreator
{
    internal class PlateDepictionDataProvider : DataProviderBase
    {
        private PlateDepictionAirspaceFile airspaceFile;

        public PlateDepictionDataProvider(InternetConnectivity connectivity, QueuedPlateDepictionModel depictingPlate)
        {
            this.Connectivity = connectivity;
            this.DepictingPlate = depictingPlate;
            // Created last, because the entry's constructor reads DepictingPlate.
            this.airspaceFile = new PlateDepictionAirspaceFile(this);
        }

        public QueuedPlateDepictionModel DepictingPlate { get; private set; }

        public InternetConnectivity Connectivity { get; private set; }

        public override IEnumerable<DataEntryBase> Files
        {
            get { return new DataEntryBase[] { this.airspaceFile }; }
        }
    }

    internal class PlateDepictionAirspaceFile : DataEntryBase
    {
        public PlateDepictionAirspaceFile(PlateDepictionDataProvider parent)
        {
            this.Parent = parent;
            this.Data = this.GetExistingAirspaceDepiction(parent.DepictingPlate);
            this.EntityType = typeof(AirspaceEntity);
            this.Title = "Depiction";
        }

        /// <summary>
        /// Decodes the existing depiction only when its DataType is 0, the same value SaveRawData
        /// writes. No depiction, or any other DataType, gives an empty list to start from.
        /// </summary>
        private List<AirspaceEntity> GetExistingAirspaceDepiction(QueuedPlateDepictionModel depictingPlate)
        {
            var list = new List<AirspaceEntity>();

            if (depictingPlate.ExistingDepiction != null && depictingPlate.ExistingDepiction.DataType == 0)
            {
                var result = AirspaceLoader.LoadBinaryData(new System.IO.MemoryStream(depictingPlate.ExistingDepiction.Data));

                list.AddRange(result.Entities);
            }

            return list;
        }

        public override string CategoryName
        {
            get
            {
                return "Plate " + this.Parent.DepictingPlate.Title;
            }
        }

        public override Task<byte[]> LoadRawData(IWin32Window parentUi)
        {
            throw new NotSupportedException();
        }

        public override async Task<bool> SaveRawData(byte[] data, IWin32Window parentUi)
        {
            var airspace = new List<AirspaceEntity>();

            // The edited bytes are parsed as text-format airspace, then rewritten in binary for
            // upload.
            using (var stream = new System.IO.MemoryStream(data))
            {
                airspace.AddRange(AirspaceLoader.LoadData(stream).Entities);
            }

            // The using declaration disposes the dialog when the method finishes, including on the
            // early false return.
            using var form = new PlateDepictionForm();
            form.Status = string.Format("This plate will be depicted with {0} pieces of airspace", airspace.Count);
            // The dates start from the existing depiction when there is one, and otherwise from
            // the queued plate itself.
            form.EffectiveStartDate = this.Parent.DepictingPlate.ExistingDepiction != null ?
                this.Parent.DepictingPlate.ExistingDepiction.EffectiveStartDate : Parent.DepictingPlate.EffectiveStartDate;
            form.EffectiveEndDate = this.Parent.DepictingPlate.ExistingDepiction != null ?
                this.Parent.DepictingPlate.ExistingDepiction.EffectiveEndDate : Parent.DepictingPlate.EffectiveEndDate;
            // Any result other than OK cancels: false is returned and nothing is uploaded.
            if (form.ShowDialog(parentUi) != DialogResult.OK)
            {
                return false;
            }

            var mem = new System.IO.MemoryStream();
            AirspaceLoader.WriteBinaryAirspace(airspace, mem);

            var uploadBytes = mem.ToArray();

            // System.Text.Json serialises this below, writing the Data byte array as a base64
            // string.
            var depiction = new PlateDepictionModel
            {
                DataType = 0,
                Data = uploadBytes,
                EffectiveStartDate = form.EffectiveStartDate,
                EffectiveEndDate = form.EffectiveEndDate,
            };

            // The invariant culture keeps the plate id as plain digits in the address, whatever
            // the locale.
            await new ServerQuery("https://admin.chartdata.example/api/PlateDepiction/Depict/"
                + this.Parent.DepictingPlate.PlateId.ToString(System.Globalization.CultureInfo.InvariantCulture),
                null)
            {
                UploadBytes = System.Text.Encoding.UTF8.GetBytes(System.Text.Json.JsonSerializer.Serialize(depiction)),
                ContentType = "application/json",
            }.ExecuteAsync(this.Parent.Connectivity, true);
            return true;
        }

        public PlateDepictionDataProvider Parent { get; private set; }
    }
}
