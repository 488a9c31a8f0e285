namespace CyriTec
{
    partial class CyriTecView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyriTecView));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.webdavFilesView = new System.Windows.Forms.TreeView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnInformation = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.connectBtn = new System.Windows.Forms.Button();
            this.btnOpenWs = new System.Windows.Forms.Button();
            this.usernameFld = new System.Windows.Forms.TextBox();
            this.chkRememberMe = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.passwordFld = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.disconnectBtn = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.richTextBoxError = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtFileEdited = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtFileCreated = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtFileSize = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.thumbnailBox = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.xmlTextBox = new System.Windows.Forms.RichTextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.openBtn = new System.Windows.Forms.Button();
            this.uploadBtn = new System.Windows.Forms.Button();
            this.pasteBtn = new System.Windows.Forms.Button();
            this.copyBtn = new System.Windows.Forms.Button();
            this.cutBtn = new System.Windows.Forms.Button();
            this.hostFld = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelUpload = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.labelExit = new System.Windows.Forms.Label();
            this.lwFiles = new System.Windows.Forms.ListView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelInfo.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailBox)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelUpload.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 52);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox3);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(946, 560);
            this.splitContainer1.SplitterDistance = 386;
            this.splitContainer1.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.panelInfo);
            this.groupBox2.Controls.Add(this.webdavFilesView);
            this.groupBox2.Location = new System.Drawing.Point(3, 156);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(380, 401);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Files";
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.Color.White;
            this.panelInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelInfo.Controls.Add(this.label12);
            this.panelInfo.Controls.Add(this.label11);
            this.panelInfo.Location = new System.Drawing.Point(12, 56);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(353, 121);
            this.panelInfo.TabIndex = 12;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(330, 6);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "X";
            this.label12.Click += new System.EventHandler(this.label12_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(3, 15);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(338, 100);
            this.label11.TabIndex = 0;
            this.label11.Text = "Possible usage to upload files to AutoCAD WS:\r\n\r\n1. Activate \"Root\" folder, press" +
    " \"Upload to AutoCAD WS\"\r\n2. Paste from Clipboard [CTRL]+V\r\n3. RightClick and Paste\r\n" +
    "4. Use Drag/Drop\r\n";
            // 
            // webdavFilesView
            // 
            this.webdavFilesView.AllowDrop = true;
            this.webdavFilesView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.webdavFilesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webdavFilesView.Enabled = false;
            this.webdavFilesView.Location = new System.Drawing.Point(3, 16);
            this.webdavFilesView.Name = "webdavFilesView";
            this.webdavFilesView.Size = new System.Drawing.Size(374, 382);
            this.webdavFilesView.TabIndex = 11;
            this.webdavFilesView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.webdavFilesView_BeforeExpand);
            this.webdavFilesView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.webdavFilesView_AfterSelect);
            this.webdavFilesView.DragDrop += new System.Windows.Forms.DragEventHandler(this.webdavFilesView_DragDrop);
            this.webdavFilesView.DragEnter += new System.Windows.Forms.DragEventHandler(this.webdavFilesView_DragEnter);
            this.webdavFilesView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.webdavFilesView_KeyDown);
            this.webdavFilesView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.webdavFilesView_MouseDown);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.groupBox4);
            this.panel3.Location = new System.Drawing.Point(3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(380, 159);
            this.panel3.TabIndex = 12;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.btnInformation);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.connectBtn);
            this.groupBox4.Controls.Add(this.btnOpenWs);
            this.groupBox4.Controls.Add(this.usernameFld);
            this.groupBox4.Controls.Add(this.chkRememberMe);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.passwordFld);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.disconnectBtn);
            this.groupBox4.Location = new System.Drawing.Point(3, 7);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(377, 145);
            this.groupBox4.TabIndex = 22;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "AutoCAD WS";
            // 
            // btnInformation
            // 
            this.btnInformation.Image = ((System.Drawing.Image)(resources.GetObject("btnInformation.Image")));
            this.btnInformation.Location = new System.Drawing.Point(6, 111);
            this.btnInformation.Name = "btnInformation";
            this.btnInformation.Size = new System.Drawing.Size(26, 26);
            this.btnInformation.TabIndex = 24;
            this.btnInformation.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnInformation.UseVisualStyleBackColor = true;
            this.btnInformation.Click += new System.EventHandler(this.btnInformation_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(178, 111);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(174, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "Create and administer your account";
            // 
            // connectBtn
            // 
            this.connectBtn.Location = new System.Drawing.Point(232, 32);
            this.connectBtn.Name = "connectBtn";
            this.connectBtn.Size = new System.Drawing.Size(109, 28);
            this.connectBtn.TabIndex = 21;
            this.connectBtn.Text = "Connect";
            this.connectBtn.UseVisualStyleBackColor = true;
            this.connectBtn.Click += new System.EventHandler(this.connectBtn_Click);
            // 
            // btnOpenWs
            // 
            this.btnOpenWs.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenWs.Image")));
            this.btnOpenWs.Location = new System.Drawing.Point(66, 97);
            this.btnOpenWs.Name = "btnOpenWs";
            this.btnOpenWs.Size = new System.Drawing.Size(106, 40);
            this.btnOpenWs.TabIndex = 22;
            this.btnOpenWs.UseVisualStyleBackColor = true;
            this.btnOpenWs.Click += new System.EventHandler(this.btnOpenWs_Click);
            // 
            // usernameFld
            // 
            this.usernameFld.Location = new System.Drawing.Point(66, 22);
            this.usernameFld.Name = "usernameFld";
            this.usernameFld.Size = new System.Drawing.Size(153, 20);
            this.usernameFld.TabIndex = 16;
            this.usernameFld.TextChanged += new System.EventHandler(this.usernameFld_TextChanged);
            this.usernameFld.DoubleClick += new System.EventHandler(this.usernameFld_DoubleClick);
            this.usernameFld.KeyDown += new System.Windows.Forms.KeyEventHandler(this.usernameFld_KeyDown);
            // 
            // chkRememberMe
            // 
            this.chkRememberMe.AutoSize = true;
            this.chkRememberMe.Location = new System.Drawing.Point(66, 75);
            this.chkRememberMe.Name = "chkRememberMe";
            this.chkRememberMe.Size = new System.Drawing.Size(126, 17);
            this.chkRememberMe.TabIndex = 10;
            this.chkRememberMe.Text = "Remember Password";
            this.chkRememberMe.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Password:";
            // 
            // passwordFld
            // 
            this.passwordFld.Location = new System.Drawing.Point(66, 50);
            this.passwordFld.Name = "passwordFld";
            this.passwordFld.PasswordChar = '*';
            this.passwordFld.Size = new System.Drawing.Size(153, 20);
            this.passwordFld.TabIndex = 18;
            this.passwordFld.KeyDown += new System.Windows.Forms.KeyEventHandler(this.passwordFld_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Username:";
            // 
            // disconnectBtn
            // 
            this.disconnectBtn.Location = new System.Drawing.Point(232, 32);
            this.disconnectBtn.Name = "disconnectBtn";
            this.disconnectBtn.Size = new System.Drawing.Size(109, 28);
            this.disconnectBtn.TabIndex = 19;
            this.disconnectBtn.Text = "Disconnect";
            this.disconnectBtn.UseVisualStyleBackColor = true;
            this.disconnectBtn.Click += new System.EventHandler(this.disconnectBtn_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox3.Controls.Add(this.richTextBoxError);
            this.groupBox3.Location = new System.Drawing.Point(7, 379);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(544, 89);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Information:";
            this.groupBox3.Visible = false;
            // 
            // richTextBoxError
            // 
            this.richTextBoxError.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxError.Location = new System.Drawing.Point(7, 19);
            this.richTextBoxError.Name = "richTextBoxError";
            this.richTextBoxError.Size = new System.Drawing.Size(531, 64);
            this.richTextBoxError.TabIndex = 13;
            this.richTextBoxError.Text = "";
            this.richTextBoxError.WordWrap = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtFileEdited);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtFileCreated);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtFileSize);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(17, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(521, 121);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Properties";
            // 
            // txtFileEdited
            // 
            this.txtFileEdited.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileEdited.BackColor = System.Drawing.Color.White;
            this.txtFileEdited.Location = new System.Drawing.Point(322, 79);
            this.txtFileEdited.Name = "txtFileEdited";
            this.txtFileEdited.ReadOnly = true;
            this.txtFileEdited.Size = new System.Drawing.Size(188, 20);
            this.txtFileEdited.TabIndex = 22;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(253, 83);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Last Edited:";
            // 
            // txtFileCreated
            // 
            this.txtFileCreated.BackColor = System.Drawing.Color.White;
            this.txtFileCreated.Location = new System.Drawing.Point(59, 80);
            this.txtFileCreated.Name = "txtFileCreated";
            this.txtFileCreated.ReadOnly = true;
            this.txtFileCreated.Size = new System.Drawing.Size(184, 20);
            this.txtFileCreated.TabIndex = 20;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 86);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Created:";
            // 
            // txtFileSize
            // 
            this.txtFileSize.BackColor = System.Drawing.Color.White;
            this.txtFileSize.Location = new System.Drawing.Point(59, 54);
            this.txtFileSize.Name = "txtFileSize";
            this.txtFileSize.ReadOnly = true;
            this.txtFileSize.Size = new System.Drawing.Size(184, 20);
            this.txtFileSize.TabIndex = 18;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Location = new System.Drawing.Point(59, 28);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(451, 20);
            this.txtName.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Size:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Name:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.thumbnailBox);
            this.panel2.Location = new System.Drawing.Point(13, 138);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(541, 232);
            this.panel2.TabIndex = 1;
            // 
            // thumbnailBox
            // 
            this.thumbnailBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.thumbnailBox.Location = new System.Drawing.Point(36, 12);
            this.thumbnailBox.Name = "thumbnailBox";
            this.thumbnailBox.Size = new System.Drawing.Size(468, 208);
            this.thumbnailBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.thumbnailBox.TabIndex = 9;
            this.thumbnailBox.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xmlTextBox);
            this.panel1.Location = new System.Drawing.Point(26, 509);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(521, 130);
            this.panel1.TabIndex = 0;
            this.panel1.Visible = false;
            // 
            // xmlTextBox
            // 
            this.xmlTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xmlTextBox.Location = new System.Drawing.Point(15, 3);
            this.xmlTextBox.Name = "xmlTextBox";
            this.xmlTextBox.Size = new System.Drawing.Size(497, 232);
            this.xmlTextBox.TabIndex = 12;
            this.xmlTextBox.Text = "";
            this.xmlTextBox.WordWrap = false;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.deleteBtn);
            this.panel4.Controls.Add(this.openBtn);
            this.panel4.Controls.Add(this.uploadBtn);
            this.panel4.Controls.Add(this.pasteBtn);
            this.panel4.Controls.Add(this.copyBtn);
            this.panel4.Controls.Add(this.cutBtn);
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1406, 47);
            this.panel4.TabIndex = 13;
            // 
            // deleteBtn
            // 
            this.deleteBtn.ImageIndex = 9;
            this.deleteBtn.ImageList = this.imageList1;
            this.deleteBtn.Location = new System.Drawing.Point(129, 3);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(120, 40);
            this.deleteBtn.TabIndex = 21;
            this.deleteBtn.Text = "Delete\r\nFile(s)";
            this.deleteBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.deleteBtn.UseVisualStyleBackColor = true;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Files-text.png");
            this.imageList1.Images.SetKeyName(1, "Misc_icon_export1_579.jpg");
            this.imageList1.Images.SetKeyName(2, "Misc_icon_ark2_2439.jpg");
            this.imageList1.Images.SetKeyName(3, "Misc_icon_window_fullscreen_2229.jpg");
            this.imageList1.Images.SetKeyName(4, "System_icon_Home_326.jpg");
            this.imageList1.Images.SetKeyName(5, "Folders_icon_folder_beige_parent_475.jpg");
            this.imageList1.Images.SetKeyName(6, "refresh (1).png");
            this.imageList1.Images.SetKeyName(7, "document_properties.png");
            this.imageList1.Images.SetKeyName(8, "CyriTec.png");
            this.imageList1.Images.SetKeyName(9, "Document-Delete.ico");
            this.imageList1.Images.SetKeyName(10, "AutocadWsHome.png");
            // 
            // openBtn
            // 
            this.openBtn.ImageIndex = 8;
            this.openBtn.ImageList = this.imageList1;
            this.openBtn.Location = new System.Drawing.Point(3, 3);
            this.openBtn.Name = "openBtn";
            this.openBtn.Size = new System.Drawing.Size(120, 40);
            this.openBtn.TabIndex = 19;
            this.openBtn.Text = "Open In\r\nAutoCAD WS";
            this.openBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.openBtn.UseVisualStyleBackColor = true;
            this.openBtn.Click += new System.EventHandler(this.openBtn_Click);
            // 
            // uploadBtn
            // 
            this.uploadBtn.ImageIndex = 1;
            this.uploadBtn.ImageList = this.imageList1;
            this.uploadBtn.Location = new System.Drawing.Point(255, 3);
            this.uploadBtn.Name = "uploadBtn";
            this.uploadBtn.Size = new System.Drawing.Size(120, 40);
            this.uploadBtn.TabIndex = 20;
            this.uploadBtn.Text = "Upload To\r\nAutoCAD WS";
            this.uploadBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.uploadBtn.UseVisualStyleBackColor = true;
            this.uploadBtn.Click += new System.EventHandler(this.uploadBtn_Click);
            // 
            // pasteBtn
            // 
            this.pasteBtn.Location = new System.Drawing.Point(712, 8);
            this.pasteBtn.Name = "pasteBtn";
            this.pasteBtn.Size = new System.Drawing.Size(72, 30);
            this.pasteBtn.TabIndex = 17;
            this.pasteBtn.Text = "PASTE";
            this.pasteBtn.UseVisualStyleBackColor = true;
            this.pasteBtn.Visible = false;
            this.pasteBtn.Click += new System.EventHandler(this.pasteBtn_Click);
            // 
            // copyBtn
            // 
            this.copyBtn.Location = new System.Drawing.Point(556, 8);
            this.copyBtn.Name = "copyBtn";
            this.copyBtn.Size = new System.Drawing.Size(72, 30);
            this.copyBtn.TabIndex = 15;
            this.copyBtn.Text = "COPY";
            this.copyBtn.UseVisualStyleBackColor = true;
            this.copyBtn.Visible = false;
            this.copyBtn.Click += new System.EventHandler(this.copyBtn_Click);
            // 
            // cutBtn
            // 
            this.cutBtn.Location = new System.Drawing.Point(634, 8);
            this.cutBtn.Name = "cutBtn";
            this.cutBtn.Size = new System.Drawing.Size(72, 30);
            this.cutBtn.TabIndex = 16;
            this.cutBtn.Text = "CUT";
            this.cutBtn.UseVisualStyleBackColor = true;
            this.cutBtn.Visible = false;
            this.cutBtn.Click += new System.EventHandler(this.cutBtn_Click);
            // 
            // hostFld
            // 
            this.hostFld.Location = new System.Drawing.Point(912, 17);
            this.hostFld.Name = "hostFld";
            this.hostFld.Size = new System.Drawing.Size(149, 20);
            this.hostFld.TabIndex = 14;
            this.hostFld.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(874, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Host:";
            this.label1.Visible = false;
            // 
            // panelUpload
            // 
            this.panelUpload.BackColor = System.Drawing.Color.White;
            this.panelUpload.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelUpload.Controls.Add(this.label8);
            this.panelUpload.Controls.Add(this.btnStop);
            this.panelUpload.Controls.Add(this.label9);
            this.panelUpload.Controls.Add(this.labelExit);
            this.panelUpload.Controls.Add(this.lwFiles);
            this.panelUpload.Location = new System.Drawing.Point(975, 56);
            this.panelUpload.Name = "panelUpload";
            this.panelUpload.Size = new System.Drawing.Size(412, 403);
            this.panelUpload.TabIndex = 16;
            this.panelUpload.Visible = false;
            this.panelUpload.Click += new System.EventHandler(this.panelUpload_Click);
            this.panelUpload.Paint += new System.Windows.Forms.PaintEventHandler(this.panelUpload_Paint);
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 376);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 23;
            this.label8.Text = "Please wait....";
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Location = new System.Drawing.Point(317, 368);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(74, 28);
            this.btnStop.TabIndex = 22;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(135, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Uploading to AutoCAD WS";
            // 
            // labelExit
            // 
            this.labelExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelExit.AutoSize = true;
            this.labelExit.ForeColor = System.Drawing.Color.Red;
            this.labelExit.Location = new System.Drawing.Point(391, 7);
            this.labelExit.Name = "labelExit";
            this.labelExit.Size = new System.Drawing.Size(14, 13);
            this.labelExit.TabIndex = 2;
            this.labelExit.Text = "X";
            // 
            // lwFiles
            // 
            this.lwFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lwFiles.Location = new System.Drawing.Point(18, 29);
            this.lwFiles.Name = "lwFiles";
            this.lwFiles.Size = new System.Drawing.Size(373, 333);
            this.lwFiles.TabIndex = 1;
            this.lwFiles.UseCompatibleStateImageBehavior = false;
            // 
            // CyriTecView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelUpload);
            this.Controls.Add(this.hostFld);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.splitContainer1);
            this.Name = "CyriTecView";
            this.Size = new System.Drawing.Size(1412, 617);
            this.Load += new System.EventHandler(this.CyriTecView_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelUpload.ResumeLayout(false);
            this.panelUpload.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView webdavFilesView;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox xmlTextBox;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button connectBtn;
        private System.Windows.Forms.Button disconnectBtn;
        private System.Windows.Forms.TextBox usernameFld;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox passwordFld;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button pasteBtn;
        private System.Windows.Forms.Button cutBtn;
        private System.Windows.Forms.Button copyBtn;
        private System.Windows.Forms.TextBox hostFld;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox thumbnailBox;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button deleteBtn;
        private System.Windows.Forms.Button openBtn;
        private System.Windows.Forms.Button uploadBtn;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtFileCreated;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtFileSize;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RichTextBox richTextBoxError;
        private System.Windows.Forms.TextBox txtFileEdited;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnOpenWs;
        private System.Windows.Forms.Panel panelUpload;
        private System.Windows.Forms.ListView lwFiles;
        private System.Windows.Forms.Label labelExit;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkRememberMe;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnInformation;
    }
}
