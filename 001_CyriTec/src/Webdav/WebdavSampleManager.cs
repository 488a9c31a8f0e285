/*
 * Sits between a Windows Forms view and WebDAVClient. It keeps the host and credentials, owns one
 * client, and turns the client's events into three of its own. InitializeParams must run first,
 * since every operation calls the client it creates. Folder listings come back through
 * RefreshFolderSuccess or RefreshFolderFailed. Delete, copy, move and upload all finish through
 * the single FsOpResponse event. Paths come from the RelativePath of WebdavItemInfo entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Webdav
{
    internal class WebdavSampleManager
    {
        private string _host;
        private string _username;
        private string _password;

        /// <summary>
        /// Null until InitializeParams runs, so any operation before that throws
        /// NullReferenceException.
        /// </summary>
        private WebDAVClient _client;

        // Event definition
        public event RefreshFolderSuccessDel RefreshFolderSuccess;
        public event RefreshFolderFailedDel RefreshFolderFailed;
        public event FsOpResponseDel FsOpResponse;

        public WebdavSampleManager()
        {
        }

        #region  Implementation

        public void InitializeParams(string host, string username, string passowrd)
        {
            _host = host;
            _username = username;
            _password = passowrd;

            // Handlers come off the previous client before a new one is built, so replies still
            // pending on the old client no longer reach this manager's events.
            ClearClient();
            InitClient();
        }

        /// <summary>
        /// Only detaches the handlers; the client reference stays until the next InitializeParams
        /// replaces it.
        /// </summary>
        public void FinalizeManager()
        {
            ClearClient();
        }
        
        private void InitClient()
        {
            _client = new WebDAVClient(_host, _username, _password);
            _client.PropfindComplete += new PropfindCompleteDel(GetFolderChildrenResponse);
            _client.DeleteComplete += new DeleteCompleteDel(FSOpFinished);
            _client.CopyComplete += new CopyCompleteDel(FSOpFinished);
            _client.MoveComplete += new MoveCompleteDel(FSOpFinished);
            _client.UploadComplete += new UploadCompleteDel(FSOpFinished);
        }

        private void ClearClient()
        {
            if (_client != null)
            {
                // Removing with a newly built delegate works because delegates compare equal by
                // target and method.
                _client.PropfindComplete -= new PropfindCompleteDel(GetFolderChildrenResponse);
                _client.DeleteComplete -= new DeleteCompleteDel(FSOpFinished);
                _client.CopyComplete -= new CopyCompleteDel(FSOpFinished);
                _client.MoveComplete -= new MoveCompleteDel(FSOpFinished);
                _client.UploadComplete -= new UploadCompleteDel(FSOpFinished);
            }
        }

        #endregion

        #region Public methods

        public void Connect()
        {
            // An empty path lists the host root, since Propfind turns it into "/".
            GetFolderChildren("");
        }

        public void RefreshFolder(string relativePath)
        {
            GetFolderChildren(relativePath);
        }

        private void GetFolderChildren(string relativePath)
        {
            _client.Propfind(relativePath);
        }

        /// <summary>
        /// Routes the reply by the success flag. On failure the folder href is always empty and the
        /// item list is not passed on.
        /// </summary>
        private void GetFolderChildrenResponse(string folderHref, bool requestSuccessfull, int statusCode, string responseStr, List<WebdavItemInfo> files)
        {
            if (requestSuccessfull)
            {
                if (RefreshFolderSuccess != null)
                {
                    RefreshFolderSuccess(folderHref, files);
                }
            }
            else
            {
                if (RefreshFolderFailed != null)
                {
                    RefreshFolderFailed(folderHref, statusCode, responseStr);
                }
            }
        }
        
        public void Open(WebdavItemInfo itemInfo)
        {
            string remotePath = itemInfo.RelativePath;
            _client.OpenDrawing(remotePath);
        }
  
        public void Delete(WebdavItemInfo itemInfo)
        {
            string remotePath = itemInfo.RelativePath;
            _client.Delete(remotePath);
        }

        public void Copy(WebdavItemInfo srcInfo, WebdavItemInfo dstInfo)
        {
            string remoteSrcPath = srcInfo.RelativePath;
            // The target is the destination folder's path plus the source's name: /docs and a.txt
            // give /docs/a.txt. A source path ending in '/' makes WebDAVClient give the target a
            // trailing slash too. Overwrite is always requested.
            string remoteDstPath = dstInfo.RelativePath + "/" + srcInfo.Name;
            _client.Copy(remoteSrcPath, remoteDstPath, true);
        }

        public void Move(WebdavItemInfo srcInfo, WebdavItemInfo dstInfo)
        {
            string remoteSrcPath = srcInfo.RelativePath;
            string remoteDstPath = dstInfo.RelativePath + "/" + srcInfo.Name;
            // Same target rule and forced overwrite as Copy.
            _client.Move(remoteSrcPath, remoteDstPath, true);
        }

        public void Upload(string localFilePath, WebdavItemInfo dstInfo)
        {
            string name = System.IO.Path.GetFileName(localFilePath);
            string remoteDstPath = dstInfo.RelativePath + "/" + name;
            _client.Upload(localFilePath, remoteDstPath);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shared by four client events, so listeners cannot tell delete, copy, move and upload
        /// results apart.
        /// </summary>
        private void FSOpFinished(bool requestSuccessfull, int statusCode, string responseStr)
        {
            if (FsOpResponse != null)
            {
                FsOpResponse(requestSuccessfull, statusCode, responseStr);
            }
        }

        #endregion
    }
}
