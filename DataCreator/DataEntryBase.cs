/*
 * Describes a data source that the creator loads and saves as raw bytes. Subclasses supply the
 * reading and writing, while this base derives a display title and entity type from a file name
 * and keeps an untyped data object with a modified flag. A subclass constructor calls
 * SetPropertiesFromFile so that Title and EntityType are filled before use. Setting Modified
 * raises ModifiedChanged only when the flag actually flips.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Garvelix.Aviation;
using System.Windows.Forms;

namespace DataCreator
{
    internal abstract class DataEntryBase
    {
        /// <summary>
        /// Holds the entry's content as an untyped object; nothing in this base reads or checks it,
        /// so its type is up to the code that sets Data.
        /// </summary>
        private object data;
        /// <summary>
        /// Backing flag for Modified; it is changed only through the setter so that the event
        /// fires.
        /// </summary>
        private bool modified;

        protected DataEntryBase() { }

        /// <summary>
        /// Loads the raw byte data.
        /// </summary>
        public abstract Task<byte[]> LoadRawData(IWin32Window parentUi);

        /// <summary>
        /// Saves the raw byte data.
        /// </summary>
        public abstract Task<bool> SaveRawData(byte[] data, IWin32Window parentUi);

        /// <summary>
        /// Matches the compound suffix case-insensitively and strips exactly that many characters
        /// from the file name. For example, C:\Data\UK.vrps.csv gives Title UK.vrps.csv, and
        /// removing 9 characters leaves UK with EntityType VisualReportingPoint.
        /// </summary>
        protected void SetPropertiesFromFile(string file)
        {
            //Trim the title
            Title = Path.GetFileName(file);

            if (file.EndsWith(".radioaids.csv", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 14);				// Remove the extension
                EntityType = typeof(RadioAid);
                return;					// Finished
            }
            if (file.EndsWith(".obstructions.csv", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 17);				// Remove the extension
                EntityType = typeof(Obstruction);
                return;					// Finished
            }
            if (file.EndsWith(".airfields.csv", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 14);				// Remove the extension
                EntityType = typeof(Aerodrome);
                return;					// Finished
            }
            // XML airfield files yield the same Aerodrome type as the CSV form, and both suffixes
            // are 14 characters long.
            if (file.EndsWith(".airfields.xml", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 14);				// Remove the extension
                EntityType = typeof(Aerodrome);
                return;					// Finished
            }
            if (file.EndsWith(".vrps.csv", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 9);				// Remove the extension
                EntityType = typeof(VisualReportingPoint);
                return;					// Finished
            }
            if (file.EndsWith(".waypoints.bin", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 14);				// Remove the extensions
                EntityType = typeof(VisualReportingPoint);
                return;					// Finished
            }
            if (file.EndsWith(".irps.csv", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 9);				// Remove the extensions
                EntityType = typeof(InstrumentReportingPoint);
                return;					// Finished
            }
            if (file.EndsWith(".airspace", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 9);				// Remove the extensions
                EntityType = typeof(AirspaceEntity);
                return;					// Finished
            }
            if (file.EndsWith(".airways", StringComparison.InvariantCultureIgnoreCase))
            {
                Title = Title.Substring(0, Title.Length - 8);				// Remove the extensions
                EntityType = typeof(Airway);
                return;					// Finished
            }

            // Any other suffix, including a plain .csv, is rejected, so entries can only be built
            // for the listed file kinds.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Empty unless a subclass overrides it to group entries.
        /// </summary>
        public virtual string CategoryKey { get { return string.Empty; } }

        public virtual string CategoryName { get { return string.Empty; } }

        public string Title { get; protected set; }

        public Type EntityType { get; protected set; }

        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        public bool Modified
        {
            get { return modified; }
            set
            {
                // Comparing first keeps repeated assignments of the same value from raising
                // ModifiedChanged.
                if (value != modified)
                {
                    modified = value;
                    OnModifiedChanged(EventArgs.Empty);
                }
            }
        }

        private void OnModifiedChanged(EventArgs e)
        {
            if (ModifiedChanged != null)
                ModifiedChanged(this, e);
        }

        public event EventHandler ModifiedChanged;
    }
}
