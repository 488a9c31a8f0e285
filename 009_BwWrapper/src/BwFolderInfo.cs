/*
 * Groups a numeric folder id, a web-service directory object and a path string as settable
 * properties, with no checks tying them together.
 */
using BwWrapper.dk.valnetix.ws;

namespace BwWrapper
{
    public class BwFolderInfo
    {

        public int FolderId
        {
            get { return _folderId; }
            set { _folderId = value; }
        }
        
        public DirVW BwDir
        {
            get { return _bwDir; }
            set { _bwDir = value; }
        }

        public string BwDirPath
        {
            get { return _bwDirPath; }
            set { _bwDirPath = value; }
        }

        /// <summary>
        /// Unset instances read id 0, a null directory and an empty path.
        /// </summary>
        private int _folderId = 0;
        private DirVW _bwDir = null;
        private string _bwDirPath = "";
    }
}
