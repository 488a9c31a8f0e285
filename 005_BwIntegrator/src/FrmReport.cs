using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bw_Common;
using BwWrapper;

namespace BwIntegrator
{
    /// <summary>
    /// Files report of a folder: every online file below it in the template's grid with its local status
    /// (its local copy is looked for in the report folder plus the file's folder path), the folder, file and
    /// size totals, and the online folders that hold no file.
    /// </summary>
    public class FrmReport : System.Windows.Forms.Form
    {
        private BwFilesCtrl.BwFiles bwFiles1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTotals;
        private System.Windows.Forms.Label lblEmptyFolders;
        private System.Windows.Forms.ListBox lbEmptyFolders;
        private System.Windows.Forms.Button btnClose;

        private ArrayList UserLng = new ArrayList();
        private string ReportDir = "";
        private string FoldersCount = "0";
        private string FilesCount = "0";
        private string FilesSize = "0";

        public FrmReport()
        {
            InitializeComponent();
            // Called once with an empty list so the labels have text before the caller sets a
            // language.
            SetLanguage(Text, UserLng);
        }

        public void SetWsTipsConnection(string Appname, int UserWnTipsId)
        {
            bwFiles1.Appname = Appname;
            bwFiles1.UserWnTipsId = UserWnTipsId;
        }

        public void SetupGrid(string TemplateFile, string UserName, string Password, string LocalDir, string ProjectNumber)
        {
            // FillData adds the separator itself.
            ReportDir = CommonCmd.StripLastBackSpace(LocalDir);
            bwFiles1.UserName = UserName;
            bwFiles1.Password = Password;
            bwFiles1.SetupGrid(TemplateFile, ReportDir, ProjectNumber);
        }

        public void FillData(List<BwFileHelper> Files, string Folders, string FileCount, string Size, ArrayList EmptyBwFolders)
        {
            foreach (BwFileHelper bfh in Files)
            {
                // The local copy is expected at the report folder plus the file's folder path; for
                // example, C:\Rep with Proj\a.dwg gives C:\Rep\Proj\a.dwg.
                bfh.localfilepath = ReportDir + "\\" + bfh.filepath;
                bwFiles1.AddFile(bfh, false, false);
            }
            // The totals are kept as the given text and shown as they are.
            FoldersCount = Folders;
            FilesCount = FileCount;
            FilesSize = Size;
            lbEmptyFolders.Items.Clear();
            // The empty-folders list is replaced, while files are added to the grid.
            foreach (string folder in EmptyBwFolders) lbEmptyFolders.Items.Add(folder);
            ShowTotals();
        }

        public void SetLanguage(string FormText, ArrayList UserLanguage)
        {
            UserLng = UserLanguage;
            Text = FormText;
            bwFiles1.SetLanguage(UserLng);
            lblEmptyFolders.Text = CommonCmd.GetLanguageValue("Folders without files:", "BwShowAllFiles", "EmptyFolders", UserLng);
            btnClose.Text = CommonCmd.GetLanguageValue("OK", "BwCommon", "btnOK", UserLng);
            // Shows the totals again with the new labels.
            ShowTotals();
        }

        private void ShowTotals()
        {
            lblTotals.Text = CommonCmd.GetLanguageValue("Folders", "BwShowAllFiles", "Folders", UserLng) + ": " + FoldersCount + "    " +
                             CommonCmd.GetLanguageValue("Files", "BwShowAllFiles", "Files", UserLng) + ": " + FilesCount + "    " +
                             CommonCmd.GetLanguageValue("Size", "BwShowAllFiles", "Size", UserLng) + ": " + FilesSize;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// bwFiles1 is added before panel1 so the panel docks first and the grid fills the rest.
        /// btnClose is both accept and cancel button, so Enter and Esc both close the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.bwFiles1 = new BwFilesCtrl.BwFiles();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTotals = new System.Windows.Forms.Label();
            this.lblEmptyFolders = new System.Windows.Forms.Label();
            this.lbEmptyFolders = new System.Windows.Forms.ListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.bwFiles1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bwFiles1.Name = "bwFiles1";
            this.panel1.Controls.Add(this.lblTotals);
            this.panel1.Controls.Add(this.lblEmptyFolders);
            this.panel1.Controls.Add(this.lbEmptyFolders);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Size = new System.Drawing.Size(900, 130);
            this.lblTotals.AutoSize = true;
            this.lblTotals.Location = new System.Drawing.Point(8, 8);
            this.lblEmptyFolders.AutoSize = true;
            this.lblEmptyFolders.Location = new System.Drawing.Point(8, 30);
            this.lbEmptyFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbEmptyFolders.Location = new System.Drawing.Point(8, 48);
            this.lbEmptyFolders.Size = new System.Drawing.Size(790, 74);
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(810, 97);
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.bwFiles1);
            this.Controls.Add(this.panel1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Files Report";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
