/*
 * Sorts ListView rows by a whole number held in one column. Compare parses the subitem text of
 * both items and compares the integers. SortColumn picks the column, and Order picks the
 * direction.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BwLocateAndAnalyse
{

    public class IntegerComparer : IComparer
    {
        private int _colIndex;
        private SortOrder OrderOfSort = SortOrder.Ascending;

        public IntegerComparer(int colIndex)
        {
            this._colIndex = colIndex;
        }

        public int Compare(object x, object y) // IComparer Member
        {
            // Spaces are removed before parsing, so "1 024" becomes 1024. Text that is still not
            // an integer after that makes Int32.Parse throw, with no fallback.
            int intX = Int32.Parse((x as ListViewItem).SubItems[_colIndex].Text.Replace(" ", ""));
            int intY = Int32.Parse((y as ListViewItem).SubItems[_colIndex].Text.Replace(" ", ""));

            if (OrderOfSort == SortOrder.Ascending)
            {
                return intX.CompareTo(intY);
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                return -intX.CompareTo(intY);
            }
            else
            {
                // With SortOrder.None every pair compares equal, so the sort imposes no order.
                return 0;
            }
        }

        public int SortColumn
        {
            set
            {
                _colIndex = value;
            }
            get
            {
                return _colIndex;
            }
        }

        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }

    }

}
