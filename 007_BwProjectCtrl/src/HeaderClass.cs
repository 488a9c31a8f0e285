/*
 * Stores the capture header's project, address, city, country, applicable_for, generated date and
 * generated by values as plain strings. The reader does not create it: the caller passes an
 * instance, and each header text node overwrites one property, so values absent from the file keep
 * their defaults.
 */
namespace BwProjectCtrl
{
    class HeaderClass
    {
        /// <summary>
        /// Project alone starts as null; the other six start as "", so a header without a project
        /// element leaves Project null while other missing values read as empty.
        /// </summary>
        private string _project;
        private string _address = "";
        private string _city = "";
        private string _country = "";
        private string _applicable_for = "";
        private string _generated_date = "";
        private string _generated_by = "";

        public string Project
        {
            get { return _project; }
            set { _project = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public string Applicable_for
        {
            get { return _applicable_for; }
            set { _applicable_for = value; }
        }

        public string Generated_date
        {
            get { return _generated_date; }
            set { _generated_date = value; }
        }

        public string Generated_by
        {
            get { return _generated_by; }
            set { _generated_by = value; }
        }

        /// <summary>
        /// Sets all seven values at once, in the same order as the fields are declared.
        /// </summary>
        public HeaderClass(string Project, string Address, string City, string Country, string Applicable_for, string Generated_date, string Generated_by)
        {
            _project = Project;
            _address = Address;
            _city = City;
            _country = Country;
            _applicable_for = Applicable_for;
            _generated_date = Generated_date;
            _generated_by = Generated_by;
        }

        public HeaderClass()
        {
        }
    }
}
