/*
 * Sorts ListView rows by a date held in one column. Compare parses the two items' subitem texts as
 * DateTime values and compares them. SortColumn picks the column, and Order picks the direction.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BwLocateAndAnalyse
{
    public class DateComparer : IComparer
    {
        private int _colIndex;
        private SortOrder OrderOfSort = SortOrder.Ascending;

        public DateComparer(int colIndex)
        {
            this._colIndex = colIndex;
        }

        /// <summary>
        /// If either cell does not parse as a date, the catch compares the two raw texts as strings
        /// instead. A column that mixes dates with other text therefore still sorts without
        /// throwing.
        /// </summary>
        public int Compare(object x, object y)
        {
            int returnVal;
            try
            {
                DateTime result1 = DateTime.Parse(((ListViewItem)x).SubItems[this._colIndex].Text);
                DateTime result2 = DateTime.Parse(((ListViewItem)y).SubItems[this._colIndex].Text);

                returnVal = DateTime.Compare(result1, result2);
            }
            catch
            {
                returnVal = String.Compare(((ListViewItem)x).SubItems[this._colIndex].Text.ToString(),
                    ((ListViewItem)y).SubItems[this._colIndex].Text.ToString());
            }

            // Only Descending flips the sign. Any other order, including None, keeps the ascending
            // result.
            if (OrderOfSort == SortOrder.Descending) returnVal *= -1;

            return returnVal;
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
