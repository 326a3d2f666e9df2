/*
 * Shows one obstruction as a list row: its position as plain text, then its type, altitude and
 * height in feet.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DataCreator
{
    internal class ObstructionGridRow : DataListGridRow
    {
        /// <summary>
        /// Static, so a single image map keyed by obstruction type is shared by every row.
        /// </summary>
        private static Dictionary<Garvelix.Aviation.ObstructionType, System.Drawing.Image> obstructionImages = new Dictionary<Garvelix.Aviation.ObstructionType, System.Drawing.Image>();

        private Garvelix.Aviation.Obstruction obstruction;

        public override object DataItem
        {
            get { return this.Obstruction; }
        }

        public ObstructionGridRow(Garvelix.Aviation.Obstruction obstruction)
        {
            this.obstruction = obstruction;
        }

        public Garvelix.Aviation.Obstruction Obstruction
        {
            get { return obstruction; }
            // Only swaps the obstruction; the cells are rebuilt on the next Refresh.
            set { obstruction = value; }
        }

        protected override void CreateSubItems()
        {
            this.SubItems.Clear();

            this.Text = this.obstruction.Position.ToPlainString();
            this.SubItems.Add(this.obstruction.FriendlyType);
            this.SubItems.Add(this.obstruction.AltitudeFeet.ToString());
            this.SubItems.Add(this.obstruction.HeightFeet.ToString());
        }
    }
}
