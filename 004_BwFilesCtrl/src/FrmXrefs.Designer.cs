namespace BwFilesCtrl
{
    partial class FrmXrefs
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btnExit = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.chkTrueTree = new System.Windows.Forms.CheckBox();
            this.btnrefresh = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.grpResolving = new System.Windows.Forms.GroupBox();
            this.lblWait = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.bwFiles1 = new BwFiles();
            this.grpResolving.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(690, 117);
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Size = new System.Drawing.Size(426, 351);
            this.treeView1.TabIndex = 0;
            this.treeView1.Visible = false;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnExit.Location = new System.Drawing.Point(750, 272);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(68, 28);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "OK";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // chkTrueTree
            // 
            this.chkTrueTree.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkTrueTree.AutoSize = true;
            this.chkTrueTree.Location = new System.Drawing.Point(12, 283);
            this.chkTrueTree.Name = "chkTrueTree";
            this.chkTrueTree.Size = new System.Drawing.Size(103, 17);
            this.chkTrueTree.TabIndex = 2;
            this.chkTrueTree.Text = "Show True Tree";
            this.chkTrueTree.UseVisualStyleBackColor = true;
            this.chkTrueTree.Visible = false;
            this.chkTrueTree.Click += new System.EventHandler(this.chkTrueTree_Click);
            // 
            // btnrefresh
            // 
            this.btnrefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnrefresh.Location = new System.Drawing.Point(676, 272);
            this.btnrefresh.Name = "btnrefresh";
            this.btnrefresh.Size = new System.Drawing.Size(68, 28);
            this.btnrefresh.TabIndex = 3;
            this.btnrefresh.Text = "Refresh";
            this.btnrefresh.UseVisualStyleBackColor = true;
            this.btnrefresh.Click += new System.EventHandler(this.btnrefresh_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnDownload.Location = new System.Drawing.Point(602, 272);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(68, 28);
            this.btnDownload.TabIndex = 4;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // grpResolving
            // 
            this.grpResolving.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpResolving.Controls.Add(this.lblWait);
            this.grpResolving.Controls.Add(this.lblFileName);
            this.grpResolving.Controls.Add(this.progressBar1);
            this.grpResolving.Location = new System.Drawing.Point(247, 74);
            this.grpResolving.Name = "grpResolving";
            this.grpResolving.Size = new System.Drawing.Size(335, 131);
            this.grpResolving.TabIndex = 5;
            this.grpResolving.TabStop = false;
            this.grpResolving.Text = "Resolving:";
            this.grpResolving.Visible = false;
            // 
            // lblWait
            // 
            this.lblWait.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblWait.AutoSize = true;
            this.lblWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblWait.Location = new System.Drawing.Point(114, 98);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(109, 20);
            this.lblWait.TabIndex = 2;
            this.lblWait.Text = "Please wait.....";
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(29, 27);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(13, 13);
            this.lblFileName.TabIndex = 1;
            this.lblFileName.Text = "--";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressBar1.Location = new System.Drawing.Point(41, 49);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(248, 24);
            this.progressBar1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(313, 504);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(89, 25);
            this.button1.TabIndex = 7;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // bwFiles1
            // 
            this.bwFiles1.ActAsDropClient = false;
            this.bwFiles1.ActAsMonitor = false;
            this.bwFiles1.AllowAddFromWatcher = true;
            this.bwFiles1.AllowDownloadFiles = true;
            this.bwFiles1.AllowDropFiles = false;
            this.bwFiles1.AllowUploadFiles = false;
            this.bwFiles1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.bwFiles1.Location = new System.Drawing.Point(9, 12);
            this.bwFiles1.Name = "bwFiles1";
            this.bwFiles1.OverrideProjectFolder = false;
            this.bwFiles1.Password = "";
            this.bwFiles1.SaveFilterSettings = true;
            this.bwFiles1.ShowFilter = false;
            this.bwFiles1.ShowFilterInput = true;
            this.bwFiles1.ShowLocalFolder = false;
            this.bwFiles1.Size = new System.Drawing.Size(809, 254);
            this.bwFiles1.TabIndex = 6;
            this.bwFiles1.UseMaxOpenAndDownload = true;
            this.bwFiles1.UserName = "";
            this.bwFiles1.UpDownDone += new BwFiles.UpDownEventHandler(this.bwFiles1_UpDownDone);
            // 
            // FrmXrefs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 304);
            this.Controls.Add(this.grpResolving);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.bwFiles1);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnrefresh);
            this.Controls.Add(this.chkTrueTree);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.treeView1);
            this.Name = "FrmXrefs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Reference Files";
            this.Activated += new System.EventHandler(this.FrmXrefs_Activated);
            this.Load += new System.EventHandler(this.FrmXrefs_Load);
            this.grpResolving.ResumeLayout(false);
            this.grpResolving.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.CheckBox chkTrueTree;
        private System.Windows.Forms.Button btnrefresh;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.GroupBox grpResolving;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblWait;
        private BwFiles bwFiles1;
        private System.Windows.Forms.Button button1;
    }
}
