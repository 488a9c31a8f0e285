/*
 * Hosts a user control that keeps a file-integration UI locked behind a login, then localizes and
 * prepares ListView grids for search, queue, synchronization and pack-and-go work. The constructor
 * loads the language table first, so the grid setups that look up column headers through
 * GetLanguageValue get localized text. Until bwLogin1 reports a successful login, the load handler
 * keeps the expander panels disabled and centers the login control over this one. The login
 * handler checks the user against the web service and may request and record a payment acceptance
 * through a lazily created WCF client. It then enables the panels and hands the ProjectsToUse
 * dictionary and the credentials to bwProjects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using BwLoginCtrl;
using BwProjectCtrl;
using BwFilesCtrl;
using Bw_Common;
using MibeRoWs;
using TIPS_WCF;
using System.ServiceModel;


namespace BwIntegrator
{
    public partial class ValnetixCtrl : UserControl
    {
        #region Private Variables
        /// <summary>
        /// WCF client for the service. It stays null until startTipsWS builds it, and stays null if
        /// construction throws, so every use must check it first.
        /// </summary>
        ServiceTFMClient fsClient = null;
        // Share projects Information between MibeRo and BwIntegration
        public Dictionary<string, string> ProjectsToUse = new Dictionary<string, string>();
        // Tips Variables
        private int UserWnTipsId = 0;
        /// <summary>
        /// GetAndSetLanguage replaces this with panel1's localized header text. That value is sent
        /// to the service at login and is used as the caption of the login message boxes.
        /// </summary>
        public String ApplicationName = "Unknown App";
        private BackgroundWorker bg = null;
        /// <summary>
        /// Path that Dl_Completed2 opens with the shell once a download completes; it is empty
        /// until set.
        /// </summary>
        private string DownLoadedFile = "";
        private List<BwFileHelper> CopyedFiles = new List<BwFileHelper>();
        public string _username = "";
        public string _password = "";
        bool IsDragging = false;

        public ArrayList UserLng = new ArrayList();
        public ProjectNodeTag SelectedActivProjektNode = null;
        public ArrayList FilTypesInList = new ArrayList();

        ArrayList FilesToCheck = new ArrayList();
        ArrayList FilesToCheckId = new ArrayList();
        int RunningId = 0;
        List<BwFileHelper> BwHC = new List<BwFileHelper>();

        int ActivePanel = 1;
        bool CancelRun = false;

        bool QueDragStarted = false;
        private ListViewGroupCollection lvFileSearchResultGroups = null;
        private ToolTip Infotp = new ToolTip();

        // Public
        public Int32 Backups = 0;
        /// <summary>
        /// CheckMD5Hash and KeepBWDateTime default to true. Like Backups and LogFilename,
        /// GetCommonFilesSettings overwrites them from the Synchronization registry values;
        /// CheckTime is not among those values.
        /// </summary>
        public Boolean CheckMD5Hash = true;
        public Boolean CheckTime = false;
        public Boolean KeepBWDateTime = true;
        public string LogFilename = "";

        /// <summary>
        /// Backing field for AllowParentMove; the default allows the parent window to be moved.
        /// </summary>
        private Boolean _allowParentMove = true;
        private Boolean _isAcadHosted = false;
        #endregion

        /// <summary>
        /// Order matters: GetAndSetLanguage fills UserLng before the grid setups run, so their
        /// GetLanguageValue lookups return localized headers. If the language file cannot be
        /// loaded, they fall back to the English defaults passed in.
        /// </summary>
        public ValnetixCtrl()
        {
            InitializeComponent();
            GetAndSetLanguage();
            SetupPackAndGoGrid();
            SetupQueGrid();
            SetUpSearchGrid();
            // The Active files group is created up front so addFileToActiveFileSearch and
            // GetActiveFileSearchSelected can find it by its header.
            ListViewGroup activeGroup = new ListViewGroup("Active files");
            activeGroup.Name = "Active files";
            lvFileSearch.Groups.Add(activeGroup);
            SetUpSearchGridResult();
            SetUpSearchGridSynq();
            SetupPredefFiletypes();
            ReadPredefFiletypes();
            Infotp.IsBalloon = true;
        }

        #region Pub.
        public bool GetFileFromValnetix(string ProjectNumber, string FolderName, string FileName)
        {
            return false; //Not available at the moment 
        }
        /// <summary>
        /// Opens the last downloaded file with whatever program the shell associates with its type,
        /// so DownLoadedFile must hold a full path by the time this runs.
        /// </summary>
        void Dl_Completed2(object sender, FrmFileUpDownBackWorker.CompletedArgs e)
        {
            System.Diagnostics.Process.Start(DownLoadedFile);
        }
        /// <summary>
        /// Delegates to bwFiles1 and returns whatever rows its grid has selected.
        /// </summary>
        public List<BwFileHelper> GetSelectedFiles()
        {
            return bwFiles1.GetSelectedFilesFromGrid();
        }

        /// <summary>
        /// Turning the caption bar on shows pictureBox3, pictureMax and pictureExit but leaves
        /// pictureNormal as it was. Turning it off hides all four.
        /// </summary>
        public bool ShowCtrCaption
        {
            get { return panel1.ShowCaptionbar; }
            set { panel1.ShowCaptionbar = value;
                if (panel1.ShowCaptionbar) {
                    pictureBox3.Visible = true;
                    pictureMax.Visible = true;
                    pictureExit.Visible = true;
                } else {
                    pictureBox3.Visible = false;
                    pictureMax.Visible = false;
                    pictureExit.Visible = false;
                    pictureNormal.Visible = false;
                }
            }
        }
        /// <summary>
        /// Moving the attached Window when mouse is down
        /// </summary>
        public Boolean AllowParentMove
        {
            get { return _allowParentMove; }
            set { _allowParentMove = value; }
        }

        /// <summary>
        /// Are closing the application or leaving
        /// </summary>
        public Boolean IsAcadHosted
        {
            get { return _isAcadHosted; }
            set { _isAcadHosted = value; }
        }
        #endregion

        #region EventCompleteDone
        public event EventCompleteEventHandler EventCompleteDone;
        /// <summary>
        /// Raises EventCompleteDone with this control as sender. The null check skips the call when
        /// no handler is attached.
        /// </summary>
        protected virtual void OnEventCompleteDone(EventCompleteArgs e)
        {
            if (EventCompleteDone != null)
                this.EventCompleteDone(this, e);
        }
        #endregion

        /// <summary>
        /// Builds the client only once, and later calls return at once while fsClient is set. The
        /// endpoint comes from the Services TipsBasic registry value, with a built-in address as
        /// the fallback.
        /// </summary>
        public void startTipsWS()
        {
            if (fsClient == null)
            {
                BasicHttpBinding Bp = new BasicHttpBinding();
                EndpointAddress ep = new EndpointAddress(RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "TipsBasic", "http://203.0.113.10/tips_wcf/ServiceTFM.svc/basic"));
                try
                {
                    fsClient = new ServiceTFMClient(Bp, ep);
                }
                catch (Exception ex)
                {
                    // Construction failures are swallowed here. fsClient then stays null and the
                    // method returns, leaving callers to detect the missing client.
                    string m = ex.Message;
                }
                if (fsClient == null) return;
                if (fsClient != null)
                {
                    fsClient.Endpoint.Address = ep;
                    // Raises the message and quota limits to 5,000,000 bytes, above the binding's
                    // 65,536-byte default message size. It also sets all four timeouts to 30
                    // minutes, so large responses and slow calls do not fail at the defaults.
                    if (fsClient.Endpoint.Binding is System.ServiceModel.BasicHttpBinding)
                    {
                        BasicHttpBinding objBinding = (BasicHttpBinding)fsClient.Endpoint.Binding;
                        int intMaxSize = 5000000;
                        TimeSpan tsOpenClose = new TimeSpan(0, 30, 0); //00 hours 30 mins 00 secs
                        objBinding.MaxReceivedMessageSize = intMaxSize;
                        objBinding.MaxBufferSize = intMaxSize;
                        objBinding.ReaderQuotas.MaxArrayLength = intMaxSize;
                        objBinding.CloseTimeout = tsOpenClose;
                        objBinding.SendTimeout = tsOpenClose;
                        objBinding.ReceiveTimeout = tsOpenClose;
                        objBinding.OpenTimeout = tsOpenClose;
                    }
                }
            }
        }
        /// <summary>
        /// Reads synchronization options from the Common registry key. Convert.ToInt32 throws on a
        /// non-numeric NumberOfLocalVersions, and Convert.ToBoolean throws on anything but True or
        /// False in any casing, so a malformed value stops the read at that setting.
        /// </summary>
        void GetCommonFilesSettings()
        {
            string s7 = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "NumberOfLocalVersions", "0");
            Backups = Convert.ToInt32(s7);
            s7 = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "KeepBWDateTime", "True");
            KeepBWDateTime = Convert.ToBoolean(s7);
            s7 = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "UseMD5Hash", "True");
            CheckMD5Hash = Convert.ToBoolean(s7);
            LogFilename = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "LogFilename", "");
        }


        /// <summary>
        /// Each element of Files must itself be an ArrayList whose first two items are strings, and
        /// both strings go to FrmPlaceFiles.AddFilesToQue. The dialog takes its credentials and
        /// project from bwProjects and is shown only when a project node is selected; otherwise the
        /// method returns after queueing.
        /// </summary>
        public void addFilesToValnetixRoom(ArrayList Files)
        {
            BwLocateAndAnalyse.FrmPlaceFiles FS = new BwLocateAndAnalyse.FrmPlaceFiles();
            // The form caption is localized, with English text as the default.
            FS.SetLanguage(CommonCmd.GetLanguageValue("Send to Valnetix", "BwReferenceFiles", "FormText", UserLng), UserLng);
            for (int i = 0; i < Files.Count; i++)
            {
                ArrayList A = Files[i] as ArrayList;
                FS.AddFilesToQue(A[0] as string, A[1] as string);
            }
            FS.Password = bwProjects.Password;
            FS.UserName = bwProjects.UserName;
            TreeNode Node = bwProjects.GetSelectedNode();
            if (Node == null) return;
            BwWrapper.ProjectNodeTag tag = Node.Tag as BwWrapper.ProjectNodeTag;
            FS.ActivProjektNode = tag;
            FS.SetUpForm();
            FS.StartPosition = FormStartPosition.CenterScreen;
            FS.ShowDialog();
        }

        /// <summary>
        /// Thin wrapper that queues one file, with its type, in lvQue.
        /// </summary>
        public void addFileToWaitingRoom(string Filename, string Ftype)
        {
            AddFilesToQue(lvQue, Filename, Ftype);
        }
        /// <summary>
        /// If ClearList is set and Filename is empty, the whole search list, groups included, is
        /// emptied and nothing is added. If ClearList is set with a name, only the Active files
        /// group is emptied (or created if absent) before the new row goes in. Without ClearList
        /// the row is simply appended.
        /// </summary>
        public void addFileToActiveFileSearch(string Filename, string Status, string IconIndex, bool ClearList)
        {
            bool NotFound = false;
            if (ClearList)
            {
                if (Filename == "")
                {
                    lvFileSearch.Items.Clear();
                    lvFileSearch.Groups.Clear();
                    return;
                }
                // NotFound becomes true when the group already exists, so the block below creates
                // the group only when this loop found no match.
                foreach (ListViewGroup g in lvFileSearch.Groups)
                {
                    if (g.Header == "Active files")
                    {
                        NotFound = true;
                        ArrayList Items = new ArrayList();
                        // Removing from the last index down keeps the indices of the items not yet
                        // visited valid while the group shrinks.
                        for (int ix = g.Items.Count - 1; ix >= 0; ix--)
                        {
                            g.Items[ix].Remove();
                        }
                        break;
                    }
                }
                if (NotFound == false)
                {
                    ListViewGroup lvg = new ListViewGroup("Active files");
                    lvg.Name = "Active files";
                    lvFileSearch.Groups.Add(lvg);
                    lvFileSearch.Groups.AddRange(lvFileSearch.Groups);
                }
            }
            AddFileToSearch(lvFileSearch, Filename, Status, IconIndex, "Active files");
            CommonCmd.SizeLastColumn(lvFileSearch);
        }
        /// <summary>
        /// Appends to the caller's list rather than replacing it, so earlier entries survive. Only
        /// selected rows in the Active files group are taken, and each row contributes its
        /// first-column text.
        /// </summary>
        public void GetActiveFileSearchSelected(ref List<String> SelectedFiles)
        {
            foreach (ListViewItem item in lvFileSearch.SelectedItems)
            {
                if (item.Group.Header == "Active files")
                {
                    SelectedFiles.Add(item.Text);
                }
            }
        }

        /// <summary>
        /// Creates the User Search group on first use and appends the row to it. Unlike the
        /// active-file variant, it never clears existing rows.
        /// </summary>
        public void addSearchToFileSearch(string Filename, string Status, string IconIndex)
        {
            bool NotFound = false;
            foreach (ListViewGroup g in lvFileSearch.Groups)
            {
                if (g.Header == "User Search")
                {
                    NotFound = true;
                    break;
                }
            }
            if (NotFound == false)
            {
                ListViewGroup lvg = new ListViewGroup("User Search");
                lvg.Name = "User Search";
                lvFileSearch.Groups.Add(lvg);
                lvFileSearch.Groups.AddRange(lvFileSearch.Groups);
            }
            AddFileToSearch(lvFileSearch, Filename, Status, IconIndex, "User Search");
        }
        /// <summary>
        /// Follows the same pattern as addSearchToFileSearch, for the User Selected Files group.
        /// </summary>
        public void addFileToFileSearch(string Filename, string Status, string IconIndex)
        {
            bool NotFound = false;
            foreach (ListViewGroup g in lvFileSearch.Groups)
            {
                if (g.Header == "User Selected Files")
                {
                    NotFound = true;
                    break;
                }
            }
            if (NotFound == false)
            {
                ListViewGroup lvg = new ListViewGroup("User Selected Files");
                lvg.Name = "User Selected Files";
                lvFileSearch.Groups.Add(lvg);
                lvFileSearch.Groups.AddRange(lvFileSearch.Groups);
            }
            AddFileToSearch(lvFileSearch, Filename, Status, IconIndex, "User Selected Files");
        }
        /// <summary>
        /// Stores the file count as text in timer1.Tag and enables timer1; this method itself
        /// displays nothing.
        /// </summary>
        public void ShowaddFileToWaitingRoomToolTip(int files)
        {
            timer1.Tag = files.ToString();
            timer1.Enabled = true;
        }

        /// <summary>
        /// Adds localized columns and enables checkboxes so rows can be ticked. It also adds four
        /// groups in fixed order whose headers are literal text, not looked up in UserLng.
        /// </summary>
        private void SetupPackAndGoGrid()
        {
            ListView lv = lvPandG;
            lv.View = View.Details;
            lv.Columns.Add(GetLanguageValue("Filename", "BwCommon", "Grid-Filename", UserLng), 150, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Filetype", "BwCommon", "Grid-Filetype", UserLng), 160, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Size Kb", "BwCommon", "Grid-SizeKb", UserLng), 75, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Date", "BwCommon", "Grid-Date", UserLng), 140, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Folder", "BwCommon", "Grid-Folder", UserLng), 150, HorizontalAlignment.Left);
            lv.LabelEdit = false;
            lv.AllowColumnReorder = true;
            lv.CheckBoxes = true;
            lv.FullRowSelect = true;
            lv.GridLines = false;
            lv.HideSelection = false;

            ListViewGroupCollection groups = lv.Groups;
            ListViewGroup roadGroup = new ListViewGroup("Tilgjengelige vegmodeller");
            ListViewGroup terrainGroup = new ListViewGroup("Tilgjengelige terrengmodeller");
            ListViewGroup filetypeGroup = new ListViewGroup("Utvalgte filtyper");
            ListViewGroup fileGroup = new ListViewGroup("Filer");
            groups.Add(roadGroup);
            groups.Add(terrainGroup);
            groups.Add(filetypeGroup);
            groups.Add(fileGroup);
            lv.Groups.AddRange(groups);
        }
        /// <summary>
        /// Unlike the localized grids, these column headers are fixed English text.
        /// </summary>
        private void SetupQueGrid()
        {
            ListView lv = lvQue;
            lv.View = View.Details;
            lv.Columns.Add("Filename", 150, HorizontalAlignment.Left);
            lv.Columns.Add("Status", 80, HorizontalAlignment.Left);
            lv.Columns.Add("Size Kb", 75, HorizontalAlignment.Left);
            lv.Columns.Add("Date", 140, HorizontalAlignment.Left);
            lv.Columns.Add("Folder", 250, HorizontalAlignment.Left);
            lv.LabelEdit = false;
            lv.AllowColumnReorder = true;
            lv.CheckBoxes = false;
            lv.FullRowSelect = true;
            lv.GridLines = false;
            lv.HideSelection = false;
        }
        private void SetupPredefFiletypes()
        {
            ListView lv = lvPredefFiles;
            lv.View = View.Details;
            lv.Columns.Add(GetLanguageValue("Filetype", "BwCommon", "Grid-Filetype", UserLng), 50, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Description", "BwCommon", "Grid-Description", UserLng), 250, HorizontalAlignment.Left);
            lv.LabelEdit = false;
            lv.AllowColumnReorder = true;
            lv.CheckBoxes = false;
            lv.FullRowSelect = true;
            lv.GridLines = false;
            lv.HideSelection = false;
        }
        /// <summary>
        /// Sorting is ascending and handled by lvwColumnSorter, so the sorter decides where each
        /// row added by the add methods lands, not insertion order.
        /// </summary>
        public void SetUpSearchGrid()
        {
            ListView lv = lvFileSearch;
            lv.View = View.Details;
            lv.Columns.Add(GetLanguageValue("Filename", "BwCommon", "Grid-Filename", UserLng), 150, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Size Kb", "BwCommon", "Grid-SizeKb", UserLng), 75, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Date", "BwCommon", "Grid-Date", UserLng), 140, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Folder", "BwCommon", "Grid-Folder", UserLng), 250, HorizontalAlignment.Left);
            lv.LabelEdit = false;
            lv.AllowColumnReorder = true;
            lv.CheckBoxes = false;
            lv.FullRowSelect = true;
            lv.GridLines = false;
            lv.HideSelection = false;
            lv.Sorting = SortOrder.Ascending;
            lvwColumnSorter = new ListViewColumnSorter();
            lv.ListViewItemSorter = lvwColumnSorter;
        }
        public void SetUpSearchGridResult()
        {
            ListView lv = lvFileSearchResult;
            lv.View = View.Details;
            lv.Columns.Add(GetLanguageValue("Filename", "BwCommon", "Grid-Filename", UserLng), 150, HorizontalAlignment.Left);
            // A width of -2 makes WinForms size the column to its header text.
            lv.Columns.Add(GetLanguageValue("Status", "BwCommon", "Grid-Status", UserLng), -2, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Size Kb", "BwCommon", "Grid-SizeKb", UserLng), 75, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Date", "BwCommon", "Grid-Date", UserLng), 140, HorizontalAlignment.Left);
            lv.Columns.Add(GetLanguageValue("Folder", "BwCommon", "Grid-Folder", UserLng), 250, HorizontalAlignment.Left);
            lv.LabelEdit = false;
            lv.AllowColumnReorder = true;
            lv.CheckBoxes = false;
            lv.FullRowSelect = true;
            lv.GridLines = false;
            lv.HideSelection = false;
        }
        /// <summary>
        /// Checkboxes are enabled here, as in the pack-and-go grid, and the headers are fixed
        /// English text.
        /// </summary>
        public void SetUpSearchGridSynq()
        {
            ListView lv = lvFileSearchSynq;
            lv.View = View.Details;
            lv.Columns.Add("Filename", 150, HorizontalAlignment.Left);
            lv.Columns.Add("Status", -2, HorizontalAlignment.Left);
            lv.Columns.Add("Size Kb", 75, HorizontalAlignment.Left);
            lv.Columns.Add("Date", 140, HorizontalAlignment.Left);
            lv.Columns.Add("Folder", 250, HorizontalAlignment.Left);
            lv.LabelEdit = false;
            lv.AllowColumnReorder = true;
            lv.CheckBoxes = true;
            lv.FullRowSelect = true;
            lv.GridLines = false;
            lv.HideSelection = false;
        }

        /// <summary>
        /// Each line must split on the pipe character into exactly two parts, type then
        /// description. For example, "dwg|Drawing" becomes a row, while a line with no pipe or with
        /// two pipes is skipped. If the file is missing, the list stays empty.
        /// </summary>
        private void ReadPredefFiletypes()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string filetypesFile = appData + "\\Valnetix\\BW_Setup\\Filetypes.Txt";
            if (!File.Exists(filetypesFile)) return;
            // On .NET Framework, Encoding.Default is the system ANSI code page, the same encoding
            // WritePredefsFiles writes with.
            TextReader reader = new StreamReader(filetypesFile, Encoding.Default);
            while (reader.Peek() > -1)
            {
                string line = reader.ReadLine();
                string[] parts = line.Split("|".ToCharArray());
                if (parts.Length == 2)
                {
                    ListViewItem item = new ListViewItem(parts[0].ToString());
                    item.SubItems.Add(parts[1].ToString());
                    lvPredefFiles.Items.Add(item);
                }
            }
            reader.Close();
        }
        /// <summary>
        /// Rewrites the whole file from lvPredefFiles in the type|description form that
        /// ReadPredefFiletypes expects, overwriting earlier content. The folder is created first;
        /// if that fails, a localized message is shown and nothing is written.
        /// </summary>
        private void WritePredefsFiles()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string filetypesFile = appData + "\\Valnetix\\BW_Setup\\Filetypes.Txt";
            bool created = CommonCmd.CreateCatalog(Path.GetDirectoryName(filetypesFile));
            if (!created)
            {
                MessageBox.Show(GetLanguageValue("Error in Creating Directory..", "BwCommon", "ErrorCreateDirectory", UserLng));
            }
            else
            {
                try
                {
                    StreamWriter writer = new StreamWriter(filetypesFile, false, Encoding.Default);
                    foreach (ListViewItem item in lvPredefFiles.Items)
                    {
                        // Every row added by ReadPredefFiletypes has a description subitem, so
                        // SubItems[1] exists for those rows.
                        writer.WriteLine(item.Text + "|" + item.SubItems[1].Text);
                    }
                    writer.Close();
                }
                catch (Exception ex)
                {
                    // Write errors are reported in a message box rather than passed to the caller.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// The expander list and its panels stay disabled until bwLogin1_Login enables the list.
        /// The login control is reparented onto this control and centered with integer division;
        /// for example, an 800×600 control and a 300×200 login give a location of (250, 200).
        /// </summary>
        private void ValnetixCtrl_Load(object sender, EventArgs e)
        {
            lvFileSearchResultGroups = lvFileSearchResult.Groups;
            bwProjects.AllowDragDrop = false;
            xPanderPanelList1.Expand(xPanderPanel1);
            xPanderPanelList1.Enabled = false;
            xPanderPanel2.Enabled = false;
            xPanderPanel3.Enabled = false;
            xPanderPanel4.Enabled = false;
            xPanderPanel6.Enabled = false;
            bwLogin1.Parent = this;
            bwLogin1.Location = new Point(this.Size.Width / 2 - bwLogin1.Size.Width / 2, this.Size.Height / 2 - bwLogin1.Size.Height / 2);
            bwLogin1.BringToFront();
            bwLogin1.TabIndex = 0;
        }

        /// <summary>
        /// Without a common folder the method returns before touching UserLng, so every lookup
        /// falls back to its default text. Any exception while loading or applying the language is
        /// swallowed, which leaves the controls not yet reached with their designer text.
        /// </summary>
        private void GetAndSetLanguage()
        {
            string commonFolder = RegistryHelper.GetCommonFilesFolder();
            if (commonFolder == "")
            {
                MessageBox.Show("Common Folder Not Set.");
                return;
            }
            UserLng.Clear();
            try
            {
                // UserLng is replaced by a new list here, and that same instance is then passed to
                // bwFiles1, bwFolders and bwProjects.
                UserLng = BwWrapper.BwXMLUtil.GetLanguage(commonFolder + "\\BW_Language\\Bw-Language.Xml");
                bwFiles1.SetLanguage(UserLng);
                bwFolders.UserLng = UserLng;
                bwProjects.UserLng = UserLng;
                GetOrSetLanguageValue(panel1, "BwIntegrator", "AppHeader", UserLng);
                // Set after localization, so ApplicationName holds the localized header if an
                // entry exists and the designer text otherwise.
                ApplicationName = panel1.Text;
                GetOrSetLanguageValue(xPanderPanel1, "BwIntegrator", "ProjectFolder-Header", UserLng);
                GetOrSetLanguageValue(xPanderPanel2, "BwIntegrator", "FoldersAndFiles-Header", UserLng);
                GetOrSetLanguageValue(xPanderPanel3, "BwIntegrator", "ValidateSyncAndSearch-Header", UserLng);
                GetOrSetLanguageValue(lblSearchName, "BwIntegrator", "ValidateSyncAndSearch-Text1", UserLng);
                GetOrSetLanguageValue(btnAddFind, "BwIntegrator", "ValidateSyncAndSearch-BtnAddToSearch", UserLng);
                GetOrSetLanguageValue(btnStop, "BwIntegrator", "ValidateSyncAndSearch-BtnStop", UserLng);
                GetOrSetLanguageValue(btnSok, "BwIntegrator", "ValidateSyncAndSearch-BtnSearch", UserLng);
                GetOrSetLanguageValue(btnFilesAdd, "BwIntegrator", "ValidateSyncAndSearch-BtnFiles:::", UserLng);
                GetOrSetLanguageValue(labelGradient8, "BwIntegrator", "ValidateSyncAndSearch-SplitterText1", UserLng);
                GetOrSetLanguageValue(xPanderPanel6, "BwIntegrator", "PackAndGo-Header", UserLng);
                GetOrSetLanguageValue(lblPackageName, "BwIntegrator", "PackAndGo-TextPackagename", UserLng);
                GetOrSetLanguageValue(chkIncludeZipPath, "BwIntegrator", "PackAndGo-ChkIncludeFolderstructure", UserLng);
                GetOrSetLanguageValue(btnMakeZip, "BwIntegrator", "PackAndGo-BtnMakeZip", UserLng);
                GetOrSetLanguageValue(lblPackageDescription, "BwIntegrator", "PackAndGo-TxtPackageDescription", UserLng);
                GetOrSetLanguageValue(btnAddRoadFiles, "BwIntegrator", "PackAndGo-BtnSelectRoadFiles:::", UserLng);
                GetOrSetLanguageValue(btnAddOtherFiles, "BwIntegrator", "PackAndGo-BtnSelectOtherFiles:::", UserLng);
                GetOrSetLanguageValue(tabPage1, "BwIntegrator", "PackAndGo-TabFiles", UserLng);
                GetOrSetLanguageValue(tabPage2, "BwIntegrator", "PackAndGo-TabSelectedFiltypes", UserLng);
                GetOrSetLanguageValue(chkAutoRoadFilter, "BwIntegrator", "PackAndGo-ChkAutomaticRoadFilter", UserLng);
                GetOrSetLanguageValue(btnDeleteFileTypes, "BwIntegrator", "PackAndGo-BtnDeleteFiletypes", UserLng);
                GetOrSetLanguageValue(btnSelectFiletypes, "BwIntegrator", "PackAndGo-BtnSelectFiletypes", UserLng);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Scans for the first entry whose class name and name both match, ignoring case under the
        /// current culture. For example, ("Filename", "BwCommon", "Grid-Filename") returns that
        /// entry's Value, or "Filename" when nothing matches or the list is empty. Entries are cast
        /// to BwLanguage, so any other object in the list throws.
        /// </summary>
        private string GetLanguageValue(string DefaultValue, string Classname, string ValueName, ArrayList LangValues)
        {
            for (int ix = 0; ix < LangValues.Count; ix++)
            {
                BwLanguage lng = (BwLanguage)LangValues[ix];
                if (lng.ClassName.Equals(Classname, StringComparison.CurrentCultureIgnoreCase) &&
                    lng.Name.Equals(ValueName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return lng.Value;
                }
            }
            return DefaultValue;
        }

        /// <summary>
        /// Finds the first matching entry the same way as GetLanguageValue, then writes its value
        /// to Ctrl.Text only when the control's exact runtime type is listed in the switch.
        /// Subclasses are matched by full name, so they are left unchanged. Returns the matched
        /// entry, or a new BwLanguage when nothing matched.
        /// </summary>
        private BwLanguage GetOrSetLanguageValue(Control Ctrl, string Classname, string ValueName, ArrayList LangValues)
        {
            for (int ix = 0; ix < LangValues.Count; ix++)
            {
                BwLanguage lng = (BwLanguage)LangValues[ix];
                if (!lng.ClassName.Equals(Classname, StringComparison.CurrentCultureIgnoreCase)) continue;
                if (!lng.Name.Equals(ValueName, StringComparison.CurrentCultureIgnoreCase)) continue;

                switch (Ctrl.GetType().FullName)
                {
                    case "BSE.Windows.Forms.Panel":
                    case "BSE.Windows.Forms.XPanderPanel":
                    case "BwIntegrator.LabelGradient":
                    case "System.Windows.Forms.Label":
                    case "System.Windows.Forms.CheckBox":
                    case "System.Windows.Forms.Button":
                    case "System.Windows.Forms.TabPage":
                        Ctrl.Text = lng.Value;
                        break;
                }
                return lng;
            }
            return new BwLanguage();
        }

        /// <summary>
        /// At the start of a left-button drag, records the screen mouse position and the current
        /// splitter distance, which labelGradient1_MouseMove measures from.
        /// </summary>
        private void labelGradient1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            distanceFormMouse = Control.MousePosition;
            distanceSplitter = splitContainer1.SplitterDistance;
        }
        private void labelGradient1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Moving the mouse up gives a positive value that shrinks the top pane. From y=500 to
            // y=470 with a starting distance of 200, moved is 30 and the new distance is 170.
            int moved = distanceFormMouse.Y - Control.MousePosition.Y;
            // SplitterDistance throws on an out-of-range value. The exception is dropped, so the
            // splitter stays where it was.
            try
            {
                splitContainer1.SplitterDistance = distanceSplitter - moved;
            }
            catch
            {
            }
            splitContainer1.Refresh();
        }

        /// <summary>
        /// Runs only when bwLogin1 reports a successful credential check. GetWS fills the blocked,
        /// status and payment flags, a message, the project dictionary and UserWnTipsId through
        /// ref. A failed check resets the login; a missing payment acceptance is requested and
        /// recorded. Only then are the panels enabled and bwProjects logged in.
        /// </summary>
        private void bwLogin1_Login(object sender, BwLoginCtrl.BwLogin.LoginArgs e)
        {
            if (!e.loginStatus) return;

            _username = e.username;
            _password = e.password;
            bool PaymentAccepted = false;
            bool UserBlocked = false;
            bool StatusFlag = false;
            string Message = "";
            // Emptied before GetWS refills it, so projects from an earlier login do not remain.
            ProjectsToUse.Clear();
            bool wsOk = TipsWs.GetWS(ApplicationName, _username, UserLng, ref UserBlocked, ref StatusFlag, ref PaymentAccepted, ref Message, ref ProjectsToUse, ref UserWnTipsId);
            if (!wsOk)
            {
                if (UserBlocked)
                {
                    if (Message == "") Message = "Your user'id has been blocked, contact us at 'support@helpdesk.example'";
                    System.Media.SystemSounds.Beep.Play();
                    // Turns the two-character sequence backslash-n in the service text into real
                    // line breaks for the message box.
                    Message = Message.Replace("\\n", "\r\n");
                    MessageBox.Show(Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Every failed check, blocked or not, returns the user to the login form.
                bwLogin1.ResetLogin();
                return;
            }

            if (!PaymentAccepted)
            {
                MessageBox.Show("System cannot find any payment Accept from you, you will be asked for it now.", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // If the user declines, the login is reset and nothing is unlocked.
                if (!TipsWs.ShowAcceptPayment(ApplicationName))
                {
                    bwLogin1.ResetLogin();
                    return;
                }
                // The WCF client is needed only on this path, so it is created here on demand.
                startTipsWS();
                if (fsClient == null)
                {
                    MessageBox.Show("No connection with server, try later..");
                    return;
                }
                TIPS_WCF.AcceptPayment request = new TIPS_WCF.AcceptPayment();
                request.iCodeID = UserWnTipsId;
                request.sAcceptComm = "";
                request.sAcceptTime = "";
                TIPS_WCF.AcceptPayment result = new TIPS_WCF.AcceptPayment();
                // The acceptance is sent with the user's id and an empty comment and time. Only a
                // true return leads to a log line of the form Accepted Payment|app|user.
                if (fsClient.InsertAcceptPayment(out result, request))
                {
                    string acceptComm = result.sAcceptComm;
                    TIPS_WCF.UserLog log = new TIPS_WCF.UserLog();
                    log.iCodeID = UserWnTipsId;
                    log.sInfo = "Accepted Payment|" + ApplicationName + "|" + _username;
                    fsClient.InsertLog(log);
                }
            }

            // From here the user is admitted: WsCheck is enabled, and bwFiles1 gets the app name
            // and id before the UI is unlocked.
            WsCheck.Enabled = true;
            bwFiles1.Appname = ApplicationName;
            bwFiles1.UserWnTipsId = UserWnTipsId;
            bwLogin1.Visible = false;
            bwLogin1.Refresh();
            panel1.Enabled = true;
            xPanderPanelList1.Enabled = true;
            Cursor.Current = Cursors.WaitCursor;
            // bwProjects receives the same dictionary instance that GetWS filled, so both controls
            // see the same project set.
            bwProjects.ProjectsToUse = ProjectsToUse;
            bwProjects.LicNrToOpen = "<LICENSE-NUMBER>";
            bwProjects.Login(e.username, e.password);
            Cursor.Current = Cursors.Default;
            _username = e.username;
            _password = e.password;
        }
    }
}
