/*
 * Lists the data files in one directory as file entries, scanned once in the constructor and
 * sorted by file name. AddFile creates an empty file of the requested name on disk and appends its
 * entry. Nothing else updates the list, so files added to the folder by other means stay unseen by
 * this provider.
 */
using System;
using System.Collections.Generic;
using System.IO;

#nullable disable

namespace DataCreator
{
    internal class FilesystemDataProvider : DataProviderBase
    {
        private List<FileEntry> files;

        public FilesystemDataProvider(string path)
        {
            this.Path = path;
            this.PopulateFiles();
        }

        private void PopulateFiles()
        {
            var filenames = new List<string>();

            // Runs one search per recognised naming pattern; a file matching none of them is not
            // listed.
            filenames.AddRange(Directory.GetFiles(this.Path, "*.airfields.csv"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.airfields.xml"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.obstructions.csv"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.airspace"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.airways"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.radioaids.csv"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.vrps.csv"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.irps.csv"));
            filenames.AddRange(Directory.GetFiles(this.Path, "*.waypoints.bin"));

            // Compares bare file names with the culture-sensitive String.CompareTo, merging the
            // per-pattern results into one alphabetical order.
            filenames.Sort((s1, s2) =>
            {
                return System.IO.Path.GetFileName(s1).CompareTo(System.IO.Path.GetFileName(s2));
            });

            this.files = new List<FileEntry>();

            foreach (var filename in filenames)
            {
                this.files.Add(new FileEntry(filename));
            }
        }

        public override IEnumerable<DataEntryBase> Files
        {
            get { return this.files; }
        }

        public override bool SupportsAddFile
        {
            get { return true; }
        }

        public override FileEntry AddFile(string filename)
        {
            // System.IO.Path is written out in full because this class's own Path property hides
            // the name.
            string path = System.IO.Path.Combine(this.Path, filename);

            // Returns null instead of overwriting an existing file.
            if (System.IO.File.Exists(path))
            {
                return null;
            }

            // A name ending in .xml gets a document with an empty AirfieldsList root element; any
            // other name starts as an empty file.
            if (System.IO.Path.GetExtension(filename).EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                System.IO.File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><AirfieldsList />", System.Text.Encoding.UTF8);
            }
            else
            {
                System.IO.File.WriteAllText(path, string.Empty, System.Text.Encoding.UTF8);
            }

            FileEntry entry =  new FileEntry(path);
            // The new entry is appended at the end, not re-sorted into place.
            this.files.Add(entry);
            return entry;
        }

        public string Path { get; private set; }
    }
}
