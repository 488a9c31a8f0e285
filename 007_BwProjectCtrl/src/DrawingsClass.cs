/*
 * Carries one drawing from the capture file: an id from its attribute plus description, file name
 * and URL from text. It is created with the parameterless constructor and its properties are set
 * one by one as nodes arrive.
 */
namespace BwProjectCtrl
{
    class DrawingsClass
    {
        /// <summary>
        /// Id starts as "", the other three as null; Id is overwritten from the attribute, which is
        /// null when absent.
        /// </summary>
        private string _id = "";
        private string _description;
        private string _name;
        private string _url;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public DrawingsClass(string Id, string Description, string Name, string Url)
        {
            _id = Id;
            _description = Description;
            _name = Name;
            _url = Url;

        }

        public DrawingsClass()
        {
        }
    }
}
