/*
 * Backs an entry with a file on disk. The constructor keeps the path and derives the title and
 * entity type from its suffix. Loading and saving read or overwrite the whole file, and the
 * category label is built from the file's folders.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Net.NetworkInformation;
using Garvelix.Aviation;
using System.Threading.Tasks;

namespace DataCreator
{
    internal class FileEntry : DataEntryBase
    {
        #region Constructor

        public FileEntry(string file)
        {
            this.file = file;

            SetPropertiesFromFile(file);
        }

        #endregion

        #region DataEntryBase implementation

        public override async Task<byte[]> LoadRawData(IWin32Window parentUi)
        {
            return await System.IO.File.ReadAllBytesAsync(file);
        }

        public override async Task<bool> SaveRawData(byte[] data, IWin32Window parentUi)
        {
            await System.IO.File.WriteAllBytesAsync(file, data);
            // Reports success once the write completes; an I/O failure surfaces as an exception
            // from the awaited write rather than as false.
            return true;
        }

        #endregion

        #region Misc

        public override string CategoryName
        {
            get
            {
                string directory = Path.GetDirectoryName(file);
                // Files placed directly in the custom data folder get a fixed label.
                if (StringComparer.InvariantCultureIgnoreCase.Compare(directory, Program.CustomDataPath) == 0)
                    return "Custom Data";

                string folder = Path.GetFileName(directory);

                // Strips the last folder and its separator, so C:\Maps\Europe\UK with folder UK
                // becomes C:\Maps\Europe and the result is Europe\UK.
                directory = directory.Substring(0, directory.Length - folder.Length - 1);

                return Path.GetFileName(directory) + @"\" + folder;
            }
        }

        public string File
        {
            get
            {
                return file;
            }
        }

        string file;

        #endregion
    }
}
