namespace BwFilesCtrl
{
    partial class BwFiles
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BwFiles));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ImgLstLocal = new System.Windows.Forms.ImageList(this.components);
            this.imgLstBW = new System.Windows.Forms.ImageList(this.components);
            this.imgListMenuTemplates = new System.Windows.Forms.ImageList(this.components);
            this.MyPrintDocument = new System.Drawing.Printing.PrintDocument();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.folderSystemWatcher = new System.IO.FileSystemWatcher();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.chkActiveFilter = new System.Windows.Forms.CheckBox();
            this.rdHideFiles = new System.Windows.Forms.RadioButton();
            this.rdShowFiles = new System.Windows.Forms.RadioButton();
            this.btnFilter = new System.Windows.Forms.Button();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lblFilterInfo = new System.Windows.Forms.Label();
            this.chkEdit = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.folderSystemWatcher)).BeginInit();
            this.panelFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.Location = new System.Drawing.Point(2, 2);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(596, 296);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellMouseEnter);
            this.dataGridView1.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellMouseLeave);
            this.dataGridView1.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseMove);
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView1_SortCompare);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            this.dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragEnter);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseMove);
            // 
            // ImgLstLocal: file-type icons, added at run time under "." + extension.
            // 
            this.ImgLstLocal.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImgLstLocal.ImageSize = new System.Drawing.Size(16, 16);
            this.ImgLstLocal.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imgLstBW: the sync-status images.
            // 
            this.imgLstBW.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgLstBW.ImageSize = new System.Drawing.Size(16, 16);
            this.imgLstBW.TransparentColor = System.Drawing.Color.Transparent;
            foreach (string key in new string[] { "bim_filestatus_upyes_downyes.gif", "bim_filestatus_downno_upyes.gif", "bim_filestatus_downno_upno.gif", "bim_filestatus_downyes_upno.gif", "bim_filestatus_downyes.gif", "bim_filestatus_upyes.gif", "Applications.png", "exclamation_red.png", "action-stop-icon.png" })
                this.imgLstBW.Images.Add(key, ((System.Drawing.Image)(resources.GetObject("imgLstBW." + key))));
            // 
            // imgListMenuTemplates: the New-file menu images; template extensions are added at run time.
            // 
            this.imgListMenuTemplates.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgListMenuTemplates.ImageSize = new System.Drawing.Size(16, 16);
            this.imgListMenuTemplates.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListMenuTemplates.Images.Add("Clipboard_b.png", ((System.Drawing.Image)(resources.GetObject("imgListMenuTemplates.Clipboard_b.png"))));
            this.imgListMenuTemplates.Images.Add("Valnetix.ico", ((System.Drawing.Image)(resources.GetObject("imgListMenuTemplates.Valnetix.ico"))));
            // 
            // MyPrintDocument
            // 
            this.MyPrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.MyPrintDocument_PrintPage);
            // 
            // toolTip1: the preview tip, drawn by the control.
            // 
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTip1_Draw);
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // fileSystemWatcher1: the files under the local project folder; SetupGrid sets the path.
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = false;
            this.fileSystemWatcher1.IncludeSubdirectories = true;
            this.fileSystemWatcher1.NotifyFilter = ((System.IO.NotifyFilters)(((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite)
            | System.IO.NotifyFilters.Size)));
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
            this.fileSystemWatcher1.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Created);
            this.fileSystemWatcher1.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Deleted);
            this.fileSystemWatcher1.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher1_Renamed);
            // 
            // folderSystemWatcher: the folders under it.
            // 
            this.folderSystemWatcher.EnableRaisingEvents = false;
            this.folderSystemWatcher.IncludeSubdirectories = true;
            this.folderSystemWatcher.NotifyFilter = System.IO.NotifyFilters.DirectoryName;
            this.folderSystemWatcher.SynchronizingObject = this;
            this.folderSystemWatcher.Changed += new System.IO.FileSystemEventHandler(this.folderSystemWatcher_Changed);
            this.folderSystemWatcher.Created += new System.IO.FileSystemEventHandler(this.folderSystemWatcher_Created);
            this.folderSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(this.folderSystemWatcher_Deleted);
            this.folderSystemWatcher.Renamed += new System.IO.RenamedEventHandler(this.folderSystemWatcher_Renamed);
            // 
            // contextMenuStrip1: the New-file menu.
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(1, 1);
            this.button1.TabIndex = 4;
            this.button1.Visible = false;
            this.button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button1_MouseDown);
            // 
            // panelFilter
            // 
            this.panelFilter.Controls.Add(this.chkActiveFilter);
            this.panelFilter.Controls.Add(this.rdHideFiles);
            this.panelFilter.Controls.Add(this.rdShowFiles);
            this.panelFilter.Controls.Add(this.btnFilter);
            this.panelFilter.Controls.Add(this.txtFilter);
            this.panelFilter.Controls.Add(this.lblFilterInfo);
            this.panelFilter.Controls.Add(this.chkEdit);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFilter.Location = new System.Drawing.Point(0, 272);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(600, 28);
            this.panelFilter.TabIndex = 1;
            this.panelFilter.Visible = false;
            // 
            // chkActiveFilter
            // 
            this.chkActiveFilter.AutoSize = true;
            this.chkActiveFilter.Location = new System.Drawing.Point(4, 6);
            this.chkActiveFilter.Name = "chkActiveFilter";
            this.chkActiveFilter.TabIndex = 0;
            this.chkActiveFilter.Text = "Active";
            this.chkActiveFilter.CheckedChanged += new System.EventHandler(this.chkActiveFilter_CheckedChanged);
            // 
            // rdHideFiles
            // 
            this.rdHideFiles.AutoSize = true;
            this.rdHideFiles.Enabled = false;
            this.rdHideFiles.Location = new System.Drawing.Point(64, 6);
            this.rdHideFiles.Name = "rdHideFiles";
            this.rdHideFiles.TabIndex = 1;
            this.rdHideFiles.Text = "Hide";
            this.rdHideFiles.CheckedChanged += new System.EventHandler(this.rdHideFiles_CheckedChanged);
            // 
            // rdShowFiles
            // 
            this.rdShowFiles.AutoSize = true;
            this.rdShowFiles.Checked = true;
            this.rdShowFiles.Enabled = false;
            this.rdShowFiles.Location = new System.Drawing.Point(116, 6);
            this.rdShowFiles.Name = "rdShowFiles";
            this.rdShowFiles.TabIndex = 2;
            this.rdShowFiles.TabStop = true;
            this.rdShowFiles.Text = "Show";
            this.rdShowFiles.CheckedChanged += new System.EventHandler(this.rdShowFiles_CheckedChanged);
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(172, 3);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(60, 22);
            this.btnFilter.TabIndex = 3;
            this.btnFilter.Text = "Filter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // txtFilter: the filter patterns, edited through btnFilter.
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(238, 4);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.ReadOnly = true;
            this.txtFilter.Size = new System.Drawing.Size(186, 20);
            this.txtFilter.TabIndex = 4;
            // 
            // lblFilterInfo: the count of filtered files.
            // 
            this.lblFilterInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFilterInfo.Location = new System.Drawing.Point(430, 7);
            this.lblFilterInfo.Name = "lblFilterInfo";
            this.lblFilterInfo.Size = new System.Drawing.Size(80, 15);
            this.lblFilterInfo.TabIndex = 5;
            this.lblFilterInfo.Tag = "Filtered: ";
            this.lblFilterInfo.Text = "Filtered: 0";
            // 
            // chkEdit
            // 
            this.chkEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkEdit.AutoSize = true;
            this.chkEdit.Location = new System.Drawing.Point(512, 6);
            this.chkEdit.Name = "chkEdit";
            this.chkEdit.TabIndex = 6;
            this.chkEdit.Text = "Edit in grid";
            // 
            // timer1: handles the queued watcher events once the folder has been quiet for a second.
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // label1: the wait text over the grid.
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Info;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(20, 40);
            this.label1.Name = "label1";
            this.label1.TabIndex = 2;
            this.label1.Text = "Please Wait...";
            this.label1.Visible = false;
            // 
            // label2: the percent done under it.
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.Info;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(20, 84);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = ".....";
            this.label2.Visible = false;
            // 
            // BwFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panelFilter);
            this.Name = "BwFiles";
            this.Size = new System.Drawing.Size(600, 300);
            this.Load += new System.EventHandler(this.UserControl1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.folderSystemWatcher)).EndInit();
            this.panelFilter.ResumeLayout(false);
            this.panelFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
