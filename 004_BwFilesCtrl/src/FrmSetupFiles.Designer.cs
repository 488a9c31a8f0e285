using System.Drawing;
using System.Windows.Forms;

namespace BwFilesCtrl
{
    partial class FrmSetupFiles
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.ChkShowOpenWindow = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox2 = new GroupBox();
            this.rdbViewRasterex = new RadioButton();
            this.rdbViewOracle = new RadioButton();
            this.rdbViewUserSelect = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.chkShowExtendedFiledata = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ChkShowOpenWindow);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(319, 53);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fileopen";
            // 
            // ChkShowOpenWindow
            // 
            this.ChkShowOpenWindow.AutoSize = true;
            this.ChkShowOpenWindow.Location = new Point(15, 19);
            this.ChkShowOpenWindow.Name = "ChkShowOpenWindow";
            this.ChkShowOpenWindow.Size = new Size(250, 17);
            this.ChkShowOpenWindow.TabIndex = 9;
            this.ChkShowOpenWindow.Text = "Display Selection Window Before Opening Files";
            this.ChkShowOpenWindow.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(100, 207);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(61, 21);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(179, 207);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(61, 21);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdbViewRasterex);
            this.groupBox2.Controls.Add(this.rdbViewOracle);
            this.groupBox2.Controls.Add(this.rdbViewUserSelect);
            this.groupBox2.Location = new Point(12, 71);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(319, 70);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Viewer";
            // 
            // rdbViewRasterex
            // 
            this.rdbViewRasterex.AutoSize = true;
            this.rdbViewRasterex.Location = new Point(114, 19);
            this.rdbViewRasterex.Name = "rdbViewRasterex";
            this.rdbViewRasterex.Size = new Size(97, 30);
            this.rdbViewRasterex.TabIndex = 4;
            this.rdbViewRasterex.Text = "Use LeadTools\r\n (Html5)";
            this.rdbViewRasterex.TextAlign = ContentAlignment.MiddleCenter;
            this.rdbViewRasterex.UseVisualStyleBackColor = true;
            // 
            // rdbViewOracle
            // 
            this.rdbViewOracle.AutoSize = true;
            this.rdbViewOracle.Location = new Point(225, 19);
            this.rdbViewOracle.Name = "rdbViewOracle";
            this.rdbViewOracle.Size = new Size(88, 30);
            this.rdbViewOracle.TabIndex = 3;
            this.rdbViewOracle.Text = "Use AutoVue\r\n(Java)";
            this.rdbViewOracle.TextAlign = ContentAlignment.MiddleCenter;
            this.rdbViewOracle.UseVisualStyleBackColor = true;
            // 
            // rdbViewUserSelect
            // 
            this.rdbViewUserSelect.AutoSize = true;
            this.rdbViewUserSelect.Checked = true;
            this.rdbViewUserSelect.Location = new Point(15, 26);
            this.rdbViewUserSelect.Name = "rdbViewUserSelect";
            this.rdbViewUserSelect.Size = new Size(78, 17);
            this.rdbViewUserSelect.TabIndex = 2;
            this.rdbViewUserSelect.TabStop = true;
            this.rdbViewUserSelect.Text = "User select";
            this.rdbViewUserSelect.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkShowExtendedFiledata);
            this.groupBox3.Location = new Point(12, 147);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(319, 53);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Fileopen";
            // 
            // chkShowExtendedFiledata
            // 
            this.chkShowExtendedFiledata.AutoSize = true;
            this.chkShowExtendedFiledata.Location = new Point(15, 19);
            this.chkShowExtendedFiledata.Name = "chkShowExtendedFiledata";
            this.chkShowExtendedFiledata.Size = new Size(206, 17);
            this.chkShowExtendedFiledata.TabIndex = 9;
            this.chkShowExtendedFiledata.Text = "Show extended filedata from local files";
            this.chkShowExtendedFiledata.UseVisualStyleBackColor = true;
            // 
            // FrmSetupFiles
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(341, 235);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetupFiles";
            this.StartPosition = FormStartPosition.WindowsDefaultBounds;
            this.Text = "Setup - File Open";
            this.Load += new System.EventHandler(this.FrmSetupFiles_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        private GroupBox groupBox1;
        private CheckBox ChkShowOpenWindow;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox groupBox2;
        private RadioButton rdbViewOracle;
        private RadioButton rdbViewUserSelect;
        private RadioButton rdbViewRasterex;
        private GroupBox groupBox3;
        private CheckBox chkShowExtendedFiledata;

        #endregion
    }
}
