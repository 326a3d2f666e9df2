/*
 * Turns an airspace entity into a list row of name, type, vertical limits, class, identifier,
 * note, radio contact and active state, rebuilt on each Refresh.
 */
using System;

#nullable disable

namespace DataCreator
{
    internal class AirspaceGridRow : DataListGridRow
    {
        private Garvelix.Aviation.AirspaceEntity airspace;

        public AirspaceGridRow(Garvelix.Aviation.AirspaceEntity airspace)
        {
            this.airspace = airspace;
        }

        public override object DataItem
        {
            get { return this.Airspace; }
        }

        public Garvelix.Aviation.AirspaceEntity Airspace
        {
            get { return airspace; }
            // Only swaps the entity; the cells change on the next Refresh.
            set { airspace = value; }
        }

        protected override void CreateSubItems()
        {
            this.SubItems.Clear();

            // NOTAM airspace is labelled with the fixed word NOTAM rather than its name.
            this.Text = this.airspace.Type != Garvelix.Aviation.AirspaceType.NOTAM ?
                this.airspace.Name
                : "NOTAM";
            this.SubItems.Add(this.airspace.FriendlyType);
            this.SubItems.Add(this.airspace.VerticalGeometry.Bottom.ToString());
            this.SubItems.Add(this.airspace.VerticalGeometry.Top.ToString());
            // A classification of None leaves the cell blank instead of showing the enum name.
            this.SubItems.Add(this.airspace.Classification == Garvelix.Aviation.AirspaceClassification.None ?
                                string.Empty
                                : this.airspace.Classification.ToString());
            this.SubItems.Add(this.airspace.Identifier);
            this.SubItems.Add(this.airspace.CreatorNote);
            this.SubItems.Add(this.airspace.RadioContact);
            this.SubItems.Add(this.airspace.Active.ToString());
        }
    }
}
