/*
 * Shows a list of local files that are waiting for upload, beside a project folder tree
 * (bwProjects1) and a remote file browser (bwFiles1). The caller sets UserName, Password and
 * ActivProjektNode, then calls SetUpForm, and adds rows through AddFilesToQue. The OK button, the
 * context menu and drops onto the tree each hand files to bwFiles1 for sending. bwFiles1 then
 * raises UpDownDone, which toggles the buttons. On completion it removes the sent rows and hides
 * the form once the list is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using BwWrapper;
using BwProjectCtrl;
using System.Diagnostics;
using BwFilesCtrl;
using Bw_Common;

namespace BwLocateAndAnalyse
{
    public class FrmPlaceFiles : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copied into bwProjects1 by SetUpForm, and passed to GetFilesFromBW whenever a tree node
        /// is selected. Set these fields before calling SetUpForm.
        /// </summary>
        public string Password = "";
        public string UserName = "";
        /// <summary>
        /// SetUpForm reads its ProjectNumber to choose the template, the override flag and the
        /// local catalog. It then adds the node as the tree's top project.
        /// </summary>
        public ProjectNodeTag ActivProjektNode = null;
        /// <summary>
        /// Extensions whose icon has already been added to ImgLstLocal, so each extension's icon is
        /// added only once.
        /// </summary>
        public ArrayList FilTypesInList = new ArrayList();
        /// <summary>
        /// Set to true on the first UploadDone and never cleared here, so the caller can tell
        /// whether any upload finished.
        /// </summary>
        public bool FilesIsSendt = false;

        private BwProjects bwProjects1;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private BwFiles bwFiles1;
        private ListView listView1;
        private Button btnOK;
        private Button btnExit;
        private ImageList ImgLstLocal;
        private Panel panel1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stays empty until SetLanguage replaces it. The column headers built in the constructor
        /// are therefore looked up against the empty list.
        /// </summary>
        private System.Collections.ArrayList UserLng = new System.Collections.ArrayList();

        /// <summary>
        /// InitializeComponent must run first, because SetUpSearchGrid adds columns to listView1,
        /// which it creates.
        /// </summary>
        public FrmPlaceFiles()
        {
            this.InitializeComponent();
            this.SetUpSearchGrid();
        }

        /// <summary>
        /// An empty WindowText keeps the designer title. The same language table is passed on to
        /// both child controls.
        /// </summary>
        public void SetLanguage(string WindowText, System.Collections.ArrayList UserLanguage)
        {
            if (WindowText != "") this.Text = WindowText;
            UserLng = UserLanguage;
            CommonCmd.GetOrSetLanguageValue(this.btnOK, "BwSendFrm", "btnSend", UserLng);
            CommonCmd.GetOrSetLanguageValue(this.btnExit, "BwSendFrm", "btnExit", UserLng);
            bwFiles1.SetLanguage(UserLng);
            bwProjects1.UserLng = UserLng;
        }

        /// <summary>
        /// The column order is relied on elsewhere: AddFilesToQue fills the subitems in this order,
        /// and UploadDone reads the folder from index 4. A width of -2 sizes the Type column to its
        /// header.
        /// </summary>
        public void SetUpSearchGrid()
        {
            ListView V = listView1;

            // Set the view to show details.
            V.View = View.Details;
            V.Columns.Add(CommonCmd.GetLanguageValue("Filename", "BwCommon", "Grid-Filename", UserLng), 150, HorizontalAlignment.Left);
            V.Columns.Add(CommonCmd.GetLanguageValue("Type", "BwCommon", "Grid-Type", UserLng), -2, HorizontalAlignment.Left);
            V.Columns.Add(CommonCmd.GetLanguageValue("Size Kb", "BwCommon", "Grid-SizeKb", UserLng), 75, HorizontalAlignment.Left);
            V.Columns.Add(CommonCmd.GetLanguageValue("Date", "BwCommon", "Grid-Date", UserLng), 140, HorizontalAlignment.Left);
            V.Columns.Add(CommonCmd.GetLanguageValue("Folder", "BwCommon", "Grid-Folder", UserLng), 250, HorizontalAlignment.Left);
            // Set properties.
            V.LabelEdit = false;
            V.AllowColumnReorder = true;
            V.CheckBoxes = false;
            V.FullRowSelect = true;
            V.GridLines = false;
            V.HideSelection = false;
        }

        /// <summary>
        /// A linear scan using exact, case-sensitive string equality.
        /// </summary>
        private bool IsStringInList(System.Collections.ArrayList Arr, string Ftype)
        {
            for (int i = 0; i < Arr.Count; i++)
            {
                if ((string)Arr[i] == Ftype)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A row's Tag holds the full path. An existing row for the same path is removed first, so
        /// re-adding a file updates its status instead of duplicating it. If the file no longer
        /// exists, the old row is dropped and nothing is added.
        /// </summary>
        public void AddFilesToQue(string Filename, string StausText)
        {
            ListView lv = listView1;
            foreach (ListViewItem item in lv.Items)
            {
                if ((string)item.Tag == Filename)
                {
                    item.Remove();
                    break;
                }
            }
            FileInfo f = new FileInfo(Filename);
            if (f.Exists)
            {
                ListViewItem it = new ListViewItem();
                it.Text = Path.GetFileName(Filename);
                it.SubItems.Add(StausText);

                // Sizes are floored to whole KB: 2560 bytes gives 2.5, which becomes 2, and any
                // file under 1024 bytes shows 0.
                double Orgsize = Math.Floor(f.Length / (double)1024);
                it.SubItems.Add(Math.Round(Orgsize, 0).ToString());
                it.SubItems.Add(f.LastWriteTime.ToString());
                it.SubItems.Add(f.DirectoryName);
                it.Tag = Filename;

                // The extension without its dot, so "report.pdf" gives "pdf". This string is the
                // key used to register icons.
                string type = Path.GetExtension(Filename).Replace(".", "");
                if (!IsStringInList(FilTypesInList, type))
                {
                    string Errmsg = ImagelistWrapp.AddIconOfFileExt(type, ImgLstLocal);
                    FilTypesInList.Add(type);
                }
                it.ImageKey = Path.GetExtension(Path.GetExtension(Filename));
                it.Checked = true;
                lv.Items.Add(it);
            }
        }

        /// <summary>
        /// Reads the common files folder from the registry. If it is empty, the user sees a message
        /// and the method returns before the tree or grid is set up.
        /// </summary>
        public void SetUpForm()
        {
            this.bwProjects1.Password = Password;
            this.bwProjects1.UserName = UserName;
            string CommonFilesFolder = RegistryHelper.GetCommonFilesFolder();
            if (CommonFilesFolder == "")
            {
                System.Windows.Forms.MessageBox.Show("Common Folder Not Set.");
                return;
            }
            string TemplateCatalog = "";
            if (ActivProjektNode != null)
            {
                // The template catalog is looked up by project number in the XML configuration
                // under BW_Templates.
                TemplateCatalog = bwFiles1.GetTemplate(CommonFilesFolder + "\\BW_Templates\\Bw-Templates-Configuration.Xml",
                    ActivProjektNode.ProjectNumber);
            }

            // The same override flag is given to both child controls, so the tree and the file
            // browser resolve project folders the same way.
            bool ReactOnOverrideProjectFolder =
                CommonCmd.OverrideProjectCatalog("ValnetixProjects", ActivProjektNode.ProjectNumber, "");
            this.bwProjects1.OverrideProjectFolder = ReactOnOverrideProjectFolder;
            this.bwFiles1.OverrideProjectFolder = ReactOnOverrideProjectFolder;
            string LocalProjectRootCatalog =
                CommonCmd.GetLocalProjectCatalog("ValnetixProjects", ActivProjektNode.ProjectNumber, "");

            // The file grid is set up only when a template catalog was found. The tree gets its
            // top project either way.
            if (TemplateCatalog != "")
            {
                bwFiles1.SetupGrid(CommonFilesFolder + "\\BW_Templates\\" + TemplateCatalog, LocalProjectRootCatalog, ActivProjektNode.ProjectNumber);
            }
            bwProjects1.AddTopProject(ActivProjektNode);
        }

        /// <summary>
        /// Selecting a tree node loads that folder's remote files into bwFiles1, using the stored
        /// credentials, the node's path, and the local path from its tag.
        /// </summary>
        private void bwProjects1_SelectedNode(object sender, BwProjects.SelectedNodeArgs e)
        {
            bwFiles1.LicNrToOpen = "LICENSE_NUMBER_PLACEHOLDER";
            this.bwFiles1.GetFilesFromBW(this.UserName, this.Password, e.snodeTag, e.snode.Text,
                         BwMetods.GetBwPath(e.snode, false), e.snode.FullPath, e.snodeTag.LocalPath);

        }

        private void FrmSearchSync_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the full path of each selected row from its Tag. The paths are offered as
        /// FileDrop, so drop targets receive ordinary file paths.
        /// </summary>
        private void listView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only Drags with left mousbutton
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            string[] newFileArr = new string[listView1.SelectedItems.Count];
            int TelForArray = 0;
            foreach (ListViewItem IT in listView1.SelectedItems)
            {
                string filename = (string)IT.Tag;
                FileInfo f = new FileInfo(filename);
                newFileArr[TelForArray++] = f.FullName;
            }

            if (newFileArr == null) return;
            // Start the drag/drop operation, use Filedrop which accepts filestrings
            this.DoDragDrop(new DataObject(DataFormats.FileDrop, newFileArr),
               DragDropEffects.All);
        }

        /// <summary>
        /// The reason strings drive the button state. Starting an upload disables OK and Exit, so
        /// the form can't be hidden and no second send can begin mid-transfer.
        /// </summary>
        private void bwFiles1_UpDownDone(object sender, BwFiles.UpDownArgs e)
        {
            if (e.reason == "UploadStarted")
            {
                btnExit.Enabled = false;
                btnOK.Enabled = false;
            }
            if (e.reason == "UploadExit")
            {
                btnExit.Enabled = true;
                btnOK.Enabled = true;
            }
            if (e.reason == "UploadDone")
            {
                btnExit.Enabled = true;
                btnOK.Enabled = true;
                FilesIsSendt = true;
                // The loop runs backwards because removing an item shrinks SelectedItems. A
                // forward index would skip rows.
                for (int i = listView1.SelectedItems.Count - 1; i >= 0; i--)
                {
                    ListViewItem it = listView1.SelectedItems[i];
                    for (int t = 0; t < e.files.Count; t++)
                    {
                        // Rebuilds each row's full path as folder column + "\" + file name, and
                        // compares it with the paths reported as uploaded. A match removes the
                        // row.
                        if (it.SubItems[4].Text + "\\" + it.Text == (string) e.files[t])
                            it.Remove();
                    }
                }
                // Refreshes the tree so the uploaded files show up. The form hides itself once
                // every queued row has gone.
                bwProjects1.RefreshSelectedFolder();
                if (listView1.Items.Count == 0)
                    this.Hide();
            }
        }

        /// <summary>
        /// Files dropped on a tree node are sent straight away, with no confirmation. An empty drop
        /// is ignored.
        /// </summary>
        private void bwProjects1_NodeDropDone(object sender, BwProjects.NodeDropArgs e)
        {
            if (e.droppedFiles.Count == 0) return;
            bwFiles1.SendFilesToValnetix(e.droppedFiles);
        }

        private void listView1_Resize(object sender, EventArgs e)
        {
            CommonCmd.SizeLastColumn((ListView)sender);
        }

        /// <summary>
        /// A new menu is built on every right click. Index 1 is a "-" separator, and all three
        /// items share listView1_Click, which dispatches on Index.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            // Open context menu
            {
                ContextMenu contextMenu = new ContextMenu();

                MenuItem menuItemUpload = new MenuItem();
                // Set the Index property.
                menuItemUpload.Index = 0;
                menuItemUpload.Text = CommonCmd.GetLanguageValue("Upload To Valnetix", "BwCommon", "MenuUpload", UserLng);
                // Add an event handler for the Click event..
                menuItemUpload.Click += new System.EventHandler(this.listView1_Click);
                contextMenu.MenuItems.Add(menuItemUpload);

                menuItemUpload = new MenuItem();
                // Set the Index property.
                menuItemUpload.Index = 1;
                menuItemUpload.Text = "-";
                // Add an event handler for the Click event..
                menuItemUpload.Click += new System.EventHandler(this.listView1_Click);
                contextMenu.MenuItems.Add(menuItemUpload);

                menuItemUpload = new MenuItem();
                // Set the Index property.
                menuItemUpload.Index = 2;
                menuItemUpload.Text = CommonCmd.GetLanguageValue("Open File(s)", "BwCommon", "MenuOpenFiles", UserLng);
                // Add an event handler for the Click event..
                menuItemUpload.Click += new System.EventHandler(this.listView1_Click);
                contextMenu.MenuItems.Add(menuItemUpload);


                contextMenu.Show(listView1, listView1.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// Index 0 does the same as pressing OK. Index 2 opens each selected file that still exists
        /// with its default program, and shows any failure per file while the loop continues.
        /// </summary>
        private void listView1_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItemUpload = sender as MenuItem;
            if (menuItemUpload.Index == 0)
            {
                btnOK_Click(btnOK, EventArgs.Empty);
            }
            if (menuItemUpload.Index == 2)
            {
                foreach (ListViewItem IT in listView1.SelectedItems)
                {
                    if (File.Exists(IT.Tag as string))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(IT.Tag as string);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The confirmation text for the Delete key contains a "&lt;?&gt;" placeholder and is
        /// passed, with the localized caption, to CommonCmd.DoDeleteFromGrid.
        /// </summary>
        private void listView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                CommonCmd.DoDeleteFromGrid(listView1, e, CommonCmd.GetLanguageValue(
                "Do you want to Remove <?> selected files from list?", "BwCommon", "QuestionRemoveFromList", UserLng)
                , CommonCmd.GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));
            }
        }

        private void listView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            BwWrapper.BwDragDropCls.ShowDragStatus(sender, e, false);
        }

        /// <summary>
        /// Needs a selected folder node. Each selected row becomes a BwFileHelper carrying that
        /// folder's Id and ProjectNumber. Names containing a backtick, an apostrophe or a question
        /// mark are skipped with a message, and nothing is sent if no file is left.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            TreeNode N = bwProjects1.GetSelectedNode();
            if (N == null)
            {
                MessageBox.Show(CommonCmd.GetLanguageValue("None Folder Selected.", "BwCommon", "InfoNoFolder", UserLng));
                return;
            }
            ProjectNodeTag Ptag = N.Tag as ProjectNodeTag;
            List<BwFileHelper> files = new List<BwFileHelper>();
            foreach (ListViewItem it in listView1.SelectedItems)
            {
                BwFileHelper file = new BwFileHelper();
                file.folderid = Ptag.Id;
                file.projectnumber = Ptag.ProjectNumber;
                string FullFileName = it.Tag as string;
                file.fileName = Path.GetFileName(FullFileName);

                file.localfilepath = Path.GetDirectoryName(FullFileName);
                if (file.fileName.Contains("`") | file.fileName.Contains("'") | file.fileName.Contains("?"))
                {
                    MessageBox.Show("Invalid string in Filename: `'? is not allowed.\nFile: " + file.fileName + " is Skipped");
                }
                else
                {
                    files.Add(file);
                }
            }
            if (files.Count == 0)
            {
                MessageBox.Show(CommonCmd.GetLanguageValue("None Files Selected.", "BwCommon", "InfoNoFiles", UserLng));
                return;
            }
            string strInfo = CommonCmd.GetLanguageValue("Upload [?] file(s) to folder: \n [#]", "BwCommon", "UploadFilesToFolder", UserLng);
            // Turns a literal two-character backslash-n in translated text into a line break.
            strInfo = strInfo.Replace("\\n", "\n\t");
            string strQue = CommonCmd.GetLanguageValue("Upload", "BwCommon", "UploadMark", UserLng);
            // With 3 files and folder "Docs", the default text becomes "Upload <3> file(s) to
            // folder:" followed by a new line with "<Docs>".
            strInfo = strInfo.Replace("[?]", "<" + files.Count.ToString() + ">");
            strInfo = strInfo.Replace("[#]", "<" + N.Text + ">");
            strInfo = strInfo.Replace("\\n", "\r\n");
            DialogResult dialogResult = MessageBox.Show(strInfo, strQue,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // Only Yes continues. No or closing the box sends nothing.
            if (dialogResult != DialogResult.Yes) return;
            bwFiles1.SendFilesToValnetix(files);
        }

        /// <summary>
        /// Hides the form instead of closing it, so the form and its queued rows stay available to
        /// the caller.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

   /// <summary>
   /// Disposes the designer components, including ImgLstLocal, before the base form.
   /// </summary>
   protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the file list goes on the left, and the tree above the file browser on
        /// the right. It also wires every event handler and preloads ImgLstLocal with two keyed
        /// images from resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPlaceFiles));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listView1 = new System.Windows.Forms.ListView();
            this.ImgLstLocal = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bwProjects1 = new BwProjectCtrl.BwProjects();
            this.bwFiles1 = new BwFilesCtrl.BwFiles();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(9, 10);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1027, 508);
            this.splitContainer1.SplitterDistance = 408;
            this.splitContainer1.TabIndex = 1;
            // 
            // listView1
            // 
            this.listView1.AllowDrop = true;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(404, 504);
            this.listView1.SmallImageList = this.ImgLstLocal;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView1_ItemDrag);
            this.listView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            this.listView1.Resize += new System.EventHandler(this.listView1_Resize);
            // 
            // ImgLstLocal
            // 
            this.ImgLstLocal.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImgLstLocal.ImageStream")));
            this.ImgLstLocal.TransparentColor = System.Drawing.Color.Transparent;
            this.ImgLstLocal.Images.SetKeyName(0, "smallsuccess.gif");
            this.ImgLstLocal.Images.SetKeyName(1, "smallfail.gif");
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.bwProjects1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.bwFiles1);
            this.splitContainer2.Size = new System.Drawing.Size(611, 504);
            this.splitContainer2.SplitterDistance = 275;
            this.splitContainer2.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(759, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(203, 26);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Send to Valnetix (Upload)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(982, 8);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(55, 26);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 524);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1049, 40);
            this.panel1.TabIndex = 4;
            // 
            // bwProjects1
            // 
            this.bwProjects1.AllowDragDrop = true;
            this.bwProjects1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bwProjects1.Location = new System.Drawing.Point(0, 0);
            this.bwProjects1.Name = "bwProjects1";
            this.bwProjects1.OverrideProjectFolder = false;
            this.bwProjects1.Password = "";
            this.bwProjects1.ReactOnSharedFolders = true;
            this.bwProjects1.ShowFolders = true;
            this.bwProjects1.Size = new System.Drawing.Size(611, 275);
            this.bwProjects1.TabIndex = 0;
            this.bwProjects1.UserName = "";
            this.bwProjects1.SelectedNode += new BwProjectCtrl.BwProjects.SelectedNodeEventHandler(this.bwProjects1_SelectedNode);
            this.bwProjects1.NodeDropDone += new BwProjectCtrl.BwProjects.NodeDropEventHandler(this.bwProjects1_NodeDropDone);
            // 
            // bwFiles1
            // 
            this.bwFiles1.ActAsDropClient = false;
            this.bwFiles1.ActAsMonitor = false;
            this.bwFiles1.AllowAddFromWatcher = true;
            this.bwFiles1.AllowDropFiles = true;
            this.bwFiles1.AllowUploadFiles = true;
            this.bwFiles1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bwFiles1.Location = new System.Drawing.Point(0, 0);
            this.bwFiles1.Name = "bwFiles1";
            this.bwFiles1.OverrideProjectFolder = false;
            this.bwFiles1.Password = "";
            this.bwFiles1.ShowLocalFolder = true;
            this.bwFiles1.Size = new System.Drawing.Size(611, 225);
            this.bwFiles1.TabIndex = 0;
            this.bwFiles1.UserName = "";
            this.bwFiles1.UpDownDone += new BwFilesCtrl.BwFiles.UpDownEventHandler(this.bwFiles1_UpDownDone);
            // 
            // FrmPlaceFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1049, 564);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitContainer1);
            this.Name = "FrmPlaceFiles";
            this.Text = "Files not in Valnetix.";
            this.Load += new System.EventHandler(this.FrmSearchSync_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
