namespace BwProjectCtrl
{
    partial class FrmFolderCompare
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TxtBwFolder = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.cmboJobNames = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLocalFolder = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupLocalFolder = new System.Windows.Forms.GroupBox();
            this.txtLocalFolder = new System.Windows.Forms.TextBox();
            this.btnUpdateLocal = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBwFolder = new System.Windows.Forms.GroupBox();
            this.btnAddBwFolder = new System.Windows.Forms.Button();
            this.grpSearscName = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.groupLocalFolder.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBwFolder.SuspendLayout();
            this.grpSearscName.SuspendLayout();
            this.SuspendLayout();
            // 
            // TxtBwFolder
            // 
            this.TxtBwFolder.Location = new System.Drawing.Point(6, 19);
            this.TxtBwFolder.Name = "TxtBwFolder";
            this.TxtBwFolder.ReadOnly = true;
            this.TxtBwFolder.Size = new System.Drawing.Size(623, 20);
            this.TxtBwFolder.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.Location = new System.Drawing.Point(6, 46);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(703, 181);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.Leave += new System.EventHandler(this.listView1_Leave);
            // 
            // cmboJobNames
            // 
            this.cmboJobNames.FormattingEnabled = true;
            this.cmboJobNames.Location = new System.Drawing.Point(6, 19);
            this.cmboJobNames.Name = "cmboJobNames";
            this.cmboJobNames.Size = new System.Drawing.Size(531, 21);
            this.cmboJobNames.TabIndex = 4;
            this.cmboJobNames.SelectedIndexChanged += new System.EventHandler(this.cmboJobNames_SelectedIndexChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(582, 460);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(74, 22);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLocalFolder
            // 
            this.btnLocalFolder.Location = new System.Drawing.Point(635, 45);
            this.btnLocalFolder.Name = "btnLocalFolder";
            this.btnLocalFolder.Size = new System.Drawing.Size(74, 22);
            this.btnLocalFolder.TabIndex = 8;
            this.btnLocalFolder.Text = "Folder :::";
            this.btnLocalFolder.UseVisualStyleBackColor = true;
            this.btnLocalFolder.Click += new System.EventHandler(this.btnLocalFolder_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(662, 460);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 22);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new System.Drawing.Point(21, 411);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(131, 17);
            this.checkBox1.TabIndex = 13;
            this.checkBox1.Text = "Include Subdirectories";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // groupLocalFolder
            // 
            this.groupLocalFolder.Controls.Add(this.txtLocalFolder);
            this.groupLocalFolder.Controls.Add(this.btnUpdateLocal);
            this.groupLocalFolder.Controls.Add(this.btnLocalFolder);
            this.groupLocalFolder.Enabled = false;
            this.groupLocalFolder.Location = new System.Drawing.Point(15, 318);
            this.groupLocalFolder.Name = "groupLocalFolder";
            this.groupLocalFolder.Size = new System.Drawing.Size(718, 78);
            this.groupLocalFolder.TabIndex = 14;
            this.groupLocalFolder.TabStop = false;
            this.groupLocalFolder.Text = "Local Folder";
            // 
            // txtLocalFolder
            // 
            this.txtLocalFolder.Location = new System.Drawing.Point(6, 19);
            this.txtLocalFolder.Name = "txtLocalFolder";
            this.txtLocalFolder.Size = new System.Drawing.Size(623, 20);
            this.txtLocalFolder.TabIndex = 15;
            // 
            // btnUpdateLocal
            // 
            this.btnUpdateLocal.Location = new System.Drawing.Point(635, 19);
            this.btnUpdateLocal.Name = "btnUpdateLocal";
            this.btnUpdateLocal.Size = new System.Drawing.Size(74, 22);
            this.btnUpdateLocal.TabIndex = 17;
            this.btnUpdateLocal.Text = "Update";
            this.btnUpdateLocal.UseVisualStyleBackColor = true;
            this.btnUpdateLocal.Click += new System.EventHandler(this.btnUpdateLocal_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.groupBwFolder);
            this.panel1.Controls.Add(this.grpSearscName);
            this.panel1.Controls.Add(this.groupLocalFolder);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(745, 442);
            this.panel1.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label1.Location = new System.Drawing.Point(167, 412);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(311, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "(Only subfolders with equal name as in Valnetix are compared)";
            // 
            // groupBwFolder
            // 
            this.groupBwFolder.Controls.Add(this.btnAddBwFolder);
            this.groupBwFolder.Controls.Add(this.TxtBwFolder);
            this.groupBwFolder.Location = new System.Drawing.Point(15, 263);
            this.groupBwFolder.Name = "groupBwFolder";
            this.groupBwFolder.Size = new System.Drawing.Size(719, 49);
            this.groupBwFolder.TabIndex = 18;
            this.groupBwFolder.TabStop = false;
            this.groupBwFolder.Text = "Valnetix Folder";
            // 
            // btnAddBwFolder
            // 
            this.btnAddBwFolder.Location = new System.Drawing.Point(635, 18);
            this.btnAddBwFolder.Name = "btnAddBwFolder";
            this.btnAddBwFolder.Size = new System.Drawing.Size(74, 22);
            this.btnAddBwFolder.TabIndex = 10;
            this.btnAddBwFolder.Text = "Add";
            this.btnAddBwFolder.UseVisualStyleBackColor = true;
            this.btnAddBwFolder.Click += new System.EventHandler(this.btnAddBwFolder_Click);
            // 
            // grpSearscName
            // 
            this.grpSearscName.Controls.Add(this.btnDelete);
            this.grpSearscName.Controls.Add(this.btnNew);
            this.grpSearscName.Controls.Add(this.cmboJobNames);
            this.grpSearscName.Controls.Add(this.listView1);
            this.grpSearscName.Location = new System.Drawing.Point(15, 13);
            this.grpSearscName.Name = "grpSearscName";
            this.grpSearscName.Size = new System.Drawing.Size(719, 244);
            this.grpSearscName.TabIndex = 17;
            this.grpSearscName.TabStop = false;
            this.grpSearscName.Text = "Name";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(635, 18);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(74, 22);
            this.btnDelete.TabIndex = 12;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(555, 18);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(74, 22);
            this.btnNew.TabIndex = 11;
            this.btnNew.Text = "New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // FrmFolderCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 491);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFolderCompare";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Compare Folders";
            this.Load += new System.EventHandler(this.FrmFolderCompare_Load);
            this.groupLocalFolder.ResumeLayout(false);
            this.groupLocalFolder.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBwFolder.ResumeLayout(false);
            this.groupBwFolder.PerformLayout();
            this.grpSearscName.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TextBox TxtBwFolder;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ComboBox cmboJobNames;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnLocalFolder;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupLocalFolder;
        private System.Windows.Forms.Button btnUpdateLocal;
        private System.Windows.Forms.TextBox txtLocalFolder;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBwFolder;
        private System.Windows.Forms.Button btnAddBwFolder;
        private System.Windows.Forms.GroupBox grpSearscName;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnNew;
        
        private System.Windows.Forms.Label label1;
    }
}
