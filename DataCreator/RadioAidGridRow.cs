/*
 * Shows a radio aid as a list row of location, type, identifier and formatted frequency, rebuilt
 * on each Refresh.
 */
#nullable disable

namespace DataCreator
{
    internal class RadioAidGridRow : DataListGridRow
    {
        private Garvelix.Aviation.RadioAid radioAid;

        public RadioAidGridRow(Garvelix.Aviation.RadioAid radioAid)
        {
            this.radioAid = radioAid;
        }

        public override object DataItem
        {
            get { return this.RadioAid; }
        }

        public Garvelix.Aviation.RadioAid RadioAid
        {
            get { return radioAid; }
            // Only swaps the radio aid; the cells change on the next Refresh.
            set { radioAid = value; }
        }

        protected override void CreateSubItems()
        {
            this.SubItems.Clear();

            this.Text = this.radioAid.Location;
            this.SubItems.Add(this.radioAid.FriendlyType);
            this.SubItems.Add(this.radioAid.Identifier);
            // The frequency goes through RadioService.FormatFrequency, with its flag set to false,
            // rather than a raw ToString.
            this.SubItems.Add(Garvelix.Aviation.RadioService.FormatFrequency(this.radioAid.Frequency, false));
        }
    }
}
