using System;

namespace BwWrapper
{
    /// <summary>
    /// The folder-files progress window (host of BwEnums.GetFolders); 005 names only its
    /// completion arguments.
    /// </summary>
    public class FrmFolderFilesBackWorker
    {
        public class CompletedArgs : EventArgs
        {
        }
    }
}
