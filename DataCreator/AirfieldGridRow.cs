/*
 * Shows one aerodrome as a list row: name, ICAO identifier and type, then runway, circuit and
 * mapping progress, each coloured by how complete that data is, then the last-updated date. Cells
 * are rebuilt only when Refresh calls CreateSubItems. The static AirfieldNeedsAttention applies
 * the same three completeness checks to decide whether an aerodrome should be flagged, without
 * needing a row.
 */
using System;
using System.Drawing;

using Garvelix.PelroZo.Drawing;

#nullable disable

namespace DataCreator
{
    internal class AirfieldGridRow : DataListGridRow
    {
        private Garvelix.Aviation.Aerodrome airfield;
        private System.Drawing.Bitmap bitmap;

        public AirfieldGridRow(Garvelix.Aviation.Aerodrome airfield)
        {
            this.airfield = airfield;
            // Without this, WinForms draws every sub-item in the row's own colours, and the
            // per-cell ForeColor set in CreateSubItems has no effect.
            this.UseItemStyleForSubItems = false;
        }

        public override object DataItem
        {
            get { return this.Airfield; }
        }

        public Garvelix.Aviation.Aerodrome Airfield
        {
            get { return airfield; }
            // Replacing the aerodrome does not rebuild the cells; call Refresh afterwards.
            set 
            { 
                airfield = value;
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
            }
        }

        protected override void CreateSubItems()
        {
            this.SubItems.Clear();

            this.Text = this.airfield.Name;
            // An aerodrome with no ICAO entity gets an empty cell, so the later columns keep their
            // positions.
            this.SubItems.Add(this.airfield.IcaoEntity != null ?
                this.airfield.IcaoEntity.Identifier
                : string.Empty);
            this.SubItems.Add(this.airfield.FriendlyType);

            string progress;
            Color colour;

            DataCompleteness completeness = AirfieldDataCompleteness.GetRunwayStatus(this.airfield, out progress);
            colour = GetCompletenessForecolor(completeness);
            this.SubItems.Add(progress);
            // The progress text was just added, so the last sub-item is the one to colour.
            this.SubItems[this.SubItems.Count - 1].ForeColor = colour;

            completeness = AirfieldDataCompleteness.GetCircuitStatus(this.airfield, out progress);
            colour = GetCompletenessForecolor(completeness);
            this.SubItems.Add(progress);
            this.SubItems[this.SubItems.Count - 1].ForeColor = colour;

            completeness = AirfieldDataCompleteness.GetMappingStatus(this.airfield, out progress);
            colour = GetCompletenessForecolor(completeness);
            this.SubItems.Add(progress);
            this.SubItems[this.SubItems.Count - 1].ForeColor = colour;

            // Uses a fixed, zero-padded year-month-day pattern whatever the user's locale date
            // format.
            this.SubItems.Add(this.airfield.LastUpdated.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// Maps each completeness level to a cell colour: Missing is red, Basic is orange and
        /// Complete is green. Any other value throws NotSupportedException, so a new level must be
        /// handled here.
        /// </summary>
        private System.Drawing.Color GetCompletenessForecolor(DataCompleteness completeness)
        {
            switch (completeness)
            {
                case DataCompleteness.Missing:
                    return ColorUtility.Red;

                case DataCompleteness.Basic:
                    return ColorUtility.Orange;

                case DataCompleteness.Complete:
                    return ColorUtility.Green;

                default:
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Non-public-use aerodromes are never flagged. Any other aerodrome is flagged as soon as
        /// its mapping, runway or circuit data falls short of Complete. The checks run in that
        /// order and stop at the first miss, and the progress text from each check is discarded.
        /// </summary>
        public static bool AirfieldNeedsAttention(Garvelix.Aviation.Aerodrome airfield)
        {
            if (airfield.TrafficType == Garvelix.Aviation.AirfieldPrimaryTrafficType.NonPublicUse)
            {
                return false;
            }

            string text;

            if (AirfieldDataCompleteness.GetMappingStatus(airfield, out text) != DataCompleteness.Complete)
            {
                return true;
            }

            if (AirfieldDataCompleteness.GetRunwayStatus(airfield, out text) != DataCompleteness.Complete)
            {
                return true;
            }

            if (AirfieldDataCompleteness.GetCircuitStatus(airfield, out text) != DataCompleteness.Complete)
            {
                return true;
            }

            return false;
        }
    }
}
