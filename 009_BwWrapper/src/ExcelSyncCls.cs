/*
 * Holds one pairing of an Excel-side name and id with a Bw-side name and id, as four strings that
 * start empty and can be set through the constructor or the properties.
 */
using System.Windows.Forms;

namespace BwWrapper
{
    public class ExcelSyncCls
    {
        private string _excelName = "";
        private string _excelId = "";
        private string _bwName = "";
        private string _bwId = "";

        public string ExcelName { get { return _excelName; } set { _excelName = value;} }
        public string ExcelId { get { return _excelId; } set { _excelId = value;} }
        public string BwName { get { return _bwName; } set { _bwName = value; } }
        public string BwId { get { return _bwId; } set { _bwId = value; } }
        /// <summary>
        /// Stores the arguments as given, so a null argument replaces the empty-string default.
        /// </summary>
        public ExcelSyncCls(string ExcelName,string ExcelId,string BwName,string BwId)
        {
            _excelName = ExcelName;
            _excelId = ExcelId;
            _bwName = BwName;
            _bwId = BwId;
        }
    }
}
