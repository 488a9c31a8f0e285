/*
 * Pairs a path string with a registration object; both are set through the constructor or the
 * properties, and nothing here checks or derives them.
 */
namespace BwProjectCtrl
{
    class PathClass
    {
        /// <summary>
        /// Path starts as "" and Registration as null.
        /// </summary>
        private string _path = "";

        private RegistrationsClass _registration;

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public RegistrationsClass Registration
        {
            get { return _registration; }
            set { _registration = value; }
        }

        public PathClass(string Path, RegistrationsClass Registration)
        {
            _path = Path;
            _registration = Registration;

        }

        public PathClass()
        {
        }
    }
}
