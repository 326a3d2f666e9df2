/*
 * Abstract source of data entries. By default it cannot add files, and AddFile returns null unless
 * a subclass overrides both members.
 */
using System.Collections.Generic;

namespace DataCreator
{
    internal abstract class DataProviderBase
    {
        public abstract IEnumerable<DataEntryBase> Files { get; }

        public virtual bool SupportsAddFile
        {
            get { return false; }
        }

        public virtual FileEntry AddFile(string name)
        {
            return null;
        }
    }
}
