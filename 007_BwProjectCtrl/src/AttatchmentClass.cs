/*
 * Holds one attachment of a registration, a name and a URL as strings, created empty and filled
 * from child text nodes.
 */
namespace BwProjectCtrl
{
    class AttatchmentClass
    {
        /// <summary>
        /// Name starts as "" but Url as null, so an attachment without a url element keeps a null
        /// Url.
        /// </summary>
        private string _name = "";
        private string _url;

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

        public AttatchmentClass(string Name, string Url)
        {
            _name = Name;
            _url = Url;
        }
        public AttatchmentClass()
        {

        }
    }

}
