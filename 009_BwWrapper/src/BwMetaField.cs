namespace BwWrapper
{
    /// <summary>
    /// One metadata field to write: FieldName is the metadata name CopyMeta matches, VisibleName
    /// the column caption.
    /// </summary>
    public class BwMetaField
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string VisibleName { get; set; }

        public BwMetaField(string FieldName, string FieldValue) : this(FieldName, FieldValue, FieldName)
        {
        }

        public BwMetaField(string FieldName, string FieldValue, string VisibleName)
        {
            this.FieldName = FieldName;
            this.FieldValue = FieldValue;
            this.VisibleName = VisibleName;
        }
    }
}
