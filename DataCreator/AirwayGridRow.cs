/*
 * Summarises an airway as one list row: the display name of its first section, its note, the
 * overall vertical band across all sections, the section count and a point count.
 */
#nullable disable

namespace DataCreator
{
    internal class AirwayGridRow : DataListGridRow
    {
        private Garvelix.Aviation.Airway airway;

        public AirwayGridRow(Garvelix.Aviation.Airway airway)
        {
            this.airway = airway;
        }

        public override object DataItem
        {
            get { return airway; }
        }

        public Garvelix.Aviation.Airway Airway
        {
            get { return airway; }
            set { airway = value; }
        }

        protected override void CreateSubItems()
        {
            this.SubItems.Clear();

            int points = 0;
            // Starts at the extremes so the first section always narrows them: the lowest minimum
            // starts at Unlimited and the highest maximum at SeaLevel, both compared through
            // GetAltitude(0).
            Garvelix.Mapping.VerticalPosition minLimit = Garvelix.Mapping.VerticalPosition.Unlimited;
            Garvelix.Mapping.VerticalPosition maxLimit = Garvelix.Mapping.VerticalPosition.SeaLevel;

            foreach (Garvelix.Aviation.AirwaySection section in this.airway.Sections)
            {
                // Adds each section's segment count, and the single extra point is added after the
                // loop; for example, sections of 3 and 4 points give 2 + 3 + 1 = 6.
                points += section.Geometry.Points.Length - 1;

                if (section.MinimumLevel.GetAltitude(0) < minLimit.GetAltitude(0))
                {
                    minLimit = section.MinimumLevel;
                }

                if (section.MaximumLevel.GetAltitude(0) > maxLimit.GetAltitude(0))
                {
                    maxLimit = section.MaximumLevel;
                }
            }

            points++;

            // Sections must be non-empty, since the row's label is read from the first one.
            this.Text = this.airway.Sections[0].GetNameForDisplay();
            this.SubItems.Add(this.airway.CreatorNote);
            this.SubItems.Add(Garvelix.Aviation.AirspaceEntity.FormatFriendlyVerticalGeometry(new Garvelix.Mapping.VerticalGeometry(minLimit, maxLimit), false, false));
            this.SubItems.Add(this.airway.Sections.Count.ToString("n0"));
            this.SubItems.Add(points.ToString());
        }
    }
}
