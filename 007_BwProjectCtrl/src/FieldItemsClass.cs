/*
 * Pairs a field_id with the value recorded for it in a registration, both strings; Value is ""
 * when the item carries no text.
 */
namespace BwProjectCtrl
{
    class FieldItemsClass
    {
        private string _id = "";
        private string _value;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public FieldItemsClass(string Id, string Value)
        {
            _id = Id;
            _value = Value;

        }

        public FieldItemsClass()
        {
        }
    }
}
