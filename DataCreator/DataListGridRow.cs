/*
 * Base list row that pairs a list entry with its data entity; Refresh rebuilds the cells through
 * each subclass's CreateSubItems.
 */
using System.Windows.Forms;

#nullable disable

namespace DataCreator
{
    internal abstract class DataListGridRow : System.Windows.Forms.ListViewItem
    {
        public abstract object DataItem { get; }

        protected abstract void CreateSubItems();

        public void Refresh()
        {
            CreateSubItems();
        }
    }
}
