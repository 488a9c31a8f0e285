/*
 * Holds one record of local-file and BW-side file attributes as mutable properties, each backed by
 * a private field with a preset default, with no validation or logic in any accessor.
 */
using System;

namespace BwWrapper
{

    /// <summary>
    /// Setters accept any value, including null for the string properties, so the empty-string
    /// defaults only hold until something assigns over them.
    /// </summary>
    public class BwSyncronizeHelper
    {

        private string _projectnumber = "";
        public string Projectnumber { get => _projectnumber; set => _projectnumber = value; }

        private string _projectname = "";
        public string Projectname { get => _projectname; set => _projectname = value; }

        /// <summary>
        /// Ids start at -1 rather than 0, so code reading Folderid, Fileid or CustomId sees -1
        /// until a value has been assigned.
        /// </summary>
        private int _folderid = -1;
        public int Folderid { get => _folderid; set => _folderid = value; }

        private string _foldername = "";
        public string Foldername { get => _foldername; set => _foldername = value; }

        private int _fileid = -1;
        public int Fileid { get => _fileid; set => _fileid = value; }

        private string _fileName = "";
        public string FileName { get => _fileName; set => _fileName = value; }

        private long _localFileSize = 0;
        public long LocalFileSize { get => _localFileSize; set => _localFileSize = value; }

        /// <summary>
        /// Left unassigned, so it holds default(DateTime), which is DateTime.MinValue, until set;
        /// _bWcreated behaves the same way.
        /// </summary>
        private DateTime _localFileDate;
        public DateTime LocalFileDate { get => _localFileDate; set => _localFileDate = value; }

        private string _localFolderPath = "";
        public string LocalFolderPath { get => _localFolderPath; set => _localFolderPath = value; }

        private long _bWsize = 0;
        public long BWsize { get => _bWsize; set => _bWsize = value; }

        private DateTime _bWcreated;
        public DateTime BWcreated { get => _bWcreated; set => _bWcreated = value; }

        private string _bWFolderPath = "";
        public string BWFolderPath { get => _bWFolderPath; set => _bWFolderPath = value; }

        private string _fileType = "";
        public string FileType { get => _fileType; set => _fileType = value; }

        private string _bWref1 = "";
        public string BWref1 { get => _bWref1; set => _bWref1 = value; }

        private long _bWversion = 0;
        public long BWversion { get => _bWversion; set => _bWversion = value; }

        private string _bWRevisionName = "";
        public string BWRevisionName { get => _bWRevisionName; set => _bWRevisionName = value; }

        /// <summary>
        /// Unlike LocalFileDate and BWcreated, the revision date is kept as a string, so nothing
        /// here parses it or checks its format.
        /// </summary>
        private string _bWRevisionDate = "";
        public string BWRevisionDate { get => _bWRevisionDate; set => _bWRevisionDate = value; }

        private string _bWmD5 = "";
        public string BWMD5 { get => _bWmD5; set => _bWmD5 = value; }

        private bool _bwLock = false;
        public bool BwLock { get => _bwLock; set => _bwLock = value; }

        private string _bindingType = "";
        public string BindingType { get => _bindingType; set => _bindingType = value; }

        /// <summary>
        /// Starts null, so any caller reading FileHelper must assign it first or handle null.
        /// </summary>
        private BwFileHelper _fileHelper = null;
        public BwFileHelper FileHelper { get => _fileHelper; set => _fileHelper = value; }

        private int _customId = -1;
        public int CustomId { get => _customId; set => _customId = value; }

    }

}
