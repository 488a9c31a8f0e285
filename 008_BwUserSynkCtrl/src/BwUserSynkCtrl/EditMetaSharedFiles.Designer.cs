namespace BwUserSynkCtrl
{
    partial class EditMetaSharedFiles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMetaSharedFiles));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSharedEditFileinfo = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.bwFiles1 = new BwFilesCtrl.BwFiles();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Green Sea Turtle.jpg");
            this.imageList1.Images.SetKeyName(1, "Oryx Antelope.jpg");
            this.imageList1.Images.SetKeyName(2, "Autumn Leaves.jpg");
            this.imageList1.Images.SetKeyName(3, "Toco Toucan.jpg");
            this.imageList1.Images.SetKeyName(4, "Desert Landscape.jpg");
            this.imageList1.Images.SetKeyName(5, "Garden.jpg");
            this.imageList1.Images.SetKeyName(6, "green_arrow1.png");
            this.imageList1.Images.SetKeyName(7, "Back.png");
            this.imageList1.Images.SetKeyName(8, "Files-text.png");
            this.imageList1.Images.SetKeyName(9, "Users.png");
            this.imageList1.Images.SetKeyName(10, "Download.Bmp");
            this.imageList1.Images.SetKeyName(11, "Misc_icon_export1_579.jpg");
            this.imageList1.Images.SetKeyName(12, "Misc_icon_ark2_2439.jpg");
            this.imageList1.Images.SetKeyName(13, "Misc_icon_window_fullscreen_2229.jpg");
            this.imageList1.Images.SetKeyName(14, "System_icon_Home_326.jpg");
            this.imageList1.Images.SetKeyName(15, "Hardware_icon_Printer_Blue_384.jpg");
            this.imageList1.Images.SetKeyName(16, "Misc_icon_db_update_2511.jpg");
            this.imageList1.Images.SetKeyName(17, "Exe.png");
            this.imageList1.Images.SetKeyName(18, "Misc_icon_Blue_Atom_2254.jpg");
            this.imageList1.Images.SetKeyName(19, "Misc_icon_LaST_Cobalt_Zip_Folder_1778.jpg");
            this.imageList1.Images.SetKeyName(20, "Misc_icon_PwrBtnBlue_1879.jpg");
            this.imageList1.Images.SetKeyName(21, "Misc_icon_web_2_2222.jpg");
            this.imageList1.Images.SetKeyName(22, "Emotions_Smile_icon_YAZOO_SMILIES_BIG_SMILE_3021.jpg");
            this.imageList1.Images.SetKeyName(23, "Misc_icon_web_3_2223.jpg");
            this.imageList1.Images.SetKeyName(24, "Misc_icon_folder_tar_2616.jpg");
            this.imageList1.Images.SetKeyName(25, "Misc_icon_folder_web_2584.jpg");
            this.imageList1.Images.SetKeyName(26, "Stop.png");
            this.imageList1.Images.SetKeyName(27, "Misc_icon_OK_1847.jpg");
            this.imageList1.Images.SetKeyName(28, "move.gif");
            this.imageList1.Images.SetKeyName(29, "Run.ico");
            this.imageList1.Images.SetKeyName(30, "Dimensions.ico");
            this.imageList1.Images.SetKeyName(31, "Forward.png");
            this.imageList1.Images.SetKeyName(32, "Dimensions.ico");
            this.imageList1.Images.SetKeyName(33, "My-Documents.ico");
            this.imageList1.Images.SetKeyName(34, "section.png");
            this.imageList1.Images.SetKeyName(35, "openFolder.ico");
            // 
            // btnSharedEditFileinfo
            // 
            this.btnSharedEditFileinfo.ImageIndex = 25;
            this.btnSharedEditFileinfo.ImageList = this.imageList1;
            this.btnSharedEditFileinfo.Location = new System.Drawing.Point(12, 12);
            this.btnSharedEditFileinfo.Name = "btnSharedEditFileinfo";
            this.btnSharedEditFileinfo.Size = new System.Drawing.Size(120, 40);
            this.btnSharedEditFileinfo.TabIndex = 23;
            this.btnSharedEditFileinfo.Text = "Edit\r\nFile Information";
            this.btnSharedEditFileinfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSharedEditFileinfo.UseVisualStyleBackColor = true;
            this.btnSharedEditFileinfo.Click += new System.EventHandler(this.btnSharedEditFileinfo_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(781, 429);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 25);
            this.btnOK.TabIndex = 24;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // bwFiles1
            // 
            this.bwFiles1.AllowDropFiles = true;
            this.bwFiles1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bwFiles1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bwFiles1.Location = new System.Drawing.Point(12, 58);
            this.bwFiles1.Name = "bwFiles1";
            this.bwFiles1.Password = "";
            this.bwFiles1.Size = new System.Drawing.Size(846, 365);
            this.bwFiles1.TabIndex = 0;
            this.bwFiles1.UserName = "";
            // 
            // EditMetaSharedFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(870, 466);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSharedEditFileinfo);
            this.Controls.Add(this.bwFiles1);
            this.Name = "EditMetaSharedFiles";
            this.Text = "Newly Shared Files";
            this.Load += new System.EventHandler(this.EditMetaSharedFiles_Load);
            this.ResumeLayout(false);

        }

        private BwFilesCtrl.BwFiles bwFiles1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnSharedEditFileinfo;
        private System.Windows.Forms.Button btnOK;
    }
}
