/*
 * Shows a reporting point as a list row of name, identifier, type, flags and raw associated-entity
 * text, rebuilt on each Refresh.
 */
using System;

#nullable disable

namespace DataCreator
{
    internal class VrpGridRow : DataListGridRow
    {
        private Garvelix.Aviation.VisualReportingPoint vrp;

        public VrpGridRow(Garvelix.Aviation.VisualReportingPoint vrp)
        {
            this.vrp = vrp;
        }

        public override object DataItem
        {
            get { return this.Vrp; }
        }

        public Garvelix.Aviation.VisualReportingPoint Vrp
        {
            get { return vrp; }
            // Only swaps the point; the cells change on the next Refresh.
            set { vrp = value; }
        }

        protected override void CreateSubItems()
        {
            this.SubItems.Clear();

            this.Text = this.vrp.Name;
            this.SubItems.Add(this.vrp.Identifier);
            // The type label comes from Obstruction.GetFriendlyEnum, which is told explicitly that
            // the value is a ReportingPointType.
            this.SubItems.Add(Garvelix.Aviation.Obstruction.GetFriendlyEnum(typeof(Garvelix.Aviation.ReportingPointType), this.vrp.Type));
            this.SubItems.Add(this.vrp.Flags.ToString());
            this.SubItems.Add(this.vrp.AssociatedEntityRaw);
        }
    }
}
