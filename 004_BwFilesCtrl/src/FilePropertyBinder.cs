namespace BwFilesCtrl
{
    /// <summary>One metadata field of the edit dialog: header, value type, grid column, value and shown value.</summary>
    public class FilePropertyBinder
    {
        public string FieldName;
        public string FieldType;
        public string OwningColumn;
        public string Fieldvalue;
        public string DisplayValue;

        public FilePropertyBinder(string FieldName, string FieldType, string OwningColumn, string Fieldvalue, string DisplayValue)
        {
            this.FieldName = FieldName;
            this.FieldType = FieldType;
            this.OwningColumn = OwningColumn;
            this.Fieldvalue = Fieldvalue;
            this.DisplayValue = DisplayValue;
        }
    }
}
