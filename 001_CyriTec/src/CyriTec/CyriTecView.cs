/*
 * Hosts a file browser for a WebDAV server inside a user control: it signs in through
 * Webdav.WebdavSampleManager, shows the server's folders in a tree filled on demand, and runs
 * delete, copy, move and multi-file upload requests. Requests go out through _manager, whose
 * callbacks RefreshFolderSuccess, RefreshFolderFailed and FsOpFinished use Invoke to run on the
 * control's thread before touching controls. Tree nodes are keyed by item Href, so replies are
 * matched to nodes with Nodes.Find. The pending operation lives in _fsOpMode, _fsOpSrc and
 * _fsOpDst, which FsOpFinished reads to decide what to refresh, and uploads are queued in lwFiles
 * and sent one at a time. Logins, logouts, deletes and uploads are also logged through
 * ServiceTFMClient once SetWsTipsConnection has set an application name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using Bw_Common;
using System.ServiceModel;
using TIPS_WCF;
using MibeRoWs;

namespace CyriTec
{
    public partial class CyriTecView : UserControl
    {
        /// <summary>
        /// Decides which login controls SetConnectionStatus shows or enables; Connecting lasts from
        /// the connect click until the first folder reply arrives.
        /// </summary>
        enum ConnectionStatus
        {
            NotConnected,
            Connecting,
            Connected
        }

        /// <summary>
        /// Names the operation whose reply FsOpFinished is waiting for; COPY and MOVE are set by
        /// the copy and cut buttons before any request is sent, and FsOpFinished resets the mode to
        /// NONE.
        /// </summary>
        enum FsOpMode
        {
            NONE,
            DELETE,
            COPY,
            MOVE,
            UPLOAD
        }

        /// <summary>
        /// Fallback host address, used when no WebDavHost value is stored in the registry.
        /// </summary>
        const String HOST_URL = "https://dav.autocadws.com";
        /// <summary>
        /// Text of the placeholder child shown while a folder listing is being fetched.
        /// </summary>
        const String LOADING = "loading ...";
        /// <summary>
        /// Text of the placeholder child given to each folder node, so the tree shows an expander
        /// before the folder's contents are loaded.
        /// </summary>
        const String DUMMY = "*";
        /// <summary>
        /// Text of the placeholder child shown for a folder with no items, and for the root before
        /// connecting. All three placeholders are plain TreeNodes, so casting them to
        /// WebdavTreeNode yields null.
        /// </summary>
        const String EMPTY = "---- empty ----";
        const String XML_BOX_DEFULT_TEXT = "Once clicking on a file/folder, the properties xml will be displayed here";

        /// <summary>
        /// Sends the WebDAV requests and reports back through the three events wired in
        /// CyriTecView_Load; it is null until the control has loaded.
        /// </summary>
        Webdav.WebdavSampleManager _manager;
        ConnectionStatus _connectionStatus;
        WebdavTreeNode _rootNode;
        /// <summary>
        /// Set just before RefreshFolderSuccess expands a node itself, so the BeforeExpand this
        /// raises is skipped instead of starting another fetch of the same folder.
        /// </summary>
        Boolean _manualExpand;
        FsOpMode _fsOpMode;
        /// <summary>
        /// False while a request is in flight; UpdateFsOpsButtons then keeps the operation buttons
        /// disabled until FsOpFinished sets it back.
        /// </summary>
        Boolean _fsOpsEnabled;
        /// <summary>
        /// Stops the upload queue, because ThisGetNextFile returns an empty name while it is set.
        /// Stop, a click on the upload panel, and ThisSetStaus after the last row set it;
        /// DoUploadToWsFromClipBoard clears it.
        /// </summary>
        Boolean IsCancelled = false;
        /// <summary>
        /// Item chosen by copy or cut; paste reads it, and after a move FsOpFinished uses it to
        /// refresh the item's old parent.
        /// </summary>
        Webdav.WebdavItemInfo _fsOpSrc;
        /// <summary>
        /// Target of the current request: the folder for paste or upload, or the item itself for
        /// delete.
        /// </summary>
        Webdav.WebdavItemInfo _fsOpDst;
        /// <summary>
        /// Created in the constructor and read by GetFileForUpload.
        /// </summary>
        FrmWsUploader frmUp = null;

        /// <summary>
        /// Path of the file being uploaded and name of the item being deleted; both are appended to
        /// the log entries FsOpFinished sends.
        /// </summary>
        private string filePathToUpload = "";
        private string filePathToDelete = "";
      
        // tips ws
        private string _appname = "";
        /// <summary>
        /// Tag set by each upload entry point (Button, Drag/Drop, RightClick, Ctrl+V) and appended
        /// to the Upload and Delete log action names, for example UploadButton.
        /// </summary>
        private string actiontype = "";
        private int _userWnTipsId = 0;
        private string _userName = "";
        /// <summary>
        /// Built on the first SaveActionToTipsWs call and then reused; set back to null after a
        /// failed InsertLog so that the next call builds a new one.
        /// </summary>
        ServiceTFMClient fsClient = null;

        public CyriTecView()
        {
            // InitializeComponent must run first, because SetUpUploadGrid configures lwFiles,
            // which it creates.
            InitializeComponent();
            SetUpUploadGrid();
            frmUp = new FrmWsUploader();
        }

        /// <summary>
        /// Turns on action logging. _appname starts empty and callers skip logging while it is
        /// empty; the appended suffix keeps it non-empty even when Appname is empty.
        /// </summary>
        public void SetWsTipsConnection(string Appname, int UserWnTipsId, string UserName)
        {
            _appname = Appname + "-AutocadWS";
            _userWnTipsId = UserWnTipsId;
            _userName = UserName;
        }

        /// <summary>
        /// Writes one log entry for Action. The client is built once, with a text-encoded HTTPS
        /// binding that allows cookies, 5,000,000-byte message, buffer and array limits, and
        /// 30-minute timeouts. TipsWs.GetUserById then looks up the code record for _userWnTipsId,
        /// and the entry is inserted only when that lookup succeeds. Failures are swallowed: a
        /// construction error leaves the client null and returns, and an InsertLog error aborts the
        /// client and drops it.
        /// </summary>
        public void SaveActionToTipsWs (String Action)
        {
            CodeInfo setCode = new CodeInfo();

            // do not destroy the connection, keep it alive
            if (fsClient == null)
            {

                BasicHttpsBinding binding = new BasicHttpsBinding();
                // The service address is read from the registry, with a built-in default when no
                // Services/Tips value is stored.
                EndpointAddress address = new EndpointAddress(RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "Tips", "https://code2.fenrilio.no/tips_wcf/ServiceTFM.svc/ssl"));
                try
                {
                    fsClient = new ServiceTFMClient(binding, address);
                }
                catch (System.Exception ex)
                {
                    String t = ex.Message;
                }

                if (fsClient == null)
                    return;


                if (fsClient != null)
                {
                    fsClient.Endpoint.Address = address;

                    if (fsClient.Endpoint.Binding is BasicHttpsBinding)
                    {
                        BasicHttpsBinding httpsBinding = (BasicHttpsBinding)fsClient.Endpoint.Binding;
                        httpsBinding.MessageEncoding = WSMessageEncoding.Text;
                        httpsBinding.AllowCookies = true;
                        int MaxSize = 5000000; // 5.000.000 byte  5000000
                        TimeSpan Timeout = new TimeSpan(0,30,00) ;
                        httpsBinding.MaxReceivedMessageSize = MaxSize;
                        httpsBinding.MaxBufferSize = MaxSize;



                        httpsBinding.ReaderQuotas.MaxArrayLength = MaxSize;
                        httpsBinding.CloseTimeout = Timeout;
                        httpsBinding.SendTimeout = Timeout;
                        httpsBinding.ReceiveTimeout = Timeout;        
                        httpsBinding.OpenTimeout = Timeout;        

                    }
                }
                
            }



            //receives userid
            if (fsClient != null)
            {
                

               // The client is passed by reference, so GetUserById can replace or clear fsClient;
               // that is why fsClient is checked for null again below. setCode is also filled by
               // reference.
               bool success = TipsWs.GetUserById(this._userWnTipsId, ref setCode, ref fsClient);

                if (success)
                {
                    if (fsClient!=null)
                    {
                        UserLog ul = new UserLog();
                        ul.iCodeID = setCode.iID;
                        ul.sInfo = Action;
                        try
                        {
                            fsClient.InsertLog(ul);
                        }
                        catch (System.Exception)
                        {
                            // Abort tears the channel down without a graceful close. Nulling the
                            // field makes the next call rebuild the client.
                            fsClient.Abort();
                            fsClient = null;
                        }
                    }
                            
                }
            }
        }

     
        /// <summary>
        /// Sets up two detail columns, Filename and Status. ThisGetNextFile and ThisSetStaus write
        /// the Status column through SubItems[1], so ThisAddFiles gives each row an empty second
        /// sub-item.
        /// </summary>
        public void SetUpUploadGrid()
        {
            ListView lw1 = lwFiles;

            lw1.View = View.Details;
            lw1.Columns.Add("Filename", 100, HorizontalAlignment.Left);
            lw1.Columns.Add("Status", 100, HorizontalAlignment.Left);

            lw1.LabelEdit = false;
            lw1.AllowColumnReorder = true;
            lw1.CheckBoxes = false;
            lw1.FullRowSelect = true;
            lw1.GridLines = false;
            lw1.HideSelection = false;
        }
        /// <summary>
        /// Creates the request manager and subscribes its callbacks on Load, before any button can
        /// start a request; InitView then builds the root node.
        /// </summary>
        private void CyriTecView_Load(object sender, EventArgs e)
        {
           
          
            ToolTip t = new ToolTip();
            t.SetToolTip(btnInformation,"Information");


            _manager = new Webdav.WebdavSampleManager();
            _manager.RefreshFolderSuccess += new Webdav.RefreshFolderSuccessDel(this.RefreshFolderSuccess);
            _manager.RefreshFolderFailed += new Webdav.RefreshFolderFailedDel(this.RefreshFolderFailed);
            _manager.FsOpResponse += new Webdav.FsOpResponseDel(this.FsOpFinished);

            _connectionStatus = ConnectionStatus.NotConnected;

            disconnectBtn.Visible = false;
            _manualExpand = false;

            InitView();
            // The host field is hidden, but connectBtn_Click still takes the server URL from it;
            // the value comes from the registry or HOST_URL.
            hostFld.Text = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "WebDavHost", HOST_URL);

            webdavFilesView.DoubleBuffered();
        }

        #region UI Functions



        /// <summary>
        /// Resets the view to its disconnected state. The root node is built once with an empty
        /// RelativePath, so refreshing it lists the server's top folder. Its Name stays empty until
        /// RefreshFolderSuccess renames it to the root Href. Later calls only empty the tree and
        /// reset the buttons, the xml box, the thumbnail and the pending operation.
        /// </summary>
        void InitView()
        {
            if (_rootNode == null)
            {
                _rootNode = new WebdavTreeNode();
                _rootNode.Name = "";
                _rootNode.Text = "Root";
                _rootNode.Info = new Webdav.WebdavItemInfo();
                _rootNode.Info.RelativePath = "";
                _rootNode.Info.ThumbnailUrl = "";
                _rootNode.Info.IsFolder = true;
                webdavFilesView.Nodes.Add(_rootNode);

                webdavFilesView.SelectedNode = null;
                webdavFilesView.HideSelection = false;
            }
            
            ClearRootNode();

            xmlTextBox.ReadOnly = true;
            xmlTextBox.Text = XML_BOX_DEFULT_TEXT;

            thumbnailBox.Image = CyriTec.Properties.Resources.AcadWsSupport;

            openBtn.Enabled = false;
            deleteBtn.Enabled = false;
            copyBtn.Enabled = false;
            cutBtn.Enabled = false;
            pasteBtn.Enabled = false;
            uploadBtn.Enabled = false;

            _fsOpMode = FsOpMode.NONE;
            _fsOpsEnabled = true;
        }

        /// <summary>
        /// Applies the login state to the controls. Connected is reached from RefreshFolderSuccess,
        /// so credentials are stored and the login is logged only after the first listing succeeds.
        /// NotConnected also calls InitView, which empties the tree.
        /// </summary>
        void SetConnectionStatus(ConnectionStatus status)
        {
            _connectionStatus = status;
            
            switch (_connectionStatus)
            {
                case ConnectionStatus.Connected:
                {
                    disconnectBtn.Visible = true;
                    connectBtn.Visible = false;
                    hostFld.Enabled = false;
                    usernameFld.Enabled = false;
                    passwordFld.Enabled = false;
                    webdavFilesView.Enabled = true;

                        string regkey = "Software\\CyvovoMibeRo\\Valnetix\\Common\\";

                        // The user name is stored after passing through Scramble, and
                        // usernameFld_DoubleClick reads it back through Scramble. The password is
                        // stored the same way when Remember Password is checked and blanked
                        // otherwise.
                        RegistryHelper.SaveSetting2(regkey, "AutocadWs", "Un", usernameFld.Text.Scramble() );
                        if (this.chkRememberMe.Checked)
                            RegistryHelper.SaveSetting2(regkey, "AutocadWs", "Pw", passwordFld.Text.Scramble());
                        else
                            RegistryHelper.SaveSetting2(regkey, "AutocadWs", "Pw", "");
                        // Log entries are pipe-separated fields: action, application name, user
                        // name and login name.
                        string info = "LoginCyriTec" + "|" + _appname + "|" + _userName + "|" + usernameFld.Text;
                        if (_appname!="")
                            SaveActionToTipsWs(info);
                   break;
                }
                case ConnectionStatus.Connecting:
                {
                    disconnectBtn.Visible = false;
                    connectBtn.Visible = true;
                    connectBtn.Enabled = false;
                    hostFld.Enabled = false;
                    usernameFld.Enabled = false;
                    passwordFld.Enabled = false;
                    webdavFilesView.Enabled = false;
                    break;
                }
                case ConnectionStatus.NotConnected:
                {
                    disconnectBtn.Visible = false;
                    connectBtn.Visible = true;
                    connectBtn.Enabled = true;
                    hostFld.Enabled = true;
                    usernameFld.Enabled = true;
                    passwordFld.Enabled = true;
                    webdavFilesView.Enabled = false;
                    
                    InitView();
                    break;
                }
            }
        }

        /// <summary>
        /// Leaves the root collapsed with a single EMPTY placeholder, so it still shows an
        /// expander; expanding it while connected fetches the top folder.
        /// </summary>
        void ClearRootNode()
        {
            ClearTree(_rootNode);
            _rootNode.Nodes.Add(EMPTY);
            _rootNode.Collapse();
        }

        /// <summary>
        /// Clears depth first: each child's children are removed before the node's own collection.
        /// </summary>
        void ClearTree(TreeNode node)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                ClearTree(childNode);
            }
            node.Nodes.Clear();
        }

        void UpdateFsOpsButtons()
        {
            UpdateFsOpsButtons(false);
        }

        /// <summary>
        /// Enables the operation buttons from the current selection. With nothing selected, with
        /// forceDisabled set, or with a request in flight, buttonsEnabled is false, and the
        /// &amp;&amp; short-circuits keep selectedNode from being dereferenced. Delete is off on
        /// TopNode, the first visible node, which is the root while the tree is scrolled to the
        /// top; upload is on only there. Open needs a file, and paste needs a folder and a pending
        /// copy or cut.
        /// </summary>
        void UpdateFsOpsButtons(Boolean forceDisabled)
        {
            WebdavTreeNode selectedNode = webdavFilesView.SelectedNode as WebdavTreeNode;
            Boolean buttonsEnabled = _fsOpsEnabled && !forceDisabled && selectedNode != null;
        
            if (selectedNode == webdavFilesView.TopNode)
                deleteBtn.Enabled = false;
            else
                deleteBtn.Enabled = buttonsEnabled;

            copyBtn.Enabled = buttonsEnabled;
            cutBtn.Enabled = buttonsEnabled;
            openBtn.Enabled = buttonsEnabled && !selectedNode.Info.IsFolder;
            pasteBtn.Enabled = buttonsEnabled && selectedNode.Info.IsFolder && InCopyOrMoveMode();
            uploadBtn.Enabled = buttonsEnabled && selectedNode == webdavFilesView.TopNode;
                    
        }

        Boolean InCopyOrMoveMode()
        {
            return _fsOpMode == FsOpMode.COPY || _fsOpMode == FsOpMode.MOVE;
        }

        /// <summary>
        /// Finds the item by its Href key anywhere in the tree and reloads its parent folder; this
        /// is used after a delete or a move, when the item has left its old place. Nothing happens
        /// when the key is not found or the node has no parent, as for the root.
        /// </summary>
        void RefreshParentFolderByHref(string href)
        {
            TreeNode[] nodes = webdavFilesView.Nodes.Find(href, true);
            if (nodes.Length == 0) {
                return;
            }
            
            WebdavTreeNode node = nodes[0] as WebdavTreeNode;
            if (node == null)
                return;
            
            WebdavTreeNode prnt = node.Parent as WebdavTreeNode;
            if (prnt == null)
                return;

            RefreshFolderNode(prnt);
        }

         /// <summary>
         /// Does the same lookup but reloads the node itself; this is used for the folder that
         /// received a copy, a move or uploads.
         /// </summary>
         void RefreshFolderByHref(string href)
        {
            TreeNode[] nodes = webdavFilesView.Nodes.Find(href, true);
            if (nodes.Length == 0) {
                return;
            }
            
            WebdavTreeNode node = nodes[0] as WebdavTreeNode;
            if (node == null)
                return;
            
            RefreshFolderNode(node);
        }
        #endregion

        #region Webdav Ops

        /// <summary>
        /// Replaces the node's children with the LOADING placeholder and asks the manager for the
        /// listing; RefreshFolderSuccess or RefreshFolderFailed handles the reply.
        /// </summary>
        void RefreshFolderNode(WebdavTreeNode node)
        {
            ClearTree(node);
            node.Nodes.Add(LOADING);
            _manager.RefreshFolder(node.Info.RelativePath);
        }

        /// <summary>
        /// Handles a folder listing. Invoke runs the body on the thread that owns the control, so
        /// the callback can come from a different thread. The first reply during Connecting
        /// completes the login and renames the root to folderHref, so later Find calls by Href
        /// reach it.
        /// </summary>
        void RefreshFolderSuccess(string folderHref, List<Webdav.WebdavItemInfo> files)
        {
            this.Invoke(new MethodInvoker(() => {

                if (_connectionStatus == ConnectionStatus.Connecting)
                {
                    SetConnectionStatus(ConnectionStatus.Connected);
                    // update top node with root url
                    _rootNode.Name = folderHref;
                }
                panelInfo.Visible = false;

                // find the tree node representing this folder
                TreeNode[] nodes = webdavFilesView.Nodes.Find(folderHref, true);
                // A listing whose folder has no node in the tree is dropped.
                if (nodes.Length == 0) {
                    return;
                }

                WebdavTreeNode node = nodes[0] as WebdavTreeNode;
                if (node == null)
                    return;
                
                // remove "loading" node
                node.Nodes.Clear();


                if (files.Count > 0) {
                    
                    foreach (Webdav.WebdavItemInfo fileInfo in files)
                    {
                        WebdavTreeNode child = new WebdavTreeNode();
                        child.Name = fileInfo.Href;
                        child.Text = fileInfo.Name;
                        child.Info = fileInfo;
                       
                        // Folder keys are made to end with a slash whatever the server sent, for
                        // example docs becomes docs/. Each folder also gets a DUMMY child, so the
                        // expander appears before its contents are fetched.
                        if (child.Info.IsFolder) {
                            // add a dummy child if folder (on demand fetch)
                            if (!child.Name.EndsWith("/"))
                                child.Name += "/";
                            child.Nodes.Add(DUMMY);
                        }

                        node.Nodes.Add(child);

                    }
                }
                else
                {
                        node.Nodes.Add(EMPTY);
                }

                // expand folder if not expanded already

                if (!node.IsExpanded) {
                    // Expand raises BeforeExpand. The flag makes that handler skip the fetch;
                    // otherwise it would clear these new children and request the same listing
                    // again.
                    _manualExpand = true;
                    node.Expand();
                }


            }));
        }

        /// <summary>
        /// Returns the text between the first &lt;mark&gt; and &lt;/mark&gt; in XmlString, then
        /// cuts XmlString at pos2 + mark length + 2, so a second call with the same mark reaches
        /// the next pair. Example: for &lt;u&gt;a&lt;/u&gt;&lt;u&gt;b&lt;/u&gt; and mark u, pos is
        /// 0 and pos2 is 4, so the text starts at 3 with length 1 and gives a; the remainder starts
        /// at index 7, a &gt; followed by &lt;u&gt;b&lt;/u&gt;. When neither tag occurs, Substring
        /// throws, the catch returns an empty string and XmlString is left unchanged.
        /// </summary>
        string GetXmlString(ref string XmlString, string mark)
        {
            string ret = "";
            try
            {
                int pos = XmlString.IndexOf("<" + mark + ">", 0);
                int pos2 = XmlString.IndexOf("</" + mark + ">", 0);

                ret = XmlString.Substring(pos + mark.Length+2, pos2 - (pos + mark.Length+2));
                XmlString = XmlString.Substring(pos2 + mark.Length + 2);
                
            }
            catch { }
            return ret;


        }
        /// <summary>
        /// Builds the error text from the response's title and its first two u elements, and shows
        /// the whole response instead when those are all empty. A failure while Connecting returns
        /// the controls to NotConnected; otherwise only a message is shown.
        /// </summary>
        void RefreshFolderFailed(string folderHref, int statusCode, String responseStr)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                string responseTmp = responseStr;


                string error = "";

                error = error + GetXmlString(ref responseTmp, "title");
                error = error + " "+ GetXmlString(ref responseTmp, "u");
                error = error + " " + GetXmlString(ref responseTmp, "u");
                if (error.Replace(" ", "")  == "")
                    error  = responseStr;


                if (_connectionStatus == ConnectionStatus.Connecting)
                {
                    MessageBox.Show("Failed connecting to host, error code: " + statusCode.ToString()
                        + "\n\nmessage from server:\n\n" + error);
                    SetConnectionStatus(ConnectionStatus.NotConnected);
                }
                else
                {
                    MessageBox.Show("Failed refreshing folder, error code: " + statusCode.ToString()
                        + "\n\nmessage from server:\n\n" + error);
                }
                SetErrorInXmlTextBox(statusCode, error);
            }));
        }

        /// <summary>
        /// Writes the status code and the server text into richTextBoxError, inside the Information
        /// group box.
        /// </summary>
        private void SetErrorInXmlTextBox(int statusCode, String errorStr)
        {
            richTextBoxError.Text = "Error from server (error code: " + statusCode.ToString()
                        + "): \r\n" + errorStr;
        }

        /// <summary>
        /// Handles the reply to a delete, copy, move or upload. On success it refreshes the folders
        /// whose contents changed, logs deletes and uploads, and for an upload starts the next
        /// queued file. On failure it shows the error. Afterwards it clears the pending operation,
        /// re-enables the UI, hides the upload panel and recomputes the buttons.
        /// </summary>
        void FsOpFinished(Boolean requestSuccessfull, int statusCode, String responseStr)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                string msg = "";
                string info ="";
                // refresh folder
                if (requestSuccessfull)
                {
                    switch (_fsOpMode)
                    {
                        case FsOpMode.COPY:
                            msg = "Copy finished successfully";
                            RefreshFolderByHref(_fsOpDst.Href);
                        break;
                        case FsOpMode.DELETE:
                            msg = "";
                            info = "Delete" +actiontype +  "|AutocadWS|" + _appname + "|" + _userName +"|" + usernameFld.Text+ "|" + filePathToDelete;
                            if (_appname != "")
                                SaveActionToTipsWs(info);
                            // Here _fsOpDst holds the deleted item itself, so its parent is the
                            // folder to reload.
                            RefreshParentFolderByHref(_fsOpDst.Href);
                        break;
                        case FsOpMode.MOVE:
                            msg = "Move finished successfully";
                            // A move changes both the source's old parent and the destination
                            // folder.
                            RefreshParentFolderByHref(_fsOpSrc.Href);
                            RefreshFolderByHref(_fsOpDst.Href);
                        break;
                        case FsOpMode.UPLOAD:
                        {

                            // Marks the current row Completed and selects the next one, or sets
                            // IsCancelled after the last row, so ThisGetNextFile below ends the
                            // queue. Example with three rows: after the third finishes, the index
                            // becomes 3, which equals the row count, so IsCancelled is set and fn
                            // comes back empty.
                            ThisSetStaus();
                            // log the finished upload to the tips service
                            info = "Upload" +actiontype + "|AutocadWS|" + _appname + "|" + _userName + "|" + filePathToUpload;
                            if (_appname != "")
                                SaveActionToTipsWs(info);
                            
                            

                            string fn = ThisGetNextFile();
                            if (fn != "")
                            {
                               // Returning here skips the reset at the end, so the UI stays
                               // disabled and _fsOpMode stays UPLOAD for the next reply. A failed
                               // upload goes through the failure branch and then the reset, which
                               // ends the queue.
                               DoNextUpload(fn);
                               return;
                            }
                            else
                            {
                                    
                                openBtn.Enabled = true;
                                deleteBtn.Enabled = true;
                                uploadBtn.Enabled = true;
                                btnOpenWs.Enabled = true;
                                splitContainer1.Enabled = true;


                                msg = "";

                                // Uploads go into the root, so reloading the root shows the new
                                // files.
                                RefreshFolderByHref(_rootNode.Name);


                            }
                            break;
                        }

                        default:
                            msg = "Operation finished successfully";
                        break;
                    }
                }
                else
                {
                    switch (_fsOpMode)
                    {
                        case FsOpMode.COPY:
                            msg = "Copy failed, error code: " + statusCode.ToString();
                        break;
                        case FsOpMode.DELETE:
                            msg = "Delete failed, error code: " + statusCode.ToString();
                        break;
                        case FsOpMode.MOVE:
                            msg = "Move failed, error code: " + statusCode.ToString();
                        break;
                        case FsOpMode.UPLOAD:
                            msg = "Upload failed, error code: " + statusCode.ToString();
                        break;
                        default:
                            msg = "Operation failed, error code: " + statusCode.ToString();
                        break;
                    }

                    SetErrorInXmlTextBox(statusCode, responseStr);
                }

                // A delete and a finished upload queue leave msg empty, so no message box appears
                // for them.
                if (msg != "") {
                    MessageBox.Show(msg + "\n\nmessage from server:\n\n" + responseStr);
                }
                
                _fsOpMode = FsOpMode.NONE;
                _fsOpsEnabled = true;
            openBtn.Enabled = true;
            deleteBtn.Enabled = true;
            uploadBtn.Enabled = true;
            btnOpenWs.Enabled = true;
            splitContainer1.Enabled = true;
            panelUpload.Visible = false;


               
                UpdateFsOpsButtons();

            }));
        }

        #endregion
        #region Button & Other Events

        /// <summary>
        /// Copy and cut only record the source and the mode; no request is sent until paste.
        /// </summary>
        void copyBtn_Click(object sender, EventArgs e)
        {
            WebdavTreeNode node = webdavFilesView.SelectedNode as WebdavTreeNode;
            _fsOpSrc = node.Info;
            _fsOpMode = FsOpMode.COPY;
        }
        

        void cutBtn_Click(object sender, EventArgs e)
        {
            WebdavTreeNode node = webdavFilesView.SelectedNode as WebdavTreeNode;
            _fsOpSrc = node.Info;
            _fsOpMode = FsOpMode.MOVE;
        }

        /// <summary>
        /// Sends the pending copy or move into the selected folder, then disables the operation
        /// buttons until FsOpFinished. pasteBtn is enabled only for a folder while InCopyOrMoveMode
        /// holds.
        /// </summary>
        void pasteBtn_Click(object sender, EventArgs e)
        {
            WebdavTreeNode prmNode = webdavFilesView.SelectedNode as WebdavTreeNode;
            _fsOpDst = prmNode.Info;
            if (_fsOpMode == FsOpMode.MOVE) {
                _manager.Move(_fsOpSrc, _fsOpDst);
            }
            else if (_fsOpMode == FsOpMode.COPY) {
                _manager.Copy(_fsOpSrc, _fsOpDst);
            }
            _fsOpsEnabled = false;
            UpdateFsOpsButtons();
        }


        /// <summary>
        /// The logout entry is written after the tree has been reset and uses the login name still
        /// held in usernameFld.
        /// </summary>
        void disconnectBtn_Click(object sender, EventArgs e)
        {
            SetConnectionStatus(ConnectionStatus.NotConnected);

            string info = "LogoutCyriTec" +  "|" + _appname + "|" + _userName+ "|" + usernameFld.Text;
            if (_appname!="")
                                     SaveActionToTipsWs(info);
        }

        /// <summary>
        /// Both fields must be non-empty; the single | evaluates both comparisons and gives the
        /// same result as ||. The Connecting state disables the inputs until RefreshFolderSuccess
        /// or RefreshFolderFailed settles it.
        /// </summary>
        void connectBtn_Click(object sender, EventArgs e)
        {
            if (usernameFld.Text == "" | passwordFld.Text=="")
            {
                MessageBox.Show("Missing Username or Password");
                return;
            }


            String hostUrl = hostFld.Text;
            String username = usernameFld.Text;
            String password = passwordFld.Text;

            _manager.InitializeParams(hostUrl, username, password);

            SetConnectionStatus(ConnectionStatus.Connecting);

            _manager.Connect();
        }

        /// <summary>
        /// Shows the selected item's properties. Placeholder nodes are plain TreeNodes, so the cast
        /// yields null and the buttons are forced off.
        /// </summary>
        private void webdavFilesView_AfterSelect(object sender, TreeViewEventArgs e)
        {

            if (xmlTextBox.Text != "")
                xmlTextBox.Text = "";
            
            if (_connectionStatus != ConnectionStatus.Connected)
                return;

            WebdavTreeNode selectedNode = e.Node as WebdavTreeNode;
            if (selectedNode == null || selectedNode.Info == null) 
            {
                UpdateFsOpsButtons(true);
                return;
            }

            txtName.Text = selectedNode.Info.Name;

            // XmlStr is parsed as a DAV response, and the d prefix registered on nsmgr maps to the
            // DAV: namespace.
            if (selectedNode.Info.XmlStr != null)
            {

                XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(selectedNode.Info.XmlStr);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("d", "DAV:");



                // foreach node in first level of document (the response element)
                foreach (XmlNode nd in doc.ChildNodes)
                {


                    ReadDavProperties(nd, nsmgr);
                }

            }




            xmlTextBox.Text = selectedNode.Info.XmlStr;

            // Folders and items without a thumbnail URL show the bundled image; otherwise the
            // picture box loads the URL in the background.
            if (selectedNode.Info.IsFolder || selectedNode.Info.ThumbnailUrl == string.Empty) {
                thumbnailBox.Image = CyriTec.Properties.Resources.AcadWsSupport;
            }
            else {
                thumbnailBox.LoadAsync(selectedNode.Info.ThumbnailUrl);
            }

            UpdateFsOpsButtons();
        }

        /// <summary>
        /// Walks three levels below each top-level node, which in a DAV response reaches the
        /// elements inside prop, and copies four properties into the text boxes. Names are compared
        /// as literal strings with the prefix included, so only elements written with the d: prefix
        /// are picked up.
        /// </summary>
        void ReadDavProperties(XmlNode root, XmlNamespaceManager nsmgr)
        {



            // foreach contained node within
            foreach (XmlNode xnod in root.ChildNodes)
            {

                foreach (XmlNode xnod2 in xnod.ChildNodes)
                {

                    foreach (XmlNode xnod3 in xnod2.ChildNodes)
                    {
                        if (xnod3.Name == "d:getlastmodified")
                            txtFileEdited.Text = xnod3.InnerText;
                        if (xnod3.Name == "d:getcontentlength")
                            txtFileSize.Text = xnod3.InnerText;
                        if (xnod3.Name == "d:displayname")
                            txtName.Text = xnod3.InnerText;
                        if (xnod3.Name == "d:creationdate")
                            txtFileCreated.Text = xnod3.InnerText;

                    }
                }
            }
        }

        /// <summary>
        /// Fetches a folder's contents when the user expands it. An expansion started by
        /// RefreshFolderSuccess is recognised by _manualExpand and passed through.
        /// </summary>
        void webdavFilesView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {

            if (xmlTextBox.Text != "")
                xmlTextBox.Text = "";
            
            // The flag is cleared here, so the next expansion by the user fetches again.
            if (_manualExpand) {
                _manualExpand = false;
                return;
            }
            if (_connectionStatus != ConnectionStatus.Connected)
                return;

            WebdavTreeNode node = e.Node as WebdavTreeNode;
            if (node != null) {
                RefreshFolderNode(node);
            }
        }

        void openBtn_Click(object sender, EventArgs e)
        {
            WebdavTreeNode node = webdavFilesView.SelectedNode as WebdavTreeNode;
            _manager.Open(node.Info);
        }
        
        /// <summary>
        /// The dialog filter lists the same six extensions that DoUploadToWsFromClipBoard accepts,
        /// so files picked under the first filter pass its check.
        /// </summary>
        void uploadBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog op1 = new OpenFileDialog();
            op1.Multiselect = true;
            op1.Filter = "All valid files (*.dwg;*.dxf;*.pdf;*.png;*.jpg;*.bmp)|*.dwg;*.dxf;*.pdf;*.png;*.jpg;*.bmp|" + 
                    "Dwg files (*.dwg)|*.dwg|Dxf files (*.dxf)|*.dxf|Pdf files (*.pdf)|*.pdf|" +
                    "Png files (*.png)|*.png|Jpg files (*.jpg)|*.jpg|Bmp files (*.bmp)|*.bmp";
            if (op1.ShowDialog(this) == DialogResult.OK)
            {
                actiontype = "Button";
                DoUploadToWsFromClipBoard(op1.FileNames);
            }

            op1.Dispose();
        }

        /// <summary>
        /// Only a file drop list shows the copy cursor; other data gets no drop effect.
        /// </summary>
        private void webdavFilesView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;

        }

        private void webdavFilesView_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return;

            actiontype = "Drag/Drop";
            String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);

            DoUploadToWsFromClipBoard(files);
        }

        /// <summary>
        /// Returns the file name of the row to upload next and marks that row Uploading..., or
        /// returns an empty string when the list is empty or the queue is stopped. With no row
        /// selected it selects the first one, so the first call after the list is filled starts at
        /// row 0; after that, ThisSetStaus moves the selection.
        /// </summary>
        public string ThisGetNextFile()
        {
            string FileName = "";

            if (lwFiles.Items.Count ==0)
                return "";

            if (IsCancelled)
                return "";

            if (lwFiles.SelectedItems.Count == 0)
                lwFiles.Items[0].Selected = true;

            if (lwFiles.SelectedItems.Count == 1)
            {
                lwFiles.SelectedItems[0].EnsureVisible();

                FileName = lwFiles.SelectedItems[0].Text;
                lwFiles.SelectedItems[0].SubItems[1].Text = "Uploading...";
               }
            else
                FileName = "";
            return FileName;

        }

        /// <summary>
        /// Adds one row per path with an empty Status cell, then calls CommonCmd.SizeAllColumns on
        /// the list.
        /// </summary>
        public void ThisAddFiles(List<string> Files)
        {

            
            foreach (string fn in Files)
            {
                ListViewItem item = new ListViewItem(fn);
                item.SubItems.Add("");

                lwFiles.Items.Add(item);
            }

            CommonCmd.SizeAllColumns(lwFiles);

         
        }

        /// <summary>
        /// Marks the selected row Completed and moves the selection one row down; with no row
        /// selected it does nothing.
        /// </summary>
        public void ThisSetStaus()
        {
            if (lwFiles.SelectedItems.Count == 0)
                return;

            lwFiles.SelectedItems[0].SubItems[1].Text = "Completed";
            int currIdx = lwFiles.SelectedItems[0].Index;
            lwFiles.SelectedItems.Clear();

            currIdx = currIdx + 1;
            if (currIdx < lwFiles.Items.Count)
                lwFiles.Items[currIdx].Selected = true;
            else
                //finish
                IsCancelled = true;

        }

        
        /// <summary>
        /// Delegates to frmUp, and returns an empty name when frmUp is null.
        /// </summary>
        private string GetFileForUpload()
        {
            if (frmUp == null)
                return "";

           
            
           return frmUp.GetNextFile();
        }

      

         /// <summary>
         /// Uploads one file into the first top-level node, which is the root, and records the path
         /// for the log entry that FsOpFinished writes.
         /// </summary>
         private void DoNextUpload(String fn)
         {
             WebdavTreeNode node = webdavFilesView.Nodes[0] as WebdavTreeNode;
             _fsOpDst = node.Info;
             _fsOpMode = FsOpMode.UPLOAD;
             string file = fn;
             this.filePathToUpload = fn;
             _manager.Upload(file, _fsOpDst);
         }


        /// <summary>
        /// Builds a right-click menu with a single Paste item, enabled only when the clipboard
        /// holds a file drop list; its click handler uploads those files.
        /// </summary>
        private void webdavFilesView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenu cm = new ContextMenu();
               
                MenuItem mi = new MenuItem();
                mi.Index = 0;
                mi.Text = "Paste";
                IDataObject iData = Clipboard.GetDataObject();

                if (!iData.GetDataPresent(DataFormats.FileDrop))
                    mi.Enabled = false;


                mi.Click += new EventHandler(lvFileSearch_Click);
                cm.MenuItems.Add(mi);

                cm.Show(webdavFilesView, webdavFilesView.PointToClient(Cursor.Position));
           }
        }

        private void lvFileSearch_Click(object sender, EventArgs e)
        {
            MenuItem m = sender as MenuItem;

            // The empty array tells DoUploadToWsFromClipBoard to read the file list from the
            // clipboard.
            if (m.Index == 0)
            {
                actiontype = "RightClick";
                DoUploadToWsFromClipBoard(new string[0]);                
            }
        }

        /// <summary>
        /// Asks for confirmation, then sends the delete and disables the operation buttons until
        /// FsOpFinished. The item name is kept in filePathToDelete for the log entry.
        /// </summary>
        private void deleteBtn_Click(object sender, EventArgs e)
        {
            WebdavTreeNode prmNode = webdavFilesView.SelectedNode as WebdavTreeNode;
            _fsOpDst = prmNode.Info;

            DialogResult dlg = MessageBox.Show("Do you want to delete file: \n<" + _fsOpDst.Name + ">\nFrom Autocad WS?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlg != DialogResult.Yes)
                return;

            this.filePathToDelete = _fsOpDst.Name;
            _fsOpMode = FsOpMode.DELETE;
            _fsOpsEnabled = false;
            UpdateFsOpsButtons();
            _manager.Delete(_fsOpDst);
        }

        private void webdavFilesView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V uploads files from the clipboard, the same as the Paste menu item.
            if (e.Control && e.KeyCode == Keys.V)
            {
                actiontype = "Ctrl+V";
                DoUploadToWsFromClipBoard(new string[0]);
            }
        }

        /// <summary>
        /// Starts a queued upload into the root; an empty array means the files come from the
        /// clipboard. Paths that do not exist as files, such as folders, are skipped without
        /// notice, while existing files with other extensions are counted and reported. The
        /// remaining files fill lwFiles, the UI is disabled and the first file is sent;
        /// FsOpFinished then sends the rest one by one.
        /// </summary>
        private void DoUploadToWsFromClipBoard(String[] filesfromFolder)
        {
            // Cleared first, because a finished or stopped earlier queue leaves it set.
            IsCancelled = false;
            string[] Dropfiles = new string[0];

            if (filesfromFolder.Length == 0)
            {


                IDataObject iData = Clipboard.GetDataObject();

                if (!iData.GetDataPresent(DataFormats.FileDrop))
                    return;

             Dropfiles =  (string[])iData.GetData(DataFormats.FileDrop);
            }
             else
             Dropfiles =   filesfromFolder;

            if (Dropfiles == null)
                return;

            if (Dropfiles.Length ==0)
                return;


            WebdavTreeNode node = _rootNode;
            _fsOpDst = node.Info;
            _fsOpMode = FsOpMode.UPLOAD;

            List<string> validFiles = new List<string>();

            int nofFiltered = 0;
            foreach (string s in Dropfiles)
            {
                FileInfo fi = new FileInfo(s);

                if (fi.Exists)
                {
                    // The single | evaluates every comparison; the test is a case-insensitive
                    // match on six extensions.
                    if (fi.Extension.Equals(".dwg", StringComparison.CurrentCultureIgnoreCase)
                         | fi.Extension.Equals(".dxf", StringComparison.CurrentCultureIgnoreCase)
                         | fi.Extension.Equals(".pdf", StringComparison.CurrentCultureIgnoreCase)
                         | fi.Extension.Equals(".png", StringComparison.CurrentCultureIgnoreCase)
                         | fi.Extension.Equals(".jpg", StringComparison.CurrentCultureIgnoreCase)
                         | fi.Extension.Equals(".bmp", StringComparison.CurrentCultureIgnoreCase))
                    {
                        validFiles.Add(s);
                    }
                    else
                    {
                        nofFiltered++;
                    }


                }

            }

            if (nofFiltered > 0)
                MessageBox.Show("<" + nofFiltered.ToString() + "> Files filtered out.\n\nValid filetypes: Dwg, DXF, PDF, PNG, JPG,BMP");

            if (validFiles.Count ==0)
                return;



            // Places the upload panel 60 pixels in from the split container's corner and makes it
            // 100 pixels smaller in each direction. With the designer's 946 by 560 container at
            // (3, 52), that gives (63, 112) and 846 by 460.
            Point p1 = new Point(splitContainer1.Location.X +60, splitContainer1.Location.Y+60 );
            this.panelUpload.Location = p1;

            Size s1 = new Size(splitContainer1.Width - 100, splitContainer1.Height - 100);
            this.panelUpload.Size = s1;
            this.lwFiles.Items.Clear();



            this.ThisAddFiles(validFiles);
            this.panelUpload.Visible = true;



            openBtn.Enabled = false;
            deleteBtn.Enabled = false;
            uploadBtn.Enabled = false;
            btnOpenWs.Enabled = false;
            splitContainer1.Enabled = false;


            _fsOpsEnabled = false;
            UpdateFsOpsButtons();
            // validFiles is non-empty here, so this first call selects row 0 and returns its name.
            string fileName = ThisGetNextFile();
            DoNextUpload(fileName);
        }

        #endregion

        private void panelUpload_Paint(object sender, PaintEventArgs e)
        {

        }

        private void btnOpenWs_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "WebDavSite", "https://www.autocadws.com"));
        }

        /// <summary>
        /// The upload in flight still completes; the queue stops the next time FsOpFinished asks
        /// ThisGetNextFile for a file.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            IsCancelled = true;
        }

        /// <summary>
        /// A click on the panel background stops the queue the same way Stop does.
        /// </summary>
        private void panelUpload_Click(object sender, EventArgs e)
        {
            IsCancelled =true;
        
        }

        /// <summary>
        /// Fills the login fields from the registry values, each passed through Scramble just as
        /// SetConnectionStatus stored it; a stored password also ticks Remember Password.
        /// </summary>
        private void usernameFld_DoubleClick(object sender, EventArgs e)
        {
            string regkey = "Software\\CyvovoMibeRo\\Valnetix\\Common\\";
           
            usernameFld.Text = RegistryHelper.GetSetting2(regkey, "AutocadWs", "Un", "").Scramble();
            passwordFld.Text = RegistryHelper.GetSetting2(regkey, "AutocadWs", "Pw", "").Scramble();
            if (passwordFld.Text!="")
                chkRememberMe.Checked = true;
        }

        private void usernameFld_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pressing Delete in the user name field erases both stored values; in the password field
        /// it erases only the password.
        /// </summary>
        private void usernameFld_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                string regkey = "Software\\CyvovoMibeRo\\Valnetix\\Common\\";

               

                RegistryHelper.SaveSetting2(regkey, "AutocadWs", "Un", "" );
                RegistryHelper.SaveSetting2(regkey, "AutocadWs", "Pw", "");
            }
        }

        private void passwordFld_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                string regkey = "Software\\CyvovoMibeRo\\Valnetix\\Common\\";

                RegistryHelper.SaveSetting2(regkey, "AutocadWs", "Pw", "");
            }
        }

        /// <summary>
        /// Toggles the help panel, which label12 and RefreshFolderSuccess also hide.
        /// </summary>
        private void btnInformation_Click(object sender, EventArgs e)
        {
            panelInfo.Visible = !panelInfo.Visible;
        }

        private void label12_Click(object sender, EventArgs e)
        {
            panelInfo.Visible = false;
        }
    }
}
