/*
 * Plain data holders that describe a database field and its lookup entries. BwDbFields carries a
 * field's name, id, type, lock flag, size type and two display flags, plus a list of
 * BwDbLookupFields. Each BwDbLookupFields holds a name, id, type and value. No validation is done:
 * every property reads and writes its backing field directly.
 */
using System.Collections.Generic;


namespace BwWrapper
{
    public class BwDbFields
    {
      

        private string _fieldName = "";
        public string FieldName
        {
            get { return _fieldName; }
            set => _fieldName = value;
        }

        private string _fieldId = "";
        public string FieldId
        {
            get { return _fieldId; }
            set => _fieldId = value;
        }


        private string _fieldType = "";
        public string FieldType
        {
            get { return _fieldType; }
            set => _fieldType = value;
        }

        private bool _dblocked = false;
        public bool DbLocked
        {
            get { return _dblocked; }
            set => _dblocked = value;
        }


        private string _dbsizeType = "";
        public string DbsizeType
        {
            get { return _dbsizeType; }
            set => _dbsizeType = value;
        }

        /// <summary>
        /// ShowInGrid and AllowEditProperties are not set by the constructor, so they stay false
        /// until assigned.
        /// </summary>
        private bool _showInGrid = false;
        public bool ShowInGrid
        {
            get { return _showInGrid; }
            set => _showInGrid = value;
        }
        private bool _allowEditProperties = false;
        public bool AllowEditProperties
        {
            get { return _allowEditProperties; }
            set => _allowEditProperties = value;
        }

        /// <summary>
        /// Starts as an empty list, but the constructor stores the caller's list object itself.
        /// Later changes to that list therefore show here, and a null argument leaves Dbfields
        /// null.
        /// </summary>
        private List<BwDbLookupFields> _dbfields = new List<BwDbLookupFields>();
        public List<BwDbLookupFields> Dbfields
        {
            get { return _dbfields; }
            set => _dbfields = value;
        }
        /// <summary>
        /// Copies each argument straight into its backing field with no checks, so null strings are
        /// stored as given.
        /// </summary>
        public BwDbFields(string FieldName, string FieldId, string FieldType, bool DbLocked, string DbsizeType, List<BwDbLookupFields> Dbfields)
        {
            _fieldName = FieldName;
            _fieldId = FieldId;
            _fieldType = FieldType;
            _dblocked = DbLocked;
            _dbsizeType = DbsizeType;
            _dbfields = Dbfields;

        }
    }
    /// <summary>
    /// A single lookup entry of a field; every value, FieldValue included, is stored as a string.
    /// </summary>
    public class BwDbLookupFields
    {

        public string FieldName
        {
            get { return _fieldName; }
            set => _fieldName = value;
        }

        public string FieldId
        {
            get { return _fieldId; }
            set => _fieldId = value;
        }
        public string FieldType
        {
            get { return _fieldType; }
            set => _fieldType = value;
        }

        public string FieldValue
        {
            get { return _fieldValue; }
            set => _fieldValue = value;
        }

        private string _fieldName = "";
        private string _fieldId = "";
        private string _fieldType = "";
        private string _fieldValue = "";

        public BwDbLookupFields(string FieldName, string FieldId, string FieldType, string FieldValue)
        {
            _fieldName = FieldName;
            _fieldId = FieldId;
            _fieldType = FieldType;
            _fieldValue = FieldValue;

        }
    }

}
