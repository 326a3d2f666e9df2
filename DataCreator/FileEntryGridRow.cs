/*
 * Shows one data file entry as a list row with a bold title, a grey file-type label and an icon,
 * all chosen from the entry's EntityType. The constructor fills the row and then listens to the
 * entry's ModifiedChanged event, so each change of the modified flag refreshes the row and adds or
 * drops the " (changed)" suffix.
 */
using System;
using System.Drawing;
using Garvelix.Aviation;

namespace DataCreator
{
    /// <summary>
    /// Represents a single row in the file management list view
    /// </summary>
    internal class FileEntryGridRow : DataListGridRow
    {
        /// <summary>
        /// The entry this row displays; it is set only in the constructor.
        /// </summary>
        private DataEntryBase fileEntry;

        public FileEntryGridRow(DataEntryBase fileEntry)
        {
            this.fileEntry = fileEntry;
            // Fills the row's text and icon before any modification event can fire.
            Refresh();
            fileEntry.ModifiedChanged += new EventHandler(OnFileEntryModifiedChanged);
        }

        public override object DataItem => fileEntry;

        private void OnFileEntryModifiedChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        protected override void CreateSubItems()
        {
            // The enum's numeric value is used directly as the icon index, so each FileImageType
            // value must match an image position.
            ImageIndex = (int)GetImageType();
            // Clearing and then setting Text leaves the title as subitem 0, and the added file
            // type becomes subitem 1, which the indexes below rely on.
            SubItems.Clear();
            Text = fileEntry.Title;
            if (fileEntry.Modified)
            {
                Text += " (changed)";
            }
            SubItems.Add(GetFileType());
            // Without this, the per-subitem font and colour below would be ignored in favour of
            // the item's style.
            UseItemStyleForSubItems = false;
            SubItems[0].Font = frmMain.boldFont;
            SubItems[1].ForeColor = SystemColors.GrayText;
        }

        /// <summary>
        /// Matches the exact type only, so a subclass of a listed type throws
        /// NotSupportedException. For example, Aerodrome gives "Airfields".
        /// </summary>
        private string GetFileType()
        {
            if (fileEntry.EntityType == typeof(RadioAid))
            {
                return "Radio Navigation Aids";
            }
            if (fileEntry.EntityType == typeof(Obstruction))
            {
                return "Obstructions";
            }
            if (fileEntry.EntityType == typeof(Aerodrome))
            {
                return "Airfields";
            }
            if (fileEntry.EntityType == typeof(VisualReportingPoint))
            {
                return "Reporting Points";
            }
            if (fileEntry.EntityType == typeof(InstrumentReportingPoint))
            {
                return "Instrument Reporting Points";
            }
            if (fileEntry.EntityType == typeof(AirspaceEntity))
            {
                return "Airspace";
            }
            if (fileEntry.EntityType == typeof(Airway))
            {
                return "Routes";
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks types in the same order as GetFileType. For example, Aerodrome maps to
        /// FileImageType.Airfield, and any unlisted type throws.
        /// </summary>
        protected FileImageType GetImageType()
        {
            if (fileEntry.EntityType == typeof(RadioAid))
            {
                return FileImageType.RadioAid;
            }
            if (fileEntry.EntityType == typeof(Obstruction))
            {
                return FileImageType.Obstruction;
            }
            if (fileEntry.EntityType == typeof(Aerodrome))
            {
                return FileImageType.Airfield;
            }
            if (fileEntry.EntityType == typeof(VisualReportingPoint))
            {
                return FileImageType.VisualReportingPoint;
            }
            if (fileEntry.EntityType == typeof(InstrumentReportingPoint))
            {
                return FileImageType.InstrumentReportingPoint;
            }
            if (fileEntry.EntityType == typeof(AirspaceEntity))
            {
                return FileImageType.Airspace;
            }
            if (fileEntry.EntityType == typeof(Airway))
            {
                return FileImageType.Airways;
            }
            throw new NotSupportedException();
        }

        public DataEntryBase FileEntry => fileEntry;
    }
}
