/*
 * Holds one web-service file object and one directory object as two settable properties, with no
 * checks or links between them.
 */
using BwWrapper;

namespace BwLocateAndAnalyse
{
    class ValidBwFile
    {
        public BwWrapper.dk.valnetix.ws.FileVW BWFile
        {
            get { return _bWFile; }
            set { _bWFile = value; }
        }
        
        public BwWrapper.dk.valnetix.ws.DirVW BwDir
        {
            get { return _bwDir; }
            set { _bwDir = value; }
        }

        /// <summary>
        /// Both fields start null, so each property reads null until it is set.
        /// </summary>
        private BwWrapper.dk.valnetix.ws.FileVW _bWFile = null;
        private BwWrapper.dk.valnetix.ws.DirVW _bwDir = null;
    }
}
