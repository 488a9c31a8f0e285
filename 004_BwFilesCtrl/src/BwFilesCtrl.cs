/*
 * Shows a set of loaded files in a DataGridView and runs user actions on the rows the user has
 * selected. Each row's third cell holds an integer id that looks up a BwFileHelper in
 * BwLoadedFilesDict, and the second cell holds a status text. Deleting, opening folders and
 * editing metadata all follow the same steps: gather the selected rows, resolve their helpers,
 * then act. Metadata edits go through FrmEditProps and are sent with BwEnums.NEW_BwUpdateMeta over
 * their own ValneTixBLL login. Edits can also be logged through a ServiceTFMClient that is created
 * on first use and reused after that.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Bw_Common;
using System.ServiceModel;
using TIPS_WCF;
using MibeRoWs;

namespace BwFilesCtrl
{
    public partial class BwFiles : UserControl
    {
        #region Controls

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Main grid for every row-based method here: Cells[1] is read as the status text and
        /// Cells[2] as the boxed int id that keys BwLoadedFilesDict.
        /// </summary>
        private DataGridView dataGridView1;
        private ImageList ImgLstLocal;
        private ImageList imgLstBW;
        private System.Drawing.Printing.PrintDocument MyPrintDocument;
        private ToolTip toolTip1;
        private ToolTip toolTip2;
        private FileSystemWatcher fileSystemWatcher1;
        private FileSystemWatcher folderSystemWatcher;
        private ContextMenuStrip contextMenuStrip1;
        private Button button1;
        private ImageList imgListMenuTemplates;
        private Panel panelFilter;
        private Button btnFilter;
        private RadioButton rdShowFiles;
        private RadioButton rdHideFiles;
        private TextBox txtFilter;
        private Label lblFilterInfo;
        private CheckBox chkActiveFilter;
        private System.Windows.Forms.Timer timer1;
        private Label label2;
        private Label label1;
        private System.Windows.Forms.Timer timer2;
        private CheckBox chkEdit;

        #endregion

        #region Literals

        private Point dragEnterPoint;
        private Point Dragstartpoint;
        /// <summary>
        /// Created in the constructor with ValneTixBLL.EndPoint. EditProperties does not use it and
        /// opens its own ValneTixBLL session for updates.
        /// </summary>
        private ValneTixBLL _valnetix;
        private ValneTixBLL _valnetixTemp;
        private DataGridViewPrinter MyDataGridViewPrinter;
        private string currentCellValue;

        /// <summary>
        /// Created on the first SaveActionToTipsWs call and reused by later calls. It is set back
        /// to null when InsertLog throws, so the next call builds a new client.
        /// </summary>
        private ServiceTFMClient fsClient = null;
        private DateTime LastFileSystemActivity = new DateTime();

        BwFilesCtrl.IBWService.BWServiceClient bwws = null;

        string bwtoken = "YOUR_BW_TOKEN";

        bool CheckForLocalFiles = true;
        bool RefreshBusy = false;
        public bool AvaitingRefresh = false;

        private IntPtr TipHandleIptr = IntPtr.Zero;
 
        public bool HasUploadedByColumn = false;

        private string LocalUserConectedPath = null;
        string ReasentRefreshFile = "";
        string ReasentRefreshStatus = "";

        bool TemplatesDirectoryIdChecked = false;
        public int UserWnTipsId = 0;
        public string Appname = "";

        public bool DoEXCELIMPORT = false;
        public bool DoCAPTUREIMPORT = true;

        private int MENU_WID = 230;
        private int MENU_HGT = 32;
        private string FONT_NAME = "MS Sans Serif";
        private float FONT_SIZE = 8f;
        private FontStyle FONT_STYLE = FontStyle.Bold;

        public int TemplatesDirectoryId = -1;
        private int UserSelectedTemplateFileId = -1;
        private int UserSelectedTemplateFolderId = -1;

        private ArrayList UnplacedFilesAll = new ArrayList();
        /// <summary>
        /// Used by EditProperties: a read-only grid column is still offered in the editor when an
        /// entry here has a FieldId equal to the column's DataPropertyName and a non-empty Dbfields
        /// list. The whole list is also passed to FrmEditProps.InitForm.
        /// </summary>
        private List<BwDbFields> dBfields = new List<BwDbFields>();
        private List<FileVW> LoadedFileVW = new List<FileVW>();
        private List<BwFileHelper> LoadedFileHelper = new List<BwFileHelper>();
        /// <summary>
        /// Filled in the constructor from CommonCmd.ReadSyncFilesFilter. Only its keys are used
        /// there, joined in sorted key order into the filter text box.
        /// </summary>
        private SortedList LocalAllowedFilesFilter = new SortedList();
        private long HiddenFilesAdded = 0;
        private List<FileTypeInfoClass> GridFileTypes = new List<FileTypeInfoClass>();
        /// <summary>
        /// Maps the int id stored in a grid row's Cells[2] to that row's BwFileHelper. DeleteFiles,
        /// OpenBufferedFolders, EditProperties and DoMarkDoubleFiles all resolve rows through this
        /// dictionary.
        /// </summary>
        private Dictionary<int, BwFileHelper> BwLoadedFilesDict = new Dictionary<int, BwFileHelper>();
        private Dictionary<string, string> MonitoringFiles = new Dictionary<string, string>();
        private Dictionary<string, string> WatcherFiles = new Dictionary<string, string>();
        private Dictionary<string, string> WatcherFolders = new Dictionary<string, string>();
        private Dictionary<string, string> FileUploaderInfo = new Dictionary<string, string>();
        private List<BwFileHelper> CopyedFiles = new List<BwFileHelper>();
        private List<BwFileHelper> UploadedFiles = new List<BwFileHelper>();
        private List<BwFileHelper> CopyedFilesToClipboard = new List<BwFileHelper>();
        private List<BwFileHelper> LocalFilesToClipboard = new List<BwFileHelper>();

        private bool EventFromDoubleClick = false;
        public int IsFrmEditVisible = 0;
        public string InitFolderLocal = "";
        public string MainInitFolderLocal = "";
        private bool CellsIsActive = false;
        public string LicNrToOpen = "Ab--Kl-123¨¨14''";
        private bool IsExpieredOnDemo = false;

        /// <summary>
        /// These start with built-in defaults, and GetCommonFilesSettings overwrites most of them
        /// from the registry. The registry default for HideBackupFiles is "True", while this field
        /// starts as false until that read happens.
        /// </summary>
        public int Backups = 0;
        public bool KeepBWDateTime = true;
        public bool CheckMD5Hash = true;
        public bool CheckTime = false;
        public bool HideBackupFiles = false;
        public string LogFilename = "";

        /// <summary>
        /// Set by SetLanguage and passed to every CommonCmd.GetLanguageValue lookup, so texts fall
        /// back to the given defaults until a language list is supplied.
        /// </summary>
        private ArrayList UserLng = new ArrayList();
        public bool isEditBoxActive = false;
        private string celHeaderText = "";
        private string celValueType = "";
        private string celDataPropertyName = "";

        public Dictionary<string, string> FoldersToMake = new Dictionary<string, string>();
        public DirVW StartFolderToCreateOn = null;
        private int lastChangedRowIndex = -1;

        private string _userName = "";
        private string _password = "";
        private bool _allowDropFiles = true;
        private bool _allowUploadFiles = true;
        private bool _allowDownloadFiles = true;
        private bool _showLocalFolder = true;
        private bool _overrideProjectFolder = false;
        private bool _actAsDropClient = false;
        private bool _actAsMonitor = false;
        private bool _allowAddFromWatcher = true;
        private bool _useMaxOpenAndDownload = true;
        private bool _showFilter = false;
        private bool _saveFilterSettings = true;
        private bool _showFilterInput = true;

        private ProjectNodeTag ActivPrNode = null;
        /// <summary>
        /// When a metadata edit is logged, the folder text is taken from the file's own foldername
        /// first, then _BWfullNodePath, then _fullNodePath, then this node text. The first
        /// non-empty value is used.
        /// </summary>
        private string _nodeText = "";
        public string _fullNodePath = "";
        private string _BWfullNodePath = "";
        private string ActivePreview = "";
        private bool NeedToSaveTemp = false;
        private string ActivePreviewTemp = "";
        private DataGridViewRow ActiveBW_Row = null;
        /// <summary>
        /// Reassigned for every row in EditProperties' update loop through TryGetValue. After that
        /// loop it holds the last row's helper, or null if that id was missing.
        /// </summary>
        private BwFileHelper ActiveBW_File = null;
        private Size ToolTipBmpSize = new Size(300, 200);

        public ToolStripProgressBar ToolStripProgress = null;
        public ProgressBar Progress = null;

        private bool IsDragging = false;
        private bool IsDraggingInAction = false;
        /// <summary>
        /// When true, the row-based methods collect rows from SelectedCells instead of
        /// SelectedRows. A row is then added once for each selected cell in it.
        /// </summary>
        private bool isInEditMode = false;
        #endregion

        #region Dragging

        /// <summary>
        /// Declares the Win32 DragDetect function. It captures the mouse and returns true when the
        /// mouse leaves the system drag rectangle around the given point before the button is
        /// released.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DragDetect(IntPtr intPtr, Point point);

        #endregion

        int LastAddedIndex = 0;
        #region Properties

        bool InternalFunctionActive = false;

        #region Dialog Base properties

        /// <summary>
        /// These credentials are passed to ValneTixBLL.Login and to FrmEditProps.InitForm by
        /// EditProperties.
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Reads and writes the grid's AllowDrop directly, so the grid itself holds this setting.
        /// </summary>
        public bool AllowDropFiles
        {
            get
            {
                return dataGridView1.AllowDrop;
            }
            set
            {
                dataGridView1.AllowDrop = value;
            }

        }

        public bool AllowUploadFiles
        {
            get
            {
                return _allowUploadFiles;
            }
            set
            {
                _allowUploadFiles = value;
            }
        }

        public bool AllowDownloadFiles
        {
            get
            {
                return _allowDownloadFiles;
            }
            set
            {
                _allowDownloadFiles = value;
            }
        }

        public bool ShowLocalFolder
        {
            get { return _showLocalFolder; }
            set { _showLocalFolder = value; }
        }

        public bool OverrideProjectFolder
        {
            get
            {
                return _overrideProjectFolder;
            }
            set
            {
                _overrideProjectFolder = value;
            }
        }

        public bool ActAsDropClient
        {
            get
            {
                return _actAsDropClient;
            }
            set
            {
                _actAsDropClient = value;
            }
        }

        public bool ActAsMonitor
        {
            get
            {
                return _actAsMonitor;
            }
            set
            {
                _actAsMonitor = value;
            }
        }

        public bool AllowAddFromWatcher
        {
            get
            {
                return _allowAddFromWatcher;
            }
            set
            {
                _allowAddFromWatcher = value;
            }
        }

        DataSet ds = new DataSet();
        BindingSource bs = new BindingSource();

        public bool UseMaxOpenAndDownload
        {
            get
            {
                return _useMaxOpenAndDownload;
            }
            set
            {
                _useMaxOpenAndDownload = value;
            }
        }

        /// <summary>
        /// Besides showing or hiding the filter panel, this resizes the grid. With the panel hidden
        /// the grid is the control size minus 4 pixels each way. With it shown the height is the
        /// control height minus 1 minus the panel height. For example, a 400x300 control with a
        /// 40-pixel panel gives a 396x259 grid when shown.
        /// </summary>
        public bool ShowFilter
        {
            get
            {
                return _showFilter;
            }
            set
            {
                _showFilter = value;
                panelFilter.Visible = value;
                if (!_showFilter)
                    dataGridView1.Size = new Size(Width - 4, Height - 4);
                else
                    dataGridView1.Size = new Size(Width - 4, (Height - 1 - panelFilter.Height));
            }
        }

        public bool SaveFilterSettings
        {
            get
            {
                return _saveFilterSettings;
            }
            set
            {
                _saveFilterSettings = value;
            }
        }

        /// <summary>
        /// Hides or shows only the filter text box; the rest of the filter panel keeps the
        /// visibility ShowFilter gave it.
        /// </summary>
        public bool ShowFilterInput
        {
            get
            {
                return _showFilterInput;
            }
            set
            {
                _showFilterInput = value;
                txtFilter.Visible = _showFilterInput;
            }
        }

        #endregion
        #endregion

        #region Public events

        /// <summary>
        /// Each On... method raises its event only when at least one handler is attached, so
        /// raising with no subscribers does nothing.
        /// </summary>
        public event ProgressDoneEventHandler ProgressDone;

        protected virtual void OnProgressDone(ProgressDoneArgs e)
        {
            if (ProgressDone != null)
                ProgressDone(this, e);
        }

        public event UpDownEventHandler UpDownDone;

        protected virtual void OnUpDownDone(UpDownArgs e)
        {
            if (UpDownDone != null)
                UpDownDone(this, e);
        }

        public event SelectedFileEventHandler SelectedFileDone;

        protected virtual void OnSelectedFileDone(SelectedFileArgs e)
        {
            if (SelectedFileDone != null)
                SelectedFileDone(this, e);
        }

        #endregion

        public BwFiles()
        {
            InitializeComponent();

            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            SetGridValues();

            // Both tooltips get the same timing: they appear after 500 ms, stay up for 15 s, wait
            // 200 ms between tips, and show even when the form is not active.
            toolTip1.AutoPopDelay = 15000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 200;
            toolTip1.ShowAlways = true;
            toolTip1.UseFading = true;

            toolTip2.AutoPopDelay = 15000;
            toolTip2.InitialDelay = 500;
            toolTip2.ReshowDelay = 200;
            toolTip2.ShowAlways = true;
            toolTip2.UseFading = true;

            // DataGridView.DoubleBuffered is a protected property, so the grid is handed to
            // ExtensionMethods.DoubleBuffered rather than set directly here.
            ExtensionMethods.DoubleBuffered(dataGridView1, true);

            // Show the allowed sync extensions in the filter box
            LocalAllowedFilesFilter = CommonCmd.ReadSyncFilesFilter();
            IDictionaryEnumerator EnumFilter = LocalAllowedFilesFilter.GetEnumerator();
            string FilterText = "";
            EnumFilter.Reset();
            // Extensions are joined with ';' in the SortedList's key order. For example, keys
            // .dwg, .pdf and .txt give ".dwg;.pdf;.txt". An empty list leaves the box empty.
            while (EnumFilter.MoveNext())
            {
                string Extension = (string)EnumFilter.Key;
                if (FilterText == "")
                    FilterText = Extension;
                else
                    FilterText = FilterText + ";" + Extension;
            }
            txtFilter.Text = FilterText;

            // Called last, after txtFilter already holds the joined extension list.
            DoSettingsFilterSetting();
        }

        /// <summary>
        /// Log a user action to the TIPS web service
        /// </summary>
        /// <param name="Action"></param>
        public void SaveActionToTipsWs(string Action)
        {
            // Filled by TipsWs.GetUserById below; its iID links the log entry to the user found
            // for UserWnTipsId.
            CodeInfo UserCode = new CodeInfo();

            if (fsClient == null)
            {
                BasicHttpsBinding HttpsBinding = new BasicHttpsBinding();
                // The endpoint address is read from a registry setting. A built-in HTTPS address
                // is used when that setting is absent.
                EndpointAddress Address = new EndpointAddress(RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "Tips", "https://tips.example/tips_wcf/ServiceTFM.svc/ssl"));

                // A failure in the client constructor is swallowed. fsClient then stays null and
                // the method returns without logging anything.
                try
                {
                    fsClient = new ServiceTFMClient(HttpsBinding, Address);
                }
                catch (Exception)
                {
                }

                if (fsClient == null)
                    return;

                fsClient.Endpoint.Address = Address;
                // The binding is tuned only when it is a BasicHttpsBinding. Message size, buffer
                // size and array length are each capped at 5,000,000, and all four timeouts are
                // set to 30 minutes.
                BasicHttpsBinding ClientBinding = fsClient.Endpoint.Binding as BasicHttpsBinding;
                if (ClientBinding != null)
                {
                    ClientBinding.MessageEncoding = WSMessageEncoding.Text;
                    ClientBinding.AllowCookies = true;

                    int MaxSize = 5000000;
                    TimeSpan TimeOut = new TimeSpan(0, 30, 0);

                    ClientBinding.MaxReceivedMessageSize = MaxSize;
                    ClientBinding.MaxBufferSize = MaxSize;
                    ClientBinding.ReaderQuotas.MaxArrayLength = MaxSize;
                    ClientBinding.CloseTimeout = TimeOut;
                    ClientBinding.SendTimeout = TimeOut;
                    ClientBinding.ReceiveTimeout = TimeOut;
                    ClientBinding.OpenTimeout = TimeOut;
                }
            }

            if (fsClient != null)
            {
                // fsClient is passed by ref, so GetUserById can replace it or set it to null. That
                // is why it is checked again before use. Nothing is logged when the user lookup
                // returns false.
                if (TipsWs.GetUserById(UserWnTipsId, ref UserCode, ref fsClient))
                {
                    if (fsClient != null)
                    {
                        UserLog Log = new UserLog();
                        Log.iCodeID = UserCode.iID;
                        Log.sInfo = Action;
                        try
                        {
                            fsClient.InsertLog(Log);
                        }
                        catch (System.Exception)
                        {
                            // On any InsertLog failure the channel is aborted and dropped, so the
                            // next call builds a fresh client. The failed action is not retried.
                            fsClient.Abort();
                            fsClient = null;
                        }
                    }
                }
            }
        }

        #region Events

        /// <summary>
        /// Set Language on combo - Filter
        /// </summary>
        /// <param name="UserLng"></param>
        public void SetLanguage(System.Collections.ArrayList UserLanguage)
        {
            UserLng = UserLanguage;
            // Each lookup passes an English default text, a section name and a key, plus the
            // current language list.
            chkEdit.Text =  CommonCmd.GetLanguageValue("Edit in grid", "BwFilter", "chkEdit", UserLng);
            btnFilter.Text = CommonCmd.GetLanguageValue("Filter", "BwFilter", "BtnFilter", UserLng);
            chkActiveFilter.Text = CommonCmd.GetLanguageValue("Active", "BwFilter", "chkActiveFilter", UserLng);
            rdHideFiles.Text = CommonCmd.GetLanguageValue("Hide", "BwFilter", "rdHideFiles", UserLng);
            rdShowFiles.Text = CommonCmd.GetLanguageValue("Show", "BwFilter", "rdShowFiles", UserLng);
            lblFilterInfo.Text = CommonCmd.GetLanguageValue("Filtered:", "BwFilter", "FilterCount", UserLng);
            // Tag keeps the bare translated prefix, while Text gets a count appended, starting at
            // " 0".
            lblFilterInfo.Tag = lblFilterInfo.Text;
            lblFilterInfo.Text += " 0";
           
        }

        /// <summary>
        /// BwFilesLoaded maps a lower-cased file name to how many times it occurs. Every loaded
        /// helper whose name counts more than 1 gets DoubleFile set. For example, {"a.dwg": 2}
        /// marks a file named A.DWG. The flag is only ever set here, never cleared, and the grid is
        /// repainted afterwards.
        /// </summary>
        public void DoMarkDoubleFiles(Dictionary<string, int> BwFilesLoaded)
        {

            System.Collections.IDictionaryEnumerator EnumBwLoadedFilesDict =
                                   (System.Collections.IDictionaryEnumerator)BwLoadedFilesDict.GetEnumerator();
            //
            // First get all good files and insert it into List
            //
            EnumBwLoadedFilesDict.Reset();
            while (EnumBwLoadedFilesDict.MoveNext())
            {
                int FileID = (int)EnumBwLoadedFilesDict.Key;
                BwFileHelper varItemFile = (BwFileHelper)EnumBwLoadedFilesDict.Value;
                int FoundItem = 0;
                // Names missing from the dictionary leave FoundItem at 0, so they are not flagged.
                // Keys must already be lower case, because only the file name is lower-cased
                // before the lookup.
                BwFilesLoaded.TryGetValue(varItemFile.fileName.ToLower(), out FoundItem);
                if (FoundItem > 1)
                    varItemFile.DoubleFile = true;
            }
            dataGridView1.Refresh();
            
        }

        /// <summary>
        /// Setting visibility changes ( Hide or Show Rows )
        /// </summary>
        /// <param name="RowStatus"></param>
        /// <param name="Visibility"></param>
        public void SetVisibleStates(string RowStatus, bool Visibility)
        {
            // Walks every row and sets Visible only on rows whose status matches RowStatus. Any
            // exception from changing a row's visibility is swallowed, so that row keeps its
            // previous state.
            dataGridView1.ClearSelection();
            foreach (DataGridViewRow item in dataGridView1.Rows)
            {
                DataGridViewCell cell = item.Cells[1];
                string CompareStatus = cell.Value.ToString();

                // "Upload" and "Local Newest" count as "Local" when RowStatus is "Local". For any
                // other RowStatus they become an empty string, which matches only an empty
                // RowStatus. For example, SetVisibleStates("Local", false) hides rows whose status
                // is Local, Upload or Local Newest.
                if (CompareStatus == "Upload" | CompareStatus == "Local Newest")
                {
                    if (RowStatus == "Local")
                        CompareStatus = RowStatus;
                    else
                        CompareStatus = "";
                }

                if (CompareStatus == RowStatus)
                {
                    try
                    {
                        item.Visible = Visibility;
                    }
                    catch
                    {
                    }
                }
            }
        }

        public void DeleteTest()
        {

        }
        /// <summary>
        /// Removes the selected rows after the user confirms; returns false when nothing was removed.
        /// </summary>
        public bool DeleteFiles(string LocalPassword  , string InfoTxt , string InfoType , bool RemoveLocaleFile )
        {
            // The call does nothing and returns false unless the given password equals the fixed
            // value compared here.
            if (LocalPassword != "22a22aa")
                return false;

            List<DataGridViewRow> RowsSelected = new List<DataGridViewRow>();

            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection selectedCells = dataGridView1.SelectedCells;
                foreach (DataGridViewCell CellIndex in selectedCells)
                {
                    RowsSelected.Add(dataGridView1.Rows[CellIndex.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                    RowsSelected.Add(row);
            }

            if (RowsSelected.Count == 0)
                return false;

            // InfoTxt and InfoType become the message and caption of a Yes/No question. Any answer
            // other than Yes returns false with no rows touched.
            DialogResult result = MessageBox.Show(InfoTxt, InfoType
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (result != DialogResult.Yes)
                return false;

            foreach (DataGridViewRow row in RowsSelected)
            {
                DataGridViewCell cellId = row.Cells[2];
                // Cells[2] must hold a boxed int, or this cast throws.
                int ActiveID = (int)cellId.Value;

                BwFileHelper fileItem = new BwFileHelper();
                // When the id is not in the dictionary, TryGetValue sets fileItem to null and the
                // new helper created above is discarded.
                BwLoadedFilesDict.TryGetValue(ActiveID, out fileItem);

                if (RemoveLocaleFile == true)
                {
                    // The local file path is the confirmed folder plus a backslash plus the file
                    // name. The file is sent to the recycle bin only if it exists. Because the
                    // recycling and the row removal share one try block, the row stays in the grid
                    // when recycling throws.
                    FileInfo fi = new FileInfo(fileItem.LocalfilepathConfirmed
                                                         + @"\" + fileItem.fileName);
                    try
                    {
                        if(fi.Exists)
                          FileOperationAPIWrapper.MoveToRecycleBin(fi.FullName);

                        dataGridView1.Rows.Remove(row);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        dataGridView1.Rows.Remove(row);
                    }
                    catch
                    {
                    }
                }
            }
            // Returns true once the user has confirmed, even if some removals failed silently
            // inside the catch blocks.
            return true;
        }

        /// <summary>
        /// Open the folders in the buffer
        /// </summary>
        public void OpenBufferedFolders( )
        {
            List<DataGridViewRow> RowsSelected = new List<DataGridViewRow>();

            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection selectedCells = dataGridView1.SelectedCells;
                foreach (DataGridViewCell CellIndex in selectedCells)
                {
                    RowsSelected.Add(dataGridView1.Rows[CellIndex.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                    RowsSelected.Add(row);
            }

            if (RowsSelected.Count == 0)
                return;

            // Make Way to remove douple Folders
            SortedList FoldersDist = new SortedList();

            foreach (DataGridViewRow row in RowsSelected)
            {
                DataGridViewCell cellId = row.Cells[2];
                int ActiveID = (int)cellId.Value;

                BwFileHelper fileItem = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(ActiveID, out fileItem);
                
                if (System.IO.Directory.Exists(fileItem.LocalfilepathConfirmed))
                {
                    if (!FoldersDist.ContainsKey(fileItem.LocalfilepathConfirmed))
                    { 
                        // Only folders that exist are opened. Process.Start with a folder path
                        // opens it in the shell's file browser.
                        System.Diagnostics.Process.Start(fileItem.LocalfilepathConfirmed);
                        FoldersDist.Add(fileItem.LocalfilepathConfirmed, fileItem.LocalfilepathConfirmed);
                    }
                }
            }
        }

        public void EditProperties()
        {
            List<DataGridViewRow> RowsSelected = new List<DataGridViewRow>();

            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection selectedCells = dataGridView1.SelectedCells;
                foreach (DataGridViewCell CellIndex in selectedCells)
                {
                    RowsSelected.Add(dataGridView1.Rows[CellIndex.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                    RowsSelected.Add(row);
            }

            if (RowsSelected.Count == 0)
                return;

            List<FilePropertyBinder> ItemProps = new List<FilePropertyBinder>();
            List<FilePropertyBinder> NewItemProps = new List<FilePropertyBinder>();

            // ItemProps describes the fields the editor may offer: every grid column except the
            // fixed system columns listed here. Each entry holds the column's header, value type
            // and property name, with empty values.
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                if (column.DataPropertyName == "Name" ||
                    column.DataPropertyName == "Version" ||
                    column.DataPropertyName == "Mdate" ||
                    column.DataPropertyName == "Size" ||
                    column.DataPropertyName == "Type" ||
                    column.DataPropertyName == "Category" ||
                    column.DataPropertyName == "LocalImage" ||
                    column.DataPropertyName == "LocalStatus" ||
                    column.DataPropertyName == "DbId" ||
                    column.DataPropertyName == "PC-FileIcon" ||
                    column.DataPropertyName == "bw_folder" ||
                    column.DataPropertyName == "Bw_Folder" ||
                    column.DataPropertyName == "local_folder" )
                {

                }
                else
                    ItemProps.Add(new FilePropertyBinder(column.HeaderText, column.ValueType.ToString(), column.DataPropertyName, "", ""));

            }


            BwFileHelper ActiveBwItem = new BwFileHelper();
            int LocalToDelete = 0;

            foreach (DataGridViewRow row in RowsSelected)
            {
                DataGridViewCell cellId = row.Cells[2];
                int ActiveID = (int)cellId.Value;

                BwLoadedFilesDict.TryGetValue(ActiveID, out ActiveBwItem);
  
                // Items with fileid -1 or 0 (0 is the folder case) are deselected and counted. The
                // message below reports them as skipped local files.
                if (ActiveBwItem.fileid == -1)
                {
                  
                    row.Selected = false;
                    LocalToDelete++;

                }

                //
                // 20140908 Folder fix
                // Är defined as folder
                // 
                if (ActiveBwItem.fileid == 0)
                {
                    row.Selected = false;
                    LocalToDelete++;
                }
            }

            if (LocalToDelete > 0)
            {
                // Shows the count in angle brackets, for example "<3> local file(s )skipped."
                MessageBox.Show("<" + LocalToDelete.ToString() + "> local file(s )skipped.");
            }



            List<DataGridViewRow> RowsSelectedWork = new List<DataGridViewRow>();
            ActiveBwItem = new BwFileHelper();

            // This second pass drops the rows with id -1 or 0 from the work list.
            foreach (DataGridViewRow row in RowsSelected)
            {
                DataGridViewCell cellId = row.Cells[2];
                int ActiveID = (int)cellId.Value;

                BwLoadedFilesDict.TryGetValue(ActiveID, out ActiveBwItem);

                // The second pass keeps only rows whose helper has a fileid other than -1 and 0.
                // RowsSelected is then refilled with just these rows.
                if (ActiveBwItem.fileid != -1 && ActiveBwItem.fileid != 0)
                {
                    RowsSelectedWork.Add(row);
                }
                else
                    LocalToDelete++;

            }

            RowsSelected.Clear();
            foreach (DataGridViewRow row2 in RowsSelectedWork)
            {
                RowsSelected.Add(row2);

            }

            if (RowsSelected.Count == 0)
                return;



            // Builds the current values shown in the editor. Every editable column adds its cell
            // value; a read-only column adds one only when dBfields has a matching entry with
            // fields. Cells are matched to grid columns by position, so ColumnIndex must advance
            // once per cell.
            foreach (DataGridViewRow row in RowsSelected)
            {
                int ColumnIndex = 0;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    DataGridViewColumn SelectedColumn = dataGridView1.Columns[ColumnIndex];

                    if(SelectedColumn.ReadOnly == false)
                      NewItemProps.Add(new FilePropertyBinder(SelectedColumn.HeaderText, row.Cells[ColumnIndex].ValueType.ToString(), SelectedColumn.DataPropertyName, row.Cells[ColumnIndex].Value.ToString() , ""));
                    else
                    {
                        foreach (BwDbFields Item in dBfields)
                        {
                          
                            if (Item.FieldId == SelectedColumn.DataPropertyName)
                            {
                                if (Item.Dbfields.Count > 0)
                                 {
                                NewItemProps.Add(new FilePropertyBinder(SelectedColumn.HeaderText, row.Cells[ColumnIndex].ValueType.ToString(), SelectedColumn.DataPropertyName, row.Cells[ColumnIndex].Value.ToString(), ""));
                                    break;
                             }
                            }
                        }
                        // if not editeble and no dbfield add nothing


                    }
                    ColumnIndex++;
                }
            }

            if (RowsSelected.Count == 0)
            {
                MessageBox.Show(
                        CommonCmd.GetLanguageValue("None files selected on Valnetix, locale files is filtered Out.", "BwEditProperties", "InfoEditMetaNoneFiles", UserLng),
                        CommonCmd.GetLanguageValue("Edit File Information", "BwEditProperties", "EditPropertiesDialogText", UserLng));
                return;
            }

            FrmEditProps frmEdit = new FrmEditProps();

            frmEdit.StartPosition = FormStartPosition.CenterScreen;
            frmEdit.FormBorderStyle = FormBorderStyle.Fixed3D;

            frmEdit.MinimizeBox = false;
            frmEdit.MaximizeBox = false;

            // Every default text passed here is empty, so the dialog's texts come entirely from
            // the language lookup.
            frmEdit.SetLanguage(
                  CommonCmd.GetLanguageValue("", "BwEditProperties", "EditPropertiesDialogText", UserLng),
                  CommonCmd.GetLanguageValue("", "BwEditProperties", "EditPropertiesDialogInfoNoPreview", UserLng),
                  CommonCmd.GetLanguageValue("", "BwCommon", "btnOK", UserLng),
                  CommonCmd.GetLanguageValue("", "BwCommon", "btnCancel", UserLng),
                  CommonCmd.GetLanguageValue("", "BwEditProperties", "EditPropertiesDialogInfoNothingToUpdate", UserLng),
                  CommonCmd.GetLanguageValue("", "BwEditProperties", "EditPropertiesDialogInfoQuestionUpdate", UserLng),
                  CommonCmd.GetLanguageValue("", "BwEditProperties", "EditPropertiesDialogInfoQuestionUpdateMark", UserLng));

            // Receives the count of rows still selected after the deselection above. ActiveBwItem
            // is the helper found for the last row checked in the second pass.
            frmEdit.InitForm(UserName, Password, ItemProps, NewItemProps, dataGridView1.SelectedRows.Count, ActiveBwItem, dBfields);
            frmEdit.ShowDialog();
            // NewValues is read after ShowDialog returns and before the form is disposed. An empty
            // list means there is nothing to write, and the method ends with the grid unchanged.
            List<FilePropertyBinder> UpdatedValues = frmEdit.NewValues;
            frmEdit.Close();
            frmEdit.Dispose();
  
            if (UpdatedValues.Count == 0)
                return;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            label1.Text = "Updating data.\nPlease Wait...";
            label1.Visible = true;
            label1.Refresh();

            label2.Visible = true;
            label2.Refresh();

            BwEnums BwEnum = new BwEnums();
            ValneTixBLL bww = new ValneTixBLL(ValneTixBLL.EndPoint);

            int UpdateCounter = 0;

            string LoginRefToken = "";
            // A separate session is opened with the control's credentials. Login fills
            // LoginRefToken by ref, and Logout after the loop closes the session.
            bww.Login(_userName, _password, ref LoginRefToken);

            foreach (DataGridViewRow row in RowsSelected)
            {
                UpdateCounter++;

                // Integer percentage of rows handled so far; for example, row 3 of 8 gives 37 %.
                // The label is redrawn only when its text changes.
                int Progress = (UpdateCounter * 100) / RowsSelected.Count;
                string ProgressStr = Progress.ToString() + " %";
                if (ProgressStr != label2.Text)
                {
                    label2.Text = ProgressStr;
                    label2.Refresh();
                }

                 DataGridViewCell cellId = row.Cells[2];
                int ActiveID = (int)cellId.Value;
                // Writes the class field ActiveBW_File. Rows whose id is not in the dictionary get
                // null and are skipped.
                BwLoadedFilesDict.TryGetValue(ActiveID, out ActiveBW_File);

                if (ActiveBW_File == null)
                    continue;

                List<BwMetaField> UpdatedList = new List<BwWrapper.BwMetaField>();
                int ColumnIndex = 0;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    DataGridViewColumn SelectedColumn = dataGridView1.Columns[ColumnIndex];
  
                    // Only editable or hidden columns are checked for new values. They are matched
                    // by the column's Name, not its DataPropertyName, against the FieldName of
                    // each editor result.
                    if (SelectedColumn.ReadOnly == false || SelectedColumn.Visible == false ) // Skip the unesinteal fields
                    {
                    
                        string NewValue = "";
                        string NewDisplayValue = "";

                        if (GetUpdatedValues(UpdatedValues, cell.OwningColumn.Name, ref NewValue, ref NewDisplayValue) == true)
                        {
                            BwMetaField UpdatedField = new BwMetaField(cell.OwningColumn.Name, NewValue);
                            UpdatedList.Add(UpdatedField);
                        }
                    }
                    ColumnIndex++;
                }


                if (UpdatedList.Count > 0)
                {
                    // All changed fields of one file go in a single call, together with its
                    // project number, file id and lock state. The returned text is compared with
                    // "200 OK" below.
                    string ResponeString = BwEnum.NEW_BwUpdateMeta(bww, ActiveBW_File.projectnumber, ActiveBW_File.fileid, UpdatedList, ActiveBW_File.locked);

                    // Logging happens only when Appname is set, and before the response is
                    // checked, so failed updates are logged too. The entry is pipe-separated:
                    // MetadataEdit, app, user, project, folder, folder id, file name, file id.
                    if (Appname != "")
                    {
                        string FolderPath2 = ActiveBW_File.foldername;
                        if (FolderPath2 == "") FolderPath2 = _BWfullNodePath;
                        if (FolderPath2 == "") FolderPath2 = _fullNodePath;
                        if (FolderPath2 == "") FolderPath2 = _nodeText;


                        SaveActionToTipsWs("MetadataEdit|" + Appname + "|" + _userName + "|" + ActiveBW_File.projectnumber + "|"  + FolderPath2  + "|" + ActiveBW_File.folderid.ToString() + "|" + ActiveBW_File.fileName + "|" + ActiveBW_File.fileid.ToString());
                    }

                    // Only on "200 OK" are the grid cells changed, and they receive the editor's
                    // display value rather than the stored value. On any other response the row is
                    // left as it was.
                    if (ResponeString == "200 OK")
                    {

                   

                        ColumnIndex = 0;
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            DataGridViewColumn SelectedColumn = dataGridView1.Columns[ColumnIndex];

                            if (SelectedColumn.ReadOnly == false || SelectedColumn.Visible == false) // Skip the unesinteal fields
                            {

                                string NewValue = "";
                                string NewDisplayValue = "";

                                if (GetUpdatedValues(UpdatedValues, cell.OwningColumn.Name, ref NewValue, ref NewDisplayValue) == true)
                                {

                                    cell.Value = NewDisplayValue;
                                }
                            }
                            ColumnIndex++;
                        }
                    }
                }

            }


          

            // Ends the session and restores the cursor and the progress labels after all rows are
            // done.
            bww.Logout();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            label1.Visible = false;
            label1.Refresh();
            label2.Visible = false;
            label2.Refresh();
        }

        /// <summary>
        /// Get the changed value and display value of the given field
        /// </summary>
        /// <param name="NewValues"></param>
        /// <param name="FieldName"></param>
        /// <param name="NewValue"></param>
        /// <returns></returns>
        private bool GetUpdatedValues(List<FilePropertyBinder> NewValues, string FieldName, ref  string NewValue , ref string NewDisplayValue)
        {
            // Linear search that returns the first entry whose FieldName equals the given name
            // exactly. When none matches, the ref arguments keep the caller's values and false is
            // returned.
            foreach (FilePropertyBinder Field in NewValues)
            {
                if (Field.FieldName == FieldName)
                {
                    NewValue = Field.Fieldvalue;
                    NewDisplayValue = Field.DisplayValue;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Read the common file settings from registry
        /// 
        /// </summary>
        private void GetCommonFilesSettings()
        {
            // Number Of Backups
            string key = "";

            // Each setting is read as a string with a default and then converted. A stored value
            // that is not a number or True/False makes Convert throw, and the settings after it
            // are not read.
            key = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Synchronization", "NumberOfLocalVersions", "0");
            Backups = System.Convert.ToInt32(key);

            // By default we keep  BW DATE but give abillety to use false
            key = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Synchronization", "KeepBWDateTime", "True");
            KeepBWDateTime = System.Convert.ToBoolean(key);

            key = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Synchronization", "UseMD5Hash", "True");
            CheckMD5Hash = System.Convert.ToBoolean(key);
         

            key = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Synchronization", "HideBackupFiles", "True");
            HideBackupFiles = System.Convert.ToBoolean(key);
            // Read as a plain string; an empty value is the default when the setting is absent.
            LogFilename = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Synchronization", "LogFilename", "");
             
        }
 

        #endregion
    }
}
