/*
 * Resolves the files each given file references, builds them into a checkbox tree, and loads the
 * checked entries into the embedded file grid so they can be downloaded. A caller sets the
 * connection, language, project and main-node fields and calls InitGrid, then DoGetXrefs, which
 * opens the form modally. The first Activated event runs the enumeration and then fills the grid;
 * Refresh and the tree-mode checkbox clear the tree and repeat both steps. Download locks the OK
 * button until the grid's UpDownDone event hands back the finished files. A separate plain data
 * class with five properties follows the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Bw_Common;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;

namespace BwFilesCtrl
{
    public partial class FrmXrefs : Form
    {

        /// <summary>
        /// Language table that SetLanguage replaces and the text lookups read; it starts empty
        /// until SetLanguage is called.
        /// </summary>
        ArrayList UserLng = new ArrayList();

        public string _UserName = "";
        public string _Password = "";
        public string _ProjectNumber = "";

        /// <summary>
        /// Root node name passed to the reference lookup and used as the first local path segment
        /// when the project folder is not overridden.
        /// </summary>
        public string _MainNode = "";
        public ProjectNodeTag ActivPrNode = null;

        public System.Windows.Forms.TreeNode SelectedNode = null;

        public int _FileId = -1;
        public List<BwFileHelper> _BwFiles = null;

        /// <summary>
        /// Activated fires every time the form regains focus, so this flag limits the automatic
        /// enumeration to the first activation.
        /// </summary>
        bool IsRun = false;

        /// <summary>
        /// Replaced by the list the grid reports when a download finishes, so callers read it after
        /// the dialog returns.
        /// </summary>
        public ArrayList DownloadedFiles = new ArrayList();

        /// <summary>
        /// Set only in InitGrid, so InitGrid must run before the grid is filled or paths use the
        /// non-override layout.
        /// </summary>
        bool OverideProjectFolder = false;

        

        public FrmXrefs()
        {
            InitializeComponent();
        }

        public void SetWsTipsConnection(string Appname, int UserWnTipsId)
        {
            bwFiles1.Appname = Appname;
            bwFiles1.UserWnTipsId = UserWnTipsId;
        }


        // SetLanguage
        public void SetLanguage(string WindowText, ArrayList UserLanguage)
        {
            if (WindowText != "")
                this.Text = WindowText;
            UserLng = UserLanguage;
            bwFiles1.SetLanguage(UserLanguage);

            // Group
            CommonCmd.GetOrSetLanguageValue(grpResolving, "BwReferenceFiles", "TxtResolving", UserLng);
            CommonCmd.GetOrSetLanguageValue(lblWait, "BwReferenceFiles", "TxtWait", UserLng);

            // Buttons
            CommonCmd.GetOrSetLanguageValue(btnDownload, "BwReferenceFiles", "btnDownload", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnrefresh, "BwReferenceFiles", "btnRefresh", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnExit, "BwReferenceFiles", "btnExit", UserLng);

        }

        public void InitGrid()
        {
            OverideProjectFolder = CommonCmd.OverrideProjectCatalog("ValnetixProjects", _ProjectNumber, "");
            bwFiles1.OverrideProjectFolder = OverideProjectFolder;

            bwFiles1.SetActivProjektNode(ActivPrNode);
        }

        public void DoGetXrefs( string UserName, string Password, List<BwFileHelper> BwFiles)
        {
            _UserName = UserName;
            _Password = Password;
            _BwFiles = BwFiles;
            // Blocks the caller until the dialog is dismissed; all resolving happens from the
            // form's own events.
            this.ShowDialog();
        }

        void DoEnumXrefs()
        {
            grpResolving.Visible = true;
            grpResolving.Refresh();

            progressBar1.Value = 0;
            progressBar1.Refresh();

            lblFileName.Text = "";
            lblFileName.Refresh();

            int state = 1;

            foreach (BwFileHelper _File in _BwFiles)
            {
                lblFileName.Text = _File.fileName;
                lblFileName.Refresh();

                // Percent of files reached so far: with 4 files the bar shows 25, 50, 75, 100,
                // each then lowered by one to 24, 49, 74, 99, with zero as the floor. An empty
                // list skips the loop, so the count is never divided by zero.
                int nPr = state * 100 / _BwFiles.Count;
                state++;
                progressBar1.Value = nPr;
                progressBar1.Value = Math.Max(--nPr, 0);
                progressBar1.Refresh();

                List<BwEnums.LoadedXrefs> it = new List<BwEnums.LoadedXrefs>();
                BwEnums benums = new BwEnums();
                // Adds this file's references as nodes of treeView1; the last argument switches
                // the tree layout to follow the checkbox.
                benums.GetXrefs(_UserName,
                                _Password,
                                 _File.projectnumber,
                                 _MainNode,
                                 _File.fileid,
                                 treeView1,
                                 _File,
                                 ref it,
                                 true,
                                 chkTrueTree.Checked);
                                 
            }

            grpResolving.Visible = false;
            grpResolving.Refresh();

            // Runs after the wait panel is hidden so the whole rebuilt tree is expanded at once.
            treeView1.ExpandAll();
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void FrmXrefs_Activated(object sender, EventArgs e)
        {
            if (IsRun)
                return;

            // First run only
            IsRun = true;

            this.Refresh();

            DoEnumXrefs();

            // Must follow DoEnumXrefs, because the grid is filled from the nodes checked in the
            // tree it just built.
            button1_Click_1(button1, System.EventArgs.Empty);
        }

        private void chkTrueTree_Click(object sender, EventArgs e)
        {
            // Starts from an empty tree so the rebuilt tree holds only this run's nodes.
            treeView1.Nodes.Clear();
            DoEnumXrefs();
           
            button1_Click_1(button1, System.EventArgs.Empty);
        }

        private void btnrefresh_Click(object sender, EventArgs e)
        {
            treeView1.Nodes.Clear();
            DoEnumXrefs();
            
            button1_Click_1(button1, System.EventArgs.Empty);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Walks the tree depth first and collects every checked node at any depth; it descends
        /// even below unchecked parents. A node whose Tag is not a BwFileHelper adds a null entry.
        /// </summary>
        public void GetSelectedFilesFromTree(TreeNodeCollection TreeNodes, ref List<BwFileHelper> Xrefs)
        {
           foreach (TreeNode child in TreeNodes)
           {
               if (child.Checked)
                   Xrefs.Add(child.Tag as BwFileHelper);
               GetSelectedFilesFromTree(child.Nodes, ref Xrefs);
           }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Re-enabled only by bwFiles1_UpDownDone, so the form cannot be dismissed while a
            // download is running.
            btnExit.Enabled = false;

            bwFiles1.DoSelectAndDownloadFiles(true, false);
        }

        void Fl_Completed(object sender, FrmFileUpDownBackWorker.CompletedArgs e)
        {
                
        }

        /// <summary>
        /// Rebuilds the grid from the project template, adds a folder column, then resolves each
        /// checked reference's server folder into a local path before adding it as a row.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            string cmn_folder = RegistryHelper.GetCommonFilesFolder();

            if (cmn_folder == "")
            {
                MessageBox.Show("Common Folder Not Set.");
                return;
            }

            string tpl_file = bwFiles1.GetTemplate(cmn_folder + "\\BW_Templates\\Bw-Templates-Configuration.Xml", _ProjectNumber);

            bwFiles1.UserName = _UserName;
            bwFiles1.Password = _Password;

            string prFolder = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", _ProjectNumber, "");

            bwFiles1.SetupGrid(
                cmn_folder + "\\BW_Templates\\" + tpl_file,
                prFolder,
                _ProjectNumber);

            // Add BW folder
            string txt1 = "";
            txt1 = CommonCmd.GetLanguageValue("Valnetix Folder", "BwCommon", "BWGrid-FolderLong", UserLng);

            BwDbFields BwDbFields = new BwDbFields(txt1,
                "Bw_Folder", "String",
                true, "AllCells", new List<BwDbLookupFields>());

            // Inserts the folder column at position 5 of the grid set up just above.
            bwFiles1.AddColumn(BwDbFields, 5);


            // Gennem resolving tree vaelg alle checked og konverter til BwFileHelper
            List<BwFileHelper> Xrefs = new List<BwFileHelper>();
            GetSelectedFilesFromTree(treeView1.Nodes, ref Xrefs);

            // Returns before logging in, so no web service session is opened when nothing is
            // checked.
            if (Xrefs.Count == 0)
                return;

            // Connect Web Service
            BwWrapper.ValneTixBLL app_wb =
                new BwWrapper.ValneTixBLL(BwWrapper.ValneTixBLL.EndPoint);

            string client = "";
            app_wb.Login(_UserName, _Password, ref client);

            BwEnums benum = new BwEnums();

            // Enum all Files to get BW_Folder local path
            // if  file is in BW tree
            foreach (BwFileHelper bwFile in Xrefs)
            {
                // An empty file name marks a reference that could not be resolved, which has no
                // server folder to look up.
                if (bwFile.fileName == "") // unresolved missing Xref's
                    continue;

                DirVW fileDir = app_wb.GetFileDirectory(bwFile.fileid);
                bwFile.folderid = fileDir.id;

                // A null path means the folder could not be placed in the project tree, so the
                // file gets no row.
                string fullPath = benum.New_BwGetFullPath(app_wb, bwFile.projectnumber, fileDir);
                if (fullPath == null)
                    continue;

                bwFile.localfilepath = prFolder + "\\" + _MainNode + "\\" + fullPath;

                // Override mode drops the first path segment: "A\\B\\x.dwg" becomes "B\\x.dwg",
                // stored under prFolder; a path without a backslash becomes empty, leaving the
                // file at the project folder root. Otherwise the path is kept whole under prFolder
                // and _MainNode.
                if (OverideProjectFolder)
                {
                    string nol1 = fullPath;
                    if (nol1.Contains("\\"))
                        nol1 = nol1.Substring(nol1.IndexOf("\\") + 1);
                    else
                        nol1 = "";

                    bwFile.localfilepath = prFolder + "\\" + nol1;
                    bwFile.filepath = nol1;
                }
                else
                    bwFile.filepath = _MainNode + "\\" + fullPath;

                bwFiles1.AddFile(
                    bwFile,
                    false,
                    false);

            }

            app_wb.Logout();
        }

        private void bwFiles1_UpDownDone(object sender, BwFiles.UpDownArgs e)
        {
            DownloadedFiles = e.files;
            btnExit.Enabled = true;
        }

        private void FrmXrefs_Load(object sender, EventArgs e)
        {

        }
    }
          
    /// <summary>
    /// Plain data holder: each property reads and writes its own backing field with no checks.
    /// </summary>
    public class MP3File
    {
        private string fileName;
        private string artistName;
        private string albumName;
        private int trackNumber;
        private string songTitle;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string ArtistName
        {
            get { return artistName; }
            set { artistName = value; }
        }

        public string AlbumName
        {
            get { return albumName; }
            set { albumName = value; }
        }

        public int TrackNumber
        {
            get { return trackNumber; }
            set { trackNumber = value; }
        }

        public string SongTitle
        {
            get { return songTitle; }
            set { songTitle = value; }
        }
    }   
}
