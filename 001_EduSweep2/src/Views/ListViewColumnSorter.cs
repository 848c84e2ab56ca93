using System;
using System.Collections;
using System.Windows.Forms;

namespace EduSweep_2.Views
{
    /// <summary>
    /// Orders list view rows by the text of column SortColumn, ignoring case; SortOrder.None
    /// leaves the rows in the order they were added.
    /// </summary>
    class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            if (this.Order == SortOrder.None)
                return 0;

            string textX = ((ListViewItem)x).SubItems[this.SortColumn].Text;
            string textY = ((ListViewItem)y).SubItems[this.SortColumn].Text;
            int result = String.Compare(textX, textY, StringComparison.OrdinalIgnoreCase);

            return this.Order == SortOrder.Ascending ? result : -result;
        }
    }
}
