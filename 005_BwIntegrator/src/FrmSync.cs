/*
 * Shows a list of files to synchronize with a remote store and, when the user confirms, works
 * through the rows one at a time on a background thread. Each checked row is uploaded or
 * downloaded according to the text in its second column. DoSyncEvalFiles binds six delegates to
 * the *Method handlers and starts a BackgroundWorker. Its DoWork handler sends every list and
 * label update back to the UI thread through Invoke. Those handlers store the current row in the
 * shared ActiveLvItem, ActiveLvItemIndex and ActiveLvItemChecked fields, which the worker reads
 * after Invoke returns. Per-run counters feed a summary box shown on completion, after which the
 * form hides itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.IO;


using Bw_Common;
using BwFilesCtrl;
using BwWrapper;
using Crc32 = Force.Crc32.Crc32Algorithm;
using FrmSetupSync = BwProjectCtrl.FrmSyncSetup;

namespace BwIntegrator
{
    public class FrmSync : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ImageList ImgLstLocal;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label LblElapsedTime;
        private System.Windows.Forms.Label lblFilesKb;
        private System.Windows.Forms.Label lblFilesCnt;
        private System.Windows.Forms.Label lblInfoKb;
        private System.Windows.Forms.Label lblInfoFiles;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lbContent;
        private System.Windows.Forms.Button button1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created and logged in at the start of each worker run. It is logged out after every
        /// upload row and again when the loop ends.
        /// </summary>
        private BwWrapper.ValneTixBLL _valnetix;
        /// <summary>
        /// Passed unchanged to BW_DownloadFile, as are CheckMD5Hash, CheckTime, KeepBWDateTime and
        /// HideBackupFiles. CheckMD5Hash and CheckTime also go to BW_UploadeFile. CheckTime
        /// additionally decides whether a download is retried when the remote creation date is
        /// newer.
        /// </summary>
        public int Backups = 3; //max 99 //under test
        public bool CheckMD5Hash = true; //under test
        public bool CheckTime = false; //under test
        public bool KeepBWDateTime = true; // in testing
        public bool HideBackupFiles = false; //under test
        public string LogFilename = "";
        /// <summary>
        /// Set to each checked row's Folderpath while the worker processes it.
        /// </summary>
        private string ActiveLocalFolder = "";
        /// <summary>
        /// Prefix that is concatenated with a row's third cell to form the folder in which an old
        /// Backup copy is deleted after a download.
        /// </summary>
        public string ProjectDir = "";
        private int FoldersDone = 0;
        /// <summary>
        /// Statistics for the summary box. The code here only ever adds to them, so they sum over
        /// every run of this form instance.
        /// </summary>
        private int EqualFilesDone = 0;
        private double EqualFilesDoneKb = 0;
        public int UploadedFilesDone = 0;
        private double UploadedFilesDoneKb = 0;
        public int DownLoadedFilesDone = 0;
        private double DownLoadedFilesDoneKb = 0;
        private int CanceledFilesDone = 0;

        /// <summary>
        /// Shared between the UI-thread handlers, which write it, and the worker, which reads it.
        /// Invoke blocks until the handler finishes, so the worker sees the values for the row it
        /// just asked for.
        /// </summary>
        private ListViewItem ActiveLvItem = new ListViewItem();
        private int ActiveLvItemIndex = 0;
        private bool ActiveLvItemChecked = false;
        
        private bool m_Expanded = false;

        /// <summary>
        /// Null until DoSyncEvalFiles assigns them, so they must be set before the worker calls
        /// Invoke with them.
        /// </summary>
        public GetListItem GetListDelegate;
        public AddListItem AddListDelegate;
        public SetListItem SetListDelegate;
        public SetListItemInfo SetListItemInfoDelegate;
        public SetFilesInfo SetFilesInfoDelegate;
        public SetPercentInfo SetPercentInfoDelegate;
    
        private DateTime startTime;

        /// <summary>
        /// Signatures the worker uses with Control.Invoke. Each argument array passed to Invoke
        /// must match one of these parameter lists in count and type.
        /// </summary>
        public delegate void AddListItem(int Index, ListViewItem lvItem, bool HighlightItem, string Message);
        public delegate void GetListItem(int Index, bool HighlightItem, string Message);
        public delegate void SetFilesInfo(string Name, int Kb);
        public delegate void SetListItem(int Index, bool HighlightItem, string Message);
        public delegate void SetListItemInfo(int Index, bool HighlightItem, string Action, string Message);
        public delegate void SetPercentInfo(string Type, int Percent);
        

        /// <summary>
        /// Builds the designer controls first, so that listView1 exists before SetUpSyncGrid adds
        /// its columns.
        /// </summary>
        public FrmSync()
        {
            InitializeComponent();
            this.SetUpSyncGrid();
        }

        /// <summary>
        /// Disposes the designer container, which owns both image lists and the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. Row ImageKey values are looked up by name among the keys registered on
        /// imageList1, the SmallImageList of listView1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSync));
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSync = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.LblElapsedTime = new System.Windows.Forms.Label();
            this.lblFilesKb = new System.Windows.Forms.Label();
            this.lblFilesCnt = new System.Windows.Forms.Label();
            this.lblInfoKb = new System.Windows.Forms.Label();
            this.lblInfoFiles = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.ImgLstLocal = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbContent = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Location = new System.Drawing.Point(12, 36);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1071, 456);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.Resize += new System.EventHandler(this.listView1_Resize);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OK.png");
            this.imageList1.Images.SetKeyName(1, "ScripterOnAnimation.ico");
            this.imageList1.Images.SetKeyName(2, "navtools-align-y.ico");
            this.imageList1.Images.SetKeyName(3, "navtools-align-x.ico");
            this.imageList1.Images.SetKeyName(4, "anim-record.ico");
            this.imageList1.Images.SetKeyName(5, "ScripterPlayAnimation.ico");
            this.imageList1.Images.SetKeyName(6, "ListCheck.png");
            this.imageList1.Images.SetKeyName(7, "ListAdd.png");
            this.imageList1.Images.SetKeyName(8, "ListRemove.png");
            this.imageList1.Images.SetKeyName(9, "MetalProgressPainter.ico");
            this.imageList1.Images.SetKeyName(10, "PlainProgressPainter.ico");
            this.imageList1.Images.SetKeyName(11, "BevelledGradientProgressPainter.ico");
            this.imageList1.Images.SetKeyName(12, "context-help.ico");
            this.imageList1.Images.SetKeyName(13, "file-refresh.ico");
            this.imageList1.Images.SetKeyName(14, "Acad.png");
            this.imageList1.Images.SetKeyName(15, "Attatch.png");
            this.imageList1.Images.SetKeyName(16, "Overlay.png");
            this.imageList1.Images.SetKeyName(17, "Attatch-Unload.png");
            this.imageList1.Images.SetKeyName(18, "Overlay-Unload.png");
            this.imageList1.Images.SetKeyName(19, "Attatch-NotFound.png");
            this.imageList1.Images.SetKeyName(20, "Image-NotFound.png");
            this.imageList1.Images.SetKeyName(21, "Overlay-NotFound.png");
            this.imageList1.Images.SetKeyName(22, "Image.png");
            this.imageList1.Images.SetKeyName(23, "Image-NotFound.png");
            this.imageList1.Images.SetKeyName(24, "Image-Unload.png");
            this.imageList1.Images.SetKeyName(25, "Dwf.png");
            this.imageList1.Images.SetKeyName(26, "Dwf-Unload.png");
            this.imageList1.Images.SetKeyName(27, "Dwf-NotFound.png");
            this.imageList1.Images.SetKeyName(28, "");
            this.imageList1.Images.SetKeyName(29, "");
            this.imageList1.Images.SetKeyName(30, "");
            this.imageList1.Images.SetKeyName(31, "");
            this.imageList1.Images.SetKeyName(32, "");
            this.imageList1.Images.SetKeyName(33, "");
            this.imageList1.Images.SetKeyName(34, "Revit.png");
            this.imageList1.Images.SetKeyName(35, "Files.png");
            this.imageList1.Images.SetKeyName(36, "Valnetix-A.png");
            this.imageList1.Images.SetKeyName(37, "File_download.png");
            this.imageList1.Images.SetKeyName(38, "File_upload.png");
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(1015, 32);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 21);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSync
            // 
            this.btnSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSync.Location = new System.Drawing.Point(932, 32);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(77, 21);
            this.btnSync.TabIndex = 2;
            this.btnSync.Text = "Syncronize";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.LblElapsedTime);
            this.panel1.Controls.Add(this.lblFilesKb);
            this.panel1.Controls.Add(this.lblFilesCnt);
            this.panel1.Controls.Add(this.lblInfoKb);
            this.panel1.Controls.Add(this.lblInfoFiles);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnSync);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 498);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1095, 62);
            this.panel1.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(245, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 57;
            this.label7.Text = "Elapsed Time:";
            this.label7.Visible = false;
            // 
            // LblElapsedTime
            // 
            this.LblElapsedTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LblElapsedTime.AutoEllipsis = true;
            this.LblElapsedTime.AutoSize = true;
            this.LblElapsedTime.Location = new System.Drawing.Point(319, 36);
            this.LblElapsedTime.Name = "LblElapsedTime";
            this.LblElapsedTime.Size = new System.Drawing.Size(0, 13);
            this.LblElapsedTime.TabIndex = 56;
            this.LblElapsedTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFilesKb
            // 
            this.lblFilesKb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFilesKb.AutoSize = true;
            this.lblFilesKb.Location = new System.Drawing.Point(323, 8);
            this.lblFilesKb.Name = "lblFilesKb";
            this.lblFilesKb.Size = new System.Drawing.Size(0, 13);
            this.lblFilesKb.TabIndex = 55;
            // 
            // lblFilesCnt
            // 
            this.lblFilesCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFilesCnt.AutoSize = true;
            this.lblFilesCnt.Location = new System.Drawing.Point(157, 8);
            this.lblFilesCnt.Name = "lblFilesCnt";
            this.lblFilesCnt.Size = new System.Drawing.Size(0, 13);
            this.lblFilesCnt.TabIndex = 54;
            // 
            // lblInfoKb
            // 
            this.lblInfoKb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInfoKb.AutoSize = true;
            this.lblInfoKb.Location = new System.Drawing.Point(243, 8);
            this.lblInfoKb.Name = "lblInfoKb";
            this.lblInfoKb.Size = new System.Drawing.Size(76, 13);
            this.lblInfoKb.TabIndex = 53;
            this.lblInfoKb.Text = "Kb Completed:";
            // 
            // lblInfoFiles
            // 
            this.lblInfoFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInfoFiles.AutoSize = true;
            this.lblInfoFiles.Location = new System.Drawing.Point(15, 8);
            this.lblInfoFiles.Name = "lblInfoFiles";
            this.lblInfoFiles.Size = new System.Drawing.Size(136, 13);
            this.lblInfoFiles.TabIndex = 52;
            this.lblInfoFiles.Text = "Number of Files Completed:";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar1.Location = new System.Drawing.Point(12, 35);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(214, 21);
            this.progressBar1.TabIndex = 51;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(1006, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 21);
            this.button1.TabIndex = 58;
            this.button1.Text = "Setup";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ImgLstLocal
            // 
            this.ImgLstLocal.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImgLstLocal.ImageStream")));
            this.ImgLstLocal.TransparentColor = System.Drawing.Color.Transparent;
            this.ImgLstLocal.Images.SetKeyName(0, "smallsuccess.gif");
            this.ImgLstLocal.Images.SetKeyName(1, "smallfail.gif");
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.lbContent);
            this.panel2.Location = new System.Drawing.Point(12, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(988, 26);
            this.panel2.TabIndex = 11;
            // 
            // lbContent
            // 
            this.lbContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbContent.ForeColor = System.Drawing.Color.DarkBlue;
            this.lbContent.Location = new System.Drawing.Point(3, 2);
            this.lbContent.Name = "lbContent";
            this.lbContent.Size = new System.Drawing.Size(982, 19);
            this.lbContent.TabIndex = 1;
            this.lbContent.Text = "Files to Syncronize:";
            // 
            // FrmSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1095, 560);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listView1);
            this.Name = "FrmSync";
            this.Text = "Syncronize";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructer
            /// <summary>
            /// Fixes the column order that the rest of the form indexes by position. Index 0 is
            /// Filename, 1 Status, 2 Action, 3 TimeDiff, 4 Size Kb BW, 5 Date BW, 6 FolderBW, 7
            /// Size Kb Local, 8 Date Local and 9 FolderLocal. The worker reads cells 1, 2 and 9.
            /// Width -2 sizes each column to fit its header.
            /// </summary>
            public void SetUpSyncGrid()
            {
                // Create a ListView control.
                ListView LView = this.listView1;

                // Set the view to show details.
                LView.View = System.Windows.Forms.View.Details;

                LView.Columns.Add("Filename", -2, HorizontalAlignment.Left);
                LView.Columns.Add("Status", -2, HorizontalAlignment.Left);
                LView.Columns.Add("Action", -2, HorizontalAlignment.Left);
                LView.Columns.Add("TimeDiff", -2, HorizontalAlignment.Left);
                LView.Columns.Add("Size Kb BW", -2, HorizontalAlignment.Right);
                LView.Columns.Add("Date BW", -2, HorizontalAlignment.Left);
                LView.Columns.Add("FolderBW", -2, HorizontalAlignment.Left);
                LView.Columns.Add("Size Kb Local", -2, HorizontalAlignment.Right);
                LView.Columns.Add("Date Local", -2, HorizontalAlignment.Left);
                LView.Columns.Add("FolderLocal", -2, HorizontalAlignment.Left);
                LView.LabelEdit = false;

                LView.AllowColumnReorder = true;
                // The checkbox state decides whether the worker processes a row or only steps past
                // it.
                LView.CheckBoxes = true;
                LView.FullRowSelect = true;
                LView.GridLines = false; // giver meget grim tabel på 32 bits
                LView.HideSelection = false;
                
            }
            
            /// <summary>
            /// Appends the prepared row and checks it, so it takes part in the next
            /// synchronization. The row must already carry the cells the worker reads, up to index
            /// 9.
            /// </summary>
            public void AddFilesToQue(ListViewItem lviSync)
            {
                ListViewItem nextItem = new ListViewItem();
                nextItem = listView1.Items.Add(lviSync);
                nextItem.Checked = true;
            }

            /// <summary>
            /// Adds a row for a local file, replacing any row whose Tag string equals the same
            /// path. The new row has five cells and a string Tag, unlike rows that carry a
            /// BwFileHelper. Nothing is added if the file does not exist, although the old row is
            /// still removed.
            /// </summary>
            public void AddFilesToQue(String Filename, String StausText)
            {
                ListView LView = this.listView1;

                foreach (ListViewItem lvis in LView.Items)
                {
                    if ((string)lvis.Tag == Filename)
                    {
                        lvis.Remove();
                        // Stops after the first match, which also avoids enumerating Items after
                        // it has been changed.
                        break;
                    }
                }
                FileInfo FInfo = new FileInfo(Filename);
                if (FInfo.Exists)
                {
                    ListViewItem nextItem = new ListViewItem();

                    nextItem.Text = Path.GetFileName(Filename);
                    nextItem.SubItems.Add(StausText);
                    // Whole kilobytes rounded down: 1536 bytes gives 1, and a file under 1024
                    // bytes gives 0.
                    double FileLengthKb = Math.Floor(FInfo.Length / 1024.0);
                    nextItem.SubItems.Add(Math.Round(FileLengthKb, 0).ToString());
                    nextItem.SubItems.Add(FInfo.LastWriteTime.ToString());
                    nextItem.SubItems.Add(FInfo.DirectoryName);
                    nextItem.Tag = (string)Filename;
                    string FileExt = Path.GetExtension(Filename).Replace(".", "");
                    // Registers an icon for each extension once, with FilTypesInList remembering
                    // which extensions (without the dot) have already been handled.
                    if (!IsStringInList(FilTypesInList, FileExt))
                    {
                        ImagelistWrapp.AddIconOfFileExt(FileExt, ImgLstLocal);
                        FilTypesInList.Add(FileExt);
                    }
                    // The nested call returns the same dotted extension, so "plan.dwg" gives the
                    // key ".dwg".
                    nextItem.ImageKey = Path.GetExtension(Path.GetExtension(Filename));
                    LView.Items.Add(nextItem);
                }


            }

            public void SetUpForm()
            {
            }
        #endregion

        #region Delegate methods
            /// <summary>
            /// Inserts lvItem at Index and makes it the active row. It then shows cell 3 in the
            /// heading label and, when highlighting, writes Message into cell 5. lvItem therefore
            /// needs at least six cells, or the indexer throws on the UI thread and Invoke rethrows
            /// it to the caller.
            /// </summary>
            public void AddListItemMethod(int Index, ListViewItem lvItem, bool HighlightItem, string Message)
            {
                ActiveLvItem = listView1.Items.Insert(Index, lvItem);
                
                ActiveLvItemIndex = ActiveLvItem.Index;
                ActiveLvItemChecked = ActiveLvItem.Checked;
                ActiveLvItem.ImageKey = "NewFile.png";

                string ActCont = "Syncronizing: ";
                lbContent.Text = ActCont + " - " + ActiveLvItem.SubItems[3].Text;
                // Refresh repaints the label at once instead of waiting for the next paint
                // message.
                lbContent.Refresh();

                if (HighlightItem)
                {
                    listView1.SelectedItems.Clear();
                    ActiveLvItem.EnsureVisible();
                    ActiveLvItem.Selected = true;
                    ActiveLvItem.SubItems[5].Text = Message;
                    listView1.RedrawItems(ActiveLvItem.Index, ActiveLvItem.Index, false);
                }
            }
            /// <summary>
            /// Loads the row at Index into the shared active-row fields. The worker calls this
            /// first on each pass and then reads those fields. Index must be within Items, or the
            /// exception surfaces in the worker through Invoke.
            /// </summary>
            public void GetListItemMethod(int Index, bool HighlightItem, string Message)
            {
                ActiveLvItem = listView1.Items[Index];
                ActiveLvItemIndex = ActiveLvItem.Index;
                ActiveLvItemChecked = ActiveLvItem.Checked;
                if (HighlightItem)
                {
                    listView1.SelectedItems.Clear();
                    ActiveLvItem.EnsureVisible();
                    ActiveLvItem.Selected = true;
                    ActiveLvItem.SubItems[2].Text = Message;
                    // Width -2 re-fits the column to its header after the cell text changes.
                    listView1.Columns[2].Width = -2;
                    listView1.RedrawItems(ActiveLvItem.Index, ActiveLvItem.Index, false);
                }
            }
            /// <summary>
            /// Performs the same steps as GetListItemMethod and is the method bound to
            /// SetListDelegate.
            /// </summary>
            public void SettListItemMethod(int Index, bool HighlightItem, string Message  )
            {
                ActiveLvItem = listView1.Items[Index];
                ActiveLvItemIndex = ActiveLvItem.Index;
                ActiveLvItemChecked = ActiveLvItem.Checked;
                if (HighlightItem)
                {
                    listView1.SelectedItems.Clear();
                    ActiveLvItem.EnsureVisible();
                    ActiveLvItem.Selected = true;
                    ActiveLvItem.SubItems[2].Text = Message;
                    listView1.Columns[2].Width = -2;
                    listView1.RedrawItems(ActiveLvItem.Index, ActiveLvItem.Index, false);
                }
            }
            /// <summary>
            /// The local ActiveLvItem hides the field, so this handler never changes the shared
            /// active-row state. Nothing happens unless HighlightItem is true. An empty Action or
            /// Message leaves that cell as it is, which lets callers update just one of the two.
            /// </summary>
            public void SetListItemInfoMethod(int Index, bool HighlightItem, string Action, string Message)
            {
                ListViewItem ActiveLvItem = null;
                ActiveLvItem = listView1.Items[Index];

                if (HighlightItem)
                {
                    listView1.SelectedItems.Clear();
                    ActiveLvItem.EnsureVisible();
                    ActiveLvItem.Selected = true;
                    string ActCont = "Syncronizing: ";
                    lbContent.Text = ActCont + " - " + ActiveLvItem.SubItems[0].Text;
                    lbContent.Refresh();
                    if (Action != "")
                    {
                        ActiveLvItem.SubItems[1].Text = Action;
                        listView1.Columns[1].Width = -2;
                    }
                    if (Message != "")
                    {
                        ActiveLvItem.SubItems[2].Text = Message;
                        listView1.Columns[2].Width = -2;
                    }
                    listView1.RedrawItems(ActiveLvItem.Index, ActiveLvItem.Index, false);

                }
            }
            /// <summary>
            /// Keeps the running totals in the label texts themselves, treating an empty label as
            /// 0. For example, "3" and "120" with Kb 40 become "4" and "160". Convert.ToInt32
            /// throws if a label holds anything other than digits.
            /// </summary>
            public void SetFilesInfoMethod(string Name, int Kb)
            {
                if (lblFilesCnt.Text == "") lblFilesCnt.Text = "0";
                if (lblFilesKb.Text == "") lblFilesKb.Text = "0";
                lblFilesCnt.Text = (Convert.ToInt32(lblFilesCnt.Text) + 1).ToString();
                lblFilesKb.Text = (Convert.ToInt32(lblFilesKb.Text) + Kb).ToString();
            }
            /// <summary>
            /// Only the "Folders" type moves the bar. Percent must lie within the bar's Minimum and
            /// Maximum, here 0 and 100, or setting Value throws.
            /// </summary>
            public void SetPercentInfoMethod(string Type, int Percent)
            {
                if (Type == "Folders") progressBar1.Value = Percent;
            }
        #endregion
        #region Custom Methods
            /// <summary>
            /// Linear search using ordinal, case-sensitive string equality, so "DWG" and "dwg"
            /// count as different entries.
            /// </summary>
            private bool IsStringInList(ArrayList Arr, string Ftype)
            {
                for (int i = 0; i < Arr.Count; i++)
                {
                    if ((string)Arr[i] == Ftype) return true;
                }
                return false;
            }
        #endregion

        #region Sync behaviour 

            /// <summary>
            /// The delegates must exist before RunWorkerAsync because the worker invokes them
            /// immediately. startTime is taken before the timer runs so the first tick shows time
            /// since this call. RunWorkerCompleted is raised on the UI thread, where the summary is
            /// shown.
            /// </summary>
            private void DoSyncEvalFiles()
            {

                AddListDelegate        = new AddListItem(AddListItemMethod);
                GetListDelegate        = new GetListItem(GetListItemMethod);
                SetListDelegate        = new SetListItem(SettListItemMethod);
                SetListItemInfoDelegate= new SetListItemInfo(SetListItemInfoMethod);
                SetFilesInfoDelegate   = new SetFilesInfo(SetFilesInfoMethod);
                SetPercentInfoDelegate = new SetPercentInfo(SetPercentInfoMethod);
                startTime = DateTime.Now;
                timer1.Enabled = true;
                BackgroundWorker bg = new BackgroundWorker();
                bg.DoWork += new DoWorkEventHandler(DoSyncEvaluatedFiles);
                bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_DoDoSyncFilesCompleted);
                bg.RunWorkerAsync();
            }

            /// <summary>
            /// Shows elapsed time since startTime. For example, 3725 seconds displays as "D:0 H:1
            /// M:2 S:5".
            /// </summary>
            private void timer1_Tick(object sender, EventArgs e)
            {
                DateTime stopTime = DateTime.Now;
                TimeSpan elapsedTime = stopTime.Subtract(startTime);

                LblElapsedTime.Text = "D:" + elapsedTime.Days + " H:" +
                    elapsedTime.Hours + " M:" + elapsedTime.Minutes + " S:" + elapsedTime.Seconds;
            }

            /// <summary>
            /// Runs on the worker thread. LoopNo starts at 0 and is set from the active row's index
            /// plus one after each pass, so every row is visited once in list order. With an empty
            /// list, the first Invoke fails on index 0 and the exception reaches
            /// bg_DoDoSyncFilesCompleted as e.Error.
            /// </summary>
            private void DoSyncEvaluatedFiles(object sender, DoWorkEventArgs e)
            {
                
                BwMetods dm  = new BwMetods();
                double Kb = 0;
                //Login
                _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
                string strError = "";
                _valnetix.Login(this.UserName, this.Password,
                                 ref strError);
                bool BeginLoop = true;
                int funrLoopCnt = 0;
                int TmpIndex = 0;
                int NewIndex = 0;
                int LoopNo = 0;
                while (BeginLoop)
                {
                    if (listView1.InvokeRequired)
                    {
                        this.Invoke(this.GetListDelegate, new object[] { LoopNo, true, "In Progress.." });
                    }
                    // Progress as a share of rows passed: with 4 rows and LoopNo 1 this gives 25,
                    // and after the last row it gives 100.
                    double Percent = (100.0 / listView1.Items.Count) * LoopNo;
                    this.Invoke(this.SetPercentInfoDelegate, new object[] { "Folders", (int)Percent});
                    TmpIndex = ActiveLvItemIndex;

                    ListViewItem nextItem, lviNext;
                    nextItem = lviNext = CommonCmd.CloneListViewItem(ActiveLvItem);
                    NewIndex = ActiveLvItemIndex;

                    lviNext = CommonCmd.CloneListViewItem(nextItem);

                    // Uses the check state captured on the UI thread, so unchecked rows are only
                    // counted toward progress.
                    if (ActiveLvItemChecked)
                    {
                        ProjectNodeTag ptag = nextItem.Tag as ProjectNodeTag;
                        // Plain concatenation. ProjectDir "C:\P\" with cell text "Docs" gives
                        // "C:\P\Docs", so a path separator must come from one of the two parts.
                        string Folderpath = ProjectDir + nextItem.SubItems[2].Text;
                        ActiveLocalFolder = Folderpath;

                        #region Prepare thist Folder for sync

                        string strOutPut = "";


                        #endregion

                        #region SyncronizeFiles
                        // The non-short-circuit & binds tighter than |, so the test reads as (Tag
                        // set and "Upload") or (Tag set and "(UPLOAD)"). Both sides are always
                        // evaluated, so cell 1 is read even when Tag is null.
                        if (nextItem.Tag != null & nextItem.SubItems[1].Text == "Upload" |
                            nextItem.Tag != null & nextItem.SubItems[1].Text == "(UPLOAD)")
                        {
                            /// Upload
                            BwFileHelper bwf = nextItem.Tag as BwFileHelper;
                            // The source path comes from the row's BwFileHelper. If the local file
                            // is missing, no upload is attempted and the counters stay unchanged.
                            FileInfo dotNetFI = new FileInfo(bwf.localfilepath);
                            if (dotNetFI.Exists)
                            {
                                // Counters and labels are updated before the upload call, so they
                                // count attempts rather than confirmed uploads. For example,
                                // 1,500,000 bytes adds 1464 Kb.
                                this.UploadedFilesDone += 1;
                                Kb = Math.Floor(dotNetFI.Length / 1024.0);
                                this.UploadedFilesDoneKb += Convert.ToInt32(Math.Round(Kb, 0));
                                this.Invoke(this.SetFilesInfoDelegate, new object[] { dotNetFI.Name, Convert.ToInt32(Math.Round(Kb, 0)) });
                                this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "(UPLOAD)", "" });

                                bool res = false;

                                res = dm.BW_UploadeFile(this.UserName, this.Password, dotNetFI.FullName,
                                                bwf.projectnumber, bwf.folderid, "",
                                                this.CheckMD5Hash, this.CheckTime, ref strOutPut);

                                FileInfo LocFileinfo = new FileInfo(bwf.localfilepath);

                                // Builds the checksum text by appending each CRC-32 byte as
                                // decimal digits with no separator; bytes 1, 23, 200 and 5 give
                                // "1232005". The comparison below matches only when bwf.MD5 prints
                                // in that same form.
                                Crc32 crc32Check = new Crc32();
                                Stream inputStream;
                                string sFileMD5 = "";
                                try
                                {
                                    inputStream = File.Open(bwf.localfilepath, FileMode.Open, FileAccess.Read, FileShare.Read);
                                    foreach (byte b in crc32Check.ComputeHash(inputStream))
                                    {
                                        sFileMD5 += b.ToString();
                                    }
                                    inputStream.Close();

                                    if (bwf.filetype != null)
                                    {
                                        // Case-insensitive match on the file type. Only RVT has
                                        // its local last-write time moved three seconds past the
                                        // current time, and every other type is left unchanged.
                                        switch (bwf.filetype.ToUpper())
                                        {
                                            case "RVT":
                                                LocFileinfo.LastWriteTime = System.DateTime.Now.AddSeconds(3);
                                                break;
                                        }
                                    }
                                    // A match marks the row as an equal file. It was already
                                    // counted as uploaded above, so it appears in both totals.
                                    if (bwf.MD5.ToString() == sFileMD5) // samme fil                                                               
                                    {

                                        this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "(UPLOAD)", System.DateTime.Now + " Skipped file only supports ANVIL DDC version = or < 7.4" });
                                        nextItem.ImageKey = "bw_file.png";
                                        this.EqualFilesDone += 1;
                                        this.EqualFilesDoneKb += Convert.ToInt32(Math.Round(Kb, 0));
                                    }
                                    else
                                    {
                                        this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "(UPLOAD)", System.DateTime.Now + " - Relocated as " + dotNetFI.Name });
                                    }
                                }
                                catch (System.Exception errMsg)
                                {
                                    // Exceptions from opening or hashing the file are reported,
                                    // and the loop continues with the next row.
                                    MessageBox.Show("Error:" + errMsg.ToString());
                                }
                            }
                            {
                                try
                                {
                                    _valnetix.Logout();
                                }
                                catch { }
                            }
                        }

                        if (nextItem.Tag != null & nextItem.SubItems[1].Text == "Download" |
                            nextItem.Tag != null & nextItem.SubItems[1].Text == "(DOWNLOAD)")
                        {

                            /// Download                                
                            BwFileHelper bwf = nextItem.Tag as BwFileHelper;

                            // Downloads are counted from the remote size in bwf.size before the
                            // transfer, using the same floor-to-Kb rule as uploads.
                            DownLoadedFilesDone += 1;
                            Kb = Math.Floor(bwf.size / 1024.0);
                            DownLoadedFilesDoneKb += Convert.ToInt32(Math.Round(Kb, 0));
                            this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "(DOWNLOAD)", "" });
                            this.Invoke(this.SetFilesInfoDelegate, new object[] { bwf.fileName, Convert.ToInt32(Math.Round(Kb, 0)) });
                            string strRes = "";
                            // An empty return string means success, which the retry loop below
                            // depends on. Both folder arguments come from the tenth cell
                            // (FolderLocal) after passing through CommonCmd.StripLastBackSpace.
                            strRes= dm.BW_DownloadFile(this.UserName, this.Password,
                                                            bwf.projectnumber, bwf.folderid, bwf.fileid, bwf.created,
                                                            CommonCmd.StripLastBackSpace(nextItem.SubItems[9].Text),
                                                            ref strOutPut, CommonCmd.StripLastBackSpace(nextItem.SubItems[9].Text),
                                                            this.Backups, this.CheckMD5Hash, this.CheckTime, this.KeepBWDateTime, this.HideBackupFiles, "");

                            // After the download, removes any file of the same name from the
                            // Backup subfolder of Folderpath.
                            if (System.IO.File.Exists(Folderpath + "\\Backup\\" + bwf.fileName.ToString()))
                            {
                                System.IO.File.Delete(Folderpath + "\\Backup\\" + bwf.fileName.ToString());
                            }
                            funrLoopCnt = 0;
                            // This loop makes at most 3 passes. A final outcome (error, missing
                            // file, size match or exception) adds 3 and ends it. A pass that asks
                            // for a retry adds 1. The download call runs once before the loop. A
                            // size mismatch downloads again before the next pass; a time retry
                            // only checks the same file again.
                            while (funrLoopCnt < 3)
                            {
                                if (strRes != "")
                                {
                                    this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "Error", strRes });
                                    funrLoopCnt += 3;
                                }
                                else if (System.IO.File.Exists(bwf.localfilepath) == false)
                                {
                                    this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "Error", "File not Download" });
                                    funrLoopCnt += 3;
                                }
                                else
                                {
                                    // Whole days between the two creation times. The remote copy
                                    // being 3 days 5 hours newer gives 3; less than a day gives 0,
                                    // so no retry; a newer local file gives a negative value.
                                    DateTime fileCreationTime = File.GetCreationTime(bwf.localfilepath);
                                    DateTime bwCreatetionTime = Convert.ToDateTime(bwf.created);
                                    TimeSpan bi = bwCreatetionTime.Subtract(fileCreationTime);
                                    int TimeDiff = bi.Days;

                                    if (this.CheckTime == true & TimeDiff > 0)
                                    {
                                        this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "(DOWNLOAD)", "Newer file created in Valnetix Retry download" });
                                        funrLoopCnt += 1;
                                    }
                                    else
                                    {
                                        Crc32 crc32Check = new Crc32();
                                        Stream inputStream;
                                        string sFileMD5 = "";
                                        try
                                        {
                                            inputStream = File.Open(bwf.localfilepath, FileMode.Open, FileAccess.Read, FileShare.Read);
                                            foreach (byte b in crc32Check.ComputeHash(inputStream))
                                            {
                                                sFileMD5 += b.ToString();
                                            }
                                            inputStream.Close();
                                            int LocalLength = 0;
                                            FileInfo LocFileinfo = new FileInfo(bwf.localfilepath);
                                            // Success is decided by byte length alone, comparing
                                            // the remote size with the downloaded file's length.
                                            LocalLength = (int)LocFileinfo.Length;
                                            if (bwf.size == LocalLength) // samme fil                                                               
                                            {

                                                // The first argument is empty so the Action cell is
                                                // kept, and the third cell shows the library's
                                                // LastOutput plus a size note.
                                                this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "", dm.LastOutput + "\nSize = Ok" });
                                                nextItem.ImageKey = "bw_file-ok.png";
                                                funrLoopCnt += 3;
                                                this.EqualFilesDone += 1;
                                                this.EqualFilesDoneKb += Convert.ToInt32(Math.Round(Kb, 0));

                                            }
                                            else
                                            {
                                                this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "(DOWNLOAD)", "Local File size different Resuming download" });
                                                funrLoopCnt += 1;
                                                // A new download only starts while passes remain.
                                                // The first and second mismatches each trigger one,
                                                // and the third ends the loop without downloading
                                                // again.
                                                if (funrLoopCnt < 3)
                                                {
                                                    strRes = dm.BW_DownloadFile(this.UserName, this.Password,
                                                            bwf.projectnumber, bwf.folderid, bwf.fileid, bwf.created,
                                                            CommonCmd.StripLastBackSpace(nextItem.SubItems[9].Text),
                                                            ref strOutPut, CommonCmd.StripLastBackSpace(nextItem.SubItems[9].Text),
                                                            this.Backups, this.CheckMD5Hash, this.CheckTime, this.KeepBWDateTime, this.HideBackupFiles, "");
                                                }
                                            }


                                        }
                                        catch (System.Exception errMsg)
                                        {
                                            MessageBox.Show("Error:" + errMsg.ToString());
                                            funrLoopCnt += 3;
                                        }
                                    }
                                }
                            }
                            // strOutPut is filled through the ref parameter of BW_DownloadFile.
                            // Any text there is shown as an error on the row.
                            if (!string.IsNullOrEmpty(strOutPut))
                            {
                                this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true, "Error", strOutPut });
                            }


                        }
                        #endregion


                        // True on the worker thread. With an empty Action only the third cell is
                        // rewritten with strOutPut, and an empty strOutPut leaves it unchanged.
                        if (listView1.InvokeRequired)
                        {
                            this.Invoke(this.SetListItemInfoDelegate, new object[] { NewIndex, true , "", strOutPut});
                        }

                    }
                    // Advances from the index of the row actually processed, not from the old
                    // LoopNo. The loop stops once that reaches the row count.
                    LoopNo = NewIndex + 1;
                    Percent = (100.0 / listView1.Items.Count) * LoopNo;
                    this.Invoke(this.SetPercentInfoDelegate, new object[] { "Folders", (int)Percent });
                    if (LoopNo >= listView1.Items.Count) BeginLoop = false;
                    ///Finish  
                }
                // Ends the session opened at the start. Logout exceptions are ignored so the
                // worker still completes normally.
                try
                {
                    _valnetix.Logout();
                }
                catch { }
            }

            /// <summary>
            /// Runs on the UI thread. The timer stops first so the elapsed-time text is fixed
            /// before it is quoted. On a worker exception, only the error is shown and the form
            /// stays visible.
            /// </summary>
            private void bg_DoDoSyncFilesCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                
                timer1.Enabled = false;
                if (e.Error != null)
                {
                    MessageBox.Show("Error:" + e.Error.ToString(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                this.progressBar1.Value = 100;
                string AdvText = "\nYour data are up to date.";
                
                DialogResult res = MessageBox.Show(
                "Synchronization Completed.........\n" +
                "Used Time = " + this.LblElapsedTime.Text + "\n\n" +
                "Folders completed = " + this.FoldersDone + "\n\n" +
                "Files completed = " + this.lblFilesCnt.Text + "\n" +
                "\tEqual Files = " + this.EqualFilesDone.ToString() + " - Totaly: " + Math.Round(this.EqualFilesDoneKb,0).ToString() + "Kb\n" +
                "\tUploaded Files = " + this.UploadedFilesDone.ToString() + " - Totaly: " + Math.Round(this.UploadedFilesDoneKb,0).ToString() + "Kb\n" +
                "\tDownloaded Files = " + this.DownLoadedFilesDone.ToString() + " - Totaly: " + Math.Round(this.DownLoadedFilesDoneKb, 0).ToString() + "Kb\n" +
                "\tCanceled Files = " + this.CanceledFilesDone.ToString() + "\n" +
                "\nTotalt Kb completed = " + this.lblFilesKb.Text + "\n" + AdvText,
                "Information",MessageBoxButtons.OK, MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);

                // Reuses the Cancel handler, so the form is hidden rather than closed after the
                // summary.
                btnCancel_Click(this.btnCancel,EventArgs.Empty);
            }

        #endregion

        #region Button events
            /// <summary>
            /// Hides rather than closes, so the rows, counters and credentials remain and the same
            /// instance can be shown again.
            /// </summary>
            private void btnCancel_Click(object sender, EventArgs e)
            {
                this.Hide();
            }
            private void btnSync_Click(object sender, EventArgs e)
            {
                string Question = "Do you want to start Syncronization?";
                string caption = "Question";
                DialogResult res = MessageBox.Show(Question, caption,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1);
                // Any answer other than Yes leaves the list untouched and starts nothing.
                if (res != DialogResult.Yes) return;
                DoSyncEvalFiles();
            }

            private void button1_Click(object sender, EventArgs e)
            {
                // Opens the setup dialog modally, centered on this form, and releases it once it
                // returns.
                FrmSetupSync FrmSetup = new FrmSetupSync();
                FrmSetup.StartPosition = FormStartPosition.CenterParent;
                FrmSetup.ShowDialog();
                FrmSetup.Close();
                FrmSetup.Dispose();
            }

            /// <summary>
            /// Credentials sent to ValneTixBLL.Login and to every upload and download call made by
            /// the worker.
            /// </summary>
            public string Password = "";
            public string UserName = "";
            public BwWrapper.ProjectNodeTag ActivProjektNode = null;
            /// <summary>
            /// Extensions, without the dot, for which an icon has already been added to
            /// ImgLstLocal.
            /// </summary>
            public ArrayList FilTypesInList = new ArrayList();
            

        #endregion

        /// <summary>
        /// Builds a new context menu on every right click. listView1_Click tells the entries apart
        /// by their Index: 0 switches direction, 2 opens files and 4 copies the list. The
        /// separators at 1 and 3 match no branch.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu m = new ContextMenu();
                MenuItem menuItem = new MenuItem();
                menuItem.Index = 0;
                menuItem.Text = "Switch Direction";
                menuItem.Click += new EventHandler(listView1_Click );
                m.MenuItems.Add(menuItem);

                menuItem = new MenuItem();
                menuItem.Index = 1;
                menuItem.Text = "-";
                menuItem.Click += new EventHandler(listView1_Click);
                m.MenuItems.Add(menuItem);

                menuItem = new MenuItem();
                menuItem.Index = 2;
                menuItem.Text = "Open File(s)";
                menuItem.Click += new EventHandler(listView1_Click);
                m.MenuItems.Add(menuItem);

                menuItem = new MenuItem();
                menuItem.Index = 3;
                menuItem.Text = "-";
                menuItem.Click += new EventHandler(listView1_Click);
                m.MenuItems.Add(menuItem);

                menuItem = new MenuItem();
                menuItem.Index = 4;
                menuItem.Text = "Send list to Clipboard";
                menuItem.Click += new EventHandler(listView1_Click);
                m.MenuItems.Add(menuItem);

                // Cursor.Position is in screen coordinates, so it is converted to the list's
                // client coordinates before showing the menu there.
                m.Show(listView1, listView1.PointToClient(Cursor.Position));
            }
        }
        
        private void listView1_Click(object sender, EventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            // Switches every selected row between the two directions. An upload row always becomes
            // "(DOWNLOAD)". A download row becomes "(UPLOAD)" only if its local file exists,
            // because an upload needs that file. The bracketed forms are among those the worker
            // accepts.
            if (mi.Index == 0)
            {
                foreach (ListViewItem lvi in listView1.SelectedItems)
                {
                    if (lvi.Tag != null & lvi.SubItems[1].Text == "Upload" |
                        lvi.Tag != null & lvi.SubItems[1].Text == "(UPLOAD)")
                    {
                        lvi.SubItems[1].Text = "(DOWNLOAD)";
                        lvi.ForeColor = Color.Green;
                        // Change icon ved send
                        lvi.ImageKey = "File_download.png";
                    }
                    else if (lvi.Tag != null & lvi.SubItems[1].Text == "Download" |
                             lvi.Tag != null & lvi.SubItems[1].Text == "(DOWNLOAD)")
                    {
                        BwFileHelper bwf = lvi.Tag as BwFileHelper;
                        if (File.Exists(bwf.localfilepath))
                        {
                            lvi.SubItems[1].Text = "(UPLOAD)";
                            lvi.ImageKey = "File_upload.png";
                            lvi.ForeColor = Color.Blue;
                        }
                    }
                }
            }
            // Opens each selected row's local file with its associated program. A failure for one
            // file is shown and does not stop the others.
            if (mi.Index == 2)
            {
                foreach (ListViewItem lvi in listView1.SelectedItems)
                {
                    BwFileHelper bwf = lvi.Tag as BwFileHelper;
                    if (File.Exists(bwf.localfilepath))
                    {
                        try
                        {
                            Process.Start(bwf.localfilepath);
                        }
                        catch (System.Exception exc)
                        {
                            System.Windows.Forms.MessageBox.Show(exc.Message);
                        }
                    }
                }
            }
            // Copies the headers and all rows, not just the selected ones, through
            // CommonCmd.SendListviewToClipBoard.
            if (mi.Index == 4 )
            {
                CommonCmd.SendListviewToClipBoard(listView1.Columns, listView1.Items);
            }
        }
        /// <summary>
        /// Resizes the last column whenever the list changes size.
        /// </summary>
        private void listView1_Resize(object sender, System.EventArgs e)
        { 
            // Size last column of columnHeader1.
            CommonCmd.SizeLastColumn((ListView)sender); 
        }


    }
}
