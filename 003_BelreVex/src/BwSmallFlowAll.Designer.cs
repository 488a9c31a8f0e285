namespace BelreVex
    {
    partial class BwSmallFlowAll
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BwSmallFlowAll));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnColindex2 = new System.Windows.Forms.PictureBox();
            this.btnColindex1 = new System.Windows.Forms.PictureBox();
            this.btnColindex0 = new System.Windows.Forms.PictureBox();
            this.picEdit = new System.Windows.Forms.PictureBox();
            this.cboWhatToDo = new System.Windows.Forms.ComboBox();
            this.lblConfirmation = new System.Windows.Forms.Label();
            this.picAdd = new System.Windows.Forms.PictureBox();
            this.picCollapse = new System.Windows.Forms.PictureBox();
            this.picCloseForum = new System.Windows.Forms.PictureBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.cboReason = new System.Windows.Forms.ComboBox();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.TextBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.btnRight = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.lbluserDate = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.picShowQuestion = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelColor = new System.Windows.Forms.Panel();
            this.panelQuestion = new System.Windows.Forms.Panel();
            this.lblPrevMaxTime = new System.Windows.Forms.Label();
            this.txtPrevText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblPrevWhat = new System.Windows.Forms.Label();
            this.lblPrevUserTime = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnColindex2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnColindex1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnColindex0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCollapse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCloseForum)).BeginInit();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picShowQuestion)).BeginInit();
            this.panelQuestion.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnColindex2);
            this.panel1.Controls.Add(this.btnColindex1);
            this.panel1.Controls.Add(this.btnColindex0);
            this.panel1.Controls.Add(this.picEdit);
            this.panel1.Controls.Add(this.cboWhatToDo);
            this.panel1.Controls.Add(this.lblConfirmation);
            this.panel1.Controls.Add(this.picAdd);
            this.panel1.Controls.Add(this.picCollapse);
            this.panel1.Controls.Add(this.picCloseForum);
            this.panel1.Controls.Add(this.btnDown);
            this.panel1.Controls.Add(this.btnLeft);
            this.panel1.Controls.Add(this.dateTimePicker1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.cboReason);
            this.panel1.Controls.Add(this.panelInfo);
            this.panel1.Controls.Add(this.lblDate);
            this.panel1.Controls.Add(this.btnRight);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.lbluserDate);
            this.panel1.Controls.Add(this.lblUser);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.picShowQuestion);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 164);
            this.panel1.TabIndex = 1;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseEnter += new System.EventHandler(this.panel1_MouseEnter);
            // 
            // btnColindex2
            // 
            this.btnColindex2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnColindex2.Image = global::BelreVex.Properties.Resources.Button_Blank_Green_icon__2_;
            this.btnColindex2.Location = new System.Drawing.Point(273, 146);
            this.btnColindex2.Name = "btnColindex2";
            this.btnColindex2.Size = new System.Drawing.Size(16, 16);
            this.btnColindex2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnColindex2.TabIndex = 37;
            this.btnColindex2.TabStop = false;
            this.btnColindex2.Visible = false;
            // 
            // btnColindex1
            // 
            this.btnColindex1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnColindex1.Image = global::BelreVex.Properties.Resources.circle_icon;
            this.btnColindex1.Location = new System.Drawing.Point(251, 146);
            this.btnColindex1.Name = "btnColindex1";
            this.btnColindex1.Size = new System.Drawing.Size(16, 16);
            this.btnColindex1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnColindex1.TabIndex = 36;
            this.btnColindex1.TabStop = false;
            this.btnColindex1.Visible = false;
            // 
            // btnColindex0
            // 
            this.btnColindex0.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnColindex0.Image = global::BelreVex.Properties.Resources.circle_yellow_16_ns;
            this.btnColindex0.Location = new System.Drawing.Point(229, 146);
            this.btnColindex0.Name = "btnColindex0";
            this.btnColindex0.Size = new System.Drawing.Size(16, 16);
            this.btnColindex0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnColindex0.TabIndex = 35;
            this.btnColindex0.TabStop = false;
            this.btnColindex0.Visible = false;
            // 
            // picEdit
            // 
            this.picEdit.Image = global::BelreVex.Properties.Resources.page_white_edit_icon;
            this.picEdit.Location = new System.Drawing.Point(7, 66);
            this.picEdit.Name = "picEdit";
            this.picEdit.Size = new System.Drawing.Size(16, 16);
            this.picEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picEdit.TabIndex = 34;
            this.picEdit.TabStop = false;
            this.picEdit.Click += new System.EventHandler(this.picEdit_Click);
            // 
            // cboWhatToDo
            // 
            this.cboWhatToDo.FormattingEnabled = true;
            this.cboWhatToDo.Items.AddRange(new object[] {
            "Avklaringen gjelder",
            "Løsningsforslag",
            "Referanse",
            "Løsningsforslag",
            "Kommentar til rådgiver",
            "Svar fra rådgiver",
            "Kommentar til DORNENEX MT",
            "Svar fra DORNENEX MT"});
            this.cboWhatToDo.Location = new System.Drawing.Point(131, 43);
            this.cboWhatToDo.Name = "cboWhatToDo";
            this.cboWhatToDo.Size = new System.Drawing.Size(129, 21);
            this.cboWhatToDo.TabIndex = 33;
            this.cboWhatToDo.Visible = false;
            // 
            // lblConfirmation
            // 
            this.lblConfirmation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblConfirmation.AutoSize = true;
            this.lblConfirmation.ForeColor = System.Drawing.Color.Gray;
            this.lblConfirmation.Location = new System.Drawing.Point(14, 133);
            this.lblConfirmation.Name = "lblConfirmation";
            this.lblConfirmation.Size = new System.Drawing.Size(108, 13);
            this.lblConfirmation.TabIndex = 31;
            this.lblConfirmation.Text = "Venter på behandling";
            this.lblConfirmation.Visible = false;
            // 
            // picAdd
            // 
            this.picAdd.Image = global::BelreVex.Properties.Resources.add_icon;
            this.picAdd.Location = new System.Drawing.Point(299, 22);
            this.picAdd.Name = "picAdd";
            this.picAdd.Size = new System.Drawing.Size(16, 16);
            this.picAdd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAdd.TabIndex = 30;
            this.picAdd.TabStop = false;
            this.picAdd.Visible = false;
            this.picAdd.Click += new System.EventHandler(this.picAdd_Click);
            // 
            // picCollapse
            // 
            this.picCollapse.Image = global::BelreVex.Properties.Resources.addition_icon;
            this.picCollapse.Location = new System.Drawing.Point(2, 0);
            this.picCollapse.Name = "picCollapse";
            this.picCollapse.Size = new System.Drawing.Size(16, 16);
            this.picCollapse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCollapse.TabIndex = 29;
            this.picCollapse.TabStop = false;
            this.picCollapse.Click += new System.EventHandler(this.picCollapse_Click);
            // 
            // picCloseForum
            // 
            this.picCloseForum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picCloseForum.Image = ((System.Drawing.Image)(resources.GetObject("picCloseForum.Image")));
            this.picCloseForum.Location = new System.Drawing.Point(500, 0);
            this.picCloseForum.Name = "picCloseForum";
            this.picCloseForum.Size = new System.Drawing.Size(16, 16);
            this.picCloseForum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCloseForum.TabIndex = 26;
            this.picCloseForum.TabStop = false;
            this.picCloseForum.Click += new System.EventHandler(this.picCloseForum_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDown.Image = global::BelreVex.Properties.Resources.arrow_down_icon;
            this.btnDown.Location = new System.Drawing.Point(234, 26);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(44, 22);
            this.btnDown.TabIndex = 24;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Image = global::BelreVex.Properties.Resources.arrow_left_icon2;
            this.btnLeft.Location = new System.Drawing.Point(3, 26);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(40, 22);
            this.btnLeft.TabIndex = 23;
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePicker1.Location = new System.Drawing.Point(355, 63);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(145, 20);
            this.dateTimePicker1.TabIndex = 22;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(308, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Svarfrist:";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(59, 35);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(48, 25);
            this.btnSave.TabIndex = 19;
            this.btnSave.Text = "Lagre";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cboReason
            // 
            this.cboReason.FormattingEnabled = true;
            this.cboReason.Items.AddRange(new object[] {
            "Avslutt sak",
            "Revisjon",
            "Tilsvar",
            "Utkast"});
            this.cboReason.Location = new System.Drawing.Point(27, 63);
            this.cboReason.Name = "cboReason";
            this.cboReason.Size = new System.Drawing.Size(265, 21);
            this.cboReason.TabIndex = 18;
            // 
            // panelInfo
            // 
            this.panelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelInfo.Controls.Add(this.lblInfo);
            this.panelInfo.Location = new System.Drawing.Point(8, 90);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(494, 30);
            this.panelInfo.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.AcceptsReturn = true;
            this.lblInfo.AcceptsTab = true;
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.BackColor = System.Drawing.Color.White;
            this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Multiline = true;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(482, 18);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextChanged += new System.EventHandler(this.lblInfo_TextChanged);
            this.lblInfo.DoubleClick += new System.EventHandler(this.lblInfo_DoubleClick);
            this.lblInfo.Enter += new System.EventHandler(this.lblInfo_Enter);
            this.lblInfo.Leave += new System.EventHandler(this.lblInfo_Leave);
            // 
            // lblDate
            // 
            this.lblDate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDate.AutoSize = true;
            this.lblDate.BackColor = System.Drawing.Color.Transparent;
            this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.ForeColor = System.Drawing.Color.Black;
            this.lblDate.Location = new System.Drawing.Point(170, 0);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(160, 15);
            this.lblDate.TabIndex = 0;
            this.lblDate.Text = "Fredag, 15 Januar 2016";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnRight
            // 
            this.btnRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRight.Image = global::BelreVex.Properties.Resources.arrow_right_icon2;
            this.btnRight.Location = new System.Drawing.Point(482, 26);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(33, 22);
            this.btnRight.TabIndex = 15;
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(415, 21);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(61, 17);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "Internal";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // lbluserDate
            // 
            this.lbluserDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbluserDate.AutoSize = true;
            this.lbluserDate.ForeColor = System.Drawing.Color.Gray;
            this.lbluserDate.Location = new System.Drawing.Point(447, 133);
            this.lbluserDate.Name = "lbluserDate";
            this.lbluserDate.Size = new System.Drawing.Size(49, 13);
            this.lbluserDate.TabIndex = 6;
            this.lbluserDate.Text = "14:39:01";
            // 
            // lblUser
            // 
            this.lblUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUser.AutoSize = true;
            this.lblUser.ForeColor = System.Drawing.Color.Gray;
            this.lblUser.Location = new System.Drawing.Point(308, 133);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(123, 13);
            this.lblUser.TabIndex = 5;
            this.lblUser.Text = "user.name@company.example";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(195, 35);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Location = new System.Drawing.Point(16, 6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(478, 4);
            this.panel3.TabIndex = 2;
            // 
            // picShowQuestion
            // 
            this.picShowQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picShowQuestion.Image = global::BelreVex.Properties.Resources.Arrow_Up_2_icon__1_;
            this.picShowQuestion.Location = new System.Drawing.Point(94, 21);
            this.picShowQuestion.Name = "picShowQuestion";
            this.picShowQuestion.Size = new System.Drawing.Size(53, 16);
            this.picShowQuestion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picShowQuestion.TabIndex = 32;
            this.picShowQuestion.TabStop = false;
            this.picShowQuestion.Visible = false;
            this.picShowQuestion.Click += new System.EventHandler(this.picShowQuestion_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panelColor
            // 
            this.panelColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelColor.BackColor = System.Drawing.Color.DodgerBlue;
            this.panelColor.Location = new System.Drawing.Point(0, 0);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(524, 170);
            this.panelColor.TabIndex = 2;
            this.panelColor.Paint += new System.Windows.Forms.PaintEventHandler(this.panelColor_Paint);
            // 
            // panelQuestion
            // 
            this.panelQuestion.BackColor = System.Drawing.Color.Gray;
            this.panelQuestion.Controls.Add(this.lblPrevMaxTime);
            this.panelQuestion.Controls.Add(this.txtPrevText);
            this.panelQuestion.Controls.Add(this.label5);
            this.panelQuestion.Controls.Add(this.lblPrevWhat);
            this.panelQuestion.Controls.Add(this.lblPrevUserTime);
            this.panelQuestion.Location = new System.Drawing.Point(3, 174);
            this.panelQuestion.Name = "panelQuestion";
            this.panelQuestion.Size = new System.Drawing.Size(518, 97);
            this.panelQuestion.TabIndex = 0;
            this.panelQuestion.Visible = false;
            // 
            // lblPrevMaxTime
            // 
            this.lblPrevMaxTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrevMaxTime.AutoSize = true;
            this.lblPrevMaxTime.ForeColor = System.Drawing.Color.White;
            this.lblPrevMaxTime.Location = new System.Drawing.Point(347, 39);
            this.lblPrevMaxTime.Name = "lblPrevMaxTime";
            this.lblPrevMaxTime.Size = new System.Drawing.Size(10, 13);
            this.lblPrevMaxTime.TabIndex = 24;
            this.lblPrevMaxTime.Text = "-";
            // 
            // txtPrevText
            // 
            this.txtPrevText.AcceptsReturn = true;
            this.txtPrevText.AcceptsTab = true;
            this.txtPrevText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrevText.BackColor = System.Drawing.SystemColors.Control;
            this.txtPrevText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPrevText.Location = new System.Drawing.Point(17, 66);
            this.txtPrevText.Multiline = true;
            this.txtPrevText.Name = "txtPrevText";
            this.txtPrevText.ReadOnly = true;
            this.txtPrevText.Size = new System.Drawing.Size(488, 22);
            this.txtPrevText.TabIndex = 23;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(296, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "Svarfrist:";
            // 
            // lblPrevWhat
            // 
            this.lblPrevWhat.AutoSize = true;
            this.lblPrevWhat.ForeColor = System.Drawing.Color.White;
            this.lblPrevWhat.Location = new System.Drawing.Point(14, 39);
            this.lblPrevWhat.Name = "lblPrevWhat";
            this.lblPrevWhat.Size = new System.Drawing.Size(10, 13);
            this.lblPrevWhat.TabIndex = 9;
            this.lblPrevWhat.Text = "-";
            // 
            // lblPrevUserTime
            // 
            this.lblPrevUserTime.AutoSize = true;
            this.lblPrevUserTime.ForeColor = System.Drawing.Color.White;
            this.lblPrevUserTime.Location = new System.Drawing.Point(14, 11);
            this.lblPrevUserTime.Name = "lblPrevUserTime";
            this.lblPrevUserTime.Size = new System.Drawing.Size(10, 13);
            this.lblPrevUserTime.TabIndex = 7;
            this.lblPrevUserTime.Text = "-";
            // 
            // BwSmallFlowAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelQuestion);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelColor);
            this.Name = "BwSmallFlowAll";
            this.Size = new System.Drawing.Size(525, 173);
            this.Load += new System.EventHandler(this.BwSmallFlowAll_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnColindex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnColindex1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnColindex0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCollapse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCloseForum)).EndInit();
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picShowQuestion)).EndInit();
            this.panelQuestion.ResumeLayout(false);
            this.panelQuestion.PerformLayout();
            this.ResumeLayout(false);

            }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.TextBox lblInfo;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label lbluserDate;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox cboReason;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.PictureBox picCloseForum;
        private System.Windows.Forms.PictureBox picCollapse;
        private System.Windows.Forms.PictureBox picAdd;
        private System.Windows.Forms.Panel panelColor;
        private System.Windows.Forms.Label lblConfirmation;
        private System.Windows.Forms.Panel panelQuestion;
        private System.Windows.Forms.Label lblPrevMaxTime;
        private System.Windows.Forms.TextBox txtPrevText;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblPrevWhat;
        private System.Windows.Forms.Label lblPrevUserTime;
        private System.Windows.Forms.PictureBox picShowQuestion;
        private System.Windows.Forms.ComboBox cboWhatToDo;
        private System.Windows.Forms.PictureBox picEdit;
        private System.Windows.Forms.PictureBox btnColindex0;
        private System.Windows.Forms.PictureBox btnColindex1;
        private System.Windows.Forms.PictureBox btnColindex2;
        }
    }
