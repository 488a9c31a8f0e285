/*
 * Describes one field definition: its tag, type, name and id, all read from the attributes of a
 * single tag and stored as strings.
 */
using System;

namespace BwProjectCtrl
{
    class FieldsClass
    {
        private string _tag = "";
        private string _type;
        private string _name;
        private string _id;

        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Parameter order is tag, type, name, id; passing them in another order would put values
        /// in the wrong properties with no error.
        /// </summary>
        public FieldsClass(string Tag, string Type, string Name, string Id)
        {
            _tag = Tag;
            _type = Type;
            _name = Name;
            _id = Id;
        }

        public FieldsClass()
        {
        }
    }
}
