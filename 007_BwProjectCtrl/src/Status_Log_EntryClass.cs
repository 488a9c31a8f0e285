/*
 * One status log entry: status, comment and create date from text, company and user from
 * attributes of created_by, all as strings. The reader creates a new instance for each entry and
 * fills it through the setters.
 */
namespace BwProjectCtrl
{
    class Status_Log_EntryClass
    {
        /// <summary>
        /// Status alone starts null and the others start as "", so an entry without a status
        /// element keeps a null Status.
        /// </summary>
        private string _status;
        private string _comment = "";
        private string _create_date = "";
        private string _company = "";
        private string _user = "";

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        public string Create_date
        {
            get { return _create_date; }
            set { _create_date = value; }
        }

        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public Status_Log_EntryClass(string Status, string Comment, string Create_date, string Company, string User)
        {
            _status = Status;
            _comment = Comment;
            _create_date = Create_date;
            _company = Company;
            _user = User;
        }

        public Status_Log_EntryClass()
        {
        }
    }

}
